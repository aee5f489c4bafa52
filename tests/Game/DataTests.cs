using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brawler2D;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Xunit;

namespace Tests.Brawler
{
    [Collection("Game")]
    public class DataTests : IDisposable
    {
        private readonly GameBoot m_boot;
        private readonly GameController m_game;
        private readonly string m_dir = Directory.CreateTempSubdirectory().FullName;

        public DataTests(GameBoot boot)
        {
            m_boot = boot;
            m_game = boot.Game;
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
            LocaleBuilder.languageType = LanguageType.English;
            LevelParser.parsingFlag = LevelParser.ParsingFlag.None;
        }

        private string WriteLevel(string name, string xml)
        {
            string path = Path.Combine(m_dir, name + ".xml");
            File.WriteAllText(path, xml);
            return path;
        }

        [Fact]
        public void GetString_ReadsTheResourceEntry_AndItsTextFollowsTheLanguage()
        {
            Assert.Equal(10, LocaleBuilder.getResourceInt("LOC_UI_ID_DIALOGUE_SCREEN_DIALOGUE_FONT_SIZE"));
            Assert.Null(LocaleBuilder.getResourceString("LOC_ID_NOT_A_STRING"));
            BrawlerTextObj text = new BrawlerTextObj("LoveYa35");
            text.Text = LocaleBuilder.getString("LOC_ID_GENERAL_GAME_TITLE", text);
            Assert.Equal("LOC_ID_GENERAL_GAME_TITLE", text.Text);

            // As the options' language choice does: no Chinese text shipped, so the neutral entry stands in, in the CJK font
            LocaleBuilder.languageType = LanguageType.Chinese_Simp;
            LocaleBuilder.RefreshAllText(m_game);
            Assert.Equal("NotoSans35CJK", text.FontName);
            Assert.Equal("LOC_ID_GENERAL_GAME_TITLE", text.Text);

            LocaleBuilder.languageType = LanguageType.English;
            LocaleBuilder.RefreshAllText(m_game);
            LocaleBuilder.RemoveFromTextRefreshList(text);
            Assert.Equal("LoveYa35", text.FontName);
        }

