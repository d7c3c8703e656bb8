/*
 * Draws a music-reactive backdrop: a solid fill, then a grid of tiles whose transparency follows
 * the media player's frequency spectrum, with an optional waveform plot on top. The four-argument
 * Initialize creates the 1x1 white texture and the VisualizationData buffer and sizes the tiles
 * and padding. Update refreshes the buffer while music plays and averages it. Draw stretches and
 * tints the texture into every rectangle.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;

namespace AvatarHexStackIt
{
    public class VisualisationBackground : Microsoft.Xna.Framework.DrawableGameComponent
    {
        public VisualisationBackground(Game game)
            : base(game)
        {
        }

        VisualizationData visualizationData;
        float volume;
        float avgsample;
        Texture2D ParticleTexture;

        int tileWidth = 0;
        int tileHeight = 0;
        int padding_x = 2;
        int padding_y = 2;

        Color tileColour = Color.White;
        Color backgroundColour = Color.White;

        public void Initialize(int w,int h, Color tl,Color bg)
        {
            base.Initialize();
            ParticleTexture  = new Texture2D (base.GraphicsDevice,1,1);
            ParticleTexture.SetData( new[] { Color.White }); // so that we can draw whatever color we want on top of it

            // Only this overload creates visualizationData, which Update and Draw read.
            visualizationData = new VisualizationData();
            MediaPlayer.GetVisualizationData(visualizationData);
            backgroundColour = bg;
            tileColour = tl;
            tileHeight = h;
            tileWidth = w;

            // Padding is held between a twentieth and a fifth of the tile size. A 60-pixel tile
            // gets padding between 3 and 12, so the default of 2 becomes 3.
            if(padding_x < tileWidth/20)
                padding_x = tileWidth/20;
            if (padding_y < tileHeight / 20)
                padding_y = tileHeight / 20;

            if(padding_x > tileWidth/5)
                padding_x = tileWidth/5;
            if (padding_y > tileHeight / 5)
                padding_y = tileHeight/ 5;
        }
        public void Initialize(Texture2D tex)
        {
            
            ParticleTexture = tex; // so that we can draw whatever color we want on top of it

            base.Initialize();

        }

        public void Update(GameTime gameTime)
        {
            // Data is only refreshed while music is playing; otherwise the last captured values
            // are reused.
            if (MediaPlayer.State == MediaState.Playing)
                MediaPlayer.GetVisualizationData(visualizationData);

            float t = 0;
            int i = 0;
            for (i = 0; i < visualizationData.Frequencies.Count; i++)
            {
                t = t + visualizationData.Frequencies[i];
            }

            // Mean of the frequency bins; the loop below does the same for the wave samples.
            volume = t / visualizationData.Frequencies.Count;

            t = 0;
            for (i = 0; i < visualizationData.Samples.Count; i++)
            {
                t = t + visualizationData.Samples[i];
            }

            avgsample = t / visualizationData.Samples.Count;
            base.Update(gameTime);
        }
        public void Draw(SpriteBatch spriteBatch, Rectangle bounds, bool wave)
        {
            int px = 0;
            int py = 0;
            int i = 0;

            spriteBatch.Draw(ParticleTexture, new Rectangle(bounds.X,bounds.Y, bounds.Width, bounds.Height), backgroundColour);

            // Tiles fill row by row, and a row wraps once px reaches the width. The last tile in a
            // row and the last row can therefore overrun bounds.
            while (py < bounds.Height)
            {
                // Each tile takes the next frequency bin, cycling back to the first. Alpha is the
                // bin value times its index, so later bins weigh more.
                float v = visualizationData.Frequencies[i];
                Color col = Color.FromNonPremultiplied(tileColour.R, tileColour.G, tileColour.B, (int)(v * i));
                spriteBatch.Draw(ParticleTexture, new Rectangle(px + bounds.X, py + bounds.Y, tileWidth, tileHeight), col);
                i++;
                if (i == visualizationData.Frequencies.Count)
                    i = 0;
                px = px + tileWidth + padding_x;
                if (px >= bounds.Width)
                {
                    px = 0;
                    py = py + tileHeight + padding_y;
                }
            }

            if (wave)
            {
              
                int w = 20;
                int h = 20;

                for (i = 0; i < visualizationData.Samples.Count; i++)
                {
                    float r = 0;
                    float g = 0;
                    // Samples below about -0.75 come out black, and those above 0.25 push red and
                    // green up toward white. A sample of 0.5 gives (0.25, 0.25, 1).
                    float b = visualizationData.Samples[i] + .75f;
                    if (b > 1)
                    {
                        r = b - 1;
                        g = b - 1;
                        b = 1;
                    }
                    Color colLocal = new Color(r, g, b);
                    // Spreads the samples evenly across the width. A sample of 0 plots at
                    // mid-height and a sample of 1 at the top edge.
                    px = bounds.X + (bounds.Width * (i)) / visualizationData.Samples.Count;
                    w = 2;
                    py = bounds.Y + (int)(.5f * bounds.Height - visualizationData.Samples[i] * bounds.Height / 2);
                    h = 4;
                    spriteBatch.Draw(ParticleTexture, new Rectangle(px, py, w, h), colLocal);
                }

            }
        }
    }
}
