/*
 * Each test hands its body to the shared fixture's Run, so it executes on the game's own thread
 * against the one game of the collection. Most tests open a level from a fresh main menu with
 * StartLevel, then tap points along the top row by their coordinates: 120 toggles sound, 215
 * retries, 320 opens the quit pop-up, 420 pauses and plays, 520 leaves for level selection. The
 * checks read the screen stack, the gameplay screen's state, the audio manager's static flag and
 * private fields reached through Get.
 */
using System.Linq;
using BoxRush.Classes.GameInterface;
using BoxRush.Classes.MenuScreens;
using BoxRush.Classes.ScreenManager;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Xunit;
using static BoxRush.Tests.GameFixture;

namespace BoxRush.Tests
{
    /// <summary>
    /// The buttons along the top of the game: sound, retry, menu, pause and play, level.
    /// </summary>
    [Collection("Game")]
    public class HudTests
    {
        readonly GameFixture fx;

        public HudTests(GameFixture fixture)
        {
            fx = fixture;
        }

        [Fact]
        public void OnFirstLaunchTheInstructionsBlockTheButtonsButSoundUntilClosed()
        {
            fx.Run(() =>
            {
                // The last argument sets FirstTimeLaunch to 1, which brings up the instructions
                // pop-up checked next; the other tests keep the default of 2.
                GamePlayScreen game = fx.StartLevel(1, 1, 1);
                InGameMenuScreen hud = fx.Screen<InGameMenuScreen>();
                Assert.NotNull(Get<MenuEntry>(hud, "instructionPopUpButton"));

                // While the instructions are open, menu at 320 and level at 520 leave the HUD on
                // top, yet sound at 120 still turns effects off.
                fx.Click(320, 40);
                Assert.Same(hud, fx.Top);
                fx.Click(520, 40);
                Assert.Same(hud, fx.Top);
                fx.Click(120, 40);
                Assert.False(AudioManager.soundEffects);

                // Closing the pop-up at 730,50 stores FirstTimeLaunch as 2, read back through a
                // new profile object, and only then does the menu button open the quit pop-up.
                fx.Click(730, 50);
                Assert.Equal(2, new UserProfileData().FirstTimeLaunch);
                fx.Click(320, 40);
                Assert.IsType<wannaquitPopUp>(fx.Top);
            });
        }

        [Fact]
        public void AnAnimationWithNoFramesDrawsNothing()
        {
            fx.Run(() =>
            {
                // With no frames, one update of a whole second must mark the play-once animation
                // complete, and drawing it between Begin and End must not throw.
                Animation animation = new Animation(null, "Content/321go/start/start", 0, eAnimationType.PlayOnce);
                animation.OnUpdateFrame(new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromSeconds(1)));
                Assert.True(animation.isAnimationComplete());
                fx.Screens.SpriteBatch.Begin();
                animation.Draw(fx.Screens.SpriteBatch, new GameTime());
                fx.Screens.SpriteBatch.End();
            });
        }

        [Fact]
        public void PauseFreezesTheGameAndItsTimerUntilPlay()
        {
            fx.Run(() =>
            {
                GamePlayScreen game = fx.StartLevel(1, 1);
                // One shape is dropped and 35 more frames run, so the level timer is counting when
                // its value is taken.
                fx.Place(game, 150, 300);
                fx.Frames(35);
                int time = game.getTimerCount();

                fx.Click(420, 40);
                Assert.IsType<PausePlayPopUp>(fx.Top);
                Assert.Equal(ScreenState.Pause, game.ScreenState);
                // Seventy paused frames must leave the timer unchanged; after play, seventy more
                // must lower it.
                fx.Frames(70);
                Assert.Equal(time, game.getTimerCount());

                fx.Click(420, 40);
                Assert.IsType<InGameMenuScreen>(fx.Top);
                Assert.Equal(ScreenState.Active, game.ScreenState);
                fx.Frames(70);
                Assert.True(game.getTimerCount() < time);
            });
        }

        [Fact]
        public void MenuAsksToQuitNoPlaysOnAndYesGoesToTheMainMenu()
        {
            fx.Run(() =>
            {
                GamePlayScreen game = fx.StartLevel(1, 1);
                // The background music instance from the audio manager's sound bank; the quit
                // pop-up pauses it rather than stopping it.
                SoundEffectInstance music = Sounds()["Content/Sound/background"];
                fx.Click(320, 40);
                Assert.IsType<wannaquitPopUp>(fx.Top);
                Assert.Equal(ScreenState.Pause, game.ScreenState);
                Assert.Equal(SoundState.Paused, music.State);

                // 465,310 is No on the quit pop-up; 335,315 below is Yes, which leaves the main
                // menu as the only screen.
                fx.Click(465, 310);
                Assert.IsType<InGameMenuScreen>(fx.Top);
                Assert.Equal(ScreenState.Active, game.ScreenState);
                Assert.Equal(SoundState.Playing, music.State);

                fx.Click(320, 40);
                fx.Click(335, 315);
                Assert.IsType<MainMenuScreen>(fx.Screens.GetScreens().Single());
            });
        }

        [Fact]
        public void RetryReloadsTheLevel()
        {
            fx.Run(() =>
            {
                GamePlayScreen game = fx.StartLevel(2, 2);
                // Dragging the first tray shape into the play area leaves one waiting; retry at
                // 215,40 must bring both back on the same level.
                fx.Drag(80, 105, 150, 300);
                Assert.Single(Waiting(game));
                fx.Click(215, 40);
                Assert.Equal(2, Waiting(game).Count);
                Assert.Equal(2, game.geti_mcurrlevel());
            });
        }

        [Fact]
        public void LevelGoesToTheLevelSelection()
        {
            fx.Run(() =>
            {
                fx.StartLevel(1, 1);
                // The level button closes the gameplay screens, leaving level selection alone on
                // the stack.
                fx.Click(520, 40);
                Assert.IsType<LevelSelectionScreen>(fx.Screens.GetScreens().Single());
            });
        }

        [Fact]
        public void SoundTogglesTheGameMusic()
        {
            fx.Run(() =>
            {
                fx.StartLevel(1, 1);
                SoundEffectInstance music = Sounds()["Content/Sound/background"];
                Assert.Equal(SoundState.Playing, music.State);
                // Turning sound off stops the music outright, unlike the quit pop-up, and turning
                // it back on plays it again.
                fx.Click(120, 40);
                Assert.False(AudioManager.soundEffects);
                Assert.Equal(SoundState.Stopped, music.State);
                fx.Click(120, 40);
                Assert.True(AudioManager.soundEffects);
                Assert.Equal(SoundState.Playing, music.State);
            });
        }

        [Fact]
        public void EscapeGoesToTheMainMenu()
        {
            fx.Run(() =>
            {
                fx.StartLevel(1, 1);
                // Escape skips the quit pop-up and goes straight to the main menu.
                fx.Escape();
                Assert.IsType<MainMenuScreen>(fx.Screens.GetScreens().Single());
            });
        }
    }
}
