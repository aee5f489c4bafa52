/*
 * Runs one category of the options screen: it shows a title, owns a list of suboptions and drives
 * a menu over them in which at most seven rows are visible at a time. Input comes in through
 * HandleInput. While no suboption is confirmed, it moves a highlight index by keys, mouse hover or
 * scroll wheel, keeps a scroll window aligned with it, and on confirm hands control to the
 * highlighted suboption. From then on that suboption receives every HandleInput and Update call
 * until DeselectAllSuboptions drops it. LoadContent creates the title, the host-only label and the
 * arrows, so it must run before anything that touches them, such as ResetSwipeAnimation,
 * HandleMouseInput or the disabled setter. Input is ignored while a swipe animation or an exit is
 * in progress.
 */
namespace Brawler2D
{
    using JalmeVik;
    using Microsoft.Xna.Framework;
    using System;
    using System.Collections.Generic;
    using Tweener;
    using Ease = Tweener.Ease;

    public abstract class OptionsObj : ContainerObj
    {
        /// <summary>
        /// Number of rows shown at once when the list is longer; the visible window is rows edge
        /// through edge + 6.
        /// </summary>
        protected const int MAX_NUM_SUBOPTIONS = 7;

        protected bool m_isSelected;
        protected OptionsScreen m_parentScreen;
        protected ClickableTextObj m_titleTextObj;
        protected string m_titleLocString;
        protected List<SuboptionObj> m_subOptionList;
        /// <summary>
        /// Index of the highlighted row in m_subOptionList; inside HandleInput it can briefly be -1
        /// or Count before the wrap step corrects it.
        /// </summary>
        private int m_selectedSuboptionIndex;
        /// <summary>
        /// Index of the first visible row when more than seven exist; drawing and mouse hit tests
        /// shift rows up 40 px per step of this value.
        /// </summary>
        private int m_suboptionEdgeIndex;
        /// <summary>
        /// Non-null while a confirmed suboption owns input; HandleInput and Update forward to it
        /// instead of navigating.
        /// </summary>
        protected SuboptionObj m_selectedSuboption;

        private SpriteObj m_arrowHeadUp;
        private SpriteObj m_arrowHeadDown;

        /// <summary>
        /// True while swipe tweens run and cleared by the tween end handler; HandleInput returns at
        /// once meanwhile.
        /// </summary>
        private bool m_isAnimating;
        /// <summary>
        /// Set when DeselectOption starts the exit swipe, blocking input until OnEnter clears it.
        /// </summary>
        private bool m_isExiting;
        protected BrawlerTextObj m_hostOnlyText;
        private bool m_disabled;
        private bool m_mouseHighlighted;
        private bool m_mouseClicked;
        /// <summary>
        /// Subclasses set this to let the mouse wheel move the highlight.
        /// </summary>
        protected bool m_mouseScrollable;
        /// <summary>
        /// Last wheel value read, so only a change between frames counts as a step.
        /// </summary>
        private int m_previousMouseScroll;

        public abstract void Reset();

        /// <summary>
        /// Reads false whenever the category is disabled, whatever the title's own click state.
        /// </summary>
        public bool mouseClicked
        {
            get
            {
                if (m_disabled == true)
                {
                    return false;
                }
                else
                {
                    return m_mouseClicked;
                }
            }
        }

        /// <summary>
        /// Reads false whenever the category is disabled, whatever the title's own hover state.
        /// </summary>
        public bool mouseHighlighted
        {
            get
            {
                if (m_disabled == true)
                {
                    return false;
                }
                else
                {
                    return m_mouseHighlighted;
                }
            }
        }

        /// <summary>
        /// Shows the host-only label while disabled, so the label must already exist from
        /// LoadContent.
        /// </summary>
        public bool disabled
        {
            get
            {
                return m_disabled;
            }
            set
            {
                if (value == true)
                {
                    m_hostOnlyText.Visible = true;
                }
                else
                {
                    m_hostOnlyText.Visible = false;
                }

                m_disabled = value;
            }
        }

        public bool isExiting
        {
            get
            {
                return this.m_isExiting;
            }
        }

        public bool isAnimating
        {
            get
            {
                return this.m_isAnimating;
            }
        }

        public bool hasSuboptions
        {
            get
            {
                return this.m_subOptionList.Count > 0;
            }
        }

