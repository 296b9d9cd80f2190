/*
 * Runs one play level as a game screen: the vehicle rolls right across physics ground, obstacles
 * are placed ahead of it, and the level ends when it passes a finish line or the countdown reaches
 * zero. LoadContent loads textures, builds the ground and calls LoadLevel, which picks the timer,
 * finish distance, obstacle count and one or two vehicles from the level number. Update counts
 * down, steps the Box2D world, updates vehicles, obstacles and players, checks the finish and
 * polls the mouse. Draw recycles three 800-pixel background tiles under the camera transform and
 * draws obstacles, flag, vehicles and the link between two trolleys. The in-game menu screen is
 * called back for labels, popups and time-out, so it must be assigned before LoadContent.
 */
using System;
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using Box2D.XNA;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.IO.IsolatedStorage;
using GameStateManagement;
using Box2D.XNA.BoxRush.Framework;
using BoxRush.Classes.GameInterface;

namespace BoxRush.Classes.MenuScreens
{
    /// <summary>
    /// Keeps all level state in fields shared by LoadLevel, Update and Draw; most flags are set by
    /// LoadLevel or by calls from the menu screen and read every frame.
    /// </summary>
    class GamePlayScreen : GameScreen
    {
        /// <summary>
        /// LoadContent, LoadLevel and Update all call into this menu screen, so the property has to
        /// be set before the screen loads.
        /// </summary>
        public InGameMenuScreen INGAMEMENUSCREEN { get { return _refInGameMenuScreen; } set { _refInGameMenuScreen = value; } }
        InGameMenuScreen _refInGameMenuScreen;

        /// <summary>
        /// Passed to the physics helper's Step on every Update; the constructor sets its hz to 60.
        /// </summary>
        PhySettings settings = new PhySettings();
        /// <summary>
        /// HandleMouse moves this through Normal, Pressed, Hold and Released to turn raw mouse
        /// polling into began, move and ended events.
        /// </summary>
        eButtonState _prevButtonState; // previous mouse button state

        int m_iCurrLevel;
        Camera mCamera;

        public PhysicsHelper _physicsHelper;

        Microsoft.Xna.Framework.Graphics.Texture2D mBackGround1;
        Microsoft.Xna.Framework.Graphics.Texture2D mBackGround2;
        Microsoft.Xna.Framework.Graphics.Texture2D mBackGround3;
        Microsoft.Xna.Framework.Graphics.Texture2D mTopImage;
        Vector2 TopImagePos;

        /// <summary>
        /// Draw paints mBackGround1 here, one tile width left of the three scrolling tiles, so the
        /// area behind the start is covered.
        /// </summary>
        Vector2 BackGroundBackPos = new Vector2(-800f, 0);
        /// <summary>
        /// The three tiles start side by side at 0, 800 and 1600, covering 2400 pixels; Draw moves
        /// the tile left behind forward by 2400 each time the vehicle enters a new 800-pixel
        /// screen.
        /// </summary>
        Vector2 BackGround1Pos = new Vector2(0, 0);
        Vector2 BackGround2Pos = new Vector2(800, 0);
        Vector2 BackGround3Pos = new Vector2(1600, 0);

        Microsoft.Xna.Framework.Graphics.Texture2D jointImage;
        Microsoft.Xna.Framework.Graphics.Texture2D mBackGroundBack;
        Microsoft.Xna.Framework.Graphics.Texture2D mFlag;
        /// <summary>
        /// Last screen index handled by Draw; LoadContent and LoadLevel reset it to 0 along with
        /// the tile positions.
        /// </summary>
        int IntialScreenIndex;

