using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using Box2D.XNA.BoxRush;
using BoxRush.Classes.GameInterface;
using BoxRush.Classes.MenuScreens;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BoxRush.Tests
{
    /// <summary>
    /// The one MainGame of the test run, started under Xvfb. Its graphics work only on the
    /// thread that made them, so the game lives on a thread of its own and each test runs its
    /// body there through Run. The start itself is recorded for the start test.
    /// </summary>
    public class GameFixture : IDisposable
    {
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        internal MainGame Game;
        internal ScreenManager Screens;
        internal Type FirstScreen;
        internal int UpdatesToMenu;
        internal byte[] StartProfile;

        public GameFixture()
        {
            new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true }.Start();
            Run(() =>
            {
                WriteProfile(1, 2, "0");
                Game = new MainGame();
                // One update a frame, with no waiting between frames.
                Game.IsFixedTimeStep = false;
                // Game.Run shows the window and reads its events before each tick; RunOneFrame
                // does neither, so the fixture does both, as the run loop would.
                platform = typeof(Microsoft.Xna.Framework.Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
                pollEvents = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance);
                SDL_ShowWindow(Game.Window.Handle);
                Frames(1);
                Screens = Game.Components.OfType<ScreenManager>().Single();
                FirstScreen = Top.GetType();
                StartProfile = ReadProfile();
                for (UpdatesToMenu = 1; !(Top is MainMenuScreen) && UpdatesToMenu < 200; UpdatesToMenu++)
                    Frames(1);
            });
        }

        public void Dispose()
        {
            work.CompleteAdding();
        }

        /// <summary>
        /// Runs the action on the game's thread and waits for it.
        /// </summary>
        public void Run(Action action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = e; }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        internal GameScreen Top
        {
            get { return Screens.GetScreens().Last(); }
        }

        internal T Screen<T>() where T : GameScreen
        {
            return Screens.GetScreens().OfType<T>().SingleOrDefault();
        }

        /// <summary>
        /// Frames as the game's own loop runs them: the window's events, then a tick.
        /// </summary>
        internal void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                pollEvents.Invoke(platform, null);
                Game.RunOneFrame();
            }
        }

        object platform;
        MethodInfo pollEvents;

        /// <summary>
        /// Runs frames until the condition holds, at most the given number.
        /// </summary>
        internal bool FramesUntil(Func<bool> condition, int most)
        {
            for (int i = 0; i < most && !condition(); i++)
                Frames(1);
            return condition();
        }

        /// <summary>
        /// A fresh main menu over the given profile, with sound on.
        /// </summary>
        internal void Reset(byte levelsUnlocked, byte firstTimeLaunch, string score)
        {
            WriteProfile(levelsUnlocked, firstTimeLaunch, score);
            AudioManager.soundEffects = true;
            foreach (GameScreen screen in Screens.GetScreens())
                screen.ExitScreen();
            Screens.AddScreen(new MainMenuScreen(), null);
            Pointer(790, 470);
            Frames(2);
        }

        /// <summary>
        /// A private field of one of the game's objects.
        /// </summary>
        internal static T Get<T>(object target, string field)
        {
            for (Type type = target.GetType(); ; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance);
                if (info != null)
                    return (T)info.GetValue(target);
            }
        }

        /// <summary>
        /// From a fresh main menu over the given profile, taps Play and then the level's button.
        /// </summary>
        internal GamePlayScreen StartLevel(int level, byte levelsUnlocked, byte firstTimeLaunch = 2)
        {
            Reset(levelsUnlocked, firstTimeLaunch, "0");
            Click(680, 190);
            Click(90 + (level - 1) % 8 * 90, 112 + (level - 1) / 8 * 75);
            return Screen<GamePlayScreen>();
        }

        /// <summary>
        /// Drags each waiting shape, in tray order, to the given point of the play area; then
        /// waits for the 3-2-1-go to end and the cart to take the throttle.
        /// </summary>
        internal Vehicle Place(GamePlayScreen game, params int[] points)
        {
            for (int i = 0; i < points.Length; i += 2)
            {
                Vector2 from = Waiting(game)[0].Position();
                Drag((int)from.X, (int)from.Y, points[i], points[i + 1]);
                Frames(30);
            }
            // The 3-2-1-go runs on game time, so the frames above, whose length varies, could
            // end it a frame early. It is set back to its start, and half a second before each
            // frame, the most that a frame counts, ends it after the same number of updates in
            // every run.
            object countdown = Get<object>(Screen<InGameMenuScreen>(), "startAnimation");
            countdown.GetType().GetField("m_fCurrentFrame", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(countdown, 0f);
            Vehicle cart = Get<Vehicle>(game, "mVehicle");
            for (int i = 0; i < 8 && !Get<bool>(cart, "FirstTimeStartTrolley"); i++)
            {
                Thread.Sleep(510);
                Frames(1);
            }
            Assert.True(Get<bool>(cart, "FirstTimeStartTrolley"));
            return cart;
        }

        /// <summary>
        /// The level's shapes still in the tray, and those dropped.
        /// </summary>
        internal static List<Player> Waiting(GamePlayScreen game)
        {
            return Get<List<Player>>(Get<PlayerManager>(game, "mPlayerManager"), "m_arrPlayer");
        }

        internal static List<Player> Placed(GamePlayScreen game)
        {
            return Get<List<Player>>(Get<PlayerManager>(game, "mPlayerManager"), "m_arrPlayerBody");
        }

        /// <summary>
        /// Drives like a player, until done or the game pauses: each cycle it holds the right
        /// half of the screen for some frames and lets go for the others, with one pattern
        /// while the cart is slower than the target speed (m/s) for where its right wheel is,
        /// and another, that slows it down, while it is not.
        /// </summary>
        internal void Drive(GamePlayScreen game, Vehicle cart, Func<float, float> target, int[] faster, int[] slower, Func<bool> done)
        {
            float speed = 0;
            bool pressed = false;
            for (int i = 0; i < 2000 && !done() && game.ScreenState == ScreenState.Active; i++)
            {
                float x = cart.getRightWheelPos().X;
                int[] pattern = speed < target(x) ? faster : slower;
                for (int frame = 0; frame < pattern[0] + pattern[1]; frame++)
                {
                    bool press = frame < pattern[0];
                    if (press != pressed)
                        Pointer(600, 300, pressed = press);
                    Frames(1);
                }
                speed = (cart.getRightWheelPos().X - x) / (pattern[0] + pattern[1]) * 60 / 32;
            }
            if (pressed)
                Pointer(600, 300, false);
        }

        /// <summary>
        /// The sounds that the audio manager has loaded, by name.
        /// </summary>
        internal static Dictionary<string, SoundEffectInstance> Sounds()
        {
            object audio = typeof(AudioManager).GetField("audioManager", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            return Get<Dictionary<string, SoundEffectInstance>>(audio, "soundBank");
        }

        internal static void WriteProfile(byte levelsUnlocked, byte firstTimeLaunch, string score)
        {
            UserProfileData data = new UserProfileData();
            data.numLevelsUnLocked = levelsUnlocked;
            data.FirstTimeLaunch = firstTimeLaunch;
            data.Score = score;
            data.WriteProfileDataToIsolatedStorage();
        }

        internal static byte[] ReadProfile()
        {
            using (Stream stream = IsolatedStorageFile.GetUserStoreForApplication().OpenFile("filedata.xml", FileMode.Open))
            using (MemoryStream copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }

        [DllImport("libX11.so.6")]
        static extern IntPtr XOpenDisplay(IntPtr name);

        [DllImport("libX11.so.6")]
        static extern int XSync(IntPtr display, bool discard);

        [DllImport("libX11.so.6")]
        static extern uint XKeysymToKeycode(IntPtr display, ulong keysym);

        [DllImport("libXtst.so.6")]
        static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool isPress, ulong delay);

        [DllImport("libSDL2-2.0.so.0")]
        static extern void SDL_ShowWindow(IntPtr window);

        [DllImport("libXtst.so.6")]
        static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, ulong delay);

        [DllImport("libXtst.so.6")]
        static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool isPress, ulong delay);

        // The X server puts the pointer back when the connection that moved it closes, so
        // the tests keep one open.
        static readonly IntPtr display = XOpenDisplay(IntPtr.Zero);

        /// <summary>
        /// Moves the pointer on the Xvfb display, which the game reads, and presses or
        /// releases the left button there.
        /// </summary>
        internal static void Pointer(int x, int y, bool? press = null)
        {
            XTestFakeMotionEvent(display, -1, x, y, 0);
            if (press.HasValue)
                XTestFakeButtonEvent(display, 1, press.Value, 0);
            XSync(display, false);
        }

        /// <summary>
        /// A left click: pressed for a frame, then released for a frame.
        /// </summary>
        internal void Click(int x, int y)
        {
            Pointer(x, y, true);
            Frames(1);
            Pointer(x, y, false);
            Frames(1);
        }

        /// <summary>
        /// Presses at one point, moves to another over some frames, and releases there.
        /// </summary>
        internal void Drag(int x1, int y1, int x2, int y2)
        {
            Pointer(x1, y1, true);
            Frames(2);
            for (int i = 1; i <= 5; i++)
            {
                Pointer(x1 + (x2 - x1) * i / 5, y1 + (y2 - y1) * i / 5);
                Frames(1);
            }
            Pointer(x2, y2, false);
            Frames(2);
        }

        /// <summary>
        /// A press and release of Escape on the keyboard.
        /// </summary>
        internal void Escape()
        {
            uint escape = XKeysymToKeycode(display, 0xff1b);
            XTestFakeKeyEvent(display, escape, true, 0);
            XSync(display, false);
            Frames(1);
            XTestFakeKeyEvent(display, escape, false, 0);
            XSync(display, false);
            Frames(1);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
