/*
 * Draws a vertically scrollable list of DataItem rows between a header image and a footer image,
 * on top of a parent screen. Touch gestures drive it: a drag moves the list and hands its last
 * speed to Update for inertia, and a tap on a still list picks a row. After a short countdown in
 * Update, the tapped row's index is passed as a string to a method of the parent screen looked up
 * by name, and the screen then exits. SetData puts an empty item first, so the first data row has
 * index 1.
 */
using BoxRush.Classes.GameInterface;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;









namespace BoxRush.Classes.MenuScreens.DataTables
{
    class DataTableScreen : GameScreen
    {
        private UserProfileData data;

        /// <summary>
        /// This is the top-left corner of the list area. Row positions and tap hit-testing are
        /// measured from it.
        /// </summary>
        public Vector2 _position = new Vector2(50, 200);
        /// <summary>
        /// Together with _cellHeight this sets the visible row count: (int)(320 / 75) = 4 rows.
        /// </summary>
        public float _Height = 320;
        public float _Width = 300;
        public float _Xpadding = 0;
        public float _Ypadding = 0;
      
        public bool selected = false;


        /// <summary>
        /// This has no initializer, so it starts at 0. It is passed to DataItem.OnDraw along with
        /// the other two offsets.
        /// </summary>
        public float _offsetCellSubItem3;

        public float _offsetCellSubItem1 = 100;
        public float _offsetCellSubItem2 = 200;

        GameScreen _refGameScreen;

        List<DataItem> m_arrDataItems = new List<DataItem>();


        Texture2D m_texBoundryImage = null;
        Texture2D m_texBoundryImage2 = null;

        Texture2D m_texCellImage = null;
        Texture2D m_texCellImageSel = null;


        /// <summary>
        /// A negative Y means no drag is in progress. The first FreeDrag sample replaces it with
        /// the touch position.
        /// </summary>
        Vector2 m_TouchStartPos = new Vector2(0, -10);

        public float _cellHeight = 75;
        /// <summary>
        /// This is how many pixels the content has scrolled up. It is clamped between 0 and the
        /// maximum in Update and SetScrollOffset.
        /// </summary>
        float _scrolledoffset = 0;
        float _scrollingSpeed = 0;
        /// <summary>
        /// This holds the duration of the last frame in seconds. HandleInput uses it to turn drag
        /// distance into a speed.
        /// </summary>
        float m_fdeltaTime = 0.05f;

        /// <summary>
        /// This is the remaining delay in seconds before a tapped row is acted on. A negative value
        /// means no selection is pending.
        /// </summary>
        float m_fTimeForSelectionExecution = -1.0f;
        int m_iSelectedIndex = 1;

        MethodInfo callbackOnCellSelected = null;

        string m_strCellImagePath;
        string m_strCellImagePathOnSel;

        string m_strHeaderImage;
        string m_strFooterImage;

        float m_curscrollingSpeed = 0;

        public DataTableScreen(GameScreen gamescreen, 
                                string strcallbackCellSelected,
                                string strCellImage,
                                string strCellImageSel,
                                string strHeaderImage,
                                string strFooterImage)
        {
            _refGameScreen = gamescreen;

            m_strCellImagePath = strCellImage;

            m_strCellImagePathOnSel = strCellImageSel;

            m_strHeaderImage = strHeaderImage;
            m_strFooterImage = strFooterImage;

            // A name of length 0 or 1 leaves the callback null. A tap then only resets the
            // selection and never exits the screen.
            if (strcallbackCellSelected.Length > 1)
            {
                callbackOnCellSelected = _refGameScreen.GetType().GetMethod(strcallbackCellSelected);
            }

            IsPopup = true;
            // Only these gesture types reach HandleInput through input.Gestures.
            EnabledGestures = GestureType.Tap | GestureType.DoubleTap | GestureType.FreeDrag | GestureType.DragComplete;
        }


        public override void LoadContent()
        {
            data = new UserProfileData();

            // Cell textures are optional: an empty path leaves the texture null, and Draw then
            // skips the rows that would use it. Header and footer images are always loaded.
            if (m_strCellImagePathOnSel != "")
            {
                m_texCellImageSel = Load<Texture2D>(m_strCellImagePathOnSel);
            }
            m_texBoundryImage = Load<Texture2D>(m_strHeaderImage);
            m_texBoundryImage2 = Load<Texture2D>(m_strFooterImage);
            if (m_strCellImagePath != "")
            {
                m_texCellImage = Load<Texture2D>(m_strCellImagePath);
            }
        }

