using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Threading;


namespace AvatarHexStackIt
{
    /// <summary>
    /// The game shell. It owns content, the state machine that switches between menus and play, the
    /// loader threads and the save and tournament bookkeeping.
    /// </summary>
    public class GameMain : Microsoft.Xna.Framework.Game
    {
        #region "Variables"

        #region "Core Game Variables"
        // Levels
        public List<Level> GameLevels;

        // Core stuff
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        // Game state tracking.
        int GameState = (int)STATE.LOADING;
        /// <summary>
        /// The state the loading screen moves to once initialising is cleared.
        /// </summary>
        int NextGameState = (int)STATE.STARTSCREEN;

        // Game Mode tracking
        // 0=Campaign, 1=Custom, 2 = Tournament
        int GameMode = (int)MODE.NORMAL;


        // Setups my Avatar
        List<Avatar> MyAvatars;
        Avatar MyAvatar;

        List<SignedInGamer> MyGamers;
        PlayerIndex MyPlayerIndex;
        string MyPlayerName;

        // Songs
        Song msMain;
        Song msChill;
        Song msSynth;
        Song msGeetBeat;
        Song msSynthelate;
        Song msChipper;
        Song msBlazeOn;
        Song msLunarCap;
        Song msOrangeRazor;
        Song msSportsShop;
        Song msDirtyBlonde;
        SongCollection MySongs;

        // Terrible use of direct selection of background textures
        // This should one day become less rubbish.
        Texture2D bgStartScreen;
        Texture2D bgLoading;
        Texture2D bgMain;

        Texture2D texGreenGrid;
        Texture2D texGreenTop;
        Texture2D texTreatGround;
        Texture2D texTreatMain;
        Texture2D texRed;
        Texture2D texPurple;
        Texture2D texSand;
        Texture2D texTrickGround;
        Texture2D texTrickMain;
        Texture2D texBrick;
        Texture2D texWater;
        Texture2D texWindGround;
        Texture2D texWindMain;

        Texture2D sprMenuTreat;
        Texture2D sprMenuTrick;
        Texture2D sprMenuRed;
        Texture2D sprMenuPurple;
        Texture2D sprMenuGreen;
        Texture2D sprMenuSky;

        // Logos
        Texture2D sprLogoMain;
        Texture2D sprLogoBanner;

        Texture2D btnA;
        Texture2D btnB;
        Texture2D btnX;
        Texture2D btnY;
        Texture2D btnStart;
        Texture2D btnBack;
        Texture2D btnRT;
        Texture2D btnLT;
        Texture2D btnRB;
        Texture2D btnLB;

        // The Main game loop
        GameLoop MainGame;

        // Menus within menus...weeeeee
        StartScreen StartScreenMenu;
        Menu MainMenu;
        LevelSelect LevelMenu;
        GameOver GameOverMenu;
        CustomSetup CustomSetupMenu;
        TournamentSelect TournamentSelectMenu;
        TournamentStageScreen TournamentStageMenu;
        Credits CreditsMenu;
        Instructions InstructionsMenu;

        // The High Score Table
        HighScoreTable Scores;

        // Functions which SAVE STUFF!
        SaveSystem saveSystem;

        // Teh LOADING SCREEN STUFF!!!!! WHEEEE!?
        public bool initialising;
        /// <summary>
        /// Both loader threads write shared fields such as GameState, LoadingMsg and initialising,
        /// which the main loop reads each frame.
        /// </summary>
        Thread initialiseThread;
        Thread savingDataThread;
        string LoadingMsg;

        // Gamepad stuffs
        GamePadState currentGamePadState;
        GamePadState previousGamePadState;

        /// <summary>
        /// Used as the clear colour in Draw, and changed on every state switch.
        /// </summary>
        Color CurrentBgCol = Color.DarkViolet;

        Level CustomLevel;
        int CurrentLevelIndex = 0;

        // Monies!
        int userMoney;

        // Fonts
        SpriteFont fntMain;  
        SpriteFont fntTitle;

        // Sounds
        AudioSystem audioSystem;

        // Tournament stuff
        int CurrentTournamentIndex = 0;
        /// <summary>
        /// Index equals tournament ID (see ConfigureTournaments).
        /// </summary>
        List<Tournament> Tournaments;
        #endregion
        #endregion


        #region "Core Game Methods"

        public GameMain()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            // Needed for the SignedInGamer events hooked below and for the Guide sign-in panel.
            Components.Add(new GamerServicesComponent(this));
            graphics.PreferMultiSampling = true;
            // PreferMultiSampling alone does not choose a sample count, so four samples are
            // requested as the device is created.
            graphics.PreparingDeviceSettings += (sender, e) => e.GraphicsDeviceInformation.PresentationParameters.MultiSampleCount = 4;

            SignedInGamer.SignedIn += SignedInGamer_SignedIn;
            SignedInGamer.SignedOut += SignedInGamer_SignedOut;
        }

        protected override void Initialize()
        {
            // base.Initialize() also runs LoadContent, so fonts and loading-screen art exist
            // before the loader thread starts and the first Draw uses them.
            base.Initialize();

            MyPlayerIndex = PlayerIndex.One;

            // The loading screen stays up until InitialiseGame clears this flag.
            initialising = true;
            GameState = (int)STATE.LOADING;
            NextGameState = (int)STATE.STARTSCREEN;

            LoadingMsg = "Setting up avatars";
            MyAvatars = new List<Avatar>();
            for (int i = 0; i < 4; i++)
            {
                Avatar newAvatar = new Avatar(this);
                newAvatar.Initialize();
                MyAvatars.Add(newAvatar);
            }
            MyAvatar = new Avatar(this);
            MyAvatar.Initialize();

            MyGamers = new List<SignedInGamer>();

            // The rest of the setup happens behind the loading screen
            initialiseThread = new Thread(() => { InitialiseGame(); });
            initialiseThread.Start();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            LoadingMsg = "Loading Music";
            // msMain starts as the same asset as msChill. NewRandomSong later points it at other
            // tracks.
            msMain = Content.Load<Song>("Audio\\ms_Chill");
            msChill = Content.Load<Song>("Audio\\ms_Chill");
            msSynth = Content.Load<Song>("Audio\\ms_Synth5");
            msGeetBeat = Content.Load<Song>("Audio\\ms_GeetBeat");
            msSynthelate = Content.Load<Song>("Audio\\ms_Synthelate");
            msChipper = Content.Load<Song>("Audio\\ms_ChipperLad");
            msBlazeOn = Content.Load<Song>("Audio\\ms_BlazeOn");
            msLunarCap = Content.Load<Song>("Audio\\ms_LunarCap");
            msOrangeRazor = Content.Load<Song>("Audio\\ms_OrangeRazor");
            msSportsShop = Content.Load<Song>("Audio\\ms_SportsShop");
            msDirtyBlonde = Content.Load<Song>("Audio\\ms_DirtyBlonde");

            // Both fonts and bgMain and sprLogoMain are needed by the loading screen on the first
            // frame.
            fntMain = Content.Load<SpriteFont>("Fonts\\fnt_Main");
            fntTitle = Content.Load<SpriteFont>("Fonts\\fnt_Title");

            LoadingMsg = "Loading Art";
            bgLoading = Content.Load<Texture2D>("MenuArt\\bg_loading");
            bgStartScreen = Content.Load<Texture2D>("MenuArt\\bg_startscreen");
            bgMain = Content.Load<Texture2D>("MenuArt\\bg_Main");

            texGreenGrid = Content.Load<Texture2D>("Skyboxes\\tex_GreenGrid");
            texGreenTop = Content.Load<Texture2D>("Skyboxes\\tex_GreenTop");
            texTreatGround = Content.Load<Texture2D>("Skyboxes\\tex_TreatPlain");
            texTreatMain = Content.Load<Texture2D>("Skyboxes\\tex_TreatMain");
            texRed = Content.Load<Texture2D>("Skyboxes\\tex_Red");
            texPurple = Content.Load<Texture2D>("Skyboxes\\tex_Purple");
            texSand = Content.Load<Texture2D>("Skyboxes\\tex_Sand");
            texTrickGround = Content.Load<Texture2D>("Skyboxes\\tex_TrickGround");
            texTrickMain = Content.Load<Texture2D>("Skyboxes\\tex_TrickMain");
            texBrick = Content.Load<Texture2D>("Skyboxes\\tex_Brick");
            texWater = Content.Load<Texture2D>("Skyboxes\\tex_Water");
            texWindGround = Content.Load<Texture2D>("Skyboxes\\tex_WindGround");
            texWindMain = Content.Load<Texture2D>("Skyboxes\\tex_WindMain");

            sprMenuGreen = Content.Load<Texture2D>("MenuArt\\spr_MenuGreen");
            sprMenuPurple = Content.Load<Texture2D>("MenuArt\\spr_MenuPurple");
            sprMenuRed = Content.Load<Texture2D>("MenuArt\\spr_MenuRed");
            sprMenuSky = Content.Load<Texture2D>("MenuArt\\spr_MenuSky");
            sprMenuTreat = Content.Load<Texture2D>("MenuArt\\spr_MenuTreat");
            sprMenuTrick = Content.Load<Texture2D>("MenuArt\\spr_MenuTrick");

            sprLogoMain = Content.Load<Texture2D>("MenuArt\\spr_LogoMain");
            sprLogoBanner = Content.Load<Texture2D>("MenuArt\\spr_LogoBanner");

            btnBack = Content.Load<Texture2D>("XboxButtons\\xboxControllerBack");
            btnStart = Content.Load<Texture2D>("XboxButtons\\xboxControllerStart");
            btnA = Content.Load<Texture2D>("XboxButtons\\xboxControllerButtonA");
            btnB = Content.Load<Texture2D>("XboxButtons\\xboxControllerButtonB");
            btnX = Content.Load<Texture2D>("XboxButtons\\xboxControllerButtonX");
            btnY = Content.Load<Texture2D>("XboxButtons\\xboxControllerButtonY");
            btnLT = Content.Load<Texture2D>("XboxButtons\\xboxControllerLeftTrigger");
            btnRT = Content.Load<Texture2D>("XboxButtons\\xboxControllerRightTrigger");
            btnLB = Content.Load<Texture2D>("XboxButtons\\xboxControllerLeftShoulder");
            btnRB = Content.Load<Texture2D>("XboxButtons\\xboxControllerRightShoulder");
        }

        protected override void UnloadContent()
        {
        }

        #endregion


        #region "Level Setups"

        // Bring in the levels
        private int InitiateLevels()
        {
            // GameLevels must end up with each level at the index equal to its ID.
            // GameLevels[selectedLevelID], GameLevels[CurrentLevelIndex], ConfigureTournaments'
            // fixed indexes and the Scores table all rely on that.
            GameLevels = new List<Level>();

            // First range of levels.
            for (int i = 0; i <= 6; i++) SetupFirst(i);


            // The ranges have to stay contiguous and in this order: 0-6, 7-9, 10-17, 18-23, 24-31.
            // Each Setup call appends exactly one Level, so a gap or overlap shifts every later
            // index. With these ranges Count is 32.
            for (int i = 7; i <= 9; i++) SetupJog(i);
            for (int i = 10; i <= 17; i++) SetupRun(i);
            for (int i = 18; i <= 23; i++) SetupSprint(i);
            for (int i = 24; i <= 31; i++) SetupTricky(i);

            // The count returned here also sizes the high score table, which uses GameLevels.Count
            // + 1 entries (33 for 32 levels).
            return GameLevels.Count;
        }


