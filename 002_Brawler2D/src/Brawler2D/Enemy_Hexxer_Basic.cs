/*
 * Drives a hovering spellcaster enemy that teleports to random spots on the arena's navmesh,
 * channels a hex on its current target and fires lines of delayed lightning strikes toward that
 * target. InitializeLogic builds LogicSets for teleporting, casting, doom-casting, getting up and
 * shielding, then places them in weighted LogicBlocks for the cooldown, wander, projectile, melee
 * and knockdown states. A cast sets isHexxing, whose setter starts the lightning countdown; from
 * then Update runs the channel each frame, reapplying the effect and firing strike lines until it
 * clears isHexxing, which releases the LogicSet waiting on that property. While teleporting,
 * status effects are stashed and restored, and drawing and hits are suppressed. Channel, burn and
 * doom sound instances are tracked so a replay stops the old one, and Reset and Dispose stop them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FMOD.Studio;
using Tweener.Ease;
using Tweener;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using cs.Blit;

namespace Brawler2D
{
    public class Enemy_Hexxer_Basic : EnemyObj
    {
        /// <summary>
        /// Range- and state-specific choosers; every block lists idle, walk-to-melee,
        /// walk-to-projectile, teleport and cast-hex in that order, and the weight arrays below
        /// follow the same order.
        /// </summary>
        protected LogicBlock m_meleeLB;
        protected LogicBlock m_projectileLB;
        protected LogicBlock m_wanderLB;
        protected LogicBlock m_cooldownLB;
        protected LogicBlock m_knockdownLB;

        protected LogicSet m_teleportGetUpLogic;
        protected LogicSet m_castInstantDoomHexLogic;
        protected LogicSet m_teleportLogic;
        protected LogicSet m_castHexLogic;

        /// <summary>
        /// Effect handed to CastHex by both cast LogicSets; as an enum it is captured by value when
        /// InitializeLogic builds them, so it must be set before that call to matter.
        /// </summary>
        protected StatusEffect m_statusEffect = StatusEffect.Silence;
        /// <summary>
        /// Wind-up length in seconds indexed by active player count minus one, covering one to four
        /// players: e.g. two players give 3.5 s and four give 2.5 s.
        /// </summary>
        protected float[] m_castHexDelay = new float[] { 3.5f, 3.5f, 3.0f, 2.5f };
        /// <summary>
        /// Channelling defenses hold during the wind-up; the cursing pair below is forced every
        /// frame by Update while isHexxing is true.
        /// </summary>
        protected byte m_castHexChannelingStunDef = 6;
        protected byte m_castHexChannelingKnockdownDef = 4;
        protected byte m_castHexCursingStunDef = 8;
        protected byte m_castHexCursingKnockdownDef = 6;

        /// <summary>
        /// Delay in seconds before the first strike line that CastHex schedules for a non-boss
        /// caster.
        /// </summary>
        protected float m_lightningStrikeInitialDelay = 0.5f;
        /// <summary>
        /// Base time a target marker shows before its strike lands; each later strike in a line
        /// adds 0.1 s.
        /// </summary>
        protected float m_lightningStrikeWarningDelay = 1.25f;
        protected Vector2 m_lightningStrikesDelay = new Vector2(0, 0);
        /// <summary>
        /// Interval between strike lines during a channel, reloaded into m_lightningCounter by
        /// StartLightningCounter.
        /// </summary>
        protected float m_lightningStrikeDelayPerLoop = 3.0f;
        /// <summary>
        /// Strikes in one line, placed 100 units apart from the caster, so twelve reach 1100 units
        /// out.
        /// </summary>
        protected int m_lightningStrikesPerLoop = 12;
        protected float m_lightningStrikeExplosionScale = 3.0f;
        /// <summary>
        /// Vertical shift applied to both the explosion projectile and the bolt sprite relative to
        /// the marker position.
        /// </summary>
        protected float m_lightningStrikeYOffset = -60;


        /// <summary>
        /// The player class object under the current hex; Update follows class swaps and clears it
        /// when the channel ends.
        /// </summary>
        PlayerClassObj m_hexxedPlayer;


        protected float m_teleportDelay = 0.25f;
        /// <summary>
        /// Animation speed used only while teleporting; m_storedAnimSpeed is put back afterwards.
        /// </summary>
        protected float m_teleportAnimationSpeed = 2.2f / 55;
        protected float m_teleportCD = 0.75f;
        protected float m_teleportDuration = 0.5f;
        protected float m_teleportPostStandDelay = 0.5f;
        protected float m_getUpTeleportDelay = 0.2f;

        protected bool m_displayTimer = false;

        bool m_isTeleporting = false;
        /// <summary>
        /// Set by name from the teleport LogicSet; while true, the draw methods skip drawing and
        /// HitCharacter ignores hits.
        /// </summary>
        public bool isTeleporting { get { return m_isTeleporting; } set { m_isTeleporting = value; } }

        bool m_isHexxing = false;
        /// <summary>
        /// Setting true reloads the lightning countdown, so each new channel waits a full interval
        /// before its counter-driven line; the cast LogicSets wait on this property becoming false.
        /// </summary>
        public bool isHexxing { get { return m_isHexxing; } set { m_isHexxing = value; if (value) { StartLightningCounter(); } } }

        /// <summary>
        /// Hover height the draw offset rises toward.
        /// </summary>
        float m_floatHeight = 5;

        /// <summary>
        /// Eased hover offset: at 10 units per second it climbs from 0 to the 5-unit height in 0.5
        /// s.
        /// </summary>
        float m_storedJumpAnchorOffsetY = 0;

        /// <summary>
        /// Shield cycle; its cooldown and delays default to 0 here, and 0.20 is passed as the
        /// shield's shatter value.
        /// </summary>
        protected LogicSet m_summonShield;
        protected float m_summonShieldCD;
        protected float m_summonShieldDelay;
        protected float m_summonShieldHP = 0.20f;

        /// <summary>
        /// Read only while InitializeLogic builds the cast sets, so it must be set before that call
        /// to insert the shield step.
        /// </summary>
        protected bool m_swapShield = false;

        /// <summary>
        /// Duration of the doom status applied by ApplyDoom and the length of the doom sound's ramp
        /// in Update.
        /// </summary>
        protected float m_doomTriggerDuration = 0.65f;

        /// <summary>
        /// When set, Update adds Silence and Burn to the hexxed player each frame on top of the
        /// selected effect.
        /// </summary>
        protected bool m_isExpertVersion = false;
        protected float m_doomLightningStrikeExitDelay = 0.65f;
        protected float m_doomlightningFastStrikeAmount = 12f;
        protected float m_doomlightningStrikeLoopDelay = 6f;
        protected float m_doomLightningStrikeLoops = 6f;
        protected float m_doomlightningFastStrikeDelay = 0.40f;

        /// <summary>
        /// Effect from the latest CastHex; Update reapplies it and Reset removes it from the hexxed
        /// player.
        /// </summary>
        StatusEffect m_statusEffectSelected = StatusEffect.Silence;
        /// <summary>
        /// Snapshot of per-effect durations indexed by StatusEffect value, filled before a teleport
        /// and read back after it.
        /// </summary>
        List<float> m_storedStatusEffects;

        LogicSet m_genericTeleportLS;

        protected Color m_spellIndicatorColour = Color.White;


        FMOD.Studio.EventInstance m_castHexEvent;
        FMOD.Studio.EventInstance m_burnEvent;
        FMOD.Studio.EventInstance m_doomEvent;

        /// <summary>
        /// Seconds since PlayDoomEvent; Update advances it until it reaches m_doomTriggerDuration
        /// and then stops the doom sound.
        /// </summary>
        float m_doomEventCounter = 0;

        /// <summary>
        /// Countdown to the next strike line during a channel; 0 means no line is pending.
        /// </summary>
        float m_lightningCounter;

        FMOD.Studio.EventInstance m_lightningSFX;
        FMOD.Studio.EventInstance m_lightningMarkSFX;

        /// <summary>
        /// Defenses captured after base data loads; the cast sets and Reset write them back after
        /// the channel and cursing overrides.
        /// </summary>
        byte m_storedKnockdownDefense;
        byte m_storedStunDefense;

        /// <summary>
        /// Sets the display name, enemy type id and the hit and death sound paths used by the base
        /// class.
        /// </summary>
        public Enemy_Hexxer_Basic(GameController game)
            : base(game, "Enemy_Hexxer_Basic")
        {
            Name = "Hexxer_Basic";
            m_objType = (int)EnemyType.Enemy_Hexxer_Basic;

            m_hitEvent = "event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_hit";
            m_killEvent = "event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_death";

            armorSFXStrength = 1f;
        }

        /// <summary>
        /// Runs base setup first so the defenses captured at the end are the base values, not the
        /// channel overrides.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();

            shadowWidth = 45;
            collisionEllipseWidth = shadowWidth;
            shadowYOffset = 35;
            shadowXOffset = -5;

            spawnAnimType = EnemySpawnAnimType.Teleport;

            m_idleDuration = new Vector2(0.5f, 1.25f);

            // Colour later applied to the orb indicator in Initialize.
            m_spellIndicatorColour = Color.Black;

            m_storedKnockdownDefense = knockdownDefense;
            m_storedStunDefense = stunDefense;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Tints the orb indicator only when the base class created one.
            if (m_orbIndicator != null)
                m_orbIndicator.TextureColor = m_spellIndicatorColour;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            // Shared teleport sequence: the enemy is hidden from targeting, collision and the
            // arrow indicator before the out animation, isTeleporting then suppresses drawing and
            // hits for m_teleportDuration, the move happens, and everything is restored in the
            // opposite order.
            m_genericTeleportLS = new LogicSet(GetType().ToString() + ":m_genericTeleportLS");

            LogicSet.Begin(m_genericTeleportLS);
            LogicSet.Add(new ChangePropertyAction(this, "enteredArena", false));
            LogicSet.Add(new ChangePropertyAction(this, "dontUpdateEnteredArena", true));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_teleportAnimationSpeed));
            // Effects are removed while away and reapplied with their remaining durations by
            // RestoreAllStatusEffects after the move.
            LogicSet.Add(new RunFunctionAction(this, "StoreAndRemoveAllStatusEffects"));
            LogicSet.Add(new ChangePropertyAction(this, "isTargetable", false));
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", false));
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", false));
            LogicSet.Add(new ChangePropertyAction(this, "displayArrowIndicator", false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_tele_out", this));
            LogicSet.Add(new PlayAnimationAction(this, "TeleportStart", "TeleportEnd", false, false, false));
            LogicSet.Add(new ChangePropertyAction(this, "isTeleporting", true));
            LogicSet.Add(new DelayAction(m_teleportDuration));
            // Only the network master picks the new position; the sync action follows so every
            // peer reaches this point before the teleport info is consumed.
            LogicSet.Add(new RunFunctionAction(this, "Teleport"));
            LogicSet.Add(new NetSyncAction());
            LogicSet.Add(new RunFunctionAction(this, "consumeTeleportInfo"));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_tele_in", this));
            LogicSet.Add(new RunFunctionAction(this, "RestoreAllStatusEffects"));
            LogicSet.Add(new ChangePropertyAction(this, "isTeleporting", false));
            LogicSet.Add(new ChangePropertyAction(this, "isTargetable", true));
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", true));
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", true));
            LogicSet.Add(new ChangePropertyAction(this, "displayArrowIndicator", true));
            LogicSet.Add(new PlayAnimationAction(this, "TeleportEnd", "TeleportStart", false, false, false));
            // m_storedAnimSpeed is a float captured when this set is built, so the speed restored
            // is the value at that moment.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new DelayAction(m_teleportPostStandDelay));
            LogicSet.End();

            // Stops, stands for m_teleportDelay, runs the shared teleport, then puts this set on a
            // m_teleportCD cooldown.
            m_teleportLogic = new LogicSet(this.GetType().ToString() + ":m_teleportLogic");
            LogicSet.Begin(m_teleportLogic);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));

            LogicSet.Add(new DelayAction(m_teleportDelay));
            LogicSet.Add(new RunLogicSetAction(m_genericTeleportLS));

            m_teleportLogic.Tag = "Tag_CD_Teleport";
            LogicSet.Add(new AddLSCooldownAction(this, m_teleportCD, m_teleportLogic));
            LogicSet.End();

            // Waits, applies a shield unless one is already up, starts its own cooldown and waits
            // again.
            m_summonShield = new LogicSet(GetType().ToString() + ":m_summonShield");
            LogicSet.Begin(m_summonShield);
            LogicSet.Add(new DelayAction(m_summonShieldDelay));
            LogicSet.Add(new RunFunctionAction(this, "RunShieldCheck", ShieldRotationType.Switch, m_summonShieldHP, true));
            LogicSet.Add(new AddLSCooldownAction(this, m_summonShieldCD, m_summonShield));
            LogicSet.Add(new DelayAction(m_summonShieldDelay));
            m_summonShield.Tag = "Tag_CD_SummonShield";
            LogicSet.End();

            // Hex cast: stop, lock on to the target, show the orb, raise defenses for the wind-up,
            // wind up, cast, then channel until Update clears isHexxing, restore defenses and
            // enter cooldown.
            m_castHexLogic = new LogicSet(this.GetType().ToString() + ":m_castHexLogic");
            LogicSet.Begin(m_castHexLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new RunFunctionAction(this, "SetHexxedPlayer", TargetType.CurrentTarget));
            LogicSet.Add(new ChangePropertyAction(this, "displayOrbIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_castHexChannelingStunDef));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_castHexChannelingKnockdownDef));

            if (m_swapShield)
                LogicSet.Add(new RunLogicSetAction(m_summonShield));

            LogicSet.Add(new RunFunctionAction(this, "PlayHexEvent"));

            LogicSet.Add(new PlayAnimationAction(this, "AttackLoopStart", "AttackLoopEnd", true, false, false));
            LogicSet.Add(new RunFunctionAction(this, "RunModdedHexDelay"));
            // This is the first DelayAction in the set, so RunModdedHexDelay overwrites its 1 s
            // with the per-player wind-up time.
            LogicSet.Add(new DelayAction(1f));
            // Stopping the channel sound also stops any burn sound; CastHex then starts a fresh
            // burn on the target.
            LogicSet.Add(new RunFunctionAction(this, "StopHexEvent", FMOD.Studio.STOP_MODE.ALLOWFADEOUT));
            LogicSet.Add(new RunFunctionAction(this, "CastHex", m_statusEffect));
            // Starts the lightning countdown; Update reapplies the effect from here until the
            // channel ends.
            LogicSet.Add(new ChangePropertyAction(this, "isHexxing", true));
            LogicSet.Add(new PlayAnimationAction(this, "ChannelLoopStart", "ChannelLoopEnd", true, false, false));
            LogicSet.Add(new PropertyValueReachedAction(this, "isHexxing", Convert.ToSingle(false)));
            // Reached only after isHexxing turns false, so the channelling defenses stay in place
            // for the whole wind-up.
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDefense));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();


            // Same wind-up and cast as the hex set, but lightning comes from a fixed sequence of
            // strike lines instead of the countdown.
            m_castInstantDoomHexLogic = new LogicSet(GetType().ToString() + ":m_castInstantDoomHexLogic");
            LogicSet.Begin(m_castInstantDoomHexLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new RunFunctionAction(this, "SetHexxedPlayer", TargetType.CurrentTarget));
            LogicSet.Add(new ChangePropertyAction(this, "displayOrbIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_castHexChannelingStunDef));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_castHexChannelingKnockdownDef));

            if (m_swapShield)
                LogicSet.Add(new RunLogicSetAction(m_summonShield));

            LogicSet.Add(new RunFunctionAction(this, "PlayHexEvent"));
            LogicSet.Add(new PlayAnimationAction(this, "AttackLoopStart", "AttackLoopEnd", true, false, false));
            LogicSet.Add(new RunFunctionAction(this, "RunModdedHexDelay"));
            LogicSet.Add(new DelayAction(1f));
            LogicSet.Add(new RunFunctionAction(this, "StopHexEvent", FMOD.Studio.STOP_MODE.ALLOWFADEOUT));
            LogicSet.Add(new RunFunctionAction(this, "CastHex", m_statusEffect));
            LogicSet.Add(new ChangePropertyAction(this, "isHexxing", true));
            LogicSet.Add(new PlayAnimationAction(this, "ChannelLoopStart", "ChannelLoopEnd", true, false, false));

            // Adds 6 × 12 = 72 strike-line actions when the set is built; the float fields act as
            // loop bounds.
            for (int loops = 0; loops < m_doomLightningStrikeLoops; loops++)
            {
                for (int l = 0; l < m_doomlightningFastStrikeAmount; l++)
                {
                    LogicSet.Add(new DelayAction(m_doomlightningFastStrikeDelay));
                    LogicSet.Add(new RunFunctionAction(this, "CastLightningStrikeLine"));
                }
                LogicSet.Add(new DelayAction(m_doomlightningStrikeLoopDelay));
            }

            LogicSet.Add(new DelayAction(m_doomLightningStrikeExitDelay));
            // If the cast effect is Doom, Update has cleared isHexxing long before this point, so
            // the wait ends at once.
            LogicSet.Add(new PropertyValueReachedAction(this, "isHexxing", Convert.ToSingle(false)));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDefense));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Plays the knockdown and get-up animations, resets to idle with flipping unlocked,
            // then teleports after m_getUpTeleportDelay.
            m_teleportGetUpLogic = new LogicSet(this.GetType().ToString() + ":m_teleportGetUpLogic");
            LogicSet.Begin(m_teleportGetUpLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.KnockedDown));

            LogicSet.Add(new PlayAnimationAction(this, "KODownStart", "KODownEnd", false, false, false));
            LogicSet.Add(new DelayAction(0f, 0.3f));
            LogicSet.Add(new PlayAnimationAction(this, "KOGetUpStart", "KOGetUpEnd", false, false, false));

            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));

            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));

            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));

            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true, false, false));
            LogicSet.Add(new DelayAction(m_getUpTeleportDelay));
            LogicSet.Add(new RunLogicSetAction(m_genericTeleportLS));
            LogicSet.End();

            // Knockdown response weights: 10 for the normal get-up, 90 for getting up and
            // teleporting.
            m_knockdownLB = new LogicBlock(m_rng);
            m_knockdownLB.AddLogicSet(m_getUpLogic, m_teleportGetUpLogic);
            SetKnockdownResponseLB(m_knockdownLB, new int[] { 10, 90 });

            //COOLDOWN
            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_teleportLogic, m_castHexLogic);
            // Walk-to-melee and cast-hex have weight 0 here and in wander, so casts start only
            // from projectile range (weight 75) or melee range (weight 50).
            SetCooldownResponseLB(m_cooldownLB, new int[] { 15, 0, 25, 60, 0 });

            //IDLE
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_teleportLogic, m_castHexLogic);
            SetWanderRangeLogic(m_wanderLB, new int[] { 10, 0, 20, 70, 0 });

            //PROJECTILE
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_teleportLogic, m_castHexLogic);
            SetProjectileRangeLogic(m_projectileLB, new int[] { 5, 0, 5, 15, 75 });

            //MELEE
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_teleportLogic, m_castHexLogic);
            SetMeleeRangeLogic(m_meleeLB, new int[] { 5, 0, 15, 30, 50 });
        }

        /// <summary>
        /// Yields once per base loading step, then tints every front and back sprite of the orb
        /// indicator red.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            foreach (object obj in base.LoadContent())
                yield return null;

            for (int i = 0; i < orbIndicator.m_backSprites_count; i++)
                orbIndicator.m_backSprites[i].TextureColor = Color.Red;

            for (int i = 0; i < orbIndicator.m_frontSprites_count; i++)
                orbIndicator.m_frontSprites[i].TextureColor = Color.Red;
        }

        /// <summary>
        /// Finds the first DelayAction in the running LogicSet and replaces its counter with the
        /// player-scaled wind-up, e.g. three players give index 2 and 3.0 s.
        /// </summary>
        public void RunModdedHexDelay()
        {
            DelayAction hexDelay = null;
            for (LogicAction la = m_currentLB.ActiveLS.firstNode; la != null; la = la.NextLogicAction)
            {
                if (la is DelayAction)
                {
                    hexDelay = (la as DelayAction);
                    break;
                }
            }

            if (hexDelay != null)
            {
                int numPlayers = Game.PlayerManager.forcedNumActivePlayers;
                // A count below 1 is clamped so the index never goes negative.
                if (numPlayers < 1)
                    numPlayers = 1;

                float delayTime = m_castHexDelay[numPlayers - 1];
                hexDelay.delayCounter = delayTime;

                if (m_displayTimer == true)
                    SetCooldownDisplay(delayTime);
            }
        }

        /// <summary>
        /// Stops any earlier channel sound at once so only one instance plays.
        /// </summary>
        public void PlayHexEvent()
        {
            StopHexEvent(STOP_MODE.IMMEDIATE);

            m_castHexEvent = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_channel", this);
        }

        public void StopHexEvent(FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_castHexEvent, stopMode);
            StopBurnEvent(stopMode);
        }

        /// <summary>
        /// The burn sound is attached to the cursed character, not the caster, and replaces any
        /// earlier burn sound.
        /// </summary>
        public void PlayBurnEvent(CharacterObj source)
        {
            StopBurnEvent(STOP_MODE.IMMEDIATE);

            m_burnEvent = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_curse_burn", source, true);
        }

        public void StopBurnEvent(FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_burnEvent, stopMode);
        }

        /// <summary>
        /// Restarts the doom ramp: the counter returns to 0 and Update raises doom_time from 0
        /// toward 1, e.g. 0.325 s in gives 0.5.
        /// </summary>
        public void PlayDoomEvent(CharacterObj source)
        {
            StopDoomEvent(STOP_MODE.IMMEDIATE);

            m_doomEvent = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_curse_doom", source, true);
            m_doomEventCounter = 0;

            m_doomEvent.setParameterValue("doom_time", m_doomEventCounter);
        }

        public void StopDoomEvent(FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_doomEvent, stopMode);
        }

        /// <summary>
        /// Applies the shield only when none of the four shield effects is already on this enemy.
        /// </summary>
        public void RunShieldCheck(ShieldRotationType shieldType, float shieldShatterHP, bool resetShatterHP)
        {
            if (  hasStatusEffect(StatusEffect.Shield_Engineer) ||
                    hasStatusEffect(StatusEffect.Shield_Tank) ||
                    hasStatusEffect(StatusEffect.Shield_Fighter) ||
                    hasStatusEffect(StatusEffect.Shield_Sniper))
                    return;

            ApplyShield(shieldType, shieldShatterHP, resetShatterHP);
        }

        /// <summary>
        /// Stores the resolved target; m_hexxedPlayer is null when that target is not a
        /// PlayerClassObj, which ends the channel on the next Update.
        /// </summary>
        public void SetHexxedPlayer(TargetType targetType)
        {
            currentTarget = getTarget(targetType);
            m_hexxedPlayer = currentTarget as PlayerClassObj;
        }

        /// <summary>
        /// Records the effect for Update, schedules the first strike line for non-boss casters,
        /// plays the chuckle and the curse-specific sound; Doom also applies the doom status.
        /// </summary>
        public void CastHex(StatusEffect statusEffect)
        {
            m_statusEffectSelected = statusEffect;
            Console.WriteLine("casting hex: " + statusEffect.ToString());

            // Bosses get no line here, and Update skips the countdown for them too, so a boss gets
            // counter-driven strike lines from neither path.
            if (!isBoss)
            {
                Tween.RunFunction(m_lightningStrikeInitialDelay, this, "CastLightningStrikeLine");
            }

            PlayVocals("event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_chuckle");

            if (statusEffect != StatusEffect.Doom)
            {
                PlayBurnEvent(m_hexxedPlayer);
            }

            switch (statusEffect)
            {
                case StatusEffect.Blind:
                    GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_curse_blind", m_hexxedPlayer);
                    break;
                case StatusEffect.Silence:
                    GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_curse_silence", m_hexxedPlayer);
                    break;
                case StatusEffect.Slow:
                    GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_curse_slow", m_hexxedPlayer);
                    break;
                case StatusEffect.Doom:
                    PlayDoomEvent(m_hexxedPlayer);
                    ApplyDoom(TargetType.CurrentTarget, m_doomTriggerDuration);
                    break;
                case StatusEffect.Burn:
                    break;
                case StatusEffect.Petrify:
                    break;
            }
        }

        /// <summary>
        /// Applies doom only to a living target that is not already doomed.
        /// </summary>
        public void ApplyDoom(TargetType target, float duration)
        {
            CharacterObj doomTarget = getTarget(target);
            if (doomTarget != null && doomTarget.IsKilled == false && doomTarget.hasStatusEffect(StatusEffect.Doom) == false)
                doomTarget.ApplyStatusEffect(this, StatusEffect.Doom, duration, true);
            else
                Console.WriteLine("Could not find suitable target to doom.");
        }


        /// <summary>
        /// On the master, samples random points in the navmesh bounds until one lies inside the
        /// mesh, allowing ten retries after the first sample.
        /// </summary>
        public void Teleport()
        {
            if (!BlitNet.Lobby.IsMaster)
                return;

            // Clears the flag the teleport set raised so arena entry tracking resumes at the new
            // position.
            dontUpdateEnteredArena = false;

            ArenaScreen arena = Game.ScreenManager.arenaScreen;
            if (arena != null)
            {
                NavMeshObj navMesh = arena.currentZone.navMesh;
                if (navMesh != null)
                {
                    CDGRect bounds = navMesh.Bounds;
                    Vector2 pos = new Vector2(RNG.@get(377).RandomFloat(bounds.X, bounds.X + bounds.Width), RNG.@get(378).RandomFloat(bounds.Y, bounds.Y + bounds.Height));

                    int trys = 0;
                    while (!navMesh.Contains(pos))
                    {
                        pos = new Vector2(RNG.@get(379).RandomFloat(bounds.X, bounds.X + bounds.Width), RNG.@get(380).RandomFloat(bounds.Y, bounds.Y + bounds.Height));

                        trys++;
                        // After the tenth failed retry the loop stops and the last sample is still
                        // used as the position.
                        if (trys >= 10)
                        {
                            Console.WriteLine("Cannot teleport.  No valid safe teleport position could be found");
                            break;
                        }
                    }

                    Position = pos;
                }
                else
                {
                    Console.WriteLine("Cannot teleport. No navmesh detected in current arena.");
                }
            }
            else
            {
                Console.WriteLine("Cannot teleport. No arena detected.");
            }

            // Sends the resulting position to the network whether or not a new point was found.
            Net.Master.Teleport(this, Position);
        }

        /// <summary>
        /// Reloads the countdown to m_lightningStrikeDelayPerLoop, 3 s by default.
        /// </summary>
        public void StartLightningCounter()
        {
            m_lightningCounter = m_lightningStrikeDelayPerLoop;
        }

        /// <summary>
        /// Aims from the caster's shadow toward the target's shadow and queues a line of strikes
        /// along that direction; strike i lands i × 100 units out after 1.25 + 0.1i s, so the
        /// twelfth lands 1100 units out at 2.35 s.
        /// </summary>
        public void CastLightningStrikeLine()
        {
            if (currentTarget != null)
            {
                GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_lightning_prep",this);

                Vector2 randomOffset = new Vector2(0, 0);
                // Bosses aim at a point randomly offset up to 500 units horizontally and 250
                // vertically from the target.
                if (isBoss)
                    randomOffset = new Vector2(RNG.@get(381).RandomInt(-500, 500), RNG.@get(382).RandomInt(-250, 250));

                Vector2 targetPosition = currentTarget.shadowPosition + randomOffset;
                Vector2 startPosition = shadowPosition;
                Vector2 dir = CDGMath.VectorBetweenPts(startPosition, targetPosition);

                // When caster and aim point coincide, the direction stays zero and every strike in
                // the line lands on the same spot.
                if (dir != Vector2.Zero)
                    dir.Normalize();

                for (int i = 0; i < m_lightningStrikesPerLoop; i++)
                {
                    Vector2 offset = dir * i * 100;
                    StartLightningStrike(m_lightningStrikeWarningDelay + (i * 0.1f), startPosition + offset);
                }
            }
            else
            {
                System.Console.WriteLine("Cannot call StartLightningStrikeLine. No current target found.");
            }
        }

        /// <summary>
        /// Shows a yellow target marker that fades in over 0.1 s, then after the given delay stops
        /// its animation and spawns the strike.
        /// </summary>
        private void StartLightningStrike(float duration, Vector2 pos)
        { 
            ArenaZone zone = Game.ScreenManager.arenaScreen.currentZone;
            NavMeshObj navMesh = zone.navMesh;

            // The marker is placed if the zone does not confine projectiles to the navmesh, has no
            // navmesh, or the point lies within the buffered mesh.
            if (!zone.hookProjectilesToNavMesh || navMesh == null || ((zone.hookProjectilesToNavMesh) && navMesh.BufferedContains(pos)))
            {
                BrawlerSpriteObj targetSprite = Game.SpriteManager.GetLayeredSprite("Artillery_Target2White_Sprite");
                targetSprite.TextureColor = Color.Yellow;
                targetSprite.Layer = 0;
                targetSprite.isPixelSprite = false;
                targetSprite.lockLayer = true;
                targetSprite.PlayAnimation(true);
                targetSprite.Opacity = 0;
                targetSprite.Scale = new Vector2(0.75f, 0.28301886f);
                targetSprite.Position = pos;

                Tween.To(targetSprite, 0.1f, Tween.EaseNone, "Opacity", 1f);
                Tween.RunFunction(duration, targetSprite, "StopAnimation");
                Tween.RunFunction(duration, this, "CreateLightningStrike", pos).ID = "DoNotStop";

                // Overwritten by each strike, so only the latest marker sound is kept for Dispose
                // to stop.
                m_lightningMarkSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_lightning_mark", targetSprite);
            }
        }

        /// <summary>
        /// Fires a stunning, knockdown-forcing explosion projectile that uses this enemy's damage
        /// and is removed when its animation ends, shakes the screen, and adds a bolt sprite that
        /// fades over 1 s and is destroyed when the fade ends.
        /// </summary>
        public void CreateLightningStrike(Vector2 pos)
        {
            ProjectileData projData = new ProjectileData();
            projData.SpriteName = "Projectile_LightningBolt_Explosion";
            projData.canStun = true;
            projData.Damage = damage;
            projData.checkForSameTypes = true;
            projData.destroyOnAnimationEnd = true;
            projData.collidesWithCharacterTerrainBox = true;

            ProjectileObj proj = Game.ProjectileManager.FireProjectile(projData, this);
            proj.collidesWithCharacterTerrainBox = true;
            proj.AnimationSpeed = 1 / 26f;
            proj.Position = new Vector2(pos.X, pos.Y + m_lightningStrikeYOffset);
            // The layer comes from the projectile's shifted Y so it sorts with the characters at
            // that depth.
            proj.Layer = Game.ScreenManager.arenaScreen.getLayerValue(proj.Y);
            proj.lockLayer = true;
            proj.Scale = new Vector2(m_lightningStrikeExplosionScale);
            proj.forceKnockdown = true;
            proj.knockdownSpeedMod = 0.935f;
            proj.knockdownDistanceMod = 1.1f;
            (Game.ScreenManager.CurrentScreen as BrawlerScreen).ShakeScreen(0.25f, new Vector2(3, 3));

            BrawlerSpriteObj boltSprite = Game.SpriteManager.GetLayeredSprite("Projectile_LigtningBolt_Sprite");
            boltSprite.Position = new Vector2(pos.X, pos.Y + m_lightningStrikeYOffset);
            boltSprite.Scale = new Vector2(3.0f, 9.0f);
            boltSprite.disableAutoKill = true;
            Tween.To(boltSprite, 1.0f, Quad.EaseOut, "Opacity", 0);
            Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteLayered, boltSprite);

            m_lightningSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Hex/sfx_enemy_hex_lightning_hit_final", boltSprite);
        }

        /// <summary>
        /// Copies the duration list before clearing it, so the snapshot keeps each effect's
        /// remaining time.
        /// </summary>
        public void StoreAndRemoveAllStatusEffects()
        {
            m_storedStatusEffects = new List<float>(m_statusEffectDurations);
            RemoveAllStatusEffects();
        }

        /// <summary>
        /// Requires StoreAndRemoveAllStatusEffects to have run first; index 0 is skipped and each
        /// other index is applied as the matching StatusEffect.
        /// </summary>
        public void RestoreAllStatusEffects()
        {
            for (int i = 0; i < m_storedStatusEffects.Count; i++)
            {
                if (i > 0)
                {
                    ApplyStatusEffect(this, (StatusEffect)i, m_storedStatusEffects[i]);
                }
            }
        }

        public override void Update(float elapsedSeconds)
        {
            // Advances the doom sound's ramp as a fraction of m_doomTriggerDuration and stops the
            // sound once the full duration has passed.
            if (m_doomEventCounter < m_doomTriggerDuration)
            {
                m_doomEventCounter += elapsedSeconds;

                if (m_doomEvent != null)
                {
                    m_doomEvent.setParameterValue("doom_time", m_doomEventCounter / m_doomTriggerDuration);
                }

                if (m_doomEventCounter >= m_doomTriggerDuration)
                {
                    StopDoomEvent();
                }
            }

            // A Doom cast ends the channel in its first frame, so the block below never reapplies
            // Doom or runs the countdown for it.
            if (isHexxing && m_statusEffectSelected == StatusEffect.Doom)
                isHexxing = false;

            if (isHexxing)
            {
                // Cursing defenses are rewritten every frame, overriding anything else that
                // changes them during the channel.
                stunDefense = m_castHexCursingStunDef;
                knockdownDefense = m_castHexCursingKnockdownDef;

                if (m_hexxedPlayer != null)
                {
                    // Follows the player to their current class unless the hexxed class object is
                    // petrified.
                    if (m_hexxedPlayer != m_hexxedPlayer.player.currentPlayerClass && !m_hexxedPlayer.hasStatusEffect(StatusEffect.Petrify))
                        m_hexxedPlayer = m_hexxedPlayer.player.currentPlayerClass;
                }

                // The channel ends when the player is gone, dead, petrified, knocked down or
                // stunned.
                if (m_hexxedPlayer == null ||
                    m_hexxedPlayer.IsKilled == true ||
                    m_hexxedPlayer.hasStatusEffect(StatusEffect.Petrify) ||
                    m_hexxedPlayer.State == CharacterState.KnockedDown ||
                    m_hexxedPlayer.State == CharacterState.Stunned)
                {
                    isHexxing = false;
                    m_hexxedPlayer = null;
                }
                else
                {
                    if (m_statusEffectSelected != StatusEffect.Doom)
                        m_hexxedPlayer.ApplyStatusEffect(this, m_statusEffectSelected, 0.5f);

                    if (m_isExpertVersion)
                    {
                        m_hexxedPlayer.ApplyStatusEffect(this, StatusEffect.Silence, 0.5f);
                        m_hexxedPlayer.ApplyStatusEffect(this, StatusEffect.Burn, 0.5f);
                    }
                }

                if (isBoss == false)
                {
                    // Non-boss channel: once the countdown passes zero, a line is fired and the
                    // countdown reloads, so lines repeat every 3 s.
                    if (m_lightningCounter > 0)
                    {
                        m_lightningCounter -= elapsedSeconds;

                        if (m_lightningCounter <= 0)
                        {
                            CastLightningStrikeLine();
                            StartLightningCounter();
                        }
                    }
                }
            }
            else
            {
                // Outside a channel the countdown is held at zero so no line fires later.
                m_lightningCounter = 0;
            }
            
            
            base.Update(elapsedSeconds);

            // Hover offset drops to 0 while downed, dead or dying, and otherwise rises 10 units
            // per second up to m_floatHeight.
            if (State == CharacterState.KnockedDown || IsKilled || State == CharacterState.Dying)
            {
                m_storedJumpAnchorOffsetY = 0;
            }
            else
            {
                if (m_storedJumpAnchorOffsetY < m_floatHeight)
                {
                    m_storedJumpAnchorOffsetY += elapsedSeconds * 10;
                }

                if (m_storedJumpAnchorOffsetY > m_floatHeight)
                {
                    m_storedJumpAnchorOffsetY = m_floatHeight;
                }
            }

            // Hides the orb indicator once no player is hexxed.
            if (displayOrbIndicator == true && m_hexxedPlayer == null)
                displayOrbIndicator = false;

        }


        /// <summary>
        /// Hits rejected by the network check or arriving mid-teleport are ignored; a hit while the
        /// orb indicator shows also starts the cooldown counter.
        /// </summary>
        public override void HitCharacter(IDamageObj damageObj, Vector2 impactPt, float dmgOverride = -1, bool applyModsToDmgOverride = false, bool forceHit = false)
        {
            if (!NetAcceptHit(damageObj))
                return;

            if (isTeleporting)
                return;

            if (displayOrbIndicator == true)
                StartCooldownCounter();

            base.HitCharacter(damageObj, impactPt, dmgOverride, applyModsToDmgOverride, forceHit);
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // Applies the hover offset except while knocked down, when the base offset is left
            // alone.
            if (State != CharacterState.KnockedDown)
                jumpAnchorOffsetY = m_storedJumpAnchorOffsetY;

            if (isTeleporting == false)
                base.Draw(camera, elapsedSeconds);
        }

        public override void DrawShadow(Camera2D camera, float elapsedSeconds)
        {
            if (isTeleporting == false)
                base.DrawShadow(camera, elapsedSeconds);
        }

        public override void DrawUIs(Camera2D camera, float elapsedSeconds)
        {
            if (isTeleporting == false)
                base.DrawUIs(camera, elapsedSeconds);
        }

        /// <summary>
        /// Removes a lingering non-doom effect from the hexxed player and stops the cast sounds
        /// before restoring visibility, collision, targeting and base defenses.
        /// </summary>
        public override void Reset(bool resetDeathState, bool stopAllTweens)
        {
            if (m_hexxedPlayer != null && m_statusEffectSelected != StatusEffect.Doom)
                m_hexxedPlayer.RemoveStatusEffect(m_statusEffectSelected);

            StopHexEvent(STOP_MODE.ALLOWFADEOUT);

            m_hexxedPlayer = null;

            isTeleporting = false;
            displayArrowIndicator = true;
            Collidable = true;
            displayArrowIndicator = true;
            ellipseCollidable = true;
            isTargetable = true;
            // Setting false through the property does not reload the lightning countdown.
            isHexxing = false;
            stunDefense = m_storedStunDefense;
            knockdownDefense = m_storedKnockdownDefense;

            base.Reset(resetDeathState, stopAllTweens);
        }



        /// <summary>
        /// Runs once per object: each LogicBlock and LogicSet is disposed and nulled, each tracked
        /// sound is stopped immediately, and base disposal runs last.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                if (m_meleeLB != null)
                    m_meleeLB.Dispose();

                m_meleeLB = null;

                if (m_projectileLB != null)
                    m_projectileLB.Dispose();

                m_projectileLB = null;

                if (m_wanderLB != null)
                    m_wanderLB.Dispose();

                m_wanderLB = null;

                if (m_cooldownLB != null)
                    m_cooldownLB.Dispose();

                m_cooldownLB = null;

                if (m_knockdownLB != null)
                    m_knockdownLB.Dispose();

                m_knockdownLB = null;

                if (m_teleportGetUpLogic != null)
                    m_teleportGetUpLogic.Dispose();

                m_teleportGetUpLogic = null;

                if (m_castInstantDoomHexLogic != null)
                    m_castInstantDoomHexLogic.Dispose();

                m_castInstantDoomHexLogic = null;

                if (m_teleportLogic != null)
                    m_teleportLogic.Dispose();

                m_teleportLogic = null;

                if (m_castHexLogic != null)
                    m_castHexLogic.Dispose();

                m_castHexLogic = null;


                m_hexxedPlayer = null;

                if (m_summonShield != null)
                    m_summonShield.Dispose();

                m_summonShield = null;

                if (m_storedStatusEffects != null)
                    m_storedStatusEffects.Clear();

                m_storedStatusEffects = null;

                if (m_genericTeleportLS != null)
                    m_genericTeleportLS.Dispose();

                m_genericTeleportLS = null;

                GameController.soundManager.StopEvent(m_castHexEvent, STOP_MODE.IMMEDIATE);
                m_castHexEvent = null;

                GameController.soundManager.StopEvent(m_burnEvent, STOP_MODE.IMMEDIATE);
                m_burnEvent = null;

                GameController.soundManager.StopEvent(m_doomEvent, STOP_MODE.IMMEDIATE);
                m_doomEvent = null;

                GameController.soundManager.StopEvent(m_lightningSFX, STOP_MODE.IMMEDIATE);
                m_lightningSFX = null;

                GameController.soundManager.StopEvent(m_lightningMarkSFX, STOP_MODE.IMMEDIATE);
                m_lightningMarkSFX = null;


                base.Dispose();
            }
        }
    }
}
