/*
 * Owns the game's enemy objects. A factory turns an EnemyType into a new EnemyObj, loads it and
 * leaves it dormant, and the manager stores it in the preallocated enemyArray; activation, kill,
 * stun and shield calls then change its flags. Resource-pooled minions are built by
 * GenerateRPEnemies in contiguous groups of copies per variant, with each group's start index kept
 * in rpEnemyIndexArray. SpawnRPEnemies later spends a summon budget on those groups, reserves free
 * copies through PreActivateRPEnemy and activates them after a delay through ActivateEnemyRP. The
 * alive queries, Update, and the kill-all and stun calls read the arena screen's
 * currentAndGlobalEnemyArray whenever an arena screen exists. Class shields come from a shared
 * rotation list of player class types, and activation and shield application are gated by
 * Lobby.IsMaster and Net.CurrentRPC.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using CDGCore;
using JalmeVik;
using SpriteSystem2;
using InputSystem2;
using Blit;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using static BlitNet;

namespace Brawler2D
{
    /// <summary>
    /// Lifecycle: the constructor allocates every fixed-size buffer, Initialize builds the
    /// LogicSet, and Dispose tears down each enemy still held in enemyArray. Between those, enemies
    /// enter through AddEnemy (directly, via PreloadEnemy or via GenerateRPEnemies) and leave
    /// through RemoveEnemy or ClearEnemyList.
    /// </summary>
    public class EnemyManager : IDisposableObj
    {
        /// <summary>
        /// Default number of copies GenerateRPEnemies builds per variant, and the default window
        /// GetFreeRPEnemy searches. With 5, at most five copies of one variant from a group can be
        /// active or spawning at once; further picks of that variant are skipped with a console
        /// message.
        /// </summary>
        public const int RP_ENEMY_SPAWN_AMOUNT = 5;

        // Avoid using List. Its slow. It is much better preallocating a resonable array (possibly over 9000)
        public LazyArray<EnemyObj> enemyArray;
        /// <summary>
        /// Number of occupied slots at the front of enemyArray. AddEnemy writes at this index and
        /// then increments it. RemoveEnemy moves the last enemy into the freed slot and nulls the
        /// old last slot. As a result, slots 0 to count - 1 are filled and the slots after them are
        /// null.
        /// </summary>
        public int enemyArray_count;

        /// <summary>
        /// Game controller passed to the constructor. The Game property returns it, and Dispose
        /// sets it to null, so nothing that goes through Game may run after Dispose.
        /// </summary>
        private GameController m_game;

        private bool m_isDisposed = false;
        
        /// <summary>
        /// Recomputed on every Update as the number of killed, non-isNotEnemy entries in the
        /// arena's current and global list. It therefore holds how many are killed right now, not a
        /// running total, and it becomes 0 on a frame with no arena screen.
        /// </summary>
        private int m_totalEnemiesKilled;
        /// <summary>
        /// Turned on by StartCountingKills. While it is true, KillEnemy adds each killCountable
        /// enemy to m_numCountedKills; KillEnemyDontCount never touches either field.
        /// </summary>
        private bool m_countKills;
        private int m_numCountedKills;
        private LogicSet m_spawnEnemyLS;

        /// <summary>
        /// Per-player-count spawn limits copied in by SetEnemySpawnLimit. enemySpawnLimit reads
        /// index forcedNumActivePlayers - 1, and falls back to GlobalEV.ENEMY_SPAWN_LIMIT_TEST
        /// while this array is null.
        /// </summary>
        private float[] m_enemySpawnLimit;
        /// <summary>
        /// Extra amount added on top of every enemySpawnLimit result, whichever table is used.
        /// </summary>
        private float m_appendedEnemySpawnLimit;

        private int m_enemyStartLevel;

        private EnemyObj m_lastHitEnemy;
        private EnemyObj m_lastKilledEnemy;

        /// <summary>
        /// Shared rotation indices into m_shieldRotationArray. ResetAllShieldSwitchIndices sets
        /// them. IncrementShieldRotationIndices advances the SwitchOne and SwitchTwo indices once
        /// per spawn wave, and SetEnemyShieldState advances shieldSwitchIndex once per enemy.
        /// Because the indices are shared, every enemy that reads SwitchOne or SwitchTwo between
        /// two increments gets the same class slot.
        /// </summary>
        public int shieldSwitchIndex { get; set; }
        public int shieldSwitchOneIndex { get; set; }
        public int shieldSwitchTwoIndex { get; set; }
        public int shieldSwitchNotLastIndex { get; set; }

        // this marks the first real index in the following array
        // the only indices we need to track at runtime are where RP enemies are.
        public LazyArray<int> rpEnemyIndexArray;
        // secondary count to account for how many spawn lists indexes we have
        public LazyArray<int> rpEnemyIndexArray_count;
        /// <summary>
        /// rpEnemyIndexArray is a flat store: list n owns the 2048 entries starting at n * 2048,
        /// and each entry is the enemyArray index of the first copy of one variant.
        /// rpEnemyIndexArray_count[n] is how many variants list n holds, and this field is the
        /// number of lists handed out so far, which is also the next list number. Example: list 1
        /// with variants whose copies start at slots 10 and 15 stores 10 at entry 2048 and 15 at
        /// entry 2049, and its count is 2.
        /// </summary>
        public int rpEnemyIndexArray_count_count = 0;

        /// <summary>
        /// Rotation mode given to non-pooled enemies in ActivateEnemy, and read by
        /// IncrementShieldRotationIndices. SpawnRPEnemies overwrites it when a wave uses one of the
        /// Switch modes.
        /// </summary>
        private ShieldRotationType m_shieldRotationType;
        public ShieldRotationType shieldRotationType
        {
            get { return m_shieldRotationType; }
            set { m_shieldRotationType = value; }
        }

        /// <summary>
        /// Class types that shields rotate through, filled by CreateShieldRotationList. In single
        /// player it holds the host's two classes; otherwise it holds one class per active player,
        /// so a class repeats when players share it. Only the first m_shieldRotationArray_count
        /// entries are meaningful.
        /// </summary>
        private ClassType[] m_shieldRotationArray;
        private int m_shieldRotationArray_count;

        /// <summary>
        /// Scratch buffers for SpawnRPEnemies. m_minionListClone holds the variants that are still
        /// affordable and shrinks by swap-removal; m_minionsToSpawn collects the group start index
        /// of each pick, so the same index can appear several times.
        /// </summary>
        private int[] m_minionsToSpawn;
        private int m_minionsToSpawn_count;

        private int[] m_minionListClone;
        private int m_minionListClone_count;

        /// <summary>
        /// SwitchTwo index drawn by the last randomized reset. IncrementShieldRotationIndices
        /// compares against it to decide whether to step away from this slot or back to it.
        /// </summary>
        private int m_startingShieldSwitchTwoIndex;

        public EnemyObj lastHitEnemy {
            get { return m_lastHitEnemy; }
            set { m_lastHitEnemy = value; }
        }

        public EnemyObj lastKilledEnemy
        {
            get { return m_lastKilledEnemy; }
            set { m_lastKilledEnemy = value; }
        }

        public int enemyStartLevel
        {
            get { return m_enemyStartLevel; }
            set { m_enemyStartLevel = value; }
        }

        public float appendedEnemySpawnLimit
        {
            get { return m_appendedEnemySpawnLimit; }
            set { m_appendedEnemySpawnLimit = value; }
        }

        /// <summary>
        /// Copies the array with ToArray, so later changes to the caller's array have no effect. It
        /// needs at least as many entries as the largest forced player count.
        /// </summary>
        public void SetEnemySpawnLimit(float[] spawnLimit)
        {
            m_enemySpawnLimit = spawnLimit.ToArray<float>();
        }

        /// <summary>
        /// Example: two players, a table of {6, 8}, appendedEnemySpawnLimit 1, a zone limit of 2
        /// and a host on new game plus 1 give 8 + 1 + 0 + 2 + 1 = 12. A player count of zero or
        /// less is read as one, so the first entry is used.
        /// </summary>
        public float enemySpawnLimit
        {
            get 
            {
                // spawn limit is related to number of players.
                int playerMod = m_game.PlayerManager.forcedNumActivePlayers;

                float coopModifier = 0f;

                float hostChallengeScaleVal = 0f;
                PlayerObj hostPlayerObj = Game.PlayerManager.hostPlayer;
                if (hostPlayerObj != null)
                {
                    // Each new game plus cycle of the host adds one to the limit; with no host
                    // this term stays zero.
                    hostChallengeScaleVal = 1f * (float)hostPlayerObj.newGamePlusCount;
                }

                float zoneVal = 0f;
                // The zone term applies only while an arena screen with a current zone exists.
                var arenaScreen = Game.ScreenManager.arenaScreen;
                if (arenaScreen != null)
                {
                    if (arenaScreen.currentZone != null)
                        zoneVal = arenaScreen.currentZone.arenaEnemySpawnLimit;
                }
                    

                if (playerMod <= 0)
                    playerMod = 1;

                if (m_enemySpawnLimit == null)
                {
                    return GlobalEV.ENEMY_SPAWN_LIMIT_TEST[playerMod - 1] + appendedEnemySpawnLimit + coopModifier + zoneVal + hostChallengeScaleVal;
                }
                return m_enemySpawnLimit[playerMod - 1] + appendedEnemySpawnLimit + coopModifier + zoneVal + hostChallengeScaleVal;
            }
        }

        /// <summary>
        /// Returns true on the first entry that is spawning, or active and not killed. Unlike
        /// enemiesAlive, it does not filter out isNotEnemy or non-killCountable entries, so those
        /// also keep the result true.
        /// </summary>
        public bool areEnemiesAlive
        {
            get 
            { 
                // For now, just checking if there is an active enemy in the list.
                var arenaScreen = Game.ScreenManager.arenaScreen;
                // Outside an arena, the manager's own enemyArray is searched. Inside one, only the
                // arena's current and global list is searched, so enemies held only in enemyArray
                // are ignored.
                if (arenaScreen == null)
                {
                    for (int i = enemyArray_count; --i >= 0; )
                    {
                        EnemyObj enemy = enemyArray[i];
                        if (enemy.isSpawning == true || (enemy.IsKilled == false && enemy.Active))
                            return true;
                    }
                }
                else
                {
                    for (int i = arenaScreen.currentAndGlobalEnemyArray_count; --i >= 0; )
                    {
                        EnemyObj enemy = arenaScreen.currentAndGlobalEnemyArray[i];
                        if (enemy.isSpawning == true || (enemy.IsKilled == false && enemy.Active))
                            return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Counts entries that are not isNotEnemy, are killCountable, and are either spawning or
        /// active and alive. PreActivateRPEnemy sets killCountable to false on RP minions, so they
        /// never add to this count.
        /// </summary>
        public int enemiesAlive
        {
            // to be used for actively getting the number of enemies alive.
            get {
                int totalActive = 0;

                var arenaScreen = Game.ScreenManager.arenaScreen;
                if (arenaScreen == null)
                {
                    for (int i = enemyArray_count; --i >= 0; )
                    {
                        EnemyObj enemy = enemyArray[i];
                        // only counting enemies that have been spawned.
                        if (!enemy.isNotEnemy && enemy.killCountable == true)
                        {
                            if (enemy.isSpawning == true || (enemy.Active && enemy.IsKilled == false))
                            {
                                totalActive++;
                            }
                        }
                    }
                }
                else
                {
                    for (int i = arenaScreen.currentAndGlobalEnemyArray_count; --i >= 0; )
                    {
                        EnemyObj enemy = arenaScreen.currentAndGlobalEnemyArray[i];
                        // only counting enemies that have been spawned.
                        if (!enemy.isNotEnemy && enemy.killCountable == true)
                        {
                            if (enemy.isSpawning == true || (enemy.Active && enemy.IsKilled == false))
                                totalActive++;
                        }
                    }
                }

                return totalActive;
            }
        }

        /// <summary>
        /// Sums summonValue over spawning or live active entries that pass every filter: not
        /// isNotEnemy, killCountable, spawnLimitCountable, not resource pooled, and scripted.
        /// Pooled RP minions fail the isResourcePooled test, so the sum covers non-pooled enemies
        /// only.
        /// </summary>
        public float enemiesAliveTotalSummonValue
        {
            // to be used for actively getting the number of enemies alive.
            get
            {
                float totalVal = 0;

                var arenaScreen = Game.ScreenManager.arenaScreen;
                if (arenaScreen == null)
                {
                    for (int i = enemyArray_count; --i >= 0; )
                    {
                        EnemyObj enemy = enemyArray[i];
                        // only counting enemies that have been spawned.
                        if (!enemy.isNotEnemy && enemy.killCountable == true
                            && enemy.spawnLimitCountable == true && enemy.isResourcePooled == false
                            && enemy.isScripted == true)
                        {
                            if (enemy.isSpawning || (enemy.Active && enemy.IsKilled == false))
                            {
                                totalVal += enemy.summonValue;
                            }
                        }
                    }
                }
                else
                {
                    for (int i = arenaScreen.currentAndGlobalEnemyArray_count; --i >= 0; )
                    {
                        EnemyObj enemy = arenaScreen.currentAndGlobalEnemyArray[i];
                        // only counting enemies that have been spawned.
                        if (!enemy.isNotEnemy && enemy.killCountable == true
                            && enemy.spawnLimitCountable == true && enemy.isResourcePooled == false
                            && enemy.isScripted == true)
                        {
                            if (enemy.isSpawning || (enemy.Active && enemy.IsKilled == false))
                                totalVal += enemy.summonValue;
                                
                        }
                    }
                }

                return totalVal;
            }
        }

        public int totalEnemiesKilled
        {
            get { return m_totalEnemiesKilled; }
        }

        /// <summary>
        /// Number of killCountable enemies passed to KillEnemy since the last StartCountingKills.
        /// </summary>
        public int countedEnemiesKilled
        {
            get { return m_numCountedKills; }
        }

        public GameController Game
        {
            get { return m_game; }
        }

        // Index counting loops are much faster than using iterators
        public EnemyObj GetFreeRPEnemy(int index, int poolSize)
        {
            // Scans slots index to index + poolSize - 1 and stops at the first one that is neither
            // active nor spawning. With index 10 and poolSize 5, slots 10 to 14 are tried in
            // order, and if all five are busy the result is null. Every visited slot must be
            // resource pooled or an exception is thrown, so the window has to lie inside one group
            // built by GenerateRPEnemies.
            EnemyObj enemy = null;

            int searchCount = 0;

            while ((enemy == null || enemy.Active == true || enemy.isSpawning == true) &&
                    searchCount < poolSize)
            {
                enemy = enemyArray[index + searchCount];

                searchCount++;

                if (enemy.isResourcePooled == false )
                {
                    throw new Exception("Found non-resource-pooled enemy. That should not be possible.");
                }
            }

            // When the window runs out, enemy still holds the last busy slot; clearing it tells
            // the caller the pool has nothing free.
            if (enemy.Active || enemy.isSpawning)
                enemy = null;

            return enemy;
        }

        /// <summary>
        /// Coroutine that loads a variant's spritesheet on first use. The key is the enum name plus
        /// "_Spritesheet", lowercased, so EnemyType.Enemy_Leech_Basic looks for
        /// "enemy_leech_basic_spritesheet" under Art//Enemies//. Each step of the library's loading
        /// coroutine is forwarded as a null yield, and one extra null is always yielded at the end,
        /// so a caller sees at least one step even when nothing is loaded.
        /// </summary>
        public IEnumerable<object> LoadEnemySpriteSheetIfNeeded(EnemyType enemyType)
        {
            string spritesheetString = enemyType.ToString() + "_Spritesheet";
            spritesheetString = spritesheetString.ToLower();

            // append the folder path to the enemy sprite sheet
            string fullPathString = "Art//Enemies//" + spritesheetString;

            // A sheet that is already loaded skips both loading and registration, so asking again
            // for the same variant costs only this lookup.
            if (SpriteLibrary.IsSpritesheetLoaded(spritesheetString) == false)
            {
                foreach (Object obj in SpriteLibrary.LoadSpritesheetCoro(Game.disposableContent, fullPathString))
                {
                    yield return null;
                }

                // we want to remember that we loaded this spritesheet
                // so that we can make sure to unload havent loaded to save
                // on memory.
                if (SpriteLibrary.justLoadedSpritesheetOk == true)
                {
                    Game.ScreenManager.AddLoadedSpritesheetPath(fullPathString);
                }
            }

            yield return null;
        }

        // console to get around the start method issues
        public IEnumerable<object> LoadEnemiesSpriteSheetsIfNeeded(params List<EnemyType>[] enemies)
        {
            // Loads the sheets for every type in every list, in argument order, one coroutine step
            // at a time. A type listed twice loads only once, because the second pass finds its
            // sheet already loaded.
            foreach (List<EnemyType> list in enemies)
            {
                foreach (EnemyType enemyType in list)
                {
                    foreach (Object obj in this.LoadEnemySpriteSheetIfNeeded(enemyType))
                    {
                        yield return null;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new, uninitialized enemy for a type. The spritesheet coroutine is drained with
        /// an empty loop, so the sheet is loaded synchronously before the constructor runs. Each
        /// call allocates a new object, so PreloadEnemy and GenerateRPEnemies always hand AddEnemy
        /// something it appends rather than finds. A new EnemyType value needs its own case here.
        /// </summary>
        public EnemyObj CreateEnemyObj(EnemyType enemyType)
        {
            EnemyObj enemy = null;

            foreach (Object obj in LoadEnemySpriteSheetIfNeeded(enemyType))
            {
                
            }

            switch (enemyType)
            {
                case EnemyType.Enemy_BlackMask_Basic:
                    enemy = new Enemy_BlackMask_Basic(Game);
                    break;
                case EnemyType.Enemy_BlackMask_Advanced:
                    enemy = new Enemy_BlackMask_Advanced(Game);
                    break;
                case EnemyType.Enemy_BlackMask_Expert:
                    enemy = new Enemy_BlackMask_Expert(Game);
                    break;
                case EnemyType.Enemy_BlackMask_Miniboss:
                    enemy = new Enemy_BlackMask_Miniboss(Game);
                    break;
                case EnemyType.Enemy_Leech_Basic:
                    enemy = new Enemy_Leech_Basic(Game);
                    break;
                case EnemyType.Enemy_Leech_Advanced:
                    enemy = new Enemy_Leech_Advanced(Game);
                    break;
                case EnemyType.Enemy_Leech_Expert:
                    enemy = new Enemy_Leech_Expert(Game);
                    break;
                case EnemyType.Enemy_Leech_Miniboss:
                    enemy = new Enemy_Leech_Miniboss(Game);
                    break;
                case EnemyType.Enemy_BigLeech:
                    enemy = new Enemy_BigLeech(Game);
                    break;
                case EnemyType.Enemy_Hoplite_Basic:
                    enemy = new Enemy_Hoplite_Basic(Game);
                    break;
                case EnemyType.Enemy_Hoplite_Advanced:
                    enemy = new Enemy_Hoplite_Advanced(Game);
                    break;
                case EnemyType.Enemy_Hoplite_Expert:
                    enemy = new Enemy_Hoplite_Expert(Game);
                    break;
                case EnemyType.Enemy_Hoplite_Miniboss:
                    enemy = new Enemy_Hoplite_Miniboss(Game);
                    break;
                case EnemyType.Enemy_Hoplite_Miniboss2:
                    enemy = new Enemy_Hoplite_Miniboss2(Game);
                    break;
                case EnemyType.Enemy_Artillerist_Basic:
                    enemy = new Enemy_Artillerist_Basic(Game);
                    break;
                case EnemyType.Enemy_Artillerist_Advanced:
                    enemy = new Enemy_Artillerist_Advanced(Game);
                    break;
                case EnemyType.Enemy_Artillerist_Expert:
                    enemy = new Enemy_Artillerist_Expert(Game);
                    break;
                case EnemyType.Enemy_Artillerist_Miniboss:
                    enemy = new Enemy_Artillerist_Miniboss(Game);
                    break;
                case EnemyType.Enemy_Minitaur_Basic:
                    enemy = new Enemy_Minitaur_Basic(Game);
                    break;
                case EnemyType.Enemy_Minitaur_Advanced:
                    enemy = new Enemy_Minitaur_Advanced(Game);
                    break;
                case EnemyType.Enemy_Minitaur_Expert:
                    enemy = new Enemy_Minitaur_Expert(Game);
                    break;
                case EnemyType.Enemy_Minitaur_Miniboss:
                    enemy = new Enemy_Minitaur_Miniboss(Game);
                    break;
                case EnemyType.Enemy_ShieldKnight_Basic:
                    enemy = new Enemy_ShieldKnight_Basic(Game);
                    break;
                case EnemyType.Enemy_ShieldKnight_Advanced:
                    enemy = new Enemy_ShieldKnight_Advanced(Game);
                    break;
                case EnemyType.Enemy_ShieldKnight_Expert:
                    enemy = new Enemy_ShieldKnight_Expert(Game);
                    break;
                case EnemyType.Enemy_ShieldKnight_Miniboss:
                    enemy = new Enemy_ShieldKnight_Miniboss(Game);
                    break;
                case EnemyType.Enemy_MGTurret_Basic:
                    enemy = new Enemy_MGTurret_Basic(Game);
                    break;
                case EnemyType.Enemy_MGTurret_Advanced:
                    enemy = new Enemy_MGTurret_Advanced(Game);
                    break;
                case EnemyType.Enemy_MGTurret_Expert:
                    enemy = new Enemy_MGTurret_Expert(Game);
                    break;
                case EnemyType.Enemy_MGTurret_Miniboss:
                    enemy = new Enemy_MGTurret_Miniboss(Game);
                    break;
                case EnemyType.Enemy_Buffer_Basic:
                    enemy = new Enemy_Buffer_Basic(Game);
                    break;
                case EnemyType.Enemy_Buffer_Advanced:
                    enemy = new Enemy_Buffer_Advanced(Game);
                    break;
                case EnemyType.Enemy_Buffer_Expert:
                    enemy = new Enemy_Buffer_Expert(Game);
                    break;
                case EnemyType.Enemy_Buffer_Miniboss:
                    enemy = new Enemy_Buffer_Miniboss(Game);
                    break;
                case EnemyType.Enemy_Sniper_Basic:
                    enemy = new Enemy_Sniper_Basic(Game);
                    break;
                case EnemyType.Enemy_Sniper_Advanced:
                    enemy = new Enemy_Sniper_Advanced(Game);
                    break;
                case EnemyType.Enemy_Sniper_Expert:
                    enemy = new Enemy_Sniper_Expert(Game);
                    break;
                case EnemyType.Enemy_Sniper_Miniboss:
                    enemy = new Enemy_Sniper_Miniboss(Game);
                    break;
                case EnemyType.Enemy_GiantBrute_Basic:
                    enemy = new Enemy_GiantBrute_Basic(Game);
                    break;
                case EnemyType.Enemy_GiantBrute_Advanced:
                    enemy = new Enemy_GiantBrute_Advanced(Game);
                    break;
                case EnemyType.Enemy_GiantBrute_Expert:
                    enemy = new Enemy_GiantBrute_Expert(Game);
                    break;
                case EnemyType.Enemy_GiantBrute_Miniboss:
                    enemy = new Enemy_GiantBrute_Miniboss(Game);
                    break;
                case EnemyType.Enemy_Spinner_Basic:
                    enemy = new Enemy_Spinner_Basic(Game);
                    break;
                case EnemyType.Enemy_Spinner_Advanced:
                    enemy = new Enemy_Spinner_Advanced(Game);
                    break;
                case EnemyType.Enemy_Spinner_Expert:
                    enemy = new Enemy_Spinner_Expert(Game);
                    break;
                case EnemyType.Enemy_Spinner_Miniboss:
                    enemy = new Enemy_Spinner_Miniboss(Game);
                    break;
                case EnemyType.Boss_Minotaur:
                    enemy = new Boss_Minotaur(Game);
                    break;
                case EnemyType.Boss_Minotaur_Advanced:
                    enemy = new Boss_Minotaur_Advanced(Game);
                    break;
                case EnemyType.Boss_Scorpion:
                    enemy = new Boss_Scorpion(Game);
                    break;
                case EnemyType.Boss_Scorpion_Advanced:
                    enemy = new Boss_Scorpion_Advanced(Game);
                    break;
                case EnemyType.Enemy_Homing_Bomb:
                    enemy = new Enemy_Homing_Bomb(Game);
                    break;
                case EnemyType.Boss_Turtle:
                    enemy = new Boss_Turtle(Game);
                    break;
                case EnemyType.Boss_Turtle_Advanced:
                    enemy = new Boss_Turtle_Advanced(Game);
                    break;
                case EnemyType.Boss_Turtle_Expert:
                    enemy = new Boss_Turtle_Expert(Game);
                    break;
                case EnemyType.Boss_Prometheus:
                    enemy = new Boss_Prometheus(Game);
                    break;
                case EnemyType.Enemy_Sparker_Basic:
                    enemy = new Enemy_Sparker_Basic(Game);
                    break;
                case EnemyType.Enemy_Sparker_Advanced:
                    enemy = new Enemy_Sparker_Advanced(Game);
                    break;
                case EnemyType.Enemy_Sparker_Expert:
                    enemy = new Enemy_Sparker_Expert(Game);
                    break;
                case EnemyType.Enemy_Sparker_Miniboss:
                    enemy = new Enemy_Sparker_Miniboss(Game);
                    break;
                case EnemyType.Enemy_Grenadier_Basic:
                    enemy = new Enemy_Grenadier_Basic(Game);
                    break;
                case EnemyType.Enemy_Grenadier_Advanced:
                    enemy = new Enemy_Grenadier_Advanced(Game);
                    break;
                case EnemyType.Enemy_Grenadier_Expert:
                    enemy = new Enemy_Grenadier_Expert(Game);
                    break;
                case EnemyType.Enemy_Grenadier_Miniboss:
                    enemy = new Enemy_Grenadier_Miniboss(Game);
                    break;
                case EnemyType.Enemy_Lycaon_Basic:
                    enemy = new Enemy_Lycaon_Basic(Game);
                    break;
                case EnemyType.Enemy_Lycaon_Advanced:
                    enemy = new Enemy_Lycaon_Advanced(Game);
                    break;
                case EnemyType.Enemy_Lycaon_Expert:
                    enemy = new Enemy_Lycaon_Expert(Game);
                    break;
                case EnemyType.Enemy_Lycaon_Miniboss:
                    enemy = new Enemy_Lycaon_Miniboss(Game);
                    break;
                case EnemyType.Enemy_Lycaon_Miniboss2:
                    enemy = new Enemy_Lycaon_Miniboss2(Game);
                    break;
                case EnemyType.Enemy_WallCannon_Basic:
                    enemy = new Enemy_WallCannon_Basic(Game);
                    break;
                case EnemyType.Enemy_WallCannon_Advanced:
                    enemy = new Enemy_WallCannon_Advanced(Game);
                    break;
                case EnemyType.Enemy_WallCannon_Expert:
                    enemy = new Enemy_WallCannon_Expert(Game);
                    break;
                case EnemyType.Enemy_WallCannon_Miniboss:
                    enemy = new Enemy_WallCannon_Miniboss(Game);
                    break;
                case EnemyType.Enemy_TimeBomb_Basic:
                    enemy = new Enemy_TimeBomb_Basic(Game);
                    break;
                case EnemyType.Enemy_TimeBomb_Advanced:
                    enemy = new Enemy_TimeBomb_Advanced(Game);
                    break;
                case EnemyType.Enemy_TimeBomb_Expert:
                    enemy = new Enemy_TimeBomb_Expert(Game);
                    break;
                case EnemyType.Enemy_TimeBomb_Miniboss:
                    enemy = new Enemy_TimeBomb_Miniboss(Game);
                    break;
                case EnemyType.Enemy_TimeBomb_Miniboss2:
                    enemy = new Enemy_TimeBomb_Miniboss2(Game);
                    break;
                case EnemyType.Enemy_Hexxer_Basic:
                    enemy = new Enemy_Hexxer_Basic(Game);
                    break;
                case EnemyType.Enemy_Hexxer_Advanced:
                    enemy = new Enemy_Hexxer_Advanced(Game);
                    break;
                case EnemyType.Enemy_Hexxer_Expert:
                    enemy = new Enemy_Hexxer_Expert(Game);
                    break;
                case EnemyType.Enemy_Hexxer_Miniboss:
                    enemy = new Enemy_Hexxer_Miniboss(Game);
                    break;
                case EnemyType.Enemy_Key_1:
                    enemy = new Enemy_Key_1(Game);
                    break;
                case EnemyType.Enemy_Key_2:
                    enemy = new Enemy_Key_2(Game);
                    break;
                case EnemyType.Enemy_Key_3:
                    enemy = new Enemy_Key_3(Game);
                    break;
                case EnemyType.Enemy_Key_4:
                    enemy = new Enemy_Key_4(Game);
                    break;
                case EnemyType.Enemy_Key_Small_Hoplite:
                    enemy = new Enemy_Key_Small_Hoplite(Game);
                    break;
                case EnemyType.Enemy_Key_Small_Sparker:
                    enemy = new Enemy_Key_Small_Sparker(Game);
                    break;
                case EnemyType.Enemy_Key_Small_Artillerist:
                    enemy = new Enemy_Key_Small_Artillerist(Game);
                    break;
                case EnemyType.Enemy_Key_Small_Minitaur:
                    enemy = new Enemy_Key_Small_Minitaur(Game);
                    break;
                case EnemyType.Enemy_Key_Small_Leech:
                    enemy = new Enemy_Key_Small_Leech(Game);
                    break;
                case EnemyType.Enemy_Key_Small_Grenadier:
                    enemy = new Enemy_Key_Small_Grenadier(Game);
                    break;
                case EnemyType.Enemy_Key_Small_Lycaon:
                    enemy = new Enemy_Key_Small_Lycaon(Game);
                    break;
                case EnemyType.Enemy_Key_Small_Spinner:
                    enemy = new Enemy_Key_Small_Spinner(Game);
                    break;
                case EnemyType.Enemy_Sun_Basic:
                    enemy = new Enemy_Sun_Basic(Game);
                    break;
                case EnemyType.Enemy_Landmine_Basic:
                    enemy = new Enemy_Landmine_Basic(Game);
                    break;
                case EnemyType.Enemy_Landmine_Advanced:
                    enemy = new Enemy_Landmine_Advanced(Game);
                    break;
                case EnemyType.Enemy_Landmine_Expert:
                    enemy = new Enemy_Landmine_Expert(Game);
                    break;
                case EnemyType.Enemy_Landmine_Minotaur:
                    enemy = new Enemy_Landmine_Minotaur(Game);
                    break;
                case EnemyType.Enemy_Dummy_Basic:
                    enemy = new Enemy_Dummy_Basic(Game);
                    break;
                case EnemyType.Enemy_Dummy_Advanced:
                    enemy = new Enemy_Dummy_Advanced(Game);
                    break;
                case EnemyType.Enemy_Dummy_Expert:
                    enemy = new Enemy_Dummy_Expert(Game);
                    break;
                case EnemyType.Enemy_Signpost_Basic:
                    enemy = new Enemy_Signpost_Basic(Game);
                    break;
                case EnemyType.Enemy_Signpost_Tiny:
                    enemy = new Enemy_Signpost_Tiny(Game);
                    break;
                case EnemyType.Hazard_Spike_Floor:
                    enemy = new Hazard_Spike_Floor(Game);
                    break;
                case EnemyType.Hazard_Spike_Block:
                    enemy = new Hazard_Spike_Block(Game);
                    break;
                case EnemyType.Hazard_Acid:
                    enemy = new Hazard_Acid(Game);
                    break;
                case EnemyType.Hazard_FloorTrap_Basic:
                    enemy = new Hazard_FloorTrap_Basic(Game);
                    break;
                case EnemyType.Boss_Charon:
                    enemy = new Boss_Charon(Game);
                    break;
                case EnemyType.Boss_Charon_Clone:
                    enemy = new Boss_Charon_Clone(Game);
                    break;
                case EnemyType.Boss_Charon_Dementia:
                    enemy = new Boss_Charon_Dementia(Game);
                    break;
                case EnemyType.Boss_Cronus:
                    enemy = new Boss_Cronus(Game);
                    break;
                case EnemyType.Enemy_Prometheus_Computer:
                    enemy = new Enemy_Prometheus_Computer(Game);
                    break;
                case EnemyType.Enemy_Prometheus_Sitting:
                    enemy = new Enemy_Prometheus_Sitting(Game);
                    break;
                case EnemyType.Enemy_Cat_Basic:
                    enemy = new Enemy_Cat_Basic(Game);
                    break;
                case EnemyType.Enemy_Cat_Flying:
                    enemy = new Enemy_Cat_Flying(Game);
                    break;
                case EnemyType.Enemy_Dog_Basic:
                    enemy = new Enemy_Dog_Basic(Game);
                    break;
                case EnemyType.Chest_Basic:
                    enemy = new Chest_Basic(Game);
                    break;
                case EnemyType.Chest_Advanced:
                    enemy = new Chest_Advanced(Game);
                    break;
                case EnemyType.Chest_Expert:
                    enemy = new Chest_Expert(Game);
                    break;
                case EnemyType.Chest_ExpertDud:
                    enemy = new Chest_ExpertDud(Game);
                    break;
                case EnemyType.Chest_Special:
                    enemy = new Chest_Special(Game);
                    break;
                case EnemyType.Breakable_Grass_Basic:
                    enemy = new Breakable_Grass_Basic(Game);
                    break;
                case EnemyType.Breakable_Grass2_Basic:
                    enemy = new Breakable_Grass2_Basic(Game);
                    break;
                case EnemyType.Breakable_Grass3_Basic:
                    enemy = new Breakable_Grass3_Basic(Game);
                    break;
                case EnemyType.Breakable_Grass4_Basic:
                    enemy = new Breakable_Grass4_Basic(Game);
                    break;
                case EnemyType.Breakable_Debris_Basic:
                    enemy = new Breakable_Debris_Basic(Game);
                    break;
                case EnemyType.Breakable_Bag_Basic:
                    enemy = new Breakable_Bag_Basic(Game);
                    break;
                case EnemyType.Breakable_SnowMound_Basic:
                    enemy = new Breakable_SnowMound_Basic(Game);
                    break;
                case EnemyType.Breakable_Campfire_Basic:
                    enemy = new Breakable_Campfire_Basic(Game);
                    break;
                case EnemyType.Breakable_ElectricFan_Basic:
                    enemy = new Breakable_ElectricFan_Basic(Game);
                    break;
                case EnemyType.Breakable_Barrel_Basic:
                    enemy = new Breakable_Barrel_Basic(Game);
                    break;
                case EnemyType.Breakable_BalloonBlue_Basic:
                    enemy = new Breakable_BalloonBlue_Basic(Game);
                    break;
                case EnemyType.Breakable_BalloonRed_Basic:
                    enemy = new Breakable_BalloonRed_Basic(Game);
                    break;
                case EnemyType.Breakable_BalloonYellow_Basic:
                    enemy = new Breakable_BalloonYellow_Basic(Game);
                    break;
                case EnemyType.Breakable_BalloonGreen_Basic:
                    enemy = new Breakable_BalloonGreen_Basic(Game);
                    break;
                case EnemyType.Breakable_TreeTrunk_Basic:
                    enemy = new Breakable_TreeTrunk_Basic(Game);
                    break;
                case EnemyType.Breakable_ForceWallTile_Basic:
                    enemy = new Breakable_ForceWallTile_Basic(Game);
                    break;
                case EnemyType.Breakable_WallTile_Basic:
                    enemy = new Breakable_WallTile_Basic(Game);
                    break;
                case EnemyType.Breakable_WallTile2_Basic:
                    enemy = new Breakable_WallTile2_Basic(Game);
                    break;
                case EnemyType.Breakable_WallTile3_Basic:
                    enemy = new Breakable_WallTile3_Basic(Game);
                    break;
                case EnemyType.Breakable_WallTileTown_Basic:
                    enemy = new Breakable_WallTileTown_Basic(Game);
                    break;
                case EnemyType.Breakable_WallTileTown2_Basic:
                    enemy = new Breakable_WallTileTown2_Basic(Game);
                    break;
                case EnemyType.Breakable_WallTileTown3_Basic:
                    enemy = new Breakable_WallTileTown3_Basic(Game);
                    break;
                case EnemyType.Breakable_WallTileForest_Basic:
                    enemy = new Breakable_WallTileForest_Basic(Game);
                    break;
                case EnemyType.Breakable_WallTileForest2_Basic:
                    enemy = new Breakable_WallTileForest2_Basic(Game);
                    break;
                case EnemyType.Breakable_WallTileForest3_Basic:
                    enemy = new Breakable_WallTileForest3_Basic(Game);
                    break;
                case EnemyType.Breakable_WallTileDesert_Basic:
                    enemy = new Breakable_WallTileDesert_Basic(Game);
                    break;
                case EnemyType.Breakable_WallTileDesert2_Basic:
                    enemy = new Breakable_WallTileDesert2_Basic(Game);
                    break;
                case EnemyType.Breakable_WallTileDesert3_Basic:
                    enemy = new Breakable_WallTileDesert3_Basic(Game);
                    break;
                case EnemyType.Breakable_WallTileCrystalBlue_Basic:
                    enemy = new Breakable_WallTileCrystalBlue_Basic(Game);
                    break;
                case EnemyType.Breakable_WallTileCrystalRed_Basic:
                    enemy = new Breakable_WallTileCrystalRed_Basic(Game);
                    break;
                case EnemyType.Breakable_WallTileCrystalGreen_Basic:
                    enemy = new Breakable_WallTileCrystalGreen_Basic(Game);
                    break;
                case EnemyType.Breakable_WallTileCrystalYellow_Basic:
                    enemy = new Breakable_WallTileCrystalYellow_Basic(Game);
                    break;
                case EnemyType.Enemy_Minitaur_Friendly:
                    enemy = new Enemy_Minitaur_Friendly(Game);
                    break;
                case EnemyType.Enemy_Hoplite_Friendly:
                    enemy = new Enemy_Hoplite_Friendly(Game);
                    break;
                case EnemyType.Enemy_Artillerist_Friendly:
                    enemy = new Enemy_Artillerist_Friendly(Game);
                    break;
                case EnemyType.Monolith_1:
                    enemy = new Monolith_1(Game);
                    break;
                case EnemyType.Monolith_2:
                    enemy = new Monolith_2(Game);
                    break;
                case EnemyType.Monolith_3:
                    enemy = new Monolith_3(Game);
                    break;
                case EnemyType.Monolith_4:
                    enemy = new Monolith_4(Game);
                    break;
            }

            // Stores the enum's integer value on the object so its type can be read back later.
            enemy.objType = (int)enemyType;
            return enemy;
        }

        public bool IsDisposed
        {
            get { return m_isDisposed; }
        }

        /// <summary>
        /// Allocates every buffer once, at a fixed size: 65536 enemy slots, 2048 RP lists of 2048
        /// entries each (4,194,304 ints), and 65536-entry arrays for the shield rotation, the spawn
        /// scratch buffers and the UI sort. Kill counting starts off. Initialize still has to be
        /// called afterwards.
        /// </summary>
        public EnemyManager(GameController game)
        {
            m_game = game;

            m_countKills = false;
            m_numCountedKills = 0;
            m_totalEnemiesKilled = 0;


            enemyArray = new EnemyObj[UInt16.MaxValue + 1];
            enemyArray_count = 0;

            m_isDisposed = false;
            rpEnemyIndexArray = new int[2048 * 2048];
            rpEnemyIndexArray_count = new int[2048];
            rpEnemyIndexArray_count_count = 0;

            m_shieldRotationArray = new ClassType[65536];
            m_shieldRotationArray_count = 0;

            m_minionListClone = new int[65536];
            m_minionListClone_count = 0;

            m_minionsToSpawn = new int[65536];
            m_minionsToSpawn_count = 0;

            m_uiHelperStack = new int[65536];
            m_uiHelperArray = new EnemyObj[65536];
            m_uiHelperArray_count = 0;

            m_enemiesToRemoveFromPhysicsManager = new List<EnemyObj>();

           

        }

        public void Initialize()
        {
            // Creates the named LogicSet with an empty body between Begin and End.
            m_spawnEnemyLS = new LogicSet(this.GetType().ToString() + ":m_spawnEnemyLS");
            LogicSet.Begin(this.m_spawnEnemyLS);
            {

            } LogicSet.End();
        }

        /// <summary>
        /// The duplicate check is linear, so each add costs O(count). A new enemy gets the next
        /// checkpointID (0, 1, 2 and so on since the last ClearEnemyList) and is appended. Adding
        /// the same object twice does nothing, and the enemy keeps its first ID.
        /// </summary>
        public void AddEnemy(EnemyObj enemy)
        {
            bool alreadyExists = false;

            for (int i = 0; i < enemyArray_count; i++)
            {
                if (enemyArray[i] == enemy)
                {
                    alreadyExists = true;
                    break;
                }
            }

            if (alreadyExists == false)
            {
                enemy.checkpointID = m_checkpointIDCounter;
                m_checkpointIDCounter++;
                enemyArray[enemyArray_count++] = enemy;
            }
        }

        /// <summary>
        /// Swap-removal: the last enemy moves into the freed slot and the old last slot is nulled,
        /// so order is not kept. Any index stored elsewhere for that moved enemy, such as a
        /// PreloadEnemy result or an RP group start, then points at a different enemy. The physics
        /// removal runs even when the enemy was not found in the array.
        /// </summary>
        public void RemoveEnemy(EnemyObj enemy)
        {
            for (int i = 0; i < enemyArray_count; i++)
            {
                if (enemyArray[i] == enemy)
                {
                    enemyArray_count--;
                    if (i != enemyArray_count)
                        enemyArray[i] = enemyArray[enemyArray_count];

                    enemyArray[enemyArray_count] = null;
                    break;
                }
            }

            // Removeing enemies from the physics manager before they are killed can cause a crash
            // if the cause of the removal is being used by another enemy (the health bosses xD)
            if ( Game.PhysicsManager.Contains(enemy) == true )
            {
                Game.PhysicsManager.RemoveObj(enemy);
            }
        }

        // This is the price you pay for those fancy factory method.
        // This lacks generic value... if you add a different type of enemy in the create
        // AddEnemyWithPool... you also need to add it here
        public int PreloadEnemy(EnemyType enemyType, Vector2 position)
        {
            // Creates an enemy, loads its content synchronously, and leaves it dormant at the
            // given position: inactive, invisible, not collidable and camera-shy. Because the
            // object is new, AddEnemy appends it, so enemyArray_count - 1 is its slot. That index
            // is what ActivateEnemy(int, bool) expects later.
            EnemyObj enemy = CreateEnemyObj(enemyType);

            foreach (Object obj in enemy.LoadContent())
            {

            }
            enemy.Initialize();
            enemy.isCameraShy = true;
            enemy.Active = false;
            enemy.Visible = false;
            enemy.Collidable = false;
            enemy.forceDraw = false;
            enemy.Position = position;
            enemy.isSpawning = false;
            this.AddEnemy(enemy);

            return enemyArray_count - 1;
        }


        // This is the price you pay for those fancy factory method.
        public void ActivateEnemy(int index, bool animate)
        {
            // Index-based activation for preloaded enemies. The assert catches a stale index that
            // now points at a killed enemy.
            EnemyObj enemy = enemyArray[index];

            CDGDebug.Assert(!enemy.IsKilled, "Cannot activate killed enemy. You screwed up the indices somehow");

            ActivateEnemy(enemy, animate);
        }

        // Pre/side animate trickery. To emulate attached-to-button spawn behavior
        public void ActivateEnemyLocal(EnemyObj enemy, bool animate)
        {
            // Temporarily marks the current RPC as ActivateEnemy so the ownership guard in
            // ActivateEnemy lets a non-master through. The previous value is restored afterwards,
            // so the caller's RPC context survives.
            RPC cr = Net.CurrentRPC;
            Net.CurrentRPC = RPC.ActivateEnemy;
            ActivateEnemy(enemy, animate);
            Net.CurrentRPC = cr;
        }

        /// <summary>
        /// Don't call this method unless you are also the "owner" of the enemy (ie master can call for any enemy, clients can only call for enemies they own)
        /// </summary>
        public void ActivateEnemy(EnemyObj enemy, bool animate)
        {
            // Clients run activation only while handling an ActivateEnemy RPC; the master always
            // runs it. ActivateEnemyLocal and ActivateEnemyRP set Net.CurrentRPC so they pass this
            // check.
            if (!Lobby.IsMaster && Net.CurrentRPC != RPC.ActivateEnemy)
            {
                return;
            }

            if (enemy == null) {
                throw new Exception("Trying to activate non-existent enemy, probably NET fault");
            }

            // The enemy's values are passed before any flag below changes, so reset and the other
            // fields are sent with their pre-activation values.
            Net.Master.ActivateEnemy(enemy.n_id, enemy.level, enemy.Position, animate, enemy.reset, enemy.isResourcePooled, enemy.IsKilled, enemy.forceCameraBounds, enemy.isScripted);

            enemy.reset = false;
            enemy.forceDraw = true;
            enemy.isSpawning = true;
            enemy.isCameraShy = false;

            // Only non-pooled enemies take the manager's current rotation mode here; pooled
            // minions received theirs in PreActivateRPEnemy. SetEnemyShieldState only chooses
            // enemy.shieldToApply, and ApplyShield is what puts the shield on.
            if (enemy.isResourcePooled == false)
            {
                enemy.shieldRotationType = shieldRotationType;
                SetEnemyShieldState(enemy);
            }

            EnemySpawnAnimator.SpawnEnemy(enemy, animate);
        }

        /// <summary>
        /// Reports whether collidingObj's shadow is within 50 units of another zone enemy, or of
        /// any live player class. The enemy must be alive, active or spawning, and not dying.
        /// Example: shadows at (0, 0) and (30, 40) are exactly 50 apart, so they count as
        /// colliding.
        /// </summary>
        private bool CollidingWithCharObjCheck(CharacterObj collidingObj, ArenaZone zone)
        {
            foreach (EnemyObj obj in zone.enemyList)
            {
                if (collidingObj != obj)
                {
                    if (obj.IsKilled == false)
                    {
                        if (obj.Active == true || obj.isSpawning == true)
                        {
                            if (obj.State != CharacterState.Dying
                            && CDGMath.DistanceBetweenPts(collidingObj.shadowPosition, obj.shadowPosition) <= 50.0f)
                            {
                                return true;
                            }
                        }
                    }
                }

            }

            PlayerManager playerManager = Game.PlayerManager;

            for (int i = 0, end = playerManager.activePlayerArray_count; i < end; i++)
            {
                PlayerObj p = playerManager.activePlayerArray[i];
                PlayerClassObj obj = p.currentPlayerClass;
                if (!obj.IsKilled)
                {
                    if (CDGMath.DistanceBetweenPts(collidingObj.shadowPosition, obj.shadowPosition) <= 50.0f)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Kills through the normal death path instead of KillEnemy: health goes to zero, actions
        /// stop, and a knockdown starts. A hit-effect sprite is placed at the enemy's position with
        /// its layer 0.001 above the enemy's and locked, so it draws over that enemy. It plays with
        /// AnimationSpeed 1/30 at scale 2.
        /// </summary>
        public void KnockdownKillEnemy(EnemyObj enemy)
        {
            enemy.CurrentHealth = 0.0f;
            enemy.StopAllActions();
            enemy.Knockdown(null);
            BrawlerSpriteObj sprite = Game.SpriteManager.GetLayeredSprite("PlayerHitEffect_Sprite");
            sprite.Position = enemy.Position;
            float currLayer = enemy.Layer;
            sprite.Layer = currLayer + .001f;
            sprite.lockLayer = true;
            sprite.AnimationSpeed = 1f / 30f;
            sprite.Scale = new Vector2(2, 2);
            sprite.PlayAnimation();
        }

        /// <summary>
        /// Hides and disables the enemy at once, but defers its physics removal to the next Update,
        /// which empties the queue. A pooled minion gives its summonValue back to the enemy that
        /// summoned it (its target). This undoes the addition made in PreActivateRPEnemy, so that
        /// summoner can spend the budget again in SpawnRPEnemies. The object itself stays in
        /// enemyArray.
        /// </summary>
        public void KillEnemy(EnemyObj enemy)
        {
            if (enemy.PhysicsManager != null)
            {
                m_enemiesToRemoveFromPhysicsManager.Add(enemy);
            }

            enemy.Collidable = false;
            enemy.Visible = false;
            enemy.Active = false;
            enemy.IsKilled = true;
            enemy.forceDraw = false;

            if (enemy.isResourcePooled == true && enemy.target != null)
            {
                EnemyObj targetEnemy = enemy.target as EnemyObj;

                if (targetEnemy != null)
                    targetEnemy.currentRPEnemySummonValue -= enemy.summonValue;
            }

            // all status effects should be removed now after the enemy is dead
            enemy.RemoveAllStatusEffects(true);

            // Only killCountable enemies count, and only after StartCountingKills has run.
            if (m_countKills)
            {
                if (enemy.killCountable)
                    m_numCountedKills++;
            }
        }

        /// <summary>
        /// Same steps as KillEnemy, but without adding to the counted kills.
        /// </summary>
        public void KillEnemyDontCount(EnemyObj enemy)
        {
            if (enemy.PhysicsManager != null)
            {
                m_enemiesToRemoveFromPhysicsManager.Add(enemy);
            }

            enemy.Collidable = false;
            enemy.Visible = false;
            enemy.Active = false;
            enemy.IsKilled = true;
            enemy.forceDraw = false;

            if (enemy.isResourcePooled == true && enemy.target != null)
            {
                EnemyObj targetEnemy = enemy.target as EnemyObj;

                if (targetEnemy != null)
                    targetEnemy.currentRPEnemySummonValue -= enemy.summonValue;
            }

            // all status effects should be removed now after the enemy is dead
            enemy.RemoveAllStatusEffects(true);
        }

        /// <summary>
        /// Per-frame step. It counts killed entries and updates live active ones in the arena's
        /// current and global list, then flushes the physics removals queued by KillEnemy and
        /// KillEnemyDontCount. Enemies killed during another enemy's Update are therefore removed
        /// later in this same call, after the loop. With no arena screen, no enemy updates and the
        /// kill total becomes 0.
        /// </summary>
        public void Update(float elapsedSeconds)
        {
            int numKilled = 0;

            var arenaScreen = Game.ScreenManager.arenaScreen;
            if (arenaScreen != null)
            {
                for ( int i = 0, end = arenaScreen.currentAndGlobalEnemyArray_count; i < end; i++ )
                {
                    EnemyObj enemy = arenaScreen.currentAndGlobalEnemyArray[i];
                    // isNotEnemy entries are left out of the kill total, but any active, live
                    // entry is still updated.
                    if (enemy.IsKilled == true && enemy.isNotEnemy == false)
                        numKilled++;

                    if (enemy.Active == true && enemy.IsKilled == false)
                        enemy.Update(elapsedSeconds);
                }
            }

            foreach (EnemyObj enemy in m_enemiesToRemoveFromPhysicsManager)
            {
                Game.PhysicsManager.RemoveObj(enemy);
            }
            m_enemiesToRemoveFromPhysicsManager.Clear();

            m_totalEnemiesKilled = numKilled;
        }

        /// <summary>
        /// Stores on the enemy two nearest neighbours, measured between AbsPositions. The first is
        /// the nearest other active, live entry that is not isNotEnemy; the second is the nearest
        /// active, live player class. Either is null when nothing qualifies. Ties keep the earlier
        /// candidate, because only a strictly smaller distance replaces it.
        /// </summary>
        public void FindClosestCharacters(EnemyObj enemy, ArenaScreen arenaScreen)
        {
            float closestDistance = int.MaxValue;
            EnemyObj closestObj = null;

            for (int i = 0, end = arenaScreen.currentAndGlobalEnemyArray_count; i < end; i++)
            {
                EnemyObj foundObj = arenaScreen.currentAndGlobalEnemyArray[i];
                if (foundObj != enemy)
                {
                    if (foundObj.Active == true && foundObj.IsKilled == false && foundObj.isNotEnemy == false)
                    {
                        float dist = Math.Abs(CDGMath.DistanceBetweenPts(enemy.AbsPosition, foundObj.AbsPosition));

                        if (dist < closestDistance)
                        {
                            closestDistance = dist;
                            closestObj = foundObj;
                        }
                    }
                }
            }

            enemy.closestEnemyObj = closestObj;

            closestDistance = int.MaxValue;
            PlayerClassObj closestPlayerObj = null;

            PlayerManager playerManager = Game.PlayerManager;
            for (int i = 0, end = playerManager.activePlayerArray_count; i < end; i++ )
            {
                PlayerObj p = playerManager.activePlayerArray[i];
                PlayerClassObj foundObj = p.currentPlayerClass;

                if (foundObj != null && foundObj.Active == true && foundObj.IsKilled == false)
                {
                    float dist = Math.Abs(CDGMath.DistanceBetweenPts(enemy.AbsPosition, foundObj.AbsPosition));

                    if (dist < closestDistance)
                    {
                        closestDistance = dist;
                        closestPlayerObj = foundObj;
                    }
                }
            }

            enemy.closestPlayerClassObj = closestPlayerObj;
        }

        /// <summary>
        /// Restarts counted kills at zero and turns counting on; counting stays on from here.
        /// </summary>
        public void StartCountingKills()
        {
            m_numCountedKills = 0;

            m_countKills = true;
        }

        /// <summary>
        /// Ends the fight for every enemy in the arena's current and global list. Every entry that
        /// is neither isNotEnemy nor a chest is flagged killOnSpawn, so ones still spawning die
        /// when they arrive. Active or dying ones with health left are then either removed at once
        /// through KillEnemy or knocked down with the same hit effect as KnockdownKillEnemy.
        /// </summary>
        public void KillAllEnemies(bool overrideDeathAnimation)
        {

            var arenaScreen = Game.ScreenManager.arenaScreen;
            if (arenaScreen != null)
            {
                for (int i = 0; i < arenaScreen.currentAndGlobalEnemyArray_count; i++ )
                {
                    EnemyObj obj = arenaScreen.currentAndGlobalEnemyArray[i];
                    // The is test also matches any type derived from Chest_Basic.
                    if (!obj.isNotEnemy && !(obj is Chest_Basic))
                    {
                        obj.killOnSpawn = true;
                    }

                    if (obj.Active == true || obj.State == CharacterState.Dying)
                    {
                        // Requiring health above zero and not already killed keeps a second call
                        // from killing the same enemy again.
                        if (obj.isNotEnemy == false && obj.CurrentHealth > 0 && obj.IsKilled == false)
                        {
                            if (overrideDeathAnimation)
                            {
                                KillEnemy(obj);
                            }
                            else
                            {
                                obj.CurrentHealth = 0.0f;
                                obj.StopAllActions();
                                obj.Knockdown(null);
                                BrawlerSpriteObj sprite = Game.SpriteManager.GetLayeredSprite("PlayerHitEffect_Sprite");
                                sprite.Position = obj.Position;
                                float currLayer = obj.Layer;
                                sprite.Layer = currLayer + .001f;
                                sprite.lockLayer = true;
                                sprite.AnimationSpeed = 1f / 30f;
                                sprite.Scale = new Vector2(2, 2);
                                sprite.PlayAnimation();
                            }
                        }
                    }
                } 
            }
        }

        /// <summary>
        /// Flags killOnSpawn on the enemy at each index stored in list listIndex, which is the
        /// first copy of each variant. A list number that has not been handed out yet does nothing.
        /// </summary>
        public void KillAllRPEnemies(int listIndex, int rpSpawnAmount = RP_ENEMY_SPAWN_AMOUNT)
        {
            // the RP index has len > 0
            if (listIndex < rpEnemyIndexArray_count_count)
            {
                // Example: list 1 holding two variants reads entries 2048 and 2049.
                int idx = listIndex * 2048;
                int end = rpEnemyIndexArray_count[listIndex] + idx;
                while (idx < end)
                {
                    int findex = rpEnemyIndexArray[idx];
                    EnemyObj enemy = enemyArray[findex];
                    enemy.killOnSpawn = true;

                    ++idx;
                }
            }
        }

        /// <summary>
        /// Stuns every active, live enemy in the arena list that still has health. Its actions
        /// stop, StunEnemy runs, Dizzy is applied for duration, and the same hit effect as
        /// KnockdownKillEnemy plays.
        /// </summary>
        public void StunAllEnemies(float duration)
        {
            var arenaScreen = Game.ScreenManager.arenaScreen;
            if (arenaScreen != null)
            {
                for (int i = 0; i < arenaScreen.currentAndGlobalEnemyArray_count; i++ )
                {
                    EnemyObj obj = arenaScreen.currentAndGlobalEnemyArray[i];
                    if (obj.Active == true && obj.isNotEnemy == false && obj.CurrentHealth > 0 && obj.IsKilled == false)
                    {
                        obj.StopAllActions();
                        obj.StunEnemy(null);
                        obj.ApplyStatusEffect(null, StatusEffect.Dizzy, duration, true);
                        BrawlerSpriteObj sprite = Game.SpriteManager.GetLayeredSprite("PlayerHitEffect_Sprite");
                        sprite.Position = obj.Position;
                        float currLayer = obj.Layer;
                        sprite.Layer = currLayer + .001f;
                        sprite.lockLayer = true;
                        sprite.AnimationSpeed = 1f / 30f;
                        sprite.Scale = new Vector2(2, 2);
                        sprite.PlayAnimation();
                    }
                }
            }
        }

        /// <summary>
        /// Layer-sorted copy filled by SortEnemyUIs and read by DrawEnemyHUDs. m_uiHelperStack
        /// holds the lo/hi pairs for the sort's explicit stack.
        /// </summary>
        public LazyArray<EnemyObj> m_uiHelperArray;
        public LazyArray<int> m_uiHelperStack;
        private int m_uiHelperArray_count = 0;

        /// <summary>
        /// Enemies waiting for physics removal. KillEnemy and KillEnemyDontCount fill it, and
        /// Update empties it.
        /// </summary>
        private List<EnemyObj> m_enemiesToRemoveFromPhysicsManager;

        /// <summary>
        /// Next checkpointID that AddEnemy hands out; ClearEnemyList resets it to 0.
        /// </summary>
        private uint m_checkpointIDCounter;

        /// <summary>
        /// The enemyArray parameter shadows the field, so this sorts the caller's array, not the
        /// manager's. It copies the first len entries into m_uiHelperArray and nulls any leftovers
        /// from a longer previous call. It then sorts them ascending by Layer with an in-place
        /// quicksort driven by an explicit stack instead of recursion. Entries with equal layers
        /// may swap places.
        /// </summary>
        public void SortEnemyUIs(EnemyObj[] enemyArray, int len)
        {
            for (int i = 0; i < len; i++)
            {
                m_uiHelperArray[i] = enemyArray[i];
            }

            if (m_uiHelperArray_count > len)
            {
                for (int i = len; i < m_uiHelperArray_count; i++)
                {
                    m_uiHelperArray[i] = null;
                }
            }
            m_uiHelperArray_count = len;

            if (m_uiHelperArray_count > 0)
            {
                // The whole range 0 to len - 1 is pushed as lo, then hi. Each pop reads hi first,
                // so every push must keep that order.
                int stackTop = -1;
                m_uiHelperStack[++stackTop] = 0;
                m_uiHelperStack[++stackTop] = m_uiHelperArray_count - 1;

                while (stackTop >= 0)
                {
                    int hi = m_uiHelperStack[stackTop--];
                    int lo = m_uiHelperStack[stackTop--];

                    // Lomuto partition with the last element as pivot: every entry with a smaller
                    // Layer moves to the front, then the pivot lands just after them. Example:
                    // layers 0.5, 0.2, 0.9, 0.1 use pivot 0.1; nothing is smaller, so it swaps
                    // into slot 0 and only range 1 to 3 is pushed. That pass uses pivot 0.5, keeps
                    // 0.2 before it, and ends with 0.1, 0.2, 0.5, 0.9.
                    int i = lo - 1;

                    // this is for less indirection
                    // and minimizing sqrt funcs.
                    // especially cause we are optimizing for killer enemies
                    float pivot = m_uiHelperArray[hi].Layer;

                    for (int j = lo; j <= hi - 1; j++)
                    {
                        if (m_uiHelperArray[j].Layer < pivot)
                        {
                            i++;
                            var tempObj = m_uiHelperArray[j];
                            m_uiHelperArray[j] = m_uiHelperArray[i];
                            m_uiHelperArray[i] = tempObj;
                        }
                    }

                    i++;

                    var temp = m_uiHelperArray[hi];
                    m_uiHelperArray[hi] = m_uiHelperArray[i];
                    m_uiHelperArray[i] = temp;

                    // Only ranges with at least two elements are pushed, because a one-element
                    // side is already in place.
                    if (i - 1 > lo)
                    {
                        m_uiHelperStack[++stackTop] = lo;
                        m_uiHelperStack[++stackTop] = i - 1;
                    }

                    if (i + 1 < hi)
                    {
                        m_uiHelperStack[++stackTop] = i + 1;
                        m_uiHelperStack[++stackTop] = hi;
                    }
                }
            }
        }

        /// <summary>
        /// Ascending comparison by Layer, in the shape a Comparison&lt;T&gt; sort expects. The
        /// GameObj overload does the same for any game object.
        /// </summary>
        protected int SortByLayer(EnemyObj obj1, EnemyObj obj2)
        {
            if (obj1.Layer > obj2.Layer)
            {
                return 1;
            }
            else if (obj1.Layer < obj2.Layer)
            {
                return -1;
            }

            return 0;
        }

        protected int SortByLayer(GameObj obj1, GameObj obj2)
        {
            if (obj1.Layer > obj2.Layer)
            {
                return 1;
            }
            else if (obj1.Layer < obj2.Layer)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Draws enemy UIs in the order SortEnemyUIs left, so that sort must run first in the
        /// frame; higher layers draw later, on top. The trailer flags hide everything. Arrow
        /// indicators are drawn only when a host exists and has not turned them off.
        /// </summary>
        public void DrawEnemyHUDs(Camera2D camera, float elapsedSeconds)
        {   
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            if (TrailerEV.hideGameUI || TrailerEV.hideEnemies )
                return;

            for (int i = 0; i < m_uiHelperArray_count; i++)
            {
                EnemyObj currEnemy = m_uiHelperArray[i];

                if (currEnemy.isNotEnemy == false)
                {
                    if (currEnemy.Active == true && currEnemy.Visible == true)
                    {
                        currEnemy.DrawUIs(camera, elapsedSeconds);

                        if (currEnemy.displayArrowIndicator == true && hostPlayer != null)
                        {
                            if (hostPlayer.disableArrowIndicators == false)
                            {
                                // Arrow positions are kept in world space. Each one is shifted by
                                // the camera's top-left, scaled by zoom, offset by inAirOffset,
                                // drawn, and then restored. Example: world (500, 300), top-left
                                // (400, 200) and zoom 2 give (200, 200) before the offset.
                                // Restoring the position keeps the next frame from converting an
                                // already converted value.
                                Vector2 temp = currEnemy.arrowIndicator.Position;
                                // Now needs to be in non-world, relative space.
                                currEnemy.arrowIndicator.Position -= camera.RelTopLeftCorner;
                                currEnemy.arrowIndicator.Position *= camera.Zoom;
                                currEnemy.arrowIndicator.Position += currEnemy.inAirOffset;
                                currEnemy.arrowIndicator.Draw(camera, elapsedSeconds);
                                currEnemy.arrowIndicator.Position = temp;



                                temp = currEnemy.arrowTargetIndicator.Position;
                                // Now needs to be in non-world, relative space.
                                currEnemy.arrowTargetIndicator.Position -= camera.RelTopLeftCorner;
                                currEnemy.arrowTargetIndicator.Position *= camera.Zoom;
                                currEnemy.arrowTargetIndicator.Position += currEnemy.inAirOffset;
                                currEnemy.arrowTargetIndicator.Draw(camera, elapsedSeconds);
                                currEnemy.arrowTargetIndicator.Position = temp;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empties enemyArray, optionally disposing each enemy, and restarts checkpoint IDs at 0.
        /// RP lists are not reset here, and their stored indices keep pointing at slots that are
        /// now empty. ClearRPEnemyIndexList is the call that drops them.
        /// </summary>
        public void ClearEnemyList(bool disposeEnemies)
        {
            for (int i = 0; i < enemyArray_count; i++)
            {
                if (disposeEnemies == true)
                {
                    enemyArray[i].Dispose();
                }

                enemyArray[i] = null;
            }

            enemyArray_count = 0;

            m_checkpointIDCounter = 0;
        }

        /// <summary>
        /// Builds a new RP list and returns its number. For each type, rpSpawnAmount new copies are
        /// appended back to back, and the index of the first copy is recorded so GetFreeRPEnemy can
        /// search from there. Example: types A and B with 5 copies each and 10 enemies already
        /// present put A in slots 10 to 14 and B in 15 to 19, record 10 and 15, and set the list's
        /// count to 2. Every copy is loaded, initialized, left dormant and marked resource pooled.
        /// </summary>
        public int GenerateRPEnemies(List<EnemyType> enemyTypes, int rpSpawnAmount = RP_ENEMY_SPAWN_AMOUNT)
        {
            int startIndex = rpEnemyIndexArray_count_count;
            int rpIndicesIdx = startIndex * 2048;

            // The list number is claimed before any enemy is created, so the next call uses the
            // following block of 2048 entries.
            rpEnemyIndexArray_count_count++;
            LazyArray<EnemyObj> groupList = new LazyArray<EnemyObj>();
            int spawnIndex = 0;
            int max = 0;
            foreach (EnemyType enemyType in enemyTypes)
            {
                spawnIndex = 0;
                for (int i=0; i<rpSpawnAmount; i++)
                {
                    // We can load the shields in the zone start.
                    EnemyObj enemy = CreateEnemyObj(enemyType);

                    AddEnemy(enemy);

                    groupList[spawnIndex++] = enemy;

                    // Only the first copy's index is stored; the other copies are reached by
                    // offset, so the copies must stay contiguous in enemyArray.
                    if (i == 0)
                    {
                        rpEnemyIndexArray[rpIndicesIdx++] = enemyArray_count - 1;
                    }
                }

                if (spawnIndex > max)
                    max = spawnIndex;

                for (int i=0; i<spawnIndex; i++)
                {
                    EnemyObj enemy = groupList[i]; 

                    // This stuff happens only once per variant... so we can afford it for now.
                    foreach (Object obj in enemy.LoadContent()) {

                    }

                    enemy.Initialize();
                    
                    enemy.isCameraShy = true;
                    enemy.Active = false;
                    enemy.Visible = false;
                    enemy.Collidable = false;
                    enemy.forceDraw = false;
                    enemy.isSpawning = false;
                    enemy.isResourcePooled = true;
                }
            }

            // groupList is reused for every type, so slots up to the largest group are cleared
            // here.
            for (int i = 0; i < max; i++ )
            {
                groupList[i] = null;
            }
            groupList = null;

            // rpIndicesIdx advanced once per type, so this difference is the number of variants in
            // the list.
            rpEnemyIndexArray_count[startIndex] = (rpIndicesIdx - startIndex * 2048);

            return startIndex;
        }


        /// <summary>
        /// Forgets all RP lists by zeroing their counts. The enemies themselves stay in enemyArray,
        /// and the next GenerateRPEnemies call starts again at list 0.
        /// </summary>
        public void ClearRPEnemyIndexList()
        {
            for (int i=0; i<rpEnemyIndexArray_count_count; i++)
            {
                rpEnemyIndexArray_count[i] = 0;
            }
            rpEnemyIndexArray_count_count = 0;
        }

        /// <summary>
        /// Spends a summon budget on random variants from list listIndex and schedules their copies
        /// to spawn around source; only the master runs it. The budget is summonValue scaled by the
        /// player-count tables and the new game plus tier, and it is also capped by what source may
        /// still summon. Each pick gets a required player count from how far the running total has
        /// reached through four thresholds. Picks are then placed and handed to PreActivateRPEnemy
        /// with growing delays.
        /// </summary>
        public void SpawnRPEnemies(int listIndex, EnemyObj source, float summonValue, int summonLevelDifference, Vector2 summonPosOffset, ShieldRotationType shieldType = ShieldRotationType.None, float shieldShatterPercent = 0.0f, EnemySpawnAnimType animType = EnemySpawnAnimType.Summon, int rpSpawnAmount = RP_ENEMY_SPAWN_AMOUNT, bool disableSummonValueMod = false, Action<EnemyObj> fixup = null)
        {
            // We dont want a client controlling this func as its just too complicated to be deterministic for now.
            if (Lobby.IsMaster == false)
                return;

            int currIndex = listIndex * 2048;
            int startIndex = currIndex;
            int groupCount = rpEnemyIndexArray_count[listIndex];

            // Picks remove unaffordable variants from this copy, so the stored list stays intact
            // for later calls.
            for (int i = 0; i < groupCount; i++)
            {
                m_minionListClone[i] = rpEnemyIndexArray[currIndex++];
            }
            m_minionListClone_count = groupCount;

            // NOTE:
            // If you need a list of enemy variants that are guaranteed to only have one or two of them at any given moment,
            // just make those variants fight amongst each other for the spawners.

            // another note: Might want to order these enemies by "spooling" to make spawning minions somewhat more organized/balanced.

            m_minionsToSpawn_count = 0;

            // forcedNumActivePlayers - 1 indexes the EV tables below, so it is expected to be at
            // least 1 and within the tables' length.
            int playerMod = Game.PlayerManager.forcedNumActivePlayers;

            float tierMod = 1.0f;
            PlayerObj hostPlayerObj = Game.PlayerManager.hostPlayer;
            if (hostPlayerObj != null)
            {
                // Example: new game plus 2 gives a tier multiplier of 1 + 0.75 × 2 = 2.5.
                tierMod = 1.0f + (0.75f * (float)hostPlayerObj.newGamePlusCount);
            }

            int count1 = 0;
            int count2 = 0;
            int count3 = 0;
            int count4 = 0;

            float currSummonValue = 0f;

            // Four cumulative thresholds, one per required player count, each built from
            // summonValue with the tables for that count. On new game plus they are scaled by the
            // tier, raised by 0.75 per cycle, and capped by NGPlusEV.NGPLUS_MAX_SUMMON_VALUE.
            float summonValue1 = summonValue;
            float summonValue2 = summonValue;
            float summonValue3 = summonValue;
            float summonValue4 = summonValue;

            summonValue1 *= EnemyEV.SUMMON_VALUE_MOD[0];
            summonValue2 *= EnemyEV.SUMMON_VALUE_MOD[1];
            summonValue3 *= EnemyEV.SUMMON_VALUE_MOD[2];
            summonValue4 *= EnemyEV.SUMMON_VALUE_MOD[3];

            summonValue1 += EnemyEV.SUMMON_VALUE_ADD[0];
            summonValue2 += EnemyEV.SUMMON_VALUE_ADD[1];
            summonValue3 += EnemyEV.SUMMON_VALUE_ADD[2];
            summonValue4 += EnemyEV.SUMMON_VALUE_ADD[3];

            if (hostPlayerObj != null)
            {
                if (hostPlayerObj.newGamePlusCount > 0)
                {
                    float addValue = 0.75f * (float)hostPlayerObj.newGamePlusCount;
                    summonValue1 *= tierMod;
                    summonValue2 *= tierMod;
                    summonValue3 *= tierMod;
                    summonValue4 *= tierMod;

                    summonValue1 += addValue;
                    summonValue2 += addValue;
                    summonValue3 += addValue;
                    summonValue4 += addValue;

                    if (summonValue1 > NGPlusEV.NGPLUS_MAX_SUMMON_VALUE[0])
                        summonValue1 = NGPlusEV.NGPLUS_MAX_SUMMON_VALUE[0];
                    if (summonValue2 > NGPlusEV.NGPLUS_MAX_SUMMON_VALUE[1])
                        summonValue2 = NGPlusEV.NGPLUS_MAX_SUMMON_VALUE[1];
                    if (summonValue3 > NGPlusEV.NGPLUS_MAX_SUMMON_VALUE[2])
                        summonValue3 = NGPlusEV.NGPLUS_MAX_SUMMON_VALUE[2];
                    if (summonValue4 > NGPlusEV.NGPLUS_MAX_SUMMON_VALUE[3])
                        summonValue4 = NGPlusEV.NGPLUS_MAX_SUMMON_VALUE[3];
                }
            }
            // The budget actually spent: summonValue times the current player count's table entry
            // and the tier, plus that count's add-on. disableSummonValueMod uses summonValue
            // unchanged.
            float totalSummonValue = summonValue * EnemyEV.SUMMON_VALUE_MOD[playerMod - 1] * tierMod;
            totalSummonValue += EnemyEV.SUMMON_VALUE_ADD[playerMod - 1];

            if (disableSummonValueMod == true)
            {
                totalSummonValue = summonValue;
            }

            // Cheapest variant cost, read from the first copy of each variant; the loop stops once
            // either budget falls below it.
            float lowestVal = float.MaxValue;

            for (int i = startIndex; i < currIndex; i++ )
            {
                int enemyIndex = rpEnemyIndexArray[i];
                EnemyObj currEnemy = Game.EnemyManager.enemyArray[enemyIndex];

                if (currEnemy.summonValue <= lowestVal)
                    lowestVal = currEnemy.summonValue;
            }

            float enemyMaxSummonVal = EnemyEV.RP_ENEMY_MAX_SUMMON_VALUE_ADD[playerMod - 1];

            // The summoner's remaining headroom: its maximum plus a player-count bonus, minus what
            // its live minions already hold. PreActivateRPEnemy and KillEnemy keep that held
            // amount up to date.
            float enemyMaxSummonCount = source.maxRPEnemySummonValue + enemyMaxSummonVal - source.currentRPEnemySummonValue;


            while (totalSummonValue >= lowestVal && enemyMaxSummonCount >= lowestVal)
            {
                //Should be deterministic on client (where lobby power==0) and master 
                var rand = cs.Blit.RNG.get(285);
                // A variant that fits neither budget is swap-removed from the copy and another
                // draw is made. One that fits is charged against both budgets and queued, so the
                // same variant can be queued several times.
                int index = rand.RandomInt(0, m_minionListClone_count - 1);
                int enemyIndex = m_minionListClone[index];

                // then just iterate through this group till we get a sum worthy of meeting the summon value limit.
                float enemyVal = Game.EnemyManager.enemyArray[enemyIndex].summonValue;
                
                if (enemyVal > totalSummonValue || enemyVal > enemyMaxSummonCount)
                {
                    m_minionListClone_count--;
                    if (index < m_minionListClone_count)
                    {
                        m_minionListClone[index] = m_minionListClone[m_minionListClone_count];
                    }
                    continue;
                }

                totalSummonValue -= enemyVal;
                enemyMaxSummonCount -= enemyVal;
                m_minionsToSpawn[m_minionsToSpawn_count++] = enemyIndex;

                currSummonValue += enemyVal;

                // Example: thresholds of 4, 8 and 12 with four picks costing 3 give running totals
                // 3, 6, 9 and 12, so count1 = 1, count2 = 1, count3 = 2 and count4 = 0.
                if (currSummonValue <= summonValue1)
                {
                    count1++;
                }
                else if (currSummonValue <= summonValue2)
                {
                    count2++;
                }
                else if (currSummonValue <= summonValue3)
                {
                    count3++;
                }
                else
                {
                    count4++;
                }
            }

            // Prefix sums turn the counts into boundaries, so the example becomes 1, 2, 4, 4. In
            // the spawn loop the first minion then needs 1 player, the second 2, and the third and
            // fourth 3.
            count2 += count1;
            count3 += count2;
            count4 += count3;

            float spawnDelay = 0.0f;

            int currCount = 0;

            // Update the shield rotation type.
            if (shieldType == ShieldRotationType.SwitchOne ||
                shieldType == ShieldRotationType.SwitchTwo ||
                shieldType == ShieldRotationType.Switch)
            {
                // For the Switch modes the manager's mode is replaced and the shared indices
                // advance once for this wave. Every minion of the wave that reads SwitchOne or
                // SwitchTwo therefore shares one class slot.
                this.shieldRotationType = shieldType;
                IncrementShieldRotationIndices();
            }

            CDGRect zoneRect = Game.ScreenManager.arenaScreen.currentZone.zoneRect.ToCDGRect();

            for (int i = 0; i < m_minionsToSpawn_count; i++)
            {
                int enemyIndex = m_minionsToSpawn[i];
                // PreActivateRPEnemy marks the chosen copy as spawning before the next iteration,
                // so a variant picked twice gets two different copies. Once all rpSpawnAmount
                // copies are busy, further picks of it are skipped with a console message.
                EnemyObj enemy = Game.EnemyManager.GetFreeRPEnemy(enemyIndex, rpSpawnAmount);

                if (enemy != null && enemy.Active == false)
                {
                    // Random angle in degrees, and a distance between summonPosOffset.X and
                    // summonPosOffset.Y.
                    float angle = cs.Blit.RNG.get(286).RandomFloat(0.0f, 360.0f);
                    float dist = cs.Blit.RNG.get(287).RandomFloat(summonPosOffset.X, summonPosOffset.Y);

                    // Computes atan(tan(angle) / k), where k is the constant used again below.
                    // atan alone returns a value between -90 and 90 degrees, so angles over 90 are
                    // moved by π. The offset is then (dist·cos β, k·dist·sin β), a point on an
                    // ellipse squashed vertically by k, and it is added to the source's shadow
                    // position.
                    double beta = Math.Atan(dist * Math.Tan(angle * Math.PI / 180.0) / (dist * 0.377358496f));

                    // correct quad 2, 3
                    if (angle > 90f)
                        beta += Math.PI;
                    else if (angle < -90f)
                        beta -= Math.PI;


                    // depth correction
                    Vector2 pos = new Vector2((float)(dist * Math.Cos(beta)), (float)(dist * 0.377358496f * Math.Sin(beta)));

                    enemy.Position = source.shadowPosition + pos;

                    // A coordinate outside the zone rectangle is pulled back to 50 units inside
                    // that edge: with Left at 0, an X of -20 becomes 50.
                    if (enemy.X < zoneRect.Left)
                        enemy.X = zoneRect.Left + 50f;

                    if (enemy.X > zoneRect.Right)
                        enemy.X = zoneRect.Right - 50f;

                    if (enemy.Y < zoneRect.Top)
                        enemy.Y = zoneRect.Top + 50f;

                    if (enemy.Y > zoneRect.Bottom)
                        enemy.Y = zoneRect.Bottom - 50f;

                    // Until we figure out how to reorder spawns we'll do this.
                    spawnDelay += 0.3f;

                    // Delays grow by 0.3 per placed minion, so they run 0.3, 0.6, 0.9 and so on.
                    // currCount counts only minions actually placed, so skipped picks shift the
                    // required player counts of later ones.
                    if (currCount < count1)
                    {
                        enemy.requiredNumPlayers = 1;
                    }
                    else if (currCount < count2)
                    {
                        enemy.requiredNumPlayers = 2;
                    }
                    else if (currCount < count3)
                    {
                        enemy.requiredNumPlayers = 3;
                    }
                    else
                    {
                        enemy.requiredNumPlayers = 4;
                    }

                    // The optional fixup can adjust each minion before PreActivateRPEnemy reads
                    // its position and summonValue.
                    if (fixup != null)
                    {
                        fixup(enemy);
                    }

                    // We'll instead spawn after a delay.
                    PreActivateRPEnemy(source, enemy, enemy.Position, enemy.summonValue, animType, source.level - summonLevelDifference, enemy.requiredNumPlayers, shieldType, shieldShatterPercent, spawnDelay);


                    currCount++;
                }
                else
                {
                    Console.WriteLine("Cannot spawn resource pool enemy. Pool is out of items.");
                }
                
            }

            
        }

        /// <summary>
        /// Runs once the spawn delay has passed. It puts the minion in the current zone's enemy
        /// list and the arena's, then activates it with the RPC flag set so a client also passes
        /// the guard. Afterwards it sets the RPC back to None and registers the minion with physics
        /// if it is not there already.
        /// </summary>
        public void ActivateEnemyRP(EnemyObj enemy)
        {
            Game.ScreenManager.arenaScreen.currentZone.AddToEnemyList(enemy);
            Game.ScreenManager.arenaScreen.AddToCurrentEnemyList(enemy);
            Net.CurrentRPC = RPC.ActivateEnemy;
            ActivateEnemy(enemy, true);
            Net.CurrentRPC = RPC.None;
            this.AddToPhysicsManager(enemy);
        }

        /// <summary>
        /// Reserves a pooled copy and schedules its activation. Net.Master receives the raw
        /// arguments first; Reset then clears the copy before the spawn settings are written, so
        /// this order matters. isSpawning is set now so GetFreeRPEnemy skips this copy straight
        /// away, and killCountable false keeps minions out of kill counts. The summoner's running
        /// total grows by this summonValue until KillEnemy gives it back. ActivateEnemyRP is named
        /// by a string here, so renaming that method breaks the delayed call.
        /// </summary>
        public void PreActivateRPEnemy(EnemyObj source, EnemyObj enemy, Vector2 position, float summonValue, EnemySpawnAnimType animType, int enemyLevel, sbyte requiredNumPlayers, ShieldRotationType shieldRotationType, float shatterPercent, float spawnDelay)
        {
            Net.Master.PreActivateRPEnemy(source, enemy, position, summonValue, (byte)animType, enemyLevel, requiredNumPlayers, (byte)shieldRotationType, shatterPercent, spawnDelay);

            enemy.Reset(true, true);
            enemy.Position = position;
            enemy.spawnAnimType = animType;
            enemy.isSpawning = true;
            enemy.killCountable = false;
            enemy.target = source;
            enemy.isScripted = true;
            enemy.level = enemyLevel;
            enemy.summonValue = summonValue;
            enemy.requiredNumPlayers = requiredNumPlayers;
            enemy.shieldRotationType = shieldRotationType;
            enemy.shieldShatterPercent = shatterPercent;
            
            source.currentRPEnemySummonValue += enemy.summonValue;

            Tweener.Tween.RunFunction(spawnDelay, this, "ActivateEnemyRP", enemy);
        }
        


        /// <summary>
        /// Rebuilds the rotation list. Single player uses the host's current class and its other
        /// class, giving two entries; otherwise each active player adds its current class. The
        /// switch indices are reset before the list is filled, and randomize shuffles the list
        /// afterwards.
        /// </summary>
        public void CreateShieldRotationList(bool randomize)
        {
            m_shieldRotationArray_count = 0;
            ResetAllShieldSwitchIndices(randomize);

            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;

            // If single player, add both classes to the array.
            if (Game.PlayerManager.isSinglePlayer && hostPlayer != null)
            {
                m_shieldRotationArray[m_shieldRotationArray_count++] = hostPlayer.currentClassType;
                m_shieldRotationArray[m_shieldRotationArray_count++] = hostPlayer.GetOtherClassType();
                    
            }
            else
            {
                PlayerManager playerManager = Game.PlayerManager;
                for (int i=0, end = playerManager.activePlayerArray_count; i<end; i++)
                {
                    m_shieldRotationArray[m_shieldRotationArray_count++] = playerManager.activePlayerArray[i].currentClassType;
                }
            }

            if (randomize == true)
            {
                Shuffle(cs.Blit.RNG.get(288));
            }
        }

        // Knuth shuffle algorithm :: copy courtesy of http://stackoverflow.com/questions/273313/randomize-a-listt-in-c-sharp
        private void Shuffle(cs.Blit.RNG rng)
        {
            // Walks n from the last position down to 1, swapping slot n with a random slot k
            // between 0 and n - 1.
            int n = m_shieldRotationArray_count;
            while (n > 1)
            {
                n--;
                int k = rng.RandomInt(0, n - 1);
                ClassType value = m_shieldRotationArray[k];
                m_shieldRotationArray[k] = m_shieldRotationArray[n];
                m_shieldRotationArray[n] = value;
            }
        }

        /// <summary>
        /// Rebuilds a random rotation list, then re-rolls the shield of every active enemy in
        /// enemyArray that currently carries the shield of classType. Enemies whose mode is fixed
        /// to exactly that shield keep it. Rainbow enemies keep their mode but restart their
        /// sequence from a random slot, while all other modes switch to Random. Each re-rolled
        /// shield is applied at once through ApplyShield.
        /// </summary>
        public void ReShuffleEnemyShields(ClassType classType)
        {
            CreateShieldRotationList(true);

            var effect = StatusEffectEV.GetClassShieldType(classType);
            for (int i = 0; i < enemyArray_count; i++)
            {
                EnemyObj enemy = enemyArray[i];
                if (enemy.Active == true
                    && enemy.hasStatusEffect(effect) == true)
                {
                    bool shouldReapply = true;
                    switch (effect)
                    {
                        case StatusEffect.Shield_Engineer:
                            if (enemy.shieldRotationType == ShieldRotationType.Engineer)
                                shouldReapply = false;
                            break;
                        case StatusEffect.Shield_Fighter:
                            if (enemy.shieldRotationType == ShieldRotationType.Fighter)
                                shouldReapply = false;
                            break;
                        case StatusEffect.Shield_Sniper:
                            if (enemy.shieldRotationType == ShieldRotationType.Sniper)
                                shouldReapply = false;
                            break;
                        case StatusEffect.Shield_Tank:
                            if (enemy.shieldRotationType == ShieldRotationType.Tank)
                                shouldReapply = false;
                            break;
                    }

                    if (shouldReapply)
                    {
                        enemy.RemoveAllPlayerShields(false);
                        if (enemy.shieldRotationType != ShieldRotationType.Rainbow)
                            enemy.shieldRotationType = ShieldRotationType.Random;
                        else
                            enemy.rainbowShieldApplied = false;

                        SetEnemyShieldState(enemy);
                        this.ApplyShield(enemy);
                    }
                }
            }
        }

        /// <summary>
        /// Enemies aiming at this player's current class choose a new target through
        /// getTarget(TargetType.RandomPlayerObj).
        /// </summary>
        public void ReTargetEnemies(PlayerObj player)
        {
            for (int i = 0; i < enemyArray_count; i++)
            {
                EnemyObj enemy = enemyArray[i];
                if (enemy.Active == true && enemy.currentTarget == player.currentPlayerClass)
                {
                    enemy.currentTarget = enemy.getTarget(TargetType.RandomPlayerObj);
                }
            }
        }

        /// <summary>
        /// Without randomize, every index goes to 0. With it, each index is drawn independently
        /// from 0 to the list length minus one, and the SwitchTwo draw is remembered as its
        /// starting slot.
        /// </summary>
        public void ResetAllShieldSwitchIndices(bool randomize)
        {
            var rng = cs.Blit.RNG.get(289);

            if (randomize == false)
            {
                shieldSwitchIndex = 0;
                shieldSwitchOneIndex = 0;
                shieldSwitchTwoIndex = 0;
                shieldSwitchNotLastIndex = 0;
                m_startingShieldSwitchTwoIndex = 0;
                return;
            }
            int maxIndex = m_shieldRotationArray_count - 1;
            shieldSwitchIndex = rng.RandomInt(0, maxIndex);
            shieldSwitchOneIndex = rng.RandomInt(0, maxIndex);
            shieldSwitchTwoIndex = rng.RandomInt(0, maxIndex);
            shieldSwitchNotLastIndex = rng.RandomInt(0, maxIndex);

            m_startingShieldSwitchTwoIndex = shieldSwitchTwoIndex;
        }

        /// <summary>
        /// Advances the shared indices once per spawn wave. SwitchOne steps forward and wraps.
        /// SwitchTwo steps forward from its starting slot and back from any other slot, so it
        /// alternates between two slots: starting at 3 in a list of 4, it goes 3, 0, 3, 0. None
        /// re-randomizes every index, and Switch is advanced per enemy in SetEnemyShieldState
        /// instead.
        /// </summary>
        public void IncrementShieldRotationIndices()
        {
            switch (shieldRotationType)
            {
                case ShieldRotationType.SwitchOne:
                    shieldSwitchOneIndex++;
                    if (shieldSwitchOneIndex >= m_shieldRotationArray_count)
                        shieldSwitchOneIndex = 0;
                    break;
              case ShieldRotationType.SwitchTwo:

                    if (shieldSwitchTwoIndex != m_startingShieldSwitchTwoIndex)
                    {
                        shieldSwitchTwoIndex--;
                    }
                    else
                    {
                        shieldSwitchTwoIndex++;
                    }

                    if (shieldSwitchTwoIndex >= m_shieldRotationArray_count)
                        shieldSwitchTwoIndex = 0;

                    if (shieldSwitchTwoIndex < 0)
                        shieldSwitchTwoIndex = m_shieldRotationArray_count - 1;
                    break;
                case ShieldRotationType.None:
                    ResetAllShieldSwitchIndices(true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Chooses the shield an enemy should get and stores it in shieldToApply; ApplyShield
        /// applies it. A rotation list with one entry or none is rebuilt randomly first. isNotEnemy
        /// entries, chests and the None mode are left alone, and the fixed class modes set their
        /// shield directly.
        /// </summary>
        public void SetEnemyShieldState(EnemyObj enemy)
        {
            // If it never got activated cause it died and is resource pooled.
            if (m_shieldRotationArray_count <= 1)
                CreateShieldRotationList(true);
            


            if ( enemy.isNotEnemy == true || enemy.shieldRotationType == ShieldRotationType.None || enemy is Chest_Basic )
                return;

            // The shield currently carried, checked in this order, so the choice below can avoid
            // handing out the same one again.
            StatusEffect currStatusApplied = StatusEffect.None;

            if (enemy.hasStatusEffect(StatusEffect.Shield_Engineer))
                currStatusApplied = StatusEffect.Shield_Engineer;
            else if (enemy.hasStatusEffect(StatusEffect.Shield_Sniper))
                currStatusApplied = StatusEffect.Shield_Sniper;
            else if (enemy.hasStatusEffect(StatusEffect.Shield_Fighter))
                currStatusApplied = StatusEffect.Shield_Fighter;
            else if (enemy.hasStatusEffect(StatusEffect.Shield_Tank))
                currStatusApplied = StatusEffect.Shield_Tank;

            int index = 0;

            ClassType rotClassType;

            switch (enemy.shieldRotationType)
            {
                // Rainbow starts each enemy at a random slot and steps one slot per call with
                // wrap, so repeated calls cycle that enemy through every class in the list.
                case ShieldRotationType.Rainbow:
                    if (enemy.rainbowShieldApplied == false)
                    {
                        enemy.rainbowShieldApplied = true;
                        index = cs.Blit.RNG.get(291).RandomInt(0, m_shieldRotationArray_count - 1);
                        enemy.rainbowShieldIndex = index;
                    }
                    else
                    {
                        enemy.rainbowShieldIndex += 1;
                        if (enemy.rainbowShieldIndex > (m_shieldRotationArray_count - 1))
                        {
                            enemy.rainbowShieldIndex = 0;
                        }
                        index = enemy.rainbowShieldIndex;
                    }
                    break;
                case ShieldRotationType.Random:
                    index = cs.Blit.RNG.get(293).RandomInt(0, m_shieldRotationArray_count - 1);
                    break;
                // Switch advances the shared index for every enemy, so consecutive enemies get
                // consecutive classes.
                case ShieldRotationType.Switch:
                    shieldSwitchIndex += 1;
                    if (shieldSwitchIndex > (m_shieldRotationArray_count - 1))
                    {
                        shieldSwitchIndex = 0;
                    }
                    Console.WriteLine("updating shield switch index to: " + shieldSwitchIndex);
                    index = shieldSwitchIndex;
                    break;
                case ShieldRotationType.SwitchOne:
                    index = shieldSwitchOneIndex;
                    break;
                case ShieldRotationType.SwitchTwo:
                    index = shieldSwitchTwoIndex;
                    break;
                case ShieldRotationType.Engineer:
                    enemy.shieldToApply = StatusEffect.Shield_Engineer;
                    return;
                case ShieldRotationType.Fighter:
                    enemy.shieldToApply = StatusEffect.Shield_Fighter;
                    return;
                case ShieldRotationType.Sniper:
                    enemy.shieldToApply = StatusEffect.Shield_Sniper;
                    return;
                case ShieldRotationType.Tank:
                    enemy.shieldToApply = StatusEffect.Shield_Tank;
                    return;
            }

            // Guards against an index left over from a longer list than the current one.
            if (index > m_shieldRotationArray_count - 1)
                index = 0;

            rotClassType = m_shieldRotationArray[index];
            Console.WriteLine("Class shield sholud be: " + rotClassType + " shieldindex is: " + index);

            // This protects against duplicate shield status effects
            int count = 0;
            // Example: a list of Fighter, Tank with index 0 and a current Fighter shield moves on
            // to Tank. If every entry maps to the current shield, the loop stops after five steps
            // and that shield is kept.
            while (GetShieldType(rotClassType) == currStatusApplied && count < 5)
            {
                count++;
                index++;
                if (index > m_shieldRotationArray_count - 1)
                    index = 0;
                rotClassType = m_shieldRotationArray[index];
            }

            enemy.shieldToApply = GetShieldType(rotClassType);
        }

        /// <summary>
        /// Master only. Clears all four class shields, then applies shieldToApply as a status
        /// effect with a very long duration. A value of None leaves the enemy's shields untouched.
        /// </summary>
        public void ApplyShield(EnemyObj enemy)
        {
            if (Lobby.IsMaster == false)
                return;

            if (enemy.shieldToApply != StatusEffect.None)
            {
                enemy.RemoveStatusEffect(StatusEffect.Shield_Tank, true);
                enemy.RemoveStatusEffect(StatusEffect.Shield_Sniper, true);
                enemy.RemoveStatusEffect(StatusEffect.Shield_Fighter, true);
                enemy.RemoveStatusEffect(StatusEffect.Shield_Engineer, true);

                // Why did i make the shields a status effect? What a mistake...
                enemy.ApplyStatusEffect(enemy, enemy.shieldToApply, 9999999f, true);
            }
        }

        /// <summary>
        /// Maps a player class to its shield effect. Any other class gives None, which ApplyShield
        /// skips.
        /// </summary>
        public StatusEffect GetShieldType(ClassType classType)
        {
            switch (classType)
            {
                case ClassType.Engineer:
                    return StatusEffect.Shield_Engineer;
                case ClassType.Fighter:
                    return StatusEffect.Shield_Fighter;
                case ClassType.Tank:
                    return StatusEffect.Shield_Tank;
                case ClassType.Sniper:
                    return StatusEffect.Shield_Sniper;
                default:
                    return StatusEffect.None;
            }
        }

        // We only do this here anymore to account that we're respawning the exact same enemies.
        // In respects to the physics.
        public void AddToPhysicsManager(EnemyObj enemy)
        {
            // Pooled enemies are activated many times, so membership is checked first to avoid
            // registering the same object twice.
            if (this.Game.PhysicsManager.Contains(enemy) == false)
            {
                this.Game.PhysicsManager.AddObj(enemy);
            }
        }

        /// <summary>
        /// Disposes and drops every enemy in enemyArray, then releases the array and the game
        /// reference. The flag makes a second call do nothing. Nothing else may run afterwards,
        /// since enemyArray and Game are both null.
        /// </summary>
        public void Dispose()
        {
            if (this.IsDisposed == false)
            {
                for (int i = 0; i < this.enemyArray_count; i++)
                {
                    this.enemyArray[i].Dispose();

                    this.enemyArray[i] = null;
                }

                this.enemyArray_count = 0;

                this.enemyArray = null;

                m_game = null;
                m_isDisposed = true;
            }
        }

    }
}
