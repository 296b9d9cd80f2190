/*
 * Runs the in-game HUD as a popup screen over a GamePlayScreen: sound, retry, menu, pause/play and
 * level buttons, timer and level labels, a start countdown animation, and the quit, lost,
 * level-complete and you-won popups. GAMEPLAYSCREEN must be assigned before LoadContent, because
 * LoadContent reaches the gameplay screen through loadlevels and StartAnimation. While a popup,
 * the countdown or the first-launch instructions are up, the Selected handlers of the retry, menu,
 * pause and level buttons are detached, and the code that closes it reattaches them. Popups get
 * the names of their callback methods in this class as strings. Level scores add up in totalScore
 * and are saved through UserProfileData.
 */
#region Using Statements

using System;
using GameStateManagement;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using BoxRush.Classes.GameInterface;
using BoxRush.Classes.ScreenManager;
using BoxRush.Classes.MenuScreens;
using BoxRush.Classes.MenuScreens.DataTables;
#endregion

namespace BoxRush.Classes.MenuScreens
{
    class InGameMenuScreen : MenuScreen
    {
        #region Fields

        //Gameplay screen reference
        GamePlayScreen _refGamePlayScreen;
        /// <summary>
        /// Text label that Update refreshes every frame with the gameplay timer count; LoadContent
        /// places it at SoundButtonPos plus (635, 93), which is (715, 103).
        /// </summary>
        MenuEntry TimerLabel;
        /// <summary>
        /// Level shown and used for reloads. The constructor argument is replaced in LoadContent by
        /// the profile's unlocked count, and loadlevels replaces it again with the gameplay
        /// screen's level. After LevelCompletePopUp it is one ahead of the level just played.
        /// </summary>
        int i_mcurrlevel;
        /// <summary>
        /// Bottom strip texture, drawn at y = 430 every frame and faded with the screen transition.
        /// </summary>
        Texture2D mDownImage;
        Vector2 TimeDisplayLabel;

        // For Top Image original Position is sliding
        bool b_OriginalTopImagePos;

        // SoundButtonPos to add another buttons
        Vector2 SoundButtonPos = new Vector2(80, 10);

        //In-Game Buttons
        MenuEntry mSoundButton, mRetryButton, mMenuButton, mPauseButton, mPlayButton, mLevelButton, mTopImage;

        // DataTableScreen highscores class
        DataTableScreen datatablescreen;

        //play and pause boolean
        bool b_plypauseButton;

        //window positions
        Vector2 wannaWindowPos = new Vector2(200, 100);
        Vector2 gamelostPopUpPos = new Vector2(200, 100);
        Vector2 levelcompletepopupPos = new Vector2(200, 100);
        Vector2 youwonPopUpPos = new Vector2(200, 100);
        Vector2 highscorePopUpPos =new Vector2(0,0);

        // popups variables
        wannaquitPopUp wannaquitpopup;
        /// <summary>
        /// Created by TimeCounter or CollisionWithGround when the level is lost; closed by
        /// gamelostPopUpRetry or gamelostPopUpMenu.
        /// </summary>
        GameLostPopUp gamelostPopUp;
        /// <summary>
        /// Created by LevelCompletePopUp for every level except 40; closed by the next-level, retry
        /// or menu callbacks.
        /// </summary>
        levelcompletePopUp levelcompletepopup;
        /// <summary>
        /// Created on each pause press and closed by pauseplaypopupokClick.
        /// </summary>
        PausePlayPopUp pauseplaypopup;

        // Levelno labeltext
        MenuEntry levelLabel;

        //UserdataProfile class variable
        UserProfileData data;

        //youwon task popup
        YouWinPopUp youwonPopUp;

        //gameOverBoolean
        Boolean b_GameOverPopUp;

        // Time Position to display on screen
        Vector2 timeImagePos = new Vector2(620, 80);

        // Animation class variable
        Animation startAnimation;
        /// <summary>
        /// Lets Draw render the countdown. Only NumberOfPlayerZero sets it, and loadlevels clears
        /// it.
        /// </summary>
        bool b_startAnimation;

        //animation started
        bool b_AnimationStarted;

        //Highscorepopup
        HighScorePopUp highscorePopUp;

        /// <summary>
        /// Score from the latest level completion (timer count × 10), kept so a retry from the
        /// level-complete popup can take it back off the stored score.
        /// </summary>
        int m_icurrScore;
        /// <summary>
        /// Reset to zero by LoadContent and loadlevels; LevelCompletePopUp and
        /// levelcompletepopupRetryLevel declare their own local highScore, which hides this field.
        /// </summary>
        int highScore,time,distance;
        /// <summary>
        /// X component of the gameplay screen's distance vector, filled by collectDistance.
        /// </summary>
        float colldistance;
        /// <summary>
        /// Set once the level is complete. It makes TimeCounter and CollisionWithGround return
        /// early, so a lost popup cannot follow a win. loadlevels clears it.
        /// </summary>
        bool b_levelComplete;
        /// <summary>
        /// Running sum of level scores since this screen loaded. The level-1 retry paths zero it,
        /// and the level-complete retry sets it to the reduced stored score.
        /// </summary>
        int totalScore;