        GroundBody mGroundBody;
        /// <summary>
        /// Scale between Box2D units and pixels; Draw multiplies joint anchors by it to get screen
        /// positions.
        /// </summary>
        float PTM_RATIO = 32.0f;
        /// <summary>
        /// Only X is set by LoadLevel: it is the finish line the right wheel must reach, and the
        /// flag is drawn 180 pixels before it.
        /// </summary>
        Vector2 levelCompletionDistance = new Vector2(0 , 0);
        /// <summary>
        /// Arms the one-trolley finish check in Update; it is cleared when the finish fires so the
        /// popup appears once.
        /// </summary>
        bool b_levelCompletion;

        List<GroundObstacle> m_arrObstacle = new List<GroundObstacle>();
        /// <summary>
        /// Pixel y for ground obstacles; the raised obstacle type sits 30 above it at 450.
        /// </summary>
        int GroundObstacleInYDir = 480;
        int i_NumOfObstacle;

        PlayerManager mPlayerManager;
        Vehicle mVehicle;
        Vehicle mVehicle2;
        MyContactListner mMyContactListner;
        /// <summary>
        /// Set by Create2Trolley; gates updating, drawing and destroying mVehicle2 and drawing the
        /// joint.
        /// </summary>
        bool b_SecondTrolley;
        int ScreenIndex;
        /// <summary>
        /// Set by LoadLevel for levels 30 to 40 before the lead vehicle is built, so it starts at
        /// 300 instead of 100, loads jointImage, and Draw measures screens from 400 instead of 200.
        /// </summary>
        bool b_firstTrolley;
        bool b_TwoTrolleylevelCompletion;
        DistanceJoint distanceJoint;

        Microsoft.Xna.Framework.Graphics.Texture2D humpImage;
        int Obstacleposition;
        Vector2 RightWheelPos;

        bool b_humpImage;
        Body firstBody;
        Body secondBody;
        int obstacleposition;

        bool b_TopImage;
        bool b_BackgroundSound;

        /// <summary>
        /// Seconds left on the countdown shown by the menu; TimerHandler counts Update calls and 30
        /// of them take one off TimerCount.
        /// </summary>
        int TimerCount;
        int TimerHandler;
        bool b_TimeCounter;

        /// <summary>
        /// Read from UserProfileData on each touch start; only the value 2 lets touches reach the
        /// player manager, and the stored value also governs the following move and end events.
        /// </summary>
        byte mFirstTimeLaunch;
        UserProfileData data;


        /// <summary>
        /// Only stores the level and creates the physics helper and camera; textures, ground and
        /// vehicles are created later in LoadContent.
        /// </summary>
        public GamePlayScreen(int level)
        {
            // Tells the screen manager which touch gestures to enable while this screen is active.
            EnabledGestures = GestureType.Tap | GestureType.DoubleTap | GestureType.Hold | GestureType.HorizontalDrag | GestureType.VerticalDrag | GestureType.FreeDrag | GestureType.Pinch | GestureType.Flick | GestureType.DragComplete | GestureType.PinchComplete;
            _physicsHelper = new PhysicsHelper();
            settings.hz = 60;
            mCamera = new Camera();
            mCamera._pos = new Vector2(0, 0);
            m_iCurrLevel = level;
        }

        /// <summary>
        /// The order matters: the level label is created through the menu, textures and the ground
        /// come before LoadLevel, and the contact listener is installed once the vehicles and
        /// obstacles exist.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();
            setBackgroundSound(false);
            createLevelno();
            TopImagePos = new Vector2(0, 0);
            mFlag = Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Content/Images/flag");
            IntialScreenIndex = 0;
            // Loads the same asset as mBackGround1; Draw uses mBackGround1 for the rear tile.
            mBackGroundBack = Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Content/BackGround/PlayAreaBG1");
            mBackGround1 = Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Content/BackGround/PlayAreaBG1");
            mBackGround2 = Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Content/BackGround/PlayAreaBG2");
            mBackGround3 = Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Content/BackGround/PlayAreaBG3");
            mTopImage = Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Content/BackGround/TopImage"); 
            mGroundBody = new GroundBody(this);
            humpImage = Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Content/Images/hump"); 
            LoadLevel(m_iCurrLevel);
            mMyContactListner = new MyContactListner();
            // From here on the world reports contacts to this listener, from the first Update step
            // onward.
            getWorld().ContactListener = mMyContactListner;
        }

