/*
 * Builds a level's row of shape players, lets the user drag them by touch, and moves each one from
 * an unplaced list to a placed list when it is released inside the play area. The constructor
 * turns the level number into per-shape counts and spawns the players. A touch then flows through
 * OnTouchBegan (pick the player within 26 px), OnTouchMove (drag it, ray cast in the physics world
 * and tint it by the world's hit flag) and OnTouchEnded (commit or reset the drop). IndexNumber
 * and b_TouchInside carry the selection between those three calls. When the count of players left
 * to place reaches zero, the screen's timer starts. OnUpdate and OnDraw drive both lists each
 * frame, and DestroyPlayer tears down the placed ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using Box2D.XNA;


using BoxRush.Classes.MenuScreens;


namespace BoxRush.Classes.GameInterface
{
    /// <summary>
    /// Owns every player of one level and the touch state shared between the touch handlers, so a
    /// new instance is needed per level start.
    /// </summary>
    class PlayerManager
    {
        //Reference to Gameplay screen
        private GamePlayScreen _refGamePlayScreen;
        /// <summary>
        /// Physics world taken from the gameplay screen, used for ray casts and for its shared hit
        /// flag, read with gethit and cleared with sethit(false).
        /// </summary>
        private World mWorld;

        /// <summary>
        /// Players still waiting to be placed; only these can be touched, and IndexNumber indexes
        /// into this list.
        /// </summary>
        List<Player> m_arrPlayer = new List<Player>();
        //Image Creation
        int ImageNumber = 1, FixedShape = 1, PositionInYDir = 105;
        string imageLocation;
        /// <summary>
        /// Where the current touch started, used as the ray's start point in OnTouchMove.
        /// </summary>
        Vector2 touchbeganlocation = new Vector2();

        int m_iCurrLevel;

        /// <summary>
        /// Pixels per physics unit, so a 320 px screen distance becomes 10 units in the world.
        /// </summary>
        float PTM_RATIO = 32.0f;
        int ObstacleWeight;

        /// <summary>
        /// Index in m_arrPlayer of the player picked at touch start; it keeps its old value when a
        /// touch misses every player.
        /// </summary>
        int IndexNumber;

        /// <summary>
        /// True only between a touch that hit a player and the end of that touch; it gates dragging
        /// and the drop.
        /// </summary>
        bool b_TouchInside;

        /// <summary>
        /// Players already dropped inside the play area; each is still updated and drawn every
        /// frame.
        /// </summary>
        List<Player> m_arrPlayerBody = new List<Player>();
        List<Player> m_arrBackImage = new List<Player>();

        /// <summary>
        /// Per-shape spawn counts set by the level switch; a shape not named by a level keeps its
        /// field default of zero.
        /// </summary>
        int numberOfRectangle, numberOfSquare, numberOfTriangle, numberOfInvertTriangle, numberOfCircle;

        /// <summary>
        /// Players still to be placed; each successful drop lowers it, and reaching zero starts the
        /// countdown.
        /// </summary>
        int NumberOfPlayers;



        /// <summary>
        /// Ray-cast callback handed to World.RayCast.
        /// </summary>
        RayCastCallback callback;
        Fixture fixture;

        bool CheckHitRayCastingWithBody;

        Texture2D backImage;


        /// <summary>
        /// The world must be available from the screen before players are spawned, because Player
        /// objects are created right away for the given level.
        /// </summary>
        public PlayerManager(GamePlayScreen curGamePlayScreen, int mlevel)
        {
            _refGamePlayScreen = curGamePlayScreen;
            mWorld = _refGamePlayScreen.getWorld();
            m_iCurrLevel = mlevel;

          CreatePlayerLevel();
        }


        /// <summary>
        /// Maps FixedShape to a content path and sets ImageNumber to the same code, e.g. FixedShape
        /// 4 gives the Rectangle path and ImageNumber 4. A code outside 1 to 5 leaves both as they
        /// were.
        /// </summary>
        public string CreatePlayers()
        {
            backImage = _refGamePlayScreen.Load<Texture2D>("Content/BackGround/backImage");


                // Callers set FixedShape just before calling, so the switch works as a lookup
                // table rather than as state that persists between calls.
                switch (FixedShape)
                {
                    case 1:
                        imageLocation = "Content/PlayerImages/Circle";
                        ImageNumber = 1;
                        break;

                    case 2:
                        imageLocation = "Content/PlayerImages/Triangle";
                        ImageNumber = 2;
                        break;

                    case 3:
                        imageLocation = "Content/PlayerImages/InverseTriangle";
                        ImageNumber = 3;
                        break;

                    case 4:
                        imageLocation = "Content/PlayerImages/Rectangle";
                        ImageNumber = 4;
                        break;

                    case 5:
                        imageLocation = "Content/PlayerImages/Square";
                        ImageNumber = 5;
                        break;
                }
    

            return imageLocation;

        }


        /// <summary>
        /// Chooses the shape mix for m_iCurrLevel, then spawns the players left to right in a fixed
        /// shape order. For each level shown, NumberOfPlayers equals the sum of its shape counts,
        /// e.g. level 11 has 3 squares and 1 circle for 4. A level number outside 1 to 40 sets no
        /// counts and spawns nothing.
        /// </summary>
        public void CreatePlayerLevel()
        {
            // Emptied first so players are not duplicated when this runs more than once.
            m_arrPlayer.Clear();
            switch (m_iCurrLevel)
            {
                case 1:
                    {
                        numberOfRectangle = 1;
                        NumberOfPlayers = 1;
                    } break;
                case 2:
                    {
                        numberOfRectangle = 2;
                        NumberOfPlayers = 2;
                    } break;

                case 3:
                    {
                        numberOfRectangle = 1;
                        numberOfSquare = 1;
                        NumberOfPlayers = 2;
                    } break;

                case 4:
                    {
                        numberOfRectangle = 1;
                        numberOfSquare = 1;
                        numberOfTriangle = 1;
                        NumberOfPlayers = 3;
                    } break;

                case 5:
                    {
                        numberOfRectangle = 2;
                        numberOfSquare = 2;
                        NumberOfPlayers = 4;

                    } break;

                case 6:
                    {
                        numberOfRectangle = 1;
                        numberOfSquare = 2;
                        numberOfTriangle = 1;
                        NumberOfPlayers = 4;
                    } break;

                case 7:
                    {
                        numberOfRectangle = 2;
                        numberOfTriangle = 2;
                        NumberOfPlayers = 4;
                    } break;                

                case 8:
                    {
                        numberOfRectangle = 1;
                        numberOfSquare = 1;
                        numberOfTriangle = 1;
                        numberOfInvertTriangle = 1;
                        NumberOfPlayers = 4;
                    } break;

                case 9:
                    {
                        numberOfRectangle = 1;
                        numberOfTriangle = 1;
                        numberOfInvertTriangle = 2;
                        NumberOfPlayers = 4;
                    } break;

                case 10:
                    {
                        numberOfRectangle = 1;
                        numberOfSquare = 1;
                        numberOfTriangle = 1;
                        numberOfInvertTriangle = 1;
                        NumberOfPlayers = 4;
                    } break;

                case 11:
                    {
                        numberOfSquare = 3;
                        numberOfCircle = 1;
                        NumberOfPlayers = 4;

                    } break;

                case 12:
                    {
                        numberOfSquare = 2;
                        numberOfTriangle = 1;
                        numberOfInvertTriangle = 1;
                        NumberOfPlayers = 4;
                    } break;

                case 13:
                    {
                        numberOfSquare = 2;
                        numberOfTriangle = 2;
                        NumberOfPlayers = 4;
                    } break;

                case 14:
                    {
                        numberOfRectangle = 1;
                        numberOfSquare = 2;
                        numberOfCircle = 1;
                        NumberOfPlayers = 4;
                    } break;

                //Level 15
                //========
                case 15:
                    {
                        numberOfRectangle = 2;
                        numberOfSquare = 2;
                        numberOfTriangle = 1;
                        NumberOfPlayers = 5;

                    } break;

                case 16:
                    {
                        numberOfRectangle = 1;
                        numberOfSquare = 2;
                        numberOfTriangle = 2;
                        NumberOfPlayers = 5;

                    } break;

                case 17:
                    {
                        numberOfRectangle = 1;
                        numberOfSquare = 2;
                        numberOfTriangle = 1;
                        numberOfInvertTriangle = 1;
                        NumberOfPlayers = 5;

                    } break;

                case 18:
                    {
                        numberOfRectangle = 2;
                        numberOfSquare = 2;
                        numberOfInvertTriangle = 1;
                        NumberOfPlayers = 5;

                    } break;

                case 19:
                    {
                        numberOfRectangle = 2;
                        numberOfTriangle = 2;
                        numberOfCircle = 1;
                        NumberOfPlayers = 5;

                    } break;

                case 20:
                    {
                        numberOfRectangle = 2;
                        numberOfSquare = 2;
                        numberOfInvertTriangle = 1;
                        NumberOfPlayers = 5;

                    } break;

                //Level 21
                //========
                case 21:
                    {
                        numberOfRectangle = 2;
                        numberOfSquare = 2;
                        numberOfTriangle = 2;
                        NumberOfPlayers = 6;

                    } break;

                case 22:
                    {
                        numberOfRectangle = 2;
                        numberOfSquare = 2;
                        numberOfTriangle = 1;
                        numberOfInvertTriangle = 1;
                        NumberOfPlayers = 6;

                    } break;

                case 23:
                    {
                        numberOfRectangle = 2;
                        numberOfSquare = 1;
                        numberOfTriangle = 2;
                        numberOfInvertTriangle = 1;
                        NumberOfPlayers = 6;

                    } break;

                case 24:
                    {
                        numberOfRectangle = 2;
                        numberOfSquare = 4;
                        NumberOfPlayers = 6;

                    } break;

                case 25:
                    {
                        numberOfRectangle = 3;
                        numberOfTriangle = 2;
                        numberOfCircle = 1;
                        NumberOfPlayers = 6;

                    } break;

                //Level 26

                case 26:
                    {
                        numberOfRectangle = 1;
                        numberOfSquare = 2;
                        numberOfTriangle = 2;
                        numberOfCircle = 1;
                        NumberOfPlayers = 6;

                    } break;

                case 27:
                    {
                        numberOfSquare = 2;
                        numberOfTriangle = 2;
                        numberOfInvertTriangle = 2;
                        NumberOfPlayers = 6;

                    } break;

                case 28:
                    {
                        numberOfRectangle = 2;
                        numberOfSquare = 1;
                        numberOfTriangle = 2;
                        numberOfInvertTriangle = 1;
                        NumberOfPlayers = 6;

                    } break;

                case 29:
                    {
                        numberOfSquare = 4;
                        numberOfInvertTriangle = 2;
                        NumberOfPlayers = 6;

                    } break;

                case 30:
                    {
                        numberOfTriangle = 4;
                        numberOfCircle = 2;
                        NumberOfPlayers = 6;
                    } break;

                case 31:
                    {
                        numberOfRectangle = 1;
                        numberOfSquare = 2;
                        numberOfTriangle = 2;
                        numberOfCircle = 1;
                        NumberOfPlayers = 6;

                    } break;

                case 32:
                    {
                        numberOfSquare = 3;
                        numberOfTriangle = 1;
                        numberOfInvertTriangle = 2;
                        NumberOfPlayers = 6;

                    } break;

                case 33:
                    {
                        numberOfSquare = 2;
                        numberOfTriangle = 2;
                        numberOfInvertTriangle = 2;
                        NumberOfPlayers = 6;

                    } break;

                case 34:
                    {
                        numberOfSquare = 4;
                        numberOfInvertTriangle = 2;
                        NumberOfPlayers = 6;

                    } break;

                case 35:
                    {
                        numberOfTriangle = 4;
                        numberOfCircle = 2;
                        NumberOfPlayers = 6;

                    } break;

                case 36:
                    {
                        numberOfRectangle = 3;
                        numberOfSquare = 2;
                        numberOfCircle = 1;
                        NumberOfPlayers = 6;

                    } break;

                case 37:
                    {
                        numberOfRectangle = 3;
                        numberOfSquare = 1;
                        numberOfTriangle = 1;
                        numberOfCircle = 1;
                        NumberOfPlayers = 6;

                    } break;

                case 38:
                    {
                        numberOfSquare = 3;
                        numberOfTriangle = 2;
                        numberOfCircle = 1;
                        NumberOfPlayers = 6;
                    } break;

                case 39:
                    {
                        numberOfRectangle = 1;
                        numberOfSquare = 2;
                        numberOfTriangle = 2;
                        numberOfCircle = 1;
                        NumberOfPlayers = 6;

                    } break;

                case 40:
                    {
                        numberOfRectangle = 2;
                        numberOfSquare = 4;
                        NumberOfPlayers = 6;

                    } break;
            }


            // All five loops share this x, so shapes form one row 80 px apart, e.g. level 3 puts
            // its rectangle at (80,105) and its square at (160,105).
            int LocationNumber = 0;
            for (int i = 0; i < numberOfRectangle; i++)
            {
                LocationNumber = LocationNumber + 80;

                // Set before the constructor call because CreatePlayers reads it.
                FixedShape = 4;

                // C# evaluates arguments left to right, so CreatePlayers() runs first and updates
                // ImageNumber before it is passed on.
                Player player = new Player(_refGamePlayScreen, CreatePlayers(), new Vector2(LocationNumber, PositionInYDir), ImageNumber);


                m_arrPlayer.Add(player);
            }


            for (int i = 0; i < numberOfSquare; i++)
            {
                LocationNumber = LocationNumber + 80;

                FixedShape = 5;

                Player player = new Player(_refGamePlayScreen, CreatePlayers(), new Vector2(LocationNumber, PositionInYDir), ImageNumber);


                m_arrPlayer.Add(player);
            }

            for (int i = 0; i < numberOfTriangle; i++)
            {
                LocationNumber = LocationNumber + 80;

                FixedShape = 2;

                Player player = new Player(_refGamePlayScreen, CreatePlayers(), new Vector2(LocationNumber, PositionInYDir), ImageNumber);


                m_arrPlayer.Add(player);
            }

            for (int i = 0; i < numberOfInvertTriangle; i++)
            {
                LocationNumber = LocationNumber + 80;

                FixedShape = 3;

                Player player = new Player(_refGamePlayScreen, CreatePlayers(), new Vector2(LocationNumber, PositionInYDir), ImageNumber);


                m_arrPlayer.Add(player);
            }

            for (int i = 0; i < numberOfCircle; i++)
            {
                LocationNumber = LocationNumber + 80;

                FixedShape = 1;

                Player player = new Player(_refGamePlayScreen, CreatePlayers(), new Vector2(LocationNumber, PositionInYDir), ImageNumber);


                m_arrPlayer.Add(player);
            }
        }

        /// <summary>
        /// Unplaced players are updated before placed ones, and OnDraw keeps that order, so placed
        /// players are drawn on top.
        /// </summary>
        public void OnUpdate(GameTime gameTime)
        {
            for (int i = 0; i < m_arrPlayer.Count(); i++)
            {
                Player CurrentPlayer = m_arrPlayer.ElementAt(i);
                CurrentPlayer.OnUpdate(gameTime);


            }

            for (int i = 0; i < m_arrPlayerBody.Count(); i++)
            {
                Player CurrentPlayer = m_arrPlayerBody.ElementAt(i);
                CurrentPlayer.OnUpdate(gameTime);


            }
        }

        public void OnDraw(GameTime gameTime)
        {
            for (int i = 0; i < m_arrPlayer.Count(); i++)
            {
                Player CurrentPlayer = m_arrPlayer.ElementAt(i);
                CurrentPlayer.OnDraw(gameTime);


            }

            for (int i = 0; i < m_arrPlayerBody.Count(); i++)
            {
                Player CurrentPlayer = m_arrPlayerBody.ElementAt(i);
                CurrentPlayer.OnDraw(gameTime);


            }

        }

        /// <summary>
        /// Plain Euclidean distance in pixels, e.g. (0,0) to (3,4) gives 5.
        /// </summary>
        public double CalculateDistance(Vector2 location1, Vector2 location2)
        {
            double x = location2.X - location1.X;
            double y = location2.Y - location1.Y;

            return Math.Sqrt(x * x + y * y);

        }


        /// <summary>
        /// Every player is checked with no early exit, so when two lie within 26 px of the touch,
        /// the later one in the list becomes the selection. A miss leaves both IndexNumber and
        /// b_TouchInside unchanged.
        /// </summary>
        public void CheckingDistance(Vector2 location)
        {

            for (int index = 0; index < m_arrPlayer.Count(); index++)
            {
                Player CurrentPlayer = m_arrPlayer.ElementAt(index);

                if (CalculateDistance(location, CurrentPlayer.Position()) < 26)
                {
                    AudioManager.PlaySound("Content/Sound/touch");

                    //Save Touch Index Number
                    IndexNumber = index;

                    b_TouchInside = true;



                }

            }
        }

        /// <summary>
        /// Selection runs before the start point is stored, and the stored point later becomes the
        /// origin of the drag ray.
        /// </summary>
        public void OnTouchBegan(Vector2 location)
        {
            CheckingDistance(location);

            touchbeganlocation = location;




        }

        public void OnTouchMove(Vector2 location)
        {

            // A finger above y 150 tells the screen to switch off its top image, even when the
            // move is then ignored.
            if (location.Y < 150)
            {
                _refGamePlayScreen.setTopImageValue(false);
            }

            //Also to check the bounding area
            if (location.Y < 100 || location.Y > 430)
            {
                return;
            }

            // Because y < 100 already returned, this only fires for x outside 10 to 790 or y in
            // 401 to 430. The selected player is then set back to its own current position, and
            // this does not check b_TouchInside.
            if (location.X < 10 || location.X > 790 || location.Y < 100 || location.Y > 400)
            {
                if (m_arrPlayer.Count() > 0 && IndexNumber < m_arrPlayer.Count())
                {
                    Player CurrentPlayer = m_arrPlayer.ElementAt(IndexNumber);
                    CurrentPlayer.SetPosition(CurrentPlayer.Position());
                }
            }
            //raycasting and get the hit Rectangle here
            if (touchbeganlocation != location)
            {
                mWorld.RayCast(callback, new Vector2(touchbeganlocation.X / PTM_RATIO, touchbeganlocation.Y / PTM_RATIO), new Vector2(location.X / PTM_RATIO, location.Y / PTM_RATIO));
                CheckHitRayCasting();
            }




            // The count and index checks keep ElementAt from throwing when IndexNumber is stale
            // after an earlier removal.
            if (b_TouchInside && m_arrPlayer.Count() > 0 && IndexNumber < m_arrPlayer.Count())
            {

                Player CurrentPlayer = m_arrPlayer.ElementAt(IndexNumber);
                CurrentPlayer.OnTouchMove(location);

            }




        }

        /// <summary>
        /// A release outside x 10 to 790 or y 100 to 400 only resets the selected player's
        /// position. A release inside places the player, but only if the touch began on one.
        /// </summary>
        public void OnTouchEnded(Vector2 location)
        {


            if (location.X < 10 || location.X > 790 || location.Y < 100 || location.Y > 400)
            {

                if (m_arrPlayer.Count() > 0 && IndexNumber < m_arrPlayer.Count())
                {
                    Player CurrentPlayer = m_arrPlayer.ElementAt(IndexNumber);
                    CurrentPlayer.SetPosition(CurrentPlayer.Position());
                }



            }
            else
            {

                if (b_TouchInside)
                {
                    // Unlike the move handlers, this path does not check IndexNumber against the
                    // list size before indexing.
                    Player CurrentPlayer = m_arrPlayer.ElementAt(IndexNumber);
                    CurrentPlayer.OnTouchEnded(location);

                    // One fewer player to place; the world's hit flag is cleared so the next drag
                    // starts without a stale hit.
                    NumberOfPlayers -= 1;
                    mWorld.sethit(false);

                    // The last drop stops the background sound, plays the start cue and starts the
                    // level timer.
                    if (NumberOfPlayers == 0)
                    {
                        _refGamePlayScreen.setBackgroundSound(false);
                        AudioManager.PlaySound("Content/Sound/321go");
                        _refGamePlayScreen.StartTimeCounting();
                    }

                    // Added to the placed list before RemoveAt, so the same IndexNumber still
                    // names this player. Later entries of m_arrPlayer shift down one place.
                    m_arrPlayerBody.Add(CurrentPlayer);
                    m_arrPlayer.RemoveAt(IndexNumber);
                }
            }
            // Cleared on every release, so the next touch has to select a player again.
            b_TouchInside = false;




        }

        /// <summary>
        /// Reads the world's hit flag after a ray cast: on a hit it calls playerOpacityLight on the
        /// dragged player and clears the flag, otherwise it calls playerOpacityDark.
        /// </summary>
        public void CheckHitRayCasting()
        {

            CheckHitRayCastingWithBody = mWorld.gethit();

            if (CheckHitRayCastingWithBody)
            {
                if (b_TouchInside && m_arrPlayer.Count() > 0 && IndexNumber < m_arrPlayer.Count())
                {
                    Player CurrentPlayer = m_arrPlayer.ElementAt(IndexNumber);
                    CurrentPlayer.playerOpacityLight();
                }

                // The flag is cleared only on a hit, so it does not carry into the next cast.
                mWorld.sethit(false);
            }
            else
            {
                if (b_TouchInside && m_arrPlayer.Count() > 0 && IndexNumber < m_arrPlayer.Count())
                {
                    Player CurrentPlayer = m_arrPlayer.ElementAt(IndexNumber);
                    CurrentPlayer.playerOpacityDark();
                }
            }


        }

        /// <summary>
        /// Destroys and removes the placed players only; unplaced ones in m_arrPlayer are left
        /// alone.
        /// </summary>
        public void DestroyPlayer()
        {

            if (m_arrPlayerBody.Count() > 0)
            {
                // RemoveAt shifts the rest down while i still increases, so one pass over n
                // entries removes every other one, ceil(n/2) in all. The four passes empty a list
                // of up to 15 entries, e.g. 6 then 3 then 1 then 0.
                for (int i = 0; i < m_arrPlayerBody.Count(); i++)
                {
                    Player CurrentPlayer = m_arrPlayerBody.ElementAt(i);
                    CurrentPlayer.DestroyPlayer();

                    m_arrPlayerBody.RemoveAt(i);
                }



            }

            // Second pass over whatever the first pass skipped.
            if (m_arrPlayerBody.Count() > 0)
            {
                for (int i = 0; i < m_arrPlayerBody.Count(); i++)
                {
                    Player CurrentPlayer = m_arrPlayerBody.ElementAt(i);
                    CurrentPlayer.DestroyPlayer();

                    m_arrPlayerBody.RemoveAt(i);

                }



            }

            // Third pass; with 6 placed players the list is already down to its last entry here.
            if (m_arrPlayerBody.Count() > 0)
            {
                for (int i = 0; i < m_arrPlayerBody.Count(); i++)
                {
                    Player CurrentPlayer = m_arrPlayerBody.ElementAt(i);
                    CurrentPlayer.DestroyPlayer();
                    m_arrPlayerBody.RemoveAt(i);

                }



            }


            // Fourth and final pass; a list of 16 or more would still keep entries after it.
            if (m_arrPlayerBody.Count() > 0)
            {
                for (int i = 0; i < m_arrPlayerBody.Count(); i++)
                {
                    Player CurrentPlayer = m_arrPlayerBody.ElementAt(i);
                    CurrentPlayer.DestroyPlayer();
                    m_arrPlayerBody.RemoveAt(i);
                }



            }
        }


    }
}
