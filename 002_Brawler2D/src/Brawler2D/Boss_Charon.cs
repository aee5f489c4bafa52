/*
 * Runs a boss fight as scripted action sequences (logic sets) for spells, a dash strike, teleport
 * dodges, clone summoning, a doom mark and screen curses, with weighted logic blocks choosing
 * among them. The constructor, LoadContent, InitializeData and InitializeLogic build these in
 * turn. On the master peer, ChooseLogic compares current health with the fractions in
 * m_healthLBMod. Each time one is crossed, ApplyPhase forces a curse or minion summon and advances
 * m_healthModIndex, which also picks the clone counts SummonClone uses. Update ramps the doom
 * sound, ticks the curse timer and ends dodges by distance, and a scripted death sequence refills
 * health, plays dialogue and a coin drop, then removes the boss.
 */
using System;
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JalmeVik;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;
using cs.Blit;
using System.Collections.Generic;
using System.Linq;
using FMOD.Studio;
using static BlitNet;

namespace Brawler2D
{
    public class Boss_Charon : EnemyObj, IDodgableObj, IGoldDropEnemyObj
    {
        /// <summary>
        /// Caps handed to SpawnRPEnemies by SummonClone. Each array is indexed by active player
        /// count minus one, so it covers one to four players. The array is chosen from
        /// m_healthModIndex, so phase4 applies once all four health thresholds have been crossed.
        /// </summary>
        protected int[] rp_summon_cap_phase0 = new int[] { 1, 1, 2, 2};
        protected int[] rp_summon_cap_phase1 = new int[] { 2, 2, 2, 3};
        protected int[] rp_summon_cap_phase2 = new int[] { 2, 3, 3, 3 };
        protected int[] rp_summon_cap_phase3 = new int[] { 2, 2, 3, 3 };
        protected int[] rp_summon_cap_phase4 = new int[] { 5, 5, 5, 5 };
        /// <summary>
        /// InitializeData multiplies this by the clone's summon value to set maxRPEnemySummonValue.
        /// </summary>
        protected float m_maxEnemySummonValue = 5; //Max Summon Points This Boss Can Summon

        /// <summary>
        /// One-type lists given to the enemy manager. LoadContent turns each into a summon list
        /// index, which SummonClone, SummonMinions and the death sequence then use.
        /// </summary>
        List<EnemyType> SUMMON_LIST = new List<EnemyType>() { EnemyType.Boss_Charon_Clone };
        List<EnemyType> SUMMON_LIST2 = new List<EnemyType>() { EnemyType.Boss_Charon_Dementia };

        /// <summary>
        /// SummonMinions packs these into one Vector2 as the minimum and maximum spawn distance.
        /// </summary>
        private const float MIN_SUMMON_DISTANCE = 425;
        private const float MAX_SUMMON_DISTANCE = 600;

        /// <summary>
        /// Level difference passed to every SpawnRPEnemies call made by this class.
        /// </summary>
        protected int m_summonLevelDifference;
        protected LogicSet m_summonShield;
        /// <summary>
        /// Cooldown for m_summonShield, registered by AddLSCooldownAction right after the shield is
        /// applied. The shield value and delay are used by ApplyCustomShield and by the waits on
        /// both sides of that call.
        /// </summary>
        protected float m_summonShieldCD = 25;
        protected float m_summonShieldHP = 0.0275f;
        protected float m_summonShieldDelay = 0.15f;
        protected ShieldRotationType shieldType = ShieldRotationType.Random;

        /// <summary>
        /// Summon list indices returned by GenerateRPEnemies in LoadContent. They are only assigned
        /// when m_objType is Boss_Charon and otherwise keep their default.
        /// </summary>
        int m_summonListIndex;
        int m_summonListIndex2;

        protected LogicSet m_summonEnemiesLS;
        /// <summary>
        /// Knockdown response block that ApplyPhase(3) switches in. It holds the same three get-up
        /// sets as the first knockdown block, but it is reweighted so the get-up clone summon no
        /// longer runs.
        /// </summary>
        protected LogicBlock m_knockdownLB2;
        protected LogicBlock m_meleeLB;
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;
        protected LogicBlock m_cooldownLB;

        protected LogicSet m_castCurseLS;
        protected LogicSet m_castFireballLS;
        protected LogicSet m_castIceballLS;
        protected LogicSet m_castEarthLS;
        protected LogicSet m_meleeAttackLS;
        protected LogicSet m_dodgeSpawnLS;
        protected LogicSet m_getUpDodgeSpawnLS;
        protected LogicSet m_castDoomLS;

        /// <summary>
        /// Single-set blocks that ApplyPhase runs, one per health threshold. The first three run
        /// m_castCurseLS and the fourth runs m_summonEnemiesLS.
        /// </summary>
        protected LogicBlock m_switchMode1LB;
        protected LogicBlock m_switchMode2LB;
        protected LogicBlock m_switchMode3LB;
        protected LogicBlock m_switchMode4LB;

        //Values changed upon different boss phases.
        float[] m_charonCloneSummonMod_phase0 = new float[] { 1, 1, 2, 2 };
        /// <summary>
        /// Like the phase0 row above, each row gives SummonClone its loop count for one to four
        /// players. For example, phase2 with three players reads index 2 and summons 3 clones.
        /// </summary>
        float[] m_charonCloneSummonMod_phase1 = new float[] { 1, 2, 2, 3 };
        float[] m_charonCloneSummonMod_phase2 = new float[] { 2, 2, 3, 3 };
        float[] m_charonCloneSummonMod_phase3 = new float[] { 2, 2, 3, 3 };
        float[] m_charonCloneSummonMod_phase4 = new float[] { 5, 5, 5, 5 };
        /// <summary>
        /// InitializeData rescales this with ApplySummonCDMod. The dodge-spawn sets copy the value
        /// when InitializeLogic builds them, so the rescale only reaches them if it runs first.
        /// </summary>
        protected float m_dodgeSpawnCD = 17.5f;
        /// <summary>
        /// Together, speed and distance fix how long a dodge lasts. At 750 units per second over
        /// 425 units, UpdateCurse clears isDodging after about 0.57 seconds of travel.
        /// </summary>
        protected float m_dodgeSpeed = 750;
        protected float m_dodgeDistance = 425;
        protected float m_dodgeExitDelay = 0.075f;
        protected float m_getUpDodgeDownDuration = 0.2f;
        protected float m_summonAmount = 5;

        protected float m_textDisplayDuration = 2.5f;
        /// <summary>
        /// Selects the curse CastCurse applies when it is given None: 1 is Glaucoma, 2 is
        /// ColourBlindness and 3 is Vertigo. ApplyPhase sets it just before each curse cast.
        /// </summary>
        protected int m_curseSelector = 1;
        protected float m_curseAnimationSpeed = 1 / 18f;
        protected float m_curseTellDelay = 1.75f;
        protected float m_curseExitDelay = 0.5f;
        /// <summary>
        /// Fallback curse timer. CastCurse replaces it with the type-specific duration below only
        /// when the arena is Level_W04_TitanBoss_01; on any other screen this 15-second value
        /// stands.
        /// </summary>
        protected float m_curseDuration = 15;
        protected float m_curseGlaucomaDuration = 75;
        protected float m_curseColourBlindnessDuration = 75;
        protected float m_curseVertigoDuration = 50;
        protected float m_curseLaughDuration = 2;
        protected float m_curseCastCD = 40;

        /// <summary>
        /// Used by the fireball, iceball and earth sets while the orb charges. The stun and
        /// knockdown defenses are raised to 8 for the cast and restored from the stored values
        /// afterwards.
        /// </summary>
        protected float m_castingAnimationSpeed = 1 / 16f;
        protected byte m_castingStunDefense = 8;
        protected byte m_castingKnockdownDefense = 8;
        protected float m_castingTellDuration = 1.25f;
        protected float m_castingExitDuration = 0.85f;

        protected float m_fireballSpeed = 400;
        protected float m_fireballScale = 2.5f;
        protected float m_fireballAnimationSpeed = 1 / 18f;

        protected float m_iceballSpeed = 400;
        /// <summary>
        /// Size of the iceball ring. InitializeLogic steps the angle by 360 / 18 = 20 degrees per
        /// projectile.
        /// </summary>
        protected int m_iceballAmount = 18;
        protected float m_iceballScale = 2;
        protected float m_iceballAnimationSpeed = 1 / 18f;

        protected float m_castingEarthPillarTellDuration = 0.75f;
        /// <summary>
        /// Scale of the earth pillar projectile. The reticle width sets the ground marker's width
        /// in CastSpell, the delay is the gap between marker and pillar, and the duration is how
        /// long the pillar stands before DestroyPillar.
        /// </summary>
        protected Vector2 m_earthPillarScale = new Vector2(3, 6);
        protected float m_earthPillarAnimationSpeed = 1 / 18f;
        protected float m_earthPillarReticleWidth = 125;
        protected float m_earthPillarDelay = 0.75f;
        protected float m_earthPillarDuration = 0.05f;

        /// <summary>
        /// The delay is split into two halves around the final turn to face the target. The dash
        /// lasts distance / speed = 265 / 750 ≈ 0.353 seconds.
        /// </summary>
        protected float m_meleeAttackDelay = 0.4f;
        protected float m_meleeAttackSpeed = 750;
        protected float m_meleeAttackDistance = 265;
        protected float m_meleeAttackAnimationSpeed = 1 / 30f;
        protected float m_meleeAttackExitDelay = 0.25f;
        protected byte m_meleeAttackStunDefense = 8;
        protected byte m_meleeAttackKnockdownDefense = 8;

        /// <summary>
        /// The tell covers the doom text and the prep sound. The cast duration is also the length
        /// of the Doom status that ApplyDoom applies, and the exit duration pads the wait before
        /// the cooldown.
        /// </summary>
        protected float m_doomCastTellDelay = 2.25f;
        protected float m_doomCastDuration = 0.65f;
        protected float m_doomCastExitDuration = 0.65f;
        protected float m_doomLaughDuration = 2;
        protected float m_doomCastCD = 18.5f;

        protected float m_invulnShieldDuration = 10;

