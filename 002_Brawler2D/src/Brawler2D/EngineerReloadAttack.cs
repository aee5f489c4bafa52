/*
 * Runs the engineer's reload as a logic set that applies an optional haste buff, starts the
 * source's reload counter and drops a spent clip sprite, in that order. Two properties compare the
 * source's current frame with animation labels so callers can tell when the clip is reloaded and
 * when the animation is over. Each property uses the standing labels when CurrentSpeed is zero and
 * the running labels otherwise. RefreshAmmo refills ammo to the maximum and also drops a clip.
 */
using System;
using JalmeVik;
using Tweener;
using Microsoft.Xna.Framework
;using cs.Blit;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    class EngineerReloadAttack : BaseAttack
    {
        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, there are two cases. Standing, it is true from
        /// 7 frames after ReloadStart through ReloadEnd; with ReloadStart at 40, that is frame 47
        /// onward. Moving, it is true from 7 frames after ReloadRunStart, with no upper bound.
        /// </summary>
        public Boolean ReloadClipDone
        {
            get
            {
                return
                source.CurrentSpeed == 0 &&
                source.CurrentFrame >= source.GetFrameFromLabel("ReloadStart") + 7 &&
                source.CurrentFrame <= source.GetFrameFromLabel("ReloadEnd") ||
                source.CurrentSpeed != 0 &&
                source.CurrentFrame >= source.GetFrameFromLabel("ReloadRunStart") + 7;
            }
        }

        /// <summary>
        /// A change of speed partway through switches which end label is tested.
        /// </summary>
        public Boolean ReloadAnimationDone
        {
            get
            {
                return
                source.CurrentSpeed == 0 &&
                source.CurrentFrame >= source.GetFrameFromLabel("ReloadEnd") ||
                source.CurrentSpeed != 0 &&
                source.CurrentFrame >= source.GetFrameFromLabel("ReloadRunEnd");
            }
        }

        public EngineerReloadAttack(PlayerClassObj_Engineer source, String name)
            : base(source, name)
        {
        }

        /// <summary>
        /// The steps run serially in the order added.
        /// </summary>
        public override void InitializeLogic()
        {
            LogicSet.Begin(m_normalAttackLS);
            LogicSet.Add(new RunFunctionAction(this, "ApplyHaste", new Object[] {}), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(source, "StartReloadCounter", new Object[] { }),
                SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "DropAmmoClip", new Object[] { }),
                SequenceType.Serial);
            LogicSet.End();
        }

        public void ApplyHaste()
        {
            // The skill amount is also the haste strength; zero or less skips the status effect.
            float hasteAmount = (m_source.player.GetSkillAmount(SkillType.Eng_Reload_Buff));
            if (hasteAmount > 0)
            {
                m_source.ApplyStatusEffect(m_source, StatusEffect.Haste, hasteAmount, true);
            }
        }

        public void RefreshAmmo()
        {
            // This local hides the inherited source member so that m_source can be read as the
            // engineer, which holds the ammo fields.
            PlayerClassObj_Engineer source = m_source as PlayerClassObj_Engineer;
            source.currentAmmo = source.maxAmmo;
            DropAmmoClip();
        }

        public void DropAmmoClip()
        {
            BrawlerSpriteObj sprite = source.Game.SpriteManager.GetLayeredSprite("PlayerEngineer_BulletShell");
            sprite.Scale = new Vector2(2.5f);
            sprite.applyBounce = true;
            // The shell sits just above the player's layer so it draws in front, and lockLayer
            // keeps it there.
            sprite.Layer = source.AbsLayer + 0.0001f;
            sprite.hasShadow = true;
            sprite.shadowWidth = 7;
            sprite.shadowYOffset = 1;
            sprite.lockLayer = true;
            sprite.disableAutoKill = true;
            sprite.AccelerationY = 0;
            sprite.AccelerationX = 0;
            sprite.bounciness = 0.3f;
            // The shell starts 15 units behind the facing side; a player at (100,200) with no flip
            // drops it at (85,207).
            Vector2 offset = new Vector2(-15, 7);
            if (source.Flip == SpriteEffects.FlipHorizontally)
                offset.X = 15;
            sprite.Position = source.Position + offset;
            // The spin is random in 1000–2000 and is negated when the player faces without flip,
            // so the shell turns opposite to the facing.
            sprite.rotationSpeed = RNG.get(133).RandomInt(1000, 2000);
            sprite.TextureColor = Color.Gray;
            if (source.Flip == SpriteEffects.None)
            {
                sprite.rotationSpeed = -sprite.rotationSpeed;
                sprite.AccelerationX = -sprite.AccelerationX;
            }
            // The bounce floor is the bottom of the player's sprite bounds, so the shell lands at
            // the player's feet.
            sprite.groundLevel = source.AbsSpriteBounds.Bottom;
            // With auto kill disabled above, this scheduled DestroyObj call is what removes the
            // shell after 2.0.
            Tweener.Tween.RunFunction(2.0f, source.Game.SpriteManager, "DestroyObj",
                new Object[] { SpriteEnum.SpriteLayered, sprite });
        }

        /// <summary>
        /// Only these three input locks are released here, not all locks.
        /// </summary>
        public override void CancelAttack()
        {
            source.player.inputMap.SetLock(PlayerAction.Attack, false);
            source.player.inputMap.SetLock(PlayerAction.SpecialR, false);
            source.player.inputMap.SetLock(PlayerAction.SpellY, false);
            base.CancelAttack();
        }
    }
}
