/*
 * A yes/no option for vertical sync. Left or right flips a working flag. HandleConfirm pushes the
 * flag to the graphics device when it differs from the value stored at OnEnter, then saves it to
 * the config file. HandleCancel returns the working flag to the stored value and, if they
 * differed, writes the stored value back to the graphics device.
 */
using JalmeVik;
using InputSystem2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
	class EnableVsyncSuboption : ChoiceSuboptionObj
	{
		private bool m_enableVsync;
		/// <summary>
		/// Config value captured in OnEnter, used both to detect a change and to restore on cancel.
		/// </summary>
		private bool m_storedVSyncState;

		public EnableVsyncSuboption(OptionsObj parent) : base(parent, "LOC_ID_OPTIONS_ENABLE_VSYNC") { }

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
			this.m_enableVsync = SaveManager.configFile.enableVsync;
			this.m_storedVSyncState = m_enableVsync;
			this.UpdateText();
			base.OnEnter();
		}

		public override void OnDisplay()
		{
			this.m_enableVsync = SaveManager.configFile.enableVsync;
			this.UpdateText();
			base.OnDisplay();
		}

		private void ToggleOption()
		{
			this.m_enableVsync = !this.m_enableVsync;
			this.UpdateText();
		}

		private void UpdateText()
		{
			string loc = "LOC_ID_GENERAL_YES";
			if (this.m_enableVsync == false)
				loc = "LOC_ID_GENERAL_NO";

			this.m_optionTextObj.Text = LocaleBuilder.getString(loc, this.m_optionTextObj);
		}

		public override void HandleConfirm()
		{
			// ApplyChanges is called only on a real change, so confirming an unchanged value does
			// not touch the device.
			if (this.m_enableVsync != m_storedVSyncState)
			{
				this.m_parentOptionObj.optionsScreen.Game.graphics.SynchronizeWithVerticalRetrace = this.m_enableVsync;
				this.m_parentOptionObj.optionsScreen.Game.graphics.ApplyChanges();
			}
			// The config is written and saved even when the value did not change.
			SaveManager.configFile.enableVsync = this.m_enableVsync;
			SaveManager.SaveConfig();
			this.m_parentOptionObj.DeselectAllSuboptions(true);
			base.HandleConfirm();
		}

		public override void HandleCancel()
		{
			// The comparison uses the working flag before it is reset on the next line, so this
			// order matters.
			if (this.m_enableVsync != m_storedVSyncState)
			{
				this.m_parentOptionObj.optionsScreen.Game.graphics.SynchronizeWithVerticalRetrace = this.m_storedVSyncState;
				this.m_parentOptionObj.optionsScreen.Game.graphics.ApplyChanges();
			}
			this.m_enableVsync = this.m_storedVSyncState;
			this.UpdateText();
			base.HandleCancel();
		}
	}
}