        /// <summary>
        /// Shows the time image next to the timer label at (595, 80); no Selected handler is
        /// attached.
        /// </summary>
        MenuEntry mHighScoreButton;

        int value;

        // first launch flag and instruction popup
        byte mFirstTimeLaunch;
        /// <summary>
        /// Full-screen instruction image at (0, 0), created only on first launch; it is hidden by
        /// moving it off screen, not by removing it.
        /// </summary>
        MenuEntry instructionPopUpButton;
        MenuEntry instructionPopUpButtonClose;
        bool b_SoundButtonTouch;
        bool b_mainbgSound;
        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public InGameMenuScreen(int level)
            : base(string.Empty)
        {
            // As a popup, the screen manager keeps the gameplay screen underneath active and drawn
            // instead of transitioning it off.
            IsPopup = true;
            // Provisional only; LoadContent overwrites it.
            i_mcurrlevel = level;
        }

        /// <summary>
        /// Must be set before LoadContent. Nearly every handler here dereferences it with no null
        /// check.
        /// </summary>
        public GamePlayScreen GAMEPLAYSCREEN
        {
            get { return _refGamePlayScreen; }
            set { _refGamePlayScreen = value; }
        }

        /// <summary>
        /// load the content.
        /// </summary>
        public override void LoadContent()
        {
           

            //initialize UserProfileData
            data = new UserProfileData();
            // A value of 1 shows the instruction overlay; closing the overlay stores 2, so it is
            // not shown on later loads.
            mFirstTimeLaunch = data.FirstTimeLaunch;

            // Every load of this screen writes a score of "0" to the profile. From then on,
            // data.Score holds the highest totalScore reached since this load, not a total kept
            // across sessions.
            m_icurrScore = 0; time = 0; distance = 0; totalScore = 0;
            // Starting level comes from the profile's unlocked count; loadlevels below then takes
            // the level from the gameplay screen instead.
            i_mcurrlevel = data.numLevelsUnLocked;
            totalScore = 0;
            data.Score = "0";
            data.WriteProfileDataToIsolatedStorage();

            mDownImage = Load<Texture2D>("Content/BackGround/DownImage");
            ButtonCreation();
            StartAnimation();

            loadlevels(i_mcurrlevel);
            // Must run before CheckImagePos at the end of this method, which writes
            // levelLabel.Text.
            createLevelno();
            TimerLabel = new MenuEntry("", Color.White);
            TimerLabel.Position = new Vector2((SoundButtonPos.X+635), (SoundButtonPos.Y + 93));
            MenuEntries.Add(TimerLabel);
            // First launch: the handlers ButtonCreation attached are removed, so only the sound
            // button and the close button respond while the instructions cover the screen.
            if (mFirstTimeLaunch == 1)
            {
                mRetryButton.Selected -= OnRetrySelected;
                    mMenuButton.Selected -= OnMenuSelected;
                    mPauseButton.Selected -= OnPauseSelected;
                    mLevelButton.Selected  -= OnLevelSelected;
                instructionPopUpButton = new MenuEntry("Content/InstructionPopUp/instructions", "Content/InstructionPopUp/instructions", this);
                instructionPopUpButton.Position = new Vector2(0, 0);
                MenuEntries.Add(instructionPopUpButton);
                instructionPopUpButtonClose = new MenuEntry("Content/InstructionPopUp/closeOff", "Content/InstructionPopUp/closeOn", this);
                instructionPopUpButtonClose.Position = new Vector2(680, 20);
                // The close handler reattaches the four buttons and saves the launch flag.
                instructionPopUpButtonClose.Selected += OninstructionPopUpButtonCloseSelected;
                MenuEntries.Add(instructionPopUpButtonClose);
                b_SoundButtonTouch = true;
            }
            // Check Whether the top image slides or in original Position
            CheckImagePos();
            // Called after all entries are added, so the base class sees the full MenuEntries
            // list.
            base.LoadContent();
        }

