/*
 * A single-line text field edited from the keyboard. The constructor expands the ALL filter into
 * every character class. HandleInput goes through the keys pressed this frame: Back and Delete
 * remove the last character, and other keys are appended only when their class is allowed by the
 * filter. Confirming deselects the suboptions.
 */
using JalmeVik;
using InputSystem2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;

namespace Brawler2D
{
    public class TextSuboptionObj : SuboptionObj
    {
        /// <summary>
        /// Bit flags that can be combined with |. For example, NUMERIC | PERIOD (6) accepts digits
        /// and '.'. ALL (0) is stored as 7.
        /// </summary>
        public const byte ALL = 0;
        public const byte ALPHA = 1;
        public const byte NUMERIC = 2;
        public const byte PERIOD = 4;

        private byte filter;

        public TextSuboptionObj(OptionsObj parent, string titleText, byte filter) : base(parent, titleText)
        {
            this.filter = filter == ALL ? (byte)(ALPHA | NUMERIC | PERIOD) : filter;
        }

        public override IEnumerable<object> LoadContent()
        {
            foreach (var item in base.LoadContent())
                yield return null;

            yield break;
        }

        public override void HandleInput(BrawlerMap inputMap)
        {
            base.HandleInput(inputMap);
            InputManager inputManager = m_parentOptionObj.optionsScreen.Game.InputManager;
            Keys[] keysJustPressed = inputManager.KeysJustPressedArray();
            foreach (Keys key in keysJustPressed)
            {
                // On empty text, Back or Delete falls through to the filter test. None of the
                // classes matches them, so nothing is added.
                if (key == Keys.Back || key == Keys.Delete)
                {
                    if (((TextObj)m_optionTextObj).Text.Length > 0)
                    {
                        ((TextObj)m_optionTextObj).Text = ((TextObj)m_optionTextObj).Text.Remove(((TextObj)m_optionTextObj).Text.Length - 1);
                        continue;
                    }
                }
                // Because && binds tighter than ||, this reads as: letters A–Z when ALPHA is set,
                // or the digit row and numpad when NUMERIC is set, or OemPeriod when PERIOD is
                // set.
                if ((filter & ALPHA) > 0 && key >= Keys.A && key <= Keys.Z || ((filter & NUMERIC) > 0 && ((key >= Keys.D0 && key <= Keys.D9) || (key >= Keys.NumPad0 && key <= Keys.NumPad9))||((filter & PERIOD) > 0 && key == Keys.OemPeriod)))
                    ((TextObj)m_optionTextObj).Text += InputReader.GetInputString(key, false, false, false);
            }
        }

        public override void HandleConfirm()
        {
            m_parentOptionObj.DeselectAllSuboptions(true);
            base.HandleConfirm();
        }

        public override void Update(float elapsedSeconds)
        {
        }

        public override void Reset()
        {
        }
    }
}
