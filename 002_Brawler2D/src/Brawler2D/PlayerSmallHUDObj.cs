/*
 * Draws a compact per-player readout of health plus a class-specific counter, refreshed every time
 * it is drawn. The constructor adds two text children, Initialize then picks sprite children out
 * of the container by fixed index, and SetPlayerClass must follow before the first Draw because
 * Update reads the bound player class without a null check. Each frame Update rescales and tints
 * the HP bar, blinks it when low, and shows engineer ammo or tank shield figures in the side
 * counter. Cached last values keep text from being rewritten unless the shown integer changes.
 */
using Microsoft.Xna.Framework;

using JalmeVik;

using Tweener;

namespace Brawler2D
{
    /// <summary>
    /// General class describing a small, per-player HUD that displays health and class-based statistics about the player.
    /// NOTE: For the engineer, ammo is portrayed. For the tank, it is shield health.
    /// </summary>
    public class PlayerSmallHUDObj : BrawlerContainerObj
    {
        /// <summary>
        /// Sprite children resolved in Initialize; they stay null until it runs.
        /// </summary>
        SpriteObj m_specialIcon;
        SpriteObj m_hpBar;
        SpriteObj m_regenLine;
        SpriteObj m_avatar;

        /// <summary>
        /// Last integers written to each text, compared before reassigning Text; m_storedAmount is
        /// shared by the ammo and shield readouts.
        /// </summary>
        BrawlerTextObj m_amountText;
        BrawlerTextObj m_hpAmountText;
        int m_storedAmount;
        int m_storedHPAmount;

        PlayerClassObj m_playerClass;

        /// <summary>
        /// Setup positions of icon and counter, so SetPlayerClass places them from a fixed base and
        /// repeated class switches don't pile up the tank's 5-unit shift.
        /// </summary>
        float m_storedIconX;
        float m_storedTextX;

        /// <summary>
        /// Seconds left before the next low-health blink flip, and whether the bar is currently
        /// shown during blinking.
        /// </summary>
        float m_lowHealthBlinkCounter;
        bool m_hpBarVisibilityToggle;

        public PlayerSmallHUDObj()
            :base("SmallHUD_Container")
        {
            m_amountText = new BrawlerTextObj("Banger35");
            m_amountText.FontSize = 7;
            m_amountText.Text = "30";
            m_amountText.HeightAnchorAlign = HeightAlign.Center;
            m_amountText.outlineWidth = 1;
            m_amountText.outlineColour = new Color(51, 51, 51);
            m_amountText.Position = new Vector2(12, 2);
            m_storedTextX = m_amountText.X;
            AddChild(m_amountText);

            m_hpAmountText = new BrawlerTextObj("Banger35");
            m_hpAmountText.FontSize = 5;
            m_hpAmountText.Text = "30";
            m_hpAmountText.HeightAnchorAlign = HeightAlign.Bottom;
            m_hpAmountText.WidthAnchorAlign = WidthAlign.Right;
            m_hpAmountText.TextAlign = TextAlign.Right;
            m_hpAmountText.outlineWidth = 1;
            m_hpAmountText.outlineColour = new Color(51, 51, 51);
            m_hpAmountText.Position = new Vector2(27, 1);
            AddChild(m_hpAmountText);
        }

        public void Initialize()
        {
            // These indexes depend on the child order of the container, so reordering its children
            // breaks every lookup here.
            m_specialIcon = GetChildAt(5) as SpriteObj;
            m_storedIconX = m_specialIcon.X;
            m_hpBar = GetChildAt(1) as SpriteObj;
            m_regenLine = GetChildAt(2) as SpriteObj;
            m_avatar = GetChildAt(4) as SpriteObj;

            float hpBarWidth = m_hpBar.SSWidth;
            // Places the regen marker at 40% of the bar width, one unit left of the bar's X; for a
            // 50-wide bar at X 10 that is 10 - 1 + 20 = 29.
            m_regenLine.X = m_hpBar.X - 1;
            m_regenLine.X += (hpBarWidth * (0.40f));
        }

