/*
 * Builds every scripted behaviour of the Prometheus boss as LogicSet action sequences, then groups
 * them into LogicBlocks. Each block is passed to the base class's knockdown, cooldown, wander,
 * projectile or melee setter with one number per set. Small shared pieces come first: the
 * teleport, the combo tell and exit, the symbol rise and descent, and the spell wind-up and
 * wind-down. Larger moves splice these in with RunLogicSetAction, so each piece must be assembled
 * before any set that runs it. Every action argument is read when its set is built. The combo,
 * dash, jump, explode, tele-slash, symbol and spell sequences end with a CallCooldownAction.
 */
using System;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    public partial class Boss_Prometheus : Occlusion_EnemyObj, IGoldDropEnemyObj, IDodgableObj
    {
        /// <summary>
        /// Action constructors receive their arguments when this method runs. So stored defences,
        /// stored animation speed, delays and m_attackLoops are fixed at the values they hold here,
        /// and later changes to those fields do not reach the built sets. For example, if
        /// m_storedStunDef is 20 during this call and becomes 50 afterwards, every restore step
        /// below still writes 20.
        /// </summary>
        protected override void InitializeLogic()
        {
            // Base setup runs first, before any set below is built. Several fields this method
            // reads but never assigns, such as m_enterAttackRange, m_getUpLogic and m_idleLogic,
            // are therefore read only after it.
            base.InitializeLogic();

            // The occlusion list reference is cleared straight after base setup, so whatever the
            // base assigned to it does not stay on this boss.
            m_occlusionObjList = null;

            // Single-step set that wraps SummonMinions. The ground tap further down calls
            // SummonMinions directly instead of running this set.
            m_summonEnemiesLS = new LogicSet(GetType().ToString() + ":m_summonEnemiesLS");
            LogicSet.Begin(m_summonEnemiesLS);
            LogicSet.Add(new RunFunctionAction(this, "SummonMinions"));
            LogicSet.End();

            // Shared teleport used by the simple, tele-slash, get-up, wounded and symbol-casting
            // sequences. The boss shrinks into a teleporter, becomes untargetable, non-colliding
            // and invisible, is teleported, waits, then reappears facing its target and grows
            // back. With tell delay 0.3, invisible duration 0.5 and exit delay 0.4, the delays
            // alone add up to 0.3 + 0.3 + 0.5 + 0.3 + 0.4 = 1.8 seconds.
            m_genericTeleportLogic = new LogicSet(GetType().ToString() + ":m_genericTeleportLogic");
            LogicSet.Begin(m_genericTeleportLogic);
            // Flip stays locked through the shrink and hide, so the boss keeps its facing while it
            // fades out. The only unlock comes at the re-facing step after it reappears.
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new RunFunctionAction(this, "CreateTeleporter"));
            LogicSet.Add(new DelayAction(m_teleportPrometheusTellDelay));
            LogicSet.Add(new RunFunctionAction(this, "ShrinkPrometheus"));
            // Status effects are stored and removed before the boss disappears, and
            // RestoreAllStatusEffects puts them back near the end. Keep the two calls paired;
            // otherwise the effects stay stripped after the teleport.
            LogicSet.Add(new RunFunctionAction(this, "StoreAndRemoveAllStatusEffects"));
            // Targeting, both collision flags and the arrow indicator are switched off together
            // here. They are switched back on only after the boss has grown again, so it cannot be
            // hit or tracked while hidden or moving.
            LogicSet.Add(new ChangePropertyAction(this, "isTargetable", false));
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", false));
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", false));
            LogicSet.Add(new ChangePropertyAction(this, "displayArrowIndicator", false));
            LogicSet.Add(new DelayAction(m_teleportPrometheusTellDelay));
            LogicSet.Add(new ChangePropertyAction(this, "Visible", false));
            // The entry teleporter is destroyed once the boss is invisible, and Teleport runs
            // while it is still invisible. A second teleporter is created after the invisible wait
            // and destroyed after the exit delay.
            LogicSet.Add(new RunFunctionAction(this, "DestroyTeleporter"));
            LogicSet.Add(new RunFunctionAction(this, "Teleport"));
            // The net sync step sits between Teleport and consumeTeleportInfo, so the teleport
            // info is consumed only after that step in the sequence. The jump attack uses the same
            // call, sync, consume pattern for its leaps.
            LogicSet.Add(new NetSyncAction());
            LogicSet.Add(new RunFunctionAction(this, "consumeTeleportInfo"));
            LogicSet.Add(new DelayAction(m_teleporterInvisibleDuration));
            LogicSet.Add(new RunFunctionAction(this, "CreateTeleporter"));
            // ApplyWeakness is called on every arrival with the tele-slash weakness duration. This
            // includes the wounded and symbol-casting uses of this set, not only the tele-slash.
            LogicSet.Add(new RunFunctionAction(this, "ApplyWeakness", m_teleSlashWeaknessDuration));
            LogicSet.Add(new DelayAction(m_teleportPrometheusTellDelay));
            LogicSet.Add(new ChangePropertyAction(this, "Visible", true));
            // Unlocking, facing the current target and relocking, in that order, turns the boss
            // exactly once, as it becomes visible. That facing is then frozen for the grow and the
            // exit delay.
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            // GrowPrometheus reverses ShrinkPrometheus. The exit delay after it gives the growth
            // time to play before the boss becomes hittable again.
            LogicSet.Add(new RunFunctionAction(this, "GrowPrometheus"));
            LogicSet.Add(new DelayAction(m_teleportPrometheusExitDelay));
            LogicSet.Add(new RunFunctionAction(this, "DestroyTeleporter"));
            LogicSet.Add(new RunFunctionAction(this, "RestoreAllStatusEffects"));
            // Restoration comes after the grow and the exit delay, so targeting and collision
            // return only once the boss has fully reappeared.
            LogicSet.Add(new ChangePropertyAction(this, "displayArrowIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "isTargetable", true));
            LogicSet.Add(new ChangePropertyAction(this, "ellipseCollidable", true));
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", true));
            LogicSet.Add(new ChangePropertyAction(this, "displayArrowIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.End();

            // Float-then-teleport with its own cooldown. It turns collision off itself, which the
            // shared teleport switches back on at its end. During the float it sets knockdown and
            // stun defence to 100, turns applyWeakness on and stops movement.
            m_simpleTeleportLogic = new LogicSet(GetType().ToString() + ":m_simpleTeleportLogic");
            LogicSet.Begin(m_simpleTeleportLogic);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", false));
            LogicSet.Add(new ChangePropertyAction(this, "applyWeakness", true));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_float", this)); // - SFX REFERENCE -
            LogicSet.Add(new PlayAnimationAction(this, "FloatingStart", "FloatingEnd", true));
            LogicSet.Add(new DelayAction(m_teleportTellDelay));
            LogicSet.Add(new RunLogicSetAction(m_genericTeleportLogic));
            // The cooldown is added as the last action, so it starts only after the whole float
            // and teleport have played out.
            LogicSet.Add(new AddLSCooldownAction(this, m_simpleTeleportCD, m_simpleTeleportLogic));
            // Tag is a direct assignment, not an action. It takes effect as soon as this line runs
            // during construction, and its position between Begin and End does not change when it
            // applies.
            m_simpleTeleportLogic.Tag = "Tag_CD_simpleTP_UNBREAKABLE";
            LogicSet.End();

            // Ground tap that follows a wounded teleport. The boss becomes invincible, waits
            // through the tell, sends out a wide shockwave mid-animation, summons minions, stays
            // down for two delays, then stands and restores its stored defences.
            m_tapGroundLogic = new LogicSet(GetType().ToString() + ":m_tapGroundLogic");
            LogicSet.Begin(m_tapGroundLogic);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "wounded", true));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // The invincibility length is m_woundedInvulnDuration plus m_tapGroundSummonExitDelay,
            // summed at build time. For example, 2 and 1.5 give 3.5 seconds, and changing the
            // summon exit delay also lengthens the invincibility.
            LogicSet.Add(new RunFunctionAction(this, "ApplyStatusEffect", this, StatusEffect.Invincible, m_woundedInvulnDuration + m_tapGroundSummonExitDelay, true));
            LogicSet.Add(new DelayAction(m_tapGroundTellDelay));
            LogicSet.Add(new RunFunctionAction(this, "ChangeBGColourDelay", 0.25f, Microsoft.Xna.Framework.Color.Purple));
            // The tap animation is split two frames before TapGroundEnd so the shockwave fires on
            // that frame. The next PlayAnimationAction then plays the last two frames.
            // GetFrameFromLabel is called while building, so the frame numbers come from the
            // animation as loaded at this point.
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("TapGroundStart"), GetFrameFromLabel("TapGroundEnd") - 2));
            // The tap shockwave is 3.25 times the size used at each jump-attack landing. With a
            // jump shockwave size of 200, this gives 650.
            LogicSet.Add(new RunFunctionAction(this, "CreateShockwave", m_jumpAttackShockwaveSize * 3.25f, true));
            LogicSet.Add(new PlayAnimationAction(this, GetFrameFromLabel("TapGroundEnd") - 2, GetFrameFromLabel("TapGroundEnd")));
            // Minions are summoned after the whole tap animation. The two delays that follow run
            // back to back, so the boss stays down for m_tapGroundSummonExitDelay plus
            // m_tapGroundExitDelay before it stands up.
            LogicSet.Add(new RunFunctionAction(this, "SummonMinions"));
            LogicSet.Add(new DelayAction(m_tapGroundSummonExitDelay));
            LogicSet.Add(new DelayAction(m_tapGroundExitDelay));
            LogicSet.Add(new PlayAnimationAction(this, "StandUpStart", "StandUpEnd"));
            // Defences are restored only after the stand-up animation, so the values of 100 set
            // above hold for the whole time the boss is down. The restored values are the ones
            // m_storedStunDef and m_storedKnockdownDef held when this method ran.
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDef));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDef));
            LogicSet.Add(new ChangePropertyAction(this, "wounded", false));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.End();

            // Wounded switch sequence: the boss kneels at a slowed animation speed, waits,
            // teleports away, waits again and performs the ground tap. It is the only set placed
            // in m_switchLogicLB below.
            m_woundedLogic = new LogicSet(GetType().ToString() + ":m_woundedLogic");
            LogicSet.Begin(m_woundedLogic);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "wounded", true));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / 13f));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_injured", this)); // - SFX REFERENCE -
            LogicSet.Add(new PlayAnimationAction(this, "KneelStart", "KneelEnd"));
            LogicSet.Add(new DelayAction(m_woundedTellDelay));
            // The teleport comes before the ground tap, so the kneel plays at the old position and
            // the tap at the new one.
            LogicSet.Add(new RunLogicSetAction(m_genericTeleportLogic));
            LogicSet.Add(new DelayAction(m_woundedExitDelay));
            // The ground tap runs as a nested set after m_woundedExitDelay, so its invincibility
            // starts only after the boss has already arrived.
            LogicSet.Add(new RunLogicSetAction(m_tapGroundLogic));
            // This set only calls the cooldown step. It adds no cooldown of its own, unlike the
            // explode, jump and casting sets.
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Self-centred explosion: the boss winds up in place with defence 100, calls Explode,
            // and holds the attack loop for m_explodeDuration. It then restores defences and
            // animation speed, goes idle and waits m_explodeExitDelay before starting its own
            // cooldown.
            m_explodeLogic = new LogicSet(GetType().ToString() + ":m_explodeLogic");
            LogicSet.Begin(m_explodeLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_explosion_prep", this)); // - SFX REFERENCE -
            LogicSet.Add(new PlayAnimationAction(this, "ExplodeTellStart", "ExplodeTellEnd"));
            // This looping tell plays until m_explodeStartDelay has passed, which sets how long
            // the wind-up lasts before the attack intro.
            LogicSet.Add(new PlayAnimationAction(this, "ExplodeTellLoopStart", "ExplodeTellLoopEnd", true));
            LogicSet.Add(new DelayAction(m_explodeStartDelay));
            LogicSet.Add(new PlayAnimationAction(this, "ExplodeAttackIntroStart", "ExplodeAttackIntroEnd"));
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_effort", false));
            // Explode is the one step here added with SequenceType.Parallel. The attack loop after
            // it is timed by m_explodeDuration rather than by Explode itself.
            LogicSet.Add(new RunFunctionAction(this, "Explode"), SequenceType.Parallel);
            LogicSet.Add(new PlayAnimationAction(this, "ExplodeAttackLoopStart", "ExplodeAttackLoopEnd", true));
            LogicSet.Add(new DelayAction(m_explodeDuration));
            // Defences return before the exit animation. The boss can therefore be staggered again
            // during the exit and stand animations, unlike the dash, which restores only after its
            // exit.
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDef));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDef));
            LogicSet.Add(new PlayAnimationAction(this, "ExplodeExitStart", "ExplodeExitEnd"));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new DelayAction(m_explodeExitDelay));
            LogicSet.Add(new AddLSCooldownAction(this, m_explodeCD, m_explodeLogic));
            m_explodeLogic.Tag = "Tag_CD_explodeCD_UNBREAKABLE";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Shield summon, placed only in m_cooldownLB. It waits, calls ApplyShield with
            // shieldType and m_summonShieldHP, waits the same delay again, then starts its own
            // cooldown. It changes no state, speed or defence.
            m_summonShieldLogic = new LogicSet(GetType().ToString() + ":m_summonShieldLogic");
            LogicSet.Begin(m_summonShieldLogic);
            LogicSet.Add(new DelayAction(m_summonShieldDelay));
            LogicSet.Add(new RunFunctionAction(this, "ApplyShield", shieldType, m_summonShieldHP, true));
            LogicSet.Add(new DelayAction(m_summonShieldDelay));
            LogicSet.Add(new AddLSCooldownAction(this, m_summonShieldCD, m_summonShieldLogic));
            m_summonShieldLogic.Tag = "Tag_CD_SummonShield_UNBREAKABLE";
            LogicSet.End();

            // First swing of the melee combo. It sets forceKnockdown, turns to the target once,
            // and locks flip while lunging by m_comboAttackPushAmount and swinging. It then
            // unlocks and pauses for m_comboAttackNextAttackDelay before the next swing.
            m_attack1 = new LogicSet(GetType().ToString() + ":m_attack1");
            LogicSet.Begin(m_attack1);
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
            // Animation speed is the reciprocal of m_comboAttackAnimSpeed, so a field value of 20
            // gives 0.05, and the field must not be zero. m_attack2 uses the same field; m_attack3
            // uses m_comboAttackFinalAnimSpeed.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / m_comboAttackAnimSpeed));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new RunFunctionAction(this, "PushTowardsTarget", m_comboAttackPushAmount));
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_effort", false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_attack1_swing", this)); // - SFX REFERENCE -
            // This plays from Attack1ActionStart only up to Attack1ExitStart, so the exit part of
            // that animation is skipped. The combo moves on to the next swing after the delay
            // below.
            LogicSet.Add(new PlayAnimationAction(this, "Attack1ActionStart", "Attack1ExitStart"));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new DelayAction(m_comboAttackNextAttackDelay));
            LogicSet.End();

            // The second swing differs from the first only in its sound and the Attack2Loop
            // animation range. Keep its push and delay in step with m_attack1, since the two
            // always alternate in a combo.
            m_attack2 = new LogicSet(GetType().ToString() + ":m_attack2");
            LogicSet.Begin(m_attack2);
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / m_comboAttackAnimSpeed));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new RunFunctionAction(this, "PushTowardsTarget", m_comboAttackPushAmount));
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_effort", false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_attack2_swing", this)); // - SFX REFERENCE -
            LogicSet.Add(new PlayAnimationAction(this, "Attack2LoopStart", "Attack2LoopEnd"));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new DelayAction(m_comboAttackNextAttackDelay));
            LogicSet.End();

            // Finishing swing of each combo, with its own animation speed, push distance and
            // closing delay, m_comboAttackFinalDelay, before the shared exit.
            m_attack3 = new LogicSet(GetType().ToString() + ":m_attack3");
            LogicSet.Begin(m_attack3);
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / m_comboAttackFinalAnimSpeed));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new RunFunctionAction(this, "PushTowardsTarget", m_comboAttackFinalPushAmount));
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_effort", false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_attack3_swing", this)); // - SFX REFERENCE -
            LogicSet.Add(new PlayAnimationAction(this, "Attack3Start", "Attack3End"));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new DelayAction(m_comboAttackFinalDelay));
            LogicSet.End();

            // Opening of every combo: run m_enterAttackRange, face the target, switch to
            // attacking, stop and slow the animation to the tell speed. The wind-up plays with a
            // pulsing indicator, holds for m_comboAttackStartDelay, then the boss flashes red.
            m_attackTell = new LogicSet(GetType().ToString() + ":m_attackTell");
            LogicSet.Begin(m_attackTell);
            // m_enterAttackRange is not assembled in this method, so the reference passed here is
            // whatever that field holds when this line runs.
            LogicSet.Add(new RunLogicSetAction(m_enterAttackRange));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / m_comboAttackTellAnimSpeed));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_attack1_prep", this)); // - SFX REFERENCE -
            LogicSet.Add(new PlayAnimationAction(this, "Attack1TellStart", "Attack1TellEnd"));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new DelayAction(m_comboAttackStartDelay));
            LogicSet.Add(new ChangeColourAction(this, Microsoft.Xna.Framework.Color.Red, 0.1f, -1f));
            LogicSet.End();

            // Shared closing of every combo. It turns off the pulse indicator the tell turned on,
            // restores animation speed to the build-time m_storedAnimSpeed, goes idle, unlocks
            // flip and loops the stand animation.
            m_attackExit = new LogicSet(GetType().ToString() + ":m_attackExit");
            LogicSet.Begin(m_attackExit);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true));
            LogicSet.End();

            // Combo 1 plays the tell, then m_attackLoops[0] pairs of the first and second swings,
            // then the finisher and exit. With m_attackLoops[0] equal to 2, the order is tell,
            // swing 1, swing 2, swing 1, swing 2, finisher, exit. With 0, it is tell, finisher,
            // exit.
            m_comboAttack1Logic = new LogicSet(GetType().ToString() + ":m_comboAttack1Logic");
            LogicSet.Begin(m_comboAttack1Logic);
            LogicSet.Add(new RunLogicSetAction(m_attackTell));
            // The loop runs while building, so the pair count is baked in as repeated actions, and
            // later changes to m_attackLoops do not alter an existing combo. The three combos read
            // indexes 0, 1 and 2, so the array needs at least three entries.
            for (int i = 0; i < m_attackLoops[0]; i++)
            {
                LogicSet.Add(new RunLogicSetAction(m_attack1));
                LogicSet.Add(new RunLogicSetAction(m_attack2));
            }
            LogicSet.Add(new RunLogicSetAction(m_attack3));
            LogicSet.Add(new RunLogicSetAction(m_attackExit));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Combo 2 has the same shape as combo 1; it only reads its pair count from
            // m_attackLoops[1].
            m_comboAttack2Logic = new LogicSet(GetType().ToString() + ":m_comboAttack2Logic");
            LogicSet.Begin(m_comboAttack2Logic);
            LogicSet.Add(new RunLogicSetAction(m_attackTell));
            for (int i = 0; i < m_attackLoops[1]; i++)
            {
                LogicSet.Add(new RunLogicSetAction(m_attack1));
                LogicSet.Add(new RunLogicSetAction(m_attack2));
            }
            LogicSet.Add(new RunLogicSetAction(m_attack3));
            LogicSet.Add(new RunLogicSetAction(m_attackExit));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Combo 3 reads its pair count from m_attackLoops[2]; otherwise it matches the other
            // two combos.
            m_comboAttack3Logic = new LogicSet(GetType().ToString() + ":m_comboAttack3Logic");
            LogicSet.Begin(m_comboAttack3Logic);
            LogicSet.Add(new RunLogicSetAction(m_attackTell));
            for (int i = 0; i < m_attackLoops[2]; i++)
            {
                LogicSet.Add(new RunLogicSetAction(m_attack1));
                LogicSet.Add(new RunLogicSetAction(m_attack2));
            }
            LogicSet.Add(new RunLogicSetAction(m_attack3));
            LogicSet.Add(new RunLogicSetAction(m_attackExit));
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Dash core shared by the standing dash and the get-up slash. It sets the dash
            // defences and spins forward at m_dashAttackSpeed for long enough to cover
            // m_dashAttackDistance. It then stops, plays the exit, restores stored defences, waits
            // and goes idle.
            m_genericDashAttackLogic = new LogicSet(GetType().ToString() + ":m_genericDashAttackLogic");
            LogicSet.Begin(m_genericDashAttackLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "forceKnockdown", true));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_dashStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_dashKnockdownDefense));
            LogicSet.Add(new PlayAnimationAction(this, "DashAttackLoopStart", "DashAttackLoopEnd", true));
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_effort", false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_spin_attack", this)); // - SFX REFERENCE -
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", m_dashAttackSpeed));
            // Dash time is distance divided by speed, so a distance of 600 at speed 1200 stops the
            // boss after 0.5 seconds. m_dashAttackSpeed must not be zero.
            LogicSet.Add(new DelayAction(m_dashAttackDistance / m_dashAttackSpeed));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", m_storedAnimSpeed));
            LogicSet.Add(new PlayAnimationAction(this, "DashExitStart", "DashExitEnd"));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true));
            // Stored defences come back only after the exit and stand animations have started, so
            // the dash defence values hold through the dash and its recovery.
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDef));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDef));
            LogicSet.Add(new DelayAction(m_dashAttackExitDelay));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));

            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Dash with a tell: pulse the indicator, raise the dash defences and wait. The boss
            // then winds up at the dash animation speed with a looping tell, locks flip, faces the
            // target, flashes red, plays the intro and hands off to the dash core.
            m_dashAttackLogic = new LogicSet(GetType().ToString() + ":m_dashAttackLogic");
            LogicSet.Begin(m_dashAttackLogic);
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_dashStunDefense));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_dashKnockdownDefense));
            LogicSet.Add(new DelayAction(m_dashAttackStartDelay));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // Animation speed is the reciprocal of m_dashAttackAnimationSpeed. The dash core sets
            // it back to the build-time m_storedAnimSpeed when the dash ends.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / m_dashAttackAnimationSpeed));
            LogicSet.Add(new PlayAnimationAction(this, "DashTellStart", "DashTellEnd"));
            LogicSet.Add(new PlayAnimationAction(this, "DashTellLoopStart", "DashTellLoopEnd", true, false, true));
            LogicSet.Add(new DelayAction(m_dashAttackTellDelay));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            LogicSet.Add(new ChangeColourAction(this, Microsoft.Xna.Framework.Color.Red, 0.1f, -1f));
            LogicSet.Add(new PlayAnimationAction(this, "DashAttackIntroStart", "DashAttackIntroEnd"));
            
            // The dash core sets state, defences and its own cooldown call itself. The idle state
            // and cooldown call after it here run only once it returns.
            LogicSet.Add(new RunLogicSetAction(m_genericDashAttackLogic));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));

            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Teleport-then-dash: float with defence 100 and collision off, then run the shared
            // teleport. After arriving, the boss faces the target, waits m_teleSlashTellDelay and
            // runs the full dash, tell included.
            m_teleSlashLogic = new LogicSet(GetType().ToString() + ":m_teleSlashLogic");
            LogicSet.Begin(m_teleSlashLogic);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", false));
            // applyWeakness is turned on here and off again after the dash returns, so it brackets
            // the teleport and the whole dash.
            LogicSet.Add(new ChangePropertyAction(this, "applyWeakness", true));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_float", this)); // - SFX REFERENCE -
            LogicSet.Add(new PlayAnimationAction(this, "FloatingStart", "FloatingEnd", true));
            LogicSet.Add(new DelayAction(m_teleportTellDelay));
            LogicSet.Add(new RunLogicSetAction(m_genericTeleportLogic));

            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            LogicSet.Add(new DelayAction(m_teleSlashTellDelay));
            // The complete m_dashAttackLogic is nested here, so its pulse, tell delays and its own
            // cooldown call all play inside the tele-slash.
            LogicSet.Add(new RunLogicSetAction(m_dashAttackLogic));
            
            LogicSet.Add(new ChangePropertyAction(this, "applyWeakness", false));
            // These restores repeat the ones the dash core already made and write the same
            // build-time values.
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDef));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDef));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            
            // The cooldown goes on this set only after the teleport and the dash have both
            // finished.
            LogicSet.Add(new AddLSCooldownAction(this, m_teleSlashCD, m_teleSlashLogic));
            m_teleSlashLogic.Tag = "Tag_CD_teleSlashCD_UNBREAKABLE";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Knockdown response: lie in the knockdown pose and teleport away. The boss then goes
            // straight into the dash core, without the dash tell, stands and starts a cooldown.
            m_getUpTeleSlashLogic = new LogicSet("GET_UP_SLASH");
            LogicSet.Begin(m_getUpTeleSlashLogic);
            // State stays KnockedDown through the pose and the teleport, and switches to Attacking
            // only once the boss has arrived and turned to its target.
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.KnockedDown));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new PlayAnimationAction(this, "KODownStart", "KODownEnd", true));
            LogicSet.Add(new DelayAction(m_teleportTellDelay));
            LogicSet.Add(new RunLogicSetAction(m_genericTeleportLogic));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            LogicSet.Add(new RunLogicSetAction(m_genericDashAttackLogic));
            LogicSet.Add(new DelayAction(0.15f)); // Add something to make it differ from the jumping while standing version
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            // This set goes on cooldown with m_teleSlashCD, the same duration as the standing
            // tele-slash, but under its own tag.
            LogicSet.Add(new AddLSCooldownAction(this, m_teleSlashCD, m_getUpTeleSlashLogic));
            m_getUpTeleSlashLogic.Tag = "Tag_CD_getUpTeleSlashCD_UNBREAKABLE";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Three-leap jump attack: one wind-up with a pulsing indicator, then three leaps. Each
            // leap lands with a shockwave and picks a new random player target for the next one.
            // An exit pause, a stand and an idle delay follow before the jump cooldown.
            m_jumpAttackLogic = new LogicSet(GetType().ToString() + ":m_jumpAttackLogic");
            LogicSet.Begin(m_jumpAttackLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new FaceDirectionAction(this, TargetType.CurrentTarget));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // Animation speed is fixed at 1f / 20f for the wind-up and leaps. This set does not
            // change it back.
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / 20f));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_jump_prep", this)); // - SFX REFERENCE -
            LogicSet.Add(new PlayAnimationAction(this, "LeapLandTellStart", "LeapLandTellEnd"));
            LogicSet.Add(new PlayAnimationAction(this, "LeapLandLoopStart", "LeapLandLoopEnd", true));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new DelayAction(m_jumpAttackTellDelay));
            // The loop is unrolled at build time into three copies of the leap steps, so the
            // literal 3 sets the number of leaps.
            for (int i = 0; i < 3; i++)
            {
                LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_effort", false));
                LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_jump_start", this)); // - SFX REFERENCE -
                LogicSet.Add(new RunFunctionAction(this, "JumpAttack"));
                LogicSet.Add(new NetSyncAction());
                LogicSet.Add(new RunFunctionAction(this, "consumeJumpAttackInfo"));
                LogicSet.Add(new RunFunctionAction(this, "DisplayJumpIndicator"));
                LogicSet.Add(new DelayAction(0.15f));
                // Convert.ToSingle(false) is 0f, so the sequence holds here until inAir reads
                // false. The jump indicator is removed and the shockwave created only after that.
                LogicSet.Add(new PropertyValueReachedAction(this, "inAir", Convert.ToSingle(false)));
                LogicSet.Add(new RunFunctionAction(this, "DestroyJumpIndicator"));
                LogicSet.Add(new RunFunctionAction(this, "CreateShockwave", m_jumpAttackShockwaveSize, true));
                LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
                LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
                LogicSet.Add(new PlayAnimationAction(this, "LeapLandTellStart", "LeapLandTellEnd"));
                LogicSet.Add(new PlayAnimationAction(this, "LeapLandLoopStart", "LeapLandLoopEnd", true));
                // A new random player is chosen after each landing. No FaceDirectionAction runs
                // inside the loop, and flip stays locked until after the exit.
                LogicSet.Add(new SetTargetAction(this, TargetType.RandomPlayerObj));
                LogicSet.Add(new DelayAction(0.175f));
            }
            // After the third landing, the tell animation is played with its start and end labels
            // swapped. The boss then stands, waits m_jumpAttackIdleDelay and only then unlocks
            // flip.
            LogicSet.Add(new DelayAction(m_jumpAttackExitDelay));
            LogicSet.Add(new PlayAnimationAction(this, "LeapLandTellEnd", "LeapLandTellStart"));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));

            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true));
            LogicSet.Add(new DelayAction(m_jumpAttackIdleDelay));

            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new AddLSCooldownAction(this, m_jumpAttackCD, m_jumpAttackLogic));
            m_jumpAttackLogic.Tag = "Tag_CD_jumpAttackCD_UNBREAKABLE";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Shared rise for every symbol cast. It gives invincibility for
            // m_castSymbolInvulnDuration, sets defence to 100 and floating on, and tweens
            // jumpAnchorOffsetY up to m_castSymbolRisingHeight. After the tell delay it pulses,
            // flashes red and loops a shout. It ends while still raised; m_castSymbolExitLogic
            // brings the boss back down.
            m_castSymbolTellLogic = new LogicSet(GetType().ToString() + ":m_castSymbolTellLogic");
            LogicSet.Begin(m_castSymbolTellLogic);
            LogicSet.Add(new RunFunctionAction(this, "ApplyStatusEffect", this, StatusEffect.Invincible, m_castSymbolInvulnDuration, true));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "floating", true));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_float", this)); // - SFX REFERENCE -
            LogicSet.Add(new PlayAnimationAction(this, "FloatingStart", "FloatingEnd", true));
            // The tween moves jumpAnchorOffsetY over m_castSymbolRisingDelay. The exit set tweens
            // the same property back to 0 over 1 second, so the two must stay paired.
            LogicSet.Add(new TweenPropertyAction(this, m_castSymbolRisingDelay, Tweener.Ease.Back.EaseInOut, true, "jumpAnchorOffsetY", m_castSymbolRisingHeight));
            LogicSet.Add(new DelayAction(m_castSymbolTellDelay));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", true));
            LogicSet.Add(new ChangeColourAction(this, Microsoft.Xna.Framework.Color.Red, 0.1f, -1f));
            LogicSet.Add(new DelayAction(0.1f));
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_effort", false));
            LogicSet.Add(new PlayAnimationAction(this, "ShoutStart", "ShoutEnd", true));

            LogicSet.End();

            // Shared descent after a symbol cast: float animation and a tween back to zero offset.
            // It then clears floating and the pulse, stands, restores the build-time stored
            // defences, unlocks flip and goes idle.
            m_castSymbolExitLogic = new LogicSet(GetType().ToString() + ":m_castSymbolExitLogic");
            LogicSet.Begin(m_castSymbolExitLogic);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_float", this)); // - SFX REFERENCE -
            LogicSet.Add(new PlayAnimationAction(this, "FloatingStart", "FloatingEnd", true));
            LogicSet.Add(new TweenPropertyAction(this, 1f, Tweener.Ease.Back.EaseInOut, true, "jumpAnchorOffsetY", 0));
            LogicSet.Add(new ChangePropertyAction(this, "floating", false));
            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDef));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDef));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.End();

            // Fixed-symbol cast: float, teleport, rise, cast SymbolType.CEYO with a second
            // argument of 0, wait until the cast clears, then descend. It shares its tag string
            // with the one-, two- and three-symbol casts, but its own set goes on cooldown for
            // m_castOneSymbolGlobalCD.
            m_castSymbolAnoLogic = new LogicSet(GetType().ToString() + ":m_castSymbolAnoLogic");
            LogicSet.Begin(m_castSymbolAnoLogic);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", false));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_float", this)); // - SFX REFERENCE -
            LogicSet.Add(new PlayAnimationAction(this, "FloatingStart", "FloatingEnd", true));
            // CAST
            LogicSet.Add(new ChangePropertyAction(this, "wounded", true));
            LogicSet.Add(new RunLogicSetAction(m_genericTeleportLogic));
            // The rise runs after the shared teleport, so the boss lifts off at its arrival point.
            LogicSet.Add(new RunLogicSetAction(m_castSymbolTellLogic));
            LogicSet.Add(new RunFunctionAction(this, "CastSymbol", SymbolType.CEYO, 0));
            // Convert.ToSingle(false) gives 0f, so this step waits until castingSymbol is false.
            // The descent and the cooldown both wait on it.
            LogicSet.Add(new PropertyValueReachedAction(this, "castingSymbol", Convert.ToSingle(false)));
            LogicSet.Add(new RunLogicSetAction(m_castSymbolExitLogic));
            LogicSet.Add(new ChangePropertyAction(this, "wounded", false));
            // END
            LogicSet.Add(new AddLSCooldownAction(this, m_castOneSymbolGlobalCD, m_castSymbolAnoLogic));
            m_castSymbolAnoLogic.Tag = "Tag_CD_symbolGlobal_UNBREAKABLE";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // One-symbol cast, following the same float, teleport, rise, cast, wait and descend
            // pattern, with CastOneSymbol doing the cast. Its entry of 30 is the largest number in
            // each of the three range blocks below.
            m_castOneSymbolLogic = new LogicSet(GetType().ToString() + ":m_castOneSymbolLogic");
            LogicSet.Begin(m_castOneSymbolLogic);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            // Collision is switched off here before the teleport, and the shared teleport switches
            // it back on when it finishes.
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", false));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", (byte)100));

            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_float", this)); // - SFX REFERENCE -
            LogicSet.Add(new PlayAnimationAction(this, "FloatingStart", "FloatingEnd", true));
            // CAST
            LogicSet.Add(new ChangePropertyAction(this, "wounded", true));
            LogicSet.Add(new RunLogicSetAction(m_genericTeleportLogic));
            LogicSet.Add(new RunLogicSetAction(m_castSymbolTellLogic));
            LogicSet.Add(new RunFunctionAction(this, "CastOneSymbol"));
            LogicSet.Add(new PropertyValueReachedAction(this, "castingSymbol", Convert.ToSingle(false)));
            LogicSet.Add(new RunLogicSetAction(m_castSymbolExitLogic));
            LogicSet.Add(new ChangePropertyAction(this, "wounded", false));
            // END
            LogicSet.Add(new AddLSCooldownAction(this, m_castOneSymbolGlobalCD, m_castOneSymbolLogic));
            // This is the same tag string as the fixed-symbol, two-symbol and three-symbol casts.
            m_castOneSymbolLogic.Tag = "Tag_CD_symbolGlobal_UNBREAKABLE";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Two-symbol cast: the same pattern as the one-symbol set, except that it calls
            // CastTwoSymbols and uses m_castTwoSymbolGlobalCD.
            m_castTwoSymbolLogic = new LogicSet(GetType().ToString() + ":m_castTwoSymbolLogic");
            LogicSet.Begin(m_castTwoSymbolLogic);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", false));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", (byte)100));

            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_float", this)); // - SFX REFERENCE -
            LogicSet.Add(new PlayAnimationAction(this, "FloatingStart", "FloatingEnd", true));
            // CAST
            LogicSet.Add(new ChangePropertyAction(this, "wounded", true));
            LogicSet.Add(new RunLogicSetAction(m_genericTeleportLogic));
            LogicSet.Add(new RunLogicSetAction(m_castSymbolTellLogic));
            LogicSet.Add(new RunFunctionAction(this, "CastTwoSymbols"));
            LogicSet.Add(new PropertyValueReachedAction(this, "castingSymbol", Convert.ToSingle(false)));
            LogicSet.Add(new RunLogicSetAction(m_castSymbolExitLogic));
            LogicSet.Add(new ChangePropertyAction(this, "wounded", false));
            // END

            LogicSet.Add(new AddLSCooldownAction(this, m_castTwoSymbolGlobalCD, m_castTwoSymbolLogic));
            m_castTwoSymbolLogic.Tag = "Tag_CD_symbolGlobal_UNBREAKABLE";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Three-symbol cast: the same pattern again, calling CastThreeSymbols and using
            // m_castThreeSymbolGlobalCD.
            m_castThreeSymbolLogic = new LogicSet(GetType().ToString() + ":m_castThreeSymbolLogic");
            LogicSet.Begin(m_castThreeSymbolLogic);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", false));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", (byte)100));

            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_float", this)); // - SFX REFERENCE -
            LogicSet.Add(new PlayAnimationAction(this, "FloatingStart", "FloatingEnd", true));
            // CAST
            LogicSet.Add(new ChangePropertyAction(this, "wounded", true));
            LogicSet.Add(new RunLogicSetAction(m_genericTeleportLogic));
            LogicSet.Add(new RunLogicSetAction(m_castSymbolTellLogic));
            LogicSet.Add(new RunFunctionAction(this, "CastThreeSymbols"));
            LogicSet.Add(new PropertyValueReachedAction(this, "castingSymbol", Convert.ToSingle(false)));
            LogicSet.Add(new RunLogicSetAction(m_castSymbolExitLogic));
            LogicSet.Add(new ChangePropertyAction(this, "wounded", false));
            // END
            LogicSet.Add(new AddLSCooldownAction(this, m_castThreeSymbolGlobalCD, m_castThreeSymbolLogic));
            m_castThreeSymbolLogic.Tag = "Tag_CD_symbolGlobal_UNBREAKABLE";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Four-symbol cast. The wounded kneel, teleport and ground tap play first, then the
            // boss floats, rises and casts four symbols. It is the only set in
            // m_castFourSymbolLogicLB and carries its own tag.
            m_castFourSymbolLogic = new LogicSet("");
            LogicSet.Begin(m_castFourSymbolLogic);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "Collidable", false));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            // THIS WHICH MAKES IT DIFFERENT 
            LogicSet.Add(new ChangePropertyAction(this, "wounded", true));
            LogicSet.Add(new ChangePropertyAction(this, "AnimationSpeed", 1f / 13f));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_injured", this)); // - SFX REFERENCE -
            LogicSet.Add(new PlayAnimationAction(this, "KneelStart", "KneelEnd"));
            // TAP GROUND
            LogicSet.Add(new DelayAction(m_woundedTellDelay));
            LogicSet.Add(new RunLogicSetAction(m_genericTeleportLogic));
            LogicSet.Add(new DelayAction(m_woundedExitDelay));
            // The ground tap restores the stored defences when it stands the boss up. The rise
            // that follows sets defence back to 100 for the cast.
            LogicSet.Add(new RunLogicSetAction(m_tapGroundLogic));
            // END
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_float", this)); // - SFX REFERENCE -
            LogicSet.Add(new PlayAnimationAction(this, "FloatingStart", "FloatingEnd", true));
            // SYM CAST
            LogicSet.Add(new RunLogicSetAction(m_castSymbolTellLogic));
            // Unlike the other symbol casts, there is no second teleport before the rise, so the
            // cast happens where the ground tap took place.
            LogicSet.Add(new RunFunctionAction(this, "CastFourSymbols"));
            LogicSet.Add(new PropertyValueReachedAction(this, "castingSymbol", Convert.ToSingle(false)));
            LogicSet.Add(new RunLogicSetAction(m_castSymbolExitLogic));
            LogicSet.Add(new ChangePropertyAction(this, "wounded", false));
            // END
            LogicSet.Add(new AddLSCooldownAction(this, m_castFourSymbolGlobalCD, m_castFourSymbolLogic));
            m_castFourSymbolLogic.Tag = "Tag_CD_superSymbolGlobal_UNBREAKABLE";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Shared spell wind-up: attacking state, locked flip, defence 100, a stop, then the
            // channel tell and a channel loop held for m_castSpellTellDelay. The calling set casts
            // the spell after this returns.
            m_castSpellTellLogic = new LogicSet(GetType().ToString() + ":m_castSpellTellLogic");
            LogicSet.Begin(m_castSpellTellLogic);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", (byte)100));
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_spell_prep", this)); // - SFX REFERENCE -
            LogicSet.Add(new PlayAnimationAction(this, "ChannelTellStart", "ChannelTellEnd"));
            LogicSet.Add(new PlayAnimationAction(this, "ChannelLoopStart", "ChannelLoopEnd", true));
            
            LogicSet.Add(new DelayAction(m_castSpellTellDelay));

            LogicSet.End();

            // Shared spell wind-down: it waits until castingSpell reads false (0f). It then plays
            // the channel exit, clears the pulse, stands, restores the build-time stored defences,
            // unlocks flip and goes idle.
            m_castSpellExitLogic = new LogicSet(GetType().ToString() + ":m_castSpellExitLogic");
            LogicSet.Begin(m_castSpellExitLogic);

            LogicSet.Add(new PropertyValueReachedAction(this, "castingSpell", Convert.ToSingle(false)));

            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_spell_end", this)); // - SFX REFERENCE -
            LogicSet.Add(new PlayAnimationAction(this, "ChannelExitStart", "ChannelExitEnd"));

            LogicSet.Add(new ChangePropertyAction(this, "pulseIndicator", false));
            LogicSet.Add(new PlayAnimationAction(this, "StandStart", "StandEnd", true));
            LogicSet.Add(new ChangePropertyAction(this, "stunDefense", m_storedStunDef));
            LogicSet.Add(new ChangePropertyAction(this, "knockdownDefense", m_storedKnockdownDef));
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false));
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle));
            LogicSet.End();

            // Fireball spread: wind-up, then the channel tell replayed in parallel with a channel
            // loop. The fireball loop sound starts with an argument of 1.6500001f, Spread is cast,
            // and the wind-down runs before the loop sound is stopped.
            m_castSpellSpreadLogic = new LogicSet(GetType().ToString() + ":m_castSpellSpreadLogic");
            LogicSet.Begin(m_castSpellSpreadLogic);
            
            LogicSet.Add(new RunLogicSetAction(m_castSpellTellLogic));
            LogicSet.Add(new PlayAnimationAction(this, "ChannelTellStart", "ChannelTellEnd"), SequenceType.Parallel);
            LogicSet.Add(new PlayAnimationAction(this, "ChannelLoopStart", "ChannelLoopEndORIGINAL", true));

            LogicSet.Add(new RunFunctionAction(this, "PlayFireballLoop", 1.6500001f));
            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_effort", false));
            LogicSet.Add(new RunFunctionAction(this, "CastSpell", SpellType.Spread));
            LogicSet.Add(new RunLogicSetAction(m_castSpellExitLogic));
            // The loop sound is stopped only after the wind-down, which itself waits for
            // castingSpell to clear. The sound therefore runs until the spell has finished, then
            // fades out through FMOD's ALLOWFADEOUT stop mode.
            LogicSet.Add(new RunFunctionAction(this, "StopFireballLoop", FMOD.Studio.STOP_MODE.ALLOWFADEOUT));
            LogicSet.Add(new AddLSCooldownAction(this, m_spellSpreadCD, m_castSpellSpreadLogic));
            m_castSpellSpreadLogic.Tag = "Tag_CD_spellSpreadCD_UNBREAKABLE";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // Wall spell: the same wind-up and wind-down as the spread, with a one-shot cast sound
            // instead of the fireball loop, and its own m_spellWallCD.
            m_castSpellWallLogic = new LogicSet(GetType().ToString() + ":m_castSpellWallLogic");
            LogicSet.Begin(m_castSpellWallLogic);
            LogicSet.Add(new RunLogicSetAction(m_castSpellTellLogic));

            LogicSet.Add(new RunFunctionAction(this, "PlayVocals", "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_effort", false));
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_blocks_cast", this)); // - SFX REFERENCE -
            LogicSet.Add(new RunFunctionAction(this, "CastSpell", SpellType.Wall));
            LogicSet.Add(new RunLogicSetAction(m_castSpellExitLogic));
            LogicSet.Add(new AddLSCooldownAction(this, m_spellWallCD, m_castSpellWallLogic));
            m_castSpellWallLogic.Tag = "Tag_CD_spellWallCD_UNBREAKABLE";
            LogicSet.Add(new CallCooldownAction(this));
            LogicSet.End();

            // This block holds only the wounded sequence and is kept apart from the range blocks
            // below.
            m_switchLogicLB = new LogicBlock(m_rng);
            m_switchLogicLB.AddLogicSet(m_woundedLogic);

            // This block holds only the four-symbol cast, which is not placed in any range block
            // here.
            m_castFourSymbolLogicLB = new LogicBlock(m_rng);
            m_castFourSymbolLogicLB.AddLogicSet(m_castFourSymbolLogic);

            // Knockdown responses: plain get-up, dodging get-up and the teleport slash.
            m_knockdownLB = new LogicBlock(m_rng);
            m_knockdownLB.AddLogicSet(m_getUpLogic);
            m_knockdownLB.AddLogicSet(m_getUpDodgeLogic);
            m_knockdownLB.AddLogicSet(m_getUpTeleSlashLogic);
            // The numbers line up with the three sets in add order: 10 for get-up, 90 for get-up
            // dodge and 0 for the tele-slash, totalling 100.
            SetKnockdownResponseLB(m_knockdownLB, 10, 90, 0);

            // Cooldown responses: the four movement sets plus the shield summon.
            m_cooldownLB = new LogicBlock(m_rng);
            m_cooldownLB.AddLogicSet(m_idleLogic);
            m_cooldownLB.AddLogicSet(m_walkToMeleeLogic);
            m_cooldownLB.AddLogicSet(m_walkToProjectileLogic);
            m_cooldownLB.AddLogicSet(m_dodgeLogic);
            m_cooldownLB.AddLogicSet(m_summonShieldLogic);
            
            // In add order: 0 idle, 25 walk to melee, 25 walk to projectile, 10 dodge and 40
            // shield summon, totalling 100.
            SetCooldownResponseLB(m_cooldownLB, 0, 25, 25, 10, 40);

            // Wander block: four movement sets followed by twelve attacks, sixteen sets in all,
            // matching the sixteen numbers passed to SetWanderRangeLogic. In all three range
            // blocks, the order of the AddLogicSet calls must match the order of those numbers.
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic);
            m_wanderLB.AddLogicSet(m_walkToMeleeLogic);
            m_wanderLB.AddLogicSet(m_walkToProjectileLogic);
            m_wanderLB.AddLogicSet(m_dodgeLogic);

            m_wanderLB.AddLogicSet(m_comboAttack1Logic);
            m_wanderLB.AddLogicSet(m_comboAttack2Logic);
            m_wanderLB.AddLogicSet(m_comboAttack3Logic);
            m_wanderLB.AddLogicSet(m_dashAttackLogic);
            m_wanderLB.AddLogicSet(m_teleSlashLogic);
            m_wanderLB.AddLogicSet(m_jumpAttackLogic);
            m_wanderLB.AddLogicSet(m_explodeLogic);
            m_wanderLB.AddLogicSet(m_castSpellSpreadLogic);
            m_wanderLB.AddLogicSet(m_castSpellWallLogic);
            m_wanderLB.AddLogicSet(m_castOneSymbolLogic);
            m_wanderLB.AddLogicSet(m_castTwoSymbolLogic);
            m_wanderLB.AddLogicSet(m_castThreeSymbolLogic);

            // In add order: 5 walk to melee, 10 walk to projectile, 10 dodge, 9 tele-slash, 16
            // jump, 10 spread, 10 wall and 30 one-symbol. The rest are 0, and the list totals 100.
            SetWanderRangeLogic(m_wanderLB, 0, 5, 10, 10, 0, 0, 0, 0, 9, 16, 0, 10, 10, 30, 0, 0);

            // Projectile-range block: the same sixteen sets in the same order as the wander block.
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic);
            m_projectileLB.AddLogicSet(m_walkToMeleeLogic);
            m_projectileLB.AddLogicSet(m_walkToProjectileLogic);
            m_projectileLB.AddLogicSet(m_dodgeLogic);

            m_projectileLB.AddLogicSet(m_comboAttack1Logic);
            m_projectileLB.AddLogicSet(m_comboAttack2Logic);
            m_projectileLB.AddLogicSet(m_comboAttack3Logic);
            m_projectileLB.AddLogicSet(m_dashAttackLogic);
            m_projectileLB.AddLogicSet(m_teleSlashLogic);
            m_projectileLB.AddLogicSet(m_jumpAttackLogic);
            m_projectileLB.AddLogicSet(m_explodeLogic);
            m_projectileLB.AddLogicSet(m_castSpellSpreadLogic);
            m_projectileLB.AddLogicSet(m_castSpellWallLogic);
            m_projectileLB.AddLogicSet(m_castOneSymbolLogic);
            m_projectileLB.AddLogicSet(m_castTwoSymbolLogic);
            m_projectileLB.AddLogicSet(m_castThreeSymbolLogic);

            // In add order: 5 walk to melee, 10 walk to projectile, 10 combo 2, 5 dash, 4
            // tele-slash, 11 jump, 5 explode, 10 spread, 10 wall and 30 one-symbol. The rest are
            // 0, and the list totals 100.
            SetProjectileRangeLogic(m_projectileLB, 0, 5, 10, 0, 0, 10, 0, 5, 4, 11, 5, 10, 10, 30, 0, 0);

            // Melee-range block: the same sixteen sets in the same order again.
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic);
            m_meleeLB.AddLogicSet(m_walkToMeleeLogic);
            m_meleeLB.AddLogicSet(m_walkToProjectileLogic);
            m_meleeLB.AddLogicSet(m_dodgeLogic);

            m_meleeLB.AddLogicSet(m_comboAttack1Logic);
            m_meleeLB.AddLogicSet(m_comboAttack2Logic);
            m_meleeLB.AddLogicSet(m_comboAttack3Logic);
            m_meleeLB.AddLogicSet(m_dashAttackLogic);
            m_meleeLB.AddLogicSet(m_teleSlashLogic);
            m_meleeLB.AddLogicSet(m_jumpAttackLogic);
            m_meleeLB.AddLogicSet(m_explodeLogic);
            m_meleeLB.AddLogicSet(m_castSpellSpreadLogic);
            m_meleeLB.AddLogicSet(m_castSpellWallLogic);
            m_meleeLB.AddLogicSet(m_castOneSymbolLogic);
            m_meleeLB.AddLogicSet(m_castTwoSymbolLogic);
            m_meleeLB.AddLogicSet(m_castThreeSymbolLogic);

            // In add order: 5 walk to projectile, 5 dodge, 15 combo 2, 4 dash, 3 tele-slash, 8
            // jump, 10 explode, 10 spread, 10 wall and 30 one-symbol. The rest are 0, and the list
            // totals 100.
            SetMeleeRangeLogic(m_meleeLB, 0, 0, 5, 5, 0, 15, 0, 4, 3, 8, 10, 10, 10, 30, 0, 0);

            // The death animation logic is set up last, after every set and block above has been
            // built.
            InitializeDeathAnimationLogic();
        }
    }
}
