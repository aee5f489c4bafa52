/*
 * Defines a boss artillerist that adds two all-player artillery barrages and a minion summon to
 * the basic artillerist. LoadContent loads the summon list's sprite sheets and registers the list
 * with the enemy manager, keeping the index that SummonMinions later passes back. InitializeLogic
 * builds the barrage and summon logic sets and weights them into the situational logic blocks. In
 * each barrage, SpawnArtilleryReticleAll first records every living player's position and layer
 * into two four-slot lists and shows a marker. FireArtilleryProjectileAll then aims at those
 * stored targets, so shells land where players stood when they were marked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Microsoft.Xna.Framework;
using JalmeVik;
using Brawler2D;

namespace Brawler2D
{
    public class Enemy_Artillerist_Miniboss : Enemy_Artillerist_Basic, IGoldDropEnemyObj
    {
        /// <summary>
        /// Passed to SpawnRPEnemies as the level difference for summoned enemies.
        /// </summary>
        protected const int m_summonedEnemyLevelDifference = 9;

        /// <summary>
        /// Passed together as the minimum and maximum of the spawn distance range for summons.
        /// </summary>
        private const float MIN_SUMMON_DISTANCE = 25;
        private const float MAX_SUMMON_DISTANCE = 50;

        protected LogicSet m_summonSupport;
        protected float m_summonTellDelay;
        protected float m_summonExitDelay;
        protected float m_summonAnimationSpeed = 1.0f / 16.0f;
        protected float m_summonMoveCD = 12.5f;

        /// <summary>
        /// This is the amount the summon logic set passes to SummonMinions. That method's parameter
        /// has the same name and hides this field inside it.
        /// </summary>
        private float SQUAD_SUMMONAMT = 1f;
        /// <summary>
        /// Copied into maxRPEnemySummonValue in InitializeData.
        /// </summary>
        private float m_maxEnemySummonValue = 4;

        /// <summary>
        /// Holds the index returned by GenerateRPEnemies in LoadContent, so LoadContent must run
        /// before SummonMinions.
        /// </summary>
        private int m_summonListIndex;
        private List<EnemyType> SUMMON_LIST = new List<EnemyType>{ EnemyType.Enemy_TimeBomb_Advanced };

        private LogicSet m_artilleryStrikeLargeAll;
        private LogicSet m_artilleryLineStrikeAll;
        /// <summary>
        /// Sets the X and Y spacing of the large barrage's strikes around each target. For example,
        /// the X volley lands at offsets -200, 0 and 200.
        /// </summary>
        private Vector2 m_artilleryStrikeAllSpaceWidth = new Vector2(100, 35);
        private float m_artilleryStrikeLargeAllWidth = 500;
        private float m_artilleryStrikeAllDelay = 0.05f;

        /// <summary>
        /// Sets the reticle width for each strike of the line barrage; the large barrage instead
        /// uses one 500-wide reticle.
        /// </summary>
        private float m_artilleryStrikeSmallWidth = 120;
        private Vector2 m_artilleryStrikeMegaLineSpaceWidth = new Vector2(115, 50);
        private float m_artilleryStrikeMegaLineDelay = 0.05f;

        /// <summary>
        /// Holds one target slot per player index. SpawnArtilleryReticleAll writes these slots and
        /// FireArtilleryProjectileAll reads them. The constructor sizes both lists to four, so
        /// player indices must stay below four.
        /// </summary>
        private List<Vector2> m_targetPosList;
        private List<float> m_targetLayerList;

        /// <summary>
        /// These properties expose the gold drop values for IGoldDropEnemyObj. The health values
        /// default to the shared boss table.
        /// </summary>
        public float[] goldDropHealthValues { get { return m_goldDropHealthValues; } set { m_goldDropHealthValues = value; } }
        public float goldDropSummonValue { get { return m_goldDropSummonValue; } set { m_goldDropSummonValue = value; } }
        private float[] m_goldDropHealthValues = EnemyEV.BOSS_GOLDDROP_HEALTH_VALUES;
        private float m_goldDropSummonValue = 10;

        public Enemy_Artillerist_Miniboss(GameController game)
            : base(game)
        {
            this.Name = "Artillerist_Miniboss";
            m_objType = (int)EnemyType.Enemy_Artillerist_Miniboss;

            m_chatterStartDelay = 0.25f;
            m_chatterEndDelay = 0.5f;

            isBoss = true;

            m_targetLayerList = new List<float>();
            m_targetPosList = new List<Vector2>();
            // Pre-fills four slots so the reticle code can assign by index without adding.
            for (int i = 0; i < 4; i++)
            {
                m_targetLayerList.Add(0);
                m_targetPosList.Add(Vector2.Zero);
            }

            this.ChangeSprite("Enemy_Artillerist_Miniboss");
        }

        public override IEnumerable<object> LoadContent()
        {
            // The method yields once for each step of the manager's sprite loading, then once for
            // each step of base.LoadContent, so the caller drives loading in increments.
            foreach (Object o in Game.EnemyManager.LoadEnemiesSpriteSheetsIfNeeded(SUMMON_LIST))
                yield return null;

            // The summon list's sprite sheets are loaded before the list is registered, and the 5
            // is passed straight through to the manager.
            m_summonListIndex = Game.EnemyManager.GenerateRPEnemies(SUMMON_LIST, 5);

            foreach (var obj in base.LoadContent())
                yield return null;
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            m_chatterStartDelay = 0.5f;
            m_chatterEndDelay = 0.4f;
            // The strike delay sets how long shells fly, when explosions go off and when reticles
            // stop animating, so changing it retimes the whole barrage.
            m_artilleryStrikeDelay = 1.25f;

            shadowWidth = 48 * 1.5f;
            // The collision ellipse matches the shadow width of 48 * 1.5 = 72, and the Y offset
            // works out to 36.
            collisionEllipseWidth = shadowWidth;
            shadowYOffset = 24 * 1.5f;

            m_dodgeSpeed = 575;
            m_dodgeDistance = 350;

            // InitializeLogic bakes m_summonMoveCD into the summon cooldown action. The adjusted
            // value therefore only reaches that action if InitializeData has already run.
            m_summonMoveCD = ApplySummonCDMod(m_summonMoveCD);
            maxRPEnemySummonValue = m_maxEnemySummonValue;
        }

        protected override void InitializeLogic()
        {
            base.InitializeLogic();

            #region Artillery Strike Large ALL Logic
            // This inner sequence for the large barrage first shows one 500-wide reticle on each
            // living player. It then fires three volleys with 0.05 s gaps: X offsets -200, 0, 200;
            // Y offsets -70, 0, 70; and the four corners at (±100, ±35), with a gap after each
            // corner. The centre point is hit twice, giving ten shells per player.
            LogicSet fireArtilleryLargeAllLogic = new LogicSet(this.GetType().ToString() + ":fireArtilleryLargeAllLogic");

            LogicSet.Begin(fireArtilleryLargeAllLogic);
            LogicSet.Add(new RunFunctionAction(this, "SpawnArtilleryReticleAll", m_artilleryStrikeLargeAllWidth, new Vector2(0, 0)), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_artilleryStrikeAllDelay), SequenceType.Serial);
            for (int i = -2; i <= 2; i += 2)
                LogicSet.Add(new RunFunctionAction(this, "FireArtilleryProjectileAll", new Vector2(m_artilleryStrikeAllSpaceWidth.X * i, 0)), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_artilleryStrikeAllDelay), SequenceType.Serial);
            for (int i = -2; i <= 2; i += 2)
                LogicSet.Add(new RunFunctionAction(this, "FireArtilleryProjectileAll", new Vector2(0, m_artilleryStrikeAllSpaceWidth.Y * i)), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_artilleryStrikeAllDelay), SequenceType.Serial);
            for (int i = -1; i <= 1; i += 2)
            {
                for (int j = -1; j <= 1; j += 2)
                {
                    LogicSet.Add(new RunFunctionAction(this, "FireArtilleryProjectileAll", new Vector2(m_artilleryStrikeAllSpaceWidth.X * i, m_artilleryStrikeAllSpaceWidth.Y * j)), SequenceType.Serial);
                    LogicSet.Add(new DelayAction(m_artilleryStrikeAllDelay), SequenceType.Serial);
                }
            }

            LogicSet.End();

            // This outer wrapper stops the boss and locks its facing, then plays the attack loop
            // and speech bubble and waits the chatter start delay. It then passes the inner
            // sequence to RunArtilleryStrike and waits before returning to idle and calling
            // cooldown. The delay values are copied when the actions are built, so later changes
            // to those fields do not affect this set.
            m_artilleryStrikeLargeAll = new LogicSet(this.GetType().ToString() + ":m_artilleryStrikeLargeAll");
            LogicSet.Begin(m_artilleryStrikeLargeAll);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "Attack1LoopStart", "Attack1LoopEnd"), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "SpawnSpeechBubble"), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_chatterStartDelay), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "RunArtilleryStrike", fireArtilleryLargeAllLogic), SequenceType.Serial);
            
            LogicSet.Add(new DelayAction(m_chatterEndDelay), SequenceType.Serial);
            LogicSet.Add(new DelayAction(0.5f), SequenceType.Serial);

            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_idleLogic), SequenceType.Serial);
            LogicSet.Add(new CallCooldownAction(this), SequenceType.Serial);
            LogicSet.End();
            #endregion

            #region Artillery Strike Mega Line ALL Logic
            // This inner sequence for the line barrage runs eleven steps, for i from -5 to 5. Each
            // step marks and fires at an X offset of 115 * i, so strikes sweep from -575 to 575
            // around each player with 0.05 s between steps. Each step also calls the reticle
            // method, which rewrites the stored targets, so later strikes follow players who move.
            LogicSet fireArtilleryAllLineLogic = new LogicSet(this.GetType().ToString() + ":fireArtilleryAllLineLogic");
            LogicSet.Begin(fireArtilleryAllLineLogic);
            for (int i = -5; i <= 5; i++)
            {
                LogicSet.Add(new RunFunctionAction(this, "SpawnArtilleryReticleAll", m_artilleryStrikeSmallWidth, new Vector2(m_artilleryStrikeMegaLineSpaceWidth.X * i, 0)), SequenceType.Serial);
                LogicSet.Add(new RunFunctionAction(this, "FireArtilleryProjectileAll", new Vector2(m_artilleryStrikeMegaLineSpaceWidth.X * i, 0)), SequenceType.Serial);
                LogicSet.Add(new DelayAction(m_artilleryStrikeMegaLineDelay), SequenceType.Serial);
            }
            LogicSet.End();

            // This uses the same wrapper as the large barrage, around the line sequence instead.
            m_artilleryLineStrikeAll = new LogicSet(this.GetType().ToString() + ":m_artilleryLineStrikeAll");
            LogicSet.Begin(m_artilleryLineStrikeAll);
            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Attacking), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "CurrentSpeed", 0), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", true), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(this, "Attack1LoopStart", "Attack1LoopEnd"), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "SpawnSpeechBubble"), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_chatterStartDelay), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "RunArtilleryStrike", fireArtilleryAllLineLogic), SequenceType.Serial);
            LogicSet.Add(new DelayAction(m_chatterEndDelay), SequenceType.Serial);
            LogicSet.Add(new DelayAction(0.5f), SequenceType.Serial);

            LogicSet.Add(new ChangePropertyAction(this, "State", CharacterState.Idle), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(this, "LockFlip", false), SequenceType.Serial);
            LogicSet.Add(new RunLogicSetAction(m_idleLogic), SequenceType.Serial);
            LogicSet.Add(new CallCooldownAction(this), SequenceType.Serial);
            LogicSet.End();
            #endregion

            #region Summon Enemies Logic
            m_summonSupport = new LogicSet(this.GetType().ToString() + ":m_summonSupport");
            LogicSet.Begin(m_summonSupport);
            // Runs the summon, then puts this same logic set on cooldown for m_summonMoveCD.
            LogicSet.Add(new RunFunctionAction(this, "SummonMinions", SQUAD_SUMMONAMT), SequenceType.Serial);
            LogicSet.Add(new AddLSCooldownAction(this, m_summonMoveCD, m_summonSupport), SequenceType.Serial);
            m_summonSupport.Tag = "Tag_CD_Summon_UNBREAKABLE";
            LogicSet.Add(new CallCooldownAction(this), SequenceType.Serial);
            LogicSet.End();
            #endregion

            #region Change the enemy's combat styles from default

            #region LB For Knockdown
            LogicBlock KdLogicBlock = new LogicBlock(m_rng);
            KdLogicBlock.AddLogicSet(m_getUpLogic, m_getUpDodgeLogic);
            SetKnockdownResponseLB(KdLogicBlock, new int[] { 15, 85 });
            #endregion

            #region LB For Cooldown
            LogicBlock cooldownLogicBlock = new LogicBlock(m_rng);
            cooldownLogicBlock.AddLogicSet(m_idleLogic, m_walkToProjectileLogic, m_dodgeLogic, m_summonSupport);
            // Summoning is only offered from the cooldown block, with weight 40 out of 100.
            SetCooldownResponseLB(cooldownLogicBlock, new int[] { 10, 25, 25, 40 });
            #endregion

            #region LB For WanderRange
            m_wanderLB = new LogicBlock(m_rng);
            m_wanderLB.AddLogicSet(m_idleLogic, m_walkToProjectileLogic, m_dodgeLogic);
            // The weights follow the order the sets were added: idle 5, walk 80, dodge 15.
            SetWanderRangeLogic(m_wanderLB, new int[] { 5, 80, 15 });
            #endregion
            
            #region LB For ProjectileRange
            m_projectileLB = new LogicBlock(m_rng);
            m_projectileLB.AddLogicSet(m_idleLogic, m_walkToProjectileLogic, m_dodgeLogic, m_artilleryStrikeLargeAll, m_artilleryLineStrikeAll);
            // At projectile range the two barrages share 70 out of 100.
            SetProjectileRangeLogic(m_projectileLB, new int[] { 0, 5, 25, 35, 35});
            #endregion
            #region LB For MeleeRange
            m_meleeLB = new LogicBlock(m_rng);
            m_meleeLB.AddLogicSet(m_idleLogic, m_walkToProjectileLogic, m_dodgeLogic, m_artilleryStrikeLargeAll, m_artilleryLineStrikeAll);
            // At melee range, idle and walk both have weight 0, so the boss only dodges or fires a
            // barrage.
            SetMeleeRangeLogic(m_meleeLB, new int[] { 0, 0, 30, 35, 35});
            #endregion
            #endregion
        }

        public void SummonMinions(float SQUAD_SUMMONAMT)
        {
            // Spawns from the list registered in LoadContent, using the summon distance range, a
            // level difference of 9 and the summon spawn animation. The remaining arguments are
            // passed straight to the enemy manager.
            Game.EnemyManager.SpawnRPEnemies(m_summonListIndex, this, SQUAD_SUMMONAMT, m_summonedEnemyLevelDifference, new Vector2(MIN_SUMMON_DISTANCE, MAX_SUMMON_DISTANCE), ShieldRotationType.Switch, 0, EnemySpawnAnimType.Summon, 5);
        }

        public void SpawnArtilleryReticleAll(float reticleSize, Vector2 reticleDisplace)
        {
            ArenaZone currentZone = Game.ScreenManager.arenaScreen.currentZone;
            NavMeshObj navMesh = currentZone.navMesh;
            // Killed players are skipped, so their slots keep whatever was stored there before.
            for (int i = 0; i < Game.PlayerManager.numActivePlayers; i++)
            {
                CharacterObj player = Game.PlayerManager.activePlayerArray[i].currentPlayerClass;
                if (!player.IsKilled)
                {
                    // The stored layer sits just above the player's, and the shell later adds
                    // another 0.001 on top.
                    m_targetLayerList[i] = player.Layer + 0.001f;
                    // Stores the player's position plus shadow offset. FireArtilleryProjectileAll
                    // aims at this stored value, not at the player's live position.
                    m_targetPosList[i] = player.AbsPosition + player.shadowOffset;

                    Vector2 confirmedPosition = m_targetPosList[i] + reticleDisplace;
                    // A reticle is shown when projectiles are not hooked to the nav mesh, when the
                    // zone has no nav mesh, or when the displaced point lies inside the mesh's
                    // buffered area. Otherwise this point gets no marker.
                    if (currentZone.hookProjectilesToNavMesh == false || (navMesh == null || (currentZone.hookProjectilesToNavMesh == true && navMesh.BufferedContains(confirmedPosition) == true)))
                    {
                        BrawlerSpriteObj arrow = Game.SpriteManager.GetLayeredSprite("Artillery_Target2Red_Sprite");
                        arrow.Layer = 0;
                        arrow.isPixelSprite = false;
                        arrow.lockLayer = true;
                        arrow.PlayAnimation(true); //placing this here lets it get updated properly so that sprite.bounds is correct below
                        arrow.Opacity = 0;
                        arrow.Position = m_targetPosList[i] + reticleDisplace;
                        float desiredWidth = reticleSize;
                        // The reticle's width matches reticleSize and its height is reticleSize
                        // divided by 2.65, which makes a flat ellipse. For example, a size of 500
                        // gives about 500 by 189.
                        arrow.Scale = new Vector2(desiredWidth / arrow.SpriteBounds.Width, desiredWidth / 2.65f / arrow.SpriteBounds.Height);

                        // Fades in over 0.1 s from the zero opacity set above, and stops animating
                        // after the chatter end delay plus the strike delay.
                        Tweener.Tween.To(arrow, 0.1f, Tweener.Tween.EaseNone, "Opacity", 1f);
                        Tweener.Tween.RunFunction(m_chatterEndDelay + m_artilleryStrikeDelay, arrow, "StopAnimation");
                    }
                }
            }
        }

        public void FireArtilleryProjectileAll(Vector2 reticleDisplace)
        {
            ArenaZone currentZone = Game.ScreenManager.arenaScreen.currentZone;
            NavMeshObj navMesh = currentZone.navMesh;
            for (int i = 0; i < Game.PlayerManager.numActivePlayers; i++)
            {
                // This method must run after SpawnArtilleryReticleAll in the same sequence because
                // it reads the slots that call wrote. A player killed in between is skipped.
                if (!Game.PlayerManager.activePlayerArray[i].currentPlayerClass.IsKilled)
                {
                    Vector2 confirmedPosition = m_targetPosList[i] + reticleDisplace;
                    // This applies the same nav mesh rule as the reticle, so a shell only falls
                    // where a reticle could have been shown.
                    if (currentZone.hookProjectilesToNavMesh == false || (navMesh == null || (currentZone.hookProjectilesToNavMesh == true && navMesh.BufferedContains(confirmedPosition) == true)))
                    {
                        BrawlerSpriteObj artilleryBullet = Game.SpriteManager.GetLayeredSprite("Projectile_ArtilleristLarge_Bullet");
                        artilleryBullet.PlayAnimation(true);
                        artilleryBullet.Scale = new Vector2(m_artilleryStrikeScale, m_artilleryStrikeScale);
                        artilleryBullet.Layer = m_targetLayerList[i] + 0.001f;
                        artilleryBullet.lockLayer = true;
                        artilleryBullet.isPixelSprite = true;
                        artilleryBullet.AnimationSpeed = 1.0f / 20.0f;

                        float angle = -60;
                        float distance = 4000;
                        Vector2 targetOffset = CDGMath.AngleToVector(angle) * distance;
                        // The shell starts 4000 units from the undisplaced target along
                        // AngleToVector(-60). It then tweens to the target plus displacement over
                        // the strike delay.
                        artilleryBullet.Position = m_targetPosList[i] + targetOffset;

                        Tweener.Tween.To(artilleryBullet, m_artilleryStrikeDelay, Tweener.Tween.EaseNone, "X", m_targetPosList[i].X + reticleDisplace.X, "Y", m_targetPosList[i].Y + reticleDisplace.Y).ID = "DoNotStop";
                        Tweener.Tween.AddEndHandlerToLastTween(artilleryBullet, "StopAnimation");

                        // The explosion uses the same delay and the same point as the shell's
                        // flight, so it goes off when the shell arrives.
                        Tweener.Tween.RunFunction(m_artilleryStrikeDelay, this, "CreateExplosion", new Vector2(m_targetPosList[i].X + reticleDisplace.X, m_targetPosList[i].Y + reticleDisplace.Y), 3f).ID = "DoNotStop";

                        BrawlerSpriteObj shadow = Game.SpriteManager.GetLayeredSprite("Circle_Sprite");
                        shadow.Layer = 0.001f;
                        shadow.lockLayer = true;
                        shadow.TextureColor = Color.Black;
                        shadow.Opacity = 0.4f;
                        shadow.PlayAnimation(true);
                        shadow.Position = m_targetPosList[i] + reticleDisplace;
                        float desiredWidth = 20 * 1.5f;
                        // The final shadow is 30 by 30 / 2.65, then times 1.75, which is about
                        // 52.5 by 19.8. It starts at 10% of that size and grows over the strike
                        // delay, so it is largest when the shell lands.
                        Vector2 shadowFinalScale = new Vector2(desiredWidth / shadow.SpriteBounds.Width, desiredWidth / 2.65f / shadow.SpriteBounds.Height) * 1.75f;
                        shadow.Scale = shadowFinalScale * 0.1f;

                        Tweener.Tween.To(shadow, m_artilleryStrikeDelay, Tweener.Tween.EaseNone, "ScaleX", shadowFinalScale.X, "ScaleY", shadowFinalScale.Y).ID = "DoNotStop";
                        Tweener.Tween.AddEndHandlerToLastTween(shadow, "StopAnimation");
                    }
                }
            }
        }

        public override void Dispose()
        {
            // The IsDisposed check makes a second call do nothing. Otherwise the method releases
            // this class's logic sets and lists, and calls base.Dispose last.
            if (this.IsDisposed == false)
            {
                if (m_summonSupport != null)
                    m_summonSupport.Dispose();
                m_summonSupport = null;

                this.SUMMON_LIST.Clear();
                this.SUMMON_LIST = null;

                if (m_artilleryStrikeLargeAll != null)
                    m_artilleryStrikeLargeAll.Dispose();
                m_artilleryStrikeLargeAll = null;

                if (m_artilleryLineStrikeAll != null)
                    m_artilleryLineStrikeAll.Dispose();
                m_artilleryLineStrikeAll = null;

                m_targetPosList.Clear();
                m_targetPosList = null;
                m_targetLayerList.Clear();
                m_targetLayerList = null;

                base.Dispose();
            }
        }
    }
}