        /// <summary>
        /// Builds the lead vehicle; the number passed is 100 for single-trolley levels and 300 when
        /// b_firstTrolley is set, and only the two-trolley case loads the image Draw uses for the
        /// link.
        /// </summary>
        public void Create1Trolley()
        {
            if (!b_firstTrolley)
            {
                mVehicle = new Vehicle(this, 100);
            }
            else
            {
                //Creating JoinImage
                jointImage = Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Content/Images/jointImage");
                mVehicle = new Vehicle(this, 300);
            }          
        }

        /// <summary>
        /// Must run after Create1Trolley, because the joint reads mVehicle's body; the second
        /// vehicle is built at 100, behind the lead at 300.
        /// </summary>
        public void Create2Trolley()
        {
            mVehicle2 = new Vehicle(this, 100);
            DistanceJointBetweenWoodenBase();
            b_SecondTrolley = true;
        }

        /// <summary>
        /// Links the two vehicle bodies with a Box2D distance joint whose anchors are 2.5 units
        /// behind the lead body and 2.5 units ahead of the trailing one. Initialize takes the rest
        /// length from the anchor distance: bodies at x 10 and 3 give anchors 7.5 and 5.5, so the
        /// link holds them 2 units apart.
        /// </summary>
        public void DistanceJointBetweenWoodenBase()
        {
            firstBody = mVehicle.getBody();
            secondBody = mVehicle2.getBody();

            var distanceJointDef = new DistanceJointDef();
            distanceJointDef.Initialize(firstBody, secondBody,
                                        new Vector2(firstBody.GetPosition().X - 2.5f, firstBody.GetPosition().Y),
                                        new Vector2(secondBody.GetPosition().X + 2.5f, secondBody.GetPosition().Y));
            // The joint is kept in distanceJoint and used for drawing the link.
            distanceJoint = getWorld().CreateJoint(distanceJointDef) as DistanceJoint;
        }