        /// <summary>
        /// Before LoadContent the title object is null, so only the key is stored and LoadContent
        /// localizes it later. Afterwards the title is re-localized at once and the host-only label
        /// is moved to 10 px right of the title's new width.
        /// </summary>
        public string locStringTitleText
        {
            get
            {
                return this.m_titleLocString;
            }
            set
            {
                if (this.m_titleTextObj != null)
                {
                    this.m_titleTextObj.Text = LocaleBuilder.getString(value, this.m_titleTextObj);
                    m_hostOnlyText.Position = new Vector2(m_titleTextObj.X + m_titleTextObj.Bounds.Width + 10, m_titleTextObj.Y);
                }
                this.m_titleLocString = value;
            }
        }

        public bool isSelected
        {
            get
            {
                return this.m_isSelected;
            }
            set
            {
                this.m_isSelected = value;
            }
        }

        public OptionsScreen optionsScreen
        {
            get
            {
                return this.m_parentScreen;
            }
        }

        /// <summary>
        /// Returns null when the index is out of range, such as -1 or Count mid-navigation or any
        /// index on an empty list, so callers can test for null.
        /// </summary>
        public SuboptionObj highlightedSuboption
        {
            get
            {
                if (this.m_subOptionList == null || this.m_subOptionList.Count <= this.m_selectedSuboptionIndex || this.m_selectedSuboptionIndex < 0)
                {
                    return null;
                }
                return this.m_subOptionList[this.m_selectedSuboptionIndex];
            }
        }

        /// <summary>
        /// The list is created here so subclass constructors can call AddSuboption before
        /// LoadContent runs.
        /// </summary>
        public OptionsObj(OptionsScreen parentScreen, string titleLocString) : base("")
        {
            this.m_parentScreen = parentScreen;
            this.forceDraw = true;
            this.m_titleLocString = titleLocString;
            this.m_subOptionList = new List<SuboptionObj>();
        }

