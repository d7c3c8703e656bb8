/*
 * Draws the in-game heads-up display: a timer, points and combo counter in the top-left, a large
 * countdown once fewer than ten seconds remain, and a queue of fading text messages. Each frame
 * the game passes its current figures into Update. Update rebuilds the display strings, advances
 * only the first queued HUDMessage and may queue a random praise message for a long combo. Draw
 * then shows the countdown, else the head of the queue, else the bare combo number.
 * ShowComboMessage and the ShowHudMessage overloads feed the combo state and the queue between
 * frames, and Refresh clears both. Initialize must run before any other call, as it creates the
 * queue, fonts and text helper.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace AvatarHexStackIt
{
    /// <summary>
    /// The HUD is driven by its own Update and Draw overloads, which take the game figures and a
    /// SpriteBatch from the caller.
    /// </summary>
    public class GameHUD: Microsoft.Xna.Framework.DrawableGameComponent
    {
        public GameHUD(Game game)
            : base(game)
        {
        }
        
        SpriteFont HUDFont;
        SpriteFont HUDTimerFont;
        SpriteFont HUDComboFont;

        /// <summary>
        /// Last GameTime seen by Update or Refresh. ShowComboMessage stamps its time from this,
        /// since it gets no GameTime of its own.
        /// </summary>
        GameTime HudTime;

        SpriteFont HudMessageFont;
        string HUDMessageText;
        Color HUDMessageCol;
        Vector2 HUDMessagePosition;

        string strStackPoint="";
        string strPoints ="";
        string strVelocity ="";
        string strTimeLeft="";
        
        
        /// <summary>
        /// Game time of the latest ShowComboMessage call. Update waits 1.2 seconds past it before
        /// considering praise.
        /// </summary>
        TimeSpan timeComboMessage = new TimeSpan();
        /// <summary>
        /// Game time the last praise message was queued, used for the cooldown of 15 seconds or
        /// more between them.
        /// </summary>
        TimeSpan timeComboTextMessage = new TimeSpan();
        string textComboMessage;
        bool showComboMessage;
        /// <summary>
        /// Combo length reported by the latest ShowComboMessage. Refresh and grey combos zero it,
        /// and it scales the chance of praise.
        /// </summary>
        int actualCombo;
        Color colComboMessage;
        /// <summary>
        /// Colour code of the previous combo, compared in ShowComboMessage to spot a colour change.
        /// </summary>
        int currentCombo; 
        /// <summary>
        /// Whole seconds left, recomputed by Update. Draw switches to the big countdown when this
        /// drops below 10.
        /// </summary>
        int TotalSecondsRemaining = 99;
        int StackColour;
        Vector2 ComboMessagePosition;

        TextFunctions txtFnc;
        Random rnd;
        
        Color StackTextColour = Color.White;
        Color OutlineTextColour = Color.Black;
        Color ComboTextColour = Color.Yellow;
        Color TextColour = Color.White;
        Color PointsTextColour = Color.White;
        Color TimeWarningTextColour = Color.Red;
       
        bool DarkText = false;

        /// <summary>
        /// First-in, first-out queue. Only index 0 is updated and drawn; the rest wait their turn.
        /// </summary>
        List<HUDMessage> HudMessages;


        public override void Initialize()
        {
            
            base.Initialize();

            HUDFont = Game.Content.Load<SpriteFont>(@"Fonts\fnt_HUD");
            HUDTimerFont = Game.Content.Load<SpriteFont>(@"Fonts\fnt_HUDTimer");
            HUDComboFont = Game.Content.Load<SpriteFont>(@"Fonts\fnt_HUDCombo");
            HudMessageFont = Game.Content.Load<SpriteFont>(@"Fonts\fnt_HudMessage");

            HUDMessageText = "";
            showComboMessage = false;
            textComboMessage = "";
            timeComboMessage = new TimeSpan();
            timeComboTextMessage = new TimeSpan();
            HudTime = new GameTime();
            rnd = new Random();
            txtFnc = new TextFunctions(Game);

            HudMessages = new List<HUDMessage>();

            // With a 1280x720 viewport the combo number sits at (640, 432) and queued praise at
            // (640, 170).
            ComboMessagePosition = new Vector2((base.GraphicsDevice.Viewport.Width / 2), (3 * base.GraphicsDevice.Viewport.Height) / 5);
            HUDMessagePosition = new Vector2(base.GraphicsDevice.Viewport.Width / 2, (base.GraphicsDevice.Viewport.Height) / 4 - 10);
        }

        /// <summary>
        /// Greedy word wrap that inserts a line break before any word that would push the current
        /// line past length pixels. Each line keeps a trailing space. A word wider than length
        /// still gets a line of its own, and if the very first word is too wide the result starts
        /// with an empty line.
        /// </summary>
        private string textWrap(string text, int length, SpriteFont font)
        {
            string line = string.Empty;
            string returnString = string.Empty;
            string[] wordArray = text.Split(' ');
            

            foreach (string word in wordArray)
            {
                if (font.MeasureString(line + word).Length() >  length)
                {
                    returnString = returnString + line + '\n';
                    line = string.Empty;
                }
                line = line + word + ' ';
            }

            return returnString+line;
        }

        public void Update(GameTime gameTime, int StackPoints, int col, int Points, int Velocity,TimeSpan TimeLeft)
        {
            HudTime = gameTime;
            
            strPoints = "Points: " + Points.ToString();
            strStackPoint = "Combo:  " + StackPoints.ToString();
            StackColour = col;

            // Uses only the minute and second components, so hours are dropped: 1 min 5 s gives
            // 65.
            TotalSecondsRemaining = TimeLeft.Minutes * 60 + TimeLeft.Seconds;
            
            
            int min = TimeLeft.Minutes;
            int sec = TimeLeft.Seconds;
            // Pads seconds to two digits, so 1 min 5 s shows as 1:05 rather than 1:5.
            if (sec < 10)
                strTimeLeft = min.ToString() + ":0" + sec.ToString();
            else
                strTimeLeft = min.ToString() + ":" + sec.ToString();
            
            strVelocity = Velocity.ToString();

            if (HudMessages.Count > 0)
            {
                // HUDMessage.Update returns 4 once the message has faded out. The finished head is
                // then removed, so the next one starts on the following frame.
                if (HudMessages[0].Update(gameTime) == 4)
                {
                    foreach (HUDMessage hmsg in HudMessages)
                    {
                        // Every queued message, including the one about to be removed, has its
                        // timing base set to the current frame.
                        hmsg.ResetBaseTime(gameTime);
                    }
                    HudMessages.RemoveAt(0);
                }
            }

            int ac;

            // Praise is only considered once the combo number has been on screen for 1.2 seconds
            // with no message queued. After that check showComboMessage is cleared whether or not
            // praise is chosen, which hides the combo number in Draw.
            if ((showComboMessage && timeComboMessage < (gameTime.TotalGameTime - TimeSpan.FromSeconds(1.2)) &&  HudMessages.Count == 0))
            {
                ac = actualCombo;
                // Capping at 40 bounds every chance roll below: rnd.Next(50) < 40 succeeds 80% of
                // the time, while rnd.Next(250) < 40 succeeds only 16%.
                if(ac > 40)
                    ac = 40;
                // Praise needs three things: a combo above 5, a roll under ac out of 50 (a 7-combo
                // has a 14% chance), and a wait of 15 + ac/8 seconds since the last praise. At the
                // cap that wait is 20 seconds.
                if (actualCombo > 5 && HudMessages.Count == 0 && rnd.Next(50) < ac && timeComboTextMessage < (gameTime.TotalGameTime - TimeSpan.FromSeconds(15 +ac/8)))
                {
                    HUDMessageText = "Decent Combo";
                    timeComboTextMessage = gameTime.TotalGameTime;


                    // Each tier below needs a higher combo and passes its own roll. Every tier
                    // that passes overwrites the text, so the last passing tier wins and a high
                    // combo can still end on a lower phrase.
                    if (actualCombo > 9 && rnd.Next(50) < ac)
                    {
                        HUDMessageText = "Nice Combo";
                    }
                    if (actualCombo > 12 && rnd.Next(50) < ac)
                    {
                        HUDMessageText = "Nice Combo!";
                    }
                    if (actualCombo > 15 && rnd.Next(55) < ac)
                    {
                        HUDMessageText = "Good Combo";
                    }

                    if (actualCombo > 18 && rnd.Next(55) < ac)
                    {
                        HUDMessageText = "Good Combo!";
                    }

                    if (actualCombo > 21 && rnd.Next(60) < ac)
                    {
                        HUDMessageText = "Great Combo!";
                    }

                    if (actualCombo > 24 && rnd.Next(60) < ac)
                    {
                        HUDMessageText = "Very Good Combo!";
                    }

                    if (actualCombo > 27 && rnd.Next(60) < ac)
                    {
                        HUDMessageText = "Great Combo!!";
                    }

                    if (actualCombo > 30 && rnd.Next(75) < ac)
                    {
                        HUDMessageText = "Fantastic Combo!";
                    }

                    if (actualCombo > 34 && rnd.Next(85) < ac)
                    {
                        HUDMessageText = "Amazing Combo!";
                    }

                    if (actualCombo > 38 && rnd.Next(85) < ac)
                    {
                        HUDMessageText = "Incredible Combo!";
                    }

                    if (actualCombo > 43 && rnd.Next(120) < ac)
                    {
                        HUDMessageText = "Awesome Combo!";
                    }

                    if (actualCombo > 48 && rnd.Next(100) < ac)
                    {
                        HUDMessageText = "Fantastic Combo!!";
                    }

                    if (actualCombo > 56 && rnd.Next(85) < ac)
                    {
                        HUDMessageText = "Amazing Combo!!!";
                    }

                    if (actualCombo > 68 && rnd.Next(140) < ac)
                    {
                        HUDMessageText = "Unbelievable Combo!";
                    }

                    if (actualCombo > 80 && rnd.Next(85) < ac)
                    {
                        HUDMessageText = "Incredible Combo!!!";
                    }
                    if (actualCombo > 94 && rnd.Next(85) < ac)
                    {
                        HUDMessageText = "Insane Combo!";
                    }

                    if (actualCombo > 110 && rnd.Next(120) < ac)
                    {
                        HUDMessageText = "Awesome Combo!!!";
                    }

                    if (actualCombo > 130 && rnd.Next(100) < ac)
                    {
                        HUDMessageText = "Insane Combo!!!";
                    }

                    if (actualCombo > 160 && rnd.Next(150) < ac)
                    {
                        HUDMessageText = "Unbelievable Combo!!!!";
                    }

                    if (actualCombo > 200 && rnd.Next(250) < ac)
                    {
                        HUDMessageText = "WHAT A COMBO!!11one!!!";
                    }
                    // Praise uses the current combo colour, a 1.25 second life and the praise
                    // position.
                    ShowHudMessage(HUDMessageText, colComboMessage, 1.25, HUDMessagePosition);
                }

                showComboMessage = false;

            }

        }

        /// <summary>
        /// Resets combo and message state for a new round and sets the text palette. HudTime is
        /// refreshed so a following ShowComboMessage has a current timestamp.
        /// </summary>
        public void Refresh(GameTime gameTime, bool dark)
        {
            HudTime = gameTime;
            showComboMessage = false;
            actualCombo = 0;

            DarkText = dark;
            HudMessages.Clear();
        }

        

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
           

            // Dark mode swaps the outline and text colours for darker ones. The switch below
            // reassigns the stack colour either way.
            if (DarkText)
            {
                TextColour = Color.Black;
                PointsTextColour = Color.Black;
                TimeWarningTextColour = Color.DarkRed;
                StackTextColour = Color.Black;
                OutlineTextColour = Color.DimGray;
            }

            // Maps the stack colour code to a text colour. Codes other than the four listed draw
            // light grey.
            switch(StackColour)
            {
                
                case (int)COLOUR.BLUE:
                    {
                        StackTextColour = new Color(80, 128, 255);
                        break;
                    }
                case (int)COLOUR.GREEN:
                    {
                        StackTextColour = Color.LawnGreen;
                        break;
                    }
                case (int)COLOUR.RED:
                    {
                        StackTextColour = Color.Red;
                        break;
                    }
                case (int)COLOUR.YELLOW:
                    {
                        StackTextColour = Color.Yellow;
                        break;
                    }
                default:
                    {
                        StackTextColour = Color.LightGray;
                        break;
                    }


            }

            txtFnc.DrawLeftOutlineText(spriteBatch,strTimeLeft,OutlineTextColour, TextColour, new Vector2(40, 50), HUDTimerFont);
            txtFnc.DrawLeftOutlineText(spriteBatch, strPoints, OutlineTextColour, PointsTextColour, new Vector2(40, 80),HUDFont);
            txtFnc.DrawLeftOutlineText(spriteBatch, strStackPoint, OutlineTextColour, StackTextColour, new Vector2(40, 100), HUDFont);
            
            // Draw priority: the large countdown under ten seconds hides any queued message and
            // the combo number. Otherwise the queue head shows, and the combo number appears only
            // when the queue is empty.
            if (TotalSecondsRemaining < 10)
            {
                // Centred horizontally, a third of the way down less 50 pixels.
                txtFnc.DrawOutlineText(spriteBatch, TotalSecondsRemaining.ToString(), OutlineTextColour, TimeWarningTextColour, 1, 0, new Vector2(base.GraphicsDevice.Viewport.Width / 2, (base.GraphicsDevice.Viewport.Height) / 3-50), HUDTimerFont,true);
                
            }
            else  
                if (HudMessages.Count > 0)
            {
                HudMessages[0].Draw(gameTime, spriteBatch);
            }
            else if(showComboMessage)
            {
                txtFnc.DrawOutlineText(spriteBatch, textComboMessage, OutlineTextColour, colComboMessage, 1,0, ComboMessagePosition, HUDComboFont, true);
            }
           
        }
        /// <summary>
        /// Maps a colour code to a message colour and queues msg with the default life and
        /// position. A code outside the five listed keeps the colour from the previous call.
        /// </summary>
        public void ShowHudMessage(string msg, int col)
        {
            
             switch(col)
             {
            case (int)COLOUR.BLUE: 
            {
                        HUDMessageCol = new Color(80, 128, 255);
                        
                break;
            }
            case (int)COLOUR.GREEN: 
            {
                        HUDMessageCol = Color.LawnGreen;
                        break;
            }
            case (int)COLOUR.RED: 
            {
                        HUDMessageCol = Color.Red;
                        break;
            }
            case (int)COLOUR.YELLOW: 
            {
                        HUDMessageCol = Color.Yellow;
                        break;
            }
            case (int)COLOUR.GREY:
            {
                HUDMessageCol = Color.DarkGray;
                actualCombo = 0;
                            // A grey code also ends the combo and first queues a penalty notice at
                            // the combo position, tinted with the last combo colour, so it shows
                            // before msg.
                            ShowHudMessage("Grey\n-100", colComboMessage, 1.75, ComboMessagePosition);
                break; 
            } 


                 
                    }
             ShowHudMessage(msg, HUDMessageCol);
            
        }

        /// <summary>
        /// Default form: a 1.5 second hold, centred one fifth of the way down the screen.
        /// </summary>
        public void ShowHudMessage(string txt, Color col)
        {
            ShowHudMessage(txt, col, 1.5, new Vector2(base.GraphicsDevice.Viewport.Width / 2, (base.GraphicsDevice.Viewport.Height)/5));
        }
        /// <summary>
        /// With ClearOnly set, the message is dropped unless the queue is empty, so it never waits
        /// behind others. Either way it sits just above the quarter-height line.
        /// </summary>
        public void ShowHudMessage(string txt, Color col, double life, bool ClearOnly)
        {
            if (ClearOnly)
            {
                if (HudMessages.Count == 0)
                    ShowHudMessage(txt, col, life, new Vector2(base.GraphicsDevice.Viewport.Width / 2, (base.GraphicsDevice.Viewport.Height) / 4 - 10));
            }
            else
                ShowHudMessage(txt, col, life, new Vector2(base.GraphicsDevice.Viewport.Width / 2, (base.GraphicsDevice.Viewport.Height) / 4 - 10));
            
        }
        /// <summary>
        /// Every overload ends here. A new HUDMessage with a black outline is appended, and it
        /// starts fading in only when it reaches the front of the queue.
        /// </summary>
        public void ShowHudMessage(string txt, Color col, double life, Vector2 pos)
        {
            
            Color blackOutline = Color.Black;
            HUDMessage msg = new HUDMessage(base.Game);
            msg.Initialize(txt, HudMessageFont, blackOutline, col, TimeSpan.FromSeconds(life), pos,1);
            HudMessages.Add(msg);
        }

        /// <summary>
        /// Records a combo of length combo in colour code col, for Draw to show and for Update to
        /// judge for praise.
        /// </summary>
        public void ShowComboMessage(int combo, int col)
        {

            textComboMessage = combo.ToString();


            // On a colour change there is an actualCombo/50 percent chance, by integer division,
            // of a consolation message in the old colour. A 150-combo gives 3%, and anything under
            // 50 gives none.
            if (currentCombo != col)
            {
                if (rnd.Next(100) < actualCombo/50)
                    ShowHudMessage("Gutted!", currentCombo);
                textComboMessage = "New Combo";
            }
            showComboMessage = true;
            actualCombo = combo;
            // The 1.2 second praise delay in Update counts from this stamp.
            timeComboMessage = HudTime.TotalGameTime;
            currentCombo = col;


            switch (col)
            {
                case (int)COLOUR.BLUE:
                    {
                        colComboMessage = new Color(80, 128, 255);
                        break;
                    }
                case (int)COLOUR.GREEN:
                    {
                        colComboMessage = Color.LawnGreen;
                        break;
                    }
                case (int)COLOUR.RED:
                    {
                        colComboMessage = Color.Red;
                        
                        break;
                    }
                case (int)COLOUR.YELLOW:
                    {
                        colComboMessage = Color.Yellow;
                       
                        break;
                    }
                    // A grey combo shows -100 and resets the combo length, so it earns no praise.
                    case (int)COLOUR.GREY:
                        {
                            colComboMessage = Color.DarkGray;
                            actualCombo = 0;
                        textComboMessage = "-100";
                        
                        break;
                    }

            }
        }
      
       
    }
}
