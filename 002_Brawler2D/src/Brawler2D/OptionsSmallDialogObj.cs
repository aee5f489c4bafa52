using System.Collections.Generic;
using JalmeVik;

namespace Brawler2D
{
    internal class OptionsSmallDialogObj : ContainerObj
    {
        public delegate void ResponseHandler();

        private BrawlerTextObj m_dialogText;
        private BrawlerTextObj m_confirmText;
        private BrawlerTextObj m_cancelText;
        private bool m_cancelSelected;
        private ResponseHandler m_confirmHandler;
        private ResponseHandler m_cancelHandler;
        private BrawlerSpriteObj m_dialogBG;
        private ClickableSpriteObj m_cancelHandlerBG;
        private ClickableSpriteObj m_confirmHandlerBG;
        private GameController m_game;

        public BrawlerTextObj dialogText
        {
            get => m_dialogText; 
        }

        public OptionsSmallDialogObj(GameController game) : base("")
        {
            m_game = game;
        }

        public IEnumerable<object> LoadContent()
        {
            m_dialogBG = new BrawlerSpriteObj("SmallDialogBG_Sprite");
            AddChild(m_dialogBG);
            yield return null;

            m_dialogText = new BrawlerTextObj("Banger35");
            m_dialogText.TextAlign = TextAlign.Center;
            m_dialogText.WidthAnchorAlign = WidthAlign.Center;
            m_dialogText.HeightAnchorAlign = HeightAlign.Center;
            m_dialogText.TextureColor = new Microsoft.Xna.Framework.Color(51, 51, 51);
            m_dialogText.WordWrap = 190;
            m_dialogText.FontSize = 8;
            m_dialogText.Y -= 5;
            m_dialogText.overrideParentTextureColour = true;
            AddChild(m_dialogText);
            yield return null;

            //CANCEL
            m_cancelHandlerBG = new ClickableSpriteObj(m_game, "SmallDialogUnselectedBox_Sprite");
            m_cancelHandlerBG.Y = 60;
            m_cancelHandlerBG.X = -45;
            AddChild(m_cancelHandlerBG);
            yield return null;

            //CONFIRM
            m_confirmHandlerBG = new ClickableSpriteObj(m_game, "SmallDialogUnselectedBox_Sprite");
            m_confirmHandlerBG.Y = m_cancelHandlerBG.Y;
            m_confirmHandlerBG.X = m_cancelHandlerBG.X + 90;
            AddChild(m_confirmHandlerBG);
            yield return null;

            m_confirmText = new BrawlerTextObj("LoveYa15");
            m_confirmText.TextAlign = TextAlign.Center;
            m_confirmText.WidthAnchorAlign = WidthAlign.Center;
            m_confirmText.HeightAnchorAlign = HeightAlign.Center;
            m_confirmText.FontSize = 11;
            m_confirmText.Position = m_confirmHandlerBG.Position;
            m_confirmText.Y += 2;
            m_confirmText.TextureColor = new Microsoft.Xna.Framework.Color(255, 240, 204);
            m_confirmText.overrideParentTextureColour = true;
            AddChild(m_confirmText);
            yield return null;

            m_cancelText = new BrawlerTextObj("LoveYa15");
            m_cancelText.TextAlign = TextAlign.Center;
            m_cancelText.WidthAnchorAlign = WidthAlign.Center;
            m_cancelText.HeightAnchorAlign = HeightAlign.Center;
            m_cancelText.Position = m_cancelHandlerBG.Position;
            m_cancelText.TextureColor = m_confirmText.TextureColor;
            m_cancelText.Y = m_confirmText.Y;
            m_cancelText.FontSize = m_confirmText.FontSize;
            m_cancelText.overrideParentTextureColour = true;

            AddChild(m_cancelText);
            yield return null;

            UpdateSelectionBoxSprites();
        }

        public void SetDialogText(string locString)
        {
            m_dialogText.Text = LocaleBuilder.getString(locString, m_dialogText);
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

        public void OnEnter()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_fe_gen_popup_open");
        }

        public void OnExit()
        {
        }

        /// <summary>
        /// Handle rendering changes to the selection boxes when the player interacts with the options.
        /// </summary>
        public void UpdateSelectionBoxSprites()
        {
            if (m_cancelSelected == true)
            {
                m_cancelHandlerBG.ChangeSprite("SmallDialogSelectedBox_Sprite");
                m_confirmHandlerBG.ChangeSprite("SmallDialogUnselectedBox_Sprite");
            }
            else
            {
                m_confirmHandlerBG.ChangeSprite("SmallDialogSelectedBox_Sprite");
                m_cancelHandlerBG.ChangeSprite("SmallDialogUnselectedBox_Sprite");
            }
        }

        public void HandleInput(BrawlerMap inputMap)
        {
            if (inputMap.useKeyboard == true)
                HandleMouseInput();

            if (inputMap.JustPressed(PlayerAction.Menu_Left) == true || inputMap.JustPressed(PlayerAction.Menu_AltLeft) == true ||
                inputMap.JustPressed(PlayerAction.Menu_Right) == true || inputMap.JustPressed(PlayerAction.Menu_AltRight) == true)
            {
                m_cancelSelected = !m_cancelSelected;
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Options/sfx_fe_pause_switch");
                UpdateSelectionBoxSprites();
            }

            if (inputMap.JustPressed(PlayerAction.Menu_Confirm) == true || 
                inputMap.useKeyboard == true && m_game.InputManager.MouseLeftJustPressed() == true &&
                (m_confirmHandlerBG.highlighted == true || m_cancelHandlerBG.highlighted == true))
            {
                if (m_cancelSelected == true)
                {
                    GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_fe_gen_popup_close");
                    m_cancelHandler();
                }
                else
                {
                    GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_fe_gen_popup_open");
                    m_confirmHandler();
                }
            }

            else if (inputMap.JustPressed(PlayerAction.Menu_Cancel) == true)
            {
                GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_fe_gen_popup_close");
                m_cancelHandler();
            }

        }

        private void HandleMouseInput()
        {
            m_confirmHandlerBG.HandleInputClickCheck();
            m_cancelHandlerBG.HandleInputClickCheck();

            if ((m_confirmHandlerBG.highlighted == true && m_cancelSelected == true) || (m_cancelHandlerBG.highlighted == true && m_cancelSelected == false))
            {
                m_cancelSelected = !m_cancelSelected;
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Options/sfx_fe_pause_switch");
                UpdateSelectionBoxSprites();
            }
        }

        public void Reset()
        {
            m_cancelSelected = true;
            UpdateSelectionBoxSprites();
        }
    }
}
