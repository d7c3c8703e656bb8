using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Graphics;

namespace AvatarHexStackIt
{
    /// <summary>
    /// This is the System that works out the tempo effect on player.
    /// </summary>
    public class TempoSystem : DrawableGameComponent
    {
        VisualizationData visualizationData;
        Texture2D ParticleTexture;
        float avgfreq = 0.5f;
        float gap = 0.21f;
        Model baseModel;
        MyModelItem myModel;
        Vector3 BasePosition;

        public TempoSystem(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Builds a 1x1 white texture for the model and takes an initial visualization snapshot, so
        /// Update and Draw have data before playback.
        /// </summary>
        public void Initialize(int size, Color col, Model mdl)
        {
            base.Initialize();
            ParticleTexture = new Texture2D(GraphicsDevice, 1, 1, false,
                                                       SurfaceFormat.Color);
            ParticleTexture.SetData<Color>(new Color[] { Color.White });
            visualizationData = new VisualizationData();
            MediaPlayer.GetVisualizationData(visualizationData);
            baseModel = mdl;
            myModel = new MyModelItem(Game);
            myModel.Initialize(ParticleTexture, mdl, col, 1.0f,
                new Vector3(0, 0, 0), Vector3.Zero);
        }

        public void Update(GameTime gameTime, Vector3 pos)
        {
            // When playback is not running the last snapshot is reused, so the effect freezes
            // rather than clearing.
            if (MediaPlayer.State == MediaState.Playing)
                MediaPlayer.GetVisualizationData(visualizationData);
            float freq = 0;
            int x = 0;
            for (x = 0; x < visualizationData.Frequencies.Count; x++)
            {
                freq += visualizationData.Frequencies[x];
            }
            // Average frequency magnitude drives the model's transparency, so louder passages show
            // more solidly.
            avgfreq = freq / visualizationData.Frequencies.Count;
            myModel.itemAlpha = avgfreq;
            BasePosition = pos;
            myModel.Position.X = BasePosition.X;
            base.Update(gameTime);
        }

        public void Draw(Matrix mworld, Matrix view,
                    Matrix projection, BasicEffect be)
        {
            //Go from left-right and draw an item depending on the
            //current particle height
            int ht = 3;
            // One model per sample, stepped gap units along Z from BasePosition. Y maps a sample
            // of -1..1 to 3..0 (ht=3).
            for (int x = 0; x < visualizationData.Samples.Count; x++)
            {
                //Sample goes from pos to neg. Needs flipping (0.5-value) and
                //multiplying to get a usable (+ve) height for item.
                myModel.Position.Y = 0.5f * ht - visualizationData.Samples[x] * ht / 2;
                myModel.Position.Z = BasePosition.Z + gap * x;
                //Call item's draw function using x for position
                myModel.Draw(mworld, view, projection, be);
            }
        }

        public void SetNewColor(Color col)
        {
            myModel.itemColour = col;
        }
    }
}
