/*
 * Draws one model as a flat-coloured, optionally scaled and faded item at its own position, and
 * moves that position each update by a velocity scaled by elapsed seconds. Initialize sets the
 * start point and zeroes the velocity, so the item stays still until a caller assigns Velocity.
 * Draw walks every mesh part of the given model and builds each part's world matrix from its bone
 * chain and the item position. It sets the caller's BasicEffect to one of the COLOUR tints plus
 * ItemAlpha, then issues an indexed triangle-list draw. The effect and device state it sets remain
 * on the caller's objects after the call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace AvatarHexStackIt
{
    /// <summary>
    /// This is a game component that implements IUpdateable.
    /// </summary>
    public class CollectibleItem : Microsoft.Xna.Framework.GameComponent
    {
        /// <summary>
        /// World position that Draw writes into the translation of the draw matrix; Update advances
        /// it by Velocity.
        /// </summary>
        public Vector3 ItemPosition;
        /// <summary>
        /// Compared against COLOUR values when drawing; any value that matches none of them
        /// draws white.
        /// </summary>
        public int ItemColour = (int)COLOUR.YELLOW; // default to yellow
        /// <summary>
        /// Units per second; Update multiplies it by the frame's elapsed seconds, so (0, -2, 0)
        /// over a 0.5 second frame moves the item 1 unit down.
        /// </summary>
        public Vector3 Velocity;
        /// <summary>
        /// Copied into BasicEffect.Alpha for every mesh part drawn.
        /// </summary>
        public float ItemAlpha = 1.0f;
        /// <summary>
        /// Any value other than exactly 1.0 makes Draw build a fresh scale-then-translate matrix
        /// instead of using the passed world matrix.
        /// </summary>
        public float ItemScale = 1.0f;

        public CollectibleItem(Game game)
            : base(game)
        {

        }


        public void Initialize(Vector3 StartingPosition)
        {
            ItemPosition = StartingPosition;
            Velocity = Vector3.Zero;

            base.Initialize();
        }


        public override void Update(GameTime gameTime)
        {
            ItemPosition += Velocity * (float)gameTime.ElapsedGameTime.TotalSeconds;
            base.Update(gameTime);
        }


        #region Drawing

        /// <summary>
        /// Multiplies a bone's transform by each ancestor's in turn up to the root, child first, so
        /// a mesh on bone B under A under Root gets B * A * Root.
        /// </summary>
        private Matrix GetParentTransform(Model m, ModelBone mb)
        {
            return (mb == m.Root ? mb.Transform : mb.Transform * GetParentTransform(m, mb.Parent));
        }

        /// <summary>
        /// Draws exactly as the overload without the texture parameter.
        /// </summary>
        public void Draw(Model m, Matrix mworld, Matrix view, Matrix projection, BasicEffect be, Texture2D tex)
        {
            Draw(m, mworld, view, projection, be);
        }

        public void Draw(Model m, Matrix mworld, Matrix view, Matrix projection, BasicEffect be)
        {
            // Any exception while drawing is swallowed, so a failure silently skips the remaining
            // parts and leaves the item partly drawn.
            try
            {
                // At ItemScale 1 the caller's matrix keeps its rotation and scale and only its
                // translation is replaced; otherwise mworld is dropped, e.g. ItemScale 0.5 at (2,
                // 0, 0) gives a half-size item at (2, 0, 0) with no rotation.
                Matrix saveworld = mworld;

                if (this.ItemScale != 1.0f)
                {
                    saveworld = Matrix.CreateScale(this.ItemScale) * Matrix.CreateTranslation(ItemPosition);
                }
                else
                {
                    saveworld.Translation = ItemPosition;
                }

                foreach (ModelMesh mesh in m.Meshes)
                {
                    foreach (ModelMeshPart part in mesh.MeshParts)
                    {
                        be.World = this.GetParentTransform(m, mesh.ParentBone) * saveworld;
                        be.View = view;
                        be.Projection = projection;
                        base.Game.GraphicsDevice.SetVertexBuffer(part.VertexBuffer, part.VertexOffset);
                        base.Game.GraphicsDevice.Indices = part.IndexBuffer;
                        be.Alpha = ItemAlpha;
                        // Unmatched values fall to the white default; grey uses a slightly darker
                        // ambient than diffuse.
                        switch (ItemColour)
                        {
                            case (int)COLOUR.YELLOW:
                                be.DiffuseColor = new Vector3(1.0f, 1.0f, 0.0f);
                                be.AmbientLightColor = new Vector3(1.0f, 1.0f, 0.0f);
                                break;
                            case (int)COLOUR.RED:
                                be.DiffuseColor = new Vector3(1.0f, 0.0f, 0.0f);
                                be.AmbientLightColor = new Vector3(1.0f, 0.0f, 0.0f);
                                break;
                            case (int)COLOUR.GREY:
                                be.DiffuseColor = new Vector3(0.3f, 0.3f, 0.3f);
                                be.AmbientLightColor = new Vector3(0.25f, 0.25f, 0.25f);
                                break;
                            case (int)COLOUR.GREEN:
                                be.DiffuseColor = new Vector3(0.0f, 1.0f, 0.0f);
                                be.AmbientLightColor = new Vector3(0.0f, 1.0f, 0.0f);
                                break;
                            case (int)COLOUR.BLUE:
                                be.DiffuseColor = new Vector3(0.0f, 0.0f, 1.0f);
                                be.AmbientLightColor = new Vector3(0.0f, 0.0f, 1.0f);
                                break;
                            default:
                                be.DiffuseColor = new Vector3(1.0f, 1.0f, 1.0f);
                                be.AmbientLightColor = new Vector3(1.0f, 1.0f, 1.0f);
                                break;
                        }
                        be.CurrentTechnique.Passes[0].Apply();
                        base.Game.GraphicsDevice.DrawIndexedPrimitives(
                                PrimitiveType.TriangleList,
                                0, 0, part.NumVertices, part.StartIndex, part.PrimitiveCount);

                    }
                }
            }
            catch
            {
            }
        }

        #endregion
    }
}
