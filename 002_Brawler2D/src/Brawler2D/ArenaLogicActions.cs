/*
 * Game-logic actions that let an arena's scripted sequence wait on its zone or branch on player
 * count. CheckAllEnemiesDeadAction holds its logic set until the zone reports its enemies killed
 * or dying. ScriptConditionAction keeps a private inner LogicSet of queued actions. When executed,
 * it compares the zone's detected player count with a number parsed from its condition string and
 * runs the inner set only if the test passes. Its Update then ticks that inner set until the set
 * goes inactive before moving on.
 */
using System;
using System.Globalization;
using JalmeVik;

namespace Brawler2D
{
    /// <summary>
    /// Blocks its parent logic set until the arena zone has no living enemies left, polling once
    /// per frame after being executed.
    /// </summary>
    public class CheckAllEnemiesDeadAction : LogicAction, MNetUpdateMaster
    {
        bool m_execute;
        ArenaZone m_arenaZone;

        public CheckAllEnemiesDeadAction(ArenaZone arenaZone) : base("Check Enemies Alive Action")
        {
            m_arenaZone = arenaZone;
        }

        protected override void Execute()
        {
            // Execute only arms the check; the wait itself happens in Update, so the parent set
            // stays on this action across frames.
            m_execute = true;
        }

        public override void Update(float elapsedSeconds)
        {
            if (m_execute == true)
            {
                //First if is checking to see if there are still active enemies left in the zone.
                //Second if check is to make sure additional mult waves don't get spawned. This covers
                //all the cases of a player counting enemies and then killing with a single hit.
                if (m_arenaZone.allActiveEnemiesKilled == true
                 || m_arenaZone.allActiveEnemiesDying == true)
                {
                    // Advances through the parent set by passing itself, rather than calling the
                    // parameterless ExecuteNext used by the other actions.
                    ParentLogicSet.ExecuteNext(this);
                }
            }
            base.Update(elapsedSeconds);
        }

        public override Object Clone()
        {
            return new CheckAllEnemiesDeadAction(m_arenaZone);
        }

        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_arenaZone = null;

                base.Dispose();
            }
        }
    }

    /// <summary>
    /// Gates an inner logic set on a player-count test whose threshold is stored as text and parsed
    /// every time it is used.
    /// </summary>
    public class ScriptConditionAction : LogicAction
    {
        ScriptConditionType m_scriptConditionType;
        ArenaScreen m_arenaScreen;
        String m_conditionValue;
        LogicSet m_logicSet;

        public ScriptConditionAction(ArenaScreen arenaScreen, ScriptConditionType scriptConditionType, 
                                     String conditionValue) : base("Script Condition Action")
        {
            m_logicSet = new LogicSet(GetType().ToString() + ":m_logicSet");
            m_arenaScreen = arenaScreen;
            m_scriptConditionType = scriptConditionType;
            m_conditionValue = conditionValue;
        }

        /// <summary>
        /// Enemies spawned by the inner set are tagged as scripted and registered with the zone up
        /// front, so the zone's enemy list already includes them before the condition is ever
        /// evaluated.
        /// </summary>
        public void AddAction(LogicAction action, ArenaZone arenaZone)
        {
            m_logicSet.AddAction(action);
            SpawnEnemyAction spawnEnemyAction = action as SpawnEnemyAction;
            if (spawnEnemyAction != null)
            {
                // The condition value doubles as the enemy's required player count; int.Parse
                // throws if the string is not numeric, and the sbyte cast expects a value in
                // -128..127.
                int numPlayers = int.Parse(m_conditionValue, NumberStyles.Any, m_arenaScreen.Game.cultureInfo);
                spawnEnemyAction.enemyCreated.requiredNumPlayers = (sbyte)numPlayers;
                spawnEnemyAction.enemyCreated.isScripted = true;
                arenaZone.AddToEnemyList(spawnEnemyAction.enemyCreated);
            }
        }

        protected override void Execute()
        {
            //This will be the number of players in the region when the threshold has been met.
            int numPlayersDetected = m_arenaScreen.currentZone.numPlayersDetected;

            switch (m_scriptConditionType)
            {
                case ScriptConditionType.NumPlayers:
                int numPlayers = int.Parse(m_conditionValue, NumberStyles.Any, m_arenaScreen.Game.cultureInfo);
                if (numPlayersDetected == numPlayers)
                {
                    m_logicSet.Execute();
                }
                break;
                // Example: with condition "2", detected counts of 1 or 2 run the inner set, while
                // 3 skips it.
                case ScriptConditionType.XOrLessPlayers:
                int xOrLessPlayers = int.Parse(m_conditionValue, NumberStyles.Any, m_arenaScreen.Game.cultureInfo);
                if (numPlayersDetected <= xOrLessPlayers)
                {
                    m_logicSet.Execute();
                }
                break;
                case ScriptConditionType.XOrMorePlayers:
                int xOrMorePlayers = int.Parse(m_conditionValue, NumberStyles.Any, m_arenaScreen.Game.cultureInfo);
                if (numPlayersDetected >= xOrMorePlayers)
                {
                    m_logicSet.Execute();
                }
                break;
                default:
                break;
            }
        }

        public override void Update(float elapsedSeconds)
        {
            // Once the inner set is inactive, control moves to the next action. While it is
            // active, this action keeps ticking it.
            if (m_logicSet.IsActive == false)
            {
                ExecuteNext();
            }
            else
            {
                m_logicSet.Update(elapsedSeconds);
            }

            base.Update(elapsedSeconds);
        }

        public override Object Clone()
        {
            return new ScriptConditionAction(m_arenaScreen, m_scriptConditionType, m_conditionValue);
        }

        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_logicSet.Dispose();
                m_logicSet = null;
                m_arenaScreen = null;

                base.Dispose();
            }
        }
    }
}