        /// <summary>
        /// Sets up a level from its number; levels above 1 first destroy the previous players and
        /// vehicles through onRelease. A number outside 1 to 40 matches no case, so no timer,
        /// obstacles or vehicle are set up for it.
        /// </summary>
        public void LoadLevel(int level)
        {
            m_iCurrLevel = level;
            if (m_iCurrLevel > 1)
            {
                onRelease();             
            }

            // Clears the menu's label before the new level is built.
            _refInGameMenuScreen.labelEmpty();
            IntialScreenIndex = 0;
            BackGround1Pos = new Vector2(0, 0);
            BackGround2Pos = new Vector2(800, 0);
            BackGround3Pos = new Vector2(1600, 0);

            // In single-trolley mode an existing vehicle's right wheel is placed back at x 200, y
            // 410.
            if (mVehicle != null && !b_firstTrolley)
            {
                Vector2 pos = new Vector2(200, 410);
                mVehicle.setRightWheelPos(pos);
            }

            if (mVehicle2 != null && !b_firstTrolley)
            {
                Vector2 pos = new Vector2(400, 410);
                mVehicle.setRightWheelPos(pos);
            }

            // A new PlayerManager is built for each level load; the old one was destroyed by
            // onRelease.
            mPlayerManager = new PlayerManager(this, m_iCurrLevel);
            
            switch (m_iCurrLevel)
            {
                // Each group sets the countdown, finish x and obstacle count; for example level 12
                // gets 50 seconds, a finish at 6800 and three obstacles at 2000, 4000 and 6000
                // with one vehicle.
                case 1:
                    TimerCount = 30;
                    levelCompletionDistance.X = 5000f;
                    b_levelCompletion = true;
                    i_NumOfObstacle = 0;
                    GroundObstacles();
                    Create1Trolley();
                    break;

                case 2:
                case 3:
                case 4:
                case 5:
                    TimerCount = 30;
                    levelCompletionDistance.X = 5000f;
                    b_levelCompletion = true;
                    i_NumOfObstacle = 2;
                    GroundObstacles();
                    Create1Trolley();
                    break;

                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                    TimerCount = 40;
                    levelCompletionDistance.X = 5300f;
                    b_levelCompletion = true;
                    i_NumOfObstacle = 2;
                    GroundObstacles();
                    Create1Trolley();
                    break;

                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                    TimerCount = 50;
                    levelCompletionDistance.X = 6800f;
                    b_levelCompletion = true;
                    i_NumOfObstacle = 3;
                    GroundObstacles();
                    Create1Trolley();
                    break;

                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                case 26:
                case 27:
                case 28:
                case 29:
                    TimerCount = 60;
                    levelCompletionDistance.X = 7000f;
                    b_levelCompletion = true;
                    i_NumOfObstacle = 3;
                    GroundObstacles();
                    Create1Trolley();
                    break;

                // Two-trolley levels use the second finish flag, and b_firstTrolley is set before
                // Create1Trolley so the lead is built at 300 and can tow the second one.
                case 30:
                case 31:
                case 32:
                case 33:
                case 34:
                    TimerCount = 50;
                    levelCompletionDistance.X = 8000f;
                    b_TwoTrolleylevelCompletion = true;
                    i_NumOfObstacle = 3;
                    GroundObstacles();
                    b_firstTrolley = true;
                    Create1Trolley();
                    Create2Trolley();
                    break;

                case 35:
                case 36:
                case 37:
                case 38:
                case 39:
                case 40:
                    TimerCount = 60;
                    levelCompletionDistance.X = 8000f;
                    b_TwoTrolleylevelCompletion = true;
                    i_NumOfObstacle = 3;
                    GroundObstacles();
                    b_firstTrolley = true;
                    Create1Trolley();
                    Create2Trolley();
                    break;
            }
        }
        public int getTimerCount()
        {
            return TimerCount;
        }

        /// <summary>
        /// Places one obstacle group per slot, 2000 pixels apart: a count of 3 gives groups at
        /// 2000, 4000 and 6000, and a count of 0 places none. The switch repeats the 2000 * i
        /// values for slots 1 to 3.
        /// </summary>
        public void GroundObstacles()
        {
            for (int i = 1; i <= i_NumOfObstacle; i++)
            {
                Obstacleposition = 2000 * i;
                switch (i)
                {
                    case 1:
                        Obstacleposition = 2000;
                        break;
                    case 2:
                        Obstacleposition = 4000;
                        break;
                    case 3:
                        Obstacleposition = 6000;
                        break;
                }
                CreateObstacleDynamically(Obstacleposition);
            }
        }
        /// <summary>
        /// The random value is truncated to an integer; 1 gives one obstacle, 2 and 3 give rows of
        /// two or three, 4 gives one raised obstacle of kind 2, and any other value adds nothing. A
        /// 4 drawn before level 35 is redrawn from the narrower range.
        /// </summary>
        public void CreateObstacleDynamically(int position)
        {
            int obstacleType = (int)Rand.RandomFloat(1, 5);
            if (obstacleType == 4 && m_iCurrLevel < 35)
            {
                obstacleType = (int)Rand.RandomFloat(1, 4);
            }           
            switch (obstacleType)
            {
                case 1:
                    GroundObstacle obstacle = new GroundObstacle(this, m_iCurrLevel, new Vector2(position, GroundObstacleInYDir), 1);
                    m_arrObstacle.Add(obstacle);
                    break;

                case 2:
                    // Rows start 50 after the slot and are 50 apart: a slot at 4000 with type 3
                    // gives obstacles at 4050, 4100 and 4150.
                    for (int i = 0; i < 2; i++)
                    {
                        int pos = position + (i + 1) * 50;
                        GroundObstacle groupObstacle = new GroundObstacle(this, m_iCurrLevel, new Vector2(pos, GroundObstacleInYDir), 1);
                        m_arrObstacle.Add(groupObstacle);
                    }
                    break;

                case 3:
                    for (int i = 0; i < 3; i++)
                    {
                        int pos = position + (i + 1) * 50;
                        GroundObstacle groupObstacle = new GroundObstacle(this, m_iCurrLevel, new Vector2(pos, GroundObstacleInYDir), 1);
                        m_arrObstacle.Add(groupObstacle);
                    }
                    break;

                case 4:
                    GroundObstacle raisedObstacle = new GroundObstacle(this, m_iCurrLevel, new Vector2(position, GroundObstacleInYDir - 30), 2);
                    m_arrObstacle.Add(raisedObstacle);
                    break;
            }
        }

