/*
 * Abstract base for one row inside an options entry. Each row shows a right-aligned title, a
 * selection background sprite, and a left-aligned value text. LoadContent builds these three
 * children in order and must run before the highlight, input or mouse methods, which use them
 * directly. Three highlight states set the text colours and animate the background sprite's
 * horizontal scale between 0 and 1. Input handling plays menu sounds and calls overridable confirm
 * and cancel hooks, while subclasses supply the value changes and Reset.
 */
using System;
using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;
using Tweener;
using Tweener.Ease;
using cs;

namespace Brawler2D
{
    public abstract class SuboptionObj : ContainerObj
    {

        protected bool m_isSelected;
        /// <summary>
        /// The owning options entry. It supplies the Game used to build text objects and is told to
        /// deselect all rows on cancel.
        /// </summary>
        protected OptionsObj m_parentOptionObj;

        protected ClickableTextObj m_titleTextObj;
        protected ClickableTextObj m_optionTextObj;

        private BrawlerSpriteObj m_selectionSprite;

        protected string m_locStringTitleText;
        /// <summary>
        /// If the title text already exists, setting this updates it at once. Before LoadContent
        /// only the key is stored, and LoadContent applies it later.
        /// </summary>
        public string locStringTitleText
        {
            get { return m_locStringTitleText; }
            set { if (m_titleTextObj != null)
                m_titleTextObj.Text = LocaleBuilder.getString(value, m_titleTextObj);
                m_locStringTitleText = value; }
        }

        public bool isSelected { get { return m_isSelected; } set { m_isSelected = value; } }

        /// <summary>
        /// Subclasses can clear this and the confirm flag to silence those sounds; back and enter
        /// sounds are not affected.
        /// </summary>
        protected bool m_playSwitchSound = true;
        protected bool m_playConfirmSound = true;

        public SuboptionObj(OptionsObj parent, string locString) : base("")
        {
            m_parentOptionObj = parent;
            forceDraw = true;
            m_locStringTitleText = locString;
        }

        /// <summary>
        /// Yields after each child is added, so a caller can spread loading over several
        /// iterations.
        /// </summary>
        public virtual IEnumerable<Object> LoadContent()
        {
            m_titleTextObj = new ClickableTextObj(m_parentOptionObj.optionsScreen.Game, "LoveYa15");
            m_titleTextObj.TextAlign = TextAlign.Right;
            m_titleTextObj.WidthAnchorAlign = WidthAlign.Right;
            m_titleTextObj.HeightAnchorAlign = HeightAlign.Bottom;
            m_titleTextObj.Text = LocaleBuilder.getString(m_locStringTitleText, m_titleTextObj);
            m_titleTextObj.TextureColor = OptionsScreen.SuboptionTextColour;
            m_titleTextObj.FontSize = 12;
            AddChild(m_titleTextObj);
            yield return null;
            m_selectionSprite = new BrawlerSpriteObj("SuboptionSelectionBG_Sprite");
            m_selectionSprite.X = 20;
            AddChild(m_selectionSprite);
            yield return null;

            m_optionTextObj = new ClickableTextObj(m_parentOptionObj.optionsScreen.Game, "LoveYa15");
            m_optionTextObj.TextAlign = TextAlign.Left;
            m_optionTextObj.WidthAnchorAlign = WidthAlign.Left;
            m_optionTextObj.HeightAnchorAlign = HeightAlign.Bottom;
            m_optionTextObj.TextureColor = OptionsScreen.SuboptionTextColour2;
            // Left empty here; subclasses set the value text.
            m_optionTextObj.Text = "";
            m_optionTextObj.X = 50;
            m_optionTextObj.FontSize = 12;
            AddChild(m_optionTextObj);
            yield return null;
        }

        public virtual void SetHighlightedButNotSelected()
        {
            m_titleTextObj.TextureColor = OptionsScreen.TextSelectedColour;
            m_optionTextObj.TextureColor = OptionsScreen.SuboptionTextColour2;

            // Running tweens on the sprite are stopped first so a quick change of state does not
            // leave two scale tweens competing. The sprite collapses to scale 0 when the row is
            // highlighted but not selected.
            Tweener.Tween.StopAllContaining(m_selectionSprite, false);
            Tweener.Tween.To(m_selectionSprite, 0.05f, Tween.EaseNone, "ScaleX", 0);
        }

