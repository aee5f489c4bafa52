/*
 * Defines a dog character that reuses the cat enemy's behaviour but is flagged as not an enemy.
 * The constructor sets its identity flags, hit sound and sprite. InitializeData runs the cat's
 * setup and then replaces its size, idle and attack-range values. InitializeLogic lets the cat
 * build its logic, then discards and rebuilds the lick and pet sequences with puppy sounds.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
	public class Enemy_Dog_Basic : Enemy_Cat_Basic
	{
        public Enemy_Dog_Basic(GameController game) : base(game)
        {
            this.Name = "Dog_Basic";
            this.m_objType = 118;
            // The dog is marked as not an enemy, is left out of kill counts, and shows no health
            // bar or arrow indicator.
            this.showHealthBar = false;
            this.killCountable = false;
            this.isNotEnemy = true;
            this.displayArrowIndicator = false;
            this.spawnAnimType = EnemySpawnAnimType.TeleportWithPillar;
            this.m_hitEvent = "event:/SFX/Props/Other/sfx_prop_puppy_hit";
            this.armorSFXStrength = 1f;
            this.landSize = 0;
            this.ChangeSprite("Enemy_Dog_Character");
        }
        protected override void InitializeData()
        {
            // The base call runs first so the values below overwrite the cat's.
            base.InitializeData();
            this.shadowWidth = 40f;
            // The collision ellipse matches the shadow width, so both are 40.
            this.collisionEllipseWidth = this.shadowWidth;
            this.shadowYOffset = 25f;
            this.m_idleDuration = new Vector2(1.25f, 4.25f);
            this.m_attackRangeX = new Vector2(70f, 90f);
            this.m_attackRangeY = new Vector2(-35f, 35f);
        }
        protected override void InitializeLogic()
        {
            // The base call must come first because it sets up m_lickLogic and m_petLogic, which
            // are disposed and replaced below.
            base.InitializeLogic();
            this.m_lickLogic.Dispose();
            this.m_lickLogic = new LogicSet(base.GetType().ToString() + ":m_lickLogic");
            LogicSet.Begin(this.m_lickLogic);
            // Setting speed to zero stops movement while the animation plays.
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", new object[]
            {
                "event:/SFX/Props/Other/sfx_prop_puppy_idle",
                false
            }), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "LickStart", "LickEnd", false, false, true), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "StopAllVocals", new object[]
            {
                FMOD.Studio.STOP_MODE.ALLOWFADEOUT
            }), SequenceType.Serial);
            // Only the lick sequence ends with a cooldown step.
            LogicSet.Add(new CallCooldownAction(this), SequenceType.Serial);
            this.m_lickLogic.Tag = "Tag_UNBREAKABLE";
            LogicSet.End();

            this.m_petLogic.Dispose();
            this.m_petLogic = new LogicSet(base.GetType().ToString() + ":m_petLogic");
            LogicSet.Begin(this.m_petLogic);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", new object[]
            {
                "event:/SFX/Props/Other/sfx_prop_puppy_idle",
                false
            }), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "PetStart", "PetEnd", false, false, true), SequenceType.Serial);
            // The pet animation is queued twice, so it plays twice in a row.
            LogicSet.Add(new PlayAnimationAction(this, "PetStart", "PetEnd", false, false, true), SequenceType.Serial);
            // Vocals fade out after the second pet animation.
            LogicSet.Add(new RunFunctionAction(this, "StopAllVocals", new object[]
            {
                FMOD.Studio.STOP_MODE.ALLOWFADEOUT
            }), SequenceType.Serial);
            LogicSet.End();
        }
	}
}
