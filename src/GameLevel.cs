/*
 * Builds a flat, coloured rectangle two units wide lying on the y = 0 plane, running from z = -1
 * to z = 100, and draws it as two triangles. Initialize must run before Draw, since it creates the
 * vertex and index buffers that Draw binds to the graphics device.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;


namespace AvatarHexStackIt
{
    public class GameLevel : GameComponent
    {
        public int CurrentLevelNum;



        VertexBuffer vertexBuffer;
        IndexBuffer indexBuffer;


        public GameLevel(Game game)
            : base(game)
        {
        }

        public void Initialize()
        {
            
            // The near-end pair of corners comes first and the far-end pair second, so a triangle
            // strip over indices 0, 1, 2, 3 forms triangles (0,1,2) and (1,2,3), which together
            // cover the whole rectangle.
            VertexPositionColor[] vertices = new VertexPositionColor[4];
            vertices[0] = new VertexPositionColor();
            vertices[0].Position = new Vector3(-1, 0, 100);
            vertices[0].Color = Color.OrangeRed;

            vertices[1] = new VertexPositionColor();
            vertices[1].Position = new Vector3(1, 0, 100);
            vertices[1].Color = Color.Wheat;

            vertices[2] = new VertexPositionColor();
            vertices[2].Position = new Vector3(-1, 0, -1);
            vertices[2].Color = Color.YellowGreen;

            vertices[3] = new VertexPositionColor();
            vertices[3].Position = new Vector3(1, 0, -1);
            vertices[3].Color = Color.GreenYellow;

            vertexBuffer = new VertexBuffer(Game.GraphicsDevice, typeof(VertexPositionColor), 4, BufferUsage.None);
            vertexBuffer.SetData<VertexPositionColor>(vertices);

            short[] ib = new short[4];
            for (short i = 0; i < 4; i++)
                ib[i] = i;

            indexBuffer = new IndexBuffer(Game.GraphicsDevice, IndexElementSize.SixteenBits, 4, BufferUsage.None);
            indexBuffer.SetData(ib);

            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            
            base.Update(gameTime);
        }

        /// <summary>
        /// Gets the bone transforms of the given model.
        /// </summary>
        /// <param name="m">
        /// model
        /// </param>
        /// <param name="mb">
        /// bone
        /// </param>
        /// <returns></returns>
        private Matrix GetParentTransform(Model m, ModelBone mb)
        {
            // Walks up the parent chain recursively, multiplying each bone's own transform on the
            // left of its parents' product; the root's transform ends the recursion.
            return mb == m.Root ? mb.Transform :
                mb.Transform * GetParentTransform(m, mb.Parent);
        }

        public void Draw(Matrix mworld, Matrix view, Matrix projection, BasicEffect be, Texture2D tex)
        {


            try
            {
                Game.GraphicsDevice.SetVertexBuffer(vertexBuffer);
                Game.GraphicsDevice.Indices = indexBuffer;
                // Only the effect's first pass is applied, with whatever matrices and colour or
                // texture settings the caller already put on it; none are set here.
                be.CurrentTechnique.Passes[0].Apply();
                // Draws 2 triangles from 4 vertices starting at index 0, which is exactly the
                // strip built in Initialize.
                Game.GraphicsDevice.DrawIndexedPrimitives(PrimitiveType.TriangleStrip, 0, 0, 4, 0, 2);
            }
            catch
            {
            }
            
            

        }

        
    }
}