        public virtual void SetHighlightedAndSelected()
        {
            m_titleTextObj.TextureColor = OptionsScreen.TextSelectedColour;
            m_optionTextObj.TextureColor = OptionsScreen.TextSelectedColour;

            Tweener.Tween.StopAllContaining(m_selectionSprite, false);
            // Selected is the only state that grows the background to full width.
            Tweener.Tween.To(m_selectionSprite, 0.05f, Tween.EaseNone, "ScaleX", 1);
        }

        public virtual void SetNotHighlightedOrSelected()
        {
            m_titleTextObj.TextureColor = OptionsScreen.SuboptionTextColour;
            m_optionTextObj.TextureColor = OptionsScreen.SuboptionTextColour2;

            Tweener.Tween.StopAllContaining(m_selectionSprite, false);
            Tweener.Tween.To(m_selectionSprite, 0.05f, Tween.EaseNone, "ScaleX", 0);
        }

        public virtual void Initialize() { }

        public virtual void HandleConfirm()
        {
            if (m_playConfirmSound)
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Options/sfx_fe_pause_select", null);
        }

        public virtual void HandleCancel() { }

        public virtual void HandleInput(BrawlerMap inputMap)
        {
            // Confirm is checked before cancel, so if both are just pressed only confirm runs.
            if (inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE))
            {
                HandleConfirm();
            }
            else if (inputMap.JustPressed(PlayerAction.Menu_Cancel, BrawlerMap.Locking.LOCK_IGNORE))
            {
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Options/sfx_fe_pause_back", null);
                HandleCancel();
                // A cancel always deselects every row of the parent after the subclass hook has
                // run.
                m_parentOptionObj.DeselectAllSuboptions(true);
            }
            // Left and right only play a sound here; subclasses that change values override
            // HandleInput.
            if (inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE))
            {
                PlaySwitchSound();
            }
            else if (inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE))
            {
                PlaySwitchSound();
            }

            // A mouse click can confirm even in the same frame as a keyboard confirm, which calls
            // HandleConfirm twice.
            if (CheckMouseConfirm(inputMap))
                HandleConfirm();
        }

        public void HandleMouseInput()
        {
            m_titleTextObj.HandleInputClickCheck();
            m_optionTextObj.HandleInputClickCheck();
            // Both text objects count, so hovering or clicking either the title or the value marks
            // the whole row.
            m_mouseHighlighted = m_titleTextObj.highlighted || m_optionTextObj.highlighted;
            m_mouseClicked = m_titleTextObj.clicked || m_optionTextObj.clicked;

        }

        protected bool CheckMouseConfirm(BrawlerMap inputMap)
        {
            // Only the title text is checked, and only while the input map is in keyboard mode;
            // otherwise this is always false.
            if (inputMap.useKeyboard == true)
            {
                m_titleTextObj.HandleInputClickCheck();
                return m_titleTextObj.clicked;
            }
            return false;
        }

        private void PlaySwitchSound()
        {
            if (m_playSwitchSound)
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Options/sfx_fe_pause_switch", null);
        }

        public virtual void Update(float elapsedSeconds) { }

        public virtual void OnDisplay() { }

        public virtual void OnEnter()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Options/sfx_fe_pause_select", null);
        }

        public virtual void OnExit() { }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);
        }

        public virtual void RefreshTextObjs() { }

        // Overload in inheritors.
        public abstract void Reset();

        bool m_mouseClicked;
        /// <summary>
        /// Both mouse flags change only when HandleMouseInput runs, and keep their last values
        /// between calls.
        /// </summary>
        public bool mouseClicked { get { return m_mouseClicked; } }

        bool m_mouseHighlighted;
        public bool mouseHighlighted { get { return m_mouseHighlighted; } }

        public override void Dispose()
        {
            // Does nothing once IsDisposed is set. Otherwise it releases both text objects and the
            // parent reference before the base disposal.
            if (!IsDisposed)
            {
                m_titleTextObj.Dispose();
                m_titleTextObj = null;

                m_optionTextObj.Dispose();
                m_optionTextObj = null;

                m_parentOptionObj = null;
                base.Dispose();
            }
        }
    }
}
