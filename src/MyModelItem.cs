/*
 * Holds a model with its own colour, alpha, texture, position and velocity, and draws it through a
 * BasicEffect supplied by the caller. Initialize must run before Update or Draw, since it stores
 * the model the draws iterate; it also builds a textured, default-lit effect of its own. Update
 * adds Velocity to Position once per call, unscaled by elapsed time. One Draw overload tints every
 * mesh part with itemColour and itemAlpha; the other binds a texture and leaves colour and alpha
 * as the effect already holds them.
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
    public class MyModelItem : DrawableGameComponent
    {
        private Texture2D itemTexture;
        public Vector3 Position, Velocity;
        private Model itemModel;
        /// <summary>
        /// Its 0 to 255 channels are divided by 255 into the effect's 0 to 1 diffuse and ambient
        /// colour; e.g. R 255, G 128, B 0 becomes (1.0, about 0.5, 0.0).
        /// </summary>
        public Color itemColour;
        public float itemAlpha;
        private BasicEffect itemEffect;
        public MyModelItem(Game game)
            : base(game)
        {

        }

        public void Initialize(Texture2D tex, Model mdl, Color col, float alpha, Vector3 pos, Vector3 vel)
        {
            base.Initialize();
            this.Position = pos;
            this.Velocity = vel;
            this.itemModel = mdl;
            this.itemColour = col;
            this.itemAlpha = alpha;
            this.itemTexture = tex;
            this.itemEffect = new BasicEffect(Game.GraphicsDevice);
            this.itemEffect.EnableDefaultLighting();
            this.itemEffect.TextureEnabled = true;
            this.itemEffect.Texture = this.itemTexture;
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // Velocity is a per-update step: if Update runs 60 times a second, a velocity of (0,
            // 0.1, 0) climbs 6 units a second.
            Position += Velocity;
        }
        public void Draw(Matrix mworld, Matrix view, Matrix projection, BasicEffect be)
        {
            // Exceptions are swallowed, so a failed draw stops at that part without any report.
            try
            {
                Matrix saveworld = mworld;

                // Only the translation of the caller's matrix is replaced, so its rotation and
                // scale still apply.
                saveworld.Translation = this.Position;

                foreach (ModelMesh mesh in itemModel.Meshes)
                {
                    foreach (ModelMeshPart part in mesh.MeshParts)
                    {
                        // Bone chain to the root first, then the item matrix, as
                        // GetParentTransform builds it.
                        be.World = this.GetParentTransform(this.itemModel, mesh.ParentBone) * saveworld;
                        be.View = view;
                        be.Projection = projection;
                        Game.GraphicsDevice.SetVertexBuffer(part.VertexBuffer, part.VertexOffset);
                        Game.GraphicsDevice.Indices = part.IndexBuffer;

                        float red = itemColour.R / 255F;
                        float blue = itemColour.G / 255F;
                        float green = itemColour.B / 255F;

                        be.DiffuseColor = new Vector3(red, blue, green);
                        be.AmbientLightColor = new Vector3(red, blue, green);

                        be.Alpha = itemAlpha;

                        be.CurrentTechnique.Passes[0].Apply();

                        Game.GraphicsDevice.DrawIndexedPrimitives(
                                PrimitiveType.TriangleList,
                                0,
                                0,
                                part.NumVertices,
                                part.StartIndex,
                                part.PrimitiveCount);
                    }
                }
            }
            catch
            {
            }
        }
        
        public void Draw(Matrix mworld, Matrix view, Matrix projection, BasicEffect be, Texture2D tex)
        {
            try
            {
                Matrix saveworld = mworld;

                saveworld.Translation = this.Position;

                foreach (ModelMesh mesh in itemModel.Meshes)
                {
                    foreach (ModelMeshPart part in mesh.MeshParts)
                    {
                        be.World = this.GetParentTransform(this.itemModel, mesh.ParentBone) * saveworld;
                        be.View = view;
                        be.Projection = projection;
                        // Texturing is switched on in the shared effect during the loop and
                        // switched back off after it, so later untextured draws with the same
                        // effect are not textured; an exception skips that reset.
                        be.TextureEnabled = true;
                        be.Texture = tex;
                        Game.GraphicsDevice.SetVertexBuffer(part.VertexBuffer, part.VertexOffset);
                        Game.GraphicsDevice.Indices = part.IndexBuffer;
                        
                        be.CurrentTechnique.Passes[0].Apply();
                        
                        Game.GraphicsDevice.DrawIndexedPrimitives(
                                PrimitiveType.TriangleList,
                                0, 
                                0, 
                                part.NumVertices, 
                                part.StartIndex, 
                                part.PrimitiveCount);
                    }
                }

                be.TextureEnabled = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Recurses from the mesh's bone up to the root, multiplying each child transform before
        /// its parent's.
        /// </summary>
        private Matrix GetParentTransform(Model m, ModelBone mb)
        {
            return (mb == m.Root ? mb.Transform : mb.Transform * GetParentTransform(m, mb.Parent));
        }
    }

}
