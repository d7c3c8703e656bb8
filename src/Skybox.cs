/*
 * Draws a cube model around the camera as a background, using a custom effect that samples either
 * a cube texture or a 2D texture. Both constructors load the same model and effect and record
 * their texture. ApplyTexture can switch textures later, and UseCube decides which one Draw binds.
 * Draw centres the scaled cube on the camera position on each call, so the camera stays inside it
 * as it moves.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace AvatarHexStackIt
{
    /// <summary>
    /// A skybox used as a background.
    /// </summary>
    class Skybox
    {
        private Model skyBox;
        private TextureCube skyBoxTexture;
        private Texture2D skyBox2DTexture;
        private Effect skyBoxEffect;
        /// <summary>
        /// Scale factor applied to the cube model in Draw. It is 50 unless SetSize changes it.
        /// </summary>
        private float size = 50f;
        public Vector3 Position;
        /// <summary>
        /// Picks which texture goes to the SkyBoxTexture parameter. The other field keeps its last
        /// texture but is ignored until ApplyTexture of that type switches back.
        /// </summary>
        private bool UseCube = true;

        /// <summary>
        /// Constructor for Cube map textures
        /// </summary>
        /// <param name="skyboxTexture"></param>
        /// <param name="Content"></param>
        public Skybox(TextureCube skyboxTexture, ContentManager Content)
        {
            skyBox = Content.Load<Model>("Skyboxes\\skyboxcube");
            skyBoxTexture = skyboxTexture;
            skyBoxEffect = Content.Load<Effect>("Skyboxes\\skyboxfx");
        }

        /// <summary>
        /// Constructor for 2d texture maps
        /// </summary>
        /// <param name="skyboxTexture"></param>
        /// <param name="Content"></param>
        public Skybox(Texture2D skyboxTexture, ContentManager Content)
        {
            UseCube = false;
            skyBox = Content.Load<Model>("Skyboxes\\skyboxcube");
            skyBox2DTexture = skyboxTexture;
            skyBoxEffect = Content.Load<Effect>("Skyboxes\\skyboxfx");
        }

        /// <summary>
        /// Apply a cube texture
        /// </summary>
        /// <param name="tex"></param>
        public void ApplyTexture(TextureCube tex)
        {
            skyBoxTexture = tex;
            UseCube = true;
        }

        /// <summary>
        /// Apply a 2D texture
        /// </summary>
        /// <param name="tex"></param>
        public void ApplyTexture(Texture2D tex)
        {
            skyBox2DTexture = tex;
            UseCube = false;
        }

        /// <summary>
        /// Setst the size
        /// </summary>
        /// <param name="newsize">The new size</param>
        public void SetSize(float newsize)
        {
            size = newsize;
        }

        /// <summary>
        /// Draws the skybox.
        /// </summary>
        /// <param name="cameraPosition">The camera's position.</param>
        public void Draw(Matrix view, Matrix projection, Vector3 cameraPosition, Color col, BasicEffect be)
        {            
            //Colour the skybox
            float r = col.R / 255f;
            // Colour channels are bytes from 0 to 255, so dividing by 255 gives the 0 to 1 range
            // BasicEffect uses. For example, 128 becomes about 0.502.
            float g = col.G / 255f;
            float b = col.B / 255f;
            be.DiffuseColor = new Vector3(r, g, b);
            be.AmbientLightColor = new Vector3(r, g, b);
            be.Alpha = 0.01f;

            // Each mesh is drawn once per pass of the skybox effect. Before each draw, all of the
            // mesh's parts are pointed at that effect and given the same parameters.
            foreach (var pass in skyBoxEffect.CurrentTechnique.Passes)
            {
                foreach (var mesh in skyBox.Meshes)
                {
                    foreach (var part in mesh.MeshParts)
                    {
                        part.Effect = skyBoxEffect;
                        // Scaling before translating keeps the cube centred on the camera. A
                        // vertex at (1, 0, 0) with size 50 and a camera at (0, 2, -5) lands at
                        // (50, 2, -5).
                        part.Effect.Parameters["World"].SetValue(
                            Matrix.CreateScale(size) * Matrix.CreateTranslation(cameraPosition));
                        part.Effect.Parameters["View"].SetValue(view);
                        part.Effect.Parameters["Projection"].SetValue(projection);
                        if (UseCube)
                            part.Effect.Parameters["SkyBoxTexture"].SetValue(skyBoxTexture);
                        else
                            part.Effect.Parameters["SkyBoxTexture"].SetValue(skyBox2DTexture);
                        part.Effect.Parameters["CameraPosition"].SetValue(cameraPosition);
                        be.CurrentTechnique.Passes[0].Apply();
                    }
                    be.CurrentTechnique.Passes[0].Apply();
                    mesh.Draw();
                }
            }
        }
    }
}
