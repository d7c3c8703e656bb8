/*
 * Shows one text message that fades in, holds and fades out, driven by a state machine that
 * GameHUD advances each frame through Update. Initialize sets the text, colours, position and
 * timings. Update moves opacity through the phases and returns the state, which reaches 4 when the
 * fade-out ends. Draw applies that opacity to the alpha and size of the outlined text.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
namespace AvatarHexStackIt
{
    public class HUDMessage : Microsoft.Xna.Framework.DrawableGameComponent
    {
        public HUDMessage(Game game)
            : base(game)
        {
        }

        SpriteFont MessageFont;
        string MessageText;

        /// <summary>
        /// Game time at which the current phase started; each phase measures its progress from
        /// here.
        /// </summary>
        TimeSpan baseTimeHUDMessage = new TimeSpan();
        TimeSpan mainTimeHUDMessage;
        TimeSpan startTimeHUDMessage;
        TimeSpan endTimeHUDMessage;

        Color HUDOutlineCol;
        Color HUDMessageCol;
        Vector2 Position;
        TextFunctions txtFnc;

        int align = 0; //0=current position is centre of string; 1=left of string; 2=right of string

        float opacity = 0;

        int state = 0; //0=dormant; 1=fade up to max; 2=pause at max for mainTime; 3=fade down to transparent;
        bool DarkText = false;

        public void Initialize(string txt, SpriteFont fnt, Color outline, Color col, TimeSpan life,Vector2 pos,int algn)
        {
            
            base.Initialize();
            MessageText = txt;
            MessageFont = fnt;

            baseTimeHUDMessage =new TimeSpan();
            mainTimeHUDMessage = life;
            // Each fade takes a fifth of life. A 1.5 second life gives 300 ms in, 1500 ms at full
            // and 300 ms out.
            startTimeHUDMessage = TimeSpan.FromMilliseconds(life.TotalMilliseconds / 5);
            endTimeHUDMessage = TimeSpan.FromMilliseconds(life.TotalMilliseconds / 5);
            HUDOutlineCol = outline;
            HUDMessageCol = col;
            txtFnc = new TextFunctions(base.Game);
            align = algn;

            Position = pos;
        }

        public int Update(GameTime gameTime)
        {
            switch (state)
            {
                case 0:
                    {
                        // The first call only stamps the start time, so the fade-in begins from
                        // the frame this is first updated.
                        baseTimeHUDMessage = gameTime.TotalGameTime;
                        opacity = 0;
                        state++;
                        break;
                    }
                //fade up
                case 1:
                    {
                        
                        // Linear ramp: 150 ms into a 300 ms fade-in gives 0.5. It can pass 1 on
                        // the last frame of the phase, which Draw clamps for alpha.
                        opacity = (float)(gameTime.TotalGameTime.TotalMilliseconds - baseTimeHUDMessage.TotalMilliseconds) / (float)startTimeHUDMessage.TotalMilliseconds;
                        
                        if (gameTime.TotalGameTime - baseTimeHUDMessage > startTimeHUDMessage)
                        {
                            baseTimeHUDMessage = gameTime.TotalGameTime;
                            state++;
                            
                        }
                        break;
                    }
                case 2:
                    {
                        opacity = 1;
                        if (gameTime.TotalGameTime - baseTimeHUDMessage > mainTimeHUDMessage)
                        {
                            baseTimeHUDMessage = gameTime.TotalGameTime;
                            state++;
                            
                        }
                        break;
                    }
                //fade down
                case 3:
                    {
                        // Mirror of the fade-in, falling from 1 toward 0 and possibly just below
                        // it on the last frame.
                        opacity = 1-(float)(gameTime.TotalGameTime.TotalMilliseconds - baseTimeHUDMessage.TotalMilliseconds) / (float)endTimeHUDMessage.TotalMilliseconds;
                        if (gameTime.TotalGameTime - baseTimeHUDMessage > endTimeHUDMessage)
                        {
                            baseTimeHUDMessage = gameTime.TotalGameTime;
                            state++;
                            
                        }
                        break;
                    }
                
            }

            // No case handles 4, so once the fade-out ends the state and opacity stay put and
            // every later call returns 4.
            return state;
             

        }

        /// <summary>
        /// Restarts the timing of whichever phase the message is in from this frame.
        /// </summary>
        public void ResetBaseTime(GameTime gameTime)
        {
            baseTimeHUDMessage = gameTime.TotalGameTime;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)    
        {
            Color outlineColour = HUDOutlineCol;
            Color textColour = HUDMessageCol;

            outlineColour.A = (byte)(255 * MathHelper.Clamp(opacity, 0, 1));
            textColour.A = (byte)(255 * MathHelper.Clamp(opacity, 0, 1));

            // Text grows from half size when transparent to 0.7 at full opacity.
            float scale = .5f + opacity/5;

            
                txtFnc.DrawOutlineText(spriteBatch, MessageText, outlineColour, textColour, scale, 0, Position, MessageFont,true);
            
            
        }
    }
}
