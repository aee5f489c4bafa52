/*
 * Picks the game language by stepping through the LanguageType values 0 to 6 with wraparound,
 * showing each one's localized name. Confirming sets LocaleBuilder.languageType and refreshes
 * every text in the game. Cancelling returns to the language stored at OnEnter. OnExit saves the
 * config file.
 */
using JalmeVik;
using InputSystem2;

namespace Brawler2D
{
	class LanguageSuboptionObj : ChoiceSuboptionObj
	{
		/// <summary>
		/// Working choice; it becomes the live language only in HandleConfirm.
		/// </summary>
		private LanguageType m_languageType;
		private LanguageType m_storedLanguageType;

		public LanguageSuboptionObj(OptionsObj parent) : base(parent, "LOC_ID_OPTIONS_LANGUAGE_TITLE") { }

		public override void HandleInput(BrawlerMap inputMap)
		{
			if (inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE))
			{
				this.ChangeLanguageDown();
			}
			else if (inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE) || this.CheckMouseIncrement(inputMap))
			{
				this.ChangeLanguageUp();
			}
			base.HandleInput(inputMap);
		}

		public override void OnEnter()
		{
			this.m_languageType = LocaleBuilder.languageType;
			this.m_storedLanguageType = this.m_languageType;
			this.UpdateText();
			base.OnEnter();
		}

		public override void OnDisplay()
		{
			this.m_languageType = LocaleBuilder.languageType;
			this.UpdateText(); 
			base.OnDisplay();
		}

		private void ChangeLanguageUp()
		{
			// Steps by the enum's integer value; from 6, adding one gives 7, which wraps to 0.
			int lang = (int)this.m_languageType;
			lang++;
			if (lang >= 7) 
				lang = 0;
			this.m_languageType = (LanguageType)lang;
			this.UpdateText();
		}

		private void ChangeLanguageDown()
		{
			int lang = (int)this.m_languageType;
			lang--;
			// From 0, subtracting one gives -1, which wraps to 6, the top of the 0 to 6 range used
			// by ChangeLanguageUp.
			if (lang < 0)
				lang = 6;
			this.m_languageType = (LanguageType)lang;
			this.UpdateText();
		}

		private void UpdateText()
		{
			switch (m_languageType)
			{
				// Any value without a case leaves the option text unchanged.
				default:
					return;
				case LanguageType.English:
					this.m_optionTextObj.Text = LocaleBuilder.getString("LOC_ID_OPTIONS_LANGUAGE_ENGLISH", this.m_optionTextObj);
					return;
				case LanguageType.French:
					this.m_optionTextObj.Text = LocaleBuilder.getString("LOC_ID_OPTIONS_LANGUAGE_FRENCH", this.m_optionTextObj);
					return;
				case LanguageType.German:
					this.m_optionTextObj.Text = LocaleBuilder.getString("LOC_ID_OPTIONS_LANGUAGE_GERMAN", this.m_optionTextObj);
					return;
				case LanguageType.Portuguese_Brazil:
					this.m_optionTextObj.Text = LocaleBuilder.getString("LOC_ID_OPTIONS_LANGUAGE_PORTUGUESE", this.m_optionTextObj);
					return;
				case LanguageType.Russian:
					this.m_optionTextObj.Text = LocaleBuilder.getString("LOC_ID_OPTIONS_LANGUAGE_RUSSIAN", this.m_optionTextObj);
					return;
				case LanguageType.Spanish_Spain:
					this.m_optionTextObj.Text = LocaleBuilder.getString("LOC_ID_OPTIONS_LANGUAGE_SPANISH", this.m_optionTextObj);
					return;
				case LanguageType.Chinese_Simp:
					this.m_optionTextObj.Text = LocaleBuilder.getString("LOC_ID_OPTIONS_LANGUAGE_CHINESE", this.m_optionTextObj);
					return;
			}
		}

		public override void HandleConfirm()
		{
			// The language must be set before RefreshAllText, since the refresh reads it to
			// rebuild the texts.
			LocaleBuilder.languageType = this.m_languageType;
			LocaleBuilder.RefreshAllText(this.m_parentOptionObj.optionsScreen.Game);
			this.m_parentOptionObj.DeselectAllSuboptions(true);
			base.HandleConfirm();
		}

		public override void HandleCancel()
		{
			this.m_languageType = this.m_storedLanguageType;
			this.UpdateText();
			base.HandleCancel();
		}

		public override void OnExit()
		{
			// Saves on every exit, whether or not a new language was confirmed.
			SaveManager.SaveConfig();
			base.OnExit();
		}
	}
}