        public World getWorld()
        {
            return _physicsHelper.getWorld();
        }

        /// <summary>
        /// Draw builds its SpriteBatch transform from this camera position.
        /// </summary>
        public void SetCameraPos(Vector2 Pos)
        {
            mCamera._pos = Pos;
        }
        public void setTimeCounter(bool timecounter)
        {
            b_TimeCounter = timecounter;
        }

        public void TimerStart()
        {
            b_TimeCounter = true;
        }

        /// <summary>
        /// While b_TimeCounter is on, every 30 Update calls remove one from TimerCount, so 30
        /// counts take 900 calls. Once it is 0, each later Update calls TimeIsZero and returns
        /// before physics, obstacles and input, until the counter is switched off.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (b_TimeCounter)
            {
                TimerHandler++;
                if (TimerCount == 0)
                {
                    _refInGameMenuScreen.TimeIsZero();
                    return;
                }
                else
                {
                    if (TimerHandler >= 30)
                    {
                        TimerCount--;
                        TimerHandler = 0;
                    }
                }
            }
            // Far-behind obstacles are removed before the world steps and the remaining ones
            // update.
            RemoveObstacle();
            _physicsHelper.Step(settings);
            mVehicle.OnUpdate(gameTime);
            
            #region ObstacleUpdate
            for (int i = 0; i < m_arrObstacle.Count(); i++)
            {
                GroundObstacle obstacle = m_arrObstacle.ElementAt(i);
                obstacle.OnUpdate(gameTime);
            }
            #endregion ObstacleUpdate

            // Fires once when the right wheel passes the finish x: popup, countdown stopped,
            // vehicle halted and the flag cleared.
            if (b_levelCompletion)
            {
                Vector2 pos = mVehicle.getRightWheelPos();
                if (pos.X >= levelCompletionDistance.X)
                {
                    _refInGameMenuScreen.LevelCompletePopUp();
                    setTimeCounter(false);
                    mVehicle.SetVelocityForStop();
                    b_levelCompletion = false;
                }
            }

            if (b_TwoTrolleylevelCompletion)
            {
#region TwoTrolleyScreenFixed
                // Two-trolley levels need the lead's right wheel 200 past the finish, so with a
                // finish of 8000 it fires at 8200.
                if (mVehicle.getRightWheelPos().X-200 >= levelCompletionDistance.X)
                {
                    _refInGameMenuScreen.LevelCompletePopUp();
                    setTimeCounter(false);
                    mVehicle.SetVelocityForStop();
                    b_TwoTrolleylevelCompletion = false;
                }
#endregion TwoTrolleyScreenFixed;
            }

            if (b_SecondTrolley)
            {
                mVehicle2.OnUpdate(gameTime);
                // Copies each linked body's current angle into its Rotation every frame the second
                // trolley exists.
                firstBody.Rotation = firstBody.GetAngle();
                secondBody.Rotation = secondBody.GetAngle();
            }

