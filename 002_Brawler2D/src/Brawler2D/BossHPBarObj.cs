/*
 * Draws a boss health bar from stacked layers: a dark back, a red trailing fill, the main fill and
 * a white flash fill, then the frame, optional threshold lines, the boss name and, in debug mode,
 * an HP number. Callers set maxHP and currentHP and call UpdateBar every frame. UpdateBar crops
 * each fill's source width to the HP ratio, flashes the white fill when HP drops and eases the red
 * fill after the main one. While a transition-in tween runs, UpdateBar does nothing until
 * TransitionInComplete clears the flag. UpdateBar also picks an opacity factor that Draw
 * multiplies into every layer, halving it when a player, active enemy or projectile overlaps the
 * bar.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using JalmeVik;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;
using InputSystem2;


namespace Brawler2D
{
    public class BossHPBarObj : BrawlerSpriteObj
    {
        /// <summary>
        /// Dark grey backing layer, drawn first and never cropped.
        /// </summary>
        private BrawlerSpriteObj m_back;
        private BrawlerTextureSpriteObj m_fill;
        /// <summary>
        /// Flash layer: starts at opacity 0 and is set to .6 then faded out whenever HP drops.
        /// </summary>
        private BrawlerTextureSpriteObj m_whiteFill;
        /// <summary>
        /// Trailing layer drawn under the main fill; its width catches up after a delay, so lost HP
        /// shows as red for a moment.
        /// </summary>
        private BrawlerTextureSpriteObj m_redFill;
        /// <summary>
        /// One sprite reused for every threshold: Draw moves it and draws it once per entry in
        /// m_lineHPAmounts.
        /// </summary>
        private BrawlerSpriteObj m_line;
        private BrawlerTextObj m_hpText;
        private GameController m_game;
        private BrawlerTextObj m_bossNameText;

        private float m_maxHP;
        private float m_currentHP;
        /// <summary>
        /// The last HP the bar reacted to; UpdateBar compares it with currentHP to decide whether
        /// to animate and rewrite the HP text.
        /// </summary>
        private float m_previousHP;
        /// <summary>
        /// True from StartTransitionIn or StartTransitionInFromPercent until TransitionInComplete;
        /// UpdateBar skips all work while it is set so it doesn't overwrite the intro tween's
        /// widths.
        /// </summary>
        private bool m_transitioning;

        /// <summary>
        /// Opacity multiplier for every layer in Draw, set by UpdateBar to 1 or .5; it keeps its
        /// last value while disableOpacityChange is true.
        /// </summary>
        private float m_opacityChange = 1;

        /// <summary>
        /// Fractions of the bar width (0 to 1) where Draw places a threshold line.
        /// </summary>
        private List<float> m_lineHPAmounts;

        private string m_bossTitleLocString;
        /// <summary>
        /// Only set for one title string; the position setters then pin the name text to X = 0
        /// unless the language is Simplified Chinese.
        /// </summary>
        private bool m_isLongName;

        public bool disableOpacityChange
        {
            get;
            set;
        }

        public bool disableWhiteFillAnim
        {
            get;
            set;
        }

        public float backOpacity
        {
            get { return m_back.Opacity; }
            set { m_back.Opacity = value; }
        }

        public float fillOpacity
        {
            get { return m_fill.Opacity; }
            set { m_fill.Opacity = value; }
        }

        public override Vector2 Position
        {
            get
            {
                return base.Position;
            }

            set
            {
                base.Position = value;
                m_back.Position = value;
                m_fill.Position = value;
                m_whiteFill.Position = value;
                m_redFill.Position = value;
                // The name ends 290 units left of the bar (it is right-anchored) and the HP text
                // starts 290 units right; a bar at X = 640 puts the name at 350 and the HP text at
                // 930.
                m_bossNameText.Position = new Vector2(X -290, Y);
                if (m_isLongName == true && LocaleBuilder.languageType != LanguageType.Chinese_Simp)
                {
                    m_bossNameText.X = 0;
                }
                m_hpText.Position = new Vector2(X + 290, Y);
            }
        }

        public override float X
        {
            get
            {
                return base.X;
            }

            set
            {
                base.X = value;
                m_fill.X = value;
                m_back.X = value;
                m_whiteFill.X = value;
                m_redFill.X = value;
                m_bossNameText.X = value -290;
                if (m_isLongName == true && LocaleBuilder.languageType != LanguageType.Chinese_Simp)
                {
                    m_bossNameText.X = 0;
                }
                m_hpText.X = value + 290;
            }
        }

        public override float Y
        {
            get
            {
                return base.Y;
            }

            set
            {
                base.Y = value;
                m_fill.Y = value;
                m_back.Y = value;
                m_whiteFill.Y = value;
                m_redFill.Y = value;
                m_bossNameText.Y = value;
                m_hpText.Y = value;
            }
        }

        public float maxHP
        {
            get { return m_maxHP; }
            set { m_maxHP = value; }
        }

        public float currentHP
        {
            get { return m_currentHP; }
            set { m_currentHP = value; }
        }

        public string hpBarTitleLocString
        {
            get { return m_bossTitleLocString; }
            set
            {
                // The text is resolved through LocaleBuilder first, so the width of the localized
                // name is known when X is reassigned below.
                m_bossNameText.Text = LocaleBuilder.getString(value, m_bossNameText);
                m_bossTitleLocString = value;
                m_isLongName = false;
                if (m_bossTitleLocString == "LOC_ID_SQUAD_NAME_W04_00a")
                {
                    m_isLongName = true;
                }
                m_bossNameText.X = m_bossNameText.X; // Have to reset this because its position changes depending on the length of the name display and we have to know the length of the name text after it's setted.
            }
        }

        public BossHPBarObj(GameController game)
            : base("BossBar_Frame")
        {
            m_game = game;
            m_back = new BrawlerSpriteObj("BossBar_White");
            // Dark grey tint, shown at .7 opacity.
            m_back.TextureColor = new Color(51, 51, 51);
            m_fill = new BrawlerTextureSpriteObj("BossBar_Fill", game.GraphicsDevice);
            m_whiteFill = new BrawlerTextureSpriteObj("BossBar_White", game.GraphicsDevice);
            m_redFill = new BrawlerTextureSpriteObj("BossBar_White", game.GraphicsDevice);
            m_redFill.TextureColor = new Color(150, 5, 30);
            // The three fill layers are the ones whose sourceRect width is cropped and tweened
            // later; each is converted here right after creation.
            m_fill.ConvertToTexture();
            m_whiteFill.ConvertToTexture();
            m_redFill.ConvertToTexture();
            m_line = new BrawlerSpriteObj("BossBar_Line");
            m_line.TextureColor = Color.Black;
            m_bossNameText = new BrawlerTextObj("LoveYa15");
            m_bossNameText.TextAlign = TextAlign.Right;
            m_bossNameText.WidthAnchorAlign = WidthAlign.Right;
            m_bossNameText.HeightAnchorAlign = HeightAlign.Center;
            m_bossNameText.FontSize = 10;
            m_hpText = new BrawlerTextObj("Banger35");
            m_hpText.forceDraw = true;
            m_hpText.dropShadowOffset = new Vector2(1, 1);
            m_hpText.FontSize = 9;
            m_hpText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Center);

            m_fill.forceDraw = true;
            m_whiteFill.forceDraw = true;
            // Hidden until UpdateBar flashes it on damage.
            m_whiteFill.Opacity = 0;
            m_redFill.forceDraw = true;
            m_back.forceDraw = true;
            m_bossNameText.forceDraw = true;
            m_line.forceDraw = true;
            m_fill.Opacity = .4f;
            m_redFill.Opacity = .4f;
            m_back.Opacity = .7f;

            m_lineHPAmounts = new List<float>();
        }


        /// <summary>
        /// Takes a fraction of the bar width, e.g. .5 puts a line at the middle; an exact duplicate
        /// is ignored so the same line isn't drawn twice.
        /// </summary>
        public void AddHPLineAmount(float percent)
        {
            if (m_lineHPAmounts.Contains(percent) == false)
            {
                m_lineHPAmounts.Add(percent);
            }
        }

        public void ClearHPLineAmounts()
        {
            m_lineHPAmounts.Clear();
        }


        /// <summary>
        /// Collapses the main and red fills to zero width, then tweens both to full width over one
        /// second. Full width is SpriteBounds.Width / ScaleX, the width before scaling. The end
        /// handler is attached to the red fill's tween, the last one started, and calls
        /// TransitionInComplete by name.
        /// </summary>
        public void StartTransitionIn()
        {
            m_transitioning = true;
            CDGRect rect = m_fill.sourceRect;
            m_fill.sourceRect = new CDGRect(rect.X, rect.Y, m_fill.SpriteBounds.Width / m_fill.ScaleX * 0, rect.Height);
            m_redFill.sourceRect = new CDGRect(rect.X, rect.Y, m_fill.SpriteBounds.Width / m_fill.ScaleX * 0, rect.Height);
            Tween.To(m_fill, 1, Ease.Quad.EaseInOut, "sourceRectWidth", m_fill.SpriteBounds.Width / m_fill.ScaleX * 1);
            Tween.To(m_redFill, 1, Ease.Quad.EaseInOut, "sourceRectWidth", m_redFill.SpriteBounds.Width / m_redFill.ScaleX * 1);
            Tween.AddEndHandlerToLastTween(this, "TransitionInComplete");
        }

        /// <summary>
        /// Like StartTransitionIn, but the fills grow only to currentHP / maxHP of the width, e.g.
        /// 300 / 1200 stops at a quarter; maxHP must be nonzero.
        /// </summary>
        public void StartTransitionInFromPercent()
        {
            float percent = currentHP / maxHP;
            m_transitioning = true;
            CDGRect rect = m_fill.sourceRect;
            m_fill.sourceRect = new CDGRect(rect.X, rect.Y, m_fill.SpriteBounds.Width / m_fill.ScaleX * 0, rect.Height);
            m_redFill.sourceRect = new CDGRect(rect.X, rect.Y, m_fill.SpriteBounds.Width / m_fill.ScaleX * 0, rect.Height);
            Tween.To(m_fill, 1, Ease.Quad.EaseInOut, "sourceRectWidth", m_fill.SpriteBounds.Width / m_fill.ScaleX * percent);
            Tween.To(m_redFill, 1, Ease.Quad.EaseInOut, "sourceRectWidth", m_redFill.SpriteBounds.Width / m_redFill.ScaleX * percent);
            Tween.AddEndHandlerToLastTween(this, "TransitionInComplete");
        }

        /// <summary>
        /// Sets m_previousHP to maxHP rather than currentHP. After a partial intro (maxHP 1000,
        /// currentHP 600), the next UpdateBar therefore sees a drop and plays the flash and
        /// red-fill tween toward 60%.
        /// </summary>
        public void TransitionInComplete()
        {
            m_transitioning = false;
            m_previousHP = maxHP;
            m_hpText.Text = ((int)m_previousHP).ToString();
        }

        public void UpdateBar()
        {
            if (m_transitioning == false)
            {
                // Clamped at 1 so HP above max never draws past the bar, e.g. 1500 / 1000 becomes
                // 1.
                float percent = currentHP / maxHP;
                if (percent > 1)
                {
                    percent = 1;
                }
                // AbsSpriteBounds is the scaled on-screen size, so dividing by ScaleX gives source
                // pixels: 400 wide at ScaleX 2 is 200, and 50% HP crops the fill to 100.
                CDGRect boundsRect = m_fill.AbsSpriteBounds;
                CDGRect rect = m_fill.sourceRect;
                m_fill.sourceRect = new CDGRect(rect.X, rect.Y, boundsRect.Width / m_fill.ScaleX * percent, rect.Height);
                // The flash layer tracks the main fill exactly, so the flash covers only the
                // remaining HP.
                m_whiteFill.sourceRect = new CDGRect(rect.X, rect.Y, boundsRect.Width / m_fill.ScaleX * percent, rect.Height);
 
                if (m_previousHP != currentHP)
                {
                    if (disableWhiteFillAnim == false)
                    {
                        // The flash plays only on HP loss; healing skips it but still moves the
                        // red fill.
                        if (m_previousHP > currentHP)
                        {
                            // Stops any running fade first so repeated hits restart the flash
                            // instead of stacking tweens.
                            Tween.StopAllContaining(m_whiteFill, false);

                            m_whiteFill.Opacity = .6f;
                            Tween.To(m_whiteFill, .25f, Ease.Quad.EaseOut, "Opacity", 0);
                        }
                        Tween.StopAllContaining(m_redFill, false);
                        // The red fill waits .25 s, then eases over .5 s to the new width, so the
                        // lost chunk stays red briefly.
                        Tween.To(m_redFill, .5f, Ease.Quad.EaseInOut, "delay", .25f, "sourceRectWidth", boundsRect.Width / m_fill.ScaleX * percent);
                    }
                    else
                    {
                        // With the animation disabled, the red fill snaps straight to the new
                        // width.
                        m_redFill.sourceRectWidth = (boundsRect.Width / m_fill.ScaleX * percent);
                    }
                    
                    m_previousHP = currentHP;
                    // The int cast truncates, e.g. 99.7 HP shows as "99".
                    m_hpText.Text = ((int)m_previousHP).ToString();
                }

                if (disableOpacityChange == false)
                {
                    // The bar's Bounds are shifted by the camera's relative top-left corner and
                    // the bar's position before they are tested against other objects' AbsBounds.
                    CDGRect bounds = Bounds;
                    m_opacityChange = 1;
                    float alpha = .5f;
                    Vector2 screenPos = m_game.Camera.RelTopLeftCorner;
                    bounds.X += screenPos.X + X;
                    bounds.Y += screenPos.Y + Y;

                    bool hasIntersected = false;

                    PlayerManager playerManager = m_game.PlayerManager;
                    // Checks run in order: players, then active enemies, then projectiles. Each
                    // loop stops at the first overlap, and later groups are skipped once one is
                    // found.
                    for (int i = 0; i < playerManager.activePlayerArray_count; i++)
                    {
                        PlayerObj player = playerManager.activePlayerArray[i];
                        CDGRect playerBounds = player.currentPlayerClass.AbsBounds;

                        if (playerBounds.Intersects(bounds) == true)
                        {
                            m_opacityChange = alpha;
                            hasIntersected = true;
                            break;
                        }
                    }

                    if (hasIntersected == false)
                    {
                        // Enemies are only checked when an arena screen exists.
                        ArenaScreen screen = m_game.ScreenManager.arenaScreen;

                        if (screen != null)
                        {
                            int totalEnemies = screen.currentAndGlobalEnemyArray_count;
                            for (int i = 0; i < totalEnemies; i++)
                            {
                                EnemyObj enemy = screen.currentAndGlobalEnemyArray[i];

                                if (enemy.Active == true)
                                {
                                    CDGRect enemyBounds = enemy.AbsBounds;
                                    if (enemyBounds.Intersects(bounds) == true)
                                    {
                                        m_opacityChange = alpha;
                                        hasIntersected = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (hasIntersected == false)
                    {
                        foreach (ProjectileObj projectile in m_game.ProjectileManager.activeObjList)
                        {
                            CDGRect projectileBounds = projectile.AbsBounds;
                            if (projectileBounds.Intersects(bounds) == true)
                            {
                                m_opacityChange = alpha;
                                hasIntersected = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
      

        /// <summary>
        /// Each layer's opacity is multiplied by m_opacityChange only for its own draw and then
        /// restored, so tweens and callers keep seeing the unscaled value. Draw order is back, red
        /// fill, main fill, flash, frame, lines, name, then HP text; the red fill shows only where
        /// it is wider than the main fill.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            float oldOpacity = m_back.Opacity;
            m_back.Opacity = m_back.Opacity * m_opacityChange;
            m_back.Draw(camera, elapsedSeconds);
            m_back.Opacity = oldOpacity;

            oldOpacity = m_redFill.Opacity;
            m_redFill.Opacity = m_redFill.Opacity * m_opacityChange;
            m_redFill.Draw(camera, elapsedSeconds);
            m_redFill.Opacity = oldOpacity;

            oldOpacity = m_fill.Opacity;
            m_fill.Opacity = m_fill.Opacity * m_opacityChange;
            m_fill.Draw(camera, elapsedSeconds);
            m_fill.Opacity = oldOpacity;

            oldOpacity = m_whiteFill.Opacity;
            m_whiteFill.Opacity = m_whiteFill.Opacity * m_opacityChange;
            m_whiteFill.Draw(camera, elapsedSeconds);
            m_whiteFill.Opacity = oldOpacity;

            oldOpacity = Opacity;
            Opacity = Opacity * m_opacityChange;
            // Lines take a quarter of the already dimmed frame opacity, set before the restore so
            // they follow the overlap dimming.
            m_line.Opacity = Opacity * .25f;
            base.Draw(camera, elapsedSeconds);
            Opacity = oldOpacity;

            CDGRect boundsRect = m_fill.AbsSpriteBounds;
            Vector2 pos = new Vector2(boundsRect.X, Y);
            foreach (float percent in m_lineHPAmounts)
            {
                m_line.Position = pos + new Vector2(boundsRect.Width * percent, 0);
                m_line.Draw(camera, elapsedSeconds);
            }

            oldOpacity = m_bossNameText.Opacity;
            m_bossNameText.Opacity = m_bossNameText.Opacity * m_opacityChange;
            m_bossNameText.Draw(camera, elapsedSeconds);
            m_bossNameText.Opacity = oldOpacity;

            // The HP number is drawn only when TrailerEV.displayDebug is on.
            if (TrailerEV.displayDebug == true)
            {
                oldOpacity = m_hpText.Opacity;
                m_hpText.Opacity = m_hpText.Opacity * m_opacityChange;
                m_hpText.Draw(camera, elapsedSeconds);
                m_hpText.Opacity = oldOpacity;
            }
        }


        /// <summary>
        /// Guarded by IsDisposed so a second call does nothing; every child is disposed and nulled
        /// before the base sprite.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_back.Dispose();
                m_back = null;
                m_fill.Dispose();
                m_fill = null;
                m_whiteFill.Dispose();
                m_whiteFill = null;
                m_redFill.Dispose();
                m_redFill = null;
                m_game = null;
                m_bossNameText.Dispose();
                m_bossNameText = null;
                m_hpText.Dispose();
                m_hpText = null;
                m_line.Dispose();
                m_line = null;
                m_lineHPAmounts.Clear();
                m_lineHPAmounts = null;

                base.Dispose();
            }
        }
    }
}