        /// <summary>
        /// The stat can be changed when the player picks up a skill item. Use this method to change the visibility and position of the regen line.
        /// </summary>
        public void RefreshRegenLine()
        {
            if (m_playerClass != null)
            {
                //Get the current amount of regen that the player has. Start the line at the x position + (0.4 + the regen stat).
                float n = 0;
                // The regen bonus is read from the host player, not from the player bound to this
                // HUD; with no host player it stays 0.
                PlayerObj p = m_playerClass.Game.PlayerManager.hostPlayer;
                if (p != null)
                {
                    n = p.GetSkillAmount(SkillType.HP_Max_Regen_All);
                }

                //THE PROBLEM: The Image won't use the determined width if the Scale doesn't equal one. So: set the scale to one, do calcs, and revert scale to old value!
                Vector2 oldScale = m_hpBar.Scale;
                m_hpBar.Scale = new Vector2(1, 1); //Set the scale to 1.

                float hpBarWidth = m_hpBar.SSWidth;
                m_regenLine.X = m_hpBar.X - 1;
                // For example a 50-wide bar at X 10 with n = 0.1 puts the line at 9 + 50 * 0.5 =
                // 34.
                m_regenLine.X += (hpBarWidth * (0.40f + n));

                m_hpBar.Scale = oldScale;
            }
        }

        /// <summary>
        /// Sets the associated player object.
        /// </summary>
        public void SetPlayerClass(PlayerClassObj playerClass)
        {
            m_playerClass = playerClass;

            // Fighter and Sniper hide the counter; a class type outside these cases keeps the
            // previous avatar and icon state.
            switch (m_playerClass.classType)
            {
                case ClassType.Engineer:
                    m_avatar.ChangeSprite("SmallHUD_EngineerAvatar");
                    m_specialIcon.ChangeSprite("SmallHUD_EngineerBulletIcon");
                    m_specialIcon.Visible = true;
                    m_amountText.Visible = true;
                    m_specialIcon.X = m_storedIconX;
                    m_amountText.X = m_storedTextX;
                    break;
                case ClassType.Fighter:
                    m_avatar.ChangeSprite("SmallHUD_FighterAvatar");
                    m_specialIcon.Visible = false;
                    m_amountText.Visible = false;
                    break;
                case ClassType.Sniper:
                    m_avatar.ChangeSprite("SmallHUD_SniperAvatar");
                    m_specialIcon.Visible = false;
                    m_amountText.Visible = false;
                    break;
                case ClassType.Tank:
                    m_avatar.ChangeSprite("SmallHUD_TankAvatar");
                    m_specialIcon.ChangeSprite("SmallHUD_TankShieldIcon");
                    m_specialIcon.Visible = true;
                    m_amountText.Visible = true;
                    m_specialIcon.X = m_storedIconX - 5;
                    m_amountText.X = m_storedTextX - 5;
                    break;
                default:
                    break;
            }
            // Update reassigns this tint every frame, so it only matters until the first draw.
            m_hpBar.TextureColor = playerClass.classColour;

            // Recomputed here because the bar's scale and the host's regen may have changed since
            // Initialize.
            RefreshRegenLine();
        }

