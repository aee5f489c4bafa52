using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Brawler2D;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Tests.Brawler
{
    public class DataTests : IClassFixture<DataTests.GameFixture>, IDisposable
    {
        // The game behind the licence gate, loaded by its first frame (GlobalEV.PRELOAD_ALL_DATA).
        public class GameFixture : IDisposable
        {
            public GameController Game = new GameController();

            public GameFixture()
            {
                Game.RunOneFrame();
            }

            public void Dispose()
            {
                Game.Dispose();
            }
        }

        private readonly GameController m_game;
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "DataTests_" + Guid.NewGuid().ToString("N"));

        public DataTests(GameFixture fixture)
        {
            m_game = fixture.Game;
            Directory.CreateDirectory(Path.Combine(m_dir, "Levels", "Compiled"));
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
            LocaleBuilder.languageType = LanguageType.English;
            LevelParser.parsingFlag = LevelParser.ParsingFlag.None;
        }

        private string WriteLevel(string name, string xml)
        {
            string path = Path.Combine(m_dir, "Levels", "Compiled", name + ".xml");
            File.WriteAllText(path, xml);
            return path;
        }

        [Fact]
        public void GetString_ReadsTheResourceEntry_InTheCultureOfTheLanguage()
        {
            LocaleBuilder.languageType = LanguageType.English;
            Assert.Equal("LOC_ID_GENERAL_GAME_TITLE", LocaleBuilder.getResourceString("LOC_ID_GENERAL_GAME_TITLE"));
            Assert.Equal(10, LocaleBuilder.getResourceInt("LOC_UI_ID_DIALOGUE_SCREEN_DIALOGUE_FONT_SIZE"));
            Assert.Null(LocaleBuilder.getResourceString("LOC_ID_NOT_A_STRING"));
            Assert.Equal("LoveYa35", LocaleBuilder.GetLanguageFont("LoveYa35"));

            LocaleBuilder.languageType = LanguageType.Chinese_Simp;
            PropertyInfo culture = typeof(LocaleBuilder).Assembly.GetType("Brawler2D.Resources.LocStrings")
                .GetProperty("Culture", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.Equal("zh-CN", ((System.Globalization.CultureInfo)culture.GetValue(null)).Name);
            Assert.Equal("NotoSans35CJK", LocaleBuilder.GetLanguageFont("LoveYa35"));
            // No Chinese text shipped: the neutral entry stands in
            Assert.Equal("LOC_ID_GENERAL_GAME_TITLE", LocaleBuilder.getString("LOC_ID_GENERAL_GAME_TITLE"));
        }

        [Fact]
        public void ParseLevelData_PutsLayersZonesMarkersAndHullsWhereTheFileSays()
        {
            string file = WriteLevel("Cutscene_DataTest", @"<Level>
  <Start X='200' Y='300'/>
  <Layer layerName='31|Sky' parallaxX='0.5'/>
  <Layer layerName='Game' gameLayer='true' layerOverlay='10,20,30'/>
  <CollHull X='0' Y='500' Width='960' Height='40' jumpable='true'/>
  <ArenaZone X='0' Y='0' Width='960' Height='540'/>
  <ArenaZone X='960' Y='0' Width='960' Height='540'/>
  <Marker Name='0' X='1000' Y='250'/>
</Level>");
            CutsceneScreen screen = new CutsceneScreen(m_game);

            foreach (object step in ParseLevelDataHelper.ParseLevelData(m_game, screen, file, null)) { }

            Assert.Equal(2, screen.layerCount);
            Assert.Equal(1, screen.gameLayerIndex);
            Assert.Equal(new Vector2(200, 300), screen.cameraStartPos);
            Assert.Equal(new CDGRect(0, 500, 960, 40), screen.globalHullList.Single().AbsBounds);
            Assert.True(screen.globalHullList[0].jumpable);

            Assert.Equal(2, screen.arenaZoneList.Count);
            ArenaZone second = screen.arenaZoneList[1];
            Assert.Equal(960, second.zoneRect.X);
            Assert.Equal(540, second.zoneRect.Height);
            Assert.Empty(screen.arenaZoneList[0].markerList);
            Assert.Equal(new Vector2(1000, 250), second.getMarkerObj("0").Position);
        }

        [Fact]
        public void ParsingFlag_SplitsTemplateSpritesFromTheLevelsOwnObjects()
        {
            string file = WriteLevel("Cutscene_DataTest", @"<Level>
  <Layer layerName='Game' gameLayer='true'/>
  <CollHull X='0' Y='0' Width='10' Height='10'/>
  <ArenaZone X='0' Y='0' Width='960' Height='540'/>
</Level>");
            CutsceneScreen screen = new CutsceneScreen(m_game);

            LevelParser.parsingFlag = LevelParser.ParsingFlag.SpritesAndCollHullsOnly;
            foreach (object step in ParseLevelDataHelper.ParseLevelData(m_game, screen, file, null)) { }
            Assert.Equal(1, screen.layerCount);
            Assert.Single(screen.globalHullList);
            Assert.Empty(screen.arenaZoneList);

            LevelParser.parsingFlag = LevelParser.ParsingFlag.AllButSpritesAndCollHulls;
            foreach (object step in ParseLevelDataHelper.ParseLevelData(m_game, screen, file, null)) { }
            Assert.Equal(1, screen.layerCount);
            Assert.Single(screen.globalHullList);
            Assert.Single(screen.arenaZoneList);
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
            WriteLevel("Map_DataTest_01", @"<Level>
  <MapZone X='0' Y='0' Width='20' Height='20' tag='A'>Action(Level_W01_01); Right(B);</MapZone>
  <MapZone X='40' Y='0' Width='20' Height='20' tag='B'>Action(Level_W01_Special_01, Level_W01_02); LockNode();</MapZone>
  <MapZone X='80' Y='0' Width='20' Height='20' tag='C'>Action(Level_W01_01);</MapZone>
</Level>");
            ContentManager content = new ContentManager(new GameServiceContainer(), m_dir);

            List<string> names = LevelParser.ParseMapLevelNames(content, new List<string> { "Map_DataTest_01" });
            List<string> zinNames = LevelParser.ParseMapLevelNamesZin(content).Where(n => n != null).ToList();

            Assert.Equal(new[] { "Level_W01_01", "Level_W01_02" }, names);
            Assert.Equal(names, zinNames);
        }

        [Fact]
        public void SkillTrees_HoldTwelveSkillsOfTheirClass_StartingAtHP()
        {
            SkillEV.Initialize();

            Assert.Equal((int)SkillType.ENDOFLINE, SkillEV.SkillData.Count);
            Assert.DoesNotContain(null, SkillEV.SkillData);
            var trees = new[] { (ClassType.Engineer, SkillEV.EngineerUpgradeTree, SkillType.HP_Eng), (ClassType.Fighter, SkillEV.FighterUpgradeTree, SkillType.HP_Fight),
                                (ClassType.Sniper, SkillEV.SniperUpgradeTree, SkillType.HP_Snp), (ClassType.Tank, SkillEV.TankUpgradeTree, SkillType.HP_Tank) };
            foreach (var (classType, tree, hp) in trees)
            {
                int[] skills = tree.Cast<int>().Where(s => s > 1).ToArray();
                Assert.Equal(12, skills.Length);
                Assert.All(skills, s => Assert.Equal(classType, SkillEV.SkillData[s].classType));
                Assert.Contains((int)hp, skills);
                Assert.Equal(3 * 14 + 9 * 3, SkillEV.GetTotalClassSkillLevels(classType));
            }
            Assert.Equal(4 * 69, SkillEV.GetTotalSkillLevels());
            Assert.Equal((int)SkillType.HP_All, SkillEV.TreasuryUpgradeTree[0, 0]);
        }

        [Fact]
        public void LayerID_IsTheNumberTheNameStartsWith_OrItsWorldLayer()
        {
            Assert.Equal(31, LayerList.getLayerID("31|Clouds"));
            Assert.Equal((int)WorldLayer.Ground, LayerList.getLayerID("Ground|W01"));
            Assert.Equal(-1, LayerList.getLayerID("Sky"));
        }

        [Fact]
        public void Video_WithoutLoopCompletesOnItsFirstUpdate_LoopedPlaysUntilStopped()
        {
            VideoPlayer video = new DSVideoPlayer("Video/Missing.wmv", m_game.GraphicsDevice);
            int completions = 0;
            video.VideoComplete += (sender, e) => completions++;

            video.Play();
            Assert.Equal(VideoState.Playing, video.CurrentState);
            video.Update();
            Assert.Equal(VideoState.Stopped, video.CurrentState);
            Assert.Equal(1, completions);

            video.IsLooped = true;
            video.Play();
            video.Update();
            video.Update();
            Assert.Equal(VideoState.Playing, video.CurrentState);
            video.Stop();
            Assert.Equal(VideoState.Stopped, video.CurrentState);
            Assert.Equal(1, completions);
            video.Dispose();
        }
    }
}
