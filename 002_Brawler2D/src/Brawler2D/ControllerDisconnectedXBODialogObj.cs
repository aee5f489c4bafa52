/*
 * Builds a popup that dims the screen, shows a background sprite with centered localized text,
 * plays open and close sounds, and runs a stored callback when Menu_Confirm is just pressed.
 * LoadContent must be enumerated to the end before any text setter, Display or Dispose is called,
 * because those use the children it creates. Set the text before calling Display, since Display
 * sizes the background from the text's line count.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Brawler2D
{
	internal class ControllerDisconnectedXBODialogObj : ContainerObj
	{
		public delegate void ResponseHandler();
		private BrawlerTextObj m_dialogText;
		public int controller;
		private ControllerDisconnectedXBODialogObj.ResponseHandler m_confirmHandler;
		private ControllerDisconnectedXBODialogObj.ResponseHandler m_cancelHandler;
		private BrawlerSpriteObj m_dialogBG;
		public ControllerDisconnectedXBODialogObj() : base("")
		{
			forceDraw = true;
		}
		/// <summary>
		/// Iterator: nothing is built until the caller enumerates it, and each yield lets loading
		/// pause between steps, so the text object stays null until the second step runs.
		/// </summary>
		public IEnumerable<object> LoadContent()
		{
			m_dialogBG = new BrawlerSpriteObj("DialogBG_Sprite");
			AddChild(m_dialogBG);
			yield return null;
			m_dialogText = new BrawlerTextObj("LoveYa35");
			m_dialogText.TextAlign = TextAlign.Center;
			m_dialogText.WidthAnchorAlign = WidthAlign.Center;
			m_dialogText.HeightAnchorAlign = HeightAlign.Bottom;
			m_dialogText.TextureColor = new Color(51, 51, 51);
			m_dialogText.FontSize = 12f;
			m_dialogText.Y -= 5f;
			m_dialogText.overrideParentTextureColour = true;
			AddChild(m_dialogText);
			yield return null;
		}
		public void SetConfirm(ControllerDisconnectedXBODialogObj.ResponseHandler confirmHandler)
		{
			m_confirmHandler = confirmHandler;
		}
		public void SetCancel(ControllerDisconnectedXBODialogObj.ResponseHandler cancel)
		{
			m_cancelHandler = cancel;
		}
		public void SetDialogText(string locString)
		{
			m_dialogText.Text = LocaleBuilder.getString(locString, m_dialogText);
		}
		public void SetDialogTextWithParam(string locString, string param)
		{
			m_dialogText.Text = string.Format(LocaleBuilder.getString(locString, m_dialogText), param);
		}
		public void Display()
		{
			Reset(); OnEnter();
			// Counts newline-separated lines. For example, "a\nb\nc" splits into 3, so the
			// background grows to 1.5; one or two lines keep scale 1.
			if (m_dialogText.Text.Split(new char[]{'\n'}).Count() > 2)
			{
				m_dialogBG.ScaleX = 1.5f;
				m_dialogBG.ScaleY = 1.5f;
				return;
			}
			m_dialogBG.ScaleX = 1f;
			m_dialogBG.ScaleY = 1f;
		}
		public void OnEnter()
		{
			GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_fe_gen_popup_open", null, false, false);
		}
		public void OnExit()
		{
			GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_fe_gen_popup_close", null, false, false);
		}
		public void HandleInput(BrawlerMap inputMap)
		{
			// The close sound plays before the confirm callback runs. SetConfirm must have been
			// called first, because the handler is invoked without a null check.
			if (inputMap.JustPressed(PlayerAction.Menu_Confirm, BrawlerMap.Locking.LOCK_IGNORE))
			{
				OnExit();
				m_confirmHandler();
			}
		}
		public override void Draw(Camera2D camera, float elapsedSeconds)
		{
			// The half-transparent black 960x540 rectangle is drawn first so the children drawn by
			// the base call sit over a dimmed screen.
			camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.Black * 0.5f);
			base.Draw(camera, elapsedSeconds);
		}
		public void Reset()
		{
		}
		public override void Dispose()
		{
			if (!base.IsDisposed)
			{
				m_dialogText.Dispose();
				m_dialogText = null;
				m_confirmHandler = null;
				m_dialogBG.Dispose();
				m_dialogBG = null;
				base.Dispose();
			}
		}
	}
}