        /// <summary>
        /// Health fractions that start each phase. ChooseLogic calls ApplyPhase(i) once
        /// CurrentHealth falls below m_healthLBMod[i] * MaxHealth, for i from 0 to 3.
        /// </summary>
        protected float[] m_healthLBMod = new float[] { 0.8f, 0.6f, 0.4f, 0.2f };
        /// <summary>
        /// Exposed through goldDropHealthValues for the gold-drop interface, with the same
        /// fractions as the phase thresholds.
        /// </summary>
        protected float[] m_goldDropHealthValues = new float[] { 0.8f, 0.6f, 0.4f, 0.2f };
        
        protected float m_goldDropSummonValue = 10;

        /// <summary>
        /// Defense values captured after base.InitializeData. The logic sets and Reset write them
        /// back after defenses have been raised temporarily.
        /// </summary>
        protected byte m_storedKnockdownDefense;
        protected byte m_storedStunDefense;

        protected float m_curseCastInvulnDuration;
        SpellType m_currentSpell = SpellType.None;

        protected float m_doomCastInvulnDuration;
        /// <summary>
        /// Doom prep sound and its progress. Update adds elapsed time to m_doomSFXCounter and feeds
        /// counter / duration to the event's doom_time parameter until it reaches the duration.
        /// </summary>
        EventInstance m_doomPrepSFX;
        float m_doomSFXCounter = 0;
        float m_doomSFXDuration = 0;
        /// <summary>
        /// Sound started by the most recent ShootEarth call and stopped by DestroyPillar.
        /// </summary>
        EventInstance m_earthSFX;

        /// <summary>
        /// Seconds left on the active curse. UpdateCurse only counts this down while m_currentCurse
        /// is not None.
        /// </summary>
        float m_curseCounter = 0;
        CurseType m_currentCurse = CurseType.None;

        /// <summary>
        /// Charging orb. Draw renders it after the boss, BeginSpellAnimation shows it, HideOrb
        /// hides it, and CastSpell launches projectiles from its position.
        /// </summary>
        BrawlerSpriteObj m_orbSprite;

        /// <summary>
        /// Dodge sets this true and UpdateCurse sets it false once m_dodgeDistanceCounter reaches
        /// m_dodgeDistance. The dodge logic sets wait on it through PropertyValueReachedAction.
        /// </summary>
        bool m_isDodging = false;
        float m_dodgeDistanceCounter = 0;

        /// <summary>
        /// Number of health thresholds already crossed, from 0 to 4. ApplyPhase sets it to x + 1,
        /// and SummonClone reads it to choose the phase arrays.
        /// </summary>
        protected int m_healthModIndex = 0;

        /// <summary>
        /// True from a successful PerformGoldDropCheck until the next ApplyPhase. While it is set,
        /// GetTotalDamageDealt returns a quarter of the base value, and ChooseLogic clears it if a
        /// cooldown is running.
        /// </summary>
        protected bool m_changingStates = false;
        public float[] goldDropHealthValues { get { return m_goldDropHealthValues; } set { m_goldDropHealthValues = value; } }
        public float goldDropSummonValue { get { return m_goldDropSummonValue; } set { m_goldDropSummonValue = value; } }

        /// <summary>
        /// PropertyValueReachedAction watches this property through the string "isDodging", so
        /// renaming it breaks the dodge sets.
        /// </summary>
        public bool isDodging { get { return m_isDodging; } set { m_isDodging = value; } }

        /// <summary>
        /// Camera position saved by TakeCameraControl and tweened back to by ResetCameraPosition.
        /// </summary>
        Vector2 m_storedCameraPos;

        public enum CurseType
        {
            None,
            Glaucoma,
            Vertigo,
            ColourBlindness
        }

        public enum SpellType
        {
            None,
            Fire,
            Earth,
            Ice,
        }

        /// <summary>
        /// Copy of m_statusEffectDurations taken before a teleport. A duration's position in the
        /// list is its StatusEffect value, and RestoreAllStatusEffects reapplies every entry except
        /// index 0.
        /// </summary>
        List<float> m_storedStatusEffects;

        /// <summary>
        /// Looping coin-drop sound. RunCoinAnimation2 and Dispose stop it.
        /// </summary>
        EventInstance m_coinSFXLoop;

        /// <summary>
        /// Sets identity, boss flags and sound events, and creates the four phase blocks that
        /// InitializeLogic fills. The invulnerability durations are computed here from the field
        /// defaults, so later edits to those timing fields do not change them.
        /// </summary>
        public Boss_Charon(GameController game) : base(game, "Enemy_Charon_Character")
        {
            Name = "Charon";
            m_objType = (int)EnemyType.Boss_Charon;

            showHealthBar = false;
            spawnAnimType = EnemySpawnAnimType.None;
            isBoss = true;

            m_switchMode1LB = new LogicBlock(m_rng);
            m_switchMode2LB = new LogicBlock(m_rng);
            m_switchMode3LB = new LogicBlock(m_rng);
            m_switchMode4LB = new LogicBlock(m_rng);

            // The doom invulnerability covers the whole cast plus a margin: 0.65 + 2.25 + 0.65 +
            // 0.5 = 4.05 seconds.
            m_doomCastInvulnDuration = m_doomCastDuration + m_doomCastTellDelay + m_doomCastExitDuration + 0.5f;
            // The curse invulnerability covers tell plus exit: 1.75 + 0.5 = 2.25 seconds.
            m_curseCastInvulnDuration = m_curseTellDelay + m_curseExitDelay;

            m_hitEvent = "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_hit";
            m_killEvent = "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_killed";
            m_storedStatusEffects = new List<float>();
        }

        /// <summary>
        /// Iterator that yields null after each loading step so the caller can spread loading over
        /// frames. It loads the boss sheet before ChangeSprite uses it and calls base.LoadContent
        /// last.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            // Every Charon and his clones are drawn with the Enemy_Charon_Character of the Boss_Charon spritesheet
            foreach (var item in Game.EnemyManager.LoadEnemySpriteSheetIfNeeded(EnemyType.Boss_Charon))
                yield return null;
            ChangeSprite("Enemy_Charon_Character");
            foreach (var item in Game.EnemyManager.LoadEnemiesSpriteSheetsIfNeeded(SUMMON_LIST, SUMMON_LIST2))
                yield return null;

            // Only an object whose type id is Boss_Charon registers the summon lists. The count of
            // 5 matches the one the death sequence passes to KillAllRPEnemies.
            if (m_objType == (int)EnemyType.Boss_Charon)
            {
                m_summonListIndex = Game.EnemyManager.GenerateRPEnemies(SUMMON_LIST, 5);
                m_summonListIndex2 = Game.EnemyManager.GenerateRPEnemies(SUMMON_LIST2, 5);
            }

            // The orb starts hidden and only appears during BeginSpellAnimation.
            m_orbSprite = new BrawlerSpriteObj("Projectile_CharonOrb_Sprite");
            m_orbSprite.isPixelSprite = true;
            m_orbSprite.AnimationSpeed = 0.05f;
            m_orbSprite.Visible = false;

            foreach (var item in base.LoadContent())
                yield return null;
        }

        /// <summary>
        /// Sets shadow and collision sizes, captures the configured defenses, scales the
        /// dodge-spawn cooldown and sizes the summon budget from the clone's data.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 65;
            collisionEllipseWidth = 65;
            shadowYOffset = 25;

            // Read after base.InitializeData so these hold the configured defenses. The logic sets
            // copy them at build time, so they must be set before InitializeLogic runs.
            m_storedKnockdownDefense = knockdownDefense;
            m_storedStunDefense = stunDefense;

            m_dodgeSpawnCD = ApplySummonCDMod(m_dodgeSpawnCD);