        // Setup the first batch of levels
        private void SetupFirst(int level)
        {
            // One Level is always appended, even for a number with no case. An unmatched number
            // still takes up a list slot, left as a bare new Level().
            Level thisLevel = new Level();

            switch (level)
            {
                // Each case passes its own number first and is added at that same list position.
                // Keep the two in step when editing or adding levels.
                case 0:
                    thisLevel.Initialize(0, new TimeSpan(0, 1, 9), "First Run", 2, false, 2, new Color(232, 211, 150, 255), 0, 5, false, 0);
                    thisLevel.AddStage(new TimeSpan(0, 0, 00), 0.9f, 0, 9, 0, 0, 0, 0.8f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 10), 1.15f, 0, 9, 0, 0, 4, 0.65f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 21), 1.30f, 0, 9, 0, 0, 4, 0.70f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 27), 1.30f, 0, 9, 0, 0, 4, 0.70f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 31), 1.5f, 0, 9, 0, 0, 4, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 34), 1.45f, 0, 9, 0, 0, 4, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 35), 1.40f, 0, 9, 0, 0, 4, 0.50f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 36), 1.35f, 0, 9, 0, 0, 4, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 37), 1.50f, 0, 9, 0, 0, 4, 0.40f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 42), 1.35f, 0, 9, 0, 0, 4, 0.40f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 47), 1.20f, 0, 9, 0, 0, 4, 0.40f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 53), 1.40f, 0, 9, 0, 0, 4, 0.65f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 5), 1.40f, 0, 0, 0, 0, 1, 7.00f);
                    break;
                case 1:
                    thisLevel.Initialize(1, new TimeSpan(0, 2, 24), "Treat", 5, false, 0, new Color(255, 210, 0, 255), 1, 6, false, 0);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), 0.4f, 0, 9, 0, 0, 0, 1.15f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 4), 0.6f, 0, 9, 0, 0, 1, 1f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 7), 0.7f, 0, 9, 2, 0, 0, 1.1f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 14), 0.7f, 0, 9, 2, 0, 1, 0.9f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 16), 0.9f, 0, 9, 4, 0, 0, 0.9f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 37), 0.9f, 0, 9, 4, 0, 0, 1f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 40), 0.7f, 0, 9, 2, 0, 0, 0.9f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 42), 0.675f, 0, 9, 0, 2, 1, 0.75f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 43), 0.650f, 0, 9, 0, 3, 1, 0.75f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 44), 0.625f, 0, 9, 0, 3, 1, 0.75f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 45), 0.600f, 0, 9, 0, 3, 1, 0.75f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 46), 0.575f, 0, 9, 0, 3, 1, 0.75f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 47), 0.550f, 0, 9, 0, 3, 1, 0.75f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 48), 0.525f, 0, 9, 0, 3, 1, 0.75f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 49), 0.75f, 0, 9, 0, 3, 1, 0.75f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 56), 1f, 0, 9, 0, 3, 1, 0.8f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 11), .75f, 0, 9, 0, 2, 2, 0.6f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 27), .75f, 0, 9, 0, 1, 3, 0.9f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 41), 1.0f, 2, 9, 0, 0, 2, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 42), 1.2f, 3, 9, 0, 0, 1, 0.525f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 54), 1.1f, 3, 9, 0, 0, 1, .950f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 58), 0.7f, 3, 9, 0, 0, 1, .8f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 06), 0.7f, 2, 9, 0, 0, 2, .5f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 08), 1.2f, 1, 9, 0, 0, 2, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 15), 1.2f, 0, 9, 0, 0, 3, .95f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 17), 0.9f, 0, 9, 0, 0, 3, 0.85f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 18), 0.8f, 0, 0, 0, 0, 3, 7);
                    thisLevel.AddStage(new TimeSpan(0, 2, 23), 0.5f, 0, 0, 0, 0, 2, 7);
                    break;
                case 2:
                    thisLevel.Initialize(2, new TimeSpan(0, 3, 30), "Journey To Your Soul", 8, false, 1, new Color(0, 128, 220, 255), 3, 3, false, 0);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), 0.8f, 0, 0, 8, 0, 0, .9225f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 2), 0.825f, 0, 0, 8, 1, 2, .9250f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 15), 1.25f, 0, 0, 8, 2, 1, .825f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 25), 1.15f, 0, 0, 8, 2, 1, .9250f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 26), 1.1f, 0, 0, 8, 3, 0, .9250f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 27), 0.95f, 0, 0, 8, 2, 2, .9f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 28), .7f, 0, 0, 8, 2, 2, .8250f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 29), 1.05f, 0, 0, 8, 3, 2, .75f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 30), 1.35f, 0, 0, 8, 2, 2, .7f);

                    thisLevel.AddStage(new TimeSpan(0, 0, 36), 1.35f, 0, 0, 8, 0, 3, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 44), 1.35f, 5, 0, 5, 0, 0, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 01), 1.2f, 0, 0, 8, 0, 5, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 05), 1.05f, 0, 0, 8, 0, 0, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 07), .7f, 3, 0, 6, 0, 0, 0.75f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 10), 0.7f, 5, 0, 3, 0, 0, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 15), 1.2f, 8, 0, 2, 0, 4, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 21), 1.25f, 8, 0, 1, 2, 0, 0.45f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 34), 1.4f, 8, 0, 1, 0, 0, 0.375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 36), 1.4f, 8, 0, 1, 0, 0, 0.375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 42), 1.25f, 8, 2, 1, 0, 0, 0.375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 43), 1.05f, 5, 4, 0, 0, 0, 0.375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 44), 1.30f, 5, 8, 0, 0, 0, 0.375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 50), 1.125f, 5, 5, 0, 0, 0, 0.375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 52), 1.25f, 3, 3, 0, 2, 0, 0.375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 57), 1.25f, 2, 0, 0, 2, 0, 0.85f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 59), 0.675f, 2, 0, 0, 4, 0, .85f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 05), 0.725f, 1, 0, 0, 5, 0, 0.65f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 06), 0.750f, 1, 1, 0, 8, 0, 0.6f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 07), 0.775f, 1, 2, 0, 8, 0, 0.6f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 08), 0.800f, 0, 2, 1, 8, 0, 0.6f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 09), 0.825f, 0, 0, 2, 8, 0, 0.6f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 10), 0.850f, 0, 0, 5, 8, 0, 0.65f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 13), 0.55f, 0, 0, 8, 0, 0, 0.45f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 20), 0.75f, 1, 1, 5, 1, 0, 0.45f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 26), 0.75f, 3, 0, 6, 3, 0, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 28), 1.30f, 3, 0, 6, 3, 0, 0.50f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 35), 1.50f, 5, 0, 8, 0, 0, 0.45f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 42), 1.25f, 3, 0, 6, 3, 0, 0.45f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 47), 1.25f, 0, 0, 8, 5, 0, 0.45f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 06), 1.40f, 0, 3, 5, 3, 0, 0.45f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 11), 1.20f, 0, 5, 8, 0, 0, 0.45f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 13), 1.50f, 0, 5, 8, 0, 0, 0.375f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 24), 1.50f, 1, 1, 0, 1, 0, 7f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 27), 0.65f, 1, 1, 0, 1, 0, 4f);
                    break;
                case 3:
                    thisLevel.Initialize(3, new TimeSpan(0, 2, 47), "Heated", 7, false, 1, new Color(255, 200, 64, 255), 4, 4, false, 0);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), 0.8f, 0, 0, 0, 7, 0, 0.85f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 6), 0.9f, 0, 0, 0, 7, 2, 0.8f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 12), 1.3f, 0, 0, 0, 7, 2, 0.75f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 16), 1f, 0, 0, 0, 7, 3, 0.75f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 19), .775f, 0, 0, 0, 7, 3, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 21), 1f, 0, 0, 0, 7, 3, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 22), 1.15f, 0, 0, 0, 7, 3, 0.45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 23), 1.35f, 0, 0, 0, 7, 3, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 24), 1.4f, 0, 0, 0, 7, 3, 0.7f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 25), .95f, 0, 0, 0, 7, 3, 0.75f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 27), .8f, 0, 0, 0, 7, 3, 0.75f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 35), 1.05f, 0, 0, 0, 7, 3, 0.7f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 38), 1.35f, 2, 0, 0, 7, 3, 0.7f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 48), 1.35f, 5, 0, 0, 5, 1, 0.7f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 50), 1.35f, 7, 0, 0, 3, 1, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 02), 1.35f, 7, 0, 0, 1, 2, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 04), 1.4f, 7, 0, 0, 1, 2, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 11), 1.4f, 7, 0, 0, 1, 2, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 15), 1.1f, 7, 0, 0, 1, 2, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 18), .85f, 7, 0, 0, 1, 2, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 28), 1.2f, 7, 0, 0, 5, 1, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 30), 1.4f, 7, 0, 0, 7, 1, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 40), 1.4f, 5, 0, 0, 5, 1, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 42), 1.2f, 3, 0, 0, 7, 1, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 58), 1.1f, 3, 0, 0, 7, 1, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 02), 0.925f, 3, 0, 0, 5, 1, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 06), 1.30f, 5, 0, 0, 5, 0, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 07), 1.31f, 5, 0, 0, 5, 0, 0.550f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 08), 1.32f, 5, 0, 0, 5, 0, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 09), 1.33f, 5, 0, 0, 5, 0, 0.525f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 10), 1.34f, 5, 0, 0, 5, 0, 0.525f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 11), 1.35f, 5, 0, 0, 5, 0, 0.525f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 12), 1.36f, 5, 0, 0, 5, 0, 0.5f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 13), 1.37f, 5, 0, 0, 5, 0, 0.5f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 14), 1.38f, 5, 0, 0, 5, 0, 0.5f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 15), 1.39f, 5, 0, 0, 5, 0, 0.5f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 16), 1.40f, 4, 0, 0, 7, 1, 0.5f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 32), 1.40f, 7, 0, 0, 4, 1, 0.5f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 43), 1.20f, 1, 0, 0, 1, 2, 5);
                    break;
                case 4:
                    thisLevel.Initialize(4, new TimeSpan(0, 1, 11), "Recline", 6, false, 2, new Color(160, 92, 92, 255), 3, 3, false, 0);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), 0.95f, 0, 0, 10, 0, 0, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 7), 1.20f, 0, 0, 10, 0, 3, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 9), 1.50f, 0, 0, 10, 0, 4, 0.525f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 12), 1.25f, 0, 0, 10, 0, 4, 0.525f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 18), 1.45f, 0, 0, 10, 0, 4, .50f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 18), 1.425f, 0, 0, 10, 0, 4, .50f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 18), 1.4f, 0, 0, 10, 0, 4, .51f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 21), 1.625f, 0, 0, 10, 0, 5, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 35), 1.25f, 0, 0, 10, 0, 4, .400f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 43), 1.60f, 0, 0, 10, 0, 4, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 50), 1.7f, 0, 0, 10, 0, 4, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 02), 1.30f, 0, 0, 10, 0, 5, 0.5f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 06), 1.225f, 0, 0, 0, 0, 7, 5f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 08), 1.25f, 0, 0, 0, 0, 7, 5f);
                    break;
                case 5:
                    thisLevel.Initialize(5, new TimeSpan(0, 2, 03), "Escape Eden", 9, false, 3, new Color(32, 128, 32, 255), 2, 0, false, 0);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), 1.2f, 0, 12, 0, 0, 0, 0.475f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 1), 1.2f, 0, 12, 0, 0, 2, .475f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 8), 1.3f, 0, 11, 0, 0, 4, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 13), 1.5f, 0, 10, 1, 0, 5, .415f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 25), 1.55f, 0, 10, 2, 0, 6, .450f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 38), 1.5f, 0, 10, 2, 0, 6, .415f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 40), 1.45f, 0, 10, 2, 0, 6, .415f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 41), 2.10f, 0, 10, 2, 0, 6, .415f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 42), 2.05f, 0, 10, 2, 0, 6, .415f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 43), 2.00f, 0, 10, 2, 0, 6, .415f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 44), 1.95f, 0, 10, 2, 0, 6, .440f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 45), 1.90f, 0, 10, 2, 0, 6, .380f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 46), 1.85f, 0, 10, 2, 0, 6, .380f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 47), 1.80f, 0, 10, 2, 0, 6, .380f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 48), 1.725f, 0, 10, 2, 0, 6, .380f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 49), 1.60f, 0, 10, 0, 2, 6, .380f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 50), 1.70f, 0, 10, 0, 0, 6, .415f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 55), 1.85f, 0, 10, 0, 2, 6, .365f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 07), 1.95f, 0, 10, 0, 2, 6, .305f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 22), 1.95f, 0, 10, 2, 0, 6, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 36), 2.15f, 0, 10, 2, 0, 6, .265f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 36), 2.15f, 0, 10, 2, 0, 6, .315f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 01), 2.15f, 0, 0, 0, 0, 2, 8);
                    break;
                case 6:
                    thisLevel.Initialize(6, new TimeSpan(0, 1, 32), "For Cover", 10, false, 4, new Color(8, 16, 24, 255), 5, 4, false, 0);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), 0.7f, 0, 0, 0, 12, 0, 0.575f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 8), 1.15f, 0, 0, 0, 12, 4, 0.525f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 20), 1.75f, 0, 0, 0, 12, 5, 0.450f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 27), 1.10f, 1, 0, 0, 12, 6, 0.4f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 29), 0.95f, 3, 0, 0, 12, 6, 0.325f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 31), 1.75f, 5, 0, 0, 10, 5, 0.325f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 43), 1.75f, 8, 0, 0, 7, 4, 0.29f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 46), 1.35f, 12, 0, 0, 3, 4, 0.29f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 06), 1.3f, 12, 0, 0, 3, 5, 0.265f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 09), 1.7f, 10, 0, 0, 4, 5, 0.245f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 13), 1.9f, 7, 0, 0, 8, 0, 0.225f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 24), 1.65f, 4, 0, 0, 12, 6, 0.4f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 29), 1.55f, 3, 0, 0, 7, 6, 6f);
                    break;
                default:
                    break;
            }

            GameLevels.Add(thisLevel);
        }


        #region "SetupSprint(Level ID)"
        // Setup the sprint levels
        private void SetupSprint(int level)
        {
            // Like SetupFirst, this appends one Level per call whether or not the number has a
            // case, keeping list position equal to level number.
            Level thisLevel = new Level();

            switch (level)
            {
                case 18:
                    thisLevel.Initialize(18, new TimeSpan(0, 1, 32), "Revolve", 10, false, 3, new Color(168, 80, 148, 255), 3, 3, true, 750);

                    thisLevel.AddStage(new TimeSpan(0, 0, 0), .95f, 0, 0, 0, 9, 1, 0.525f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 8), 1.2f, 0, 0, 0, 9, 2, 0.45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 20), 1.7f, 0, 0, 0, 9, 3, .52f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 27), 1.25f, 0, 0, 2, 9, 2, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 29), 1.25f, 0, 0, 1, 9, 3, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 31), 1.9f, 3, 0, 0, 9, 2, .750f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 43), 1.90f, 2, 0, 0, 9, 3, .350f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 46), 1.35f, 0, 0, 2, 9, 3, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 06), 1.35f, 0, 0, 3, 7, 3, 0.325f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 09), 1.9f, 0, 0, 2, 7, 4, 0.3f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 13), 2.00f, 0, 0, 0, 9, 4, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 24), 1.90f, 0, 0, 0, 9, 4, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 29), 1.9f, 0, 0, 0, 0, 3, 6f);
                    break;
                case 19:
                    thisLevel.Initialize(19, new TimeSpan(0, 7, 23), "Blade Sprinter", 4, false, 3, new Color(128, 128, 128, 255), 2, 1, true, 750);

                    thisLevel.AddStage(new TimeSpan(0, 0, 0), .65f, 8, 0, 0, 0, 0, 0.7f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 8), 1.1f, 9, 0, 0, 0, 3, 0.6f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 22), 2.0f, 9, 0, 0, 0, 4, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 36), 1.50f, 9, 0, 0, 0, 4, .575f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 37), 1.10f, 9, 1, 0, 0, 4, .625f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 52), 2.00f, 10, 2, 0, 0, 3, 0.525f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 06), 1.50f, 5, 5, 0, 0, 3, 0.6f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 07), 1.1f, 2, 10, 0, 0, 3, .6f);

                    thisLevel.AddStage(new TimeSpan(0, 1, 22), 2.1f, 2, 10, 0, 0, 3, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 26), 1.6f, 2, 10, 0, 0, 3, .475f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 27), 1.4f, 2, 10, 0, 0, 3, .525f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 36), 1.2f, 2, 10, 0, 0, 3, .54f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 37), 1.10f, 1, 10, 0, 0, 4, .540f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 43), 1.50f, 0, 10, 0, 0, 5, .5f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 51), 2.35f, 0, 10, 0, 1, 4, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 00), 1.6f, 0, 10, 0, 1, 4, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 05), 1.40f, 0, 8, 0, 3, 3, 0.285f);
                    // My goodness, the following all need nice background graphics!
                    thisLevel.AddStage(new TimeSpan(0, 2, 20), 1.10f, 0, 5, 0, 7, 2, .475f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 50), 2.15f, 0, 2, 0, 10, 3, .3f);

                    thisLevel.AddStage(new TimeSpan(0, 3, 00), 1.50f, 0, 2, 0, 10, 3, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 05), 1.10f, 0, 2, 0, 10, 3, .5f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 20), 2.20f, 0, 2, 0, 10, 3, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 33), 1.10f, 0, 2, 0, 10, 3, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 36), 1.4f, 0, 2, 0, 10, 3, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 44), 1.7f, 1, 2, 0, 10, 2, .525f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 56), 1.4f, 3, 0, 0, 10, 2, .525f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 58), 1.6f, 5, 0, 0, 5, 2, .525f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 05), 2.10f, 10, 0, 0, 2, 3, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 19), 1.3f, 10, 0, 0, 2, 3, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 21), 2.05f, 10, 0, 0, 1, 4, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 30), 2.30f, 10, 0, 1, 1, 3, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 42), 1.80f, 10, 0, 2, 0, 2, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 43), 1.40f, 10, 0, 2, 0, 3, .475f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 44), 1.1f, 10, 0, 4, 0, 2, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 45), 1.0f, 4, 0, 10, 0, 1, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 50), 0.9f, 2, 0, 10, 0, 0, .525f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 51), 0.8f, 1, 0, 10, 0, 0, .525f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 52), 0.75f, 1, 0, 10, 0, 0, .525f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 53), 0.7f, 1, 0, 10, 0, 0, .525f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 54), 0.65f, 1, 0, 10, 0, 0, .525f);
                    thisLevel.AddStage(new TimeSpan(0, 6, 20), 1.2f, 3, 0, 10, 0, 1, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 6, 27), 1.25f, 8, 0, 3, 0, 2, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 6, 33), 1.70f, 10, 0, 1, 2, 2, .29f);
                    thisLevel.AddStage(new TimeSpan(0, 7, 03), 2.30f, 10, 0, 1, 2, 2, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 7, 17), 1.70f, 0, 0, 0, 0, 2, 7f);
                    thisLevel.AddStage(new TimeSpan(0, 7, 18), 1.4f, 0, 0, 0, 0, 2, 7f);
                    thisLevel.AddStage(new TimeSpan(0, 7, 19), 1.0f, 0, 0, 0, 0, 2, 7f);
                    thisLevel.AddStage(new TimeSpan(0, 7, 20), .7f, 0, 0, 0, 0, 2, 7f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 50), 0.5f, 0, 0, 0, 0, 1, 7f);
                    break;
                case 20:
                    thisLevel.Initialize(20, new TimeSpan(0, 1, 12), "Death March", 1, false, 3, new Color(48, 48, 48, 255), 5, 4, true, 1000);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), .90f, 15, 0, 0, 0, 0, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 5), 1.10f, 11, 0, 0, 0, 3, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 7), 1.45f, 11, 0, 0, 0, 4, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 12), 1.65f, 11, 0, 0, 0, 5, .33f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 20), 1.90f, 11, 0, 0, 0, 5, .285f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 31), 2.25f, 11, 0, 0, 2, 3, .285f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 45), 2.25f, 11, 0, 0, 5, 0, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 48), 1.5f, 11, 0, 0, 5, 0, .385f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 49), 1.4f, 11, 0, 0, 5, 0, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 50), 1.3f, 11, 0, 0, 2, 3, .39f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 52), 1.3f, 11, 0, 0, 0, 4, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 55), 2.15f, 11, 0, 0, 0, 4, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 02), 2.4f, 11, 0, 0, 3, 2, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 06), 2.4f, 11, 0, 0, 5, 0, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 07), 1.9f, 11, 0, 0, 5, 0, .5f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 08), 1.4f, 2, 0, 0, 0, 2, 5);
                    thisLevel.AddStage(new TimeSpan(0, 1, 09), 1.25f, 0, 0, 0, 0, 2, 4);
                    thisLevel.AddStage(new TimeSpan(0, 1, 10), 1.1f, 0, 0, 0, 0, 2, 4);
                    break;
                case 21:
                    thisLevel.Initialize(21, new TimeSpan(0, 2, 24), "Summer Sprint", 5, false, 3, new Color(255, 232, 80, 255), 1, 6, true, 1000);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), .7f, 0, 7, 0, 0, 1, .6f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 4), 1.20f, 0, 7, 2, 0, 1, .50f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 7), 1.3f, 0, 7, 3, 0, 0, .575f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 14), 1.45f, 0, 7, 2, 0, 1, .452f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 16), 2.1f, 0, 7, 0, 0, 3, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 37), 2.1f, 0, 7, 0, 3, 0, .500f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 40), 1.50f, 0, 7, 0, 3, 0, .500f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 46), 1.50f, 0, 7, 0, 0, 3, .400f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 48), 2.1f, 0, 8, 0, 2, 2, .400f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 55), 2.1f, 0, 8, 1, 0, 2, .325f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 56), 2.1f, 0, 8, 2, 0, 2, .28f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 11), 1.80f, 0, 7, 1, 0, 2, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 27), 1.5f, 0, 7, 0, 0, 3, .550f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 39), 1.9f, 3, 7, 0, 0, 0, .325f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 42), 2.20f, 3, 8, 0, 0, 1, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 54), 2.2f, 0, 7, 0, 0, 3, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 58), 1.70f, 0, 7, 0, 0, 3, .6f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 03), 1.70f, 3, 7, 0, 0, 0, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 07), 2.2f, 3, 7, 0, 0, 0, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 14), 2.20f, 0, 7, 0, 0, 3, .6f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 18), 1.7f, 0, 7, 0, 0, 3, .70f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 20), 1.45f, 0, 0, 0, 0, 1, 7f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 22), .90f, 0, 0, 0, 0, 1, 7f);
                    break;
                case 22:
                    thisLevel.Initialize(22, new TimeSpan(0, 1, 12), "Explosia", 1, false, 3, new Color(64, 0, 0, 24), 4, 4, true, 1000);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), .8f, 9, 0, 0, 0, 1, .6f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 5), 1.0f, 9, 0, 0, 0, 3, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 7), 1.4f, 9, 0, 0, 0, 4, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 12), 1.4f, 9, 0, 0, 0, 4, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 20), 1.9f, 9, 0, 0, 0, 5, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 31), 1.85f, 9, 0, 0, 0, 4, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 45), 1.825f, 9, 0, 0, 0, 4, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 47), 1.500f, 9, 0, 0, 0, 4, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 48), 1.40f, 9, 0, 0, 0, 4, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 49), 1.30f, 9, 0, 0, 0, 4, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 50), 1.20f, 9, 0, 0, 0, 4, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 52), 1.20f, 9, 0, 0, 0, 5, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 55), 1.80f, 9, 0, 0, 0, 5, .200f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 02), 1.90f, 9, 0, 0, 0, 5, .200f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 06), 1.90f, 9, 0, 0, 0, 4, .575f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 08), 1.40f, 9, 0, 0, 0, 5, 5f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 09), 1.175f, 0, 0, 0, 0, 3, 5f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 10), .80f, 0, 0, 0, 0, 3, 45f);
                    break;
                case 23:
                    thisLevel.Initialize(23, new TimeSpan(0, 2, 04), "Untwine", 9, false, 3, new Color(0, 92, 0, 255), 2, 0, true, 1000);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), 1.0f, 0, 8, 0, 0, 1, .525f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 8), 1.2f, 0, 8, 0, 0, 3, .475f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 13), 1.4f, 0, 8, 0, 0, 4, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 25), 1.4f, 0, 8, 1, 0, 3, .5f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 37), 1.5f, 0, 8, 2, 0, 2, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 38), 1.55f, 0, 8, 3, 0, 1, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 39), 1.575f, 0, 8, 3, 0, 1, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 40), 1.60f, 0, 8, 4, 0, 1, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 41), 2.0f, 0, 8, 4, 0, 1, .5f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 45), 2.0f, 0, 8, 3, 0, 1, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 50), 1.8f, 0, 8, 2, 0, 2, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 55), 2.10f, 0, 8, 1, 1, 2, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 07), 2.10f, 0, 8, 0, 2, 2, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 22), 1.9f, 0, 8, 0, 2, 2, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 22), 2.25f, 0, 8, 0, 1, 3, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 36), 1.85f, 0, 8, 0, 0, 4, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 42), 1.90f, 0, 8, 0, 0, 4, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 47), 1.8f, 0, 8, 1, 0, 2, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 56), 2.25f, 0, 8, 2, 0, 2, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 01), 2f, 0, 0, 2, 0, 3, 5f);
                    break;
                default:
                    break;
            }

            GameLevels.Add(thisLevel);
        }
        #endregion


        #region "SetupTricky(Level ID)"
        // Setup the tricky levels
        private void SetupTricky(int level)
        {
            // Appends exactly one Level per call, matched or not, so numbers 24 to 31 land at
            // indexes 24 to 31.
            Level thisLevel = new Level();

            switch (level)
            {
                case 24:
                    thisLevel.Initialize(24, new TimeSpan(0, 1, 12), "Final Walk", 1, false, 4, new Color(160, 128, 0, 255), 5, 1, true, 1500);

                    thisLevel.AddStage(new TimeSpan(0, 0, 0), .2f, 10, 0, 0, 0, 2, .7f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 5), .45f, 14, 0, 0, 0, 5, .5f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 7), .55f, 14, 0, 0, 0, 5, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 12), .65f, 14, 0, 0, 0, 5, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 20), .85f, 14, 0, 0, 0, 6, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 31), .85f, 14, 0, 0, 0, 5, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 34), .775f, 14, 0, 0, 0, 5, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 45), .775f, 14, 0, 0, 0, 6, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 47), .775f, 14, 0, 0, 0, 7, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 48), .65f, 14, 0, 0, 0, 7, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 49), .55f, 14, 0, 0, 0, 7, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 50), .45f, 14, 0, 0, 0, 7, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 52), .45f, 14, 0, 0, 0, 7, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 55), .9f, 14, 0, 0, 0, 5, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 02), 1.0f, 14, 0, 0, 0, 7, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 06), 1.0f, 12, 0, 0, 0, 5, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 07), 1.0f, 12, 0, 0, 0, 7, 7f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 10), .7f, 12, 0, 0, 0, 7, 7f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 11), .6f, 12, 0, 0, 0, 7, 7f);
                    break;
                case 25:
                    thisLevel.Initialize(25, new TimeSpan(0, 1, 09), "Samba Tricks", 2, false, 4, new Color(232, 211, 150, 255), 0, 5, true, 1500);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), .8f, 0, 10, 0, 0, 0, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 3), .8f, 0, 10, 0, 4, 0, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 10), 1.35f, 0, 10, 1, 5, 0, .325f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 16), 1.45f, 0, 10, 2, 5, 0, .325f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 21), 1f, 0, 10, 2, 4, 0, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 27), 1.275f, 0, 10, 3, 3, 0, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 30), 1.25f, 0, 9, 3, 3, 0, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 32), 1.55f, 0, 9, 3, 3, 0, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 35), 1.50f, 0, 10, 3, 3, 0, .2f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 47), 1.30f, 0, 10, 2, 4, 0, .325f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 54), 1.225f, 0, 10, 0, 6, 0, .325f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 58), 1.225f, 0, 10, 0, 6, 0, .2f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 04), 1.175f, 0, 0, 1, 0, 4, 5f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 08), .9f, 0, 0, 1, 0, 4, 5f);
                    break;
                case 26:
                    thisLevel.Initialize(26, new TimeSpan(0, 2, 46), "Octane", 7, false, 4, new Color(128, 0, 0, 255), 4, 4, true, 2000);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), 1.0f, 0, 0, 0, 8, 0, 1f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 6), 1.2f, 1, 0, 0, 8, 1, .800f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 12), 1.6f, 3, 0, 0, 8, 1, .700f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 16), 1.25f, 4, 0, 0, 7, 1, .700f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 19), 1.25f, 3, 0, 0, 6, 2, .400f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 21), 1.3f, 3, 0, 0, 7, 3, .300f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 22), 1.6f, 3, 0, 0, 7, 4, .250f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 23), 1.7f, 3, 0, 0, 7, 4, .300f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 24), 1.8f, 2, 0, 0, 7, 5, .600f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 25), 1.3f, 2, 0, 0, 7, 5, .700f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 27), 1.3f, 2, 0, 0, 8, 4, .7f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 35), 1.6f, 1, 0, 0, 9, 4, .500f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 38), 1.7f, 0, 0, 0, 9, 5, .500f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 48), 1.75f, 0, 3, 3, 7, 0, .500f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 50), 1.75f, 0, 3, 3, 7, 0, .300f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 02), 1.75f, 4, 0, 0, 6, 2, .400f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 04), 1.8f, 5, 0, 0, 7, 2, .300f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 11), 1.8f, 3, 0, 0, 7, 4, .400f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 15), 1.7f, 2, 0, 0, 8, 5, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 18), 1.5f, 2, 0, 0, 8, 5, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 28), 1.65f, 2, 0, 0, 9, 4, .3f);

                    thisLevel.AddStage(new TimeSpan(0, 1, 30), 1.7f, 2, 0, 0, 9, 3, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 40), 1.7f, 0, 0, 3, 6, 0, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 42), 1.5f, 0, 3, 0, 6, 0, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 58), 1.5f, 3, 0, 0, 8, 3, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 02), 1.5f, 0, 3, 3, 8, 0, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 06), 1.7f, 3, 0, 0, 8, 3, .3f);

                    thisLevel.AddStage(new TimeSpan(0, 2, 07), 1.71f, 3, 0, 0, 8, 3, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 08), 1.72f, 3, 0, 0, 8, 3, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 09), 1.73f, 3, 0, 0, 8, 3, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 10), 1.74f, 3, 0, 0, 8, 3, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 11), 1.75f, 3, 0, 0, 8, 3, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 12), 1.76f, 3, 0, 0, 8, 3, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 13), 1.77f, 3, 0, 0, 8, 3, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 14), 1.78f, 3, 0, 0, 8, 3, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 15), 1.79f, 3, 0, 0, 8, 3, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 16), 1.8f, 3, 0, 0, 8, 3, .3f);

                    thisLevel.AddStage(new TimeSpan(0, 2, 32), 1.8f, 4, 0, 0, 8, 3, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 43), 1.5f, 1, 0, 0, 0, 3, 5f);
                    break;
                case 27:
                    thisLevel.Initialize(27, new TimeSpan(0, 2, 03), "Immerse", 9, false, 4, new Color(32, 128, 32, 255), 2, 0, true, 2000);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), 1.0f, 0, 12, 0, 0, 2, .500f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 8), 1.15f, 0, 9, 1, 0, 3, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 13), 1.4f, 0, 8, 3, 0, 1, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 14), 1.325f, 0, 8, 3, 0, 1, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 15), 1.25f, 0, 8, 3, 0, 1, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 20), 1.25f, 0, 8, 2, 0, 2, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 25), 1.25f, 1, 8, 1, 0, 2, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 38), 1.7f, 3, 8, 0, 0, 1, .350f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 39), 1.475f, 3, 8, 0, 0, 1, .350f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 40), 1.9f, 1, 8, 0, 0, 3, .350f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 41), 1.3f, 0, 8, 0, 1, 3, .350f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 45), 1.35f, 0, 8, 0, 3, 1, .325f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 50), 1.4f, 0, 8, 0, 1, 3, .350f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 55), 1.6f, 0, 8, 0, 0, 4, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 02), 1.6f, 0, 8, 1, 0, 3, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 07), 1.9f, 0, 8, 3, 0, 1, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 18), 1.5f, 0, 8, 2, 0, 2, .225f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 22), 1.5f, 0, 8, 2, 0, 2, .225f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 36), 1.9f, 0, 8, 2, 0, 2, .2f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 36), 1.9f, 0, 8, 2, 0, 2, .225f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 00), 1.8f, 2, 0, 2, 0, 3, 5f);
                    break;
                case 28:
                    thisLevel.Initialize(28, new TimeSpan(0, 2, 46), "Demonic", 7, false, 4, new Color(64, 255, 96, 255), 5, 1, true, 2500);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), 1.5f, 0, 12, 1, 0, 0, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 6), 1.6f, 0, 12, 5, 0, 0, .5f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 12), 1.9f, 0, 12, 8, 0, 0, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 16), 1.6f, 0, 12, 7, 0, 0, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 19), 1.65f, 0, 12, 5, 0, 0, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 21), 1.75f, 0, 6, 9, 0, 0, .325f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 22), 1.9f, 0, 6, 9, 0, 0, .300f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 23), 2.15f, 0, 6, 9, 0, 2, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 24), 2.2f, 0, 12, 6, 0, 2, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 25), 1.6f, 0, 6, 9, 0, 0, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 27), 1.6f, 0, 8, 8, 0, 0, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 35), 1.7f, 0, 12, 5, 0, 2, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 38), 2.0f, 0, 12, 0, 0, 5, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 48), 2.2f, 0, 12, 8, 0, 3, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 50), 2.2f, 0, 12, 6, 0, 5, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 02), 2.2f, 0, 8, 8, 0, 4, .325f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 04), 2.3f, 0, 8, 8, 0, 4, .325f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 11), 2.3f, 0, 8, 8, 0, 4, .325f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 15), 2.2f, 0, 12, 5, 0, 6, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 18), 1.9f, 0, 12, 5, 0, 6, .285f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 28), 2.25f, 0, 12, 5, 0, 3, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 30), 2.3f, 0, 12, 5, 0, 3, .325f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 40), 2.3f, 0, 8, 6, 0, 7, .325f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 42), 1.9f, 0, 8, 7, 0, 7, .325f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 58), 1.9f, 0, 6, 8, 0, 2, .325f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 02), 2.2f, 0, 9, 4, 0, 3, .325f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 06), 2.3f, 0, 9, 4, 0, 3, .25f);

                    thisLevel.AddStage(new TimeSpan(0, 2, 07), 2.31f, 0, 9, 5, 0, 3, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 08), 2.32f, 0, 9, 4, 0, 4, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 09), 2.33f, 0, 9, 4, 0, 4, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 10), 2.34f, 0, 9, 4, 0, 4, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 11), 2.35f, 0, 9, 4, 0, 4, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 12), 2.36f, 0, 9, 4, 0, 4, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 13), 2.37f, 0, 9, 4, 0, 4, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 14), 2.38f, 0, 9, 4, 0, 4, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 15), 2.39f, 0, 9, 4, 0, 4, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 16), 2.4f, 0, 9, 9, 0, 0, .25f);

                    thisLevel.AddStage(new TimeSpan(0, 2, 32), 2.4f, 0, 9, 8, 0, 5, .25f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 43), 1.9f, 0, 1, 1, 0, 2, 5f);
                    break;
                case 29:
                    thisLevel.Initialize(29, new TimeSpan(0, 3, 30), "Combo Spree", 8, false, 4, new Color(232, 211, 150, 255), 0, 6, true, 2500);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), .7f, 7, 5, 0, 0, 0, .7f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 3), .8f, 7, 5, 0, 1, 0, .65f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 15), 1.3f, 10, 3, 0, 3, 0, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 25), 1.5f, 10, 3, 0, 3, 0, .650f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 26), 1.2f, 10, 0, 0, 5, 0, .650f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 27), 1.0f, 10, 0, 0, 5, 1, .6f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 28), .7f, 10, 0, 0, 3, 2, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 29), 1.3f, 19, 1, 0, 3, 1, .5f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 30), 1.6f, 7, 5, 0, 2, 1, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 36), 1.6f, 6, 6, 2, 1, 0, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 44), 1.6f, 5, 3, 6, 0, 0, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 01), 1.4f, 2, 4, 10, 0, 0, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 05), 1.15f, 2, 5, 10, 0, 0, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 07), .7f, 4, 6, 4, 0, 0, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 10), .7f, 5, 10, 0, 0, 0, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 15), 1.5f, 3, 10, 0, 5, 1, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 21), 1.5f, 2, 10, 2, 5, 0, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 34), 1.65f, 2, 10, 5, 0, 0, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 36), 1.65f, 2, 10, 5, 0, 0, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 42), 1.5f, 5, 7, 1, 2, 0, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 43), 1.3f, 5, 7, 1, 2, 0, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 44), 1.6f, 8, 6, 1, 2, 0, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 50), 1.4f, 10, 2, 1, 5, 0, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 52), 1.55f, 10, 2, 1, 5, 0, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 57), 1.5f, 10, 2, 0, 2, 0, .600f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 59), .7f, 10, 2, 0, 0, 0, .600f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 05), 0.725f, 5, 2, 10, 0, 0, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 06), 0.750f, 5, 2, 10, 0, 0, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 07), 0.775f, 5, 0, 10, 2, 0, .450f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 08), 0.800f, 5, 0, 10, 2, 0, .450f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 09), 0.825f, 5, 0, 10, 2, 0, .450f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 10), 0.850f, 6, 0, 6, 2, 0, 0.475f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 13), 0.55f, 6, 0, 6, 2, 0, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 20), 0.725f, 8, 1, 3, 1, 0, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 26), 0.725f, 10, 0, 2, 4, 0, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 28), 1.5f, 7, 2, 5, 2, 0, 0.375f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 35), 1.7f, 5, 2, 10, 0, 0, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 42), 1.45f, 7, 1, 6, 3, 0, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 47), 1.40f, 6, 2, 2, 6, 0, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 06), 1.6f, 6, 3, 0, 6, 0, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 11), 1.45f, 10, 5, 1, 1, 0, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 13), 1.7f, 10, 5, 1, 1, 0, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 25), 1.65f, 0, 1, 1, 1, 0, 6f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 27), .7f, 0, 1, 1, 1, 0, 4f);
                    break;
                case 30:
                    thisLevel.Initialize(30, new TimeSpan(0, 1, 32), "Insanity", 10, false, 4, new Color(80, 40, 128, 255), 3, 3, true, 3000);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), 1.45f, 0, 0, 0, 14, 0, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 8), 1.80f, 0, 0, 0, 12, 4, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 20), 2.45f, 0, 0, 0, 12, 5, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 25), 2.3f, 0, 0, 0, 10, 5, .34f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 26), 2.20f, 0, 0, 0, 10, 5, .33f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 27), 1.9f, 0, 0, 0, 10, 5, .32f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 28), 1.8f, 0, 0, 3, 10, 3, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 29), 1.85f, 0, 0, 4, 10, 2, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 31), 2.5f, 0, 0, 4, 10, 2, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 43), 2.4f, 0, 1, 2, 10, 3, .26f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 45), 2.25f, 0, 4, 0, 10, 2, .26f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 46), 1.95f, 0, 4, 0, 10, 2, .26f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 06), 1.95f, 1, 1, 0, 10, 3, .24f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 09), 2.4f, 4, 0, 0, 10, 2, .215f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 10), 2.3f, 4, 0, 0, 10, 2, .215f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 13), 2.5f, 4, 0, 0, 10, 2, .18f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 24), 2.4f, 1, 0, 2, 10, 3, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 29), 2.4f, 0, 0, 0, 0, 3, 6f);
                    break;
                case 31:
                    thisLevel.Initialize(31, new TimeSpan(0, 7, 23), "The End", 4, false, 4, new Color(192, 144, 0, 255), 5, 1, true, 5000);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), .65f, 0, 0, 0, 9, 0, .600f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 8), 1.1f, 0, 0, 0, 10, 4, .525f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 22), 2.2f, 0, 0, 0, 10, 5, .475f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 36), 1.65f, 2, 0, 0, 12, 5, .5f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 37), 1.15f, 3, 0, 0, 12, 4, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 52), 2.3f, 3, 0, 0, 12, 3, .575f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 06), 1.70f, 7, 0, 0, 5, 3, .5f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 07), 1.20f, 12, 0, 0, 3, 3, .5f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 22), 2.5f, 12, 0, 0, 3, 3, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 26), 1.9f, 12, 0, 0, 2, 4, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 27), 1.5f, 12, 0, 0, 2, 4, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 36), 1.30f, 12, 0, 0, 2, 4, .465f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 37), 1.20f, 12, 0, 0, 2, 4, .465f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 43), 1.65f, 12, 1, 0, 1, 4, .525f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 51), 2.5f, 12, 2, 0, 0, 4, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 00), 2.00f, 12, 2, 0, 0, 4, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 05), 1.5f, 10, 3, 0, 0, 3, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 20), 1.2f, 7, 9, 0, 0, 2, .475f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 50), 2.3f, 3, 12, 0, 0, 3, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 00), 1.80f, 2, 12, 0, 0, 4, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 05), 1.20f, 2, 12, 0, 0, 4, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 20), 2.5f, 2, 12, 0, 0, 4, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 33), 1.30f, 2, 12, 0, 0, 4, .475f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 36), 1.6f, 2, 12, 0, 1, 3, .475f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 44), 2.00f, 1, 12, 0, 2, 3, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 56), 1.4f, 1, 9, 0, 5, 1, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 58), 1.90f, 0, 5, 0, 9, 1, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 05), 2.4f, 0, 3, 0, 12, 3, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 19), 1.50f, 0, 2, 0, 12, 4, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 21), 2.4f, 0, 1, 0, 12, 5, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 30), 2.6f, 1, 1, 0, 12, 4, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 42), 2.00f, 2, 0, 0, 12, 4, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 43), 1.60f, 3, 0, 0, 12, 3, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 44), 1.3f, 5, 0, 0, 9, 1, .475f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 45), 1.15f, 7, 0, 0, 5, 1, .475f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 50), 1.0f, 9, 0, 0, 3, 3, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 51), .9f, 12, 0, 0, 1, 2, .450f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 52), .8f, 12, 0, 0, 1, 1, .450f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 53), .7f, 12, 1, 0, 0, 0, .450f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 54), .675f, 12, 2, 0, 0, 0, .450f);
                    thisLevel.AddStage(new TimeSpan(0, 6, 19), 1.25f, 5, 7, 0, 0, 1, .475f);
                    thisLevel.AddStage(new TimeSpan(0, 6, 27), 1.4f, 2, 9, 0, 1, 2, .475f);
                    thisLevel.AddStage(new TimeSpan(0, 6, 33), 2.0f, 1, 12, 0, 2, 3, .250f);
                    thisLevel.AddStage(new TimeSpan(0, 7, 03), 2.7f, 0, 12, 0, 3, 3, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 7, 17), 1.8f, 0, 0, 0, 0, 2, 7f);
                    thisLevel.AddStage(new TimeSpan(0, 7, 18), 1.4f, 0, 0, 0, 0, 2, 7f);
                    thisLevel.AddStage(new TimeSpan(0, 7, 19), 1.05f, 0, 0, 0, 0, 2, 7f);
                    thisLevel.AddStage(new TimeSpan(0, 7, 20), .7f, 0, 0, 0, 0, 2, 7f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 20), 0.5f, 0, 0, 0, 0, 1, 7f);
                    break;
                default:
                    break;
            }

            GameLevels.Add(thisLevel);
        }
        #endregion


        // Setup the Jog levels
        private void SetupJog(int level)
        {
            // Appends exactly one Level per call, matched or not, so numbers 7 to 9 land at
            // indexes 7 to 9.
            Level thisLevel = new Level();

            switch (level)
            {
                case 7:
                    thisLevel.Initialize(7, new TimeSpan(0, 2, 02), "Hum 'n Drum", 3, false, 1, new Color(232, 211, 150, 255), 1, 5, true, 250);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), 0.65f, 0, 0, 0, 6, 0, 1.3f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 5), 0.8f, 0, 0, 0, 6, 1, 1.2f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 15), 0.8f, 0, 0, 1, 6, 1, 1.1f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 23), 0.9f, 0, 0, 2, 5, 1, 0.9f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 30), 0.9f, 0, 0, 3, 3, 1, 0.9f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 36), 0.9f, 0, 0, 6, 2, 0, 1f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 43), 1f, 0, 0, 6, 1, 0, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 45), 1f, 0, 0, 6, 1, 0, 0.550f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 54), 1.2f, 0, 1, 6, 1, 0, 0.550f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 02), 1f, 0, 3, 3, 1, 1, 0.8f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 09), 1.1f, 0, 6, 2, 1, 0, 0.8f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 18), 1.1f, 0, 6, 1, 1, 0, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 20), 1.3f, 0, 6, 1, 1, 0, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 30), 1.1f, 0, 6, 1, 1, 0, 0.8f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 36), 1.3f, 0, 6, 1, 1, 0, 0.550f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 55), 1.15f, 0, 3, 1, 3, 0, 0.725f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 56), 1f, 0, 1, 1, 6, 0, 7);
                    thisLevel.AddStage(new TimeSpan(0, 1, 57), 0.975f, 0, 0, 0, 6, 0, 6);
                    thisLevel.AddStage(new TimeSpan(0, 1, 58), 0.72f, 0, 0, 0, 2, 0, 5);
                    break;
                case 8:
                    thisLevel.Initialize(8, new TimeSpan(0, 1, 11), "Future Destination", 6, false, 1, new Color(168, 92, 148, 255), 3, 3, true, 250);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), .8f, 0, 0, 8, 0, 0, 0.825f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 7), 1.05f, 0, 0, 8, 1, 1, 0.75f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 9), 1.25f, 0, 0, 8, 3, 1, 0.725f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 12), .9f, 0, 0, 8, 2, 2, 0.675f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 18), 1.15f, 3, 0, 8, 0, 1, 0.6f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 21), 1.3f, 3, 0, 8, 0, 1, 0.5f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 35), .95f, 3, 0, 8, 0, 1, 0.5f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 43), 1.25f, 0, 0, 8, 3, 1, 0.5f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 50), 1.4f, 0, 0, 8, 3, 1, 0.5f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 02), 1.05f, 0, 0, 8, 2, 2, 0.4f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 06), 1, 0, 0, 0, 0, 5, 5);
                    thisLevel.AddStage(new TimeSpan(0, 1, 08), 0.9f, 0, 0, 0, 0, 5, 5);
                    break;
                case 9:
                    thisLevel.Initialize(9, new TimeSpan(0, 1, 09), "Beach Jog", 2, false, 1, new Color(255, 220, 20, 255), 0, 7, true, 250);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), .8f, 0, 8, 0, 0, 0, 0.9f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 10), 1.0f, 0, 8, 1, 0, 2, 0.775f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 21), 1.1f, 0, 8, 3, 0, 3, .875f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 31), 1.2f, 0, 8, 1, 1, 3, .725f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 37), 1f, 0, 8, 0, 3, 3, .5f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 50), 1.3f, 0, 8, 0, 1, 3, 0.725f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 05), 1.4f, 0, 0, 1, 0, 0, 5);
                    break;
                default:
                    break;
            }

            GameLevels.Add(thisLevel);
        }
        // Setup the Run levels
        private void SetupRun(int level)
        {
            // Appends exactly one Level per call, matched or not, so numbers 10 to 17 land at
            // indexes 10 to 17.
            Level thisLevel = new Level();

            switch (level)
            {
                case 10:
                    thisLevel.Initialize(10, new TimeSpan(0, 2, 02), "Swinging Times", 3, false, 2, new Color(255, 222, 100, 255), 1, 6, true, 350);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), 0.7f, 0, 0, 0, 9, 0, 0.8f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 5), 1f, 0, 1, 0, 9, 2, 0.7f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 15), 1.1f, 0, 2, 0, 9, 1, 0.65f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 23), 1.2f, 0, 2, 0, 9, 1, 0.6f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 36), 1.2f, 2, 0, 0, 9, 2, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 41), 1.2f, 2, 0, 0, 9, 2, 0.5f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 42), 1.4f, 2, 0, 0, 9, 2, 0.425f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 48), 1.4f, 0, 0, 2, 9, 2, 0.425f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 54), 1.7f, 0, 0, 2, 9, 2, 0.35f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 03), 1.7f, 0, 0, 2, 9, 2, 0.6f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 04), 1.25f, 0, 2, 0, 9, 2, 0.6f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 09), 1.65f, 0, 2, 0, 9, 2, 0.6f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 20), 1.65f, 0, 2, 0, 9, 2, 0.425f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 30), 1.65f, 2, 0, 0, 9, 2, 0.65f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 34), 1.65f, 2, 0, 0, 9, 2, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 36), 1.75f, 2, 0, 0, 9, 2, 0.425f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 55), 1.65f, 0, 0, 2, 9, 2, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 56), 1.5f, 0, 0, 2, 9, 2, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 57), 1.2f, 0, 2, 0, 9, 2, 6f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 58), 1.05f, 0, 0, 0, 0, 2, 5);
                    thisLevel.AddStage(new TimeSpan(0, 1, 59), 0.9f, 0, 0, 0, 0, 2, 5);
                    break;
                case 11:
                    thisLevel.Initialize(11, new TimeSpan(0, 2, 03), "Evolve", 9, false, 2, new Color(0, 100, 0, 255), 2, 0, true, 350);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), .7f, 0, 9, 0, 0, 0, 0.6f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 8), .8f, 0, 9, 0, 0, 2, 0.6f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 13), 1.0f, 0, 9, 0, 0, 3, 0.515f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 25), 1.0f, 0, 9, 1, 0, 2, 0.6f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 38), 1.25f, 0, 9, 2, 0, 2, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 40), 1.45f, 0, 9, 3, 0, 1, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 41), 1.4f, 0, 9, 3, 0, 1, 0.525f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 42), 1.30f, 0, 9, 3, 0, 1, 0.525f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 43), 1.20f, 0, 9, 3, 0, 1, 0.525f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 44), 1.1f, 0, 9, 3, 0, 1, 0.525f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 45), 1.6f, 0, 9, 2, 0, 2, 0.65f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 54), 1.05f, 0, 9, 1, 0, 3, 0.575f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 55), 1.5f, 0, 9, 0, 1, 3, .515f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 58), 1.475f, 0, 9, 0, 1, 3, .515f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 59), 1.45f, 0, 9, 0, 1, 3, .515f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 00), 1.425f, 0, 9, 0, 1, 3, .515f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 01), 1.4f, 0, 9, 0, 1, 3, .515f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 02), 1.375f, 0, 9, 0, 1, 3, .515f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 03), 1.325f, 0, 9, 0, 1, 3, .515f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 04), 1.275f, 0, 9, 0, 1, 3, .515f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 05), 1.225f, 0, 9, 0, 1, 3, .515f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 06), 1.15f, 0, 9, 0, 1, 3, .515f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 07), 1.5f, 0, 9, 0, 2, 2, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 22), 1.5f, 0, 9, 0, 3, 1, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 36), 1.65f, 0, 9, 0, 2, 2, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 56), 1.65f, 0, 9, 0, 1, 3, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 59), 1.65f, 0, 0, 0, 0, 3, 5f);
                    break;
                case 12:
                    thisLevel.Initialize(12, new TimeSpan(0, 7, 23), "Towards Doom", 4, false, 2, new Color(48, 92, 92, 255), 5, 1, true, 350);

                    thisLevel.AddStage(new TimeSpan(0, 0, 0), .65f, 0, 8, 0, 0, 0, 0.95f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 8), .95f, 0, 8, 0, 0, 3, 0.825f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 22), 1.55f, 0, 8, 0, 0, 4, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 36), 1.15f, 0, 8, 0, 0, 4, 0.775f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 37), .95f, 0, 8, 0, 0, 4, 0.825f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 52), 1.55f, 0, 9, 2, 0, 3, 0.675f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 06), 1.25f, 0, 3, 5, 0, 3, 0.775f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 07), .95f, 0, 2, 9, 0, 2, 0.775f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 22), 1.55f, 0, 2, 9, 0, 2, 0.575f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 26), 1.4f, 0, 2, 9, 0, 2, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 27), 1.3f, 0, 2, 9, 0, 2, 0.675f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 36), 1.1f, 0, 2, 9, 0, 3, 0.675f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 37), 1.0f, 0, 1, 9, 0, 3, 0.675f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 43), 1.25f, 0, 0, 9, 0, 4, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 51), 1.6f, 0, 0, 9, 0, 4, 0.475f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 00), 1.4f, 0, 0, 9, 0, 4, 0.380f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 05), 1.25f, 3, 0, 8, 0, 4, 0.340f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 20), .9f, 7, 0, 5, 0, 2, 0.550f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 50), 1.55f, 9, 0, 2, 0, 2, 0.380f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 00), 1.4f, 9, 0, 2, 0, 2, 0.475f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 05), 1.1f, 9, 0, 2, 0, 2, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 20), 1.55f, 9, 0, 2, 0, 2, 0.425f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 33), .9f, 9, 0, 2, 0, 2, 0.675f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 36), 1.2f, 9, 0, 2, 1, 1, 0.675f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 44), 1.35f, 9, 0, 2, 1, 1, 0.650f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 56), 1.20f, 9, 0, 0, 1, 2, .625f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 58), 1.35f, 5, 0, 0, 5, 2, .625f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 05), 1.4f, 2, 0, 0, 9, 3, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 19), 1.2f, 2, 0, 0, 9, 3, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 21), 1.5f, 1, 0, 0, 9, 3, .380f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 30), 1.6f, 1, 0, 0, 9, 2, .380f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 42), 1.3f, 0, 0, 0, 9, 0, .475f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 43), 1.1f, 0, 0, 0, 9, 0, .575f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 44), 1f, 0, 0, 0, 9, 0, .675f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 45), .9f, 0, 0, 0, 9, 0, .675f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 50), .8f, 0, 0, 0, 9, 0, .625f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 51), .725f, 0, 0, 0, 9, 0, .625f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 52), 0.677f, 0, 1, 0, 9, 0, .625f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 53), 0.625f, 0, 1, 0, 9, 0, .625f);
                    thisLevel.AddStage(new TimeSpan(0, 4, 54), 0.575f, 0, 1, 0, 9, 0, .625f);
                    thisLevel.AddStage(new TimeSpan(0, 6, 19), 1f, 0, 3, 0, 9, 0, .675f);
                    thisLevel.AddStage(new TimeSpan(0, 6, 27), 1.05f, 0, 7, 0, 3, 0, .675f);
                    thisLevel.AddStage(new TimeSpan(0, 6, 33), 1.4f, 0, 9, 0, 1, 2, 0.335f);
                    thisLevel.AddStage(new TimeSpan(0, 7, 03), 1.5f, 0, 9, 0, 1, 2, .425f);
                    thisLevel.AddStage(new TimeSpan(0, 7, 17), 1.25f, 0, 0, 0, 0, 2, 7);
                    thisLevel.AddStage(new TimeSpan(0, 7, 18), 1.1f, 0, 0, 0, 0, 2, 7);
                    thisLevel.AddStage(new TimeSpan(0, 7, 19), .9f, 0, 0, 0, 0, 2, 7);
                    thisLevel.AddStage(new TimeSpan(0, 7, 20), .7f, 0, 0, 0, 0, 2, 7);
                    thisLevel.AddStage(new TimeSpan(0, 2, 20), 0.5f, 0, 0, 0, 0, 1, 7);
                    break;
                case 13:
                    thisLevel.Initialize(13, new TimeSpan(0, 1, 32), "De Void", 10, false, 2, new Color(168, 0, 168, 255), 3, 3, true, 500);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), .7f, 8, 0, 0, 0, 0, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 8), 1f, 8, 0, 0, 0, 0, 0.675f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 20), 1.35f, 8, 0, 2, 0, 0, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 27), .95f, 8, 0, 2, 0, 1, 0.6f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 29), .95f, 8, 0, 3, 0, 3, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 31), 1.4f, 8, 0, 3, 0, 4, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 43), 1.4f, 8, 0, 2, 0, 5, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 46), 1f, 8, 0, 5, 0, 3, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 06), 1f, 8, 0, 5, 0, 3, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 09), 1.3f, 8, 0, 5, 0, 3, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 13), 1.5f, 8, 0, 3, 0, 3, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 24), 1.4f, 8, 0, 2, 0, 5, .525f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 25), 1.3f, 8, 0, 2, 0, 5, .725f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 28), 1.3f, 0, 0, 0, 0, 3, 6f);
                    break;
                case 14:
                    thisLevel.Initialize(14, new TimeSpan(0, 1, 11), "Re: Fire", 1, false, 2, new Color(128, 0, 0, 255), 4, 4, true, 500);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), .6f, 9, 0, 0, 0, 0, 0.5f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 5), 1f, 9, 0, 0, 0, 3, 0.375f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 7), 1.175f, 9, 0, 0, 0, 4, 0.375f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 12), 1.3f, 9, 0, 0, 0, 5, 0.325f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 20), 1.45f, 9, 0, 0, 0, 5, .350f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 31), 1.65f, 9, 0, 0, 2, 3, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 45), 1.65f, 9, 0, 0, 3, 3, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 47), 1.25f, 9, 0, 0, 3, 3, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 48), 1.10f, 9, 0, 0, 3, 3, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 49), 1f, 9, 0, 0, 3, 4, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 50), .9f, 9, 0, 0, 3, 4, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 52), .9f, 9, 0, 0, 1, 5, .35f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 55), 1.55f, 9, 0, 0, 2, 4, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 02), 1.7f, 9, 0, 0, 2, 4, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 06), 1.7f, 9, 0, 0, 2, 4, .550f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 07), 1.55f, 9, 0, 0, 2, 4, 5f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 08), 1f, 9, 0, 0, 2, 4, 4f);
                    break;
                case 15:
                    thisLevel.Initialize(15, new TimeSpan(0, 2, 24), "Beach Run", 5, false, 2, new Color(255, 210, 0, 255), 0, 6, true, 500);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), .65f, 0, 7, 0, 0, 0, 0.675f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 4), .8f, 2, 9, 0, 0, 0, 0.600f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 7), .9f, 3, 9, 0, 0, 1, 0.525f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 14), .9f, 3, 9, 1, 0, 0, 0.450f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 16), 1.55f, 1, 9, 3, 0, 0, 0.450f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 37), 1.4f, 0, 9, 3, 0, 1, 0.525f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 40), 1.1f, 0, 9, 3, 0, 1, 0.525f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 46), 1.05f, 0, 9, 1, 0, 3, 0.450f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 47), .95f, 0, 9, 1, 0, 3, 0.450f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 48), 1.4f, 0, 9, 0, 0, 3, 0.450f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 56), 1.6f, 0, 9, 0, 0, 3, 0.450f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 11), 1.3f, 0, 9, 0, 1, 3, .425f);

                    thisLevel.AddStage(new TimeSpan(0, 1, 27), 1f, 0, 9, 0, 3, 1, .450f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 40), 1.1f, 0, 10, 0, 4, 1, 0.350f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 42), 1.55f, 0, 10, 2, 2, 1, .3f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 54), 1.35f, 0, 9, 3, 0, 1, .5f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 58), 1.1f, 0, 9, 3, 0, 1, .5f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 06), 1.1f, 1, 9, 2, 0, 1, .325f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 08), 1.6f, 2, 9, 1, 0, 1, 0.325f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 15), 1.45f, 3, 9, 0, 0, 1, 0.525f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 18), 1.2f, 2, 5, 0, 0, 2, 8f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 19), 1.1f, 0, 1, 0, 0, 1, 7f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 20), 1.0f, 0, 1, 0, 0, 1, 7f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 21), .65f, 0, 1, 0, 0, 1, 7f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 22), 0.6f, 0, 1, 0, 0, 1, 7f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 23), 0.6f, 0, 1, 0, 0, 1, 7f);
                    break;
                case 16:
                    thisLevel.Initialize(16, new TimeSpan(0, 2, 46), "The Haunting", 7, false, 2, new Color(200, 200, 64, 255), 5, 2, true, 750);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), .85f, 0, 0, 0, 9, 0, 0.600f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 6), 1.15f, 0, 0, 0, 9, 1, 0.575f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 12), 1.6f, 0, 0, 0, 9, 3, 0.500f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 16), 1.25f, 0, 0, 0, 9, 4, 0.475f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 19), .85f, 0, 0, 0, 9, 6, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 21), 1f, 0, 0, 0, 9, 6, .325f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 22), 1.2f, 0, 0, 0, 9, 6, .300f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 23), 1.45f, 0, 0, 0, 9, 6, 0.450f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 24), 1.65f, 0, 0, 0, 9, 7, 0.475f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 25), 1.15f, 0, 0, 0, 9, 7, 0.500f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 27), .95f, 0, 0, 0, 9, 4, .500f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 35), 1.2f, 0, 0, 0, 9, 4, 0.450f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 38), 1.35f, 0, 0, 0, 9, 5, 0.450f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 48), 1.40f, 0, 0, 0, 9, 5, 0.450f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 50), 1.55f, 0, 0, 0, 9, 5, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 02), 1.55f, 0, 0, 0, 9, 6, 0.450f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 04), 1.7f, 0, 0, 0, 9, 7, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 11), 1.7f, 0, 0, 0, 9, 5, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 15), 1.5f, 0, 0, 0, 9, 8, .300f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 18), 1.0f, 0, 0, 0, 9, 8, .300f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 28), 1.2f, 0, 0, 0, 9, 4, .300f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 30), 1.6f, 0, 0, 0, 9, 4, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 40), 1.6f, 0, 0, 0, 9, 5, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 42), 1.2f, 0, 0, 0, 9, 6, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 58), 1.1f, 0, 0, 0, 9, 5, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 02), 1.1f, 0, 0, 0, 9, 4, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 06), 1.3f, 0, 0, 0, 9, 3, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 07), 1.330f, 0, 0, 0, 9, 3, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 08), 1.360f, 0, 0, 0, 9, 3, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 09), 1.390f, 0, 0, 0, 9, 3, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 10), 1.420f, 0, 0, 0, 9, 3, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 11), 1.450f, 0, 0, 0, 9, 3, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 12), 1.490f, 0, 0, 0, 9, 3, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 13), 1.530f, 0, 0, 0, 9, 3, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 14), 1.570f, 0, 0, 0, 9, 4, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 15), 1.610f, 0, 0, 0, 9, 4, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 16), 1.65f, 0, 0, 0, 9, 4, .275f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 32), 1.65f, 0, 0, 0, 9, 4, .300f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 41), 1.35f, 0, 0, 0, 9, 3, 5);
                    thisLevel.AddStage(new TimeSpan(0, 2, 44), 0.9f, 0, 0, 0, 1, 3, 5);
                    break;
                case 17:
                    thisLevel.Initialize(17, new TimeSpan(0, 3, 30), "Summer Glee", 8, false, 2, new Color(232, 211, 150, 255), 1, 5, true, 750);
                    thisLevel.AddStage(new TimeSpan(0, 0, 0), .8f, 8, 0, 0, 0, 0, 0.85f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 2), 0.8f, 8, 0, 0, 1, 2, 0.85f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 15), 1.25f, 8, 0, 0, 2, 1, 0.75f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 25), 1.4f, 8, 0, 0, 2, 1, 0.875f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 26), 1.1f, 8, 0, 0, 3, 0, 0.875f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 27), .95f, 6, 0, 3, 2, 0, 0.825f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 28), .7f, 2, 0, 8, 2, 0, 0.75f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 29), 1.2f, 1, 0, 8, 3, 0, 0.7f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 30), 1.5f, 1, 0, 8, 2, 1, 0.65f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 36), 1.50f, 1, 0, 8, 0, 3, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 0, 44), 1.5f, 0, 0, 8, 0, 0, .4f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 01), 1.3f, 0, 0, 8, 0, 5, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 05), 1.1f, 0, 3, 5, 0, 0, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 07), .7f, 0, 8, 2, 0, 1, 0.75f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 10), 0.7f, 0, 8, 2, 0, 1, 0.55f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 15), 1.4f, 0, 8, 1, 0, 4, .55f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 21), 1.4f, 0, 8, 1, 2, 1, .450f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 34), 1.5f, 0, 8, 1, 2, 1, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 36), 1.5f, 0, 8, 0, 3, 1, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 42), 1.4f, 0, 8, 0, 3, 1, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 43), 1.2f, 0, 8, 0, 3, 1, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 44), 1.45f, 0, 8, 0, 3, 1, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 50), 1.30f, 1, 8, 0, 3, 1, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 52), 1.40f, 3, 8, 0, 1, 0, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 57), 1.40f, 6, 5, 0, 0, 0, 0.750f);
                    thisLevel.AddStage(new TimeSpan(0, 1, 59), .7f, 8, 2, 0, 0, 2, 0.750f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 05), 0.725f, 8, 1, 2, 0, 1, 0.625f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 06), 0.750f, 8, 1, 2, 0, 1, 0.575f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 07), 0.775f, 8, 0, 2, 0, 1, 0.575f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 08), 0.800f, 8, 0, 2, 0, 1, 0.575f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 09), 0.825f, 8, 0, 2, 0, 1, 0.575f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 10), 0.850f, 8, 0, 2, 1, 1, 0.600f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 13), 0.55f, 5, 0, 0, 4, 1, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 20), 0.725f, 2, 1, 1, 8, 0, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 26), 0.725f, 1, 0, 3, 8, 0, 0.550f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 28), 1.40f, 0, 1, 3, 8, 0, 0.500f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 35), 1.60f, 0, 0, 5, 8, 0, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 42), 1.35f, 1, 0, 3, 8, 0, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 2, 47), 1.325f, 0, 1, 0, 8, 3, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 06), 1.50f, 0, 3, 1, 8, 0, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 11), 1.35f, 0, 5, 0, 7, 0, .45f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 13), 1.60f, 1, 5, 0, 5, 0, .375f);
                    thisLevel.AddStage(new TimeSpan(0, 3, 25), 1.55f, 0, 1, 1, 1, 0, 6);
                    thisLevel.AddStage(new TimeSpan(0, 3, 27), .7f, 0, 1, 1, 1, 0, 4);
                    break;
                default:
                    break;
            }

            GameLevels.Add(thisLevel);
        }

        #endregion


        #region "Drawing Routines"

        /// <summary>
        /// Draws the 2D layer for the current state inside one sprite batch, then any 3D avatar
        /// after it.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(CurrentBgCol);


            spriteBatch.Begin();
            switch (GameState)
            {
                case (int)STATE.LOADING:
                    spriteBatch.Draw(bgMain, new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);
                    spriteBatch.Draw(sprLogoMain, new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);
                    // Text is centred by subtracting half its measured width from the middle. On a
                    // 1280 x 720 viewport with a 200 px string, x = 640 - 100 = 540 and y = 4 *
                    // 720 / 5 - 10 = 566.
                    spriteBatch.DrawString(fntTitle, "Loading", new Vector2(GraphicsDevice.Viewport.Width / 2 - fntTitle.MeasureString("Loading").X / 2, (4 * GraphicsDevice.Viewport.Height / 5) - 10), Color.Orange);
                    // Sits 60 px above the bottom edge. LoadingMsg is written by the loader thread
                    // and read here each frame.
                    spriteBatch.DrawString(fntMain, LoadingMsg, new Vector2(GraphicsDevice.Viewport.Width / 2 - fntMain.MeasureString(LoadingMsg).X / 2, GraphicsDevice.Viewport.Height-60), Color.DarkOrange);
                    break;
                case (int)STATE.MENU:
                    spriteBatch.Draw(bgMain, new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);
                    spriteBatch.Draw(sprLogoBanner, new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);
                    MainMenu.Draw(spriteBatch, fntMain, fntTitle, btnA, btnY);
                    break;
                case (int)STATE.AVATARROOM:
                    spriteBatch.Draw(bgMain, new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);
                    spriteBatch.Draw(sprLogoBanner, new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);
                    break;
                case (int)STATE.LEVELSELECT:
                    spriteBatch.Draw(bgMain, new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);
                    // selectedLevelID is used directly as a GameLevels index here and in Update,
                    // so it has to be a level ID, not a position in the reordered menu list.
                    DrawLevelBackgroundBox(GameLevels[LevelMenu.selectedLevelID].BackgroundTexId);
                    LevelMenu.Draw(spriteBatch, fntMain, fntTitle, btnA, btnX, btnY);
                    break;

                case (int)STATE.TOURNAMENTSETUP:
                    spriteBatch.Draw(bgMain, new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);

                    // Every tournament needs at least one round for this Rounds[0] lookup.
                    // ConfigureTournaments gives each three.
                    DrawLevelBackgroundBox(Tournaments[TournamentSelectMenu.selectedTournamentID].Rounds[0].BackgroundTexId);

                    TournamentSelectMenu.Draw(spriteBatch, fntMain, fntTitle, btnA);
                    break;
                case (int)STATE.TOURNAMENTSTAGE:
                    spriteBatch.Draw(bgMain, new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);
                    // Once NextRound has run past the last round, the current round's background
                    // is shown instead, keeping the index within Rounds.
                    if (TournamentStageMenu.NextRound >= Tournaments[CurrentTournamentIndex].Rounds.Count)
                        DrawLevelBackgroundBox(Tournaments[CurrentTournamentIndex].Rounds[Tournaments[CurrentTournamentIndex].CurrentRound].BackgroundTexId);
                    else DrawLevelBackgroundBox(Tournaments[CurrentTournamentIndex].Rounds[TournamentStageMenu.NextRound].BackgroundTexId);

                    TournamentStageMenu.Draw(spriteBatch, fntTitle, fntMain, true);
                    break;
                case (int)STATE.TOURNAMENTFINISH:
                    spriteBatch.Draw(bgMain, new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);
                    TournamentStageMenu.Draw(spriteBatch, fntTitle, fntMain, false);
                    break;
                case (int)STATE.STARTSCREEN:
                    spriteBatch.Draw(bgMain, new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);
                    spriteBatch.Draw(sprLogoMain, new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);
                    spriteBatch.DrawString(fntTitle, "Press Start", new Vector2(GraphicsDevice.Viewport.Width / 2 - fntTitle.MeasureString("Press Start").X / 2, 4 * GraphicsDevice.Viewport.Height / 5), Color.Orange);
                    break;
                case (int)STATE.HELP:
                    spriteBatch.Draw(bgMain, new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);
                    InstructionsMenu.Draw(spriteBatch, fntTitle, fntMain, btnA, btnB,btnRB,btnLB);
                    break;
                case (int)STATE.CREDITS:
                    spriteBatch.Draw(bgMain, new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);
                    CreditsMenu.Draw(spriteBatch, fntTitle, fntMain, btnA, btnB);
                    break;
                case (int)STATE.GAMEOVER:
                    spriteBatch.Draw(bgMain, new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);
                    switch (GameMode)
                    {
                        // Custom runs have no entry in GameLevels, so the custom level supplies
                        // the background picture.
                        case (int)MODE.CUSTOM:
                            DrawLevelBackgroundBox(CustomLevel.BackgroundTexId);
                            break;
                        default:
                            DrawLevelBackgroundBox(GameLevels[LevelMenu.selectedLevelID].BackgroundTexId);
                            break;
                    }
                    GameOverMenu.Draw(spriteBatch, fntMain, fntTitle, btnA);
                    break;
                case (int)STATE.CUSTOMSETUP:
                    spriteBatch.Draw(bgMain, new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);
                    DrawLevelBackgroundBox(CustomSetupMenu.CurrentBackground);
                    CustomSetupMenu.Draw(spriteBatch, fntMain, fntTitle, btnA, btnY);
                    break;
                case (int)STATE.GAME:
                    RasterizerState previousRasterizerState = graphics.GraphicsDevice.RasterizerState;
                    RasterizerState tempRasterizerState = new RasterizerState();

                    // Unbounds the skybox so it's viewable
                    tempRasterizerState.CullMode = CullMode.None;
                    graphics.GraphicsDevice.RasterizerState = tempRasterizerState;

                    MainGame.DrawSkybox();

                    graphics.GraphicsDevice.RasterizerState = previousRasterizerState;

                    // This call sits inside the sprite batch. With SpriteBatch's default deferred
                    // mode, queued sprites are only drawn at End, so they land over the skybox.
                    MainGame.Draw(gameTime, spriteBatch);
                    break;

            }
            spriteBatch.End();

            // This guy has to be drawn in the 3D space, because it's 3D
            // So its drawn after the spritebatch has finished
            if (GameState == (int)STATE.MENU)
            {
                MainMenu.DrawAvatar();
            }
            if (GameState == (int)STATE.HELP)
            {
                InstructionsMenu.DrawAvatar();
            }

            base.Draw(gameTime);
        }

        private void DrawLevelBackgroundBox(int bg)
        {
            // Ids with no case keep sprMenuGreen, the same picture id 2 selects.
            Texture2D backgroundImage = sprMenuGreen;

            switch (bg)
            {
                case 0:
                    backgroundImage = sprMenuSky;
                    break;

                case 2:
                    backgroundImage = sprMenuGreen;
                    break;
                case 3:
                    backgroundImage = sprMenuPurple;
                    break;
                case 4:
                    backgroundImage = sprMenuRed;
                    break;
                case 5:
                    backgroundImage = sprMenuTrick;
                    break;
                case 1:
                    backgroundImage = sprMenuTreat;
                    break;
            }
            // Centred horizontally and pinned 150 px from the top. With a 1280 px viewport and a
            // 512 px picture, x = 640 - 256 = 384.
            spriteBatch.Draw(backgroundImage, new Vector2(GraphicsDevice.Viewport.Width / 2 - backgroundImage.Width / 2, 150), Color.White);
        }

        // NOT CURRENTLY USED
        private void DrawBackground(int bg)
        {
            Texture2D backgroundImage = bgStartScreen;

            switch (bg)
            {
                case 0:
                    backgroundImage = texWindMain;
                    break;

                case 2:
                    backgroundImage = texGreenGrid;
                    break;
                case 3:
                    backgroundImage = texPurple;
                    break;
                case 4:
                    backgroundImage = texRed;
                    break;
                case 5:
                    backgroundImage = texTrickMain;
                    break;
                case 1:
                    backgroundImage = texTreatMain;
                    break;
            }


            // width holds the viewport's height-to-width ratio, not a width. At 1280 x 720 it is
            // 0.5625, so a 1024 px tall texture gives a 576 px tall band starting at y = 224. That
            // middle strip is stretched over the whole screen and flipped vertically.
            float width = GraphicsDevice.Viewport.Height / (float)GraphicsDevice.Viewport.Width;
            float height = backgroundImage.Height * width;
            float y = (backgroundImage.Height - height) / 2; // center the cropping area vertically

            // Define source rectangle that crops out everything except the part we want:
            Rectangle outputRect = new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
            Rectangle sourceRect = new Rectangle(0, (int)y, backgroundImage.Width, (int)height);


            // Draw the image
            spriteBatch.Draw(backgroundImage, outputRect, sourceRect, Color.White, 0, Vector2.Zero, SpriteEffects.FlipVertically, 1);
        }

        #endregion


        #region "Game Loop"

        /// <summary>
        /// Runs Back handling first, then the current state's update, then records the pad state
        /// for next frame.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            currentGamePadState = GamePad.GetState(MyPlayerIndex);

            // Back button has just been released
            if (currentGamePadState.Buttons.Back == ButtonState.Released && previousGamePadState.Buttons.Back == ButtonState.Pressed)
            {
                // Back is ignored while loading, because the menus and save system may not exist
                // yet.
                if (GameState != (int)STATE.LOADING)
                {
                    if (GameState == (int)STATE.STARTSCREEN)
                    {
                        // The game only exits from the start screen when no save is in progress,
                        // so a write is not cut short.
                        if (!saveSystem.Saving) Exit();
                    }
                    else if (GameState == (int)STATE.MENU && !saveSystem.Saving)
                    {
                        try
                        {
                            // Loading from here on, so the main loop leaves the menus alone while
                            // the thread rebuilds them.
                            initialising = true;
                            GameState = (int)STATE.LOADING;
                            // Back on the main menu reloads everything on a new thread and returns
                            // to the start screen. It is skipped while a save is running.
                            initialiseThread = new Thread(() => { ReinitialiseGame(); });
                            initialiseThread.Start();
                        }
                        catch { }
                    }
                    else
                    {
                        try
                        {
                            // From any other screen, Back goes straight to the main menu. The
                            // switch below then runs this frame's MENU case.
                            StartMainMenu(gameTime);
                            GameState = (int)STATE.MENU;
                        }
                        catch { }
                    }
                }
            }

            // Each case hands control to a screen's Update, which returns the next state, and then
            // prepares whatever that state needs.
            switch (GameState)
            {
                case (int)STATE.LOADING:
                    if (!initialising)
                    {
                        // NextGameState decides where loading ends: the start screen after the
                        // first load or a reset, the main menu or help after save data loads.
                        GameState = NextGameState;
                        CurrentBgCol = Color.DeepPink;
                    }
                    break;
                case (int)STATE.MENU:
                    if (currentGamePadState.Buttons.Start == ButtonState.Pressed && previousGamePadState.Buttons.Start == ButtonState.Released)
                    {
                        CurrentBgCol = Color.AliceBlue;
                        GameState = (int)STATE.LEVELSELECT;
                        StartLevelSelect();
                    }
                    // The state returned by the menu replaces anything set above in this frame.
                    GameState = MainMenu.Update(gameTime);
                    if (MainMenu.RequestNewSong)
                    {
                        NewRandomSong();
                    }
                    switch (GameState)
                    {
                        case (int)STATE.QUIT:
                            Exit();
                            break;
                        case (int)STATE.LEVELSELECT:
                            GameMode = (int)MODE.NORMAL;
                            CurrentBgCol = Color.AliceBlue;
                            GameState = (int)STATE.LEVELSELECT;
                            StartLevelSelect();
                            break;
                        case (int)STATE.TOURNAMENTSETUP:
                            GameMode = (int)MODE.TOURNAMENT;
                            CurrentBgCol = Color.DarkViolet;
                            GameState = (int)STATE.TOURNAMENTSETUP;
                            StartTournamentSelect();
                            break;
                        case (int)STATE.CUSTOMSETUP:
                            // With no songs found, custom play is refused: the player stays on the
                            // main menu and the media library is scanned again. The using block
                            // disposes the library once its songs are taken.
                            if (MySongs.Count > 0)
                            {
                                MySongs.OrderBy(sortSongs => sortSongs.Artist.Name);
                                GameMode = (int)MODE.CUSTOM;
                                CurrentBgCol = Color.Black;
                                CustomSetupMenu.SetupMenu(MyPlayerIndex, MySongs);
                            }
                            else
                            {
                                GameState = (int)STATE.MENU;
                                StartMainMenu(gameTime);
                                using (MediaLibrary mediaLibrary = new MediaLibrary())
                                {
                                    MySongs = mediaLibrary.Songs;
                                    MySongs.OrderBy(sortSongs => sortSongs.Artist.Name);
                                }
                            }
                            break;
                        case (int)STATE.CREDITS:
                            StartCredits(gameTime);
                            break;
                        case (int)STATE.HELP:
                            StartInstructions(gameTime);
                            break;
                    }
                    break;
                case (int)STATE.CUSTOMSETUP:
                    GameState = CustomSetupMenu.Update(gameTime);
                    if (GameState == (int)STATE.GAME)
                    {
                        // The rebuilt level replaces CustomLevel before StartGame reads it. The
                        // song starts after the level is set up.
                        CustomLevel = CustomSetupMenu.BuildLevel(CustomLevel);
                        GameMode = (int)MODE.CUSTOM;
                        CurrentLevelIndex = CustomLevel.ID;
                        StartGame(gameTime, CustomLevel);
                        StartSong(CustomSetupMenu.CurrentSongID, true);
                    }
                    if (GameState == (int)STATE.MENU)
                    {
                        StartMainMenu(gameTime);
                    }
                    break;
                case (int)STATE.LEVELSELECT:
                    // The level menu is rebuilt whenever its cash figure differs from userMoney,
                    // such as after a run's earnings, so the shown balance stays current.
                    if (LevelMenu.UserCash != userMoney)
                    {
                        StartLevelSelect();
                    }
                    GameState = LevelMenu.Update(gameTime);
                    if (LevelMenu.requestLevelUnlock)
                    {
                        // An unlock only happens when the level's cost is affordable. Money and
                        // unlock are both recorded before a single Save, so they are stored
                        // together.
                        if (GameLevels[LevelMenu.selectedLevelID].Cost <= userMoney)
                        {
                            userMoney -= GameLevels[LevelMenu.selectedLevelID].Cost;
                            saveSystem.SetMoney(userMoney);
                            GameLevels[LevelMenu.selectedLevelID].Locked = false;
                            saveSystem.UnlockLevel(LevelMenu.selectedLevelID);
                            saveSystem.Save();
                        }
                    }
                    if (GameState == (int)STATE.MENU)
                    {
                        StartMainMenu(gameTime);
                    }
                    if (GameState == (int)STATE.GAME)
                    {
                        CurrentLevelIndex = LevelMenu.selectedLevelID;
                        StartGame(gameTime, GameLevels[CurrentLevelIndex]);
                        StartSong(GameLevels[CurrentLevelIndex].LevelSong, false);
                    }
                    break;
                case (int)STATE.TOURNAMENTSETUP:
                    GameState = TournamentSelectMenu.Update(gameTime, userMoney);
                    CurrentTournamentIndex = TournamentSelectMenu.selectedTournamentID;
                    if (TournamentSelectMenu.requestTournamentUnlock)
                    {
                        // Same rule as levels: affordable only, with money and unlock written in
                        // one Save.
                        if (Tournaments[CurrentTournamentIndex].Cost <= userMoney)
                        {
                            userMoney -= Tournaments[CurrentTournamentIndex].Cost;
                            saveSystem.SetMoney(userMoney);
                            Tournaments[CurrentTournamentIndex].Locked = false;
                            saveSystem.UnlockTournament(CurrentTournamentIndex);
                            saveSystem.Save();
                        }
                    }
                    // The round and player are reset on every frame the select menu is open, so
                    // whichever tournament is chosen starts at round 0 with the first player in
                    // sorted order.
                    Tournaments[CurrentTournamentIndex].CurrentRound = 0;
                    Tournaments[CurrentTournamentIndex].CurrentPlayer = 0;
                    Tournaments[CurrentTournamentIndex].GetCurrentRound();
                    if (GameState == (int)STATE.GAME)
                    {
                        // Players take their turns in controller order
                        MyGamers = MyGamers.OrderBy(gamer => gamer.PlayerIndex).ToList();
                        Tournaments[CurrentTournamentIndex].ResetScore(MyGamers.Count);
                        for (int i = 0; i < MyGamers.Count; i++) Tournaments[CurrentTournamentIndex].SetScore(i, 0, MyGamers[i].Gamertag);
                        SetupTournamentRound(gameTime);
                        StartTournamentRound(gameTime);
                    }
                    if (GameState == (int)STATE.MENU)
                    {
                        GameMode = (int)MODE.NORMAL;
                        StartMainMenu(gameTime);
                    }
                    break;
                case (int)STATE.STARTSCREEN:
                    // A negative value means no controller has claimed the game yet. 0 to 3 map to
                    // PlayerIndex.One to Four.
                    int selectedPlayer = StartScreenMenu.Update(gameTime);
                    if (selectedPlayer >= 0)
                    {
                        MyAvatar = new Avatar(this);
                        MyAvatar.Initialize();
                        MyAvatar.CreateRandomAvatar();
                        MyPlayerIndex = (PlayerIndex)selectedPlayer;
                        while (saveSystem.Saving) System.Threading.Thread.Sleep(50);
                        Thread loadDataThread = new Thread(() => { InitialLoadData(gameTime); });
                        loadDataThread.Start();
                        // Menu music only plays when the player is not already playing their own
                        // music.
                        if (MediaPlayer.GameHasControl) MediaPlayer.Play(msMain);
                        // The main menu shows at once. InitialLoadData may switch to the loading
                        // screen once storage is granted.
                        StartMainMenu(gameTime);
                    }
                    break;
                case (int)STATE.GAMEOVER:
                    GameState = GameOverMenu.Update(gameTime);
                    switch (GameState)
                    {
                        case (int)STATE.GAME:
                            switch (GameMode)
                            {
                                case (int)MODE.CUSTOM:
                                    StartGame(gameTime, CustomLevel);
                                    StartSong(CustomSetupMenu.CurrentSongID, true);
                                    break;
                                case (int)MODE.TOURNAMENT:
                                    // Tournament rounds are started from the stage screen, not
                                    // from here.
                                    break;
                                default:
                                    StartGame(gameTime, GameLevels[CurrentLevelIndex]);
                                    StartSong(GameLevels[CurrentLevelIndex].LevelSong, false);
                                    break;
                            }
                            break;
                        case (int)STATE.LEVELSELECT:
                            switch (GameMode)
                            {
                                case (int)MODE.CUSTOM:
                                    GameState = (int)STATE.CUSTOMSETUP;
                                    CurrentBgCol = Color.Black;
                                    CustomSetupMenu.SetupMenu(MyPlayerIndex, MySongs);
                                    break;
                                case (int)MODE.TOURNAMENT:
                                    // In a tournament the game over screen does not lead back to
                                    // level select, so it stays put.
                                    GameState = (int)STATE.GAMEOVER;
                                    break;
                                default:
                                    StartLevelSelect();
                                    break;
                            }
                            break;
                        case (int)STATE.MENU:
                            StartMainMenu(gameTime);
                            break;
                    }
                    // Start on the game over screen always returns to the main menu, whatever the
                    // menu returned.
                    if (currentGamePadState.Buttons.Start == ButtonState.Pressed && previousGamePadState.Buttons.Start == ButtonState.Released)
                    {
                        StartMainMenu(gameTime);
                    }
                    break;
                case (int)STATE.GAME:
                    GameState = MainGame.Update(gameTime, audioSystem);
                    if (GameState == (int)STATE.GAMEOVER)
                    {
                        // A full collection is forced at the end of a run, outside play.
                        GC.Collect();
                        // Vibration is stopped on all four controllers, since tournament rounds
                        // can use any of them.
                        for (int i = 0; i < 4; i++) GamePad.SetVibration((PlayerIndex)i, 0f, 0f);
                        // The run count is raised before anything else is saved. InitialLoadData
                        // uses a count of 0 to send new players to the help screen.
                        saveSystem.IncreaseRunCount();
                        int cash;
                        if (GameMode == (int)MODE.TOURNAMENT)
                        {
                            GameState = (int)STATE.TOURNAMENTSTAGE;
                            // CalculateMoney has to run before SaveHighScore in both branches. Its
                            // bonus test compares this run's score with the table entry as it
                            // stood before the run was recorded. Swapping the two calls would
                            // compare the score against a table that may already hold it.
                            cash = CalculateMoney();
                            // In a tournament the score is filed under the pad of the player whose
                            // turn it was, not the primary controller.
                            SaveHighScore(MyGamers[Tournaments[CurrentTournamentIndex].CurrentPlayer].PlayerIndex);
                            StartTournamentStageMenu(gameTime);
                        }
                        else
                        {
                            cash = CalculateMoney();
                            SaveHighScore(MyPlayerIndex);
                            StartGameOver(gameTime, MyPlayerIndex, cash);
                        }
                    }
                    if (currentGamePadState.Buttons.Back == ButtonState.Released && previousGamePadState.Buttons.Back == ButtonState.Pressed)
                    {
                        StartMainMenu(gameTime);
                    }
                    break;
                case (int)STATE.TOURNAMENTSTAGE:
                    GameState = TournamentStageMenu.StageMenuUpdate(gameTime, GameState);
                    if (GameState == (int)STATE.GAME)
                    {
                        // DecideTournamentRound sets TOURNAMENTFINISH itself when nothing is left
                        // to play. It returns false then, so no round is started.
                        if (DecideTournamentRound(gameTime))
                        {
                            SetupTournamentRound(gameTime);
                            StartTournamentRound(gameTime);
                        }
                    }
                    break;
                case (int)STATE.TOURNAMENTFINISH:
                    GameState = TournamentStageMenu.FinishMenuUpdate(gameTime, GameState);
                    if (GameState == (int)STATE.MENU)
                    {
                        GameMode = (int)MODE.NORMAL;
                        StartMainMenu(gameTime);
                    }
                    break;
                case (int)STATE.CREDITS:
                    GameState = CreditsMenu.Update(gameTime);
                    if (GameState == (int)STATE.MENU)
                    {
                        StartMainMenu(gameTime);
                    }
                    break;
                case (int)STATE.HELP:
                    GameState = InstructionsMenu.Update(gameTime);
                    if (GameState == (int)STATE.MENU)
                    {
                        StartMainMenu(gameTime);
                    }
                    break;
            }

            // Must stay last in Update: every pressed-or-released test above compares against the
            // previous frame.
            previousGamePadState = currentGamePadState;
            base.Update(gameTime);
        }

        #endregion


        #region "Avatar setup and tracking things"

        private void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
            MyGamers.Add(e.Gamer);

            // Only the primary controller's gamer updates the shown name and avatar. Other gamers
            // are only listed for tournaments.
            if (e.Gamer.PlayerIndex == MyPlayerIndex)
            {
                MyPlayerName = e.Gamer.Gamertag;
                // MainMenu is built on the loader thread, so a sign-in can arrive before it
                // exists. The exception is swallowed and the name is applied later through
                // StartMainMenu.
                try
                {
                    MainMenu.PlayerName = MyPlayerName;
                }
                catch { }
                AvatarDescription.BeginGetFromGamer(e.Gamer, LoadGamerAvatar, null);
            }
        }
        private void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            // Every entry with the signed-out controller's index is removed from the list of
            // players.
            for (int i = 0; i < MyGamers.Count; i++)
            {
                if (MyGamers[i].PlayerIndex == e.Gamer.PlayerIndex)
                {
                    MyGamers.RemoveAt(i);
                }
            }
            // Losing the primary gamer drops the storage link and restarts loading on a new
            // thread, returning to the start screen so a controller can be picked again.
            if (e.Gamer.PlayerIndex == MyPlayerIndex)
            {
                saveSystem.gotStorage = false;
                MyAvatar = new Avatar(this);
                MyAvatar.Initialize();
                initialising = true;
                GameState = (int)STATE.LOADING;
                initialiseThread = new Thread(() => { ReinitialiseGame(); });
                initialiseThread.Start();
            }
        }

        /// <summary>
        /// This runs as the completion callback of BeginGetFromGamer, off the main loop. It blocks
        /// until MainGame accepts the avatar. An exception, such as MainGame not yet built during
        /// loading, retries after 50 ms. A false return retries at once with no pause.
        /// </summary>
        private void LoadGamerAvatar(IAsyncResult result)
        {
            Boolean endOperation = false;
            MyAvatar.LoadAvatar(result);
            while (endOperation == false)
            {
                try
                {
                    endOperation = MainGame.SetPlayerAvatar(MyAvatar);
                }
                catch { System.Threading.Thread.Sleep(50); }
            }
        }

        private void LoadGamerAvatar1(IAsyncResult result)
        {
            MyAvatars[0].LoadAvatar(result);
        }

        private void LoadGamerAvatar2(IAsyncResult result)
        {
            MyAvatars[0].LoadAvatar(result);
        }

        private void LoadGamerAvatar3(IAsyncResult result)
        {
            MyAvatars[0].LoadAvatar(result);
        }

        private void LoadGamerAvatar4(IAsyncResult result)
        {
            MyAvatars[0].LoadAvatar(result);
        }

        #endregion


        #region Setup Game Content
        /// <summary>
        /// Runs on its own thread after a controller is picked. It waits for storage, loads scores,
        /// unlocks and money, then fetches the primary gamer's avatar.
        /// </summary>
        private void InitialLoadData(GameTime gameTime)
        {
            // If storage is disabled, or the player declines a device, the scores, unlocks and
            // money stay at their defaults.
            if (saveSystem.Enabled)
            {
                saveSystem.RequestStorageDevice();
                while (saveSystem.Enabled && saveSystem.gotStorage == false) System.Threading.Thread.Sleep(50);
                if (saveSystem.Enabled && saveSystem.gotStorage)
                {
                    initialising = true;
                    GameState = (int)STATE.LOADING;
                    // The loading screen is shown while save data is read, then returns to the
                    // main menu.
                    NextGameState = (int)STATE.MENU;
                    LoadingMsg = "Loading Save Data";
                    while (saveSystem.Enabled && saveSystem.Saving) System.Threading.Thread.Sleep(50);
                    System.Threading.Thread.Sleep(500);
                    Scores.Import(saveSystem.GetHighScores(), false);
                    saveSystem.SetHighScores(Scores);
                    // A stored table with a size other than GameLevels.Count + 1 is realigned to
                    // that size.
                    if (!Scores.Validate(GameLevels.Count + 1))
                    {
                        Scores.ReAlign(GameLevels.Count + 1);
                    }
                    for (int i = 0; i < GameLevels.Count; i++)
                    {
                        // Unlocks are looked up by level ID and applied to the list entry at the
                        // same index.
                        if (saveSystem.IsLevelUnlocked(GameLevels[i].ID)) GameLevels[i].Locked = false;
                    }
                    for (int i = 0; i < Tournaments.Count; i++)
                    {
                        if (saveSystem.IsTournamentUnlocked(Tournaments[i].ID)) Tournaments[i].Locked = false;
                    }
                    userMoney = saveSystem.GetMoney();
                    // A run count of 0 means a new save, so help is shown instead of the menu when
                    // loading ends.
                    if (saveSystem.GetRunCount() == 0)
                    {
                        NextGameState = (int)STATE.HELP;
                        StartInstructions(gameTime);
                    }
                    saveSystem.Save();
                    // Cleared only after the save so Update leaves the loading screen with
                    // everything loaded.
                    initialising = false;
                }
            }
            // The avatar and name are fetched for the primary controller whether or not storage
            // was obtained.
            for (int i = 0; i < MyGamers.Count; i++)
            {
                if (MyGamers[i].PlayerIndex == MyPlayerIndex)
                {
                    AvatarDescription.BeginGetFromGamer(MyGamers[i], LoadGamerAvatar, null);
                    MyPlayerName = MyGamers[i].Gamertag;
                }
            }
        }
        #endregion


        #region Setup Menus (And Stuff)
        private void StartLevelSelect()
        {
            // Unlocked levels come first, then locked ones, each in GameLevels order.
            List<Level> Temp = new List<Level>();
            foreach (Level TempLevel in GameLevels)
            {
                if (!TempLevel.Locked)
                {
                    Temp.Add(TempLevel);
                }
            }
            foreach (Level TempLevel in GameLevels)
            {
                if (TempLevel.Locked)
                {
                    Temp.Add(TempLevel);
                }
            }
            List<HighScoreItem> HighScoresTemp = new List<HighScoreItem>();
            // One entry per table slot, numbered by slot, so LevelNumber equals the level ID.
            for (int i = 0; i < Scores.HighScoreCount(); i++)
            {
                HighScoresTemp.Add(new HighScoreItem());
                HighScoresTemp[i].LevelNumber = i;
                HighScoresTemp[i].PlayerName = Scores.GetHighScoreName(i);
                HighScoresTemp[i].PlayerScore = Scores.GetHighScoreValue(i);
            }
            LevelMenu.SetupMenu(Temp, MyPlayerIndex, HighScoresTemp, userMoney);
        }

        private void StartTournamentSelect()
        {
            // This is a late change. I'm not 100% sure it's necessary at this point.
            // It waits until the save data thread is complete.
            while (saveSystem.Enabled && saveSystem.Saving) System.Threading.Thread.Sleep(50);


            // Offers a sign-in panel for up to four players, local profiles allowed, so more
            // gamers can join the tournament.
            Guide.ShowSignIn(4, false); // If it's during a save period, there's no sign in screen! 
                                        // (In the event that a new gamer has been added to the game, the avatar should update on next tournament menu view).
                                        // Basically, if it's saving data, it fails to show the sign in screen
                                        // Simple. Let's check we're not in the thread!

            List<Tournament> Temp = new List<Tournament>();
            // Unlocked tournaments are listed first, then locked ones, each in ID order.
            foreach (Tournament TempTournament in Tournaments)
            {
                if (!TempTournament.Locked)
                {
                    Temp.Add(TempTournament);
                }
            }
            foreach (Tournament TempTournament in Tournaments)
            {
                if (TempTournament.Locked)
                {
                    Temp.Add(TempTournament);
                }
            }
            TournamentSelectMenu.SetupMenu(Temp, MyPlayerIndex, userMoney);
        }

        private void StartMainMenu(GameTime gameTime)
        {
            // A signed-in, non-guest primary gamer gets their own avatar. Otherwise the current
            // one is kept if its description is valid, or replaced by a random one.
            bool gamerFound = false;
            for (int i = 0; i < MyGamers.Count; i++)
            {
                if (MyGamers[i].PlayerIndex == MyPlayerIndex)
                {
                    if (!MyGamers[i].IsGuest)
                    {
                        gamerFound = true;
                        AvatarDescription.BeginGetFromGamer(MyGamers[i], LoadGamerAvatar, null);
                    }
                }
            }
            if (!gamerFound)
            {
                if (MyAvatar == null)
                {
                    MyAvatar.CreateRandomAvatar();
                }
                else
                {
                    if (MyAvatar.avatarDescription.IsValid == false) MyAvatar.CreateRandomAvatar();
                }
            }
            // The clear colour doubles as the screen tint for each state.
            CurrentBgCol = Color.Gold;
            GetCurrentPlayerName(MyPlayerIndex);
            MainMenu.SetupMenu(MyPlayerIndex, MyAvatar, MyPlayerName);
            // Callers rely on this setting the state, including Back handling and InitialLoadData.
            GameState = (int)STATE.MENU;
        }

        private void StartInstructions(GameTime gameTime)
        {
            // Same avatar rule as StartMainMenu, but ends on the help screen.
            bool gamerFound = false;
            for (int i = 0; i < MyGamers.Count; i++)
            {
                if (MyGamers[i].PlayerIndex == MyPlayerIndex)
                {
                    if (!MyGamers[i].IsGuest)
                    {
                        gamerFound = true;
                        AvatarDescription.BeginGetFromGamer(MyGamers[i], LoadGamerAvatar, null);
                    }
                }
            }
            if (!gamerFound)
            {
                if (MyAvatar == null)
                {
                    MyAvatar.CreateRandomAvatar();
                }
                else
                {
                    if (MyAvatar.avatarDescription.IsValid == false) MyAvatar.CreateRandomAvatar();
                }
            }
            InstructionsMenu.SetupMenu(MyPlayerIndex, MyAvatar);
            GameState = (int)STATE.HELP;
        }

        private void StartCredits(GameTime gameTime)
        {
            CreditsMenu.SetupMenu(MyPlayerIndex, gameTime);
            GameState = (int)STATE.CREDITS;
        }

        private string GetCurrentPlayerName(PlayerIndex CurrentPlayer)
        {
            // Falls back to "Guest" when no signed-in gamer matches. If several match, the last
            // one wins.
            MyPlayerName = "Guest";
            // In tournaments the current tournament player's name is used and the parameter is
            // ignored.
            if (GameMode == (int)MODE.TOURNAMENT) MyPlayerName = MyGamers[Tournaments[CurrentTournamentIndex].CurrentPlayer].Gamertag;
            else
            {
                for (int i = 0; i < MyGamers.Count; i++)
                {
                    if (MyGamers[i].PlayerIndex == CurrentPlayer) MyPlayerName = MyGamers[i].Gamertag;
                }
            }
            return MyPlayerName;
        }

        /// <summary>
        /// Records the finished turn's score, then prepares the stage screen and the next player.
        /// </summary>
        private void StartTournamentStageMenu(GameTime gameTime)
        {
            int GamerID = Tournaments[CurrentTournamentIndex].CurrentPlayer;
            int GamerScore = MainGame.GetCurrentScore();
            GetCurrentPlayerName(MyGamers[GamerID].PlayerIndex); // Well, this is easier than fiddling MyPlayerName around.
                                                                 //          Cleaner...for now
            Tournaments[CurrentTournamentIndex].AddScore(GamerID, GamerScore, MyPlayerName);

            // The next player wraps to the first. With three gamers, GamerID 2 is followed by 0.
            int NextGamer = GamerID + 1;
            if (NextGamer >= MyGamers.Count) NextGamer = 0;

            // The next gamer's avatar is requested now, while the stage screen is shown, so it can
            // arrive before that gamer's round starts.
            SetupTournamentRound(gameTime, NextGamer);

            // crunch work out which player is player 1
            int PlayerOneID = 0;
            // If the primary controller's gamer is not in MyGamers, slot 0 stands in as player
            // one.
            for (int i = 0; i < MyGamers.Count; i++) if (MyGamers[i].PlayerIndex == MyPlayerIndex) PlayerOneID = i;


            TournamentStageMenu.SetupMenu(MyGamers[GamerID], MyGamers[NextGamer], MyGamers[PlayerOneID], GamerScore, Tournaments[CurrentTournamentIndex], MyGamers.Count);
        }

        /// <summary>
        /// Fills the game over screen for the run just finished, by mode.
        /// </summary>
        private void StartGameOver(GameTime gameTime, PlayerIndex CurrentPlayer, int cash)
        {
            GetCurrentPlayerName(CurrentPlayer);
            int PlayerScore = MainGame.GetCurrentScore();
            // Placeholder values, kept only for custom runs, which have no high score slot.
            int HighScore = 666;
            string HighScoreName = "Some Dude";
            if (GameMode != (int)MODE.CUSTOM)
            {
                HighScore = Scores.GetHighScoreValue(CurrentLevelIndex);
                HighScoreName = Scores.GetHighScoreName(CurrentLevelIndex);
            }

            switch (GameMode)
            {
                case (int)MODE.CUSTOM:
                    // Custom runs pass -1 and "N/A" as the best score and its holder. The custom
                    // level's song name is read from MySongs by the chosen ID.
                    GameOverMenu.SetCurrentLevelDetails(PlayerScore, MyPlayerName, -1, "N/A", cash, cash, CustomLevel, MyPlayerIndex, true, gameTime);
                    GameOverMenu.CustomSongName = MySongs[CustomSetupMenu.CurrentSongID].Name;
                    break;
                case (int)MODE.TOURNAMENT:
                    GameOverMenu.SetCurrentLevelDetails(PlayerScore, MyGamers[Tournaments[CurrentTournamentIndex].CurrentPlayer].Gamertag, HighScore, HighScoreName, cash, cash, Tournaments[CurrentTournamentIndex].GetCurrentRound(), MyPlayerIndex, false, gameTime);
                    break;
                default:
                    GameOverMenu.SetCurrentLevelDetails(PlayerScore, MyPlayerName, HighScore, HighScoreName, cash, cash, GameLevels[CurrentLevelIndex], MyPlayerIndex, false, gameTime);
                    break;
            }


        }

        /// <summary>
        /// Chooses the avatar and textures for a level and starts it on the right controller.
        /// </summary>
        private void StartGame(GameTime gameTime, Level CurrentLevel)
        {
            // Real avatars come from BeginGetFromGamer elsewhere. Here a random one is only made
            // when there is no non-guest primary gamer and the current description is invalid.
            bool gamerFound = false;
            for (int i = 0; i < MyGamers.Count; i++)
            {
                if (MyGamers[i].PlayerIndex == MyPlayerIndex)
                {
                    if (!MyGamers[i].IsGuest) gamerFound = true;
                }
            }
            if (!gamerFound)
            {
                if (MyAvatar == null)
                {
                    MyAvatar.CreateRandomAvatar();
                }
                else
                {
                    if (MyAvatar.avatarDescription.IsValid == false) MyAvatar.CreateRandomAvatar();
                }
            }
            MainGame.SetPlayerAvatar(MyAvatar);
            CurrentBgCol = Color.Black;
            GameState = (int)STATE.GAME;


            // The level is handed over before the textures are chosen. InitiateLevel then starts
            // it with them.
            MainGame.SetLevel(CurrentLevel);

            Texture2D Background = texGreenGrid;
            Texture2D Ground = texGreenTop;
            // GroundTexId 0 to 7 pick a texture. Any other value keeps texGreenTop.
            switch (CurrentLevel.GroundTexId)
            {
                case 1:
                    Ground = texTrickGround;
                    break;
                case 2:
                    Ground = texBrick;
                    break;
                case 0:
                    Ground = texGreenTop;
                    break;
                case 3:
                    Ground = texPurple;
                    break;
                case 4:
                    Ground = texRed;
                    break;
                case 5:
                    Ground = texSand;
                    break;
                case 6:
                    Ground = texWater;
                    break;
                case 7:
                    Ground = texTreatGround;
                    break;

            }

            // BackgroundTexId uses the same 0 to 5 numbering as DrawLevelBackgroundBox. Any other
            // value keeps texGreenGrid, which id 2 also selects.
            switch (CurrentLevel.BackgroundTexId)
            {
                case 0:
                    Background = texWindMain;
                    break;

                case 2:
                    Background = texGreenGrid;
                    break;
                case 3:
                    Background = texPurple;
                    break;
                case 4:
                    Background = texRed;
                    break;
                case 5:
                    Background = texTrickMain;
                    break;
                case 1:
                    Background = texTreatMain;
                    break;
            }

            // A tournament round reads the pad of the player whose turn it is. Every other mode
            // uses the primary controller.
            if (GameMode == (int)MODE.TOURNAMENT) MainGame.InitiateLevel(gameTime, MyGamers[Tournaments[CurrentTournamentIndex].CurrentPlayer].PlayerIndex, Background, Ground);
            else MainGame.InitiateLevel(gameTime, MyPlayerIndex, Background, Ground);
        }

        /// <summary>
        /// Custom runs are never written to the table and report success. Any exception while
        /// recording or saving returns false.
        /// </summary>
        private bool SaveHighScore(PlayerIndex CurrentPlayer)
        {
            if (GameMode != (int)MODE.CUSTOM)
            {
                try
                {
                    GetCurrentPlayerName(CurrentPlayer);
                    int PlayerScore = MainGame.GetCurrentScore();
                    int HighScore = 666;
                    string HighScoreName = "Some Dude";
                    HighScore = Scores.GetHighScoreValue(CurrentLevelIndex);
                    HighScoreName = Scores.GetHighScoreName(CurrentLevelIndex);

                    // The score table is handed to the save system and saved at once, which also
                    // persists the money set by CalculateMoney.
                    Scores.SetScore(CurrentLevelIndex, PlayerScore, MyPlayerName);
                    saveSystem.SetHighScores(Scores);
                    saveSystem.Save();
                    
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }
        private void SetupTournamentRound(GameTime gameTime)
        {
            // Sets up the player stored as the tournament's current player.
            SetupTournamentRound(gameTime, Tournaments[CurrentTournamentIndex].CurrentPlayer);
        }

        private void SetupTournamentRound(GameTime gameTime, int GamerID)
        {
            // The avatar arrives asynchronously through LoadGamerAvatar. The pad index is switched
            // at once.
            AvatarDescription.BeginGetFromGamer(MyGamers[GamerID], LoadGamerAvatar, null);
            MainGame.MyPlayerIndex = MyGamers[GamerID].PlayerIndex;
        }

        private void StartTournamentRound(GameTime gameTime)
        {
            Level thisLevel = Tournaments[CurrentTournamentIndex].GetCurrentRound();
            // The level ID becomes the score table index and the index CalculateMoney reads.
            CurrentLevelIndex = thisLevel.ID;
            GameMode = (int)MODE.TOURNAMENT;
            StartGame(gameTime, thisLevel);
            StartSong(thisLevel.LevelSong, false);
        }

        private bool DecideTournamentRound(GameTime gameTime)
        {
            // A false NextPlayer means the round has passed through every player, so the round
            // advances. A false NextRound as well ends the tournament.
            if (!Tournaments[CurrentTournamentIndex].NextPlayer(MyGamers.Count))
            {
                if (!Tournaments[CurrentTournamentIndex].NextRound())
                {
                    GameState = (int)STATE.TOURNAMENTFINISH;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Turns a finished run into money, adds it to the stored balance, and returns the amount
        /// earned.
        /// </summary>
        public int CalculateMoney()
        {
            int CurrentHighScore = 0;
            int TempScore = MainGame.GetCurrentScore();
            int TackTheMoneyOn = TempScore;

            // Worked example for a normal level: score 10,000 against a stored best of 8,000 earns
            // the 2,500 bonus. With TotalTime of 210 s and Difficulty 3 the total is 10,000 +
            // 2,500 + 210 + 1,500 = 14,210, and 14,210 / 25 = 568 (integer division drops the .4).
            // A custom run gets no bonus: score 5,000 over 180 s at Difficulty 2 gives (5,000 +
            // 180 + 1,000) / 25 = 247.
            switch (GameMode)
            {
                case (int)MODE.CUSTOM:
                    TackTheMoneyOn += (int)CustomLevel.TotalTime.TotalSeconds; // You have earned MONIES for the time the song takes
                    TackTheMoneyOn += CustomLevel.Difficulty * 500;
                    TackTheMoneyOn /= 25;
                    break;
                case (int)MODE.TOURNAMENT:
                    CurrentHighScore = Scores.GetHighScoreValue(CurrentLevelIndex);
                    // Matching the stored best counts as a new best for the bonus.
                    if (TempScore >= CurrentHighScore) TackTheMoneyOn += 2500; // If you get ANOTHER high score, you get extra
                    TackTheMoneyOn += (int)Tournaments[CurrentTournamentIndex].GetCurrentRound().TotalTime.TotalSeconds;
                    TackTheMoneyOn += Tournaments[CurrentTournamentIndex].GetCurrentRound().Difficulty * 500;
                    TackTheMoneyOn /= 25;
                    break;
                default:
                    CurrentHighScore = Scores.GetHighScoreValue(CurrentLevelIndex);
                    if (TempScore >= CurrentHighScore) TackTheMoneyOn += 2500; // If you get ANOTHER high score, you get extra
                    TackTheMoneyOn += (int)GameLevels[CurrentLevelIndex].TotalTime.TotalSeconds;
                    TackTheMoneyOn += GameLevels[CurrentLevelIndex].Difficulty * 500;
                    TackTheMoneyOn /= 25;
                    break;
            }


            // The balance is re-read from the save system before the earnings are added, so the
            // stored figure is the base, not the field. With 1,000 stored and 568 earned, both end
            // at 1,568. Nothing is written to storage here; the next saveSystem.Save() call
            // persists it.
            userMoney = saveSystem.GetMoney();
            userMoney += TackTheMoneyOn;
            saveSystem.SetMoney(userMoney); // TackTheMoneyOn = hard earned cash.
            return TackTheMoneyOn;
        }

        /// <summary>
        /// Only replaces the menu track when the game owns playback. The new choice is kept in
        /// msMain, so later menu visits replay it.
        /// </summary>
        private void NewRandomSong()
        {
            if (MediaPlayer.GameHasControl)
            {
                Random RandomSong = new Random();
                MediaPlayer.Stop();

                // Next(1, 11) returns 1 to 10. A value matching no case leaves msMain as it was,
                // and it is replayed.
                switch (RandomSong.Next(1, 11))
                {
                    case (int)SONG.CHILL:
                        msMain = msChill;
                        break;
                    case (int)SONG.SYNTH5:
                        msMain = msSynth;
                        break;
                    case (int)SONG.GEETBEAT:
                        msMain = msGeetBeat;
                        break;
                    case (int)SONG.BLAZEON:
                        msMain = msBlazeOn;
                        break;
                    case (int)SONG.CHIPPER:
                        msMain = msChipper;
                        break;
                    case (int)SONG.SYNTHELATE:
                        msMain = msSynthelate;
                        break;
                    case (int)SONG.LUNARCAP:
                        msMain = msLunarCap;
                        break;
                    case (int)SONG.SPORTSSHOP:
                        msMain = msSportsShop;
                        break;
                    case (int)SONG.ORANGERAZOR:
                        msMain = msOrangeRazor;
                        break;
                    case (int)SONG.DIRTYBLONDE:
                        msMain = msDirtyBlonde;
                        break;
                }
                MediaPlayer.Play(msMain);
            }
        }

        /// <summary>
        /// Playback is always stopped first. A custom ID outside MySongs, or a built-in ID with no
        /// case, leaves silence.
        /// </summary>
        private void StartSong(int TrackID, bool Custom)
        {
            if (MediaPlayer.GameHasControl)
            {
                if (Custom)
                {
                    MediaPlayer.Stop();
                    if (TrackID >= 0 && TrackID < MySongs.Count)
                    {
                        MediaPlayer.Play(MySongs[TrackID]);
                    }
                }
                else
                {
                    MediaPlayer.Stop();
                    switch (TrackID)
                    {
                        case (int)SONG.CHILL:
                            MediaPlayer.Play(msChill);
                            break;
                        case (int)SONG.SYNTH5:
                            MediaPlayer.Play(msSynth);
                            break;
                        case (int)SONG.GEETBEAT:
                            MediaPlayer.Play(msGeetBeat);
                            break;
                        case (int)SONG.BLAZEON:
                            MediaPlayer.Play(msBlazeOn);
                            break;
                        case (int)SONG.CHIPPER:
                            MediaPlayer.Play(msChipper);
                            break;
                        case (int)SONG.SYNTHELATE:
                            MediaPlayer.Play(msSynthelate);
                            break;
                        case (int)SONG.LUNARCAP:
                            MediaPlayer.Play(msLunarCap);
                            break;
                        case (int)SONG.ORANGERAZOR:
                            MediaPlayer.Play(msOrangeRazor);
                            break;
                        case (int)SONG.SPORTSSHOP:
                            MediaPlayer.Play(msSportsShop);
                            break;
                        case (int)SONG.DIRTYBLONDE:
                            MediaPlayer.Play(msDirtyBlonde);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on initialiseThread while Update and Draw show the loading screen. Most of the
        /// menus and systems that Update reads are only assigned here. That is why Update leaves
        /// the LOADING state only after initialising turns false.
        /// </summary>
        private void InitialiseGame()
        {
            LoadingMsg = "Not Much";
            currentGamePadState = GamePad.GetState(MyPlayerIndex);
            previousGamePadState = GamePad.GetState(MyPlayerIndex);

            LoadingMsg = "Initiating Levels";
            // Levels are built first. ConfigureTournaments indexes GameLevels up to 31 and the
            // score table is sized from GameLevels.Count, so both depend on this step.
            InitiateLevels();

            LoadingMsg = "Loading Sound System";
            audioSystem = new AudioSystem(this);
            audioSystem.Initialize();

            LoadingMsg = "Finding Music";
            // Only LocalDevice sources set MySongs. If there are several, the last one read wins.
            // If there are none, this step leaves MySongs untouched.
            ICollection<MediaSource> mediaSources = MediaSource.GetAvailableMediaSources();
            // Loop over all the media sources and look op all the songs.
            foreach (MediaSource mediaSource in mediaSources)
            {
                MediaLibrary mediaLibrary = new MediaLibrary(mediaSource);
                if (mediaLibrary.MediaSource.MediaSourceType == Microsoft.Xna.Framework.Media.MediaSourceType.LocalDevice)
                {
                    String MediaSourceName = mediaLibrary.MediaSource.Name;
                    MySongs = mediaLibrary.Songs;
                    MySongs.OrderBy(sortSongs => sortSongs.Artist.Name);
                }
                mediaLibrary.Dispose();
            }


            LoadingMsg = "Setting up game";
            MainGame = new GameLoop(this);
            MainGame.Initialize();

            LoadingMsg = "Building Menus";
            MainMenu = new Menu(this);
            MainMenu.Initialize();
            InstructionsMenu = new Instructions(this);
            InstructionsMenu.Initialize();
            CreditsMenu = new Credits(this);
            CreditsMenu.Initialize();
            LevelMenu = new LevelSelect(this);
            LevelMenu.Initialize();
            GameOverMenu = new GameOver(this);
            GameOverMenu.Initialize();
            StartScreenMenu = new StartScreen(this);
            StartScreenMenu.Initialize();
            CustomSetupMenu = new CustomSetup(this);
            CustomSetupMenu.Initialize();
            CustomLevel = new Level();
            // The custom setup menu is given the song collection found above and builds a first
            // custom level straight away, so CustomLevel already holds a level before any custom
            // game starts.
            CustomSetupMenu.SetupMenu(MyPlayerIndex, MySongs);
            CustomSetupMenu.BuildLevel(CustomLevel);
            TournamentSelectMenu = new TournamentSelect(this);
            TournamentSelectMenu.Initialize();
            TournamentStageMenu = new TournamentStageScreen(this);
            TournamentStageMenu.Initialize();
            LoadingMsg = "Configuring tournaments";
            // Must come after InitiateLevels, since every round refers to a fixed GameLevels
            // index.
            ConfigureTournaments();

            LoadingMsg = "Setting up save system";
            // The save system is created here, on the loader thread. Update reads
            // saveSystem.Saving on the start screen, which it only reaches once loading has
            // finished.
            saveSystem = new SaveSystem();
            saveSystem.Initialise();

            LoadingMsg = "Creating Highscore tables";
            Scores = new HighScoreTable();
            // One more entry than there are levels. InitialLoadData validates against the same
            // Count + 1.
            Scores.SetupTable(GameLevels.Count + 1);
            saveSystem.SetHighScores(Scores);

            LoadingMsg = "Enabling music analysis";
            LoadingMsg = "Finished";
            // Cleared last. Update's LOADING case switches to NextGameState the first frame it
            // sees false, so everything above must already be assigned.
            initialising = false;
        }

        // Mirrors InitialiseGame, resetting the game after the player signs out.
        private void ReinitialiseGame()
        {
            initialising = true;
            GameState = (int)STATE.LOADING;
            NextGameState = (int)STATE.STARTSCREEN;

            LoadingMsg = "Reset Avatar";
            MyAvatar = new Avatar(this);
            MyAvatar.Initialize();
            // A random avatar stands in until a gamer is picked on the start screen.
            MyAvatar.CreateRandomAvatar();

            currentGamePadState = GamePad.GetState(MyPlayerIndex);
            previousGamePadState = GamePad.GetState(MyPlayerIndex);

            LoadingMsg = "Resetting Levels";
            GameLevels.Clear();
            InitiateLevels();

            LoadingMsg = "Finding Music";
            ICollection<MediaSource> mediaSources = MediaSource.GetAvailableMediaSources();
            // Loop over all the media sources and look op all the songs.
            foreach (MediaSource mediaSource in mediaSources)
            {
                MediaLibrary mediaLibrary = new MediaLibrary(mediaSource);
                if (mediaLibrary.MediaSource.MediaSourceType == Microsoft.Xna.Framework.Media.MediaSourceType.LocalDevice)
                {
                    String MediaSourceName = mediaLibrary.MediaSource.Name;
                    MySongs = mediaLibrary.Songs;
                    MySongs.OrderBy(sortSongs => sortSongs.Artist.Name);
                }
                mediaLibrary.Dispose();
            }


            LoadingMsg = "Resetting other stuff";
            StartScreenMenu = new StartScreen(this);
            StartScreenMenu.Initialize();

            CustomSetupMenu = new CustomSetup(this);
            CustomSetupMenu.Initialize();
            CustomLevel = new Level();
            CustomSetupMenu.SetupMenu(MyPlayerIndex, MySongs);
            CustomSetupMenu.BuildLevel(CustomLevel);

            LoadingMsg = "Reconfiguring tournaments";
            ConfigureTournaments();

            LoadingMsg = "Resetting save system";
            // A fresh save system means the next player's storage device is requested again after
            // the start screen.
            saveSystem = new SaveSystem();
            saveSystem.Initialise();

            LoadingMsg = "Resetting Highscore tables";
            Scores = new HighScoreTable();
            // Rebuilt at Count + 1 entries so it matches the freshly built level list.
            Scores.SetupTable(GameLevels.Count + 1);
            saveSystem.SetHighScores(Scores);

            LoadingMsg = "Enabling music analysis";
            LoadingMsg = "Finished";
            // Cleared last so Update returns to STARTSCREEN only after the rebuild is complete.
            initialising = false;
        }


        /// <summary>
        /// Builds ten fixed three-round tournaments from GameLevels, so InitiateLevels must have
        /// run first.
        /// </summary>
        private int ConfigureTournaments()
        {
            Tournaments = new List<Tournament>();

            Tournament TempTournament = new Tournament(this);
            // The ID is Tournaments.Count before the Add, so IDs 0 to 9 equal list positions.
            // saveSystem.UnlockTournament(CurrentTournamentIndex) and IsTournamentUnlocked(ID)
            // treat them as the same number.
            TempTournament.Initialize(Tournaments.Count, "Sunday Cup", false, 0);
            TempTournament.AddRound(GameLevels[1]);
            TempTournament.AddRound(GameLevels[7]);
            TempTournament.AddRound(GameLevels[9]);
            Tournaments.Add(TempTournament);

            TempTournament = new Tournament(this);
            TempTournament.Initialize(Tournaments.Count, "Avatar Cup", false, 0);
            TempTournament.AddRound(GameLevels[0]);
            TempTournament.AddRound(GameLevels[2]);
            TempTournament.AddRound(GameLevels[5]);
            Tournaments.Add(TempTournament);

            TempTournament = new Tournament(this);
            TempTournament.Initialize(Tournaments.Count, "Sunshine Cup", true, 1000);
            TempTournament.AddRound(GameLevels[10]);
            TempTournament.AddRound(GameLevels[15]);
            TempTournament.AddRound(GameLevels[17]);
            Tournaments.Add(TempTournament);

            TempTournament = new Tournament(this);
            TempTournament.Initialize(Tournaments.Count, "Mind Cup", true, 2000);
            TempTournament.AddRound(GameLevels[8]);
            TempTournament.AddRound(GameLevels[11]);
            TempTournament.AddRound(GameLevels[13]);
            Tournaments.Add(TempTournament);

            TempTournament = new Tournament(this);
            TempTournament.Initialize(Tournaments.Count, "Selrenix Cup", false, 0);
            TempTournament.AddRound(GameLevels[12]);
            TempTournament.AddRound(GameLevels[14]);
            TempTournament.AddRound(GameLevels[16]);
            Tournaments.Add(TempTournament);

            TempTournament = new Tournament(this);
            TempTournament.Initialize(Tournaments.Count, "Sin Cup", true, 3000);
            TempTournament.AddRound(GameLevels[4]);
            TempTournament.AddRound(GameLevels[18]);
            TempTournament.AddRound(GameLevels[27]);
            Tournaments.Add(TempTournament);

            TempTournament = new Tournament(this);
            TempTournament.Initialize(Tournaments.Count, "Fear Cup", true, 5000);
            TempTournament.AddRound(GameLevels[19]);
            TempTournament.AddRound(GameLevels[20]);
            TempTournament.AddRound(GameLevels[28]);
            Tournaments.Add(TempTournament);

            TempTournament = new Tournament(this);
            TempTournament.Initialize(Tournaments.Count, "Trick Cup", true, 7500);
            TempTournament.AddRound(GameLevels[25]);
            TempTournament.AddRound(GameLevels[6]);
            TempTournament.AddRound(GameLevels[29]);
            Tournaments.Add(TempTournament);

            TempTournament = new Tournament(this);
            TempTournament.Initialize(Tournaments.Count, "Insane Cup", true, 10000);
            TempTournament.AddRound(GameLevels[25]);
            TempTournament.AddRound(GameLevels[27]);
            TempTournament.AddRound(GameLevels[30]);
            Tournaments.Add(TempTournament);

            TempTournament = new Tournament(this);
            TempTournament.Initialize(Tournaments.Count, "Oxygen Addict Cup", true, 10000);
            TempTournament.AddRound(GameLevels[21]);
            TempTournament.AddRound(GameLevels[28]);
            TempTournament.AddRound(GameLevels[31]);
            Tournaments.Add(TempTournament);


            return Tournaments.Count;
        }
        #endregion
    }
}
