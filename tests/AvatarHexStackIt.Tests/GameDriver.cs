/*
 * Drives GameMain in-process for tests. The constructor points HOME and the XDG folders at a given
 * or new folder, builds the game and runs its first frame. Frames then repeats MonoGame's loop by
 * hand through reflection. Press writes into Keyboard's private key list, which
 * GamerServicesComponent turns into virtual controller input on each Update. Get, Set and Call
 * reach private members by name, and Dispose removes static event handlers and held keys so that
 * none carry over to the next test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AvatarHexStackIt;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AvatarHexStackIt.Tests
{
    /// <summary>
    /// Tests in this collection never run alongside one another, because GameDriver changes
    /// process-wide environment variables, the current directory and Keyboard's static key list.
    /// </summary>
    [CollectionDefinition("Game", DisableParallelization = true)]
    public class GameCollection { }

    /// <summary>
    /// Runs GameMain frame by frame as MonoGame's own loop does (SDL events, Tick, then the
    /// graphics work queued by the loading thread), with a
    /// fresh home folder for saves and music, and presses keys into the keyboard-fed controller.
    /// </summary>
    public sealed class GameDriver : IDisposable
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        public readonly GameMain Game;
        public readonly string Home;
        readonly object platform;
        readonly MethodInfo pumpEvents;
        static readonly MethodInfo RunQueuedGraphicsWork = typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading").GetMethod("Run", Any);

        public GameDriver(string home = null)
        {
            // With no folder given, each driver gets a new temporary folder, so saves from one
            // test are not seen by the next.
            Home = home ?? Directory.CreateTempSubdirectory("hexstack").FullName;
            Environment.SetEnvironmentVariable("HOME", Home);
            // On Unix, .NET takes LocalApplicationData, where StorageDevice keeps saves, from
            // XDG_DATA_HOME; clearing XDG_MUSIC_DIR lets MyMusic fall back to Music under the new
            // HOME, where MusicHome.Create puts its songs.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Home, ".local", "share"));
            Environment.SetEnvironmentVariable("XDG_MUSIC_DIR", null);
            // Relative paths that the game opens resolve against the test output folder rather
            // than the folder the runner started in.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            Game = new GameMain();
            // Platform is a private field of MonoGame's Game, and its SdlRunLoop pumps SDL events,
            // the step that Frames takes before each Tick.
            platform = typeof(Game).GetField("Platform", Any).GetValue(Game);
            pumpEvents = platform.GetType().GetMethod("SdlRunLoop", Any);
            // RunOneFrame initialises the game on its first call, so components such as
            // GamerServicesComponent have run Initialize before Frames is used.
            Game.RunOneFrame();
        }

        public void Frames(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                pumpEvents.Invoke(platform, null);
                Game.Tick();
                RunQueuedGraphicsWork.Invoke(null, null);
            }
        }

        public void WaitFor(Func<bool> done, int maxFrames = 1200)
        {
            // The condition is checked before each frame and stops the loop once it is true; the
            // assert checks it again, so a condition that first holds after the last frame still
            // passes.
            for (int i = 0; i < maxFrames && !done(); i++) Frames();
            Assert.True(done(), "the game did not get there in " + maxFrames + " frames (state " + State + ")");
        }

        /// <summary>
        /// MonoGame's Keyboard.GetState builds its state from this private static list, so a key
        /// added here reads as down on the next Update.
        /// </summary>
        static List<Keys> KeyboardKeys => (List<Keys>)typeof(Keyboard).GetField("_keys", Any).GetValue(null);

        /// <summary>Holds a key for a few frames, then releases it for a few.</summary>
        public void Press(Keys key, int frames = 4)
        {
            KeyboardKeys.Add(key);
            Frames(frames);
            // The key is held and then released for the same number of frames, so code that reacts
            // to a press sees it go down and come up before the next Press; Remove drops only one
            // copy.
            KeyboardKeys.Remove(key);
            Frames(frames);
        }

        public int State => Get<int>("GameState");

        public T Get<T>(string name) => Get<T>(Game, name);

        public static T Get<T>(object owner, string name)
        {
            var type = owner.GetType();
            FieldInfo field = null;
            // Each base type is searched in turn because GetField does not return private fields
            // declared on a base class; a name found nowhere leaves field null, so GetValue
            // throws.
            for (; field == null && type != null; type = type.BaseType) field = type.GetField(name, Any);
            return (T)field.GetValue(owner);
        }

        /// <summary>
        /// Unlike Get, Set and Call search only the owner's own type, so they miss private members
        /// declared on a base class.
        /// </summary>
        public static void Set(object owner, string name, object value) => owner.GetType().GetField(name, Any).SetValue(owner, value);

        public static object Call(object owner, string name, params object[] args) => owner.GetType().GetMethod(name, Any).Invoke(owner, args);

        /// <summary>Start at "Press Start", press Enter, and wait for the first screen after it.</summary>
        public void StartAsPlayerOne()
        {
            WaitFor(() => State == 1);
            Press(Keys.Enter);
            // Besides leaving states 0 and 1, this waits until the initialising flag is off and
            // the save system is not saving, so a test starts with no load or save under way.
            WaitFor(() => State != 1 && State != 0 && !Get<bool>("initialising") && !Get<SaveSystem>("saveSystem").Saving);
        }

        public void Dispose()
        {
            Game.Dispose();
            // SignedIn and SignedOut are static events, so handlers that the disposed game
            // attached would otherwise run again when the next driver's component signs players
            // in.
            foreach (var name in new[] { "SignedIn", "SignedOut" })
                typeof(SignedInGamer).GetField(name, Any).SetValue(null, null);
            // Keys still held when a test fails are dropped here, so they do not read as pressed
            // in the next game.
            KeyboardKeys?.Clear();
        }
    }
}