            mPlayerManager.OnUpdate(gameTime);
            // Mouse input is read after physics, so touch events take effect in the next step.
            HandleMouse();           
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Removes an obstacle from the list and destroys it once the lead's right wheel is more
        /// than 1000 pixels past it; obstacles ahead or close behind stay.
        /// </summary>
        public void RemoveObstacle()
        {
            for (int i = 0; i < m_arrObstacle.Count(); i++)
            {
                GroundObstacle obstacle = m_arrObstacle.ElementAt(i);
                Vector2 pos = obstacle.getBodyPos();

                if ((mVehicle.getRightWheelPos() - pos).X > 1000)
                {
                    m_arrObstacle.RemoveAt(i);
                    obstacle.DestroyObstacle();
                }
            }
        }

        public void CreateHump()
        {

        }

        public void setBackgroundSound(bool backGroundSound)
        {
            b_BackgroundSound = backGroundSound;
        }
        /// <summary>
        /// Everything is drawn in one immediate-mode batch under the camera transform, so later
        /// draws cover earlier ones; each sprite's colour uses TransitionAlpha in all channels so
        /// the scene fades with screen transitions.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, DepthStencilState.Default, RasterizerState.CullNone, null, mCamera.get_transformation(ScreenManager.Game.GraphicsDevice));

