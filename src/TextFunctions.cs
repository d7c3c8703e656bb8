/*
 * Draws strings through a caller's SpriteBatch, which must already be between Begin and End. Text
 * can be anchored at its left edge, centre or right edge, or drawn with a one-pixel outline, and a
 * word-wrap routine inserts line breaks. Every drawing helper skips a null string.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace AvatarHexStackIt
{
    class TextFunctions : DrawableGameComponent
    {
        public TextFunctions(Game game)
             : base(game)
        {
        }

        public void DrawLeftText(SpriteBatch spriteBatch, SpriteFont font, Color col, Vector2 position, string text)
        {
            if (null != text)
            {
                spriteBatch.DrawString(font, text, position, col);
            }
        }


        public void DrawCenteredText(SpriteBatch spriteBatch, SpriteFont font, Color col, Vector2 position, string text)
        {
            if (null != text)
            {
                // position.X is the centre: text 200 wide at X 640 starts at 540. Y stays the top
                // edge.
                float drawPosX = position.X - (float)(font.MeasureString(text).X / 2);
                float drawPosY = position.Y;
                spriteBatch.DrawString(font, text, new Vector2(drawPosX, drawPosY), col);
            }
        }

        public void DrawRightText(SpriteBatch spriteBatch, SpriteFont font, Color col, Vector2 position, string text)
        {
            if (null != text)
            {
                // position.X is the right edge: text 200 wide at X 1220 starts at 1020.
                float drawPosX = position.X - font.MeasureString(text).X;
                float drawPosY = position.Y;
                spriteBatch.DrawString(font, text, new Vector2(drawPosX, drawPosY), col);
            }
        }

        public void DrawLeftOutlineText(SpriteBatch sb, string text, Color backColor, Color frontColor, Vector2 position, SpriteFont font)
        {
            if (null != text)
            {
                // Four backColor copies, shifted one pixel along each diagonal, are drawn before
                // the front copy, so it lands on top when the batch draws in call order.
                sb.DrawString(font, text, position + new Vector2(1f, 1f), backColor);
                sb.DrawString(font, text, position + new Vector2(-1f, -1f), backColor);
                sb.DrawString(font, text, position + new Vector2(-1, 1), backColor);
                sb.DrawString(font, text, position + new Vector2(1, -1), backColor);
                sb.DrawString(font, text, position, frontColor);
            }
        }

        public void DrawOutlineText(SpriteBatch sb, string text, Color backColor, Color frontColor, float scale, float rotation, Vector2 position, SpriteFont font, bool useorigin)
        {
            if (null != text)
            {
                Vector2 orig = Vector2.Zero;
                // With useorigin, the text's centre becomes the pivot for position, rotation and
                // scale; otherwise they pivot on the top-left corner.
                if (useorigin) orig = new Vector2(font.MeasureString(text).X / 2, font.MeasureString(text).Y / 2);

                // The offsets grow with scale so the outline stays one unscaled pixel thick.
                sb.DrawString(font, text, position + new Vector2(1f * scale, 1f * scale), backColor, rotation, orig, scale, SpriteEffects.None, 1f);
                sb.DrawString(font, text, position + new Vector2(-1f * scale, -1f * scale), backColor, rotation, orig, scale, SpriteEffects.None, 1f);
                sb.DrawString(font, text, position + new Vector2(-1 * scale, 1 * scale), backColor, rotation, orig, scale, SpriteEffects.None, 1f);
                sb.DrawString(font, text, position + new Vector2(1 * scale, -1 * scale), backColor, rotation, orig, scale, SpriteEffects.None, 1f);
                sb.DrawString(font, text, position, frontColor, rotation, orig, scale, SpriteEffects.None, 1f);
            }
        }

        public string TextWrap(string text, int length, SpriteFont fnt)
        {
            String textOutput = String.Empty;
            String currentString = String.Empty;

            String[] words = text.Split(' ');

            foreach (String word in words)
            {
                // MeasureString returns a width-height vector and Length() is its diagonal, so
                // height also counts toward the limit. The trailing space in currentString is
                // measured too.
                if (fnt.MeasureString(currentString + word).Length() > length)
                {
                    // The word that overflows starts the next line; a single word wider than
                    // length is still kept whole.
                    textOutput += currentString + '\n';
                    currentString = String.Empty;
                }

                currentString += word + ' ';
            }

            // The result keeps a trailing space after the last word.
            return textOutput + currentString;
        }
    }
}