        /// <summary>
        /// This appends to the existing rows without clearing them, so call removeAll first to
        /// replace the list. Each datalist[i] lands at index i + 1, after the empty header item.
        /// </summary>
        public void SetData(List<List<string>> datalist) 
        {


            List<string> _headerDataItem = new List<string>();
            DataItem _headerDataItemObj = new DataItem(_headerDataItem);


            m_arrDataItems.Add(_headerDataItemObj);

             for(int i=0;i<datalist.Count;i++)
             {
                 DataItem _data = new DataItem(datalist.ElementAt(i));
                m_arrDataItems.Add(_data);
            }
        }
        public void removeAll() 
        {
            m_arrDataItems.Clear();
        }
        public void AddItem(DataItem dataItem) 
        {
            m_arrDataItems.Add(dataItem);
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
           
            if (m_fTimeForSelectionExecution > 0)
            {
                // ElapsedGameTime.Milliseconds is converted to seconds. At 16 ms per frame, the
                // 0.05 s countdown set by a tap runs out on the fourth frame.
                m_fTimeForSelectionExecution -= (float)gameTime.ElapsedGameTime.Milliseconds / 1000;

                if (m_fTimeForSelectionExecution < 0)
                {
                    if (callbackOnCellSelected != null)
                    {
                        // The index goes to the parent screen's method as a single string
                        // argument.
                        object[] param = { m_iSelectedIndex.ToString() };
                        callbackOnCellSelected.Invoke(_refGameScreen, param);

                        ExitScreen();
                    }

                    // The selection is cleared whether or not a callback ran.
                    m_iSelectedIndex = -1;
                    m_fTimeForSelectionExecution = -1;
                }
            }
            // Speeds below 0.5 px/s are snapped to zero, so the decay below comes to a full stop.
            if (Math.Abs(_scrollingSpeed) < 0.5f)
            {
                _scrollingSpeed = 0;
            }
            _scrolledoffset += (_scrollingSpeed * (float)gameTime.ElapsedGameTime.Milliseconds / 1000);
            // The speed decays in proportion to elapsed time. At 16 ms per frame it keeps 98.4% of
            // its value each frame, so 1000 px/s becomes 984.
            _scrollingSpeed -= (_scrollingSpeed * (float)gameTime.ElapsedGameTime.Milliseconds / 1000);

            int noRowsToDisplay = (int)(_Height / _cellHeight);
            // For example, 10 items with 4 visible rows give 10*75 - 4*75 = 450 pixels of scroll.
            // With fewer items than rows the maximum is negative, and the check below then clamps
            // the offset to 0.
            float _maxScroll = m_arrDataItems.Count * _cellHeight - (noRowsToDisplay * _cellHeight);
            if (_scrolledoffset > _maxScroll)
            {
                _scrolledoffset = _maxScroll;
                _scrollingSpeed = 0;
            }
            if (_scrolledoffset < 0)
            {
                _scrolledoffset = 0;
                _scrollingSpeed = 0;
            }

           
            // This is stored after the scrolling step so the next HandleInput uses this frame's
            // length.
            m_fdeltaTime = (float)gameTime.ElapsedGameTime.Milliseconds / 1000;
        }