        /// <summary>
        /// Iterator that yields null after each step so the caller can spread loading over several
        /// frames. Only suboptions already added are loaded, each stepped through its own
        /// LoadContent one yield at a time.
        /// </summary>
        public virtual IEnumerable<Object> LoadContent()
        {
            this.m_titleTextObj = new ClickableTextObj(m_parentScreen.Game, "LoveYa15");
            this.m_titleTextObj.TextAlign = TextAlign.Left;
            this.m_titleTextObj.WidthAnchorAlign = WidthAlign.Right;
            this.m_titleTextObj.HeightAnchorAlign = HeightAlign.Bottom;
            this.m_titleTextObj.Text = LocaleBuilder.getString(m_titleLocString, this.m_titleTextObj);
            this.m_titleTextObj.TextureColor = OptionsScreen.TextColour;
            this.m_titleTextObj.FontSize = 13;
            this.AddChild(this.m_titleTextObj);

            yield return null;

            m_hostOnlyText = new BrawlerTextObj("LoveYa15");
            m_hostOnlyText.TextAlign = TextAlign.Left;
            m_hostOnlyText.WidthAnchorAlign = WidthAlign.Right;
            m_hostOnlyText.HeightAnchorAlign = HeightAlign.Bottom;
            m_hostOnlyText.Text = LocaleBuilder.getString("LOC_ID_CAMP_HOST_ONLY", m_hostOnlyText);
            m_hostOnlyText.TextureColor = OptionsScreen.TextColour;
            m_hostOnlyText.FontSize = 13;
            m_hostOnlyText.Visible = false;
            m_hostOnlyText.Position = new Vector2(m_titleTextObj.X + m_titleTextObj.Bounds.Width + 10, m_titleTextObj.Y);
            this.AddChild(m_hostOnlyText);

            yield return null;

            this.m_arrowHeadUp = new SpriteObj("Arrowhead_Sprite");
            this.m_arrowHeadUp.Scale = new Vector2(0.2f);
            this.m_arrowHeadUp.TextureColor = OptionsScreen.SuboptionTextColour;
            // Same sprite as the down arrow, turned 180 so it points up.
            this.m_arrowHeadUp.Rotation = 180;
            this.m_arrowHeadUp.forceDraw = true;

            yield return null;

            this.m_arrowHeadDown = new SpriteObj("Arrowhead_Sprite");
            // Shares the up arrow's scale so both pulses settle back to 0.2.
            this.m_arrowHeadDown.Scale = this.m_arrowHeadUp.Scale;
            this.m_arrowHeadDown.TextureColor = OptionsScreen.SuboptionTextColour;
            this.m_arrowHeadDown.forceDraw = true;

            yield return null;

            foreach (SuboptionObj suboption in this.m_subOptionList)
            {
                foreach (Object obj in suboption.LoadContent())
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Initializes each row and parks it 1000 px right of its resting X of 600, spaced 40 px
        /// from Y 165; for example row 2 ends at (1600, 245). SwipeAnimation later slides rows 1000
        /// px left into place.
        /// </summary>
        public virtual void Initialize()
        {
            float yOffset = 40;
            for (int i = 0; i < this.m_subOptionList.Count; i++)
            {
                SuboptionObj obj = this.m_subOptionList[i];
                obj.Initialize();
                obj.X = 600f;
                obj.Y = 165 + (yOffset * i);
                obj.X += 1000f;
            }
        }

        public void SetIsAnimating(bool value)
        {
            this.m_isAnimating = value;
        }

        protected void AddSuboption(SuboptionObj suboption)
        {
            this.m_subOptionList.Add(suboption);
        }

        /// <summary>
        /// If the removed row was the confirmed one, selection jumps to row 0 and the window to the
        /// top; the list must still hold a row, because index 0 is read.
        /// </summary>
        protected void RemoveSuboption(SuboptionObj suboption)
        {
            this.m_subOptionList.Remove(suboption);
            if (this.m_selectedSuboption == suboption)
            {
                this.m_selectedSuboptionIndex = 0;
                this.m_suboptionEdgeIndex = 0;
                this.m_selectedSuboption = this.m_subOptionList[0];
            }
        }

        /// <summary>
        /// Navigation only runs while no suboption is confirmed; once one is, all input goes to it
        /// and this method returns early.
        /// </summary>
        public virtual void HandleInput(BrawlerMap inputMap)
        {
            if (this.isAnimating == true)
            {
                return;
            }

            if (this.isExiting == true)
            {
                return;
            }

            if (this.m_selectedSuboption != null)
            {
                //pass off control
                this.m_selectedSuboption.HandleInput(inputMap);
                return;
            }

            // Captured before mouse handling so that a hover or wheel change also counts as a move
            // and plays the highlight sound.
            int prevSelectedOptionsObjIndex = m_selectedSuboptionIndex;

            if (inputMap.useKeyboard == true)
            {
                HandleMouseInput();
            }

            if (inputMap.JustPressed(PlayerAction.Menu_Up, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltUp, BrawlerMap.Locking.LOCK_IGNORE))
            {
                this.m_selectedSuboptionIndex--;
            }
            else if (inputMap.JustPressed(PlayerAction.Menu_Down, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltDown, BrawlerMap.Locking.LOCK_IGNORE))
            {
                this.m_selectedSuboptionIndex++;
            }


            // Moves the window one row to follow the highlight and pulses that side's arrow from
            // 0.25 back to 0.2 scale over 0.05 s. With ten rows and edge 0, moving from row 6 to
            // row 7 exceeds 0 + 7 - 1, so edge becomes 1 and rows 1 to 7 show.
            if (m_selectedSuboptionIndex < m_suboptionEdgeIndex)
            {
                Tween.StopAllContaining(m_arrowHeadUp, false);
                m_arrowHeadUp.Scale = new Vector2(0.25f);
                Tween.To(m_arrowHeadUp, 0.05f, Tween.EaseNone, "ScaleX", 0.2f, "ScaleY", 0.2f);
                m_suboptionEdgeIndex--;
            }
            else if (m_selectedSuboptionIndex > m_suboptionEdgeIndex + MAX_NUM_SUBOPTIONS - 1)
            {
                Tween.StopAllContaining(m_arrowHeadDown, false);
                m_arrowHeadDown.Scale = new Vector2(0.25f);
                Tween.To(m_arrowHeadDown, 0.05f, Tween.EaseNone, "ScaleX", 0.2f, "ScaleY", 0.2f);
                m_suboptionEdgeIndex++;
            }

            // Wrapping runs after the window step and overrides it, stopping any arrow pulse just
            // started. Up from row 0 with ten rows selects row 9 and sets edge to 9 - 7 + 1 = 3,
            // showing rows 3 to 9; down past the last row returns to row 0 with edge 0.
            if (m_selectedSuboptionIndex < 0)
            {
                Tween.StopAllContaining(m_arrowHeadDown, false);
                Tween.StopAllContaining(m_arrowHeadUp, false);
                m_selectedSuboptionIndex = m_subOptionList.Count - 1;
                m_suboptionEdgeIndex = m_selectedSuboptionIndex - MAX_NUM_SUBOPTIONS + 1;
            }
            else if (m_selectedSuboptionIndex >= m_subOptionList.Count)
            {
                Tween.StopAllContaining(m_arrowHeadDown, false);
                Tween.StopAllContaining(m_arrowHeadUp, false);
                m_selectedSuboptionIndex = 0;
                m_suboptionEdgeIndex = 0;
            }

            // Highlight states are rebuilt only when the index actually changed.
            if (prevSelectedOptionsObjIndex != m_selectedSuboptionIndex)
            {
                HighlightSelectedSuboption(true);
            }

            // Confirm is tested before cancel, so a confirm press or a click on a hovered row wins
            // when both happen in one frame.
            bool mouseCancel = CheckMouseCancel(inputMap);

            if (inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE) ||
                (inputMap.useKeyboard == true && m_parentScreen.Game.InputManager.MouseLeftJustPressed() == true && highlightedSuboption != null && highlightedSuboption.mouseHighlighted == true))
            {
                this.SelectOption();
            }
            else if (inputMap.JustPressed(PlayerAction.Menu_Cancel, BrawlerMap.Locking.LOCK_IGNORE) || mouseCancel == true)
            {
                this.DeselectOption();
            }
        }

        /// <summary>
        /// Called only when the input map uses keyboard and mouse. It updates the title's hover and
        /// click flags, then moves the highlight to the first row under the cursor; HandleInput
        /// applies the window and wrap rules to the result.
        /// </summary>
        public virtual void HandleMouseInput()
        {
            m_titleTextObj.HandleInputClickCheck();
            m_mouseHighlighted = m_titleTextObj.highlighted;
            m_mouseClicked = m_titleTextObj.clicked;

            int numSuboptions = m_subOptionList.Count;
            if (numSuboptions > MAX_NUM_SUBOPTIONS)
            {
                //if too many suboption options to fit on screen, only check visible suboption options
                for (int s = m_suboptionEdgeIndex; s < m_suboptionEdgeIndex + MAX_NUM_SUBOPTIONS; s++)
                {
                    // Rows keep unscrolled positions, so each visible row is moved to where
                    // DrawSuboptions draws it for the hit test and put back on both paths.
                    Vector2 basePosition = m_subOptionList[s].Position;
                    m_subOptionList[s].Position = basePosition + new Vector2(0, -40 * m_suboptionEdgeIndex);//wanted to change position temporarily but this is where it is set
                    m_subOptionList[s].HandleMouseInput();
                    if (m_subOptionList[s].mouseHighlighted == true)
                    {
                        m_selectedSuboptionIndex = s;
                        m_subOptionList[s].Position = basePosition;
                        break;
                    }
                    m_subOptionList[s].Position = basePosition;
                }
            }
            else
            {
                int i = 0;
                foreach (var suboption in m_subOptionList)
                {
                    suboption.HandleMouseInput();

                    if (suboption.mouseHighlighted == true)
                    {
                        m_selectedSuboptionIndex = i;
                        break;
                    }
                    i++;
                }
            }
            // A rising wheel value moves the highlight up one row and a falling one moves it down,
            // one step per frame whatever the size of the change.
            if (m_mouseScrollable == true)
            {
                int scrollValue = m_parentScreen.Game.InputManager.mouseScroll;
                if (m_previousMouseScroll != scrollValue)
                {
                    if (scrollValue > m_previousMouseScroll)
                    {
                        m_selectedSuboptionIndex--;
                    }
                    else
                    {
                        m_selectedSuboptionIndex++;
                    }
                }

                m_previousMouseScroll = scrollValue;
            }
        }

        /// <summary>
        /// Returns true for a left click in the leftmost 300 virtual px. The mouse position is
        /// divided by the physical scale so the threshold holds at any window size.
        /// </summary>
        protected bool CheckMouseCancel(BrawlerMap inputMap)
        {
            if (inputMap.useKeyboard == true)
            {
                GameController controller = this.optionsScreen.Game;
                float scaleX = controller.ScreenManager.virtualScreen.physicalScaleX;
                float scaleY = controller.ScreenManager.virtualScreen.physicalScaleY;
                Vector2 mousePosNoOffset = inputMap.GetMousePos() / new Vector2(scaleX, scaleY);
                //ignore if right on options text. Otherwise deselectoption would be triggered
                if (mousePosNoOffset.X < 300 && controller.InputManager.MouseLeftJustPressed() == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Confirms the highlighted row; if the index points at no row, m_selectedSuboption becomes
        /// null and navigation carries on.
        /// </summary>
        public virtual void SelectOption()
        {
            this.m_selectedSuboption = this.highlightedSuboption;
            if (this.m_selectedSuboption != null)
            {
                this.m_selectedSuboption.isSelected = true;
                this.m_selectedSuboption.SetHighlightedAndSelected();
                this.m_selectedSuboption.OnEnter();
            }
        }

        /// <summary>
        /// With rows, this plays the back sound, blocks input, slides the rows and the screen's
        /// paper out, and asks the screen to deselect after 0.2 s, just past the 0.15 s swipe.
        /// Without rows there is nothing to animate, so the screen deselects at once.
        /// </summary>
        public virtual void DeselectOption()
        {
            if (this.hasSuboptions == true)
            {
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Options/sfx_fe_pause_back");
                this.m_isExiting = true;
                this.SwipeAnimationOut();
                this.optionsScreen.PaperSwipeAnimationOut();
                Tween.RunFunction(0.2f, this.optionsScreen, "DeselectAllOptionsObjs");
            }
            else
            {
                this.optionsScreen.DeselectAllOptionsObjs();
            }
        }

        /// <summary>
        /// Puts rows at X 1600 from Y 160 and both arrows at X 1619, the down arrow 310 px below
        /// the up one. Every swipe-in therefore starts from the same off-screen spot even if a
        /// previous swipe was cut short.
        /// </summary>
        public virtual void ResetSwipeAnimation()
        {
            float yOffset = 40;
            for (int i = 0; i < this.m_subOptionList.Count; i++)
            {
                SuboptionObj obj = this.m_subOptionList[i];
                obj.X = 600f;
                obj.Y = 160 + (yOffset * i);
                obj.X += 1000f;
            }
            this.m_arrowHeadUp.Position = new Vector2(1619, 125);//125 for center
            this.m_arrowHeadDown.Position = new Vector2(this.m_arrowHeadUp.X, this.m_arrowHeadUp.Y + 310);
        }

        public virtual void SwipeAnimation()
        {
            this.ResetSwipeAnimation();
            this.SetIsAnimating(true);
            foreach (SuboptionObj suboption in m_subOptionList)
            {
                Tween.By(suboption, 0.55f, Ease.Expo.EaseOut, "X", -1000);
            }
            Tween.By(m_arrowHeadUp, 0.55f, Ease.Expo.EaseOut, "X", -1000);
            Tween.By(m_arrowHeadDown, 0.55f, Ease.Expo.EaseOut, "X", -1000);

            // The handler is attached to the last tween created, the down arrow's. All tweens here
            // share the 0.55 s length, so input unlocks once the whole group has landed.
            Tween.AddEndHandlerToLastTween(this, "SetIsAnimating", false);//end of animation
        }

        public virtual void SwipeAnimationOut()
        {
            this.SetIsAnimating(true);
            foreach (SuboptionObj suboption in m_subOptionList)
            {
                Tween.By(suboption, 0.15f, Ease.Quad.EaseIn, "X", 1000);
            }
            Tween.By(m_arrowHeadUp, 0.15f, Ease.Quad.EaseIn, "X", 1000);
            Tween.By(m_arrowHeadDown, 0.15f, Ease.Quad.EaseIn, "X", 1000);

            // As on the way in, the handler rides the down arrow's tween; the 0.15 s tweens all
            // end together.
            Tween.AddEndHandlerToLastTween(this, "SetIsAnimating", false);//end of animation
        }

        /// <summary>
        /// Resets every row and calls its OnDisplay, then highlights only the row at the current
        /// index; no row is highlighted if the index is out of range.
        /// </summary>
        protected virtual void HighlightSelectedSuboption(bool playSound)
        {
            if (playSound == true)
            {
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Options/sfx_fe_pause_switch");
            }

            foreach (SuboptionObj suboption in this.m_subOptionList)
            {
                suboption.SetNotHighlightedOrSelected();
                suboption.OnDisplay();
            }

            if (this.highlightedSuboption != null)
            {
                this.highlightedSuboption.SetHighlightedButNotSelected();
            }
        }

        /// <summary>
        /// Only a confirmed suboption is updated; during navigation nothing ticks here.
        /// </summary>
        public virtual void Update(float elapsedSeconds)
        {
            if (this.m_selectedSuboption != null)
            {
                this.m_selectedSuboption.Update(elapsedSeconds);
            }
        }

        /// <summary>
        /// The current wheel value is read first, so a scroll made while the category was closed is
        /// not taken as a step on the first frame.
        /// </summary>
        public virtual void OnEnter()
        {
            m_previousMouseScroll = m_parentScreen.Game.InputManager.mouseScroll;
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Options/sfx_fe_pause_select");
            this.m_isExiting = false;
            this.m_selectedSuboptionIndex = 0;
            this.m_suboptionEdgeIndex = 0;
            this.SetIsAnimating(false);
            this.HighlightSelectedSuboption(false);
        }

        public virtual void OnExit()
        {
        }

        /// <summary>
        /// With more than seven rows, only rows edge through edge + 6 are drawn, shifted up 40 px
        /// per edge step. With ten rows and edge 3, rows 3 to 9 are drawn 120 px higher, the up
        /// arrow shows because edge is above 0, and the down arrow is hidden because 3 + 7 is not
        /// below 10.
        /// </summary>
        public virtual void DrawSuboptions(Camera2D camera, float elapsedSeconds)
        {
            int numSuboptions = m_subOptionList.Count;
            if (numSuboptions > MAX_NUM_SUBOPTIONS)
            {
                //if too many suboption options to fit on screen, only draw visible suboption options
                for (int s = m_suboptionEdgeIndex; s < m_suboptionEdgeIndex + MAX_NUM_SUBOPTIONS; s++)
                {
                    Vector2 basePosition = m_subOptionList[s].Position;
                    m_subOptionList[s].Position = basePosition + new Vector2(0, -40 * m_suboptionEdgeIndex);//wanted to change position temporarily but this is where it is set
                    m_subOptionList[s].Draw(camera, elapsedSeconds);
                    m_subOptionList[s].Position = basePosition;
                }

                if (m_suboptionEdgeIndex > 0)
                {
                    m_arrowHeadUp.Draw(camera, elapsedSeconds);
                }
                if (m_suboptionEdgeIndex + MAX_NUM_SUBOPTIONS < numSuboptions)
                {
                    m_arrowHeadDown.Draw(camera, elapsedSeconds);
                }
            }
            else
            {
                //draw all
                foreach (var suboption in m_subOptionList)
                {
                    suboption.Draw(camera, elapsedSeconds);
                }
            }
        }

        /// <summary>
        /// Clears isSelected on every row, lets the confirmed row run OnExit and drops it so
        /// HandleInput resumes navigation, then rebuilds highlights without sound.
        /// </summary>
        public void DeselectAllSuboptions(bool playSound)
        {
            foreach (SuboptionObj suboption in this.m_subOptionList)
            {
                suboption.isSelected = false;
            }

            if (this.m_selectedSuboption != null)
            {
                this.m_selectedSuboption.OnExit();
                this.m_selectedSuboption = null;
            }

            this.HighlightSelectedSuboption(false);
        }

        /// <summary>
        /// Re-places the host-only label in case the title text changed width, then lets each row
        /// refresh its own text.
        /// </summary>
        public virtual void RefreshTextObjs()
        {
            m_hostOnlyText.Position = new Vector2(m_titleTextObj.X + m_titleTextObj.Bounds.Width + 10, m_titleTextObj.Y);
            foreach(var subOption in m_subOptionList)
            {
                subOption.RefreshTextObjs();
            }
        }

        /// <summary>
        /// The guard makes a second Dispose do nothing; the title text and the parent screen
        /// reference are dropped before the base container disposes.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                this.m_titleTextObj.Dispose();
                this.m_titleTextObj = null;
                this.m_parentScreen = null;
                base.Dispose();
            }
        }
    }
}
