/*
 * Replaces bracketed input names in the text with icon sprite names for the player's current
 * device. For keyboard keys it also draws the key's name over the icon. During parsing, AddSprite
 * swaps each recognised action tag or Key_ tag for a sprite name. The two lookup helpers also
 * append the key label to m_keyTextStringList, padded so that entry i lines up with sprite offset
 * i. Draw then moves one shared label object to each sprite offset in turn. With no player set, no
 * tag is replaced.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SpriteSystem2;
using JalmeVik;
using Tweener;
using Tweener.Ease;
using InputSystem2;

namespace Brawler2D
{
    //A textObj whose PlayerAction inputs are replaced with button icons corresponding to the input device (keyboard/gamepad)
    /*
     * The way this works is as follows: 
     * 
     * AddSprite() takes the text between the brackets, e.g. "[INPUT_ACTION]" or "[Key_NAME]"
     * the action (or key) is replaced with the sprite name of its icon for the current input device
     * for keyboard input (except arrow keys) the key's name is stored in m_keyTextStringList, 
     * and drawn on top of the icon at the matching sprite position
     */
    public class PlayerActionTextObj : BrawlerTextObj
    {
        /// <summary>
        /// Supplies the input map and gamepad icon name; both lookup helpers return an empty name
        /// while it is null.
        /// </summary>
        PlayerObj m_player;
        /// <summary>
        /// One label per sprite slot; empty strings pad the slots of sprites that carry no label.
        /// </summary>
        List<string> m_keyTextStringList;
        /// <summary>
        /// A single text object reused for every label in Draw, repositioned and given new text for
        /// each entry.
        /// </summary>
        BrawlerTextObj m_keyText;

        public override float FontSize
        {
            get
            {
                return base.FontSize;
            }
            set
            {
                base.FontSize = value;
                // Null until this class's constructor body runs and after Dispose, so a size set
                // during base construction affects only the main text.
                if (m_keyText != null)
                {
                    // Labels use a size 3 below the main text, never under 7, and switch font at a
                    // main size of 10: a size of 8 gives labels at 7 in LoveYa15, and a size of 12
                    // gives 9 in LoveYa35.
                    m_keyText.FontSize = value - 3;
                    if (m_keyText.FontSize < 7)
                    {
                        m_keyText.FontSize = 7;
                    }
                    if (value < 10)
                    {
                        m_keyText.ChangeFont("LoveYa15");
                    }
                    else
                    {
                        m_keyText.ChangeFont("LoveYa35");
                    }
                }
            }
        }
        public PlayerObj player
        {
            get { return m_player; }
            set { m_player = value; }
        }

        /// <summary>
        /// Needs both a player and an input map set to keyboard.
        /// </summary>
        public bool isKeyboard
        {
            get { return (m_player != null && m_player.inputMap.useKeyboard); }
        }

        /// <summary>
        /// Returns the key's sprite name, with "_" and the gamepad icon name appended for gamepad
        /// input, or an empty string when there is no player. On keyboard with addKeyString set, it
        /// also records the key's label.
        /// </summary>
        string getKeySpriteName(Keys key, bool addKeyString)
        {
            if (player != null)
            {
                if (isKeyboard)
                {
                    if (addKeyString)
                    {
                        //keyboard, we don't want to do anything for arrows.  Just expand the string count so we don't get alignment issues
                        switch (key)
                        {
                            // Arrow keys get no label and no padding here; padding added for a
                            // later label fills their slot.
                            case Keys.Left:
                            case Keys.Up:
                            case Keys.Right:
                            case Keys.Down:
                                break;
                            default:
                                {
                                    // Pads the label list up to m_spritePosOffset.Count so the new
                                    // label's index matches that count: with two earlier sprites
                                    // and no labels, two blanks go in first and the label becomes
                                    // entry 2.
                                    int keyTextCount = m_keyTextStringList.Count;
                                    for (int i = keyTextCount; i < m_spritePosOffset.Count; i++)
                                    {
                                        m_keyTextStringList.Add("");
                                    }

                                    string keyString = InputReader.GetInputString(key).ToUpper();
                                    // A key with no readable name shows ?? instead of an empty
                                    // label.
                                    if (keyString == "")
                                        keyString = "??";
                                    m_keyTextStringList.Add(keyString);
                                }
                                break;
                        }
                    }
                }

                if (player.inputMap.useKeyboard)
                    return player.inputMap.getKeySpriteName(key);
                else
                    return player.inputMap.getKeySpriteName(key) + "_" + player.gamepadIconName;//gamepad of some sort
            }
            return "";
        }

        //gets the symbol name given an input action name
        string getButtonSpriteName(PlayerAction playerAction, bool addKeyString)
        {
            if (player != null)
            {
                if (isKeyboard)
                {
                    Keys? key = player.inputMap.GetActionAssignedKey(playerAction);
                    if (addKeyString && key != null)
                    {
                        switch (key)
                        {
                            case Keys.Left:
                            case Keys.Up:
                            case Keys.Right:
                            case Keys.Down:
                                break;
                            default:
                                {
                                    int keyTextCount = m_keyTextStringList.Count;
                                    for (int i = keyTextCount; i < m_spritePosOffset.Count; i++)
                                    {
                                        m_keyTextStringList.Add("");
                                    }
                                    string keyString = InputReader.GetInputString(key).ToUpper();
                                    if (keyString == "")
                                        keyString = "??";
                                    m_keyTextStringList.Add(keyString);
                                }
                                break;
                        }
                    }
                }

                if (player.inputMap.useKeyboard)
                    return player.inputMap.getButtonSpriteName(playerAction);
                else
                    return player.inputMap.getButtonSpriteName(playerAction) + "_" + player.gamepadIconName;//gamepad of some sort
            }
            return "";
        }

        public BrawlerTextObj keyTextObj
        {
            get { return m_keyText; }
        }

        public PlayerActionTextObj(string fontName)
            : base(fontName)
        {
            m_keyTextStringList = new List<string>();
            m_keyText = new BrawlerTextObj("LoveYa15");
            m_keyText.forceDraw = true;
            m_keyText.WidthAnchorAlign = WidthAlign.Center;
            m_keyText.HeightAnchorAlign = HeightAlign.Center;
            m_keyText.TextAlign = TextAlign.Center;

            addExtraSpriteSpacing = true;
        }

        protected override void ParseText(string text)
        {
            // Labels are rebuilt from scratch on each parse; the null check covers a parse during
            // base construction, before this class creates the list.
            if (m_keyTextStringList != null)
            {
                m_keyTextStringList.Clear();//clear out old text here
            }

            base.ParseText(text);
        }

        protected override string AddSprite(string text, int startIndex, int endIndex)
        {
            int fontPosOffset = 0;
            // subText is the tag between the brackets at startIndex and endIndex. hideInputIcons
            // blanks it, so no icon matches and the text passes through unchanged.
            string subText = text.Substring(startIndex + 1, endIndex - startIndex - 1);
            if (TrailerEV.hideInputIcons)
                subText = "";

            string iconString = "";
            PlayerAction playerAction;
            // Action names are tried first; only if that gives no icon is a Key_ prefix checked,
            // with the rest parsed as a Keys name.
            if (Enum.TryParse<PlayerAction>(subText, out playerAction))
            {
                iconString = getButtonSpriteName(playerAction, true);
            }

            //need to check if it's a key
            if (iconString == "" && subText.StartsWith("Key_"))
            {
                string keyString = subText.Substring(4);
                Keys key;
                if (Enum.TryParse<Keys>(keyString, out key))
                {
                    iconString = getKeySpriteName(key, true);
                }
            }
            if (iconString != "")
            {
                // The length change keeps endIndex on the closing bracket after the swap: for
                // "[Attack]" spanning 0 to 7, a 10-character icon name gives an offset of 4, and
                // base.AddSprite receives an end index of 11.
                fontPosOffset = iconString.Length - subText.Length;

                //replace playeraction text with symbol char
                string newText = "";
                string endText = text.Substring(startIndex);
                // The first occurrence of the tag at or after startIndex is replaced; if it isn't
                // found, the text is left as it is.
                int index = endText.IndexOf(subText);
                if (index >= 0)
                {
                    newText = text.Substring(0, startIndex + index) + iconString + endText.Substring(index + subText.Length);
                }
                else
                {
                    newText = text;
                }
                text = newText;
            }

            return base.AddSprite(text, startIndex, endIndex + fontPosOffset);
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);

            if (Visible)
            {
                for (int i = 0; i < m_keyTextStringList.Count; i++)
                {
                    // spriteScale is applied only for this draw and the original scale is restored
                    // at the end of the iteration, so the shared object doesn't keep growing.
                    Vector2 origScale = m_keyText.Scale;

                    //rescale based on if it's a sprite or not
                    m_keyText.Scale *= spriteScale;

                    // Each label sits at its sprite's offset from the object's absolute position,
                    // minus the anchor scaled by the internal font scale and the absolute scale.
                    m_keyText.Position = AbsPosition + m_spritePosOffset[i] - (AbsAnchor * internalFontScale * AbsScale);
                    
                    m_keyText.Text = m_keyTextStringList[i];
                    m_keyText.Opacity = Opacity;

                    //only display if we're displaying that letter too
                    if (isTypewriting)
                    {
                        //check if we're typing the char
                        SpriteObj obj = this.m_spriteList[i];
                        int totalIncrements = m_typewriterString.Length;
                        if (totalIncrements > obj.Orientation)
                        {
                            m_keyText.Draw(camera, elapsedSeconds);
                        }
                    }
                    else
                    {
                        m_keyText.Draw(camera, elapsedSeconds);
                    }

                    m_keyText.Scale = origScale;
                }
            }
        }

        public override GameObj CreateClone()
        {
            // The clone is built with the same font name, which gives it its own label object and
            // list, and is then filled by PopulateClone.
            PlayerActionTextObj actionObj = new PlayerActionTextObj(FontName);
            PopulateClone(actionObj);
            return actionObj;
        }

        public override void Dispose()
        {
            // Clears and disposes the owned label list and label object before the base cleanup.
            if (!IsDisposed)
            {
                m_player = null;
                m_keyTextStringList.Clear();
                m_keyTextStringList = null;
                m_keyText.Dispose();
                m_keyText = null;

                base.Dispose();
            }
        }
    }
}