        [Fact]
        public void ALevelFileLoadsIntoAnArena_WithItsMarkersZonesAndHullsWhereTheFilePutsThem()
        {
            string file = WriteLevel("Level_DataTest_01", @"<Level>
  <Start X='200' Y='400'/>
  <Layer layerName='31|Sky' parallaxX='0.5'/>
  <Layer layerName='Game' gameLayer='true'/>
  <CollHull X='0' Y='500' Width='1920' Height='40' jumpable='true'/>
  <GlobalZone X='0' Y='0' Width='1920' Height='540' tag='Start'/>
  <ArenaZone X='960' Y='0' Width='960' Height='540' name='Fight'/>
  <Marker Name='0' X='1000' Y='250'/>
  <Marker Name='1' X='100' Y='250'/>
  <TransitionZone Tag='A' transitionType='LeavesRight' X='1900' Y='300' Width='20' Height='200'/>
</Level>");

            // A level named by its file path loads as the loading screen loads any level: its class, content, file, Initialize
            m_boot.ToTitle();
            m_game.ScreenManager.LoadScreen(ScreenType.Arena, file);
            m_boot.RunUntil(() => m_game.ScreenManager.CurrentScreen is ArenaScreen);
            ArenaScreen arena = (ArenaScreen)m_game.ScreenManager.CurrentScreen;

            Assert.Equal(new Vector2(200, 400), arena.playerStartingPos);
            Assert.Equal(2, arena.layerCount);
            Assert.Equal(1, arena.gameLayerIndex);
            BrawlerCollHullObj hull = arena.globalHullList.Single();
            Assert.Equal(new CDGRect(0, 500, 1920, 40), hull.AbsBounds);
            Assert.True(hull.jumpable);

            ArenaZone globalZone = arena.globalZoneList.Single();
            ArenaZone arenaZone = arena.arenaZoneList.Single();
            Assert.Equal(("Start", 1920f), (globalZone.tag, globalZone.zoneRect.Width));
            Assert.Equal(("Fight", 960f), (arenaZone.name, arenaZone.zoneRect.X));
            // Each marker belongs to every zone it lies in; the transition zone to its global zone
            Assert.Equal(new[] { "0", "1" }, globalZone.markerList.Select(m => m.Name));
            Assert.Equal(new Vector2(1000, 250), arenaZone.markerList.Single().Position);
            TransitionZone transition = globalZone.transitionZoneList.Single();
            Assert.Equal((TransitionType.LeavesRight, "A", new Vector2(1900, 300)), (transition.transitionType, transition.Tag, transition.Position));
            Assert.Same(transition, arena.getTransitionStartZone("A"));
        }

        [Fact]
        public void ParsingFlag_SplitsATemplatesLayersAndHullsFromTheLevelsOwnObjects()
        {
            string file = WriteLevel("Cutscene_DataTest", @"<Level>
  <Layer layerName='Game' gameLayer='true'/>
  <CollHull X='0' Y='0' Width='10' Height='10'/>
  <ArenaZone X='0' Y='0' Width='960' Height='540'/>
  <Marker Name='0' X='100' Y='250'/>
</Level>");
            CutsceneScreen screen = new CutsceneScreen(m_game);

            LevelParser.parsingFlag = LevelParser.ParsingFlag.SpritesAndCollHullsOnly;
            foreach (object step in ParseLevelDataHelper.ParseLevelData(m_game, screen, file, null)) { }
            Assert.Equal((1, 1, 0), (screen.layerCount, screen.globalHullList.Count, screen.arenaZoneList.Count));

            LevelParser.parsingFlag = LevelParser.ParsingFlag.AllButSpritesAndCollHulls;
            foreach (object step in ParseLevelDataHelper.ParseLevelData(m_game, screen, file, null)) { }
            Assert.Equal((1, 1, 1), (screen.layerCount, screen.globalHullList.Count, screen.arenaZoneList.Count));
            Assert.Equal(new Vector2(100, 250), screen.arenaZoneList[0].getMarkerObj("0").Position);
        }

        [Fact]
        public void GetArena_MakesTheClassThatTheLevelNames_OrAPlainArena()
        {
            Assert.Equal("Level_W01_04", LevelParser.getArena("Level_W01_04", m_game).GetType().Name);
            Assert.IsType<ArenaScreen>(LevelParser.getArena("Level_W98_NoClass_01", m_game));
            Assert.Equal("Cutscene_Test", LevelParser.getCutscene("Cutscene_Test", m_game).GetType().Name);
        }

        [Fact]
        public void ParseMapLevelNames_ListsEachStageTheMapZonesLeadToOnce()
        {
            Directory.CreateDirectory(Path.Combine(m_dir, "Levels", "Compiled"));
            File.WriteAllText(Path.Combine(m_dir, "Levels", "Compiled", "Map_DataTest_01.xml"), @"<Level>
  <MapZone X='0' Y='0' Width='20' Height='20' tag='A'>Action(Level_W01_01); Right(B);</MapZone>
  <MapZone X='40' Y='0' Width='20' Height='20' tag='B'>Action(Level_W01_Special_01, Level_W01_02); LockNode();</MapZone>
  <MapZone X='80' Y='0' Width='20' Height='20' tag='C'>Action(Level_W01_01);</MapZone>
</Level>");
            ContentManager content = new ContentManager(new GameServiceContainer(), m_dir);

            List<string> names = LevelParser.ParseMapLevelNames(content, new List<string> { "Map_DataTest_01" });
            List<string> coroNames = LevelParser.ParseMapLevelNamesCoro(content).Where(n => n != null).ToList();

            Assert.Equal(new[] { "Level_W01_01", "Level_W01_02" }, names);
            Assert.Equal(names, coroNames);
        }

        // VSync turned on in the config file stays on once the game saves its config (as every option change does).
        [Fact]
        public void TheConfigFile_KeepsVSyncThroughTheGamesSave()
        {
            SaveManager.SaveConfig();
            string file = Path.Combine(SaveManager.configFile.configSaveDirectory, "GameConfig.ini");
            string stored = File.ReadAllText(file);
            try
            {
                File.WriteAllText(file, stored.Replace("[Screen Mode]", "[Screen Mode]\nEnableVSync=True").Replace("EnableVSync=False\n", ""));
                SaveManager.LoadConfig(m_game.cultureInfo);
                Assert.True(SaveManager.configFile.enableVsync);
                SaveManager.SaveConfig();
                SaveManager.LoadConfig(m_game.cultureInfo);
                Assert.True(SaveManager.configFile.enableVsync);
            }
            finally
            {
                File.WriteAllText(file, stored);
                SaveManager.LoadConfig(m_game.cultureInfo);
            }
        }
    }
}