        public void Update(float elapsedSeconds)
        {
            // The cast truncates, so 7.9 health reads 7.
            int hpAmount = (int)m_playerClass.CurrentHealth;
            if (hpAmount >= 0 && hpAmount < 1) //Edge case: 0.5 health? Just display "1".
            {
                hpAmount = 1;
            }
            if (m_storedHPAmount != hpAmount)
            {
                m_hpAmountText.Text = hpAmount.ToString();
            }
            m_storedHPAmount = hpAmount;

            // Fraction of full health drives the bar width; 30 of 100 gives ScaleX 0.3, which is
            // below 0.40 and starts the blink.
            float newHpScaleX = m_playerClass.CurrentHealth / m_playerClass.MaxHealth;
            m_hpBar.ScaleX = newHpScaleX;

            // Tints and visibility are reset each frame before the status checks, so a gray or red
            // tint lasts only while its condition holds.
            m_amountText.TextureColor = Color.White;
            m_hpBar.TextureColor = m_playerClass.classColour;
            m_hpBar.Visible = true;
            if (m_playerClass.hasStatusEffect(StatusEffect.ArmorShred))
            {
                m_hpBar.TextureColor = Color.Gray;
            }

            // The red tint overrides the gray armor-shred tint. Visibility flips every 0.1
            // seconds; while animation is paused the counter stops, freezing the bar in whichever
            // state it had.
            if (newHpScaleX < 0.40f)
            {
                m_hpBar.TextureColor = Color.Red;

                m_hpBar.Visible = m_hpBarVisibilityToggle;

                // The toggle is applied above before it flips, so a change shows on the following
                // frame.
                if (IsAnimationPaused == false)
                {
                    if (m_lowHealthBlinkCounter > 0)
                    {
                        m_lowHealthBlinkCounter -= elapsedSeconds;
                    }
                    else
                    {
                        m_hpBarVisibilityToggle = !m_hpBarVisibilityToggle;
                        m_lowHealthBlinkCounter = 0.1f;
                    }
                }
            }

            // Red at zero ammo, green at full; in between the white set earlier remains.
            if (m_playerClass.classType == ClassType.Engineer)
            {
                PlayerClassObj_Engineer engineerObj = (PlayerClassObj_Engineer)m_playerClass;
                int ammo = engineerObj.currentAmmo;
                int maxAmmo = engineerObj.maxAmmo;
                if (m_storedAmount != ammo)
                {
                    m_amountText.Text = ammo.ToString();
                }
                m_storedAmount = ammo;
                if (ammo <= 0)
                {
                    m_amountText.TextureColor = Color.Red;
                }
                else if (ammo >= maxAmmo)
                {
                    m_amountText.TextureColor = Color.LimeGreen;
                }
            }
            else if (m_playerClass.classType == ClassType.Tank)
            {
                PlayerClassObj_Tank tankObj = (PlayerClassObj_Tank)m_playerClass;

                if (tankObj.shieldIsBroken == false)
                {
                    int shieldHealth = (int)tankObj.shieldCurrentHealth; //Lose the decimal places.
                    if (tankObj.shieldCurrentHealth > 0 && tankObj.shieldCurrentHealth < 1) //Edge case: Shield health will be between 0 (exclusive) and 1 (exclusive): Never show 0 in this case: Just show 1.
                    {
                        shieldHealth = 1;
                    }
                    if (m_storedAmount != shieldHealth)
                    {
                        m_amountText.Text = shieldHealth.ToString();
                    }
                    m_storedAmount = shieldHealth;

                    int maxHealth = (int)tankObj.shieldMaxHealth;
                    // Compared after truncation, so 99.5 of a 100 max shows 99 and stays white.
                    if (shieldHealth >= maxHealth)
                    {
                        m_amountText.TextureColor = Color.LimeGreen;
                    }
                }
                else //If the shield is broken...
                {
                    // While broken, the counter shows how much shield has come back rather than
                    // the current shield health.
                    m_amountText.TextureColor = Color.Red;

                    //Do shield regeneration calcs.
                    float percent = 1 - (tankObj.shieldRegenCounter / 16.5f);
                    float percentHealth = percent * tankObj.shieldMaxHealth;
                    int percentAmount = (int)percentHealth;
                    if (percentHealth > 0 && percentHealth < 1) //Edge case: Shield health will be between 0 (exclusive) and 1 (exclusive): Never show 0 in this case: Just show 1.
                    {
                        percentAmount = 1;
                    }
                    if (m_storedAmount != percentAmount)
                    {
                        m_amountText.Text = percentAmount.ToString();
                    }
                    m_storedAmount = percentAmount;
                }
            }
        }

        public void RunTankShieldBreakAnimation()
        {
            // Stopping earlier tweens on the text lets a repeated break restart the pop from 1.5
            // scale, which shrinks back to 1 over 0.15 seconds.
            Tween.StopAllContaining(m_amountText, false);
            m_amountText.Scale = new Vector2(1.5f);
            Tween.To(m_amountText, 0.15f, Tween.EaseNone, "ScaleX", 1, "ScaleY", 1);

            GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/sfx_char_gen_spell_cast_cd", m_playerClass, false, false);
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // Update runs inside Draw, so the HUD only tracks the player while it is being drawn.
            Update(elapsedSeconds);
            base.Draw(camera, elapsedSeconds);
        }
    }
}