            EnemyData data = EnemyEV.EnemyData["Charon_Clone"];
            // For example, a clone summonValue of 2 gives 5 * 2 = 10 summon points.
            maxRPEnemySummonValue = m_maxEnemySummonValue * data.summonValue;
            immuneToStopAndDizzy = true;
        }

        /// <summary>
        /// Builds every logic set between LogicSet.Begin and End, then wires the sets into weighted
        /// blocks. Properties and methods are named by string, so any renamed member must also
        /// change here. Field values such as m_storedAnimSpeed and the stored defenses are copied
        /// when each action is created.
        /// </summary>
        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            // Curse cast. It clears any active curse, roots the boss and locks its facing, and
            // makes it invincible for 2.25 seconds. It flashes the screen after the 1.75-second
            // tell, lets CastCurse pick the curse, then laughs and calls the cooldown.
            m_castCurseLS = new LogicSet(GetType() + ":m_castCurseLS");
            LogicSet.Begin(m_castCurseLS);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new RunFunctionAction(this, "DisableCurse"));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new RunFunctionAction(this, "ApplyStatusEffect", new object[] { this, StatusEffect.Invincible, m_curseCastInvulnDuration, true }));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_curseAnimationSpeed));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_trait_prep", this));
            LogicSet.Add(new PlayAnimationAction(this, "ChannelTellStart", "ChannelTellEnd", false, false, false));
            LogicSet.Add(new PlayAnimationAction(this, "ChannelLoopStart", "ChannelLoopEnd", true, false, false));
            LogicSet.Add(new DelayAction(m_curseTellDelay));
            LogicSet.Add(new RunFunctionAction(this, "FlashScreen"));
            LogicSet.Add(new DelayAction(0.1f));
            // Passing None makes CastCurse choose from m_curseSelector, which ApplyPhase set just
            // before running this set.
            LogicSet.Add(new RunFunctionAction(this, "CastCurse", CurseType.None));
            LogicSet.Add(new DelayAction(m_curseExitDelay));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_trait_end", this));
            LogicSet.Add(new PlayAnimationAction(this, "ChannelExitStart", "ChannelExitEnd", false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new PlayAnimationAction(this, "LaughLoopStart", "LaughLoopEnd", true, false, false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_laugh", this));
            LogicSet.Add(new DelayAction(m_curseLaughDuration));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Summon cast for the last phase. It follows the curse set's timing, but it calls
            // SummonMinions in place of CastCurse and shows the dementia text.
            m_summonEnemiesLS = new LogicSet(GetType() + ":m_summonEnemiesLS");
            LogicSet.Begin(m_summonEnemiesLS);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new RunFunctionAction(this, "DisableCurse"));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new RunFunctionAction(this, "ApplyStatusEffect", new object[] { this, StatusEffect.Invincible, m_curseCastInvulnDuration, true }));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_curseAnimationSpeed));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_trait_prep", this));
            LogicSet.Add(new PlayAnimationAction(this, "ChannelTellStart", "ChannelTellEnd", false, false, false));
            LogicSet.Add(new PlayAnimationAction(this, "ChannelLoopStart", "ChannelLoopEnd", true, false, false));
            LogicSet.Add(new DelayAction(m_curseTellDelay));
            // Waits an extra half second after the curse tell before the flash.
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new RunFunctionAction(this, "FlashScreen"));
            LogicSet.Add(new DelayAction(0.1f));
            LogicSet.Add(new RunFunctionAction(this, "SummonMinions"));
            LogicSet.Add(new RunFunctionAction(this, "DisplayArenaText", new object[] { "LOC_ID_MISC_CHARON_DEMENTIA", m_textDisplayDuration }));
            LogicSet.Add(new DelayAction(m_curseExitDelay));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_trait_end", this));
            LogicSet.Add(new PlayAnimationAction(this, "ChannelExitStart", "ChannelExitEnd", false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new PlayAnimationAction(this, "LaughLoopStart", "LaughLoopEnd", true, false, false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_laugh", this));
            LogicSet.Add(new DelayAction(m_curseLaughDuration));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Fires three aimed fireballs 0.5 seconds apart after the 1.25-second tell, while stun
            // and knockdown defenses are held at 8.
            m_castFireballLS = new LogicSet(GetType() + ":m_castFireballLS");
            LogicSet.Begin(m_castFireballLS);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_castingAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_castingStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_castingKnockdownDefense));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayAnimationAction(this, "Attack2LoopStart", "Attack2LoopEnd", true, false, false));
            LogicSet.Add(new RunFunctionAction(this, "BeginSpellAnimation", SpellType.Fire));
            LogicSet.Add(new DelayAction(m_castingTellDuration));
            // The angle offset is 0 because CastSpell aims each fireball at currentTarget.
            LogicSet.Add(new RunFunctionAction(this, "CastSpell", SpellType.Fire, 0));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new RunFunctionAction(this, "CastSpell", SpellType.Fire, 0));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new RunFunctionAction(this, "CastSpell", SpellType.Fire, 0));
            LogicSet.Add(new DelayAction(m_castingExitDuration));
            LogicSet.Add(new RunFunctionAction(this, "EndSpellAnimation"));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDefense));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            m_castIceballLS = new LogicSet(GetType() + ":m_castIceballLS");
            LogicSet.Begin(m_castIceballLS);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_castingAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_castingStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_castingKnockdownDefense));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayAnimationAction(this, "Attack2LoopStart", "Attack2LoopEnd", true, false, false));
            LogicSet.Add(new RunFunctionAction(this, "BeginSpellAnimation", SpellType.Ice));
            LogicSet.Add(new DelayAction(m_castingTellDuration));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_iceball_cast", this));
            // Adds one CastSpell action per iceball with no DelayAction between them. The step 360
            // / m_iceballAmount is integer division, so 18 gives 20 and the offsets are 0, 20, ...
            // up to 340 degrees. An amount that does not divide 360 evenly would get a truncated
            // step.
            float startingAngle = 0;
            for (int i = 0; i < m_iceballAmount; i++)
            {
                LogicSet.Add(new RunFunctionAction(this, "CastSpell", SpellType.Ice, startingAngle));
                startingAngle += 360 / m_iceballAmount;
            }
            LogicSet.Add(new DelayAction(m_castingExitDuration));
            LogicSet.Add(new RunFunctionAction(this, "EndSpellAnimation"));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDefense));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));

            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Earth cast. It uses the shorter 0.75-second tell, then CastSpell places one delayed
            // pillar under each living player.
            m_castEarthLS = new LogicSet(GetType() + ":m_castEarthLS");
            LogicSet.Begin(m_castEarthLS);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_castingAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_castingStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_castingKnockdownDefense));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayAnimationAction(this, "Attack2LoopStart", "Attack2LoopEnd", true, false, false));
            LogicSet.Add(new RunFunctionAction(this, "BeginSpellAnimation", SpellType.Earth));
            LogicSet.Add(new DelayAction(m_castingEarthPillarTellDuration));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new RunFunctionAction(this, "CastSpell", SpellType.Earth, 0));
            LogicSet.Add(new DelayAction(m_castingExitDuration));
            LogicSet.Add(new RunFunctionAction(this, "EndSpellAnimation"));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDefense));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Dash strike. The boss tells, faces the target, dashes in a straight line at
            // m_meleeAttackSpeed for distance / speed seconds with forced knockdown, then stops
            // and plays the exit.
            m_meleeAttackLS = new LogicSet(GetType() + ":m_meleeAttackLS");
            LogicSet.Begin(m_meleeAttackLS);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_meleeAttackAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_meleeAttackStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_meleeAttackKnockdownDefense));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_attack_prep", this));
            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd", false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
            // Loops on the last tell frame while the boss waits out the attack delay.
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("Attack1TellEnd") - 1, GetFrameFromLabel("Attack1TellEnd"), true, false, false));
            LogicSet.Add(new DelayAction(m_meleeAttackDelay / 2));
            // Turns toward the target halfway through the delay and then locks facing, so the dash
            // direction is fixed for the rest of the strike.
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new DelayAction(m_meleeAttackDelay / 2));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_meleeAttackSpeed));
            // Ellipse collision is off only for the dash and is turned back on once speed returns
            // to 0.
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", false));
            // Spreads seven frames over the dash time. For example, 265 / 750 ≈ 0.3533 s, 7 /
            // 0.3533 ≈ 19.8, and the reciprocal gives about 0.0505 per frame.
            float attackAnimSpeed = 1 / (7 / (m_meleeAttackDistance / m_meleeAttackSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", attackAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_attack_strike", this));
            // Runs in parallel, so the following delay sets how long the dash lasts rather than
            // the animation length.
            LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ActionEnd", false, false, false), SequenceType.Parallel);
            LogicSet.Add(new DelayAction(m_meleeAttackDistance / m_meleeAttackSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", false));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", true));
            LogicSet.Add(new DelayAction(m_meleeAttackExitDelay));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDefense));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_attack_end", this));
            LogicSet.Add(new PlayAnimationAction(this, "Attack1ExitStart", "Attack1ExitEnd", false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // m_dodgeLogic and m_getUpDodgeLogic belong to the base class and are replaced here.
            // Any old instance is cleared or disposed first.
            if (m_dodgeLogic != null)
                m_dodgeLogic.Clear();

            m_dodgeLogic = new LogicSet(GetType() + ":m_dodgeLogic");
            LogicSet.Begin(m_dodgeLogic);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1 / m_dodgeAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_teleport_out", this));
            // Status effects are stashed before the boss vanishes and reapplied with their stored
            // durations when it returns.
            LogicSet.Add(new RunFunctionAction(this, "StoreAndRemoveAllStatusEffects"));
            LogicSet.Add(new PlayAnimationAction(this, "DodgeStart", "DodgeEnd", false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", false));
            LogicSet.Add(new ChangePropertyAction(this, "isTargetable", false));
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", false));
            LogicSet.Add(new ChangePropertyAction(this, "Visible", false));
            // Dodge sets the heading and speed. The next action holds the set until isDodging
            // reads 0, since Convert.ToSingle(false) is 0; UpdateCurse produces that once the
            // dodge distance is covered.
            LogicSet.Add(new RunFunctionAction(this, "Dodge"));
            LogicSet.Add(new PropertyValueReachedAction(this, "isDodging", Convert.ToSingle(false)));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0f));
            LogicSet.Add(new ChangePropertyAction(this, "Visible", true));
            LogicSet.Add(new RunFunctionAction(this, "RestoreAllStatusEffects"));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_teleport_in", this));
            LogicSet.Add(new PlayAnimationAction(this, "DodgeEnd", "DodgeStart", false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", true));
            LogicSet.Add(new ChangePropertyAction(this, "isTargetable", true));
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", true));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new DelayAction(m_dodgeExitDelay));
            LogicSet.End();

            if (m_getUpDodgeLogic != null)
                m_getUpDodgeLogic.Dispose();

            // Knocked-down variant: the boss lies down for 0.2 seconds, then plays the dodge
            // animation from three frames past DodgeStart before teleporting the same way.
            m_getUpDodgeLogic = new LogicSet(GetType() + ":m_getUpDodgeLogic");
            LogicSet.Begin(m_getUpDodgeLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.KnockedDown));
            LogicSet.Add(new PlayAnimationAction(this, "KODownStart", "KODownEnd", true, false, false));
            LogicSet.Add(new DelayAction(m_getUpDodgeDownDuration));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1 / m_dodgeAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_teleport_out", this));
            LogicSet.Add(new RunFunctionAction(this, "StoreAndRemoveAllStatusEffects"));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("DodgeStart") + 3, GetFrameFromLabel("DodgeEnd"), false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "Visible", false));
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", false));
            LogicSet.Add(new ChangePropertyAction(this, "isTargetable", false));
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", false));
            LogicSet.Add(new RunFunctionAction(this, "Dodge"));
            LogicSet.Add(new PropertyValueReachedAction(this, "isDodging", Convert.ToSingle(false)));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0f));
            LogicSet.Add(new ChangePropertyAction(this, "Visible", true));
            LogicSet.Add(new RunFunctionAction(this, "RestoreAllStatusEffects"));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_teleport_in", this));
            LogicSet.Add(new PlayAnimationAction(this, "DodgeEnd", "DodgeStart", false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", true));
            LogicSet.Add(new ChangePropertyAction(this, "isTargetable", true));
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", true));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new DelayAction(m_dodgeExitDelay));
            LogicSet.End();

            // Same as m_dodgeLogic, except it calls SummonClone on arrival and puts itself on an
            // m_dodgeSpawnCD cooldown tagged Tag_CD_DodgeSpawn.
            m_dodgeSpawnLS = new LogicSet(GetType() + ":m_dodgeSpawnLS");
            LogicSet.Begin(m_dodgeSpawnLS);
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1 / m_dodgeAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_teleport_out", this));
            LogicSet.Add(new RunFunctionAction(this, "StoreAndRemoveAllStatusEffects"));
            LogicSet.Add(new PlayAnimationAction(this, "DodgeStart", "DodgeEnd", false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "Visible", false));
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", false));
            LogicSet.Add(new ChangePropertyAction(this, "isTargetable", false));
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", false));
            LogicSet.Add(new RunFunctionAction(this, "Dodge"));
            LogicSet.Add(new PropertyValueReachedAction(this, "isDodging", Convert.ToSingle(false)));
            LogicSet.Add(new RunFunctionAction(this, "SummonClone"));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0f));
            LogicSet.Add(new ChangePropertyAction(this, "Visible", true));
            LogicSet.Add(new RunFunctionAction(this, "RestoreAllStatusEffects"));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_teleport_in", this));
            LogicSet.Add(new PlayAnimationAction(this, "DodgeEnd", "DodgeStart", false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", true));
            LogicSet.Add(new ChangePropertyAction(this, "isTargetable", true));
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", true));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new AddLSCooldownAction(this, m_dodgeSpawnCD, m_dodgeSpawnLS));
            m_dodgeSpawnLS.Tag = "Tag_CD_DodgeSpawn";
            LogicSet.Add(new DelayAction(m_dodgeExitDelay));
            LogicSet.End();

            // Knocked-down variant of the dodge spawn. It shares the Tag_CD_DodgeSpawn tag and
            // cooldown length with m_dodgeSpawnLS.
            m_getUpDodgeSpawnLS = new LogicSet(GetType() + ":m_getUpDodgeSpawnLS");
            LogicSet.Begin(m_getUpDodgeSpawnLS);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.KnockedDown));
            LogicSet.Add(new PlayAnimationAction(this, "KODownStart", "KODownEnd", true, false, false));
            LogicSet.Add(new DelayAction(m_getUpDodgeDownDuration));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1 / m_dodgeAnimationSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", false));
            LogicSet.Add(new ChangePropertyAction(this, "isTargetable", false));
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_teleport_out", this));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("DodgeStart") + 3, GetFrameFromLabel("DodgeEnd"), false, false, false));
            LogicSet.Add(new PropertyValueReachedAction(this, "isDodging", Convert.ToSingle(false)));
            LogicSet.Add(new RunFunctionAction(this, "SummonClone"));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0f));
            LogicSet.Add(new ChangePropertyAction(this, "Visible", true));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_teleport_in", this));
            LogicSet.Add(new PlayAnimationAction(this, "DodgeEnd", "DodgeStart", false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", true));
            LogicSet.Add(new ChangePropertyAction(this, "isTargetable", true));
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new AddLSCooldownAction(this, m_dodgeSpawnCD, m_getUpDodgeSpawnLS));
            m_getUpDodgeSpawnLS.Tag = "Tag_CD_DodgeSpawn";
            LogicSet.Add(new DelayAction(m_dodgeExitDelay));
            LogicSet.End();

            // Applies the custom shield and then registers the 25-second cooldown. It appears only
            // in the cooldown block, at weight 15.
            m_summonShield = new LogicSet(GetType() + ":m_summonShield");
            LogicSet.Begin(m_summonShield);
            LogicSet.Add(new DelayAction(m_summonShieldDelay));
            LogicSet.Add(new RunFunctionAction(this, "ApplyCustomShield"));
            LogicSet.Add(new AddLSCooldownAction(this, m_summonShieldCD, m_summonShield));
            LogicSet.Add(new DelayAction(m_summonShieldDelay));
            m_summonShield.Tag = "Tag_CD_SummonShield_UNBREAKABLE";
            LogicSet.End();

            // Doom cast. The boss turns invincible for 4.05 seconds, picks a random player and
            // syncs. It shows the doom text and prep sound over the 2.25-second tell, applies
            // Doom, waits 1.3 seconds, starts the 18.5-second cooldown, then laughs.
            m_castDoomLS = new LogicSet(GetType() + ":m_castDoomLS");
            LogicSet.Begin(m_castDoomLS);
            LogicSet.Add(new RunFunctionAction(this, "ApplyStatusEffect", new object[] { this, StatusEffect.Invincible, m_doomCastInvulnDuration, true }));
            LogicSet.Add(new SetTargetAction(this, TargetType.RandomPlayerObj));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new DelayAction(0.5f));
            // Sync point before ApplyDoomText. That method acts only on the master and sends the
            // chosen player index through Net.Master.CharonDoom.
            LogicSet.Add(new NetSyncAction());
            LogicSet.Add(new RunFunctionAction(this, "ApplyDoomText", TargetType.CurrentTarget, m_doomCastTellDelay));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new PlayAnimationAction(this, "Attack3LoopStart", "Attack3LoopEnd", true, false, false));
            // The tell delay is passed as the sound's duration, so doom_time reaches 1 when
            // ApplyDoom fires.
            LogicSet.Add(new RunFunctionAction(this, "PlayDoomPrepSFX", m_doomCastTellDelay));
            LogicSet.Add(new DelayAction(m_doomCastTellDelay));
            LogicSet.Add(new RunFunctionAction(this, "ApplyDoom", TargetType.CurrentTarget));
            LogicSet.Add(new DelayAction(m_doomCastDuration + m_doomCastExitDuration));
            LogicSet.Add(new AddLSCooldownAction(this, m_doomCastCD, m_castDoomLS));
            m_castDoomLS.Tag = "Tag_CD_Doom";
            LogicSet.Add(new PlayAnimationAction(this, "LaughLoopStart", "LaughLoopEnd", true, false, false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_laugh", this));
            LogicSet.Add(new DelayAction(m_doomLaughDuration));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            //IGLogicSets
            m_knockdownLB2 = new LogicBlock(m_rng);
            // Same sets as the first knockdown block. ApplyPhase(3) switches to this one with
            // weights 5, 95 and 0, which turns off the clone-summoning get-up.
            m_knockdownLB2.AddLogicSet(m_getUpLogic, m_getUpDodgeLogic, m_getUpDodgeSpawnLS);
            LogicBlock knockdownLB = new LogicBlock(m_rng);
            knockdownLB.AddLogicSet(m_getUpLogic, m_getUpDodgeLogic, m_getUpDodgeSpawnLS);
            // Weights follow AddLogicSet order: plain get-up 2, get-up dodge 23, get-up dodge
            // spawn 75.
            SetKnockdownResponseLB(knockdownLB, 2, 23, 75);

            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_summonShield);
            // Weights in order: idle 10, walk to melee 25, walk to projectile 50, summon shield
            // 15.
            SetCooldownResponseLB(m_cooldownLB, 10, 25, 50, 15);

            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic);
            SetWanderRangeLogic(m_wanderLB, 15, 30, 55);

            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_castFireballLS, m_castIceballLS, m_castEarthLS, m_castDoomLS, m_castCurseLS, m_meleeAttackLS, m_dodgeLogic, m_dodgeSpawnLS);
            // Eleven weights matching the eleven sets in order, summing to 100. The curse set has
            // weight 0, so curses only come from the phase blocks. Doom and the dash strike each
            // take 25, and the two dodges 15 each.
            SetProjectileRangeLogic(m_projectileLB, 1, 2, 2, 5, 5, 5, 25, 0, 25, 15, 15);

            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_castFireballLS, m_castIceballLS, m_castEarthLS, m_castDoomLS, m_castCurseLS, m_meleeAttackLS, m_dodgeLogic, m_dodgeSpawnLS);
            // Same as the projectile range except idle and walk-to-melee are 0, so at melee range
            // the boss never idles or closes in further.
            SetMeleeRangeLogic(m_meleeLB, 0, 0, 5, 5, 5, 5, 25, 0, 25, 15, 15);

            // The curse and summon sets only run through these blocks, which ApplyPhase executes
            // at each threshold.
            m_switchMode1LB.AddLogicSet(m_castCurseLS);
            m_switchMode2LB.AddLogicSet(m_castCurseLS);
            m_switchMode3LB.AddLogicSet(m_castCurseLS);
            m_switchMode4LB.AddLogicSet(m_summonEnemiesLS);

            // Clones keep the base death logic; only non-clone instances get the scripted ending.
            if (!(this is Boss_Charon_Clone))
                InitializeDeathAnimationLogic();
        }

        /// <summary>
        /// Replaces the base death block with a scripted ending. It grants the achievement, kills
        /// every other enemy and summon, drops gold, then fakes a revival with a health refill and
        /// music. Two dialogues follow around the coin animation, and the camera and players are
        /// restored before KillEnemy removes the boss.
        /// </summary>
        public void InitializeDeathAnimationLogic()
        {
            LogicSet deathAnimationLS = new LogicSet(GetType() + ":deathAnimationLS");
            LogicSet.Begin(deathAnimationLS);
            LogicSet.Add(new TriggerAchievementAction(AchievementType.BOSS_CHARON));
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllEnemies", false));
            // Both summon lists are cleared with the same count of 5 used when LoadContent
            // generated them.
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllRPEnemies", m_summonListIndex, 5));
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillAllRPEnemies", m_summonListIndex2, 5));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));            
            LogicSet.Add(new RunFunctionAction(this, "DropGold", true, 0 , true));
            LogicSet.Add(new RunFunctionAction(this, "StopMusic"));
            LogicSet.Add(new PlayAnimationAction(this, "KODownEnd", "KODownEnd", false, false, false));
            // Players are frozen before the camera is taken so nothing moves while it tweens to
            // the boss.
            LogicSet.Add(new RunFunctionAction(this, "PauseAllPlayers"));
            LogicSet.Add(new DelayAction(1));
            LogicSet.Add(new RunFunctionAction(this, "TakeCameraControl"));
            LogicSet.Add(new RunFunctionAction(this, "MoveCameraToCharon"));
            LogicSet.Add(new DelayAction(4));
            LogicSet.Add(new PlayAnimationAction(this, "KOGetUpStart", "KOGetUpEnd", false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", false));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new DelayAction(1));
            LogicSet.Add(new PlayAnimationAction(this, "LaughLoopStart", "LaughLoopEnd", true, false, false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_laugh", this));
            LogicSet.Add(new DelayAction(1));
            // Refilling health also brings back the boss HP bar, which TransitionOutHPBar removes
            // near the end.
            LogicSet.Add(new RunFunctionAction(this, "RegenHealthAnimation"));
            LogicSet.Add(new RunFunctionAction(this, "PlayMusic"));
            LogicSet.Add(new DelayAction(2));
            LogicSet.Add(new LoadDialogueAction(Game.ScreenManager.arenaScreen, "Dialogue_CharonFightEnd_01", false));
            LogicSet.Add(new RunFunctionAction(this, "StopMusic"));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            // RunCoinAnimation schedules RunCoinAnimation2 at 4.5 seconds, which hides the boss.
            // The two 3.5-second delays give 7 seconds before the second dialogue.
            LogicSet.Add(new RunFunctionAction(this, "RunCoinAnimation"));
            LogicSet.Add(new DelayAction(3.5f));
            LogicSet.Add(new DelayAction(3.5f));
            LogicSet.Add(new LoadDialogueAction(Game.ScreenManager.arenaScreen, "Dialogue_CharonFightEnd2_01", false));
            LogicSet.Add(new DelayAction(1));
            LogicSet.Add(new RunFunctionAction(this, "ResetCameraPosition"));
            LogicSet.Add(new DelayAction(1));
            // Teardown order: the HP bar goes, camera logic returns, players are unlocked, the
            // zone resumes, and only then does KillEnemy remove the boss.
            LogicSet.Add(new RunFunctionAction(Game.ScreenManager.arenaScreen, "TransitionOutHPBar"));
            LogicSet.Add(new RunFunctionAction(this, "ResetCameraControl"));
            LogicSet.Add(new RunFunctionAction(this, "ResumeAllPlayers"));
            LogicSet.Add(new RunFunctionAction(this, "ExecuteExternalResumeCall"));
            LogicSet.Add(new RunFunctionAction(Game.EnemyManager, "KillEnemy", this));
            LogicSet.End();

            // The old death block is disposed before being replaced by one holding only this set.
            m_deathAnimationLB.Dispose();
            m_deathAnimationLB = new LogicBlock(m_rng);
            m_deathAnimationLB.AddLogicSet(deathAnimationLS);
        }

        /// <summary>
        /// Stops any earlier prep sound first, so only one instance is tracked. Resetting the
        /// counter and storing doomTime lets Update drive doom_time from 0 to 1 over doomTime
        /// seconds.
        /// </summary>
        public void PlayDoomPrepSFX(float doomTime)
        {
            StopDoomPrepSFX();
            m_doomPrepSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_doom_prep", this);
            m_doomPrepSFX.setParameterValue("doom_time", 0);
            m_doomSFXCounter = 0;
            m_doomSFXDuration = doomTime;
        }

        /// <summary>
        /// Clearing the field also stops Update from advancing the doom_time parameter.
        /// </summary>
        public void StopDoomPrepSFX(STOP_MODE stopMode = STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_doomPrepSFX, stopMode);
            m_doomPrepSFX = null;
        }

        /// <summary>
        /// Saves the camera position for ResetCameraPosition, then turns off the arena's own camera
        /// logic and character bounds so the tweens below are not overridden.
        /// </summary>
        public void TakeCameraControl()
        {
            m_storedCameraPos = Game.Camera.Position;
            Game.ScreenManager.arenaScreen.disableAllCameraLogic = true;
            Game.ScreenManager.arenaScreen.disableCharacterCameraBounds = true;
        }

        public void ResetCameraControl()
        {
            Game.ScreenManager.arenaScreen.disableAllCameraLogic = false;
            Game.ScreenManager.arenaScreen.disableCharacterCameraBounds = false;
        }

        /// <summary>
        /// Tweens the camera over one second to the boss's position at the moment of the call.
        /// </summary>
        public void MoveCameraToCharon()
        {
            Tween.To(Game.Camera, 1, Ease.Quad.EaseInOut, "X", X, "Y", Y);
        }

        public void ResetCameraPosition()
        {
            Tween.To(Game.Camera, 1, Ease.Quad.EaseInOut, "X", m_storedCameraPos.X, "Y", m_storedCameraPos.Y);
        }

        /// <summary>
        /// Drops a coin sprite onto the boss and schedules the vanish step 4.5 seconds later, half
        /// a second after the fall ends.
        /// </summary>
        public void RunCoinAnimation()
        {
            BrawlerSpriteObj coin = Game.SpriteManager.GetLayeredSprite("Prop_Coin_Anim_Sprite");
            coin.AnimationSpeed = 0.05f;
            coin.PlayAnimation(true);
            coin.lockLayer = true;
            coin.Scale = new Vector2(1.5f);
            coin.Layer = Layer + 0.001f;
            coin.Position = Position;
            // The coin starts 10 + 700 units above the boss, and the 4-second tween moves it down
            // 700, so it ends 10 units above.
            coin.Y -= 10;
            coin.Y -= 700;
            Tween.By(coin, 4, Ease.Quad.EaseOut, "Y", 700);
            Tween.RunFunction(4.5f, this, "RunCoinAnimation2", new object[] { coin });
            // Any previous coin loop is stopped before a new one starts, so only one instance is
            // held.
            GameController.soundManager.StopEvent(m_coinSFXLoop, STOP_MODE.ALLOWFADEOUT);
            m_coinSFXLoop = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_coindrop_loop", coin, true);
        }

        /// <summary>
        /// Fades the screen from white, hides the boss, deactivates the coin and swaps the looping
        /// coin sound for the end and disappear sounds.
        /// </summary>
        public void RunCoinAnimation2(BrawlerSpriteObj coin)
        {
            Game.ScreenManager.arenaScreen.globalFadeColour = Color.White;
            Game.ScreenManager.arenaScreen.FadeScreen(0.25f, 1, 0);
            Visible = false;
            coin.Active = false;
            GameController.soundManager.StopEvent(m_coinSFXLoop, STOP_MODE.ALLOWFADEOUT);
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_coindrop_end", this);
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_disappear", this);
        }

        public void ExecuteExternalResumeCall()
        {
            Game.ScreenManager.arenaScreen.currentZone.ExecuteExternalResumeCall();
        }

        /// <summary>
        /// Living players have their actions stopped, cooldowns reset and facing locked in a
        /// standing pose. All players, killed or not, get every input lock set.
        /// </summary>
        public void PauseAllPlayers()
        {
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                if (!player.currentPlayerClass.IsKilled)
                {
                    player.currentPlayerClass.StopAllActions();
                    player.currentPlayerClass.ResetCooldowns();
                    player.currentPlayerClass.LockFlip = true;

                    player.currentPlayerClass.PlayAnimation("StandStart", "StandEnd", true, false);
                }
                player.inputMap.SetAllLocks(true);
            }
        }

        /// <summary>
        /// Mirrors PauseAllPlayers. Living players get all locks and the flip lock released, while
        /// killed players only get movement locks released.
        /// </summary>
        public void ResumeAllPlayers()
        {
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                if (!player.currentPlayerClass.IsKilled)
                {
                    player.inputMap.SetAllLocks(false);
                    player.currentPlayerClass.LockFlip = false;
                }
                else
                    player.inputMap.SetMovementLocks(false);
            }
        }

        /// <summary>
        /// Restores full health and shows the boss HP bar again under the arena's title string.
        /// </summary>
        public void RegenHealthAnimation()
        {
            CurrentHealth = MaxHealth;
            m_game.ScreenManager.arenaScreen.DisplayBossHPBar("LOC_ID_SQUAD_NAME_W04_TitanBoss_01", true, new EnemyObj[] { this });
        }

        /// <summary>
        /// Only acts on Level_W04_TitanBoss_01. It raises flashOpacity to 1 over 0.1 seconds and,
        /// after a 0.15-second delay, fades it back to 0 over 0.5 seconds.
        /// </summary>
        public void FlashScreen()
        {
            Level_W04_TitanBoss_01 titanBossScreen = Game.ScreenManager.arenaScreen as Level_W04_TitanBoss_01;
            if (titanBossScreen != null)
            {
                GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_trait_cast");
                Tween.To(titanBossScreen, 0.1f, Tween.EaseNone, "flashOpacity", 1);
                Tween.To(titanBossScreen, 0.5f, Tween.EaseNone, "delay", 0.15f, "flashOpacity", 0);
            }
        }

        /// <summary>
        /// Resolves CurseType.None through m_curseSelector and shows its text. It then sets the
        /// active curse and timer, and on the titan boss screen turns on the matching screen flag
        /// with its own duration. A selector outside 1 to 3 leaves the curse as None, so
        /// UpdateCurse ignores it.
        /// </summary>
        public void CastCurse(CurseType curseType = CurseType.None)
        {
            if (curseType == CurseType.None)
            {
                if (m_curseSelector == 1)
                {
                    DisplayArenaText("LOC_ID_MISC_CHARON_GLAUCOMA", m_textDisplayDuration);
                    curseType = CurseType.Glaucoma;
                }
                else if (m_curseSelector == 2)
                {
                    DisplayArenaText("LOC_ID_MISC_CHARON_MONOCHROMACY", m_textDisplayDuration);
                    curseType = CurseType.ColourBlindness;
                }
                else if (m_curseSelector == 3)
                {
                    DisplayArenaText("LOC_ID_MISC_CHARON_VERTIGO", m_textDisplayDuration);
                    curseType = CurseType.Vertigo;
                }
            }

            m_currentCurse = curseType;
            m_curseCounter = m_curseDuration;

            // On any other screen the method returns here. The curse is still recorded with the
            // 15-second default, and no screen effect is applied.
            Level_W04_TitanBoss_01 titanBossScreen = Game.ScreenManager.arenaScreen as Level_W04_TitanBoss_01;
            if (titanBossScreen == null)
                return;

            switch (curseType)
            {
                case CurseType.Vertigo:
                    titanBossScreen.vertigoApplied = true;
                    m_curseCounter = m_curseVertigoDuration;
                    // Vertigo also inverts vertical input for every active player; DisableCurse
                    // sets it back.
                    for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
                        Game.PlayerManager.activePlayerArray[i].invertYInput = true;
                    break;

                case CurseType.ColourBlindness:
                    titanBossScreen.colorBlindnessApplied = true;
                    m_curseCounter = m_curseColourBlindnessDuration;
                    break;

                case CurseType.Glaucoma:
                    titanBossScreen.glaucomaApplied = true;
                    m_curseCounter = m_curseGlaucomaDuration;
                    break;
            }
        }

        /// <summary>
        /// Records the spell for EndSpellAnimation, tints the orb and plays the prep sound. It then
        /// grows the orb from zero scale in front of the boss. SpellType.None plays no sound and
        /// keeps the previous tint.
        /// </summary>
        public void BeginSpellAnimation(SpellType spellType)
        {
            m_currentSpell = spellType;

            switch (spellType)
            {
                case SpellType.Earth:
                    GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_earth_prep", this);
                    m_orbSprite.TextureColor = Color.ForestGreen;
                    break;
                case SpellType.Fire:
                    GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_fireball_prep", this);
                    m_orbSprite.TextureColor = Color.Red;
                    break;
                case SpellType.Ice:
                    GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_iceball_prep", this);
                    m_orbSprite.TextureColor = Color.LightSkyBlue;
                    break;
            }

            m_orbSprite.Visible = true;
            m_orbSprite.Scale = Vector2.Zero;
            m_orbSprite.PlayAnimation("AttackLoopStart", "AttackLoopEnd", true);

            // The orb sits 15 units ahead of the boss in its facing direction and 15 units up,
            // which also sets the projectile anchor in CastSpell.
            if (Flip == SpriteEffects.None)
                m_orbSprite.Position = (Position + new Vector2(15, -15));
            else
                m_orbSprite.Position = (Position + new Vector2(-15, -15));

            Tween.To(m_orbSprite, 0.25f, Tween.EaseNone, "ScaleX", 1.1f, "ScaleY", 1.1f); //Charging animation
        }

        /// <summary>
        /// Copies the orb's current tint into originalColour, so the spell colour chosen by
        /// BeginSpellAnimation carries over.
        /// </summary>
        public void MatchOrbColour()
        {
            originalColour = m_orbSprite.TextureColor;
        }

        /// <summary>
        /// Does nothing if the orb is already hidden. Otherwise it stops the orb's tweens so the
        /// growth tween cannot fight the break animation, and HideOrb runs when that animation
        /// ends.
        /// </summary>
        public void EndSpellAnimation()
        {
            if (m_orbSprite.Visible)
            {
                Tween.StopAllContaining(m_orbSprite, false);
                m_orbSprite.PlayAnimationThenFunction("BreakStart", "BreakEnd", this, "HideOrb");
                switch (m_currentSpell)
                {
                    case SpellType.Earth:
                        GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_earth_end", this);
                        break;
                    case SpellType.Fire:
                        GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_fireball_end", this);
                        break;
                    case SpellType.Ice:
                        GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_iceball_end", this);
                        break;
                }
            }
        }

        public void HideOrb()
        {
            m_orbSprite.Visible = false;
        }

        /// <summary>
        /// Builds shared projectile data anchored at the orb, then specialises by spell. Fire aims
        /// at currentTarget, ice fires untargeted at angleOffset, and earth ignores angleOffset and
        /// schedules a pillar under each living player.
        /// </summary>
        public void CastSpell(SpellType spellType, float angleOffset)
        {
            ProjectileData data = new ProjectileData();
            data.collidesWithCollHullTerrainBox = true;
            data.Damage = damage;
            data.DestroyOnCollision = true;
            data.Lifespan = 10f;
            data.Scale = new Vector2(1.5f, 1.5f);
            // The anchor is the orb's offset from the boss, so projectiles leave from the orb
            // rather than the body.
            data.SourceAnchor = m_orbSprite.Position - Position;
            data.canStun = true;
            data.hasShadow = true;
            data.shadowOffset = new Vector2(0, shadowYOffset);
            data.TurnSpeed = 0;
            data.AngleOffset = angleOffset;

            switch (spellType)
            {
                case SpellType.Fire:
                    data.SpriteName = "Charon_Fireball_Projectile";
                    data.Speed = new Vector2(m_fireballSpeed, m_fireballSpeed);
                    data.Scale = new Vector2(m_fireballScale, m_fireballScale);
                    ProjectileObj fireballProj = Game.ProjectileManager.FireProjectile(data, this, false, currentTarget);
                    fireballProj.forceKnockdown = true;
                    fireballProj.knockdownSpeedMod = 0.935f;
                    fireballProj.knockdownDistanceMod = 1.1f;
                    fireballProj.AnimationSpeed = m_fireballAnimationSpeed;
                    fireballProj.FollowOrientation = true;
                    fireballProj.shadowYOffset = shadowYOffset + 10;
                    fireballProj.Layer = Layer + 0.001f;
                    fireballProj.canReflect = true;
                    GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_fireball_cast", fireballProj);
                    break;

                case SpellType.Ice:
                    data.SpriteName = "Charon_Iceball_Projectile";
                    data.Speed = new Vector2(m_iceballSpeed, m_iceballSpeed);
                    data.Scale = new Vector2(m_iceballScale, m_iceballScale);
                    // Fired with a null target, so unlike the fireball it is not aimed at a
                    // player; the angleOffset set in InitializeLogic spaces out the ring.
                    ProjectileObj iceballProj = Game.ProjectileManager.FireProjectile(data, this, false, null);
                    iceballProj.forceKnockdown = true;
                    iceballProj.knockdownSpeedMod = 0.935f;
                    iceballProj.knockdownDistanceMod = 1.1f;
                    iceballProj.AnimationSpeed = m_iceballAnimationSpeed;
                    iceballProj.FollowOrientation = true;
                    iceballProj.Layer = Layer + 0.001f;
                    iceballProj.shadowYOffset = shadowYOffset + 10;
                    iceballProj.canReflect = true;
                    break;

                case SpellType.Earth:
                    for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
                    {
                        PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                        PlayerClassObj playerClass = player.currentPlayerClass;

                        if (!playerClass.IsKilled)
                        {
                            // The reticle and pillar use the player's shadow position at cast
                            // time, so a player who moves during the 0.75-second delay can leave
                            // the spot.
                            Vector2 pos = playerClass.shadowPosition;

                            BrawlerSpriteObj targetSprite = m_game.SpriteManager.GetLayeredSprite("Artillery_Target2White_Sprite");
                            targetSprite.Layer = 0;
                            targetSprite.isPixelSprite = false;
                            targetSprite.lockLayer = true;
                            targetSprite.PlayAnimation(true);
                            targetSprite.Opacity = 0;
                            targetSprite.Position = pos;
                            targetSprite.TextureColor = Color.Green;
                            float xScale = m_earthPillarReticleWidth;
                            // Scales the sprite to 125 units wide and 125 / 2.65 ≈ 47.2 tall. For
                            // example, a 50 × 20 sprite gets a scale of (2.5, 2.36).
                            targetSprite.Scale = new Vector2(xScale / targetSprite.SpriteBounds.Width, (xScale / 2.65f) / targetSprite.SpriteBounds.Height);
                            Tween.To(targetSprite, 0.1f, Tween.EaseNone, "Opacity", 1f);
                            // The reticle stops animating at the same moment ShootEarth raises the
                            // pillar on the stored position.
                            Tween.RunFunction(m_earthPillarDelay, targetSprite, "StopAnimation");
                            Tween.RunFunction(m_earthPillarDelay, this, "ShootEarth", pos);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Raises a pillar at pos, unless the boss was killed during the reticle delay. The pillar
        /// survives collisions and auto-kill, and it is removed by DestroyPillar after
        /// m_earthPillarDuration.
        /// </summary>
        public void ShootEarth(Vector2 pos)
        {
            if (IsKilled)
                return;

            ProjectileData data = new ProjectileData();
            data.SpriteName = "PlayerHammer_EarthSummon";
            data.Scale = new Vector2(m_earthPillarScale.X, m_earthPillarScale.Y);
            data.Damage = damage;
            data.collidesWithCharacterTerrainBox = true;
            data.forceKnockdown = true;

            ProjectileObj earthProj = Game.ProjectileManager.FireProjectile(data, this, false, null);
            earthProj.forceKnockdown = true;
            earthProj.knockdownSpeedMod = 0.4675f;
            earthProj.knockdownDistanceMod = 1.1f;
            earthProj.AnimationSpeed = m_earthPillarAnimationSpeed;
            earthProj.destroysOnCollision = false;
            earthProj.collidesWithCollHullTerrainBox = false;
            earthProj.Position = pos;
            earthProj.PlayAnimation(false);
            earthProj.shadowYOffset = 10;
            earthProj.shadowWidth = 85;
            earthProj.disableAutoKill = true;
            m_earthSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_earth_cast_in", earthProj);
            // The tween is tagged "DoNotStop", and DestroyPillar receives this pillar as its
            // argument.
            Tween.RunFunction(m_earthPillarDuration, this, "DestroyPillar", earthProj).ID = "DoNotStop";
        }

        /// <summary>
        /// Swaps the pillar sound for the exit sound, plays the pillar animation from its last
        /// frame back to frame 1, then has the projectile manager destroy it.
        /// </summary>
        public void DestroyPillar(ProjectileObj pillar)
        {
            GameController.soundManager.StopEvent(m_earthSFX, STOP_MODE.ALLOWFADEOUT);
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_earth_cast_out", pillar);
            pillar.PlayAnimationThenFunction(pillar.TotalFrames, 1, Game.ProjectileManager, "DestroyProjectile", pillar);
        }

        /// <summary>
        /// Advances the doom prep sound and the curse and dodge state before the base update runs
        /// the logic.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            if (m_doomPrepSFX != null)
            {
                m_doomSFXCounter += elapsedSeconds;
                // For example, with a 2.25-second duration, 1.125 seconds in gives doom_time 0.5;
                // once the counter reaches 2.25 the sound is stopped and the field cleared.
                float doomPercentage = m_doomSFXCounter / m_doomSFXDuration;
                m_doomPrepSFX.setParameterValue("doom_time", doomPercentage);

                if (m_doomSFXCounter >= m_doomSFXDuration)
                    StopDoomPrepSFX();
            }

            UpdateCurse(elapsedSeconds);
            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// Counts down the active curse and, while the state is Dodging, adds this frame's travel
        /// to the dodge distance.
        /// </summary>
        public void UpdateCurse(float elapsedSeconds)
        {
            if (m_currentCurse != CurseType.None)
            {
                m_curseCounter -= elapsedSeconds;
                if (m_curseCounter <= 0)
                {
                    FlashScreen();
                    // The screen flashes immediately and the curse is lifted 0.1 seconds later.
                    // m_currentCurse becomes None at once, so this branch runs only once per
                    // curse.
                    Tween.RunFunction(0.1f, this, "DisableCurse").ID = "DoNotStop";
                    m_currentCurse = CurseType.None;
                }
            }

            if(State == CharacterState.Dodging)
            {
                // Travel is heading × speed × elapsed time. For example, 750 × 0.016 ≈ 12 units
                // per frame, so 425 units take roughly 36 frames.
                Vector2 currentDistanceMoved = (Heading * CurrentSpeed * elapsedSeconds);
                float distanceMoved = Math.Abs(currentDistanceMoved.Length());

                m_dodgeDistanceCounter += distanceMoved;

                if (m_dodgeDistanceCounter >= m_dodgeDistance)
                    isDodging = false;
            }
        }

        /// <summary>
        /// Undoes every curse at once: it clears inverted Y input on all active players and all
        /// three screen flags. It only acts on the titan boss screen.
        /// </summary>
        public void DisableCurse()
        {
            Level_W04_TitanBoss_01 titanBossScreen = Game.ScreenManager.arenaScreen as Level_W04_TitanBoss_01;
            if (titanBossScreen != null)
            {
                PlayerManager playerManager = Game.PlayerManager;

                for (int i = 0; i < playerManager.activePlayerArray_count; i++)
                    playerManager.activePlayerArray[i].invertYInput = false;

                titanBossScreen.vertigoApplied = false;
                titanBossScreen.colorBlindnessApplied = false;
                titanBossScreen.glaucomaApplied = false;
            }
        }

        /// <summary>
        /// Applies Doom for m_doomCastDuration to the resolved target, but only if that target
        /// exists, is alive and is not already doomed; otherwise it only logs.
        /// </summary>
        public void ApplyDoom(TargetType target)
        {
            CharacterObj doomTarget = getTarget(target);
            if (doomTarget != null && !doomTarget.IsKilled && !doomTarget.hasStatusEffect(StatusEffect.Doom))
            {
                doomTarget.ApplyStatusEffect(this, StatusEffect.Doom, m_doomCastDuration, true);
                GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_doom_appear", doomTarget);
            }
            else
                Console.WriteLine("Could not find suitable target to doom.");
        }

        /// <summary>
        /// Casts the target to PlayerClassObj, draws the doom text for the tell delay and sets
        /// currentTarget. ApplyDoom's CurrentTarget lookup then finds this character.
        /// </summary>
        public void ApplyDoomNet(CharacterObj doomTarget)
        {
            ((PlayerClassObj)doomTarget).DrawDoomText(m_doomCastTellDelay);
            currentTarget = doomTarget;
        }

        /// <summary>
        /// Runs only on the master. It picks the same eligible target ApplyDoom would and draws the
        /// text, then sends the player's index as a byte through Net.Master.CharonDoom.
        /// </summary>
        public void ApplyDoomText(TargetType target, float duration)
        {
            if (!Lobby.IsMaster)
                return;

            PlayerClassObj doomTarget = getTarget(target) as PlayerClassObj;
            if (doomTarget != null && !doomTarget.IsKilled && !doomTarget.hasStatusEffect(StatusEffect.Doom))
            {
                doomTarget.DrawDoomText(duration);
                Net.Master.CharonDoom(this, (byte)doomTarget.player.playerIndex);
            }
            else
                Console.WriteLine("Could not find suitable target to doom.");
        }

        public void Dodge()
        {
            Dodge(null);
        }

        /// <summary>
        /// Starts a dodge with a random vertical component, or with the supplied heading. The
        /// horizontal part is always replaced by ±1 from the current facing, so the boss keeps its
        /// facing. For example, facing right with Y 0.5 gives (1, 0.5), normalised to (0.894,
        /// 0.447), and HeadingY becomes −0.447.
        /// </summary>
        public virtual void Dodge(Vector2? heading)
        {
            Vector2 heading2 = new Vector2(RNG.get(149).RandomFloat(-1, 1), RNG.get(150).RandomFloat(-1, 1));
            Collidable = true;

            if (heading.HasValue)
                heading2 = heading.Value;

            State = CharacterState.Dodging;

            if (Flip == SpriteEffects.None)
                heading2.X = 1;
            else
                heading2.X = -1;

            if (heading2 != Vector2.Zero)
                heading2.Normalize();

            HeadingX = heading2.X;
            // Y is negated when written to HeadingY.
            HeadingY = -heading2.Y;

            m_currentSpeed = m_dodgeSpeed;
            // Resets the distance counter so UpdateCurse measures only this dodge, and raising
            // isDodging holds the waiting logic set.
            m_dodgeDistanceCounter = 0;
            isDodging = true;

            if (HeadingX < 0)
                Flip = SpriteEffects.FlipHorizontally;
            else
                Flip = SpriteEffects.None;
        }

        /// <summary>
        /// Copies the duration list before removing every effect, so RestoreAllStatusEffects can
        /// reapply them after the teleport.
        /// </summary>
        public void StoreAndRemoveAllStatusEffects()
        {
            m_storedStatusEffects = new List<float>(m_statusEffectDurations);
            RemoveAllStatusEffects(true);
        }

        /// <summary>
        /// Reapplies each stored duration to the boss, using the list position as the StatusEffect
        /// value.
        /// </summary>
        public void RestoreAllStatusEffects()
        {
            for (int i = 0; i < m_storedStatusEffects.Count; i++)
            {
                //First value is not a status effect.
                if (i > 0)
                    ApplyStatusEffect(this, (StatusEffect)i, m_storedStatusEffects[i], true);
            }
        }

        /// <summary>
        /// Spawns clones around the boss. It takes a random starting angle on a 30-degree grid and
        /// a random sign. The clone count and cap come from the current phase row at index player
        /// count minus one, and the callback places each clone on a ring 100 units away. Player
        /// counts above four would index past the four-entry rows.
        /// </summary>
        public void SummonClone()
        {
            float startingAngle = 0;
            float[] angles = new float[] { 0, 30, 60, 90, 120, 150, 180, 210, 240, 270, 300, 330 };
            startingAngle = angles[RNG.get(151).RandomInt(0, angles.Length - 1)];

            float posNeg = RNG.get(152).RandomPlusMinus();

            NavMeshObj navMesh = Game.ScreenManager.arenaScreen.currentZone.navMesh;
            float cloneCount = 1;
            EnemyData cloneData = EnemyEV.EnemyData["Charon_Clone"];

            // The forced player count is clamped to at least 1, so index 0 is the lowest row used.
            int playerCount = Game.PlayerManager.forcedNumActivePlayers;
            if (playerCount < 1)
                playerCount = 1;

            int[] rpSummonCap = rp_summon_cap_phase0;
            float[] summonMod = m_charonCloneSummonMod_phase0;
            // m_healthModIndex 0 keeps the phase0 arrays chosen above. For example, index 2 with
            // three players gives summonMod_phase2[2] = 3 clones, each spawned under cap
            // rp_summon_cap_phase2[2] = 3.
            if (m_healthModIndex > 0)
            {
                switch (m_healthModIndex)
                {
                    case 0:
                        rpSummonCap = rp_summon_cap_phase0;
                        summonMod = m_charonCloneSummonMod_phase0;
                        break;
                    case 1:
                        rpSummonCap = rp_summon_cap_phase1;
                        summonMod = m_charonCloneSummonMod_phase1;
                        break;
                    case 2:
                        rpSummonCap = rp_summon_cap_phase2;
                        summonMod = m_charonCloneSummonMod_phase2;
                        break;
                    case 3:
                        rpSummonCap = rp_summon_cap_phase3;
                        summonMod = m_charonCloneSummonMod_phase3;
                        break;
                    case 4:
                        rpSummonCap = rp_summon_cap_phase4;
                        summonMod = m_charonCloneSummonMod_phase4;
                        break;
                }
            }

            cloneCount = summonMod[playerCount - 1];

            // The delegate is created on the first pass and reused for every clone. It captures i
            // and startingAngle as variables, so it sees their values at the time it runs, and its
            // retries change startingAngle for later clones.
            Action<EnemyObj> action = null;
            for (int i = 0; i < cloneCount; i++)
            {
                Game.EnemyManager.SpawnRPEnemies(m_summonListIndex, this, cloneData.summonValue, m_summonLevelDifference,
                new Vector2(200, 200), ShieldRotationType.None, 0, EnemySpawnAnimType.None, rpSummonCap[playerCount - 1], true,
                action ?? (action = delegate (EnemyObj clone)
                {
                    // Clones sit 72 degrees apart from the starting angle, in the direction given
                    // by posNeg. For example, a start of 90 with posNeg −1 and i = 1 gives 18
                    // degrees.
                    Vector2 posOffset = CDGMath.AngleToVector(startingAngle + (i * 72 * posNeg)) * 100;
                    int tryCount = 0;
                    // Retries while the point lies outside a non-empty nav mesh or outside the
                    // camera bounds, turning one degree per try. After 31 failures it returns and
                    // leaves the clone where SpawnRPEnemies placed it.
                    while ((!navMesh.isEmpty && !navMesh.Contains(Position + posOffset)) || !this.Game.Camera.RelBounds.Contains(Position + posOffset))
                    {
                        if (tryCount > 30)
                        {
                            Console.WriteLine("Could not find a valid spawn point for clone.  Spawning him whereever.");
                            return;
                        }
                        tryCount++;
                        startingAngle++;
                        posOffset = CDGMath.AngleToVector(startingAngle + (i * 72 * posNeg)) * 100;
                    }
                    clone.Position = Position + posOffset;
                }));
            }
        }

        /// <summary>
        /// Spawns from the second summon list with a budget of m_summonAmount, between 425 and 600
        /// units away, with a cap of 5 and the Summon spawn animation.
        /// </summary>
        public void SummonMinions()
        {
            Game.EnemyManager.SpawnRPEnemies(m_summonListIndex2, this, m_summonAmount, m_summonLevelDifference, new Vector2(MIN_SUMMON_DISTANCE, MAX_SUMMON_DISTANCE), ShieldRotationType.None, 0, EnemySpawnAnimType.Summon, 5, true, null);
        }

        /// <summary>
        /// Applies the summon shield with the configured rotation type and HP value.
        /// </summary>
        public void ApplyCustomShield()
        {
            ApplyShield(shieldType, m_summonShieldHP, true);
        }

        /// <summary>
        /// Lifts an active curse with the same flash and delayed DisableCurse as a natural expiry,
        /// so the screen effects do not outlast the boss.
        /// </summary>
        public override void RunDeathAnimation(GameObj attacker)
        {
            if (m_currentCurse != CurseType.None)
            {
                FlashScreen();
                Tween.RunFunction(0.1f, this, "DisableCurse").ID = "DoNotStop";
            }

            base.RunDeathAnimation(attacker);
        }

        /// <summary>
        /// Phases 0 to 2 set the curse selector and force the curse block. Phase 3 reweights the
        /// blocks, clears other enemies and forces the minion summon. Every phase advances
        /// m_healthModIndex to x + 1, so each threshold triggers once.
        /// </summary>
        public override void ApplyPhase(int x)
        {
            base.ApplyPhase(x);
            m_changingStates = false;

            switch (x)
            {
                case 0:
                    m_curseSelector = 1;
                    ExecuteLB(m_switchMode1LB, 100);
                    break;
                case 1:
                    m_curseSelector = 2;
                    ExecuteLB(m_switchMode2LB, 100);
                    break;
                case 2:
                    m_curseSelector = 3;
                    ExecuteLB(m_switchMode3LB, 100);
                    break;
                case 3:
                    // From here the knockdown response switches to m_knockdownLB2. The range
                    // blocks keep their sets but move the dodge-spawn weight onto the plain dodge
                    // (30 and 0), so clones are no longer summoned.
                    SetKnockdownResponseLB(m_knockdownLB2, 5, 95, 0);
                    SetProjectileRangeLogicNoDispose(m_projectileLB, 1, 2, 2, 5, 5, 5, 25, 0, 25, 30, 0);
                    SetMeleeRangeLogicNoDispose(m_meleeLB, 0, 0, 5, 5, 5, 5, 25, 0, 25, 30, 0);
                    KillAllEnemies();
                    ExecuteLB(m_switchMode4LB, 100);
                    break;
            }
            m_healthModIndex = (x + 1);
        }

        /// <summary>
        /// Runs only on the master. While a cooldown is active the base logic runs, unless a
        /// gold-drop state change is pending; otherwise the next health threshold is checked and
        /// crossing it forces ApplyPhase for this frame.
        /// </summary>
        protected override void ChooseLogic(float elapsedSeconds)
        {
            if (!Lobby.IsMaster)
                return;

            // Clearing the counter here means the check below fails, so this same call goes on to
            // test the health threshold.
            if (m_cooldownDebugCounter > 0 && m_changingStates == true)
            {
                m_changingStates = false;
                m_cooldownDebugCounter = 0;
            }

            if (m_cooldownDebugCounter > 0)
            {
                base.ChooseLogic(elapsedSeconds);
                return;
            }

            if (m_healthModIndex < m_healthLBMod.Length)
            {
                // For example, with MaxHealth 1000 and index 1 the threshold is 600. Dropping to
                // 590 calls ApplyPhase(1), and the next check uses 400.
                float target = (m_healthLBMod[m_healthModIndex] * MaxHealth);

                if (CurrentHealth < target)
                    ApplyPhase(m_healthModIndex);
                else
                    base.ChooseLogic(elapsedSeconds);
            }
            else
                base.ChooseLogic(elapsedSeconds);
        }

        /// <summary>
        /// Kills every other enemy in the arena. Enemies still spawning are flagged to die on
        /// spawn. The rest are skipped if inactive and not dying, if they are not enemies, or if
        /// they are already at zero health or killed. Each remaining enemy has its health set to 0,
        /// is knocked down and gets a hit effect.
        /// </summary>
        private void KillAllEnemies()
        {
            ArenaScreen screen = Game.ScreenManager.arenaScreen;
            if (screen != null)
            {
                for (int i = 0; i < screen.currentAndGlobalEnemyArray_count; i++)
                {
                    EnemyObj enemy = screen.currentAndGlobalEnemyArray[i];

                    if (enemy != this)
                    {
                        if (enemy.isSpawning)
                            enemy.killOnSpawn = true;

                        else
                        {
                            if (!enemy.Active && enemy.State != CharacterState.Dying)
                                continue;

                            if (enemy.isNotEnemy || enemy.CurrentHealth <= 0 || enemy.IsKilled)
                                continue;

                            enemy.CurrentHealth = 0;
                            enemy.StopAllActions();
                            enemy.Knockdown(null);

                            BrawlerSpriteObj hitEffect = Game.SpriteManager.GetLayeredSprite("PlayerHitEffect_Sprite");
                            hitEffect.Position = enemy.Position;
                            hitEffect.Layer = enemy.Layer + 0.001f;
                            hitEffect.lockLayer = true;
                            hitEffect.AnimationSpeed = 1 / 30f;
                            hitEffect.Scale = new Vector2(2);
                            hitEffect.PlayAnimation(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores the defenses, collision, targeting and dodge flag that the logic sets may have
        /// left changed mid-sequence. It also breaks any visible orb and stops the doom sound
        /// before the base reset.
        /// </summary>
        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            knockdownDefense = m_storedKnockdownDefense;
            stunDefense = m_storedStunDefense;
            ellipseCollidable = true;
            Collidable = true;
            isTargetable = true;
            m_isDodging = false;

            EndSpellAnimation();
            StopDoomPrepSFX();
            base.Reset(resetDeathState, stopAllTweens);
        }

        /// <summary>
        /// Starts the current screen's default song; the death sequence uses this after the health
        /// refill.
        /// </summary>
        public void PlayMusic()
        {
            (Game.ScreenManager.CurrentScreen as BrawlerScreen).PlayMusic((Game.ScreenManager.CurrentScreen as BrawlerScreen).defaultSongType);
        }

        public void StopMusic()
        {
            (Game.ScreenManager.CurrentScreen as BrawlerScreen).StopMusic(STOP_MODE.ALLOWFADEOUT);
        }

        /// <summary>
        /// Draws the orb after the boss so it renders over the body.
        /// </summary>
        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);

            if (m_orbSprite != null)
                m_orbSprite.Draw(camera, elapsedSeconds);
        }

        /// <summary>
        /// When the base check reports a drop, flags a state change, which ChooseLogic and
        /// GetTotalDamageDealt react to until the next phase.
        /// </summary>
        public override bool PerformGoldDropCheck()
        {
            bool returnVal = base.PerformGoldDropCheck();
            if (returnVal == true)
                m_changingStates = true;

            return returnVal;
        }

        /// <summary>
        /// While a state change is pending, the base result is quartered; for example, 40 becomes
        /// 10.
        /// </summary>
        public override float GetTotalDamageDealt(IDamageObj damageObj, float dmgOverride = -1)
        {
            float damage = base.GetTotalDamageDealt(damageObj, dmgOverride);

            if (m_changingStates)
                return (damage * 0.25f);

            return damage;
        }

        /// <summary>
        /// Wrapper so logic sets can show arena text through a RunFunctionAction by name.
        /// </summary>
        public void DisplayArenaText(string text, float duration)
        {
            Game.ScreenManager.arenaScreen.DisplayMessageText(text, duration);
        }

        /// <summary>
        /// Runs once, guarded by IsDisposed. It clears and releases the lists, phase arrays, blocks
        /// and sets owned here, stops all three held sounds immediately and disposes the orb before
        /// the base dispose.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                SUMMON_LIST.Clear();
                SUMMON_LIST = null;

                SUMMON_LIST2.Clear();
                SUMMON_LIST2 = null;

                Array.Clear(rp_summon_cap_phase0, 0, rp_summon_cap_phase0.Length);
                rp_summon_cap_phase0 = null;

                Array.Clear(rp_summon_cap_phase1, 0, rp_summon_cap_phase1.Length);
                rp_summon_cap_phase1 = null;

                Array.Clear(rp_summon_cap_phase2, 0, rp_summon_cap_phase2.Length);
                rp_summon_cap_phase2 = null;

                Array.Clear(rp_summon_cap_phase3, 0, rp_summon_cap_phase3.Length);
                rp_summon_cap_phase3 = null;

                Array.Clear(rp_summon_cap_phase4, 0, rp_summon_cap_phase4.Length);
                rp_summon_cap_phase4 = null;

                Array.Clear(m_charonCloneSummonMod_phase0, 0, m_charonCloneSummonMod_phase0.Length);
                m_charonCloneSummonMod_phase0 = null;

                Array.Clear(m_charonCloneSummonMod_phase1, 0, m_charonCloneSummonMod_phase1.Length);
                m_charonCloneSummonMod_phase1 = null;

                Array.Clear(m_charonCloneSummonMod_phase2, 0, m_charonCloneSummonMod_phase2.Length);
                m_charonCloneSummonMod_phase2 = null;

                Array.Clear(m_charonCloneSummonMod_phase3, 0, m_charonCloneSummonMod_phase3.Length);
                m_charonCloneSummonMod_phase3 = null;

                Array.Clear(m_charonCloneSummonMod_phase4, 0, m_charonCloneSummonMod_phase4.Length);
                m_charonCloneSummonMod_phase4 = null;

                DisposeHelper(m_meleeLB);
                m_meleeLB = null;

                DisposeHelper(m_projectileLB);
                m_projectileLB = null;

                DisposeHelper(m_wanderLB);
                m_wanderLB = null;

                DisposeHelper(m_cooldownLB);
                m_cooldownLB = null;

                DisposeHelper(m_summonEnemiesLS);
                m_summonEnemiesLS = null;

                DisposeHelper(m_summonShield);
                m_summonShield = null;

                DisposeHelper(m_castCurseLS);
                m_castCurseLS = null;

                DisposeHelper(m_castFireballLS);
                m_castFireballLS = null;

                DisposeHelper(m_castIceballLS);
                m_castIceballLS = null;

                DisposeHelper(m_castEarthLS);
                m_castEarthLS = null;

                DisposeHelper(m_meleeAttackLS);
                m_meleeAttackLS = null;

                DisposeHelper(m_dodgeSpawnLS);
                m_dodgeSpawnLS = null;

                DisposeHelper(m_getUpDodgeSpawnLS);
                m_getUpDodgeSpawnLS = null;

                DisposeHelper(m_castDoomLS);
                m_castDoomLS = null;

                DisposeHelper(m_switchMode1LB);
                m_switchMode1LB = null;

                DisposeHelper(m_switchMode2LB);
                m_switchMode2LB = null;

                DisposeHelper(m_switchMode3LB);
                m_switchMode3LB = null;

                DisposeHelper(m_switchMode4LB);
                m_switchMode4LB = null;

                GameController.soundManager.StopEvent(m_doomPrepSFX, STOP_MODE.IMMEDIATE);
                m_doomPrepSFX = null;

                GameController.soundManager.StopEvent(m_earthSFX, STOP_MODE.IMMEDIATE);
                m_earthSFX = null;

                if (m_orbSprite != null)
                    m_orbSprite.Dispose();
                m_orbSprite = null;

                GameController.soundManager.StopEvent(m_coinSFXLoop, STOP_MODE.IMMEDIATE);
                m_coinSFXLoop = null;

                if (m_storedStatusEffects != null)
                    m_storedStatusEffects.Clear();
                m_storedStatusEffects = null;

                base.Dispose();
            }
        }
    }
}
