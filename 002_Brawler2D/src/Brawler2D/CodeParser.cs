/*
 * Interprets a semicolon-separated script of Name(arg, ...) statements, turning each into an
 * immediate change or a LogicAction queued on an ArenaZone. ParseCode splits the text and drives
 * ParseCommand lazily, yielding null between steps; ParseMapLevelNames is a separate pass that
 * only collects stage names from Action statements. ParseCommand branches on screen type and
 * queues arena actions through AddActionToLevel, which diverts them into an open StartCondition
 * block. Levels, squad lists, spawn-point pools, the HP-bar action and a name dictionary persist
 * in fields across statements until ResetVariables clears them, and LinkAllAnchors resolves anchor
 * names after each statement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using CDGCore;
using FMOD;
using FMOD.Studio;

using Microsoft.Xna.Framework;
using static BlitNet;
using cs;

namespace Brawler2D
{
    /// <summary>
    /// Turns script text into game actions; all parsing state is kept per instance and carries over
    /// from one statement, and one call, to the next.
    /// </summary>
    public class CodeParser
    {
        //Static Variables
        public static CodeParser g = new CodeParser();

        public CodeParser()
        {
        }

        /// <summary>
        /// Level bonus added on top of whichever base level applies when an enemy or chest is
        /// spawned; set by AddToEnemyLevel (already scaled by the new-game-plus factor) and zeroed
        /// whenever ParseCommand sees a different zone object than on the previous statement.
        /// </summary>
        private int m_appendedEnemyLevel;
        /// <summary>
        /// Non-null between StartCondition and EndCondition; while set, AddActionToLevel sends
        /// every queued action into it instead of the zone, and SpawnSquad turns off its
        /// player-count scaling.
        /// </summary>
        private ScriptConditionAction m_scriptConditionAction;
        /// <summary>
        /// Zone passed with the previous statement; comparing against it is how ParseCommand
        /// detects that another zone's script has started and drops the per-zone level settings.
        /// The comparison is by reference, and a statement whose first passed-in object is not an
        /// ArenaZone gives null, which differs from any real zone.
        /// </summary>
        private ArenaZone m_previousZone;
        /// <summary>
        /// True between StartHPBarCount and StopHPBarCount; SpawnEnemy and the direct-spawn path of
        /// SpawnSquad then register each created enemy with m_displayHPBarAction.
        /// </summary>
        private bool m_appendEnemyToHPBarCount;
        /// <summary>
        /// The HP-bar action opened by StartHPBarCount. It has already been handed to
        /// AddActionToLevel when created, so AddHPBarLine and enemy registration afterwards change
        /// an action that is already queued. Null means no bar is open.
        /// </summary>
        private DisplayHPBarAction m_displayHPBarAction;

        /// <summary>
        /// Returns the parser to its starting state: the global spawn-limit bonus, level settings,
        /// squad and spawn-point lists, HP-bar tracking and name dictionary are cleared, and the
        /// new-game-plus squad flag goes back to true so the next SetSquadEnemies can expand again.
        /// </summary>
        public void ResetVariables(GameController game)
        {
            // Pairs with SetGlobalEnemySpawnLimit, which writes this EnemyManager field directly
            // at parse time rather than through a queued action.
            game.EnemyManager.appendedEnemySpawnLimit = 0;
            m_appendedEnemyLevel = 0;

            m_enemyLevel = -1;
            m_globalEnemyLevel = -1;
            m_squadList.Clear();
            m_squadSpawnPts.Clear();
            m_duplicateSquadSpawnPts.Clear();
            m_displayHPBarAction = null;
            m_appendEnemyToHPBarCount = false;
            m_ngPlusApplyPlayerModFlag = true;

            // A condition block left open by StartCondition without EndCondition was never added
            // to a zone, so it is disposed here before the reference is dropped.
            if (m_scriptConditionAction != null)
            {
                m_scriptConditionAction.Dispose();
            }
            m_scriptConditionAction = null;
            m_nameDict.Clear();
        }

        /// <summary>
        /// -1 means no per-zone level has been set; spawns then fall back to m_globalEnemyLevel
        /// and, if that is also -1, to 0. A scripted value whose scaled result is exactly -1 is
        /// indistinguishable from unset.
        /// </summary>
        private int m_enemyLevel = -1;
        /// <summary>
        /// Level that applies across zones when no per-zone level is set; unlike m_enemyLevel it
        /// survives zone changes and is only reset by ResetVariables.
        /// </summary>
        private int m_globalEnemyLevel = -1;
        /// <summary>
        /// Single namespace for script names: Anchor actions, tagged SpawnEnemy results and
        /// SetRandomInt/SetRandomFloat values all go in here. Entries are added with
        /// Dictionary.Add, so reusing a name in any of those commands throws ArgumentException;
        /// GoToAnchor and anchor linking read with the indexer, so a missing name throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<string, Object> m_nameDict = new Dictionary<string, Object>();
        /// <summary>
        /// EnemyType names SpawnSquad draws from. Repeated names are kept, and because SpawnSquad
        /// picks uniformly among entries, repeats raise a type's chance of being chosen.
        /// </summary>
        private List<string> m_squadList = new List<string>();
        /// <summary>
        /// Full set of marker names given to SetSquadSpawnPoints; used to refill the draw pool
        /// below and, for resource-pooled spawns, resolved as a whole into candidate positions.
        /// </summary>
        private List<string> m_squadSpawnPts = new List<string>();
        /// <summary>
        /// Draw pool for squad spawn points: SpawnSquad removes names as it uses them and refills
        /// from m_squadSpawnPts once fewer than two are left, so each point is used once per cycle
        /// before any repeats.
        /// </summary>
        private List<string> m_duplicateSquadSpawnPts = new List<string>();
        /// <summary>
        /// Set by each SpawnSquad to its applyPlayerMod value and read by both SpawnSquad and
        /// SetSquadEnemies, so a squad spawned without player scaling also turns off new-game-plus
        /// list expansion for later SetSquadEnemies until a scaled SpawnSquad or ResetVariables
        /// sets it back to true.
        /// </summary>
        private bool m_ngPlusApplyPlayerModFlag = true;

        /// <summary>
        /// Statement names recognised by ParseCommand, matched by Enum.Parse with exact case.
        /// Placebo is the fallback for unrecognised names and has no case, so such a statement does
        /// nothing but rerun anchor linking. The lowercase left, right, up and down serve
        /// LockNodeUntilBeaten, which lowercases its argument; the capitalised forms are separate
        /// commands that set map neighbours.
        /// </summary>
        public enum CMD
        {
            Placebo,
            Action,
            ActionTeleport,
            AddCameraZoom,
            AddGlobalEffect,
            AddHPBarLine,
            AddToEnemyLevel,
            AddToEnemySpawnLimit,
            AddWarning,
            AddZoneEffect,
            Anchor,
            CheckKillCountReached,
            CreateCheckpoint,
            DisableMusicAutoIntensity,
            DisableZoneEffect,
            DisplayMessage,
            down,
            Down,
            End_Exit,
            End_Stage,
            EndCondition,
            FadeScreen,
            GoToAnchor,
            HideMessage,
            IncrementMapObjectiveText,
            KillAllEnemies,
            left,
            Left,
            LoadDialogueScene,
            LockNode,
            LockNodeUntilBeaten,
            MakePlayersInvincible,
            PlayMusic,
            PlaySong,
            right,
            Right,
            RunBattleEndScript,
            RunFunction,
            RunStageEndScript,
            SetEnemyLevel,
            SetFadeColour,
            SetGlobalEnemyLevel,
            SetGlobalEnemySpawnLimit,
            SetMaxCameraZoomOut,
            SetMusicIntensity,
            SetRandomFloat,
            SetRandomInt,
            SetShieldRotation,
            SetSquadEnemies,
            SetSquadSpawnPoints,
            SetStageBeaten,
            SetStageToLoad,
            SetStageUnlocked,
            SpawnChest,
            SpawnEnemy,
            SpawnSquad,
            StageExit,
            StageWrapUp,
            StartCondition,
            StartHPBarCount,
            StartKillCount,
            StopHPBarCount,
            ToggleGlobalZoneEffect,
            Trace,
            UnlockNode,
            UnlockWhenBeaten,
            up,
            Up,
            Wait,
            WaitForExternalAnchorCallAction,
            WaitForExternalCall,
            WaitUntilHPLeft,
            WaitUntilKillAll,
            WaitUntilNoItems,
            WaitUntilXLeft,
            WrapTexture
        }

        /// <summary>
        /// Scans a script for Action statements and returns the stage names they give, without
        /// running anything. For Action(A) it adds A; for Action(A, B) it adds everything after the
        /// first comma, B. Empty arguments and the literal KILL are skipped. Statements are split
        /// the same way ParseCode splits them.
        /// </summary>
        public List<string> ParseMapLevelNames(String code)
        {
            List<string> levelToLoadNamesList = new List<string>();

            // Only the exact Environment.NewLine sequence is removed, so a statement can span
            // lines; splitting then relies on ';' alone.
            String noLineCode = code.Replace(Environment.NewLine, "");

            List<string> codeList = noLineCode.Split(';').ToList<string>();
            // The piece after the last ';' is discarded, so a statement must end with ';' to be
            // read; text without any ';' produces no statements.
            codeList.RemoveAt(codeList.Count - 1);

            foreach (string codeString in codeList)
            {
                int indexOfFirstSlash = codeString.IndexOf("(") + 1;
                int indexOfLastSlash = codeString.IndexOf(")");

                // IndexOf returns -1 when there is no '(', which the +1 turns into 0; such pieces
                // are skipped.
                if (indexOfFirstSlash != 0)
                {
                    // A piece containing "//" anywhere is skipped as a whole; since newlines were
                    // removed, that skip covers everything up to the next ';', including any
                    // statement on the following lines before it.
                    if (codeString.IndexOf("//") == -1)
                    {
                        //Get Command
                        string command = codeString.Substring(0, indexOfFirstSlash - 1);
                        command = command.Trim();

                        //Get Arguments.
                        string arguments = codeString.Substring(indexOfFirstSlash, (indexOfLastSlash - indexOfFirstSlash));
                        // Every space is removed here, while ParseCode only trims each argument;
                        // the name stored for Action(A, B) is therefore B with no spaces anywhere
                        // in it.
                        arguments = arguments.Replace(" ", "");

                        //look for Action commands and pull out the level name
                        if (command == "Action")
                        {
                            // Action() gives an empty argument string, and Action(KILL) names no
                            // stage, so neither adds anything.
                            if (arguments != "" && arguments != "KILL")
                            {
                                // With a comma, the second argument is taken, which is the value
                                // the map Action case stores in stageName; without one the single
                                // argument is that stage name.
                                int commaIndex = arguments.IndexOf(",") + 1;
                                if (commaIndex != 0) //Store the level name in the additional key value
                                {
                                    string secondArg = arguments.Substring(commaIndex);
                                    levelToLoadNamesList.Add(secondArg);
                                }
                                else
                                {
                                    levelToLoadNamesList.Add(arguments);
                                }
                            }
                        }
                    }
                }
            }

            return levelToLoadNamesList;
        }

        /// <summary>
        /// Lazily runs a script: nothing happens until the returned sequence is enumerated, and
        /// each yielded null marks a point where the caller can pause. Statements run in script
        /// order through ParseCommand; objectsToPassIn is forwarded unchanged and its first element
        /// decides the zone or map zone the statements act on.
        /// </summary>
        public IEnumerable<object> ParseCode(String code, GameController game, BrawlerScreen brawlerScreen, params Object[] objectsToPassIn)
        {
            String noLineCode = code.Replace(Environment.NewLine, "");

            List<string> codeList = noLineCode.Split(';').ToList<string>();
            // As in ParseMapLevelNames, the trailing piece after the final ';' is dropped.
            codeList.RemoveAt(codeList.Count - 1);

            foreach (string codeString in codeList)
            {
                int indexOfFirstSlash = codeString.IndexOf("(") + 1;
                int indexOfLastSlash = codeString.IndexOf(")");

                if (indexOfFirstSlash != 0) //If it is 0, then the command can't have no parameters.
                {
                    // Statements containing "//" are skipped entirely, as in ParseMapLevelNames.
                    if (codeString.IndexOf("//") == -1)
                    {
                        //Get Command
                        string command = codeString.Substring(0, indexOfFirstSlash - 1);
                        command = command.Trim();

                        //Get Arguments.
                        string arguments = codeString.Substring(indexOfFirstSlash, (indexOfLastSlash - indexOfFirstSlash));
                        // Arguments are split on every ',' and trimmed, so "SpawnEnemy( Foo , 3 )"
                        // gives ["Foo", "3"]. Empty parentheses still give a list holding one
                        // empty string, which is why several commands test Count > 0 together with
                        // != "" to detect a missing argument.
                        List<string> argumentList = arguments.Split(',').ToList<string>();
                        for (int i = 0; i < argumentList.Count; i++)
                        {
                            argumentList[i] = argumentList[i].Trim();
                        }

                        // Each null yielded by the command is passed on, so long commands such as
                        // sprite-sheet loads and squad building are spread across several steps.
                        foreach (object o in ParseCommand(command, argumentList, game, brawlerScreen, objectsToPassIn))
                        {
                            yield return null;
                        }

                        // One more step after every statement, even for a command that yielded
                        // nothing.
                        yield return null;
                    }
                }
            }
        }

        /// <summary>
        /// Executes one statement. The command name becomes a CMD value, the first passed-in object
        /// is read as an ArenaZone or a MapZone, and the screen type picks one of three switches:
        /// cutscene screens handle only zone effects, map screens handle node wiring and zone
        /// effects, arena screens handle the rest. Some cases act immediately; others build
        /// LogicActions and queue them with AddActionToLevel to run later in order. Anchor linking
        /// runs after the switch whatever the command was.
        /// </summary>
        private IEnumerable<object> ParseCommand(string command, List<string> arguments, GameController game, BrawlerScreen brawlerScreen, params Object[] objectsToPassIn)
        {
            CMD icommand = CMD.Placebo;
            try
            {
                // Enum.Parse is case-sensitive here and throws on unknown names; the catch logs
                // the name and leaves icommand as Placebo, so a misspelled command does nothing
                // beyond the console line.
                icommand = (CMD)(Enum.Parse(typeof(CMD), command));
            }
            catch (Exception)
            {
                Console.WriteLine("Command not identified in ParseCommand:" + command);
            }

            // Each of these is null unless the first passed-in object has that type; WrapTexture
            // expects a string name in that position, leaving both null.
            ArenaZone arenaZone = objectsToPassIn[0] as ArenaZone;
            MapZone mapZone = objectsToPassIn[0] as MapZone;

            ArenaScreen arenaScreen = brawlerScreen as ArenaScreen;
            CutsceneScreen cutsceneScreen = brawlerScreen as CutsceneScreen;
            MapScreen mapScreen = brawlerScreen as MapScreen;

            // A new zone object means a new zone script, so the per-zone level and level bonus are
            // dropped while m_globalEnemyLevel is kept. Example: zone A runs SetEnemyLevel(5); the
            // first statement for zone B resets it to -1, so B's spawns use the global level or 0.
            if (arenaZone != m_previousZone)
            {
                m_appendedEnemyLevel = 0;
                m_enemyLevel = -1;
            }
            m_previousZone = arenaZone;

            // Screen type is tested in this order, so an object matching more than one cast takes
            // the first matching branch.
            if (cutsceneScreen != null)
            {
                switch (icommand)
                {
                    case CMD.AddZoneEffect:
                        {
                            // Zone effects are applied at parse time, not queued; AddZoneEffect is
                            // itself a sequence and is stepped through here. The whole argument
                            // list, including the effect name at index 0, is passed on.
                            ZoneEffectType zoneEffectType = (ZoneEffectType)(Enum.Parse(typeof(ZoneEffectType), arguments[0]));
                            foreach (object o in arenaZone.AddZoneEffect(zoneEffectType, true, arguments))
                            {
                                yield return null;
                            }
                            break;
                        }
                    case CMD.AddGlobalEffect:
                        {
                            ZoneEffectType globalEffectType = (ZoneEffectType)(Enum.Parse(typeof(ZoneEffectType), arguments[0]));
                            // Applies the effect to every zone in the screen's arenaZoneList,
                            // passing false where the single-zone case passes true, and steps
                            // through each zone's sequence in turn.
                            foreach (ArenaZone zone in cutsceneScreen.arenaZoneList)
                            {
                                foreach (object o in zone.AddZoneEffect(globalEffectType, false, arguments))
                                {
                                    yield return null;
                                }
                            }
                            break;
                        }
                    case CMD.DisableZoneEffect:
                        {
                            ZoneEffectType zoneDisableEffectType = (ZoneEffectType)(Enum.Parse(typeof(ZoneEffectType), arguments[0]));
                            // Takes effect immediately on the passed-in zone rather than being
                            // queued.
                            arenaZone.DisableZoneEffect(zoneDisableEffectType);
                            break;
                        }
                }
            }
            else if (mapScreen != null)
            {
                // The node cases only configure the passed-in MapZone's links, locks and stage;
                // none of them queue actions.
                switch (icommand)
                {
                    case CMD.LockNode:
                        {
                            // Sets the node's forced lock flag; arguments are ignored.
                            mapZone.forceLockNode = true;
                            break;
                        }
                    case CMD.LockNodeUntilBeaten:
                        {
                            // The argument is lowercased so Left, LEFT and left all match the
                            // lowercase CMD members; any other text logs and leaves every lock
                            // flag untouched.
                            string lockDirection = arguments[0].ToLower();
                            CMD ilockDirection = CMD.Placebo;

                            try
                            {
                                ilockDirection = (CMD)(Enum.Parse(typeof(CMD), lockDirection));
                            }
                            catch (Exception)
                            {
                                Console.WriteLine("Command not identified in ParseCommand:" + lockDirection);
                            }

                            switch (ilockDirection)
                            {
                                case CMD.left:
                                    {
                                        mapZone.lockLeftUntilBeaten = true;
                                        break;
                                    }
                                case CMD.right:
                                    {
                                        mapZone.lockRightUntilBeaten = true;
                                        break;
                                    }
                                case CMD.up:
                                    {
                                        mapZone.lockUpUntilBeaten = true;
                                        break;
                                    }
                                case CMD.down:
                                    {
                                        mapZone.lockDownUntilBeaten = true;
                                        break;
                                    }
                            }

                            break;
                        }
                    case CMD.UnlockNode:
                        {
                            // Each argument is added as a tag to the node's unlock list, so
                            // UnlockNode(a, b) adds two entries.
                            foreach (string t in arguments)
                            {
                                mapZone.AddTagToUnlockList(t);
                            }
                            break;
                        }
                    case CMD.UnlockWhenBeaten:
                        {
                            // Each argument is a level name added to the node's unlock-when-beaten
                            // list.
                            foreach (string level in arguments)
                            {
                                mapZone.AddLevelToUnlockList(level);
                            }
                            break;
                        }
                    case CMD.Up:
                        {
                            string upZoneName = arguments[0];
                            // The lookup happens when this statement runs, and whatever
                            // getZoneByTag returns is stored as the link; the four direction
                            // commands differ only in which link they set.
                            MapZone upZone = mapScreen.getZoneByTag(upZoneName);
                            mapZone.upZone = upZone;
                            break;
                        }
                    case CMD.Down:
                        {
                            string downZoneName = arguments[0];
                            MapZone downZone = mapScreen.getZoneByTag(downZoneName);
                            mapZone.downZone = downZone;
                            break;
                        }
                    case CMD.Left:
                        {
                            string leftZoneName = arguments[0];
                            MapZone leftZone = mapScreen.getZoneByTag(leftZoneName);
                            mapZone.leftZone = leftZone;
                            break;
                        }
                    case CMD.Right:
                        {
                            string rightZoneName = arguments[0];
                            MapZone rightZone = mapScreen.getZoneByTag(rightZoneName);
                            mapZone.rightZone = rightZone;
                            break;
                        }
                    case CMD.Action:
                        {
                            // One argument sets stageName. With two, the first becomes
                            // stageToForceLoad and the second stageName, the same value
                            // ParseMapLevelNames collects. Example: Action(A, B) gives
                            // stageToForceLoad A and stageName B.
                            string stageToLoad = arguments[0];
                            if (arguments.Count > 1)
                            {
                                mapZone.stageToForceLoad = stageToLoad;
                                mapZone.stageName = arguments[1];
                            }
                            else
                            {
                                mapZone.stageName = stageToLoad;
                            }
                            break;
                        }
                    case CMD.ActionTeleport:
                        {
                            string tagToTeleportTo = arguments[0];
                            // Stores the tag as given; no lookup is made here.
                            mapZone.teleportToTag = tagToTeleportTo;
                            break;
                        }
                    case CMD.AddZoneEffect:
                        {
                            ZoneEffectType zoneEffectType = (ZoneEffectType)(Enum.Parse(typeof(ZoneEffectType), arguments[0]));
                            foreach (object o in arenaZone.AddZoneEffect(zoneEffectType, true, arguments))
                            {
                                yield return null;
                            }
                            break;
                        }
                    case CMD.AddGlobalEffect:
                        {
                            ZoneEffectType globalEffectType = (ZoneEffectType)(Enum.Parse(typeof(ZoneEffectType), arguments[0]));
                            // Global effects go to every zone in the map screen's arenaZoneList.
                            foreach (ArenaZone zone in mapScreen.arenaZoneList)
                            {
                                foreach (object o in zone.AddZoneEffect(globalEffectType, false, arguments))
                                {
                                    yield return null;
                                }
                            }
                            break;
                        }
                    case CMD.DisableZoneEffect:
                        {
                            ZoneEffectType zoneDisableEffectType = (ZoneEffectType)(Enum.Parse(typeof(ZoneEffectType), arguments[0]));
                            arenaZone.DisableZoneEffect(zoneDisableEffectType);
                            break;
                        }
                }
            }
            else if (arenaScreen != null)
            {
                // The host player's new-game-plus count scales script levels: the factor is twice
                // the count, with a floor of 1.
                PlayerObj hostPlayer = game.PlayerManager.hostPlayer;
                float ngPlusAppendMod = 1;
                if (hostPlayer != null)
                {
                    // Example: count 0 gives 0, raised to 1 below; count 1 gives 2; count 3 gives
                    // 6. With no host player the factor stays 1.
                    ngPlusAppendMod = hostPlayer.newGamePlusCount * 2;
                }
                if (ngPlusAppendMod < 1)
                {
                    ngPlusAppendMod = 1;
                }

                // Every arena case runs inside this scope; because of the using block it stays
                // open while the iterator is suspended at a yield and is disposed when the switch
                // finishes or an exception leaves it.
                using (LogicSet.NetworkedScope(() => Lobby.IsMaster, () => true, () => false))
                {
                    switch (icommand)
                    {
                        case CMD.PlayMusic:
                            {
                                bool setDefaultSong = false;
                                if (arguments.Count > 1)
                                {
                                    // Convert.ToBoolean accepts "true" or "false" in any letter
                                    // case; other text throws FormatException.
                                    setDefaultSong = Convert.ToBoolean(arguments[1]);
                                }

                                SongType songType = (SongType)(Enum.Parse(typeof(SongType), arguments[0]));
                                PlaySongAction playSongAction = new PlaySongAction(arenaScreen, songType, setDefaultSong);
                                AddActionToLevel(arenaZone, playSongAction);

                                // The bank for the song is obtained from SongEV.BankLoader and
                                // handed to the screen now, at parse time, not when the queued
                                // play action runs.
                                arenaScreen.AddLoadedSong(SongEV.BankLoader(songType, false));
                                break;
                            }
                        case CMD.WaitUntilNoItems:
                            {
                                // coinsOnly defaults to true and only the second argument is read,
                                // so the first position must be filled, with any text, to pass
                                // false.
                                bool coinsOnly = true;
                                if (arguments.Count > 1)
                                {
                                    coinsOnly = Convert.ToBoolean(arguments[1]);
                                }

                                WaitUntilNoItemsAction noItemsAction = new WaitUntilNoItemsAction(game, coinsOnly);
                                AddActionToLevel(arenaZone, noItemsAction);
                                break;
                            }
                        case CMD.AddToEnemySpawnLimit:
                            {
                                // Parsed with NumberStyles.Any under game.cultureInfo, so the
                                // decimal separator follows that culture. This limit is queued as
                                // a per-zone action, while SetGlobalEnemySpawnLimit below writes
                                // the EnemyManager field immediately.
                                float arenaEnemyLimit = Single.Parse(arguments[0], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                SetArenaEnemySpawnLimitAction appendEnemySpawnLimitAction = new SetArenaEnemySpawnLimitAction(arenaZone, arenaEnemyLimit);
                                AddActionToLevel(arenaZone, appendEnemySpawnLimitAction);
                                break;
                            }
                        case CMD.SetShieldRotation:
                            {
                                ShieldRotationType shieldType = (ShieldRotationType)(Enum.Parse(typeof(ShieldRotationType), arguments[0]));
                                SetShieldRotationAction shieldRotationAction = new SetShieldRotationAction(arenaScreen.Game.EnemyManager, shieldType);
                                AddActionToLevel(arenaZone, shieldRotationAction);
                                break;
                            }
                        case CMD.SetGlobalEnemySpawnLimit:
                            {
                                // Takes effect at parse time and stays until ResetVariables sets
                                // it back to 0.
                                game.EnemyManager.appendedEnemySpawnLimit = Single.Parse(arguments[0], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                break;
                            }
                        case CMD.RunBattleEndScript:
                        case CMD.RunStageEndScript:
                            {
                                // Arguments: stage to load next (the literal NULL skips that
                                // step), optional dialogue scene, optional enemy type to spawn,
                                // optional tag for that enemy. RunStageEndScript additionally ends
                                // the level; RunBattleEndScript stops after marking the stage
                                // beaten.
                                String stageToLoadScript = "";
                                String dialogueToLoad = "";
                                SpawnEnemyAction spawnEnemyScriptAction = null;
                                bool spawnEnemy = false;
                                if (arguments.Count > 0)
                                {
                                    stageToLoadScript = arguments[0];
                                }
                                if (arguments.Count > 1)
                                {
                                    dialogueToLoad = arguments[1];
                                }
                                if (arguments.Count > 2)
                                {
                                    spawnEnemy = true;
                                }

                                if (spawnEnemy == true)
                                {
                                    // The enemy's sprite sheet is loaded and the spawn action
                                    // constructed now, but the action is only added to the
                                    // sequence below, after the dialogue.
                                    EnemyType enemyTypeToLoad = (EnemyType)Enum.Parse(typeof(EnemyType), arguments[2]);

                                    // This enemy is placed at the marker named "99" in the zone; a
                                    // zone without that marker throws during parsing.
                                    MarkerObj markerObjToFind = arenaZone.getMarkerObj("99");
                                    if (markerObjToFind == null)
                                        throw new Exception("Could not find marker: 99 in arena zone. SpawnEnemy failed.");

                                    Vector2 spawnPosNew = markerObjToFind.AbsPosition;    //For now get marker position, but it would be better to create an actual spawn position (for flying boss type etc.)

                                    // Base level: the per-zone level if set, else the global level
                                    // if set, else 0, then plus the level bonus. Example:
                                    // m_enemyLevel -1, m_globalEnemyLevel 4, m_appendedEnemyLevel
                                    // 2 gives 6. SpawnChest, SpawnEnemy and SpawnSquad use the
                                    // same rule.
                                    int enemyScriptLevel = 0;

                                    if (m_enemyLevel != -1)
                                    {
                                        enemyScriptLevel = m_enemyLevel;
                                    }
                                    else if (m_enemyLevel == -1 && m_globalEnemyLevel != -1)
                                    {
                                        enemyScriptLevel = m_globalEnemyLevel;
                                    }

                                    enemyScriptLevel += m_appendedEnemyLevel;

                                    foreach (object o in game.EnemyManager.LoadEnemySpriteSheetIfNeeded(enemyTypeToLoad))
                                    {
                                        yield return null;
                                    }

                                    spawnEnemyScriptAction = new SpawnEnemyAction(game.EnemyManager, arenaScreen, enemyTypeToLoad, spawnPosNew, enemyScriptLevel, false);
                                    
                                    if (arguments.Count > 3)
                                    {
                                        // enemyCreated is read right after construction, so the
                                        // constructor has already made the enemy object; its tag
                                        // and last-chest flag are set before the action ever runs.
                                        spawnEnemyScriptAction.enemyCreated.Tag = arguments[3];
                                    }

                                    var chest = spawnEnemyScriptAction.enemyCreated as Chest_Basic;

                                    if (chest != null)
                                    {
                                        chest.isLastArenaChest = true;
                                    }
                                }

                                // The end sequence is built as its own LogicSet and queued as one
                                // action, so its steps run in order: wait for no enemies left,
                                // disable hazards, make players invincible, optionally zoom on the
                                // last kill, stop music, pause, optional dialogue, optional spawn,
                                // wait for no enemies again, wait for no items with coinsOnly
                                // true, then stage state and level end.
                                LogicSet sequenceEndLS = new LogicSet("CodeParser:sequenceEndLS");
                                // The Add calls between Begin and End fill sequenceEndLS.
                                LogicSet.Begin(sequenceEndLS);
                                LogicSet.Add(new CheckXEnemiesLeftAction(arenaZone, 0));
                                LogicSet.Add(new DisableAllZoneHazards(arenaScreen));
                            
                                LogicSet.Add(new MakePlayersInvincibleAction(arenaScreen, true));
                                // The zoom step is left out when the screen has disableEndZoom
                                // set.
                                if (!arenaScreen.disableEndZoom)
                                    LogicSet.Add(new RunFunctionAction(arenaScreen, "StartCameraZoomEffect", 0.15f, 1.5f, CameraTargetType.LastKilledEnemy));

                                // STOP_MODE.ALLOWFADEOUT is the FMOD Studio stop mode that lets
                                // the event fade out rather than cut off.
                                LogicSet.Add(new RunFunctionAction(arenaScreen, "StopMusic", FMOD.Studio.STOP_MODE.ALLOWFADEOUT));

                                LogicSet.Add(new DelayAction(2.5f));
                                if (dialogueToLoad != "")
                                {
                                    LogicSet.Add(new LoadDialogueAction(arenaScreen, dialogueToLoad, false));
                                    LogicSet.Add(new DelayAction(1.0f));
                                }

                                if (spawnEnemy == true)
                                {
                                    LogicSet.Add(spawnEnemyScriptAction);
                                }

                                // The second wait for zero enemies means an enemy spawned just
                                // before has to be gone before the wrap-up continues; without a
                                // spawn it directly follows the first check.
                                LogicSet.Add(new CheckXEnemiesLeftAction(arenaZone, 0));
                                LogicSet.Add(new DelayAction(1.0f));

                                LogicSet.Add(new WaitUntilNoItemsAction(game, true));
                                LogicSet.Add(new DelayAction(1.0f));

                                // NULL is compared exactly, so a lowercase null is taken as a
                                // stage name.
                                if (stageToLoadScript != "NULL")
                                {
                                    LogicSet.Add(new SetStageToLoadAction(game, stageToLoadScript));
                                }

                                LogicSet.Add(new SetStageStateAction(arenaScreen.Game, arenaScreen.stageName, StageState.Beaten, false, game.ScreenManager.CheckOnlineState(arenaScreen.stageName), true));      //Must appear before LevelEnd

                                // The command name string decides the ending: only
                                // RunStageEndScript adds LevelEndAction with true, as End_Stage
                                // does.
                                if (command == "RunStageEndScript")
                                {
                                    LogicSet.Add(new LevelEndAction(arenaScreen, true));
                                }

                                LogicSet.End();

                                // The whole sequence becomes a single action in the zone's list,
                                // or in an open condition block.
                                RunLogicSetAction sequenceEndAction = new RunLogicSetAction(sequenceEndLS);
                                AddActionToLevel(arenaZone, sequenceEndAction);
                                break;
                            }
                        case CMD.MakePlayersInvincible:
                            {
                                bool playersInvincible = true;
                                // No argument or an empty one keeps the default true; bool.Parse
                                // accepts any letter case of true or false.
                                if (arguments.Count > 0 && arguments[0] != null && arguments[0] != "")
                                {
                                    playersInvincible = bool.Parse(arguments[0]);
                                }

                                MakePlayersInvincibleAction makePlayersInvincibleAction = new MakePlayersInvincibleAction(arenaScreen, playersInvincible);
                                AddActionToLevel(arenaZone, makePlayersInvincibleAction);
                                break;
                            }
                        case CMD.DisplayMessage:
                            {
                                String messageLocID = arguments[0];
                                float duration = 0;
                                // Duration defaults to 0 when not given.
                                if (arguments.Count > 1)
                                {
                                    duration = Single.Parse(arguments[1], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                }

                                DisplayMessageAction messageAction = new DisplayMessageAction(arenaScreen, messageLocID, duration);
                                AddActionToLevel(arenaZone, messageAction);
                                break;
                            }
                        case CMD.HideMessage:
                            {
                                HideMessageAction hideMessageAction = new HideMessageAction(arenaScreen);
                                AddActionToLevel(arenaZone, hideMessageAction);
                                break;
                            }
                        case CMD.IncrementMapObjectiveText:
                            {
                                IncrementMapObjectiveTextAction incrementAction = new IncrementMapObjectiveTextAction(game);
                                AddActionToLevel(arenaZone, incrementAction);
                                break;
                            }
                        case CMD.SetFadeColour:
                            {
                                if (arguments.Count > 1)
                                {    //2 out of 3 arguments, must fill arg[0] even if NULL
                                    // In this form the first three arguments are read as bytes,
                                    // each 0 to 255 with larger values throwing OverflowException,
                                    // and passed as index, type and speed; the one-argument form
                                    // passes its text as an id.
                                    byte index = Byte.Parse(arguments[0], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                    byte type = Byte.Parse(arguments[1], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                    byte speed = Byte.Parse(arguments[2], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                    SetFadeColourAction fadeTypeAction = new SetFadeColourAction(arenaScreen, index, type, speed);
                                    AddActionToLevel(arenaZone, fadeTypeAction);
                                }
                                else
                                {    //1 argument
                                    String id = arguments[0];
                                    SetFadeColourAction fadeTypeAction = new SetFadeColourAction(arenaScreen, id);
                                    AddActionToLevel(arenaZone, fadeTypeAction);
                                }
                                break;
                            }
                        case CMD.FadeScreen:
                            {
                                // Three required floats: starting fade, target opacity and speed,
                                // in that order.
                                float startingFade = (float)Single.Parse(arguments[0], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                float fadeOpacity = Single.Parse(arguments[1], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                float speed = Single.Parse(arguments[2], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                SetFadeOpacityAction fadeAction = new SetFadeOpacityAction(arenaScreen, startingFade, fadeOpacity, speed);
                                AddActionToLevel(arenaZone, fadeAction);
                                break;
                            }
                        case CMD.SetMusicIntensity:
                            {
                                float musicIntensity = Single.Parse(arguments[0], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                SetMusicIntensityAction musicIntensityAction = new SetMusicIntensityAction(arenaScreen, musicIntensity);
                                AddActionToLevel(arenaZone, musicIntensityAction);
                                break;
                            }
                        case CMD.DisableMusicAutoIntensity:
                            {
                                // bool.Parse here has no default, so the argument is required.
                                bool disableIntensity = bool.Parse(arguments[0]);
                                DisableMusicAutoIntensityAction disableAutoIntensityAction = new DisableMusicAutoIntensityAction(arenaScreen, disableIntensity);
                                AddActionToLevel(arenaZone, disableAutoIntensityAction);
                                break;
                            }
                        case CMD.StartHPBarCount:
                            {
                                // Only one HP bar can be open: a second StartHPBarCount before
                                // StopHPBarCount throws while the script is being parsed.
                                if (m_displayHPBarAction != null)
                                    throw new Exception("Cannot call StartHPBarCount() without calling StopHPBarCount() first");

                                String hpBarTitle = arguments[0];
                                m_appendEnemyToHPBarCount = true;

                                // The action is queued at once and kept in the field, so later
                                // AddHPBarLine calls and spawned enemies update this same queued
                                // instance.
                                m_displayHPBarAction = new DisplayHPBarAction(hpBarTitle, arenaScreen);
                                AddActionToLevel(arenaZone, m_displayHPBarAction);
                                break;
                            }
                        case CMD.StopHPBarCount:
                            {
                                // Stopping only clears the parser's references; the already-queued
                                // bar action keeps the enemies and lines it was given.
                                m_appendEnemyToHPBarCount = false;
                                m_displayHPBarAction = null;
                                break;
                            }
                        case CMD.AddHPBarLine:
                            {
                                // Lines can only be added to an open bar; the percentage goes
                                // straight to the queued action at parse time.
                                if (m_displayHPBarAction == null)
                                    throw new Exception("Cannot call AddHPBarLine() without calling StartHPBarCount() first");

                                float hpBarPercent = Single.Parse(arguments[0], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                m_displayHPBarAction.AddHPBarLine(hpBarPercent);
                                break;
                            }
                        case CMD.WaitUntilHPLeft:
                            {
                                // Only a console warning: the check action is queued even when no
                                // bar is open.
                                if (m_displayHPBarAction == null)
                                    Console.WriteLine("Called WaitUntilHPLeft() before StartHPBarCount().");

                                float percentHPValue = Single.Parse(arguments[0], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                CheckBossBarHPReachedAction bossHPCheckAction = new CheckBossBarHPReachedAction(arenaScreen, percentHPValue);
                                AddActionToLevel(arenaZone, bossHPCheckAction);
                                break;
                            }
                        case CMD.AddCameraZoom:
                            {
                                // Zoom on the last killed enemy, then a PropertyValueReachedAction
                                // on cameraLockedToTarget with target Convert.ToSingle(true),
                                // which is 1.0f; both steps are packed into one queued action.
                                LogicSet cameraZoomLS = new LogicSet("CodeParser:cameraZoomLS");
                                LogicSet.Begin(cameraZoomLS);
                                LogicSet.Add(new RunFunctionAction(arenaScreen, "StartCameraZoomEffect", 0.15f, 1.5f, CameraTargetType.LastKilledEnemy));
                                LogicSet.Add(new PropertyValueReachedAction(arenaScreen, "cameraLockedToTarget", Convert.ToSingle(true)));
                                LogicSet.End();

                                RunLogicSetAction runCameraZoomLS = new RunLogicSetAction(cameraZoomLS);
                                AddActionToLevel(arenaZone, runCameraZoomLS); ;
                                break;
                            }
                        case CMD.AddWarning:
                            {
                                // Warning animation sequence: start, 3 seconds, finish, 0.2
                                // seconds, reset, queued together as one action.
                                LogicSet warningLS = new LogicSet("CodeParser:warningLS");
                                LogicSet.Begin(warningLS);

                                LogicSet.Add(new RunFunctionAction(arenaScreen, "StartWarningAnimation"));
                                LogicSet.Add(new DelayAction(3.0f));
                                LogicSet.Add(new RunFunctionAction(arenaScreen, "FinishWarningAnimation"));
                                LogicSet.Add(new DelayAction(0.2f));
                                LogicSet.Add(new RunFunctionAction(arenaScreen, "ResetWarningAnimation"));

                                LogicSet.End();

                                RunLogicSetAction runWarningLS = new RunLogicSetAction(warningLS);
                                AddActionToLevel(arenaZone, runWarningLS); ;
                                break;
                            }
                        case CMD.AddZoneEffect:
                            {
                                ZoneEffectType zoneEffectType = (ZoneEffectType)(Enum.Parse(typeof(ZoneEffectType), arguments[0]));
                                // Unlike most arena commands this is not queued: the effect is
                                // added to the zone during parsing, stepping through
                                // AddZoneEffect's sequence.
                                foreach (object o in arenaZone.AddZoneEffect(zoneEffectType, true, arguments))
                                {
                                    yield return null;
                                }
                                break;
                            }
                        case CMD.AddGlobalEffect:
                            {
                                // The arena screen applies global effects to globalZoneList,
                                // whereas the cutscene and map branches use arenaZoneList.
                                ZoneEffectType globalEffectType = (ZoneEffectType)(Enum.Parse(typeof(ZoneEffectType), arguments[0]));
                                foreach (ArenaZone globalZone in arenaScreen.globalZoneList)
                                {
                                    foreach (object o in globalZone.AddZoneEffect(globalEffectType, false, arguments))
                                    {
                                        yield return null;
                                    }
                                }
                                break;
                            }
                        case CMD.ToggleGlobalZoneEffect:
                            {
                                // Both arguments are required: the effect name and a bool state.
                                // The toggle is queued on the passed-in zone only, not applied to
                                // globalZoneList.
                                ZoneEffectType zoneEffectToChange = (ZoneEffectType)(Enum.Parse(typeof(ZoneEffectType), arguments[0]));
                                bool effectState = bool.Parse(arguments[1]);
                                ToggleZoneEffectAction zoneStateAction = new ToggleZoneEffectAction(arenaZone, zoneEffectToChange, effectState);
                                AddActionToLevel(arenaZone, zoneStateAction);
                                break;
                            }
                        case CMD.DisableZoneEffect:
                            {
                                // Disabling happens at parse time, so it takes effect before any
                                // action queued by the same script runs.
                                ZoneEffectType zoneDisableEffectType = (ZoneEffectType)(Enum.Parse(typeof(ZoneEffectType), arguments[0]));
                                arenaZone.DisableZoneEffect(zoneDisableEffectType);
                                break;
                            }
                        case CMD.AddToEnemyLevel:
                            {
                                // Replaced, not accumulated, then scaled: AddToEnemyLevel(3) at
                                // count 1 (factor 2) sets the bonus to 6, and a later
                                // AddToEnemyLevel(1) makes it 2, not 8.
                                m_appendedEnemyLevel = int.Parse(arguments[0], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                m_appendedEnemyLevel = (int)(m_appendedEnemyLevel * ngPlusAppendMod);
                                break;
                            }
                        case CMD.SetEnemyLevel:
                            {
                                // Per-zone level, scaled the same way: SetEnemyLevel(5) at count 2
                                // (factor 4) gives 20. It lasts until the zone changes.
                                m_enemyLevel = int.Parse(arguments[0], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                m_enemyLevel = (int)(m_enemyLevel * ngPlusAppendMod);
                                break;
                            }
                        case CMD.SetGlobalEnemyLevel:
                            {
                                // Unlike the per-zone level, this also raises enemies that already
                                // exist and pushes the value into every zone.
                                m_globalEnemyLevel = int.Parse(arguments[0], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                m_globalEnemyLevel = (int)(m_globalEnemyLevel * ngPlusAppendMod);
                                yield return null;

                                // The new global level is added to every enemy in the first
                                // enemyArray_count slots. Example: SetGlobalEnemyLevel(3) at count
                                // 1 becomes 6, and an existing enemy at level 2 ends at 8.
                                for (int i = 0; i < arenaScreen.Game.EnemyManager.enemyArray_count; i++)
                                {
                                    arenaScreen.Game.EnemyManager.enemyArray[i].level += m_globalEnemyLevel;
                                }
                                yield return null;

                                // Each zone in both the arena and global lists receives the same
                                // value.
                                foreach (ArenaZone zone in arenaScreen.arenaZoneList)
                                {
                                    zone.globalEnemyLevel = m_globalEnemyLevel;
                                }
                                yield return null;

                                foreach (ArenaZone zone in arenaScreen.globalZoneList)
                                {
                                    zone.globalEnemyLevel = m_globalEnemyLevel;
                                }
                                yield return null;
                                break;
                            }
                        case CMD.SpawnChest:
                            {
                                // Arguments: chest EnemyType, marker name, tag, optional
                                // last-chest flag. The level follows the same rule as the other
                                // spawns.
                                EnemyType chestType = (EnemyType)Enum.Parse(typeof(EnemyType), arguments[0]);
                                MarkerObj chestMarkerObj = arenaZone.getMarkerObj(arguments[1]);
                                String chestTag = arguments[2];
                                bool isLastArenaChest = false;
                                if (arguments.Count > 3)
                                {
                                    isLastArenaChest = bool.Parse(arguments[3]);
                                }

                                int chestLevel = 0;
                                if (m_enemyLevel != -1)
                                {
                                    chestLevel = m_enemyLevel;
                                }
                                else if (m_enemyLevel == -1 && m_globalEnemyLevel != -1)
                                {
                                    chestLevel = m_globalEnemyLevel;
                                }

                                chestLevel += m_appendedEnemyLevel;
                                foreach (object o in game.EnemyManager.LoadEnemySpriteSheetIfNeeded(chestType))
                                {
                                    yield return null;
                                }

                                // The final true sits in the parameter SpawnEnemy fills from its
                                // optional override argument, so chests are always created with
                                // that flag set.
                                SpawnEnemyAction spawnChestAction = new SpawnEnemyAction(game.EnemyManager, arenaScreen, chestType, chestMarkerObj.AbsPosition, chestLevel, true);
                                spawnChestAction.enemyCreated.Tag = chestTag;

                                // The last-chest flag is only applied when the created object is a
                                // Chest_Basic; other types ignore it.
                                var spawnedChest = spawnChestAction.enemyCreated as Chest_Basic;
                                if (spawnedChest != null)
                                    spawnedChest.isLastArenaChest = isLastArenaChest;

                                AddActionToLevel(arenaZone, spawnChestAction);
                                break;
                            }
                        case CMD.SpawnEnemy:
                            {
                                // Each SpawnEnemy first queues a shield-rotation index step, so
                                // the index advances once per spawn statement, before the spawn
                                // itself.
                                IncrementShieldRotationIndexAction incrementShieldIndex1 = new IncrementShieldRotationIndexAction(game.EnemyManager);
                                AddActionToLevel(arenaZone, incrementShieldIndex1);

                                // Arguments: EnemyType name, marker name, optional override flag,
                                // optional dictionary name under which the created enemy is
                                // stored, for example for Trace.
                                EnemyType enemyType = (EnemyType)Enum.Parse(typeof(EnemyType), arguments[0]);
                                MarkerObj markerObj = arenaZone.getMarkerObj(arguments[1]);

                                bool overrideSpawnLim = false;
                                if (arguments.Count > 2)
                                {
                                    overrideSpawnLim = Convert.ToBoolean(arguments[2]);
                                }

                                // A missing marker throws here, during parsing, rather than when
                                // the spawn runs.
                                if (markerObj == null)
                                    throw new Exception("Could not find marker: " + arguments[1] + " in arena zone. SpawnEnemy failed.");

                                Vector2 spawnPos = markerObj.AbsPosition;    //For now get marker position, but it would be better to create an actual spawn position (for flying boss type etc.)

                                int enemyLevel = 0;
                                if (m_enemyLevel != -1)
                                {
                                    enemyLevel = m_enemyLevel;
                                }
                                else if (m_enemyLevel == -1 && m_globalEnemyLevel != -1)
                                {
                                    enemyLevel = m_globalEnemyLevel;
                                }

                                enemyLevel += m_appendedEnemyLevel;
                                // The sprite sheet is loaded before the action is built, stepping
                                // through the manager's load sequence.
                                foreach (object o in game.EnemyManager.LoadEnemySpriteSheetIfNeeded(enemyType))
                                {
                                    yield return null;
                                }

                                SpawnEnemyAction spawnEnemyAction = new SpawnEnemyAction(game.EnemyManager, arenaScreen, enemyType, spawnPos, enemyLevel, overrideSpawnLim);
                                AddActionToLevel(arenaZone, spawnEnemyAction);

                                // Enemies spawned while a bar is open are added to it at parse
                                // time.
                                if (m_appendEnemyToHPBarCount)
                                {
                                    m_displayHPBarAction.AddObjToList(spawnEnemyAction.enemyCreated);
                                }
                                
                                //Add spawned enemy to dictionary if spawned enemy wants to be referenced later
                                if (arguments.Count > 3)
                                {
                                    // Dictionary.Add throws on a name already used by any spawn,
                                    // anchor or random value.
                                    m_nameDict.Add(arguments[3], spawnEnemyAction.enemyCreated);
                                }
                                break;
                            }
                        case CMD.SpawnSquad:
                            {
                                // Arguments: summon budget, delay between spawns, then optional
                                // applyPlayerMod (default true), overrideSpawnLimit and
                                // resourcePoolEnemies (both default false).
                                IncrementShieldRotationIndexAction incrementShieldIndex2 = new IncrementShieldRotationIndexAction(game.EnemyManager);
                                AddActionToLevel(arenaZone, incrementShieldIndex2);

                                float delay = Single.Parse(arguments[1], System.Globalization.NumberStyles.Any, game.cultureInfo);

                                bool applyPlayerMod = true;
                                bool overrideSpawnLimit = false;
                                bool resourcePoolEnemies = false;
                                if (arguments.Count > 2)
                                {
                                    applyPlayerMod = Convert.ToBoolean(arguments[2]);
                                }
                                if (arguments.Count > 3)
                                {
                                    overrideSpawnLimit = Convert.ToBoolean(arguments[3]);
                                }
                                if (arguments.Count > 4)
                                {
                                    resourcePoolEnemies = Convert.ToBoolean(arguments[4]);
                                }

                                // Squads spawned inside a condition block never get player-count
                                // scaling, whatever the third argument says.
                                if (m_scriptConditionAction != null)
                                    applyPlayerMod = false;

                                m_ngPlusApplyPlayerModFlag = applyPlayerMod;

                                float summonAmount = Single.Parse(arguments[0], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                float onePlayerSummonAmt = summonAmount;
                                float twoPlayerSummonAmt = summonAmount;
                                float threePlayerSummonAmt = summonAmount;
                                float fourPlayerSummonAmt = summonAmount;

                                // Each budget is the base amount times that player count's
                                // SUMMON_VALUE_MOD entry plus its SUMMON_VALUE_ADD entry, index 0
                                // for one player up to 3 for four. Without applyPlayerMod all four
                                // budgets equal the base amount.
                                if (applyPlayerMod == true)
                                {
                                    onePlayerSummonAmt *= EnemyEV.SUMMON_VALUE_MOD[0];
                                    twoPlayerSummonAmt *= EnemyEV.SUMMON_VALUE_MOD[1];
                                    threePlayerSummonAmt *= EnemyEV.SUMMON_VALUE_MOD[2];
                                    fourPlayerSummonAmt *= EnemyEV.SUMMON_VALUE_MOD[3];

                                    onePlayerSummonAmt += EnemyEV.SUMMON_VALUE_ADD[0];
                                    twoPlayerSummonAmt += EnemyEV.SUMMON_VALUE_ADD[1];
                                    threePlayerSummonAmt += EnemyEV.SUMMON_VALUE_ADD[2];
                                    fourPlayerSummonAmt += EnemyEV.SUMMON_VALUE_ADD[3];
                                }

                                // New-game-plus scaling only runs when applyPlayerMod is still
                                // true, since the flag was just set from it. For count n each
                                // budget is multiplied by 1 + 0.25n and increased by 0.75n.
                                // Example: a budget of 12 at n = 2 becomes 12 * 1.5 + 1.5 = 19.5,
                                // before the caps below.
                                if (hostPlayer != null && hostPlayer.newGamePlusCount > 0 && m_ngPlusApplyPlayerModFlag == true)
                                {
                                    float genScale = 1 + (.25f * hostPlayer.newGamePlusCount);
                                    float genAdd = (.75f * hostPlayer.newGamePlusCount);
                                    onePlayerSummonAmt *= genScale;
                                    twoPlayerSummonAmt *= genScale;
                                    threePlayerSummonAmt *= genScale;
                                    fourPlayerSummonAmt *= genScale;

                                    onePlayerSummonAmt += genAdd;
                                    twoPlayerSummonAmt += genAdd;
                                    threePlayerSummonAmt += genAdd;
                                    fourPlayerSummonAmt += genAdd;

                                    // Each budget is capped separately by its own
                                    // NGPLUS_MAX_SUMMON_VALUE entry.
                                    if (onePlayerSummonAmt > NGPlusEV.NGPLUS_MAX_SUMMON_VALUE[0])
                                    {
                                        onePlayerSummonAmt = NGPlusEV.NGPLUS_MAX_SUMMON_VALUE[0];
                                    }
                                    if (twoPlayerSummonAmt > NGPlusEV.NGPLUS_MAX_SUMMON_VALUE[1])
                                    {
                                        twoPlayerSummonAmt = NGPlusEV.NGPLUS_MAX_SUMMON_VALUE[1];
                                    }
                                    if (threePlayerSummonAmt > NGPlusEV.NGPLUS_MAX_SUMMON_VALUE[2])
                                    {
                                        threePlayerSummonAmt = NGPlusEV.NGPLUS_MAX_SUMMON_VALUE[2];
                                    }
                                    if (fourPlayerSummonAmt > NGPlusEV.NGPLUS_MAX_SUMMON_VALUE[3])
                                    {
                                        fourPlayerSummonAmt = NGPlusEV.NGPLUS_MAX_SUMMON_VALUE[3];
                                    }
                                }

                                // Enemies are picked against the four-player budget; the smaller
                                // budgets are used afterwards only to decide how many players each
                                // picked enemy requires.
                                float remainingSummonAmt = fourPlayerSummonAmt;

                                List<EnemyObj> enemySummonList = new List<EnemyObj>();
                                List<EnemyObj> enemiesToSpawn = new List<EnemyObj>();

                                yield return null;

                                //Get the summon values for the enemies that are going to be spawned by instantiating the enemy obj itself.
                                float lowestSummonValue = Single.MaxValue;
                                foreach (string enemyName in m_squadList)
                                {
                                    EnemyType enemyType = (EnemyType)Enum.Parse(typeof(EnemyType), enemyName);

                                    foreach (object o in game.EnemyManager.LoadEnemySpriteSheetIfNeeded(enemyType))
                                    {
                                        yield return null;
                                    }

                                    // One template EnemyObj is created and initialised per list
                                    // entry to read its summonValue; the spawn steps below use
                                    // only each template's type and cost.
                                    EnemyObj squadEnemy = game.EnemyManager.CreateEnemyObj(enemyType);
                                    squadEnemy.ForceInitializeData();
                                    enemySummonList.Add(squadEnemy);

                                    // lowestSummonValue ends as the cheapest cost; with an empty
                                    // m_squadList it stays Single.MaxValue and the loop below does
                                    // not run, so nothing spawns.
                                    if (squadEnemy.summonValue <= lowestSummonValue)
                                    {
                                        lowestSummonValue = squadEnemy.summonValue;
                                    }
                                }
                                yield return null;

                                // The cheapest template is never removed, since its cost never
                                // exceeds the remaining budget while the loop runs, so the list
                                // cannot empty. Example: budget 10 with costs 3 and 5: picks 5, 5
                                // leave 0 and stop; picks 3, 3 leave 4, a pick of 5 then removes
                                // that template, and one more 3 leaves 1, which stops the loop.
                                while (remainingSummonAmt >= lowestSummonValue)    //As long as your summon amount will allow another enemy to spawn, add them to the list...
                                {
                                    //Select a random enemy object to determine if this enemy is added to list, by comparing their summonValue with the remaining amount of summon value
                                    EnemyObj squadEnemy = enemySummonList[cs.Blit.RNG.get(38).RandomInt(0, enemySummonList.Count - 1)];
                                    if (squadEnemy.summonValue > remainingSummonAmt)    //We cannot spawn this enemy to our list, so remove...
                                    {
                                        enemySummonList.Remove(squadEnemy);
                                    }
                                    else
                                    {
                                        remainingSummonAmt -= squadEnemy.summonValue;
                                        enemiesToSpawn.Add(squadEnemy);
                                    }
                                }

                                // Running total of the cost of enemies already spawned in this
                                // squad, in spawn order.
                                float accumulatedSummonAmt = 0;
                                for (int i = 0; i < enemiesToSpawn.Count; i++)
                                {
                                    EnemyObj enemyToSpawn = enemiesToSpawn[i];
                                    EnemyType enemyType = (EnemyType)enemyToSpawn.objType;

                                    String spawnPtName;
                                    // While two or more names remain, a random one is taken and
                                    // removed; the last one is taken and the pool refilled from
                                    // m_squadSpawnPts. Example with A, B, C: two random draws,
                                    // then the remaining name, then a fresh pool of three.
                                    if (m_duplicateSquadSpawnPts.Count < 2)
                                    {
                                        spawnPtName = m_duplicateSquadSpawnPts[0];
                                        m_duplicateSquadSpawnPts.Clear();
                                        m_duplicateSquadSpawnPts = new List<String>(m_squadSpawnPts);
                                    }
                                    else
                                    {
                                        int randIndex = cs.Blit.RNG.get(39).RandomInt(0, m_duplicateSquadSpawnPts.Count - 1);
                                        spawnPtName = m_duplicateSquadSpawnPts[randIndex];
                                        m_duplicateSquadSpawnPts.RemoveAt(randIndex);
                                    }

                                    MarkerObj squadMarkerObj = arenaZone.getMarkerObj(spawnPtName);
                                    if (squadMarkerObj == null)
                                        throw new Exception("Could not find marker: " + spawnPtName + " in arena zone. SpawnEnemy failed.");

                                    Vector2 squadSpawnPos = squadMarkerObj.AbsPosition;

                                    // Same level rule as SpawnEnemy, evaluated for each enemy.
                                    int enemyLevel = 0;
                                    if (m_enemyLevel != -1)
                                    {
                                        enemyLevel = m_enemyLevel;
                                    }
                                    else if (m_enemyLevel == -1 && m_globalEnemyLevel != -1)
                                    {
                                        enemyLevel = m_globalEnemyLevel;
                                    }
                                    enemyLevel += m_appendedEnemyLevel;
                                    yield return null;

                                    // Direct path: one SpawnEnemyAction at the drawn marker. Pool
                                    // path: the resource-pooled action receives every squad spawn
                                    // point, and the drawn name is used only for the marker check
                                    // above.
                                    if (resourcePoolEnemies == false)
                                    {
                                        foreach (object o in game.EnemyManager.LoadEnemySpriteSheetIfNeeded(enemyType))
                                        {
                                            yield return null;
                                        }

                                        SpawnEnemyAction squadEnemySpawnAction = new SpawnEnemyAction(game.EnemyManager, arenaScreen, enemyType, squadSpawnPos, enemyLevel, overrideSpawnLimit);
                                        EnemyObj spawnedEnemy = squadEnemySpawnAction.enemyCreated;
                                        // With override set, the enemy is also marked as not
                                        // counting toward the spawn limit.
                                        if (overrideSpawnLimit == true)
                                        {
                                            spawnedEnemy.spawnLimitCountable = false;
                                        }

                                        accumulatedSummonAmt += enemyToSpawn.summonValue;

                                        if (m_appendEnemyToHPBarCount)
                                        {
                                            m_displayHPBarAction.AddObjToList(squadEnemySpawnAction.enemyCreated);
                                        }

                                        // The requirement is the first budget the running total
                                        // fits in. Example with budgets 6, 9, 12, 15 and five
                                        // enemies costing 3: totals 3 and 6 need 1 player, 9 needs
                                        // 2, 12 needs 3, 15 needs 4.
                                        if (applyPlayerMod == true)
                                        {
                                            if (accumulatedSummonAmt <= onePlayerSummonAmt)
                                            {
                                                spawnedEnemy.requiredNumPlayers = 1;
                                            }
                                            else if (accumulatedSummonAmt <= twoPlayerSummonAmt)
                                            {
                                                spawnedEnemy.requiredNumPlayers = 2;
                                            }
                                            else if (accumulatedSummonAmt <= threePlayerSummonAmt)
                                            {
                                                spawnedEnemy.requiredNumPlayers = 3;
                                            }
                                            else
                                            {
                                                spawnedEnemy.requiredNumPlayers = 4;
                                            }
                                        }
                                        else
                                        {
                                            spawnedEnemy.requiredNumPlayers = 1;
                                        }

                                        AddActionToLevel(arenaZone, squadEnemySpawnAction);
                                    }
                                    //Spawn using the resource pool
                                    else if (resourcePoolEnemies == true)
                                    {
                                        //Prepare a list of spawn points
                                        List<Vector2> spawnPts = new List<Vector2>();

                                        // Every squad spawn point is resolved to a position here,
                                        // and any missing marker throws.
                                        foreach (String ptName in m_squadSpawnPts)
                                        {
                                            MarkerObj ptMarkerObj = arenaZone.getMarkerObj(ptName);
                                            if (ptMarkerObj == null)
                                                throw new Exception("Could not find marker: " + ptName + " in arena zone. SpawnEnemy failed.");

                                            Vector2 ptSpawnPos = ptMarkerObj.AbsPosition;
                                            spawnPts.Add(ptSpawnPos);
                                        }

                                        foreach (object o in game.EnemyManager.LoadEnemySpriteSheetIfNeeded(enemyType))
                                        {
                                            yield return null;
                                        }

                                        // The pooled action reports the enemyArray slots it filled
                                        // through enemyIndexList; each of those enemies gets the
                                        // same player requirement and spawn-limit flag. Unlike the
                                        // direct path, these enemies are not added to the HP bar
                                        // here.
                                        SpawnResourcePooledEnemyAction squadRPEnemySpawnAction = new SpawnResourcePooledEnemyAction(game.EnemyManager, arenaScreen, enemyType, spawnPts, enemyLevel, overrideSpawnLimit);
                                        List<int> enemyIndexList = squadRPEnemySpawnAction.enemyIndexList;
                                        accumulatedSummonAmt += enemyToSpawn.summonValue;

                                        // Same budget thresholds as the direct path, kept in an
                                        // sbyte for the pooled enemies.
                                        sbyte requiredNumPlayers = 1;
                                        if (applyPlayerMod == true)
                                        {
                                            if (accumulatedSummonAmt <= onePlayerSummonAmt)
                                            {
                                                requiredNumPlayers = 1;
                                            }
                                            else if (accumulatedSummonAmt <= twoPlayerSummonAmt)
                                            {
                                                requiredNumPlayers = 2;
                                            }
                                            else if (accumulatedSummonAmt <= threePlayerSummonAmt)
                                            {
                                                requiredNumPlayers = 3;
                                            }
                                            else
                                            {
                                                requiredNumPlayers = 4;
                                            }
                                        }
                                        else
                                        {
                                            requiredNumPlayers = 1;
                                        }

                                        foreach (int enemyIndex in enemyIndexList)
                                        {
                                            EnemyObj spawnedEnemy = game.EnemyManager.enemyArray[enemyIndex];
                                            spawnedEnemy.requiredNumPlayers = requiredNumPlayers;

                                            if (overrideSpawnLimit == true)
                                            {
                                                spawnedEnemy.spawnLimitCountable = false;
                                            }
                                        }

                                        AddActionToLevel(arenaZone, squadRPEnemySpawnAction);
                                    }

                                    // Example: five enemies with a positive delay queue four delay
                                    // actions, one after each of the first four spawns.
                                    if (delay > 0 && i < (enemiesToSpawn.Count - 1))
                                    {    //No delay on the last enemy for faster spawn lines
                                        SpawnPerWaveDelayAction pt = new SpawnPerWaveDelayAction(delay, arenaScreen);
                                        AddActionToLevel(arenaZone, pt); ;
                                    }
                                }
                                break;
                            }
                        case CMD.SetSquadEnemies:
                            {
                                // The argument list replaces the squad list; duplicates among the
                                // arguments are kept and weight the random pick.
                                m_squadList.Clear();

                                foreach (string s in arguments)
                                {
                                    m_squadList.Add(s);
                                }

                                // With new-game-plus active and the flag set, each eligible
                                // argument adds more entries, widening the pool to other tiers;
                                // names containing any of the excluded markers below are left as
                                // given.
                                if (hostPlayer != null && hostPlayer.newGamePlusCount > 0 && m_ngPlusApplyPlayerModFlag == true)
                                {
                                    foreach (string s in arguments)
                                    {
                                        if (!s.Contains("Breakable_") && !s.Contains("Boss_") && !s.Contains("Hazard_") && !s.Contains("Chest_") && !s.Contains("Key_") && !s.Contains("LandMine_") && !s.Contains("WallCannon") && !s.Contains("Dummy_"))
                                        {
                                            string ssap1 = s;
                                            if (ssap1.Contains("_Basic") || ssap1.Contains("_Advanced"))
                                            {
                                                // Worked list for one argument X_Basic: the original
                                                // plus three more X_Basic, four X_Advanced and one
                                                // X_Expert, a 4:4:1 weighting by tier. A name
                                                // containing TimeBomb or _Expert only gets the three
                                                // extra copies. SpawnSquad parses every entry as an
                                                // EnemyType, so a generated name that is not a
                                                // member throws there.
                                                for (int i = 0; i < 3; i++)
                                                {
                                                    m_squadList.Add(ssap1);
                                                }
                                                if (!ssap1.Contains("TimeBomb") && !ssap1.Contains("_Expert"))
                                                {
                                                    string ssap2 = ssap1;
                                                    if (ssap2.Contains("_Basic"))
                                                    {
                                                        ssap2 = ssap1.Replace("_Basic", "_Advanced");
                                                    }
                                                    else if (ssap2.Contains("_Advanced"))
                                                    {
                                                        ssap2 = ssap1.Replace("_Advanced", "_Basic");
                                                    }
                                                    for (int i = 0; i < 4; i++)
                                                    {
                                                        m_squadList.Add(ssap2);
                                                    }
                                                    ssap1 = ssap1.Replace("_Basic", "_Expert");
                                                    ssap1 = ssap1.Replace("_Advanced", "_Expert");
                                                    for (int i = 0; i < 1; i++)
                                                    {
                                                        m_squadList.Add(ssap1);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Afterwards every entry containing Hexxer, including ones
                                    // just added, gets a random tier: the text after the last '_'
                                    // is replaced by Basic, Advanced or Expert for RandomInt
                                    // results 0, 1 or 2.
                                    for (int i = 0; i < m_squadList.Count; i++)
                                    {
                                        string s = m_squadList[i];
                                        if (s.Contains("Hexxer"))
                                        {
                                            int newTier = cs.Blit.RNG.get(40).RandomInt(0, 2);
                                            if (newTier == 0)
                                            {
                                                m_squadList[i] = s.Substring(0, s.LastIndexOf('_') + 1) + "Basic";
                                            }
                                            else if (newTier == 1)
                                            {
                                                m_squadList[i] = s.Substring(0, s.LastIndexOf('_') + 1) + "Advanced";
                                            }
                                            else if (newTier == 2)
                                            {
                                                m_squadList[i] = s.Substring(0, s.LastIndexOf('_') + 1) + "Expert";
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        case CMD.SetSquadSpawnPoints:
                            {
                                // Both lists are reset together, so the draw pool starts full and
                                // any partly used pool from an earlier squad is discarded.
                                m_squadSpawnPts.Clear();
                                m_duplicateSquadSpawnPts.Clear();
                                foreach (string s in arguments)
                                {
                                    m_squadSpawnPts.Add(s);
                                    m_duplicateSquadSpawnPts.Add(s);
                                }
                                break;
                            }
                        case CMD.KillAllEnemies:
                            {
                                bool overrideDeathAnim = false;
                                // Default false; an empty argument, as from KillAllEnemies(),
                                // keeps the default.
                                if (arguments.Count > 0 && arguments[0] != "")
                                {
                                    overrideDeathAnim = bool.Parse(arguments[0]);
                                }

                                KillAllEnemiesAction killEnemiesAction = new KillAllEnemiesAction(game.EnemyManager, overrideDeathAnim);
                                AddActionToLevel(arenaZone, killEnemiesAction);
                                break;
                            }
                        case CMD.SetRandomInt:
                            {
                                int randMinInt = int.Parse(arguments[0], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                int randMaxInt = int.Parse(arguments[1], System.Globalization.NumberStyles.Any, game.cultureInfo);

                                // The random value is drawn once, at parse time, and stored under
                                // the third argument; Trace with that name prints it.
                                m_nameDict.Add(arguments[2], cs.Blit.RNG.get(41).RandomInt(randMinInt, randMaxInt));
                                break;
                            }
                        case CMD.SetRandomFloat:
                            {
                                float randMinFloat = Single.Parse(arguments[0], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                float randMaxFloat = Single.Parse(arguments[1], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                m_nameDict.Add(arguments[2], cs.Blit.RNG.get(42).RandomFloat(randMinFloat, randMaxFloat));
                                break;
                            }
                        case CMD.RunFunction:
                            {
                                // Only the function name is passed; further arguments are ignored.
                                RunFunctionAction runFunctionAction = new RunFunctionAction(arenaScreen, arguments[0]);
                                AddActionToLevel(arenaZone, runFunctionAction);
                                break;
                            }
                        case CMD.Wait:
                            {
                                float delayTime = Single.Parse(arguments[0], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                DelayAction delayAction = new DelayAction(delayTime);
                                AddActionToLevel(arenaZone, delayAction);
                                break;
                            }
                        case CMD.WrapTexture:
                            {
                                // Placement comes from objectsToPassIn rather than the script:
                                // name, x, y, width, height, scaleX, scaleY, layer and insertion
                                // index at positions 0 to 8. Only the texture name comes from the
                                // script argument.
                                String name = objectsToPassIn[0] as String;
                                float x = Convert.ToSingle(objectsToPassIn[1]);
                                float y = Convert.ToSingle(objectsToPassIn[2]);
                                float width = Convert.ToSingle(objectsToPassIn[3]);
                                float height = Convert.ToSingle(objectsToPassIn[4]);
                                float scaleX = Convert.ToSingle(objectsToPassIn[5]);
                                float scaleY = Convert.ToSingle(objectsToPassIn[6]);
                                int layer = Convert.ToInt32(objectsToPassIn[7]);
                                int insertionIndex = Convert.ToInt32(objectsToPassIn[8]);
                                BrawlerWrapSpriteObj wrapSpriteObj = new BrawlerWrapSpriteObj(arguments[0]);

                                wrapSpriteObj.Name = name;
                                wrapSpriteObj.X = x;
                                wrapSpriteObj.Y = y;
                                wrapSpriteObj.wrapWidth = width;
                                wrapSpriteObj.wrapHeight = height;
                                wrapSpriteObj.ScaleX = scaleX;
                                wrapSpriteObj.ScaleY = scaleY;

                                // The object is inserted into the screen immediately, not queued.
                                arenaScreen.InsertGameObj(wrapSpriteObj, layer, insertionIndex);
                                break;
                            }
                        case CMD.Anchor:
                            {
                                // The anchor is queued at its place in the zone's action list and
                                // also registered by name, so any GoToAnchor or wait action that
                                // names it must come after this statement.
                                AnchorAction anchor = new AnchorAction();
                                AddActionToLevel(arenaZone, anchor);

                                m_nameDict.Add(arguments[0], anchor);
                                break;
                            }
                        case CMD.GoToAnchor:
                            {
                                // Resolved at parse time with the indexer, so the anchor's
                                // statement must come earlier in the script; otherwise
                                // KeyNotFoundException is thrown.
                                LogicAction anchorLS = m_nameDict[arguments[0]] as LogicAction;
                                GoToAnchorAction goToAnchorAction = new GoToAnchorAction(anchorLS);
                                AddActionToLevel(arenaZone, goToAnchorAction);
                                break;
                            }
                        case CMD.WaitForExternalAnchorCallAction:
                            {
                                // The whole argument list is passed; the names in it are linked to
                                // dictionary entries by LinkAllAnchors after this statement.
                                WaitForExternalAnchorCallAction anchorCall = new WaitForExternalAnchorCallAction(arguments);
                                AddActionToLevel(arenaZone, anchorCall);
                                break;
                            }
                        case CMD.StartKillCount:
                            {
                                StartKillCountAction startKillCountAction = new StartKillCountAction(game.EnemyManager);
                                AddActionToLevel(arenaZone, startKillCountAction);
                                break;
                            }
                        case CMD.CheckKillCountReached:
                            {
                                int numEnemiesToCheck = int.Parse(arguments[0], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                CheckKillCountReachedAction checkKillCountAction = new CheckKillCountReachedAction(game.EnemyManager, numEnemiesToCheck);
                                AddActionToLevel(arenaZone, checkKillCountAction);
                                break;
                            }
                        case CMD.Trace:
                            {
                                TraceAction trace;
                                // A name stored in m_nameDict, such as a random value, enemy or
                                // anchor, is replaced by its ToString text at parse time; any
                                // other text is traced literally.
                                if (m_nameDict.ContainsKey(arguments[0]))
                                {
                                    trace = new TraceAction(m_nameDict[arguments[0]].ToString());
                                }
                                else
                                {
                                    trace = new TraceAction(arguments[0]);
                                }

                                AddActionToLevel(arenaZone, trace);
                                break;
                            }
                        case CMD.StartCondition:
                            {
                                // Opens a condition block; from here until EndCondition every
                                // queued action is collected in it. The assertion is the only
                                // guard, and the second argument is passed to the condition as
                                // given.
                                CDGDebug.Assert(m_scriptConditionAction == null, "StartCondition script already running. Please call EndCondition script first.");
                                ScriptConditionType scriptConditionType = (ScriptConditionType)(Enum.Parse(typeof(ScriptConditionType), arguments[0]));
                                m_scriptConditionAction = new ScriptConditionAction(arenaScreen, scriptConditionType, arguments[1]);
                                break;
                            }
                        case CMD.EndCondition:
                            {
                                CDGDebug.Assert(m_scriptConditionAction != null, "No condition script to end. Please call StartCondition script first.");
                                // Added straight to the zone: going through AddActionToLevel while
                                // the field is still set would put the block inside itself.
                                arenaZone.AddLogicAction(m_scriptConditionAction);

                                m_scriptConditionAction = null;
                                break;
                            }
                        case CMD.WaitUntilKillAll:
                            {
                                // Queued waits judged on this zone: all enemies dead here, or the
                                // given count left in WaitUntilXLeft.
                                CheckAllEnemiesDeadAction checkEnemiesAliveAction = new CheckAllEnemiesDeadAction(arenaZone);
                                AddActionToLevel(arenaZone, checkEnemiesAliveAction);
                                break;
                            }
                        case CMD.WaitUntilXLeft:
                            {
                                int enemiesLeft = int.Parse(arguments[0], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                CheckXEnemiesLeftAction checkEnemiesLeftAction = new CheckXEnemiesLeftAction(arenaZone, enemiesLeft);
                                AddActionToLevel(arenaZone, checkEnemiesLeftAction);
                                break;
                            }
                        case CMD.WaitForExternalCall:
                            {
                                WaitForExternalResumeCallAction externalCallAction = new WaitForExternalResumeCallAction(arenaZone);
                                AddActionToLevel(arenaZone, externalCallAction);
                                break;
                            }
                        //BEGIN RESERVED ENGINE FUNCTIONS
                        case CMD.End_Stage:
                            {
                                // End_Stage passes true and End_Exit false to LevelEndAction.
                                LevelEndAction levelEndSuccess = new LevelEndAction(arenaScreen, true);
                                AddActionToLevel(arenaZone, levelEndSuccess);
                                break;
                            }
                        case CMD.End_Exit:
                            {
                                LevelEndAction levelEndExit = new LevelEndAction(arenaScreen, false);
                                AddActionToLevel(arenaZone, levelEndExit);
                                break;
                            }
                        case CMD.SetStageBeaten:
                            {
                                // Nothing is queued when the first passed-in object is a
                                // TransitionZone. Otherwise each named stage gets its own action,
                                // or the current stage when no name is given; the online flag is
                                // always taken from the current stage, even for named ones.
                                if (objectsToPassIn[0] is TransitionZone)
                                {
                                }
                                else if (arguments.Count > 0 && arguments[0] != "")
                                {
                                    foreach (String levelName in arguments)
                                    {
                                        SetStageStateAction stateAction = new SetStageStateAction(arenaScreen.Game, levelName, StageState.Beaten, false, game.ScreenManager.CheckOnlineState(arenaScreen.stageName), true);
                                        AddActionToLevel(arenaZone, stateAction);
                                    }
                                }
                                else
                                {
                                    SetStageStateAction stateAction = new SetStageStateAction(arenaScreen.Game, arenaScreen.stageName, StageState.Beaten, false, game.ScreenManager.CheckOnlineState(arenaScreen.stageName), true);
                                    AddActionToLevel(arenaZone, stateAction);
                                }
                                break;
                            }
                        case CMD.SetStageUnlocked:
                            {
                                // Same selection rules as SetStageBeaten, with
                                // StageState.Unlocked.
                                if (objectsToPassIn[0] is TransitionZone)
                                {
                                }
                                else if (arguments.Count > 0 && arguments[0] != "")
                                {
                                    foreach (String levelName in arguments)
                                    {
                                        SetStageStateAction stateAction = new SetStageStateAction(arenaScreen.Game, levelName, StageState.Unlocked, false, game.ScreenManager.CheckOnlineState(arenaScreen.stageName), true);
                                        AddActionToLevel(arenaZone, stateAction);
                                    }
                                }
                                else
                                {
                                    SetStageStateAction stateAction = new SetStageStateAction(arenaScreen.Game, arenaScreen.stageName, StageState.Unlocked, false, game.ScreenManager.CheckOnlineState(arenaScreen.stageName), true);
                                    AddActionToLevel(arenaZone, stateAction);
                                }
                                break;
                            }
                        case CMD.SetStageToLoad:
                            {
                                String stageToLoadName = arguments[0];
                                SetStageToLoadAction stageToLoad = new SetStageToLoadAction(game, stageToLoadName);
                                AddActionToLevel(arenaZone, stageToLoad);
                                break;
                            }
                        case CMD.LoadDialogueScene:
                            {
                                String sceneName = arguments[0];

                                bool alwaysPlay = false;
                                SkillType trophyType = SkillType.None;
                                EquipmentType equipType = EquipmentType.None;
                                if (arguments.Count > 1)
                                {
                                    alwaysPlay = bool.Parse(arguments[1]);
                                }
                                if (arguments.Count > 2)
                                {
                                    // The optional third argument is tried as a SkillType first
                                    // and only then parsed as an EquipmentType, which throws if it
                                    // is neither.
                                    if (Enum.TryParse(arguments[2], out trophyType) == false)
                                        equipType = (EquipmentType)(Enum.Parse(typeof(EquipmentType), arguments[2]));
                                }

                               
                                bool displayDialogue = true;
                                // The dialogue is skipped if the host already has that skill
                                // (level above -1) or holds that equipment in any state other than
                                // NotOwned; with no host player it is always queued.
                                if (hostPlayer != null)
                                {
                                    if (trophyType != SkillType.None && hostPlayer.GetSkillLevel(trophyType) > -1)
                                    {
                                        displayDialogue = false;
                                    }
                                    else if (equipType != EquipmentType.None && hostPlayer.GetEquipmentState(equipType) != EquipmentState.NotOwned)
                                    {
                                        displayDialogue = false;
                                    }
                                }

                                if (displayDialogue == true)
                                {
                                    LoadDialogueAction loadDialogueAction = new LoadDialogueAction(arenaScreen, sceneName, alwaysPlay);
                                    AddActionToLevel(arenaZone, loadDialogueAction);
                                }
                                break;
                            }
                        case CMD.SetMaxCameraZoomOut:
                            {
                                float zoomOut = (float)Single.Parse(arguments[0], System.Globalization.NumberStyles.Any, game.cultureInfo);
                                SetMaxCameraZoomOutAction zoomOutAction = new SetMaxCameraZoomOutAction(arenaScreen, zoomOut);
                                AddActionToLevel(arenaZone, zoomOutAction);
                                break;
                            }
                        case CMD.CreateCheckpoint:
                            {
                                String checkpointStageName = arguments[0];
                                CreateCheckpointAction checkpointAction = new CreateCheckpointAction(game, checkpointStageName);
                                AddActionToLevel(arenaZone, checkpointAction);
                                break;
                            }
                    }
                }
            }

            // Runs after every statement, including map and cutscene ones, whose zone cast may be
            // null; LinkAllAnchors then returns at once.
            foreach (object o in LinkAllAnchors(arenaZone))
            {
                yield return null;
            }
        }

        //Loop through the LogicSet of the arenaZone to link all the WaitForExternalAnchorCall actions with their respective LogicSets
        private IEnumerable<object> LinkAllAnchors(ArenaZone arenaZone)
        {
            // Walks the zone's objective logic set from its first node, yielding once per action.
            // Each WaitForExternalAnchorCallAction gets every listed name linked to its dictionary
            // entry. Because this repeats after each statement, actions already linked are linked
            // again, and every name listed by a reachable wait action must already be in
            // m_nameDict, or the indexer throws KeyNotFoundException.
            if (arenaZone != null)
            {
                LogicSet cutsceneLS = arenaZone.objectiveLS;
                if (cutsceneLS != null && cutsceneLS.isEmpty == false)
                {
                    LogicAction logicAction = cutsceneLS.firstNode;
                    while (logicAction != null)
                    {
                        WaitForExternalAnchorCallAction anchorCall = logicAction as WaitForExternalAnchorCallAction;
                        if (anchorCall != null)
                        {
                            foreach (String name in anchorCall.actionNameList)
                            {
                                // The as cast gives null for a name that holds a random number
                                // rather than an action.
                                anchorCall.LinkLogicActionsToName(name, m_nameDict[name] as LogicAction);
                            }
                        }
                        logicAction = logicAction.NextLogicAction;
                        // One yield per visited action, so a long action list is linked over
                        // several steps.
                        yield return null;
                    }
                }
            }
        }

        /// <summary>
        /// Single point through which arena cases queue actions: normally appended to the zone's
        /// logic, but while a StartCondition block is open added to that block instead, with the
        /// zone passed along.
        /// </summary>
        private void AddActionToLevel(ArenaZone arenaZone, LogicAction scriptAction)
        {
            if (m_scriptConditionAction == null)
            {
                arenaZone.AddLogicAction(scriptAction);
            }
            else
            {
                m_scriptConditionAction.AddAction(scriptAction, arenaZone);
            }
        }
    }
}
