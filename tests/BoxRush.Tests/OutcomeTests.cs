/*
 * Plays level 1 to each of its endings and presses the popup buttons afterwards. The endings are
 * reaching the flag, a shape hitting the ground, and the timer running out. CompleteLevel1 is the
 * shared path to the flag: it starts the level, places the shape, drives the cart and returns the
 * time left for the score checks. Results are checked on the screen stack, on the game screen's
 * state, and on a new UserProfileData built after the level ends.
 */
using System.Linq;
using BoxRush.Classes.GameInterface;
using BoxRush.Classes.MenuScreens;
using GameStateManagement;
using Xunit;
using static BoxRush.Tests.GameFixture;

namespace BoxRush.Tests
{
    /// <summary>
    /// How a level ends: at the flag, on the ground, or out of time; and the popups after.
    /// </summary>
    [Collection("Game")]
    public class OutcomeTests
    {
        readonly GameFixture fx;

        public OutcomeTests(GameFixture fixture)
        {
            fx = fixture;
        }

        /// <summary>
        /// Level 1 with its rectangle on the cart, driven to the flag; returns the time left.
        /// </summary>
        int CompleteLevel1(out GamePlayScreen game)
        {
            game = fx.StartLevel(1, 1);
            // Place drops the level's shape at (150, 300) and returns the cart it lands on.
            Vehicle cart = fx.Place(game, 150, 300);
            // The target speed is 40 at every x, and driving goes on until the level complete
            // popup is on top.
            fx.Drive(game, cart, x => 40, new[] { 5, 3 }, new[] { 4, 2 }, () => fx.Top is levelcompletePopUp);
            Assert.IsType<levelcompletePopUp>(fx.Top);
            // Level 1's flag is at 5000 px, the distance the level band test also expects.
            Assert.True(cart.getRightWheelPos().X >= 5000);
            // The game screen is paused under the popup.
            Assert.Equal(ScreenState.Pause, game.ScreenState);
            return game.getTimerCount();
        }

        [Fact]
        public void AtTheFlagThePopupShowsTheScoreAndTheNextLevelIsUnlockedAndStarts()
        {
            fx.Run(() =>
            {
                GamePlayScreen game;
                int timeLeft = CompleteLevel1(out game);
                Assert.True(timeLeft > 0);
                // The score is ten points per second left, so 17 s left gives "170".
                string score = (timeLeft * 10).ToString();
                Assert.Equal(score, Get<MenuEntry>(fx.Top, "mScoreLabel").Text);
                Assert.Equal(2, new UserProfileData().numLevelsUnLocked);
                Assert.Equal(score, new UserProfileData().Score);

                // (485, 305) is the popup's next level button. Level 2 starts with a fresh 30 s
                // timer and its two shapes waiting.
                fx.Click(485, 305);
                Assert.IsType<InGameMenuScreen>(fx.Top);
                Assert.Equal(ScreenState.Active, game.ScreenState);
                Assert.Equal(2, game.geti_mcurrlevel());
                Assert.Equal(30, game.getTimerCount());
                Assert.Equal(2, Waiting(game).Count);
            });
        }

        [Fact]
        public void RetryAfterTheFlagTakesTheLevelsScoreBackOffAndReplaysIt()
        {
            fx.Run(() =>
            {
                GamePlayScreen game;
                CompleteLevel1(out game);
                // (310, 315) is the popup's retry button. The level's score is taken off again,
                // but level 2 stays unlocked.
                fx.Click(310, 315);
                Assert.IsType<InGameMenuScreen>(fx.Top);
                Assert.Equal(1, game.geti_mcurrlevel());
                Assert.Equal(ScreenState.Active, game.ScreenState);
                Assert.Equal("0", new UserProfileData().Score);
                Assert.Equal(2, new UserProfileData().numLevelsUnLocked);
            });
        }

        [Fact]
        public void MenuAfterTheFlagGoesToTheMainMenu()
        {
            fx.Run(() =>
            {
                GamePlayScreen game;
                CompleteLevel1(out game);
                // (395, 345) is the popup's menu button.
                fx.Click(395, 345);
                Assert.IsType<MainMenuScreen>(fx.Screens.GetScreens().Single());
            });
        }

        [Fact]
        public void AShapeOnTheGroundLosesTheLevelAndRetryReloadsIt()
        {
            fx.Run(() =>
            {
                GamePlayScreen game = fx.StartLevel(1, 1);
                // (400, 300) is clear of the cart's base, which spans 50 to 250 px, so the shape
                // falls to the ground and the lost popup must appear within 120 frames.
                fx.Drag(80, 105, 400, 300);
                Assert.True(fx.FramesUntil(() => fx.Top is GameLostPopUp, 120));
                Assert.Equal(ScreenState.Pause, game.ScreenState);

                // (335, 315) is the lost popup's retry button. It resumes the game on level 1 with
                // its one shape waiting again.
                fx.Click(335, 315);
                Assert.IsType<InGameMenuScreen>(fx.Top);
                Assert.Equal(ScreenState.Active, game.ScreenState);
                Assert.Equal(1, game.geti_mcurrlevel());
                Assert.Single(Waiting(game));
            });
        }

        [Fact]
        public void WhenTheTimerReachesZeroTheLevelIsLostAndMenuGoesToTheMainMenu()
        {
            fx.Run(() =>
            {
                GamePlayScreen game = fx.StartLevel(1, 1);
                fx.Place(game, 150, 300);
                // A timer count takes at most 31 frames (PlayTests sees 30 turn to 29 in 31
                // frames), so 30 counts fit in 30 * 31 = 930 frames.
                Assert.True(fx.FramesUntil(() => fx.Top is GameLostPopUp, 30 * 31));
                Assert.Equal(0, game.getTimerCount());

                // (465, 310) is the lost popup's menu button.
                fx.Click(465, 310);
                Assert.IsType<MainMenuScreen>(fx.Screens.GetScreens().Single());
            });
        }
    }
}
