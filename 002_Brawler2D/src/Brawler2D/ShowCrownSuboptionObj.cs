/*
 * A yes/no option for showing the crown. Unlike the other yes/no options it keeps no working copy:
 * toggling edits SaveManager.configFile.showCrown directly. OnEnter stores the value so
 * HandleCancel can restore it. HandleConfirm saves the config and, if a title screen exists, shows
 * or hides its first crown to match.
 */
using JalmeVik;
using InputSystem2;

namespace Brawler2D
{
	class ShowCrownSuboptionObj : ChoiceSuboptionObj
	{
		/// <summary>
		/// The only copy of the value at entry, since toggling changes the config in place.
		/// </summary>
		private CrownType m_storedShowCrownState;

		public ShowCrownSuboptionObj(OptionsObj parent) : base(parent, "LOC_ID_OPTIONS_SHOW_CROWN") { }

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
			this.m_storedShowCrownState = SaveManager.configFile.showCrown;
			this.UpdateText();
			base.OnEnter();
		}

		public override void OnDisplay()
		{
			this.UpdateText();
			base.OnDisplay();
		}

		private void ToggleOption()
		{
			// Only OneCrownOff and OneCrownOn are swapped; any other CrownType is left as it is
			// and shows as no.
			if (SaveManager.configFile.showCrown == CrownType.OneCrownOff)
				SaveManager.configFile.showCrown = CrownType.OneCrownOn;
			else if (SaveManager.configFile.showCrown == CrownType.OneCrownOn)
				SaveManager.configFile.showCrown = CrownType.OneCrownOff;
			this.UpdateText();
		}

		private void UpdateText()
		{
			string loc = "LOC_ID_GENERAL_YES";

			// Yes appears only for OneCrownOn; every other value shows no.
			if (SaveManager.configFile.showCrown != CrownType.OneCrownOn)
				loc = "LOC_ID_GENERAL_NO";

			this.m_optionTextObj.Text = LocaleBuilder.getString(loc, this.m_optionTextObj);
		}

		public override void HandleConfirm()
		{
			SaveManager.SaveConfig();
			// The title screen may not exist, so it is updated only when found.
			TitleScreen screen = this.m_parentOptionObj.optionsScreen.Game.ScreenManager.GetScreenFromType(ScreenType.Title, false) as TitleScreen;
			if (screen != null)
			{
				if (SaveManager.configFile.showCrown == CrownType.OneCrownOn)
				{
					screen.DisplayFirstCrown(true);
				}
				else
				{
					screen.DisplayFirstCrown(false);
				}
			}
			this.m_parentOptionObj.DeselectAllSuboptions(true);
			base.HandleConfirm();
		}

		public override void HandleCancel()
		{
			// The restored value goes straight back into the config; it is saved again only by a
			// later confirm.
			SaveManager.configFile.showCrown = this.m_storedShowCrownState;
			this.UpdateText();
			base.HandleCancel();
		}
	}
}