            spriteBatch.Draw(mBackGround1, BackGroundBackPos, null, new Microsoft.Xna.Framework.Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha), 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 0f);

            #region ScreenMethodForPlayArea
            spriteBatch.Draw(mBackGround1, BackGround1Pos, null, new Microsoft.Xna.Framework.Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha), 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 0f);

            spriteBatch.Draw(mBackGround2, BackGround2Pos, null, new Microsoft.Xna.Framework.Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha), 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 0f);
            spriteBatch.Draw(mBackGround3, BackGround3Pos, null, new Microsoft.Xna.Framework.Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha), 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 0f);

            #region BackGroundChengingUsingTringleModOper

            RightWheelPos = mVehicle.getRightWheelPos();
            if (!b_firstTrolley)
            {
                // Integer screen number of the wheel measured from x 200: a wheel at 1900 gives
                // 1700 / 800 = 1. Two-trolley levels measure from 400 because the lead starts
                // further right.
                ScreenIndex = (int)(RightWheelPos.X - 200) / 800;
            }
            else
            {
                ScreenIndex = (int)(RightWheelPos.X - 400) / 800;
            }           

            if (ScreenIndex != IntialScreenIndex)
            {
                IntialScreenIndex = ScreenIndex;
                // Picks the tile now behind the view: screen 1 moves tile 1 from 0 to 2400, screen
                // 2 moves tile 2 from 800 to 3200, screen 3 gives -1, mapped to tile 3, moving it
                // from 1600 to 4000, and screen 4 moves tile 1 again to 4800.
                int tileToMove = IntialScreenIndex % 3 - 1;
                if (tileToMove < 0)
                {
                    tileToMove = 2;
                }
                switch (tileToMove)
                {
                    case 0:
                        BackGround1Pos = new Vector2(BackGround1Pos.X + 2400, BackGround1Pos.Y);
                        break;
                    case 1:
                        BackGround2Pos = new Vector2(BackGround2Pos.X + 2400, BackGround2Pos.Y);
                        break;
                    case 2:
                        BackGround3Pos = new Vector2(BackGround3Pos.X + 2400, BackGround3Pos.Y);
                        break;
                }
            }

           
            #endregion

            #endregion ScreenMethodForPlayArea

            // The hump sprites at 1600, 3600 and 5600, each 400 before an obstacle slot, are drawn
            // inside this loop, so they appear only while the list holds at least one obstacle and
            // are drawn once per obstacle; each obstacle then draws itself.
            for (int i = 0; i < m_arrObstacle.Count(); i++)
            {
                GroundObstacle obstacle = m_arrObstacle.ElementAt(i);
                for (int j = 1; j <= i_NumOfObstacle; j++)
                {
                    obstacleposition = 0;
                    switch (j)
                    {
                        case 1:
                            obstacleposition = 1600;
                            break;
                        case 2:
                            obstacleposition = 3600;
                            break;
                        case 3:
                            obstacleposition = 5600;
                            break;
                    }
                    spriteBatch.Draw(humpImage, new Vector2(obstacleposition, 350), null, new Microsoft.Xna.Framework.Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha), 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 0f);
                }              
                obstacle.OnDraw(gameTime);
            }

            spriteBatch.Draw(mFlag, new Vector2(levelCompletionDistance.X - 180, 360), null, new Microsoft.Xna.Framework.Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha), 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 0f);

            // The top image is drawn at TopImagePos unless b_TopImage is set, which moves it to y
            // -200, above the visible area.
            if (!b_TopImage)
                spriteBatch.Draw(mTopImage, TopImagePos, null, new Microsoft.Xna.Framework.Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha), 0.0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 0f);
            else
                spriteBatch.Draw(mTopImage, new Vector2(0, -200), null, new Microsoft.Xna.Framework.Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha), 0.0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 0f);
            mVehicle.OnDraw(gameTime);
            
            if (b_SecondTrolley)
            {
                mVehicle2.OnDraw(gameTime);
                #region JointBetweenTwoWoodenBase

                // The joint's anchors are in physics units; multiplying by PTM_RATIO gives pixels,
                // and the link sprite is drawn centred on their midpoint and rotated by ccpAngle
                // so it spans both trolleys.
                Vector2 start = distanceJoint.GetAnchorA() * PTM_RATIO;
                Vector2 end = distanceJoint.GetAnchorB() * PTM_RATIO;

                Vector2 center = new Vector2((start.X + end.X) / 2, (start.Y + end.Y) / 2);

                float angle = ccpAngle(start, end);

                spriteBatch.Draw(jointImage,
                                             center,
                                             null,
                                             new Microsoft.Xna.Framework.Color(TransitionAlpha, TransitionAlpha, TransitionAlpha, TransitionAlpha), angle, new Vector2(jointImage.Width / 2, jointImage.Height / 2), new Vector2(1f, 1f), SpriteEffects.None, 0);
                #endregion
            }
            // Drawn last in the batch, so players appear above vehicles and scenery.
            mPlayerManager.OnDraw(gameTime);
            spriteBatch.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// The vehicle always gets the press; the profile is read again on each press, and the
        /// player manager gets it only when FirstTimeLaunch is 2.
        /// </summary>
        private void OnTouchBegan(Vector2 location)
        {
            mVehicle.OnTouchBegan(location);

            data = new UserProfileData();
            mFirstTimeLaunch = data.FirstTimeLaunch;
            if (mFirstTimeLaunch == 2)
            {
                mPlayerManager.OnTouchBegan(location);
            }
        }

        private void OnTouchMove(Vector2 location)
        {
            mVehicle.OnTouchMove(location);
            if (mFirstTimeLaunch == 2)
            {
                mPlayerManager.OnTouchMove(location);
            }
        }

        private void OnTouchEnded(Vector2 location)
        {
            mVehicle.OnTouchEnded(location);
            if (mFirstTimeLaunch == 2)
            {
                mPlayerManager.OnTouchEnded(location);
            }
        }


        /// <summary>
        /// Only tells the menu screen to reset its player count and top image; the countdown itself
        /// is switched on through TimerStart or setTimeCounter.
        /// </summary>
        public void StartTimeCounting()
        {
            _refInGameMenuScreen.NumberOfPlayerZero();
            _refInGameMenuScreen.OriginalTopImagePos();
        }

        public bool getTopImageValue()
        {
            return b_TopImage;
        }

        public void setTopImageValue(bool topimagevalue)
        {
            b_TopImage = topimagevalue;
        }

        public void NumberOfPlayerZero()
        {
            mVehicle.vehicleStart();
        }

        public void createLevelno()
        {
            _refInGameMenuScreen.createLevelno();
        }

        public void CollisionWithGround()
        {
            _refInGameMenuScreen.CollisionWithGround();
        }

        public void ReLoadLevel(int level)
        {
           
        }
        public void onRelease(){
            DestroyWorld();
        }

        /// <summary>
        /// Destroys players and the lead vehicle if present, and the second vehicle only when
        /// b_SecondTrolley says it was created.
        /// </summary>
        public void DestroyWorld()
        {
            if (mPlayerManager != null)
            {
                mPlayerManager.DestroyPlayer();
            }
            if (mVehicle != null)
            {
                mVehicle.DestroyVehicle();
            }
            if (mVehicle2 != null && b_SecondTrolley)
            {
                mVehicle2.DestroyVehicle();
            }
        }

        /// <summary>
        /// Polls the left button once per Update: the first pressed frame fires OnTouchBegan, each
        /// later pressed frame becomes Hold and fires OnTouchMove, and the first released frame
        /// fires OnTouchEnded and returns to Normal in the same call. The Hold check comes before
        /// the press check so a new press is not turned into Hold in its first frame.
        /// </summary>
        private void HandleMouse()
        {
            // Handle Mouse events
            MouseState mState = Mouse.GetState();
            if (mState.LeftButton == ButtonState.Pressed && _prevButtonState == eButtonState.Pressed)
                _prevButtonState = eButtonState.Hold;

            if (mState.LeftButton == ButtonState.Pressed && _prevButtonState == eButtonState.Normal)
            {
                _prevButtonState = eButtonState.Pressed;
                // Call Down on mouse press
                OnTouchBegan(new Vector2(mState.X, mState.Y));
            }

            if (mState.LeftButton == ButtonState.Released)
            {
                if (_prevButtonState == eButtonState.Pressed || _prevButtonState == eButtonState.Hold)
                {
                    _prevButtonState = eButtonState.Released;
                    OnTouchEnded(new Vector2(mState.X, mState.Y));
                }
            }

            if (mState.LeftButton == ButtonState.Released && _prevButtonState == eButtonState.Released)
                _prevButtonState = eButtonState.Normal;

            if (_prevButtonState == eButtonState.Hold)
            {
                OnTouchMove(new Vector2(mState.X, mState.Y));
            }
        }

        /// <summary>
        /// Returns the link angle as Atan of dy / dx, within -pi/2 to pi/2, so it does not tell
        /// left from right; for example dx 64 and dy -64 give -pi/4. Equal points give 0 / 0 and so
        /// NaN.
        /// </summary>
        public float ccpAngle(Vector2 point1, Vector2 point2)
        {
            float y1 = point2.Y - point1.Y;
            float x1 = point2.X - point1.X;
            float result = (float)Math.Atan(y1 / x1);
            return result;
        }

        /// <summary>
        /// Multiplies by pi / 180, so 180 degrees gives about 3.14159.
        /// </summary>
        public float DEGREE_TO_RADIAN(float angle)
        {
            float r = angle * 0.017453292f;
            return r;
        }

        public float RADIAN_TO_DEGREE(float angle)
        {
            // Multiplies by 180 / pi, so pi radians gives about 180.
            float r = angle * 57.29578f;
            return r;
        }

        public void vehicleAgainStart()
        {
            mVehicle.vehicleAgainStart();
        }

        /// <summary>
        /// Returns the whole vector; only its X, the finish line, is set by LoadLevel.
        /// </summary>
        public Vector2 getDistance()
        {
            return levelCompletionDistance;
        }

        public int geti_mcurrlevel()
        {
            return m_iCurrLevel;
        }        
    }
}
