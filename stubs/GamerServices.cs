// Stand-in for the Xbox 360's gamer services (XNA 4.0 Microsoft.Xna.Framework.GamerServices):
// profiles, sign-in and the controller. This machine has neither Xbox Live nor an Xbox
// controller, so GamerServicesComponent attaches one virtual controller inside SDL (MonoGame's
// own input layer), feeds it from the keyboard, and signs a local profile in for every connected
// controller. Only the members the game calls are here.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class SignedInGamer
    {
        public string Gamertag { get; }
        public PlayerIndex PlayerIndex { get; }
        public bool IsGuest { get; }

        public SignedInGamer(string gamertag, PlayerIndex playerIndex)
        {
            Gamertag = gamertag;
            PlayerIndex = playerIndex;
        }

        public static event EventHandler<SignedInEventArgs> SignedIn;
        public static event EventHandler<SignedOutEventArgs> SignedOut;

        internal static void RaiseSignedIn(SignedInGamer gamer) => SignedIn?.Invoke(null, new SignedInEventArgs(gamer));
        internal static void RaiseSignedOut(SignedInGamer gamer) => SignedOut?.Invoke(null, new SignedOutEventArgs(gamer));
    }

    public class SignedInEventArgs : EventArgs
    {
        public SignedInGamer Gamer { get; }
        public SignedInEventArgs(SignedInGamer gamer) { Gamer = gamer; }
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedInGamer Gamer { get; }
        public SignedOutEventArgs(SignedInGamer gamer) { Gamer = gamer; }
    }

    public class GamerServicesComponent : GameComponent
    {
        static readonly string[] Gamertags = { "Player One", "Player Two", "Player Three", "Player Four" };
        readonly SignedInGamer[] signedIn = new SignedInGamer[4];
        IntPtr joystick;

        // SDL game controller button numbers the keyboard is mapped onto.
        static readonly (Keys key, int button)[] KeyButtons =
        {
            (Keys.A, 0), (Keys.B, 1), (Keys.X, 2), (Keys.Y, 3), (Keys.Escape, 4), (Keys.Enter, 6),
            (Keys.Q, 9), (Keys.E, 10), (Keys.I, 11), (Keys.K, 12), (Keys.J, 13), (Keys.L, 14)
        };

        public GamerServicesComponent(Game game) : base(game) { }

        public override void Initialize()
        {
            joystick = AttachVirtualController();
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            if (joystick != IntPtr.Zero)
            {
                KeyboardState keys = Keyboard.GetState();
                foreach (var (key, button) in KeyButtons)
                    SDL_JoystickSetVirtualButton(joystick, button, (byte)(keys.IsKeyDown(key) ? 1 : 0));
                SDL_JoystickSetVirtualAxis(joystick, 0, Axis(keys, Keys.Left, Keys.Right));
                SDL_JoystickSetVirtualAxis(joystick, 1, Axis(keys, Keys.Up, Keys.Down));
            }

            for (int i = 0; i < 4; i++)
            {
                bool connected = GamePad.GetState((PlayerIndex)i).IsConnected;
                if (connected && signedIn[i] == null)
                {
                    signedIn[i] = new SignedInGamer(Gamertags[i], (PlayerIndex)i);
                    SignedInGamer.RaiseSignedIn(signedIn[i]);
                }
                else if (!connected && signedIn[i] != null)
                {
                    SignedInGamer gone = signedIn[i];
                    signedIn[i] = null;
                    SignedInGamer.RaiseSignedOut(gone);
                }
            }
            base.Update(gameTime);
        }

        static short Axis(KeyboardState keys, Keys negative, Keys positive)
        {
            int value = (keys.IsKeyDown(negative) ? -32767 : 0) + (keys.IsKeyDown(positive) ? 32767 : 0);
            return (short)value;
        }

        /// <summary>
        /// Attaches an SDL virtual game controller (6 axes, 15 buttons) and opens it, so MonoGame
        /// reports it as the next free PlayerIndex. Returns the opened joystick, or zero.
        /// </summary>
        public static IntPtr AttachVirtualController()
        {
            try
            {
                var desc = new SDL_VirtualJoystickDesc
                {
                    version = 1, type = 1, naxes = 6, nbuttons = 15, nhats = 0,
                    vendor_id = 0x045e, product_id = 0x028e, button_mask = 0x7fff, axis_mask = 0x3f
                };
                int index = SDL_JoystickAttachVirtualEx(ref desc);
                return index < 0 ? IntPtr.Zero : SDL_JoystickOpen(index);
            }
            catch (Exception)
            {
                return IntPtr.Zero;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        struct SDL_VirtualJoystickDesc
        {
            public ushort version, type, naxes, nbuttons, nhats, vendor_id, product_id, padding;
            public uint button_mask, axis_mask;
            public IntPtr name, userdata, update, setPlayerIndex, rumble, rumbleTriggers, setLED, sendEffect;
        }

        const string SdlLibrary = "libSDL2-2.0.so.0";

        [DllImport(SdlLibrary)]
        static extern int SDL_JoystickAttachVirtualEx(ref SDL_VirtualJoystickDesc desc);

        [DllImport(SdlLibrary)]
        static extern IntPtr SDL_JoystickOpen(int deviceIndex);

        [DllImport(SdlLibrary)]
        public static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        [DllImport(SdlLibrary)]
        public static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
    }

    public enum MessageBoxIcon { None, Error, Warning, Alert }

    public class GamerPrivilegeException : Exception
    {
        public GamerPrivilegeException(string message) : base(message) { }
    }

    /// <summary>
    /// Stand-in for Xbox Live's Guide: the marketplace cannot sell anything here, so the game
    /// always runs as the trial. Only a test's own call may set SimulateTrialMode to false.
    /// </summary>
    public static class Guide
    {
        public static bool SimulateTrialMode { get; set; } = true;
        public static bool IsTrialMode => SimulateTrialMode;
        public static bool IsVisible => false;

        public static void ShowMarketplace(PlayerIndex player)
        {
            throw new GamerPrivilegeException("This profile cannot purchase content.");
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
        }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.WriteLine(title + ": " + text);
            return AsyncStandIn.Run<int?>(() => focusButton, callback, state);
        }
    }

    /// <summary>Runs an XNA Begin/End pair on the thread pool, calling back when done.</summary>
    internal static class AsyncStandIn
    {
        public static IAsyncResult Run<T>(Func<T> work, AsyncCallback callback, object state)
        {
            var task = System.Threading.Tasks.Task.Factory.StartNew(_ => work(), state);
            if (callback != null) task.ContinueWith(t => callback(t));
            return task;
        }

        public static T End<T>(IAsyncResult result) => ((System.Threading.Tasks.Task<T>)result).Result;
    }
}
