/*
 * Keeps a running count of live items per colour and uses those counts to decide at random which
 * colour to spawn next, measured against targets the caller supplies. It also provides a circle
 * overlap test on a flat plane. The counts change only through the Add methods, RemoveItem and
 * Reset; SpawnerLogic never changes them. After spawning the returned colour, the caller must call
 * the matching Add method for the count to reflect it.
 */
using System;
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
    class GameLogic : DrawableGameComponent
    {
        GamePadState PreviousPadState;

        //variables for deciding when to spawn an item
        PlayerIndex MyIndex = PlayerIndex.One;

        int reds;
        int greens;
        int blues;
        int yellows;
        int greys;

        public GameLogic(Game game) : base(game)
        {

        }

        public override void Initialize()
        {
            base.Initialize();
            PreviousPadState = GamePad.GetState(MyIndex);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        /// <summary>
        /// Treats both objects as circles on the X/Z plane and ignores height. For example, p1 at
        /// (0,0,0) with r1 1 and p2 at (3,9,4) with r2 4.5 are 5 apart, which is less than 5.5, so
        /// they collide. Circles that exactly touch do not, because the test is strict.
        /// </summary>
        public bool CheckCollision(Vector3 p1, float r1, Vector3 p2, float r2)
        {
            float distance = (float)Math.Sqrt(((p2.X - p1.X)*(p2.X - p1.X)) + ((p2.Z - p1.Z)*(p2.Z - p1.Z)));
            
            if (distance < (r1 + r2))
                return true;
            return false;
        }

        public void AddRed()
        {
            reds++;
        }

        public void AddGreen()
        {
            greens++;
        }

        public void AddBlue()
        {
            blues++;
        }

        public void AddYellow()
        {
            yellows++;
        }

        public void AddGrey()
        {
            greys++;
        }

        /// <summary>
        /// Colours are tried in the order red, green, blue, yellow, grey. The first one below its
        /// target that wins its roll is returned; -1 means nothing spawns on this call.
        /// </summary>
        public int SpawnerLogic(int targetred, int targetgreen, int targetblue, int targetyellow, int targetgrey)
        {
            Random r = new Random();
            int max = 10;
            if (reds < targetred)
            {
                // For targets above 5 the span becomes count + 5, so 0 reds against a target of 8
                // gives Next(8, 13), a one in five chance.
                if (targetred > 5)
                    max = 5 + targetred;
                // Next(target, count + max) yields target up to count + max - 1, so the chance is
                // 1 / (count + max - target). With reds 1, target 3 and max 10 that is one in
                // eight, and the chance drops as the count nears the target.
                if (r.Next(targetred, reds + max) == targetred)
                {
                    return (int)COLOUR.RED;
                }
            }
            if (greens < targetgreen)
            {
                if (targetgreen > 5)
                    max = 5 + targetgreen;
                if (r.Next(targetgreen, greens + max) == targetgreen)
                {
                    return (int)COLOUR.GREEN;
                }
            }
            if (blues < targetblue)
            {
                if (targetblue > 5)
                    max = 5 + targetblue;
                if (r.Next(targetblue, blues + max) == targetblue)
                {
                    return (int)COLOUR.BLUE;
                }
            }
            if (yellows < targetyellow)
            {
                if (targetyellow > 5)
                    max = 5 + targetyellow;
                if (r.Next(targetyellow, yellows + max) == targetyellow)
                {
                    return (int)COLOUR.YELLOW;
                }
            }
            if (greys < targetgrey)
            {
                if (targetgrey > 5)
                    max = 5 + targetgrey;
                if (r.Next(targetgrey, greys + max) == targetgrey)
                {
                    return (int)COLOUR.GREY;
                }
            }
            return -1;
        }

        /// <summary>
        /// Clamps counts at zero so an extra removal cannot drive them negative; an unknown colour
        /// code changes nothing.
        /// </summary>
        public void RemoveItem(int col)
        {
            switch (col)
            {
                case (int)COLOUR.RED:
                    reds--;
                    if (reds < 0)
                        reds = 0;
                    break;
                case (int)COLOUR.GREEN:
                    greens--;
                    if (greens < 0)
                        greens = 0;
                    break;
                case (int)COLOUR.BLUE:
                    blues--;
                    if (blues < 0)
                        blues = 0;
                    break;
                case (int)COLOUR.YELLOW:
                    yellows--;
                    if (yellows < 0)
                        yellows = 0;
                    break;
                case (int)COLOUR.GREY:
                    greys--;
                    if (greys < 0)
                        greys = 0;
                    break;
            }
        }

        public void Reset()
        {
            reds = 0;
            greens = 0;
            blues = 0;
            greys = 0;
            yellows = 0;
        }
    }
}
