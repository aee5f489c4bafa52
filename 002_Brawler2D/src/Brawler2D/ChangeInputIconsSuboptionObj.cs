/*
 * Lets a player choose which gamepad icon set is shown by cycling through the game's
 * gamepadIconNameList. m_selectionIndex indexes that list. OnDisplay and OnEnter set it from the
 * player's current icon name, and HandleInput moves it left or right with wraparound.
 * HandleConfirm writes the chosen name back to the player and has the key-bindings parent redraw
 * its button icons. SetPlayer supplies the player that OnEnter, HandleConfirm and OnExit read.
 * OnExit saves that player's controls.
 */
using JalmeVik;
using System;
using System.Collections.Generic;
using InputSystem2;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
	class ChangeInputIconsSuboptionObj : ChoiceSuboptionObj
	{
		/// <summary>
		/// Position in gamepadIconNameList, and the source of the option text shown by
		/// UpdateSelectionIndexText.
		/// </summary>
		int m_selectionIndex = 0;
		private PlayerObj m_player;

		public ChangeInputIconsSuboptionObj(OptionsObj parent) : base(parent, "LOC_ID_OPTIONS_CHANGE_GAMEPAD_ICONS") { }

		public override void Initialize()
		{
			// Starts on the first name in the list so the option text has a value before any
			// player is known.
			m_selectionIndex = 0;
			this.UpdateSelectionIndexText();
			base.Initialize();
		}

		public override IEnumerable<object> LoadContent()
		{
			// Passes through everything the base loader yields before resizing, so the title text
			// object exists when it is adjusted.
			foreach (object eggs in base.LoadContent())
			{
				yield return eggs;
			}
			// The reset to size 12 and scale 1 comes before the language switch, so one language's
			// shrink cannot carry over to another.
			this.m_titleTextObj.FontSize = 12;
			this.m_titleTextObj.ScaleX = 1;

			switch (LocaleBuilder.languageType)
			{
				case LanguageType.French:
					m_titleTextObj.FontSize = 11;
					m_titleTextObj.ScaleX = .9f;
					break;
				case LanguageType.Russian:
				case LanguageType.Spanish_Spain:
					m_titleTextObj.ScaleX = .95f;
					break;
				case LanguageType.German:
					break;
			}
			yield break;
		}

        public override void RefreshTextObjs()
        {
            base.RefreshTextObjs();
            // Repeats the sizing in LoadContent after the base refresh, so a language change picks
            // up the matching title size.
            this.m_titleTextObj.FontSize = 12;
            this.m_titleTextObj.ScaleX = 1;

            switch (LocaleBuilder.languageType)
            {
                case LanguageType.French:
                    m_titleTextObj.FontSize = 11;
                    m_titleTextObj.ScaleX = .9f;
                    break;
                case LanguageType.Russian:
                case LanguageType.Spanish_Spain:
                    m_titleTextObj.ScaleX = .95f;
                    break;
                case LanguageType.German:
                    break;
            }
        }

		public void SetPlayer(PlayerObj player)
		{
			m_player = player;
		}

		public override void OnDisplay()
		{
			// With no player set, the index stays 0 and the first icon set name is shown.
			int selectionIndex = 0;
			if(m_player != null)
				selectionIndex = this.m_parentOptionObj.optionsScreen.Game.gamepadIconNameList.IndexOf(m_player.gamepadIconName);
			this.m_selectionIndex = selectionIndex;
			this.UpdateSelectionIndexText();
			base.OnDisplay();
		}

		public override void OnEnter()
		{
			int selectionIndex = this.m_parentOptionObj.optionsScreen.Game.gamepadIconNameList.IndexOf(m_player.gamepadIconName);
			this.m_selectionIndex = selectionIndex;
			this.UpdateSelectionIndexText();
			base.OnEnter();
		}

		private void UpdateSelectionIndexText()
		{
			// Text shown is the raw list entry at the current index, not a localized string.
			this.m_optionTextObj.Text = this.m_parentOptionObj.optionsScreen.Game.gamepadIconNameList[this.m_selectionIndex];
		}

		public override void HandleInput(BrawlerMap inputMap)
		{
			// Kept so the text is redrawn only when the index actually moved.
			int before = this.m_selectionIndex;
			if (inputMap.JustPressed(PlayerAction.Menu_Left, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltLeft, BrawlerMap.Locking.LOCK_IGNORE))
			{
				this.m_selectionIndex--;
			}
			else if (inputMap.JustPressed(PlayerAction.Menu_Right, BrawlerMap.Locking.LOCK_IGNORE) || inputMap.JustPressed(PlayerAction.Menu_AltRight, BrawlerMap.Locking.LOCK_IGNORE))
			{
				this.m_selectionIndex++;
			}
			List<string> namesList = this.m_parentOptionObj.optionsScreen.Game.gamepadIconNameList;
			// Wraps at both ends; with 3 names, Left at 0 gives -1 and becomes 2, and Right at 2
			// gives 3 and becomes 0.
			if (this.m_selectionIndex < 0)
			{
				this.m_selectionIndex = namesList.Count - 1;
			}
			if (this.m_selectionIndex > namesList.Count - 1)
			{
				this.m_selectionIndex = 0;
			}

			if (before != this.m_selectionIndex)
				this.UpdateSelectionIndexText();
			base.HandleInput(inputMap);
		}

		public override void HandleConfirm()
		{
			// The player's icon name is changed only here; moving left or right alone leaves the
			// player untouched.
			this.m_player.gamepadIconName = this.m_parentOptionObj.optionsScreen.Game.gamepadIconNameList[this.m_selectionIndex];
			(m_parentOptionObj as KeyBindingsOptionsObj).RefreshAllButtonIcons();

			this.UpdateSelectionIndexText();
			this.m_parentOptionObj.DeselectAllSuboptions(false);
			base.HandleConfirm();
		}

		public override void OnExit()
		{
			// Runs on every exit, so the current icon name is saved whether or not a choice was
			// confirmed.
			SaveManager.SaveControls(this.m_player);
			base.OnExit();
		}

		public override void Reset() { }

	}
}
