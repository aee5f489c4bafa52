/*
 * Shows a modal two-button dialog, with a message, a confirm choice and a cancel choice, over a
 * dimmed screen, and can mirror its choices to other players over the network. The expected order
 * is as follows. LoadContent is enumerated to the end to build the child sprites and texts. Set
 * the text and handlers with SetDialogText, SetConfirm and SetCancel. Call Display to select
 * cancel, mark this dialog as n_active and play the open sound. After that, HandleInput runs each
 * frame. Keys, gamepad and mouse hover all flip between the two choices through OptionsDialogLR,
 * and OptionsDialogOK closes the dialog and calls the chosen handler.
 */
using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using CDGCore;
using Microsoft.Xna.Framework.Input;
using FMOD.Studio;
using FMOD;

namespace Brawler2D
{
    public class OptionsDialogObj : ContainerObj
    {
        public delegate void ResponseHandler();

        /// <summary>
        /// When set, toggles and confirmations are forwarded to Net.Master, and input from
        /// non-local maps is ignored unless a host controller is set.
        /// </summary>
        public bool n_replicable;

        private BrawlerTextObj m_dialogText;
        private BrawlerTextObj m_confirmText;
        private BrawlerTextObj m_cancelText;
        
        private bool m_cancelSelected;

        private ResponseHandler m_confirmHandler;
        private ResponseHandler m_cancelHandler;

        private BrawlerSpriteObj m_dialogBG;
        private ClickableSpriteObj m_cancelHandlerBG;
        private ClickableSpriteObj m_confirmHandlerBG;

        public bool disableCancelInput;

        GameController m_game;

        /// <summary>
        /// Tells OnExit whether it is running from OptionsDialogOK or needs to finish the dialog
        /// itself.
        /// </summary>
        private bool cleanExit;
        /// <summary>
        /// Set by Display to the dialog most recently shown.
        /// </summary>
        public static OptionsDialogObj n_active;

        public OptionsDialogObj(GameController game) : base("")
        {
            m_game = game;
            this.forceDraw = true;
        }

        /// <summary>
        /// Each yield lets the caller spread the loading over several steps. Every field used by
        /// the other methods is created here, so the whole sequence must be enumerated before the
        /// dialog is used.
        /// </summary>
        public IEnumerable<object> LoadContent()
        {
            m_dialogBG = new BrawlerSpriteObj("DialogBG_Sprite");
            AddChild(m_dialogBG);
            yield return null;


            m_dialogText = new BrawlerTextObj("LoveYa35");
            m_dialogText.TextAlign = TextAlign.Center;
            m_dialogText.WidthAnchorAlign = WidthAlign.Center;
            m_dialogText.HeightAnchorAlign = HeightAlign.Center;
            ((GameObj)m_dialogText).TextureColor = new Color(51, 51, 51);

            m_dialogText.FontSize = 16f;
            // The message is nudged 5 units up from the container's centre.
            m_dialogText.Y -= 5;

            ((DisplayObj)m_dialogText).overrideParentTextureColour = true;
            AddChild(m_dialogText);
            yield return null;


            m_cancelHandlerBG = new ClickableSpriteObj(m_game, "DialogUnselectedBox_Sprite");
            m_cancelHandlerBG.Y = 38;
            m_cancelHandlerBG.X = -50;
            m_cancelHandlerBG.clickBoundsMod = new CDGRect(0, 0, -10, 0);
            AddChild(m_cancelHandlerBG);
            yield return null;

            m_confirmHandlerBG = new ClickableSpriteObj(m_game, "DialogUnselectedBox_Sprite");
            m_confirmHandlerBG.Y = m_cancelHandlerBG.Y;
            // The confirm box sits 108 units right of the cancel box, at X 58, on the same row.
            m_confirmHandlerBG.X = m_cancelHandlerBG.X + 108;
            m_confirmHandlerBG.clickBoundsMod = new CDGRect(10, 0, 0, 0);
            AddChild(m_confirmHandlerBG);
            yield return null;


            m_confirmText = new BrawlerTextObj("LoveYa15");
            m_confirmText.TextAlign = TextAlign.Center;
            m_confirmText.WidthAnchorAlign = WidthAlign.Center;
            m_confirmText.HeightAnchorAlign = HeightAlign.Center;
            m_confirmText.FontSize = 11f;
            m_confirmText.Position = m_confirmHandlerBG.Position;
            ((GameObj)m_confirmText).TextureColor = new Color(255, 240, 204);
            ((DisplayObj)m_confirmText).overrideParentTextureColour = true;

            AddChild(m_confirmText);
            yield return null;

            m_cancelText = new BrawlerTextObj("LoveYa15");
            m_cancelText.TextAlign = TextAlign.Center;
            m_cancelText.WidthAnchorAlign = WidthAlign.Center;
            m_cancelText.HeightAnchorAlign = HeightAlign.Center;
            m_cancelText.Position = m_cancelHandlerBG.Position;
            ((GameObj)m_cancelText).TextureColor = ((GameObj)m_confirmText).TextureColor;
            // The cancel label copies the confirm label's Y, size and colour, so a change to the
            // confirm label carries over to both.
            m_cancelText.Y = m_confirmText.Y;
            m_cancelText.FontSize = m_confirmText.FontSize;

            ((DisplayObj)m_cancelText).overrideParentTextureColour = true;

            AddChild(m_cancelText);
            yield return null;

            // Runs last because it needs both box sprites, and it shows confirm as selected, since
            // m_cancelSelected is still false.
            this.UpdateSelectionBoxSprites();
            yield return null;
        }

