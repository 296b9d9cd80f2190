using BoxRush.Classes.MenuScreens;
using Xunit;

namespace BoxRush.Tests
{
    [Collection("Game")]
    public class MenuTests
    {
        readonly GameFixture fx;

        public MenuTests(GameFixture fixture)
        {
            fx = fixture;
        }

        [Fact]
        public void InstructionsOpenFromTheMenuAndCloseBack()
        {
            fx.Run(() =>
            {
                fx.Reset(1, 2, "0");
                fx.Click(500, 290);
                Assert.IsType<Instruction>(fx.Top);
                fx.Click(730, 30);
                Assert.IsType<MainMenuScreen>(fx.Top);
                Assert.Single(fx.Screens.GetScreens());

                fx.Click(500, 290);
                fx.Escape();
                Assert.IsType<MainMenuScreen>(fx.Top);
                Assert.Single(fx.Screens.GetScreens());
            });
        }
    }
}
