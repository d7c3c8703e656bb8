/*
 * Draws a ground model with a cube-map effect, scaled up and centred on the camera each frame so
 * that it travels with the viewer. ApplyTexture can swap the cube texture given at construction,
 * and the change takes effect on the next Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace AvatarHexStackIt
{
    class Ground
    {
        //3D Model stuff
        Model GroundModel;
        TextureCube GroundTexture;
        Effect GroundEffect;
        /// <summary>
        /// Uniform scale for the model. With the camera at (10,2,-3), the world matrix scales by 50
        /// and then moves the model's origin to (10,2,-3).
        /// </summary>
        float size = 50f;

       public Ground(TextureCube tex, ContentManager Content)
        {
            GroundModel = Content.Load<Model>("ground");
            GroundTexture = tex;
            GroundEffect = Content.Load<Effect>("skyboxfx");
        }

        public void ApplyTexture(TextureCube tex)
        {
            GroundTexture = tex;
        }

        public void Draw(Matrix view, Matrix projection, Vector3 cameraPosition)
        {
            // Draw the model 
            foreach (EffectPass pass in GroundEffect.CurrentTechnique.Passes)
            {
                foreach (ModelMesh mesh in GroundModel.Meshes)
                {
                    foreach (ModelMeshPart part in mesh.MeshParts)
                    {
                        // Replaces each part's effect with the shared cube-map effect; the
                        // parameter names set below must exist in that effect.
                        part.Effect = GroundEffect;

                        // Set the value of the paramters
                        part.Effect.Parameters["World"].SetValue(Matrix.CreateScale(size) * Matrix.CreateTranslation(cameraPosition));
                        part.Effect.Parameters["View"].SetValue(view);
                        part.Effect.Parameters["Projection"].SetValue(projection);
                        part.Effect.Parameters["SkyBoxTexture"].SetValue(GroundTexture);
                        part.Effect.Parameters["CameraPosition"].SetValue(cameraPosition);
                    }
                    mesh.Draw();
                }
            }
        }
    }
}
