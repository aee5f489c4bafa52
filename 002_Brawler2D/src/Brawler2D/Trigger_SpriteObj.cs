/*
 * Holds a sprite back until a condition is met, then animates it in. ParseTag reads the Tag string
 * into a transition (slide, scale or fade), a trigger (a player passing the sprite's position, or
 * entering the arena), a delay, a speed and a buffer. Until triggered, Draw tests the players
 * every frame and draws nothing; EnteredArena is the outside hook for the arena trigger. Trigger
 * starts a tween on posOverride, Scale or fadeOverride, and Draw applies those overrides only
 * around the base draw. Without ParseTag, m_triggered stays true and the sprite draws normally
 * through the override path.
 */
using System;
using JalmeVik;
using Microsoft.Xna.Framework;
using Tweener;
using Ease = Tweener.Ease;
using cs;
using cs.Blit;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Brawler2D
{
    class Trigger_SpriteObj : BrawlerSpriteObj, ITriggerAnimObj
    {
        #region Variables

        /// <summary>
        /// These defaults let an untagged or transition-free sprite draw at once: m_triggered
        /// starts true, fadeOverride at 1 and posOverride at zero.
        /// </summary>
        TrigType m_trigType = TrigType.None;
        TransType m_transType = TransType.None;
        float m_delay = 0;
        float m_speed = 1;
        /// <summary>
        /// Added to or subtracted from player positions in the Draw trigger tests; set with the B
        /// code.
        /// </summary>
        float m_buffer = 200;

        bool m_triggered = true;

        /// <summary>
        /// Multiplies Opacity only during Draw; Trigger tweens it from 0 to 1 for the Fade
        /// transition.
        /// </summary>
        float m_fadeOverride = 1;
        /// <summary>
        /// Added to the position only during Draw; Trigger offsets it and tweens it back for slide
        /// transitions.
        /// </summary>
        Vector2 m_posOverride;

        bool m_tagEmpty;
        /// <summary>
        /// Stored only when a transition is set, for the player list that Draw checks.
        /// </summary>
        GameController m_game;


        #endregion

        #region Properties

        public float fadeOverride
        {
            get
            {
                return m_fadeOverride;
            }
            set
            {
                m_fadeOverride = value;
            }
        }
        public Vector2 posOverride
        {
            get
            {
                return m_posOverride;
            }
            set
            {
                m_posOverride = value;
            }
        }
        public float posOverrideX
        {
            get
            {
                return m_posOverride.X;
            }
            set
            {
                m_posOverride.X = value;
            }
        }
        public float posOverrideY
        {
            get
            {
                return m_posOverride.Y;
            }
            set
            {
                m_posOverride.Y = value;
            }
        }
        #endregion

        #region Constructors
        public Trigger_SpriteObj(string spriteName)
            : base(spriteName)
        {
            
        }

        #endregion
        #region Methods
        /// <summary>
        /// Attempts to parse tag data input and stores it in class variables.
        /// Example:
        /// AL;D90;S2;TA
        /// </summary>
        public void ParseTag(GameController game)
        {
            // Entries are separated by semicolons and a value follows a colon, e.g. " al; d:90 "
            // becomes "AL;D:90;", which sets a Left slide with a delay of 90; an entry such as
            // "D90" without a colon is an unknown code. Later entries of the same kind overwrite
            // earlier ones.
            if (Tag != null && Tag != "")
                {
                //Convert all text to uppercase in order to be case-insensitive
                String tag = Tag;
                tag = tag.ToUpper();
                //Remove all spaces
                tag = Regex.Replace(tag, @"\s+", "");
                // The trailing semicolon lets the loop pick up the last entry, since each pass
                // needs a ';' to end on.
                if (tag.Length > 0 && !tag.EndsWith(";"))
                    tag += ";";

                //Now split the start code up based on the semicolons
                for (
                        int endIndex = tag.IndexOf(';');
                        endIndex != -1;
                        tag = tag.Substring(endIndex + 1),
                        endIndex = tag.IndexOf(';')
                        )
                {
                    //Each scrpit line is the string from the start until the semicolon
                    String scriptData = tag.Substring(0, endIndex);

                    //Further extract data before the colon (If one exists)
                    String scriptCode = scriptData;
                    // Codes without a colon leave the value at 0.
                    float obtainedData = 0;
                    int valueEndIndex = scriptData.IndexOf(':');
                    if (valueEndIndex != -1)
                    {
                        scriptCode = scriptData.Substring(0, valueEndIndex);
                        // Parsed with the game's culture; text that is not a number makes
                        // float.Parse throw, which ends parsing.
                        obtainedData =
                            float.Parse(scriptData.Substring(valueEndIndex + 1).Trim(),
                             NumberStyles.Any, game.cultureInfo);
                    }

                    //Determine what script code we need to set the var for
                    switch (scriptCode)
                    {
                        case "AL":
                            m_transType = TransType.Left;
                            break;
                        case "AR":
                            m_transType = TransType.Right;
                            break;
                        case "AU":
                            m_transType = TransType.Up;
                            break;
                        case "AD":
                            m_transType = TransType.Down;
                            break;
                        case "AS":
                            m_transType = TransType.Scale;
                            break;
                        case "AF":
                            m_transType = TransType.Fade;
                            break;
                        case "TL":
                            m_trigType = TrigType.CameraPastLeft;
                            break;
                        case "TR":
                            m_trigType = TrigType.CameraPastRight;
                            break;
                        case "TU":
                            m_trigType = TrigType.CameraPastUp;
                            break;
                        case "TD":
                            m_trigType = TrigType.CameraPastDown;
                            break;
                        case "TA":
                            m_trigType = TrigType.EnterArena;
                            break;
                        case "DR":
                            // Random delay between 0 and the given value, drawn from RNG.get(129).
                            m_delay = RNG.get(129).RandomFloat(0, obtainedData);
                            break;
                        case "D":
                            m_delay = obtainedData;
                            break;
                        case "S":
                            m_speed = obtainedData;
                            break;
                        case "B":
                            m_buffer = obtainedData;
                            break;

                        // Unknown codes, including the empty one produced by ";;", are logged and
                        // skipped.
                        default:
                            Console.WriteLine("Cannot find script code: " + scriptCode);
                            break;
                    }
                }
                // Only a transition puts the sprite into the waiting state; a trigger code alone
                // leaves it triggered and drawn normally. A transition is started only by TA
                // through EnteredArena or by TL, TR, TU or TD through Draw.
                if (m_transType != TransType.None)
                {
                    m_triggered = false;
                    m_game = game;
                }

            }
            else
            {
                // Marks the sprite so Draw takes the plain base path.
                m_tagEmpty = true;
            }
        }
        /// <summary>
        /// Starts the transition when the tag chose TA; ignored once triggered or for any other
        /// trigger type.
        /// </summary>
        public void EnteredArena()
        {
            if (m_triggered)
            {
                return;
            }
            if (m_trigType == TrigType.EnterArena)
            {
                Trigger();
            }
                
        }
        /// <summary>
        /// Runs once: m_triggered is set first, then the chosen property is moved to its start
        /// value and tweened back over m_speed after m_delay.
        /// </summary>
        void Trigger()
        {
            if (m_triggered)
            {
                return;
            }
            m_triggered = true;
            switch (m_transType)
            {
                case TransType.Up:
                    // Up starts 1000 further along +Y and tweens by -1000, ending where
                    // posOverrideY was before; Down, Left and Right mirror this, the horizontal
                    // ones over 2000.
                    posOverrideY += 1000;
                    Tween.By(this, m_speed, Ease.Back.EaseOutSmall, "delay", m_delay, "posOverrideY", -1000);
                    break;
                case TransType.Down:
                    posOverrideY -= 1000;
                    Tween.By(this, m_speed, Ease.Back.EaseOutSmall, "delay", m_delay, "posOverrideY", 1000);
                    break;
                case TransType.Left:
                    posOverrideX += 2000;
                    Tween.By(this, m_speed, Ease.Back.EaseOutSmall, "delay", m_delay, "posOverrideX", -2000);
                    break;
                case TransType.Right:
                    posOverrideX -= 2000;
                    Tween.By(this, m_speed, Ease.Back.EaseOutSmall, "delay", m_delay, "posOverrideX", 2000);
                    break;
                case TransType.Scale:
                    // The current Scale is the end value; the sprite grows from zero to it.
                    Vector2 scaleOverride = Scale;
                    Scale = Vector2.Zero;
                    Tween.To(this, m_speed, Ease.Back.EaseOut, "delay", m_delay, "ScaleX", scaleOverride.X, "ScaleY", scaleOverride.Y);
                    break;
                case TransType.Fade:
                    fadeOverride = 0;
                    Tween.To(this, m_speed, Ease.Quad.EaseOut, "delay", m_delay, "fadeOverride", 1);
                    break;

            }
        }
        /// <summary>
        /// Untriggered sprites are not drawn; each frame the trigger is tested against every active
        /// player, and any one player meeting it is enough.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (m_tagEmpty)
            {
                base.Draw(camera, elapsedSeconds);
                return;
            }

            if (!m_triggered)
            {
                PlayerManager pm = m_game.PlayerManager;

                switch (m_trigType)
                {
                    // Example with buffer 200 and sprite Y 1000: a player at Y 1150 gives 950 <
                    // 1000 and triggers, while one at Y 1250 gives 1050 and does not.
                    case TrigType.CameraPastUp:
                        for (int k = 0; k < pm.activePlayerArray_count; k++)
                        {
                            PlayerObj p = pm.activePlayerArray[k];
                            if (p.currentPlayerClass.Y - m_buffer < Y)
                            {
                                Trigger();
                                break;
                            }
                        }
                        
                        break;
                    // Down triggers when a player's Y plus the buffer exceeds the sprite's Y; Left
                    // and Right test X the same way.
                    case TrigType.CameraPastDown:
                        for (int k = 0; k < pm.activePlayerArray_count; k++)
                        {
                            PlayerObj p = pm.activePlayerArray[k];
                            if (p.currentPlayerClass.Y + m_buffer > Y)
                            {
                                Trigger();
                                break;
                            }
                        }
                        break;
                    case TrigType.CameraPastLeft:
                        for (int k = 0; k < pm.activePlayerArray_count; k++)
                        {
                            PlayerObj p = pm.activePlayerArray[k];
                            if (p.currentPlayerClass.X - m_buffer < X)
                            {
                                Trigger();
                                break;
                            }
                        }
                        break;
                    case TrigType.CameraPastRight:
                        for (int k = 0; k < pm.activePlayerArray_count; k++)
                        {
                            PlayerObj p = pm.activePlayerArray[k];
                            if (p.currentPlayerClass.X + m_buffer > X)
                            {
                                Trigger();
                                break;
                            }
                        }
                        break;
                }
            }
            // Tested again so a sprite triggered during this Draw is drawn in the same frame.
            if (m_triggered)
            {
                // The overrides are applied to m_position and Opacity only around the base draw
                // and then restored, so tweens never change the stored position or opacity.
                Vector2 posField = m_position;
                m_position += posOverride;
                float opacityField = Opacity;
                Opacity *= fadeOverride;
                    base.Draw(camera, elapsedSeconds);
                m_position = posField;
                Opacity = opacityField;
            }
        }
        /// <summary>
        /// Drops the game reference once, then disposes the base.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_game = null;
                base.Dispose();
            }
        }
        #endregion

        #region Enumerators

        enum TrigType
        {
            None,
            EnterArena,
            CameraPastRight,
            CameraPastLeft,
            CameraPastUp,
            CameraPastDown,
        }
        enum TransType
        {
            None,
            Left,
            Right,
            Up,
            Down,
            Fade,
            Scale,
        }
        #endregion
    }
}