        /// <summary>
        /// This applies the same clamp as Update but leaves the scrolling speed untouched.
        /// </summary>
        public void SetScrollOffset(float scrollOffset)
        {
            int noRowsToDisplay = (int)(_Height / _cellHeight);
            float _maxScroll = m_arrDataItems.Count * _cellHeight - (noRowsToDisplay * _cellHeight);

            if (scrollOffset > _maxScroll)
            {
                scrollOffset = _maxScroll;

            }
            if (scrollOffset < 0)
            {
                scrollOffset = 0;
            }

            _scrolledoffset = scrollOffset;
        }
        public override void Draw(GameTime gameTime)
        {
           

            SpriteBatch batch = ScreenManager.SpriteBatch;
            batch.Begin();
          
                Vector2 startVector = _position;

                Vector2 tmpVec = startVector;

                int YPadding = 0;

                // All rows are shifted up by the scroll offset. With offset 100, row 0 starts at
                // 100 and row 1 at 175.
                tmpVec.Y -= _scrolledoffset;

                int noDrawnrows = 0;
            
                int noRowsToDisplay = (int)(_Height / _cellHeight);

                for (int i = 0; i < m_arrDataItems.Count; i++)
                {
                    // Any row whose top is above the list area is skipped entirely, including a
                    // partly visible one, but Y still advances for it.
                    if (tmpVec.Y < startVector.Y)
                    {
                        // rows scrolled above the top edge are not drawn
                    }
                    else
                    {
                        // The vertical padding is added for every drawn row, so it accumulates
                        // down the list.
                        tmpVec.Y += _Ypadding;

                        float _level = 40.0f;

                        // Rows with index up to 40 use the normal cell texture, and later rows use
                        // the selection texture.
                        if (i <= _level)
                        {
                            if (m_texCellImage != null)
                            {
                                m_arrDataItems.ElementAt(i).OnDraw(_refGameScreen.ScreenManager.SpriteBatch,
                                                              m_texCellImage,
                                    _refGameScreen.ScreenManager.Font,
                                    tmpVec,
                                _offsetCellSubItem1, _offsetCellSubItem2, _offsetCellSubItem3 );


                                
                            }
                        }
                        else
                        {
                            if (m_texCellImageSel != null)
                            {
                                m_arrDataItems.ElementAt(i).OnDraw(_refGameScreen.ScreenManager.SpriteBatch,
                                                              m_texCellImageSel,
                                    _refGameScreen.ScreenManager.Font,
                                    tmpVec,
                                    _offsetCellSubItem1, _offsetCellSubItem2, _offsetCellSubItem3);


                      
                            }


                        }
                        noDrawnrows++;

                        // Drawing stops once the visible row count has been drawn, so later rows
                        // cost nothing.
                        if (noDrawnrows >= noRowsToDisplay)
                        {
                            break;
                        }
                    }
                    tmpVec.Y += (YPadding + _cellHeight);
                }


            batch.Draw(m_texBoundryImage,
                              new Vector2(_position.X +8 - _Xpadding, _position.Y),
                                            new Color(1.0f, 1.0f, 1.0f, 1.0f));

            // With the defaults, the footer's top is at 200 + 3 + 320 + 51 = 574.
            batch.Draw(m_texBoundryImage2,
                              new Vector2(_position.X +8 - _Xpadding, _position.Y + 3 + _Height + 51),
                                            new Color(1.0f, 1.0f, 1.0f, 1.0f));

            
           

            batch.End();

        }

        public override void HandleInput(InputState input)
        {

            foreach (GestureSample gesture in input.Gestures)
            {
                switch (gesture.GestureType)
                {
                    case GestureType.Tap:
                        // A tap only selects when the list is nearly still, and any tap stops the
                        // scrolling.
                        if (Math.Abs(_scrollingSpeed) < 0.8f)
                        {
                            // The bounds are strict, so a tap exactly on an edge of the list area
                            // is ignored.
                            if (gesture.Position.X > _position.X && gesture.Position.Y > _position.Y && gesture.Position.X < _position.X + _Width && gesture.Position.Y < (_position.Y + _Height))
                            {
                                
                                selected = true;

                                 // Example at offset 0: a tap at y 315 gives 115 / 75 = 1, the row
                                 // of item 1.
                                 m_iSelectedIndex = (int)((gesture.Position.Y - _position.Y + _scrolledoffset) / _cellHeight);

                                int maxListSize = 40;
                                // Indices above 40, or past the last item, start no countdown.
                                if (m_iSelectedIndex <= maxListSize && m_iSelectedIndex < m_arrDataItems.Count)
                                    m_fTimeForSelectionExecution = 0.05f;

                               
                            }
                        }
                        _scrollingSpeed = 0;
                        break;
                    case GestureType.FreeDrag:

                        // On the first sample of a drag, the start is taken from the current
                        // position, so the first delta is zero.
                        if (m_TouchStartPos.Y < 0)
                        {
                            m_TouchStartPos = gesture.Position;
                        }
                        // Moving the finger down lowers the offset, so the content follows the
                        // finger.
                        float scrolledOffset = _scrolledoffset - (gesture.Position.Y - m_TouchStartPos.Y);
                        // For example, a 10-pixel upward move over a 0.016 s frame gives -(-10 /
                        // 0.016) = 625 px/s.
                        m_curscrollingSpeed =-((gesture.Position.Y - m_TouchStartPos.Y)/ m_fdeltaTime);

                        
                        SetScrollOffset(scrolledOffset);
                        // Each sample measures its movement from the previous sample rather than
                        // from where the drag began.
                        m_TouchStartPos = gesture.Position;
                        break;

                    case GestureType.DragComplete:

                       
                        m_TouchStartPos = new Vector2(0, -10);
                        // The last drag speed becomes the inertial speed that Update integrates
                        // and decays.
                        _scrollingSpeed = m_curscrollingSpeed;
                        m_curscrollingSpeed = 0;
                        break;

                    // Double taps are enabled but ignored here.
                    case GestureType.DoubleTap:

                        break;
                }
            }
        }
    }
}