        /// <summary>
        /// The result is simply m_cancelSelected = highlightCancel, with the box sprites refreshed
        /// to match.
        /// </summary>
        public void SetCancelHighlight(bool highlightCancel)
        {
            m_cancelSelected = false;
            if (highlightCancel)
            {
                m_cancelSelected = true;
            }

            this.UpdateSelectionBoxSprites();
        }

        public void SetDialogText(string locString)
        {
            m_dialogText.Text = LocaleBuilder.getString(locString,m_dialogText);
        }

        /// <summary>
        /// If formatting throws, for example because the localized string names a placeholder
        /// beyond {0}, the unformatted localized string is shown instead.
        /// </summary>
        public void SetDialogTextWithParam(string locString, string param)
        {
            try
            {
                m_dialogText.Text = string.Format(LocaleBuilder.getString(locString, m_dialogText), param);
            }
            catch
            {
                m_dialogText.Text = LocaleBuilder.getString(locString, m_dialogText);
            }
        }

        public void SetDialogTextFontSize(int size)
        {
            m_dialogText.FontSize = size;
        }

        public void SetConfirm(string locString, ResponseHandler confirmHandler)
        {
            m_confirmText.Text = LocaleBuilder.getString(locString, m_confirmText);
            m_confirmHandler = confirmHandler;
        }

        public void SetCancel(string locString, ResponseHandler cancelHandler)
        {
            m_cancelText.Text = LocaleBuilder.getString(locString, m_cancelText);
            m_cancelHandler = cancelHandler;
        }

        public void Display()
        {
            n_active = this;
            Reset();

            OnEnter();
        }

        /// <summary>
        /// The mouse is moved to the scaled point only while the game window is active. It also
        /// needs a host controller index, a non-replicated dialog, or offline play.
        /// </summary>
        public void OnEnter()
        {
            cleanExit = false;
            float sx = m_game.ScreenManager.virtualScreen.physicalScaleX;
            float sy = m_game.ScreenManager.virtualScreen.physicalScaleY;

            if (m_game.IsActive)
            {
                if (((BrawlerScreen)Net.sm.CurrentScreen).hostControllerIndex >= 0 || !n_replicable || !BlitNet.Online) {
                    m_game.InputMap.SetMousePos(new Vector2(480 * sx, 320 * sy));
                }
            }
            
            GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_fe_gen_popup_open");
        }

        /// <summary>
        /// Without a clean exit, the dialog forces the cancel choice and runs OptionsDialogOK. That
        /// call sets cleanExit and calls OnExit again, which then plays the close sound before the
        /// cancel handler runs.
        /// </summary>
        public void OnExit() {
            if (!cleanExit) {
                if (!m_cancelSelected) {
                    this.OptionsDialogLR();
                }
                OptionsDialogOK();
            }
            else {
                GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_fe_gen_popup_close");
            }
        }

        public void UpdateSelectionBoxSprites()
        {
            if (m_cancelSelected)
            {
                m_cancelHandlerBG.ChangeSprite("DialogSelectedBox_Sprite");
                m_confirmHandlerBG.ChangeSprite("DialogUnselectedBox_Sprite");
            }
            else
            {
                m_confirmHandlerBG.ChangeSprite("DialogSelectedBox_Sprite");
                m_cancelHandlerBG.ChangeSprite("DialogUnselectedBox_Sprite");
            }
        }