        /// <summary>
        /// Restores the four handlers removed in LoadContent and stores FirstTimeLaunch = 2. Both
        /// overlay entries stay in MenuEntries but move to y = -5000, so they are neither visible
        /// nor reachable.
        /// </summary>
        public void OninstructionPopUpButtonCloseSelected(Object sender, EventArgs e)
        {
            mRetryButton.Selected += OnRetrySelected;
            mMenuButton.Selected += OnMenuSelected;
            mPauseButton.Selected += OnPauseSelected;
            mLevelButton.Selected += OnLevelSelected;
            data.FirstTimeLaunch = 2;
            data.WriteProfileDataToIsolatedStorage();
            instructionPopUpButton.Position = new Vector2(0, -5000);
            instructionPopUpButtonClose.Position = new Vector2(0, -5000);
            b_SoundButtonTouch = false;

        }

        /// <summary>
        /// Level number label at (705, 28); its text is set by CheckImagePos and cleared by
        /// labelEmpty.
        /// </summary>
        public void createLevelno()
        {
            levelLabel = new MenuEntry("", Color.White);
            levelLabel.Position = new Vector2(705, 28);

            MenuEntries.Add(levelLabel);
        }

        /// <summary>
        /// Builds the HUD row on y = 10 at X offsets from SoundButtonPos.X = 80: sound 80, retry
        /// 175, menu 280, pause/play 380, level 480. The top image is added first. The sound
        /// button's first texture shows the current soundEffects state, and that state also decides
        /// whether the looped background track starts or all sounds stop. Pause and play share X
        /// 380. Play starts parked at y = -190, and Update swaps the two by flag.
        /// </summary>
        public void ButtonCreation()
        {
            mTopImage = new MenuEntry("Content/BackGround/TopImage", "Content/BackGround/TopImage", this);
            mTopImage.Selected += OnTopImageSelected;
            MenuEntries.Add(mTopImage);

            if (AudioManager.soundEffects == true)
            {
                mSoundButton = new MenuEntry("Content/Buttons/SoundOn", "Content/Buttons/SoundOff", this);
                AudioManager.StopSound("Content/Sound/mainbg");
                AudioManager.PlaySound("Content/Sound/background", true);
            }
            else
            {

                mSoundButton = new MenuEntry("Content/Buttons/SoundOff", "Content/Buttons/SoundOn", this);
                AudioManager.StopSounds();
            }

            mSoundButton.Position = SoundButtonPos;
            mSoundButton.Selected += OnSoundSelected;
            MenuEntries.Add(mSoundButton);

            mRetryButton = new MenuEntry("Content/Buttons/RetryOff", "Content/Buttons/RetryOn", this);
            mRetryButton.Position = new Vector2(SoundButtonPos.X + 95, SoundButtonPos.Y);
            mRetryButton.Selected += OnRetrySelected;
            MenuEntries.Add(mRetryButton);

            mMenuButton = new MenuEntry("Content/Buttons/menuOff", "Content/Buttons/menuOn", this);
            mMenuButton.Position = new Vector2(SoundButtonPos.X + 200, SoundButtonPos.Y);
            mMenuButton.Selected += OnMenuSelected;
            MenuEntries.Add(mMenuButton);

            mPauseButton = new MenuEntry("Content/Buttons/pauseOff", "Content/Buttons/pauseOff", this);
            mPauseButton.Position = new Vector2(SoundButtonPos.X + 300, SoundButtonPos.Y);
            mPauseButton.Selected += OnPauseSelected;
            MenuEntries.Add(mPauseButton);
            mPlayButton = new MenuEntry("Content/Buttons/pauseOn", "Content/Buttons/pauseOn", this);
            mPlayButton.Position = new Vector2(SoundButtonPos.X + 300, SoundButtonPos.Y-200);
            mPlayButton.Selected += OnPauseSelected;
            MenuEntries.Add(mPlayButton);

            mLevelButton = new MenuEntry("Content/Buttons/levelOff", "Content/Buttons/levelOn", this);
            mLevelButton.Position = new Vector2(SoundButtonPos.X + 400, SoundButtonPos.Y);
            mLevelButton.Selected += OnLevelSelected;
            MenuEntries.Add(mLevelButton);

            mHighScoreButton = new MenuEntry("Content/Images/time","Content/Images/time",this);
            mHighScoreButton.Position = new Vector2(SoundButtonPos.X + 515, SoundButtonPos.Y + 70);
            MenuEntries.Add(mHighScoreButton);


        }

