using System.Collections.Generic;
using System.Linq;
using BoxRush.Classes.GameInterface;
using BoxRush.Classes.MenuScreens;
using GameStateManagement;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using static BoxRush.Tests.GameFixture;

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
        public void InstructionsAndCreditsOpenFromTheMenuAndGoBack()
        {
            fx.Run(() =>
            {
                fx.Reset(1, 2, "0");
                fx.Click(500, 290);
                Assert.IsType<Instruction>(fx.Top);
                fx.Click(730, 30);
                Assert.IsType<MainMenuScreen>(fx.Screens.GetScreens().Single());

                fx.Click(500, 290);
                fx.Escape();
                Assert.IsType<MainMenuScreen>(fx.Screens.GetScreens().Single());

                fx.Click(640, 390);
                Assert.IsType<Credits>(fx.Top);
                fx.Click(720, 60);
                Assert.IsType<MainMenuScreen>(fx.Screens.GetScreens().Single());

                fx.Click(640, 390);
                fx.Escape();
                Assert.IsType<MainMenuScreen>(fx.Screens.GetScreens().Single());
            });
        }

        [Fact]
        public void TheSoundButtonSwapsItsPictureAndStopsOrStartsTheMenuMusic()
        {
            fx.Run(() =>
            {
                fx.Reset(1, 2, "0");
                MenuEntry button = Get<MenuEntry>(fx.Top, "mSoundButton");
                SoundEffectInstance music = Sounds()["Content/Sound/mainbg"];
                Assert.Equal(SoundState.Playing, music.State);

                fx.Click(110, 340);
                Assert.False(AudioManager.soundEffects);
                Assert.Equal(SoundState.Stopped, music.State);
                Assert.Equal("Content/Buttons/MainSoundOff", Get<Texture2D>(button, "m_texActive").Name);

                fx.Click(110, 340);
                Assert.True(AudioManager.soundEffects);
                Assert.Equal(SoundState.Playing, music.State);
                Assert.Equal("Content/Buttons/MainSoundOn", Get<Texture2D>(button, "m_texActive").Name);
            });
        }

        [Fact]
        public void EscapeOnTheMainMenuEndsTheGame()
        {
            fx.Run(() =>
            {
                fx.Reset(1, 2, "0");
                bool exiting = false;
                fx.Game.Exiting += (sender, e) => exiting = true;
                fx.Escape();
                Assert.True(exiting);
                Assert.Empty(fx.Screens.GetScreens());
            });
        }

        [Fact]
        public void AnUnlockedLevelStartsTheGameAndALockedOneDoesNothing()
        {
            fx.Run(() =>
            {
                fx.Reset(3, 2, "0");
                fx.Click(680, 190);
                LevelSelectionScreen levels = Assert.IsType<LevelSelectionScreen>(fx.Top);
                // The menu button and the 40 level buttons, locked from level 4 on.
                List<MenuEntry> entries = Get<List<MenuEntry>>(levels, "menuEntries");
                Assert.Equal(41, entries.Count);
                Assert.Equal("Content/newlevel/Unlocklvl3", Get<Texture2D>(entries[3], "m_texActive").Name);
                Assert.Equal("Content/newlevel/locklvl4", Get<Texture2D>(entries[4], "m_texActive").Name);

                fx.Click(360, 112);
                Assert.Same(levels, fx.Top);

                fx.Click(270, 112);
                GameScreen[] screens = fx.Screens.GetScreens();
                Assert.Equal(2, screens.Length);
                GamePlayScreen game = Assert.IsType<GamePlayScreen>(screens[0]);
                Assert.IsType<InGameMenuScreen>(screens[1]);
                Assert.Equal(3, game.geti_mcurrlevel());
            });
        }

        [Fact]
        public void TheLevelSelectionMenuButtonAndEscapeGoBackToTheMainMenu()
        {
            fx.Run(() =>
            {
                fx.Reset(1, 2, "0");
                fx.Click(680, 190);
                fx.Click(750, 40);
                Assert.IsType<MainMenuScreen>(fx.Screens.GetScreens().Single());

                fx.Click(680, 190);
                Assert.IsType<LevelSelectionScreen>(fx.Top);
                fx.Escape();
                Assert.IsType<MainMenuScreen>(fx.Screens.GetScreens().Single());
            });
        }
    }
}
