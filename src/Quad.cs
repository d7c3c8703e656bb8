/*
 * Builds and draws a textured rectangle in 3D space. Initialize derives the four corners from a
 * centre, a facing normal, an up direction and a size, then fills four vertices and six indices
 * for two triangles. Load stores the texture. Draw renders the triangles through a shared
 * BasicEffect. The corners are built around Origin, and Draw then translates them by Position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Graphics;

namespace AvatarHexStackIt
{
    public class Quad : DrawableGameComponent
    {
        public Vector3 Origin;
        public Vector3 UpperLeft;
        public Vector3 LowerLeft;
        public Vector3 UpperRight;
        public Vector3 LowerRight;
        public Vector3 Normal;
        public Vector3 Up;
        public Vector3 Left;
        public Vector3 Position;

        public VertexPositionNormalTexture[] Vertices;
        public short[] Indexes;

        private VertexDeclaration vertexDeclaration;
        private Texture2D QuadTexture;

        public Quad(Game game)
            : base(game)
        {
        }


        /// <summary>
        /// Up should be unit length and perpendicular to normal for the corners to form a
        /// width-by-height rectangle; neither vector is normalized here.
        /// </summary>
        public void Initialize(Vector3 origin, Vector3 normal,
                                                Vector3 up, float width, float height)
        {
            Vertices = new VertexPositionNormalTexture[4];
            Indexes = new short[6];

            Origin = origin;
            Normal = normal;
            Up = up;

            // Example: normal (0,0,1) and up (0,1,0) give Left (-1,0,0). With origin at zero and
            // width and height 2, UpperLeft is (-1,1,0) and LowerRight is (1,-1,0).
            Left = Vector3.Cross(normal, Up);
            Vector3 uppercenter = (Up * height / 2) + origin;
            UpperLeft = uppercenter + (Left * width / 2);
            UpperRight = uppercenter - (Left * width / 2);
            LowerLeft = UpperLeft - (Up * height);
            LowerRight = UpperRight - (Up * height);
            FillVertices();
        }

        /// <summary>
        /// Texture v runs from 0 at the top edge to 1 at the bottom. Triangles (0,1,2) and (2,1,3)
        /// share the upper-left to lower-right diagonal and wind the same way, so culling treats
        /// both alike.
        /// </summary>
        private void FillVertices()
        {
            Vector2 textureUpperLeft = new Vector2(0.0f, 0.0f);
            Vector2 textureUpperRight = new Vector2(1.0f, 0.0f);
            Vector2 textureLowerLeft = new Vector2(0.0f, 1.0f);
            Vector2 textureLowerRight = new Vector2(1.0f, 1.0f);

            for (int i = 0; i < Vertices.Length; i++)
            {
                Vertices[i].Normal = Normal;
            }


            Vertices[0].Position = LowerLeft;
            Vertices[0].TextureCoordinate = textureLowerLeft;

            Vertices[1].Position = UpperLeft;
            Vertices[1].TextureCoordinate = textureUpperLeft;

            Vertices[2].Position = LowerRight;
            Vertices[2].TextureCoordinate = textureLowerRight;

            Vertices[3].Position = UpperRight;
            Vertices[3].TextureCoordinate = textureUpperRight;

            Indexes[0] = 0;
            Indexes[1] = 1;
            Indexes[2] = 2;
            Indexes[3] = 2;
            Indexes[4] = 1;
            Indexes[5] = 3;
        }

        public void Load(Texture2D tex)
        {
            QuadTexture = tex;

            // Packs position, normal and texture coordinate at byte offsets 0, 12 and 24, giving a
            // 32-byte vertex.
            vertexDeclaration = new VertexDeclaration(
                                                      new VertexElement[]
                {
                new VertexElement(0, VertexElementFormat.Vector3,
                        VertexElementUsage.Position, 0),
                new VertexElement(sizeof(float) * 3, VertexElementFormat.Vector3,
                        VertexElementUsage.Normal, 0),
                new VertexElement(sizeof(float) * 6, VertexElementFormat.Vector2,
                        VertexElementUsage.TextureCoordinate, 0),
                }
            );
        }

        /// <summary>
        /// Changes the effect's texture, world matrix, alpha, diffuse colour and ambient colour and
        /// leaves them changed; only TextureEnabled is restored afterwards.
        /// </summary>
        public void Draw(Matrix mworld, Matrix view, Matrix projection,
                                                        BasicEffect be)
        {
            bool texturestate = be.TextureEnabled;

            be.Texture = QuadTexture;
            be.TextureEnabled = true;

            //Update the matrices
            Matrix world_matrix = mworld;
            // Replaces any translation in mworld with Position, while its rotation and scale are
            // kept.
            world_matrix.Translation = Position;
            be.World = world_matrix;


            be.Alpha = 1.0f;
            be.DiffuseColor = new Vector3(1.0f, 1.0f, 1.0f);
            be.AmbientLightColor = new Vector3(1.0f, 1.0f, 1.0f);

            //Apply the effects
            foreach (EffectPass pass in be.CurrentTechnique.Passes)
            {
                pass.Apply();
                // Each pass draws the 4 vertices as 2 triangles from the index list.
                Game.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(
                PrimitiveType.TriangleList,
                Vertices, 0, 4, Indexes, 0, 2);
            }

            be.TextureEnabled = texturestate;
        }
    }
}