        public void OnTopImageSelected(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reads soundEffects before flipping it: if off, the looped background starts; if on, all
        /// sounds stop. The flag is then toggled and SetSelectedTexture updates the icon to match.
        /// </summary>
        public void OnSoundSelected(object sender, EventArgs e)
        {
            AudioManager.PlaySound("Content/Sound/click");
            if (AudioManager.soundEffects == false)
            {
                AudioManager.PlaySound("Content/Sound/background", true);
             
                
            }
            else
            {
                AudioManager.StopSounds();
            }

            AudioManager.soundEffects = !AudioManager.soundEffects;
            mSoundButton.SetSelectedTexture();
        }


        /// <summary>
        /// Level 1 zeroes totalScore and destroys the world before reloading. Other levels reload
        /// without DestroyWorld and keep totalScore. Both paths then hide the top image (y = -200),
        /// refresh the level label and call setTimeCounter(false) on the gameplay screen.
        /// </summary>
        public void OnRetrySelected(object sender, EventArgs e)
        {
            if (i_mcurrlevel == 1)
            {
                totalScore = 0;
                _refGamePlayScreen.DestroyWorld();
                _refGamePlayScreen.LoadLevel(i_mcurrlevel);
                loadlevels(i_mcurrlevel);
            }

            else

            {
                _refGamePlayScreen.LoadLevel(i_mcurrlevel);
                loadlevels(i_mcurrlevel);
            }
            AudioManager.PlaySound("Content/Sound/click");
            b_OriginalTopImagePos = false;
            CheckImagePos();
            _refGamePlayScreen.setTimeCounter(false);

        }

        /// <summary>
        /// Freezes play for the quit dialog. It pauses the countdown and sounds, detaches the four
        /// buttons and pauses the gameplay screen. The dialog sits at (200, 100), with yes at (285,
        /// 290) and no at (415, 285).
        /// </summary>
        public void OnMenuSelected(object sender, EventArgs e)
        {
            startAnimation.Pause();
            AudioManager.PauseResumeSounds(true);
             mRetryButton.Selected -= OnRetrySelected;
             mPauseButton.Selected -= OnPauseSelected;
             mLevelButton.Selected -= OnLevelSelected;
             mMenuButton.Selected -= OnMenuSelected;
             _refGamePlayScreen.setTopImageValue(false);
             AudioManager.PlaySound("Content/Sound/click");
            wannaquitpopup = new wannaquitPopUp(this,"Content/wannaquitpopupImages/wannaquit",
                "Content/wannaquitpopupImages/yesOn", "Content/wannaquitpopupImages/noOn",
                wannaWindowPos, new Vector2(wannaWindowPos.X + 85, wannaWindowPos.Y + 190), 
                new Vector2(wannaWindowPos.X + 215, wannaWindowPos.Y + 185),
                "wannaquitpopupyesClick", "wannaquitpopupnoClick");
            ScreenManager.AddScreen(wannaquitpopup, null);
            _refGamePlayScreen.ScreenState = ScreenState.Pause;
           

        }
        /// <summary>
        /// Exits every screen the manager lists, this one included, then opens the main menu; the
        /// world is destroyed first.
        /// </summary>
        public void wannaquitpopupyesClick()
        {
            AudioManager.StopSounds();
            AudioManager.PlaySound("Content/Sound/click");
            _refGamePlayScreen.DestroyWorld();
            wannaquitpopup.ExitScreen();

            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();

            ScreenManager.AddScreen(new MainMenuScreen(), null);

            wannaquitpopup = null;


        }
        /// <summary>
        /// Reverses OnMenuSelected step by step: resumes the animation, reattaches the buttons,
        /// restarts the vehicle, resumes sounds, and sets both screens back to Active.
        /// </summary>
        public void wannaquitpopupnoClick()
        {
            startAnimation.Play();
            mRetryButton.Selected += OnRetrySelected;
            mPauseButton.Selected += OnPauseSelected;
            mLevelButton.Selected += OnLevelSelected;
            mMenuButton.Selected += OnMenuSelected;
            vehicleAgainStart();
            AudioManager.PauseResumeSounds(false);
            AudioManager.PlaySound("Content/Sound/click");
            wannaquitpopup.ExitScreen();
            _refGamePlayScreen.ScreenState = ScreenState.Active;
            ScreenState = ScreenState.Active;
            wannaquitpopup = null;
        }

        /// <summary>
        /// Pause and play buttons share this handler, and b_plypauseButton records which one is
        /// showing. Removing a handler that is not attached does nothing, so the removals at the
        /// top only matter on the pause press. On the play press the else branch adds the three
        /// handlers back once. The pause popup's images start at y = -300; its button sits at (380,
        /// 10), the pause/play slot.
        /// </summary>
        public void OnPauseSelected(object sender, EventArgs e)
        {
            mRetryButton.Selected -= OnRetrySelected;
            mMenuButton.Selected -= OnMenuSelected;
            mLevelButton.Selected -= OnLevelSelected;

            AudioManager.PlaySound("Content/Sound/click");
            if (b_plypauseButton == false)
            {
                b_plypauseButton = true;
                pauseplaypopup = new PausePlayPopUp(this, "Content/Buttons/pauseOn", "Content/Buttons/pauseOn", "Content/Buttons/pauseOn",
                    new Vector2(100, -300), new Vector2(100, -300), new Vector2(380, 10), "pauseplaypopupPlayClick", "pauseplaypopupokClick");
                ScreenManager.AddScreen(pauseplaypopup, null);
                _refGamePlayScreen.ScreenState = ScreenState.Pause;
            }
            else
            {
                b_plypauseButton = false;
                mRetryButton.Selected += OnRetrySelected;
                mMenuButton.Selected += OnMenuSelected;
                mLevelButton.Selected += OnLevelSelected;
               
            }
        }
        
        public void pauseplaypopupPlayClick()
        {
        }
        /// <summary>
        /// Resumes the vehicle and both screens. It does not clear b_plypauseButton or reattach the
        /// three buttons; the else branch of OnPauseSelected does that.
        /// </summary>
        public void pauseplaypopupokClick()
        {
            vehicleAgainStart();
            pauseplaypopup.ExitScreen();
            _refGamePlayScreen.ScreenState = ScreenState.Active;
            ScreenState = ScreenState.Active;
        }

        /// <summary>
        /// Destroys the world, exits all screens and opens level selection.
        /// </summary>
        public void OnLevelSelected(object sender, EventArgs e)
        {
            AudioManager.PlaySound("Content/Sound/click");
            _refGamePlayScreen.DestroyWorld();
            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();

            ScreenManager.AddScreen(new LevelSelectionScreen(), null);
        }

        /// <summary>
        /// Always drops the top image to y = 0 first, even when the level is complete. A timer
        /// count of 0 opens the lost popup at the same positions as CollisionWithGround; any other
        /// count updates the timer label.
        /// </summary>
        public void TimeCounter()
        {
            b_OriginalTopImagePos = true;
            CheckImagePos();
            if (b_levelComplete) return;
            if (_refGamePlayScreen.getTimerCount() == 0)
            {
                mRetryButton.Selected -= OnRetrySelected;
                mPauseButton.Selected -= OnPauseSelected;
                mLevelButton.Selected -= OnLevelSelected;
                mMenuButton.Selected -= OnMenuSelected;
                AudioManager.PlaySound("Content/Sound/gameover");
                gamelostPopUp = new GameLostPopUp(this, "Content/gamelostpopupImages/youlost",
                 "Content/gamelostpopupImages/retryOn", "Content/gamelostpopupImages/menuOn",
                 gamelostPopUpPos, new Vector2(gamelostPopUpPos.X + 85, gamelostPopUpPos.Y + 190),
                 new Vector2(gamelostPopUpPos.X + 215, gamelostPopUpPos.Y + 185),
                 "gamelostPopUpRetry", "gamelostPopUpMenu");
                ScreenManager.AddScreen(gamelostPopUp, null);
                _refGamePlayScreen.ScreenState = ScreenState.Pause;

            }
            else
                TimerLabel.Text = _refGamePlayScreen.getTimerCount().ToString();
        }
        /// <summary>
        /// Each frame this refreshes the timer label. The first frame where the countdown is
        /// complete calls stopAnimation, which sets b_AnimationStarted, so it runs once per level
        /// load. It then places pause or play at y = 10 and parks the other at y = -190.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            TimerLabel.Text = _refGamePlayScreen.getTimerCount().ToString();
            if (startAnimation.isAnimationComplete() && b_AnimationStarted==false)
            {
                stopAnimation();
            }

            if (b_plypauseButton == false)
            {
                mPauseButton.Position = new Vector2(SoundButtonPos.X + 300, SoundButtonPos.Y);
                mPlayButton.Position = new Vector2(SoundButtonPos.X + 300, SoundButtonPos.Y - 200);
            }
            else
            {
                mPauseButton.Position = new Vector2(SoundButtonPos.X + 300, SoundButtonPos.Y - 200);
                mPlayButton.Position = new Vector2(SoundButtonPos.X + 300, SoundButtonPos.Y);
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        // If Top image is sliding, we decrease YPosition to make it in sliding position else
        // bring topImage again to original POsition
        public void CheckImagePos()
        {
            // Both branches set the level label; only the top image's Y differs, -200 (slid up) or
            // 0.
            if (b_OriginalTopImagePos == false)
            {
                mTopImage.Position = new Vector2(0, -200);
                levelLabel.Text = i_mcurrlevel.ToString();
            }
            else
            {
                mTopImage.Position = new Vector2(0, 0);
                levelLabel.Text = i_mcurrlevel.ToString();
            }
        }

        /// <summary>
        /// Menu entries are drawn by the base class first, so the strip and countdown appear on top
        /// of them. TransitionAlpha is used for all four color channels to fade the strip with the
        /// screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            spriteBatch.Draw(mDownImage, new Vector2(0, 430), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha));

            //Draw start animation
            if (b_startAnimation)
            {
                // The countdown's frames advance here in Draw through OnUpdateFrame, and only
                // while b_startAnimation is set.
                startAnimation.Draw(_refGamePlayScreen.ScreenManager.SpriteBatch, gameTime);
                startAnimation.OnUpdateFrame(gameTime);
            }


            spriteBatch.End();
        }


        // To Make CheckImagePos function Effectively to put top image in Original Position
        public void OriginalTopImagePos()
        {
            b_OriginalTopImagePos = true;
            CheckImagePos();
        }

        //resting all the game variables when a level loaded
        public void loadlevels(int level)
        {
            // The level argument is overwritten at once by the gameplay screen's level, so
            // callers' values are not used. It clears the per-level flags and builds a new
            // countdown, which is not drawn until NumberOfPlayerZero.
            m_icurrScore = 0; time = 0; distance = 0; level = _refGamePlayScreen.geti_mcurrlevel();
            i_mcurrlevel = level;
            b_levelComplete = false;
            b_GameOverPopUp = false;
            b_startAnimation = false;
            b_AnimationStarted = false;
            StartAnimation();
           
        }
        /// <summary>
        /// The countdown is paused before the guards, so that happens even after a win.
        /// b_GameOverPopUp lets repeated ground contacts open only one lost popup per level load.
        /// The countdown sound stops before the game-over sound plays.
        /// </summary>
        public void CollisionWithGround()
        {
            startAnimation.Pause();
            if (b_levelComplete) return;
            if (b_GameOverPopUp == false)
            {
                mRetryButton.Selected -= OnRetrySelected;
                    mPauseButton.Selected -= OnPauseSelected;
                    mLevelButton.Selected -= OnLevelSelected;
                    mMenuButton.Selected -= OnMenuSelected;  
                b_GameOverPopUp = true;
                AudioManager.StopSound("Content/Sound/321go");
                AudioManager.PlaySound("Content/Sound/gameover");
                gamelostPopUp = new GameLostPopUp(this, "Content/gamelostpopupImages/youlost",
                "Content/gamelostpopupImages/retryOn", "Content/gamelostpopupImages/menuOn",
 gamelostPopUpPos, new Vector2(gamelostPopUpPos.X + 85, gamelostPopUpPos.Y + 190),
                new Vector2(gamelostPopUpPos.X + 215, gamelostPopUpPos.Y + 185),
                "gamelostPopUpRetry", "gamelostPopUpMenu");
               
                ScreenManager.AddScreen(gamelostPopUp, null);
                _refGamePlayScreen.ScreenState = ScreenState.Pause;
            }
        }

        //popup from gamelostpopup for the retryh button
        public void gamelostPopUpRetry()
        {
            // Same reload as OnRetrySelected, plus closing the lost popup, reattaching the four
            // buttons and setting both screens back to Active.
            gamelostPopUp.ExitScreen();
            mRetryButton.Selected += OnRetrySelected;
            mPauseButton.Selected += OnPauseSelected;
            mLevelButton.Selected += OnLevelSelected;
            mMenuButton.Selected += OnMenuSelected;
            if (i_mcurrlevel == 1)
            {
                _refGamePlayScreen.DestroyWorld();
                _refGamePlayScreen.LoadLevel(i_mcurrlevel);
                loadlevels(i_mcurrlevel);
            }

            else

            {
                _refGamePlayScreen.LoadLevel(i_mcurrlevel);
                loadlevels(i_mcurrlevel);
            }
            AudioManager.PlaySound("Content/Sound/click");
            _refGamePlayScreen.ScreenState = ScreenState.Active;
            ScreenState = ScreenState.Active;
            b_OriginalTopImagePos = false;
            CheckImagePos();
            _refGamePlayScreen.setTimeCounter(false);

        }

        //popup from gamelostpopup for the menu button
        public void gamelostPopUpMenu()
        {
            // Closes the lost popup, exits all screens and opens the main menu.
            gamelostPopUp.ExitScreen();
            AudioManager.PlaySound("Content/Sound/click");
            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();

            ScreenManager.AddScreen(new MainMenuScreen(), null);
        }

        //closes the screens and goes to mainmenu screen
        public void youwonPopUpWinMenu()
        {
            // Called from the you-won popup after level 40; it exits all screens and opens the
            // main menu.
            AudioManager.PlaySound("Content/Sound/click");
            youwonPopUp.ExitScreen();
            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();

            ScreenManager.AddScreen(new MainMenuScreen(), null);
        }

        // next level for levelcompletepop up
        public void levelcompletepopupNextLevel()
        {
            // LevelCompletePopUp has already advanced i_mcurrlevel, so this loads the next level,
            // and totalScore carries over. loadlevels then syncs i_mcurrlevel with the gameplay
            // screen.
            mRetryButton.Selected += OnRetrySelected;
            mPauseButton.Selected += OnPauseSelected;
            mLevelButton.Selected += OnLevelSelected;
            mMenuButton.Selected += OnMenuSelected;
            _refGamePlayScreen.LoadLevel(i_mcurrlevel);
            loadlevels(i_mcurrlevel);
            AudioManager.PlaySound("Content/Sound/click");
            b_OriginalTopImagePos = false;
            CheckImagePos();
            levelcompletepopup.ExitScreen();
            _refGamePlayScreen.ScreenState = ScreenState.Active;
            ScreenState = ScreenState.Active;

        }

        //menu level option at level complete popup
        public void levelcompletepopupMenuLevel()
        {
            // Closes the level-complete popup, exits all screens and opens the main menu.
            AudioManager.PlaySound("Content/Sound/click");
            levelcompletepopup.ExitScreen();
            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();

            ScreenManager.AddScreen(new MainMenuScreen(), null);
        }

        public void labelEmpty()
        {
            // Blanks the level number until CheckImagePos sets it again.
            levelLabel.Text = "";
        }

        // start animation class with proper texture and position
        public void StartAnimation()
        {
            // PlayOnce lets isAnimationComplete turn true, which is what triggers stopAnimation
            // from Update. Each call replaces the previous Animation object.
            startAnimation = new Animation(_refGamePlayScreen.ScreenManager.Game, "Content/321go/start/start", 4, eAnimationType.PlayOnce);
            startAnimation.Position = new Vector2( 400, 220);
            startAnimation._speed = 2;
        }

        // function to stop animation and assign button props
        public void stopAnimation()
        {
            // Ends the countdown phase: it reattaches the buttons, marks the countdown handled,
            // parks the animation at y = -200, and starts the level timer on the gameplay screen.
            mRetryButton.Selected += OnRetrySelected;
            mPauseButton.Selected += OnPauseSelected;
            mLevelButton.Selected += OnLevelSelected;
            mMenuButton.Selected += OnMenuSelected;
            b_AnimationStarted = true;
            startAnimation.Position = new Vector2(0, -200);
           _refGamePlayScreen.NumberOfPlayerZero();
           _refGamePlayScreen.setBackgroundSound(false);
           _refGamePlayScreen.TimerStart();
        }

        //starts the vehicle again from the ingame-pause popup 
        public void vehicleAgainStart()
        {
            // Forwards to the gameplay screen; used when the quit or pause popup is dismissed.
            _refGamePlayScreen.vehicleAgainStart();
        }

        //return gametimer count
        public int getTime()
        {
            // Timer count as the gameplay screen reports it; LevelCompletePopUp turns it into the
            // level score.
            return _refGamePlayScreen.getTimerCount();
        }

        //distance of the vehicle which travelled
        public void collectDistance()
        {
            // Only the X component is kept.
            colldistance = _refGamePlayScreen.getDistance().X;
        }
        /// <summary>
        /// Running total since this screen loaded, including the latest level.
        /// </summary>
        public int LevelCompleteScoreCount()
        {
            return totalScore;
        }

        /// <summary>
        /// Parses the stored score string, which LoadContent reset to "0".
        /// </summary>
        public int getHighScore()
        {
            return Convert.ToInt32(data.Score);
        }

        //levelcompletepopup and youwin with score updation
        public void LevelCompletePopUp()
        {
            // Score example: a timer of 25 gives m_icurrScore 250. A totalScore of 400 becomes
            // 650, which beats a stored 400, so "650" is written. Level 40 opens the you-won popup
            // and does not advance the level. Other levels advance i_mcurrlevel and raise the
            // unlocked count (cast to byte) when it is lower, and the profile is written either
            // way.
            mRetryButton.Selected -= OnRetrySelected;
                    mPauseButton.Selected -= OnPauseSelected;
                    mLevelButton.Selected -= OnLevelSelected;
                    mMenuButton.Selected -= OnMenuSelected;

            m_icurrScore = getTime() * 10;
            totalScore = totalScore + m_icurrScore;
            int highScore = Convert.ToInt32(data.Score);

            if (totalScore > highScore)
            {
                data.Score = Convert.ToString(totalScore);
                data.WriteProfileDataToIsolatedStorage();
            }
            b_levelComplete = true;
            if (i_mcurrlevel == 40)
            {
                mRetryButton.Selected -= OnRetrySelected;
                    mPauseButton.Selected -= OnPauseSelected;
                    mLevelButton.Selected -= OnLevelSelected;
                    mMenuButton.Selected -= OnMenuSelected;
                AudioManager.PlaySound("Content/Sound/levelcomplete");
                youwonPopUp = new YouWinPopUp(this, "Content/YouWinPopUp/youwon",
                 "Content/YouWinPopUp/menu",
                 youwonPopUpPos,
                 new Vector2(youwonPopUpPos.X + 155, youwonPopUpPos.Y + 185),
                 "youwonPopUpWinMenu");
                ScreenManager.AddScreen(youwonPopUp, null);
                _refGamePlayScreen.ScreenState = ScreenState.Pause;
            }

            else
            {

                 AudioManager.PlaySound("Content/Sound/levelcomplete");
                  levelcompletepopup = new levelcompletePopUp(this, "Content/levelcompletepopupImages/levelcomplete",
                    "Content/levelcompletepopupImages/retry", "Content/levelcompletepopupImages/menu", 
                    "Content/levelcompletepopupImages/nextlevel", levelcompletepopupPos, 
                  new Vector2(levelcompletepopupPos.X + 70, levelcompletepopupPos.Y + 190),new Vector2(levelcompletepopupPos.X + 155, levelcompletepopupPos.Y + 220), new Vector2(levelcompletepopupPos.X + 245, levelcompletepopupPos.Y + 180), "levelcompletepopupRetryLevel",
                    "levelcompletepopupMenuLevel", "levelcompletepopupNextLevel");
                ScreenManager.AddScreen(levelcompletepopup, null);
                _refGamePlayScreen.ScreenState = ScreenState.Pause;
                i_mcurrlevel++;
                if (data.numLevelsUnLocked < i_mcurrlevel)
                {
                    data.numLevelsUnLocked = (byte)i_mcurrlevel;
                } 
                    data.WriteProfileDataToIsolatedStorage();
                

            }

        }

        // retry option on level complete popup are set here
        public void levelcompletepopupRetryLevel()
        {
            // Takes the last level score back off the stored score. With 650 stored and
            // m_icurrScore 250, "400" is written and totalScore becomes 400.
            int highScore = Convert.ToInt32(data.Score);
            int subtractedScore = highScore - m_icurrScore;
            data.Score = Convert.ToString(subtractedScore);
            data.WriteProfileDataToIsolatedStorage();
            totalScore = subtractedScore;

            AudioManager.PlaySound("Content/Sound/click");
            mRetryButton.Selected += OnRetrySelected;
            mPauseButton.Selected += OnPauseSelected;
            mLevelButton.Selected += OnLevelSelected;
            mMenuButton.Selected += OnMenuSelected;

            // The level that was just played is i_mcurrlevel - 1, because LevelCompletePopUp
            // already advanced it. Level 1 retry also zeroes the running total, so the
            // subtraction above has no lasting effect on totalScore there.
            if (i_mcurrlevel - 1 == 1)
            {
                totalScore = 0;
                _refGamePlayScreen.DestroyWorld();
                _refGamePlayScreen.LoadLevel(i_mcurrlevel - 1);
                loadlevels(i_mcurrlevel - 1);
            }

            else
            {
                _refGamePlayScreen.LoadLevel(i_mcurrlevel-1);
                loadlevels(i_mcurrlevel-1);
            }
            _refGamePlayScreen.ScreenState = ScreenState.Active;
            ScreenState = ScreenState.Active;
            b_OriginalTopImagePos = false;
            CheckImagePos();
            levelcompletepopup.ExitScreen();
            _refGamePlayScreen.setTimeCounter(false);

        }

        //shows the start animation and disables the buttons
        public void NumberOfPlayerZero()
        {
            // Shows the countdown and detaches the four buttons; stopAnimation reattaches them
            // when the countdown finishes.
            b_startAnimation = true;
            mRetryButton.Selected -= OnRetrySelected;
                    mPauseButton.Selected -= OnPauseSelected;
                    mLevelButton.Selected -= OnLevelSelected;
                    mMenuButton.Selected -= OnMenuSelected;
        }


        //Call the time counter
        public void TimeIsZero()
        {
            // Same as TimeCounter, including lifting the top image back to y = 0.
            TimeCounter();
        }
        #endregion

        #region Handle Input
        /// <summary>
        /// Responds to user input.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // The pause-game input (platform back) goes straight to the main menu through Exit
            // instead of opening the quit dialog.
            if (input == null) throw new ArgumentNullException("input");
            if (input.IsPauseGame(null))
            {
                Exit();
            }
            
            base.HandleInput(input);
        }

        
        /// <summary>
        /// Destroys the world and returns to the main menu.
        /// </summary>
        private void Exit()
        {
            // Destroys the world, exits every listed screen including this one, and opens the main
            // menu.
            _refGamePlayScreen.DestroyWorld();

            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();

            ScreenManager.AddScreen(new MainMenuScreen(), null);
        }
        #endregion

       
    }
}
