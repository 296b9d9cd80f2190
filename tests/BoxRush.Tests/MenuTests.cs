/*
 * Drives the menu screens through the shared game fixture. Each test resets the fixture and feeds
 * clicks and Escape presses at fixed screen points. It then checks which screens are on the
 * manager's stack and reads private fields through Get. TapDataTable builds its own screen over
 * the main menu and sets the table's rows and scroll offset. It clicks, waits out the table's
 * game-time delay and returns the owner that recorded the picked row.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BoxRush.Classes.GameInterface;
using BoxRush.Classes.MenuScreens;
using BoxRush.Classes.MenuScreens.DataTables;
using GameStateManagement;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using static BoxRush.Tests.GameFixture;

namespace BoxRush.Tests
{
    /// <summary>
    /// Every class in the "Game" collection gets the same GameFixture instance, and xUnit runs the
    /// collection's tests one at a time.
    /// </summary>
    [Collection("Game")]
    public class MenuTests
    {
        /// <summary>
        /// The injected fixture holds the game and its screen manager, and has the click, key and
        /// frame helpers every test uses.
        /// </summary>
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
                // Leaves the main menu on top, as the clicks below rely on.
                fx.Reset(1, 2, "0");
                // (500, 290) is the main menu's instructions button.
                fx.Click(500, 290);
                Assert.IsType<Instruction>(fx.Top);
                // (730, 30) is the instruction screen's back button. Afterwards the main menu must
                // be the only screen, so the instruction screen was removed rather than covered.
                fx.Click(730, 30);
                Assert.IsType<MainMenuScreen>(fx.Screens.GetScreens().Single());

                fx.Click(500, 290);
                // Escape must close the instruction screen just as the back button does.
                fx.Escape();
                Assert.IsType<MainMenuScreen>(fx.Screens.GetScreens().Single());

                // (640, 390) opens the credits, and (720, 60) below is their back button.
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
                // The button is read from the main menu's private field so that its active texture
                // can be checked after each toggle.
                MenuEntry button = Get<MenuEntry>(fx.Top, "mSoundButton");
                SoundEffectInstance music = Sounds()["Content/Sound/mainbg"];
                Assert.Equal(SoundState.Playing, music.State);

                // The first click clears the global AudioManager.soundEffects flag, stops the menu
                // music and swaps the button to the off picture. The second click reverses all
                // three.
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
                // The handler records the game's exit request. Escape on the main menu must both
                // raise it and remove every screen.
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
                // Reset here takes 3 as its first argument, and the level screen below shows level
                // 3 unlocked and level 4 locked.
                fx.Reset(3, 2, "0");
                // (680, 190) is the main menu's play button.
                fx.Click(680, 190);
                LevelSelectionScreen levels = Assert.IsType<LevelSelectionScreen>(fx.Top);
                // The menu button and the 40 level buttons, locked from level 4 on.
                List<MenuEntry> entries = Get<List<MenuEntry>>(levels, "menuEntries");
                Assert.Equal(41, entries.Count);
                // Index 0 is the menu button, so entries[n] is level n.
                Assert.Equal("Content/newlevel/Unlocklvl3", Get<Texture2D>(entries[3], "m_texActive").Name);
                Assert.Equal("Content/newlevel/locklvl4", Get<Texture2D>(entries[4], "m_texActive").Name);

                // (360, 112) lies 90 px right of the level 3 button at (270, 112), on a locked
                // level, and must leave the selection screen on top.
                fx.Click(360, 112);
                Assert.Same(levels, fx.Top);

                // Starting level 3 replaces the menus with the game screen and its in-game menu
                // above it, and the game reports level 3.
                fx.Click(270, 112);
                GameScreen[] screens = fx.Screens.GetScreens();
                Assert.Equal(2, screens.Length);
                GamePlayScreen game = Assert.IsType<GamePlayScreen>(screens[0]);
                Assert.IsType<InGameMenuScreen>(screens[1]);
                Assert.Equal(3, game.geti_mcurrlevel());
            });
        }

        /// <summary>
        /// Owns a data table and keeps the row index that the table calls back with.
        /// </summary>
        public class TableOwner : GameScreen
        {
            /// <summary>
            /// Stays null when the tap lands on no row.
            /// </summary>
            public string Picked;

            /// <summary>
            /// DataTableScreen is given this owner and the name "OnPicked", and the tests expect
            /// this method to receive the picked row's text.
            /// </summary>
            public void OnPicked(string index)
            {
                Picked = index;
            }
        }

        /// <summary>
        /// Opens a data table over the main menu with the given number of rows, scrolled by the
        /// given pixels, and taps it at the given height.
        /// </summary>
        TableOwner TapDataTable(int rows, float scrolled, int y)
        {
            fx.Reset(1, 2, "0");
            TableOwner owner = new TableOwner();
            DataTableScreen table = new DataTableScreen(owner, "OnPicked", "", "", "Content/BackGround/TopImage", "Content/BackGround/DownImage");
            fx.Screens.AddScreen(table, null);
            // Row i holds one cell with the text i, so the text handed to OnPicked equals the
            // one-based row number.
            table.SetData(Enumerable.Range(1, rows).Select(i => new List<string> { i.ToString() }).ToList());
            table.SetScrollOffset(scrolled);
            fx.Frames(1);
            fx.Click(100, y);
            // The pick waits 0.05 s of game time.
            Thread.Sleep(60);
            // After the 60 ms sleep, two more frames let the delayed pick reach the owner.
            fx.Frames(2);
            return owner;
        }

        [Fact]
        public void ATapOnADataTableRowPicksThatRowAndATapBelowTheRowsPicksNone()
        {
            fx.Run(() =>
            {
                // Rows are 75 px high from the list top at y 200; row 0 is the empty header.
                Assert.Equal("1", TapDataTable(10, 0, 310).Picked);
                // With 150 px scrolled, y 310 lands 310 - 200 + 150 = 260 px into the list, which
                // is row 3 (225 to 300 px). At 0 scroll it lands at 110 px, which is row 1.
                Assert.Equal("3", TapDataTable(10, 150, 310).Picked);
                // Two rows span 75 to 225 px, and y 450 lands at 250 px, past them.
                Assert.Null(TapDataTable(2, 0, 450).Picked);
            });
        }

        [Fact]
        public void TheLevelSelectionMenuButtonAndEscapeGoBackToTheMainMenu()
        {
            fx.Run(() =>
            {
                fx.Reset(1, 2, "0");
                fx.Click(680, 190);
                // (750, 40) is the level selection screen's menu button.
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
