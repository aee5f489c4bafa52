using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Brawler2D;
using JalmeVik;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests.Brawler
{
    [Collection("Game")]
    public class CutsceneTests : IDisposable
    {
        private GameBoot m_boot;
        private GameController m_game;
        private PlayerObj m_player;

        // On the title screen, a host on the keyboard (controller 0), who moves the dialogues on with Enter.
        public CutsceneTests(GameBoot boot)
        {
            m_boot = boot;
            m_game = boot.Game;
            m_boot.ToTitle();
            m_player = m_game.PlayerManager.ActivatePlayer(0);
            m_player.isHost = true;
            m_player.secondSwappableClassType = ClassType.Tank;
        }

        // Back to the title, which lets the players go.
        public void Dispose()
        {
            m_game.ScreenManager.LoadScreen(ScreenType.Title);
            Assert.True(Within(() => m_game.ScreenManager.CurrentScreenType == ScreenType.Title, 100));
        }

        // The cutscenes with a level file of their own, then the camp cutscenes, which read their camp's (Camp_W01..W05).
        public static TheoryData<string> CutsceneLevels = new TheoryData<string>
        {
            "Cutscene_ColdFeet_01", "Cutscene_Template_TownCamp", "Cutscene_Test", "Cutscene_VideoGameIntro_01",
            "Cutscene_W01_MinotaurIntro_01", "Cutscene_W02_TurtleGate_01", "Cutscene_W03_FindingLelantos_01",
            "Cutscene_W04_StyxEnd_01", "Cutscene_W05_End_01", "Cutscene_W99_End_01", "Cutscene_W01_Parade",
            "Cutscene_W01_ColdFeet_01", "Cutscene_W01_MinotaurIntro_02", "Cutscene_W02_LocationIntel_01", "Cutscene_W02_TurtleBase_01",
            "Cutscene_W02_TurtleCreed_01", "Cutscene_W03_LelantosFirstTalk_01", "Cutscene_W03_LelantosSecondTalk_01",
            "Cutscene_W04_GoingDownFurther_01", "Cutscene_W04_MazeSuck_01", "Cutscene_W05_EnterTartarus_01",
        };

        // Runs the game until the condition holds, for so many frames at most; whether it held.
        private bool Within(Func<bool> condition, int frames = 600)
        {
            for (int i = 0; i < frames && !condition(); i++) { m_game.RunOneFrame(); }
            return condition();
        }

        // Loads the cutscene by its level name, as the map and the camp load a level, and waits for its screen.
        private CutsceneScreen LoadCutscene(string name)
        {
            m_game.ScreenManager.LoadScreen(name, 0);
            Assert.True(Within(() => m_game.ScreenManager.CurrentScreen is CutsceneScreen cutscene && cutscene.stageName == name, 60));
            return (CutsceneScreen)m_game.ScreenManager.CurrentScreen;
        }

        [Theory]
        [MemberData(nameof(CutsceneLevels))]
        public void EveryCutsceneLevel_LoadsIntoItsOwnClass_AndRuns(string name)
        {
            CutsceneScreen cutscene = LoadCutscene(name);
            Assert.Equal(name, cutscene.GetType().Name);

            // Unanswered, a dialogue holds the cutscene where it is
            for (int i = 0; i < 120; i++) { m_game.RunOneFrame(); }

            Assert.True(m_game.ScreenManager.CurrentScreen == cutscene || m_game.ScreenManager.CurrentScreen is DialogueScreen);
        }

        // The parade, which the true end leads to, plays every enemy's turn to its end in the special credits (Enter held
        // runs it five times as fast).
        [Fact]
        public void TheParade_RunsToItsEnd_IntoTheSpecialCredits()
        {
            LoadCutscene("Cutscene_W01_Parade");
            GameKeys.Hold(Keys.Enter, true);
            try
            {
                Assert.True(Within(() => m_game.ScreenManager.CurrentScreenType == ScreenType.SpecialCredits, 2400));
            }
            finally
            {
                GameKeys.Hold(Keys.Enter, false);
            }
        }

        // A Hoplite miniboss that the host kills (spawned by a stage's script; his hits, through the damage entry that a
        // weapon box reaches, a quarter of a second apart while it has health) is one more kill on the parade's stat of
        // that miniboss, which counts his kills of both hoplite minibosses (the shared game keeps earlier tests' kills).
        [Fact]
        public void TheParade_ShowsTheHostsHopliteMinibossKill()
        {
            string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "Level_ParadeTest.xml");
            File.WriteAllText(file, @"<Level>
  <Start X='520' Y='370'/>
  <Layer layerName='Game' gameLayer='true'/>
  <GlobalZone X='0' Y='0' Width='960' Height='540'>Wait(3.2); MakePlayersInvincible(true); SpawnEnemy(Enemy_Hoplite_Miniboss, 0);</GlobalZone>
  <Marker Name='0' X='700' Y='370'/>
</Level>");
            int before = m_player.GetNumEnemiesKilled((int)EnemyType.Enemy_Hoplite_Miniboss) + m_player.GetNumEnemiesKilled((int)EnemyType.Enemy_Hoplite_Miniboss2);
            m_game.ScreenManager.LoadScreen(ScreenType.Arena, file);
            Func<EnemyObj> spawned = () => m_game.ScreenManager.arenaScreen?.currentAndGlobalEnemyArray.data.Take(m_game.ScreenManager.arenaScreen.currentAndGlobalEnemyArray_count).FirstOrDefault(e => e.objType == (int)EnemyType.Enemy_Hoplite_Miniboss && e.Active && !e.isSpawning);
            Assert.True(Within(() => m_game.ScreenManager.CurrentScreen is ArenaScreen && spawned() != null, 900));
            EnemyObj miniboss = spawned();
            for (int i = 0; i < 900 && !miniboss.IsKilled; i++)
            {
                if (i % 8 == 0 && miniboss.CurrentHealth > 0) { miniboss.HitCharacter(m_player.currentPlayerClass, miniboss.Position, miniboss.MaxHealth); }
                m_game.RunOneFrame();
            }
            Assert.True(miniboss.IsKilled);
            Directory.Delete(Path.GetDirectoryName(file), true);

            CutsceneScreen parade = LoadCutscene("Cutscene_W01_Parade");
            EnemyObj shown = ((List<EnemyObj>)GameKeys.Get(parade, "m_hopliteList")).First(e => e.objType == (int)EnemyType.Enemy_Hoplite_Miniboss);
            Func<BrawlerContainerObj> stat = () => ((System.Collections.IEnumerable)GameKeys.Get(parade, "m_paradeStatsList")).Cast<BrawlerContainerObj>().FirstOrDefault(s => s.Active && s.target == shown);
            Assert.True(Within(() => stat() != null, 600));
            Assert.Equal(before + 1 + "\n", ((BrawlerTextObj)GameKeys.Get(stat(), "m_playerStats")).Text);
        }

        // Each story cutscene from the place that leads to it, loaded as the game loads it: a stage whose script sets the
        // cutscene as the stage to load after its wrap-up or its exit (not the EndStage trigger, which loads the map
        // whatever the stage to load), or a map with a zone that acts with the cutscene, opened once another zone's stage
        // is beaten (the last two arenas' ends are played in StoryEndTests).
        [Theory]
        [InlineData("Level_W01_05", "Cutscene_W01_MinotaurIntro_01")]
        [InlineData("Level_W02_Interlude_02", "Cutscene_W02_TurtleGate_01")]
        [InlineData("Level_W04_TitanBoss_01", "Cutscene_W04_StyxEnd_01")]
        [InlineData("Map_World_01", "Cutscene_ColdFeet_01")]
        [InlineData("Map_World_01", "Cutscene_VideoGameIntro_01")]
        [InlineData("Map_World_03", "Cutscene_W03_FindingLelantos_01")]
        public void EachStoryCutscene_IsLedToFromItsPlace(string place, string cutscene)
        {
            m_game.ScreenManager.LoadScreen(place, 0);
            Assert.True(Within(() => !m_game.ScreenManager.IsLoading() && (m_game.ScreenManager.CurrentScreen is MapScreen shown ? shown.stageName : (m_game.ScreenManager.CurrentScreen as ArenaScreen)?.stageName) == place, 240));
            if (m_game.ScreenManager.CurrentScreen is MapScreen map)
            {
                Assert.Contains(map.mapZoneList, zone => zone.stageName == cutscene);
                Assert.Contains(map.mapZoneList, zone => zone.levelsToUnlockList.Contains(cutscene));
            }
            else
            {
                ArenaZone zone = m_game.ScreenManager.arenaScreen.globalZoneList[0];
                Assert.Contains(Actions(zone.objectiveLS), action => action is SetStageToLoadAction && (string)GameKeys.Get(action, "m_stageName") == cutscene);
                Assert.DoesNotContain(zone.triggerList, trigger => trigger.Tag == "EndStage");
            }
        }

        // The actions of a logic set, with those of the sets it runs.
        private static IEnumerable<LogicAction> Actions(LogicSet set)
        {
            for (LogicAction action = set.firstNode; action != null; action = action.NextLogicAction)
            {
                yield return action;
                if (action is RunLogicSetAction run)
                    foreach (LogicAction inner in Actions(run.logicSet)) { yield return inner; }
            }
        }

        [Fact]
        public void TheTurtleGateCutscene_RunsToItsEnd_IntoTheActCardNotYetSeen()
        {
            // The act card's level must be there; without it the game would stay on the loading screen
            Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, "Content", "Levels", "Compiled", "Cutscene_Blank.xml")), "Cutscene_Blank.xml is not there");
            CutsceneScreen cutscene = LoadCutscene("Cutscene_W02_TurtleGate_01");
            List<Keys> keysDown = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

            // Enter moves each dialogue on, a press every other frame
            for (int i = 0; i < 1100 && (m_game.ScreenManager.CurrentScreen == cutscene || m_game.ScreenManager.CurrentScreen is DialogueScreen); i++)
            {
                bool press = m_game.ScreenManager.CurrentScreen is DialogueScreen && i % 2 == 0;
                if (press) { keysDown.Add(Keys.Enter); }
                m_game.RunOneFrame();
                if (press) { keysDown.Remove(Keys.Enter); }
            }

            Assert.Equal(ScreenType.Loading, m_game.ScreenManager.CurrentScreenType);
            Assert.Equal("Cutscene_Act3", m_game.ScreenManager.currentLevelName);
            Assert.True(m_player.loadLevelFromAct);
        }
    }
}