        public void OptionsDialogLR() {
            if (n_replicable) {
                Net.Master.OptionsDialogLR();
            }
            m_cancelSelected = !m_cancelSelected;
            UpdateSelectionBoxSprites();
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Options/sfx_fe_pause_switch");
        }

        /// <summary>
        /// Both handlers are called with no null check, so SetConfirm and SetCancel must have been
        /// called first. OnExit runs before the handler, so the close sound plays even if the
        /// handler opens another dialog.
        /// </summary>
        public void OptionsDialogOK() {
            cleanExit = true;
            if (n_replicable) {
                Net.Master.OptionsDialogOK();
            }
            if (m_cancelSelected) {
                OnExit();
                m_cancelHandler();
            } else {
                OnExit();
                m_confirmHandler();
            }
        }

        /// <summary>
        /// Because there are only two choices, any left or right press simply toggles the
        /// selection.
        /// </summary>
        public void HandleInput(BrawlerMap inputMap, bool overrideInputAccept = false) {
            if (!overrideInputAccept) {
                if (((BrawlerScreen)Net.sm.CurrentScreen).hostControllerIndex < 0 && n_replicable && !Net.pm.IsBrawlerMapLocal(inputMap)) {
                    return;
                }
            }
            if (inputMap == null) {
                inputMap = GameController.g_game.InputMap;
            }
            if (inputMap.useKeyboard) {
                HandleMouseInput();
            }

            if (inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE) ||
                inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE))
            {
                OptionsDialogLR();
            }
            
            // A mouse click confirms only if the highlighted box is the one already selected.
            // HandleMouseInput has just moved the selection under the cursor, so a click usually
            // picks the hovered box.
            if (inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE) || (inputMap.useKeyboard && m_game.InputManager.MouseLeftJustPressed() && (m_cancelSelected && m_cancelHandlerBG.highlighted || !m_cancelSelected && m_confirmHandlerBG.highlighted))) {
                OptionsDialogOK();
            }
            else if (inputMap.JustPressed(PlayerAction.Menu_Cancel, BrawlerMap.Locking.LOCK_IGNORE) && !this.disableCancelInput) {
                if (!m_cancelSelected) {
                    this.OptionsDialogLR();
                }
                this.OptionsDialogOK();
            }
        }

        /// <summary>
        /// The click checks run first so that the highlighted flags are current. Hovering over the
        /// box that is not selected toggles the selection toward it.
        /// </summary>
        private void HandleMouseInput()
        {
            (m_game.ScreenManager.CurrentScreen as BrawlerScreen).displayCursor = true;
            m_confirmHandlerBG.HandleInputClickCheck();
            m_cancelHandlerBG.HandleInputClickCheck();
            if (m_cancelSelected)
            {
                if (m_confirmHandlerBG.highlighted)
                {
                    this.OptionsDialogLR();
                    this.UpdateSelectionBoxSprites();
                }
            }
            else if (m_cancelHandlerBG.highlighted)
            {
                this.OptionsDialogLR();
                this.UpdateSelectionBoxSprites();
            }
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // The 960x540 rectangle is filled with black at half opacity before the children are
            // drawn. The cursor is drawn last so it stays on top.
            camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.Black*0.5f);
            base.Draw(camera, elapsedSeconds);
            (m_game.ScreenManager.CurrentScreen as BrawlerScreen).DrawCursor(elapsedSeconds);
        }

        /// <summary>
        /// Cancel is the default selection whenever the dialog is shown.
        /// </summary>
        public void Reset()
        {
            this.m_cancelSelected = true;
            this.UpdateSelectionBoxSprites();
        }

        public override void Dispose()
        {
            // The IsDisposed check makes a second Dispose call do nothing. Children are disposed
            // and the handler references are dropped.
            if(!this.IsDisposed)
            {
                this.m_game = null;

                this.m_dialogText.Dispose();
                this.m_dialogText = null;

                this.m_confirmText.Dispose();
                this.m_confirmText = null;
                
                this.m_cancelText.Dispose();
                this.m_cancelText = null;

                this.m_confirmHandler = null;
                this.m_cancelHandler = null;

                this.m_dialogBG.Dispose();
                this.m_dialogBG = null;
                this.m_cancelHandlerBG.Dispose();
                this.m_cancelHandlerBG = null;
                this.m_confirmHandlerBG.Dispose();
                this.m_confirmHandlerBG = null;

                base.Dispose();
            }
        }
    }

}
