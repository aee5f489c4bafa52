/*
 * A yes/no hearing-impaired mode for the player at the options screen's host controller index. The
 * player is looked up again on each OnEnter and OnDisplay, and its enableDeafMode flag is copied
 * into a working value that left or right flips. HandleConfirm writes the value to that player,
 * and HandleCancel restores the value captured at OnEnter. Highlighting the row shows a
 * description through the parent, which must be a GameTweaksOptionsObj. The title is narrowed for
 * some languages.
 */
using JalmeVik;
using System.Collections.Generic;
using InputSystem2;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
	class HearingImpairedModeSuboption : ChoiceSuboptionObj
	{
		private bool m_enableDeafMode;
		private bool m_storedDeafModeState;
		/// <summary>
		/// Player found by host controller index; both OnEnter and OnDisplay refresh it, so it
		/// follows whoever currently hosts the screen.
		/// </summary>
		private PlayerObj m_player;

		public HearingImpairedModeSuboption(OptionsObj parent) : base(parent, "LOC_ID_OPTIONS_DEAF_MODE") { }

		public override IEnumerable<object> LoadContent()
		{
			foreach (object eggs in base.LoadContent())
			{
				yield return eggs;
			}
			// The scale is reset to 1 before the switch so a narrower scale from an earlier
			// language is cleared; German and any language not listed keep 1.
			this.m_titleTextObj.ScaleX = 1;
			switch (LocaleBuilder.languageType)
			{
				case LanguageType.Russian:
					this.m_titleTextObj.ScaleX = .85f;
					break;
				case LanguageType.French:
				case LanguageType.Spanish_Spain:
					this.m_titleTextObj.ScaleX = .9f;
					break;
				case LanguageType.German:
					break;
			}
			yield break;
		}
		public override void RefreshTextObjs()
		{
			base.RefreshTextObjs();

			// Same per-language scaling as LoadContent, reapplied after the base refresh when text
			// is rebuilt.
			this.m_titleTextObj.ScaleX = 1;
			switch (LocaleBuilder.languageType)
			{
				case LanguageType.Russian:
					this.m_titleTextObj.ScaleX = .85f;
					break;
				case LanguageType.French:
				case LanguageType.Spanish_Spain:
					this.m_titleTextObj.ScaleX = .9f;
					break;
				case LanguageType.German:
					break;
			}
		}


		/// <summary>
		/// Sets the parent's description text while the row is only highlighted; the cast assumes a
		/// GameTweaksOptionsObj parent.
		/// </summary>
		public override void SetHighlightedButNotSelected()
		{
			(this.m_parentOptionObj as GameTweaksOptionsObj).SetDescriptionText("LOC_ID_OPTIONS_DEAF_MODE_DESCRIPTION");
			base.SetHighlightedButNotSelected();
		}

		public override void HandleInput(BrawlerMap inputMap)
		{
			if (inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE))
			{
				this.ToggleOption();
			}
			else if (inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE) || this.CheckMouseIncrement(inputMap))
			{
				this.ToggleOption();
			}
			base.HandleInput(inputMap);
		}

		public override void OnEnter()
		{
			// The player must be looked up before reading its flag; the value shown comes from the
			// player, not from the config file.
			this.m_player = this.m_parentOptionObj.optionsScreen.Game.PlayerManager.GetPlayerAtControllerIndex(this.m_parentOptionObj.optionsScreen.hostControllerIndex);
			this.m_enableDeafMode = this.m_player.enableDeafMode;
			this.m_storedDeafModeState = this.m_enableDeafMode;
			this.UpdateText();
			base.OnEnter();
		}

		public override void OnDisplay()
		{
			this.m_player = this.m_parentOptionObj.optionsScreen.Game.PlayerManager.GetPlayerAtControllerIndex(this.m_parentOptionObj.optionsScreen.hostControllerIndex);
			this.m_enableDeafMode = this.m_player.enableDeafMode;
			this.UpdateText();
			base.OnDisplay();
		}

		private void ToggleOption()
		{
			this.m_enableDeafMode = !this.m_enableDeafMode;
			this.UpdateText();
		}

		private void UpdateText()
		{
			string loc = "LOC_ID_GENERAL_YES";
			if (this.m_enableDeafMode == false)
				loc = "LOC_ID_GENERAL_NO";

			this.m_optionTextObj.Text = LocaleBuilder.getString(loc, this.m_optionTextObj);
		}

		public override void HandleConfirm()
		{
			// Only the player object is changed; nothing here saves it.
			this.m_player.enableDeafMode = this.m_enableDeafMode;
			this.m_parentOptionObj.DeselectAllSuboptions(true);
			base.HandleConfirm();
		}

		public override void HandleCancel()
		{
			// Restores the flag captured at OnEnter, not the one read by a later OnDisplay.
			this.m_enableDeafMode = this.m_storedDeafModeState;
			this.UpdateText();
			base.HandleCancel();
		}
	}
}
