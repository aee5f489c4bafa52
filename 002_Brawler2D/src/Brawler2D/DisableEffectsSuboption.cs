/*
 * A yes/no option for reducing effects. OnEnter loads the saved flag and remembers it. Left or
 * right flips a working copy. HandleConfirm writes the flag to the config file and saves it, and
 * HandleCancel puts the remembered value back.
 */
using JalmeVik;
using InputSystem2;

namespace Brawler2D
{
	class DisableEffectsSuboption : ChoiceSuboptionObj
	{
		private bool m_disableEffects;
		/// <summary>
		/// Value at the time of OnEnter; HandleCancel restores it.
		/// </summary>
		private bool m_storedDialogueState;

		public DisableEffectsSuboption(OptionsObj parent) : base(parent, "LOC_ID_OPTIONS_REDUCE_EFFECTS") { }

		public override void HandleInput(BrawlerMap inputMap)
		{
			// Left and right both flip the flag, because there are only two values.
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
			// The working flag is read from the config file, not from a player.
			this.m_disableEffects = SaveManager.configFile.disableEffects;
			this.m_storedDialogueState = this.m_disableEffects;
			this.UpdateText();
			base.OnEnter();
		}

		public override void OnDisplay()
		{
			this.m_disableEffects = SaveManager.configFile.disableEffects;
			this.UpdateText();
			base.OnDisplay();
		}

		private void ToggleOption()
		{
			this.m_disableEffects = !this.m_disableEffects;
			this.UpdateText();
		}

		private void UpdateText()
		{
			string loc = "LOC_ID_GENERAL_YES";
			if (this.m_disableEffects == false)
				loc = "LOC_ID_GENERAL_NO";

			this.m_optionTextObj.Text = LocaleBuilder.getString(loc, this.m_optionTextObj);
		}

		public override void HandleConfirm()
		{
			// Confirm is the only place the config is changed and saved.
			SaveManager.configFile.disableEffects = this.m_disableEffects;
			SaveManager.SaveConfig();
			this.m_parentOptionObj.DeselectAllSuboptions(true);
			base.HandleConfirm();
		}

		public override void HandleCancel()
		{
			// Only the working copy is restored; the config already holds the value from OnEnter.
			this.m_disableEffects = this.m_storedDialogueState;
			this.UpdateText();
			base.HandleCancel();
		}
	}
}
