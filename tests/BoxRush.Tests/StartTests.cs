/*
 * Checks what the game did at start-up, as the fixture recorded it. It covers the first screen,
 * the updates before the main menu and the 800 x 480 window. It also covers the bytes of the saved
 * profile and the names of the loaded sounds.
 */
using System.Linq;
using System.Text;
using BoxRush.Classes.MenuScreens;
using Xunit;

namespace BoxRush.Tests
{
    [Collection("Game")]
    public class StartTests
    {
        readonly GameFixture fx;

        public StartTests(GameFixture fixture)
        {
            fx = fixture;
        }

        [Fact]
        public void StartShowsTheLoadingScreenThenTheMainMenuAfter100Updates()
        {
            fx.Run(() =>
            {
                Assert.Equal(typeof(LoadingScreen), fx.FirstScreen);
                Assert.Equal(100, fx.UpdatesToMenu);
                Assert.Equal(800, fx.Game.Window.ClientBounds.Width);
                Assert.Equal(480, fx.Game.Window.ClientBounds.Height);

                // The profile the start wrote: name, sound, levels unlocked, FirstTimeLaunch 1, score.
                byte[] profile = new byte[] { 9 }.Concat(Encoding.ASCII.GetBytes("SavedData")).Concat(new byte[] { 1, 1, 1, 1, (byte)'0' }).ToArray();
                Assert.Equal(profile, fx.StartProfile);

                // The names are sorted so that the order of loading does not matter.
                Assert.Equal(new[] { "321go", "background", "click", "gameover", "levelcomplete", "mainbg", "touch" },
                             GameFixture.Sounds().Keys.Select(k => k.Replace("Content/Sound/", "")).OrderBy(k => k));
            });
        }
    }
}
