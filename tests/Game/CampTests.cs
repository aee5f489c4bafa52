using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Brawler2D;
using JalmeVik;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests.Brawler
{
    [Collection("Game")]
    public class CampTests : IDisposable
    {
        private GameBoot m_boot;
        private GameController m_game;
        private PlayerObj m_player;
        private List<Keys> m_keysDown = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        // On the title screen, a host on the keyboard with a new game's progress (100 gold, the first world's map, the
        // camp's tutorials to come), with the second class that the character select gives a single player.
        public CampTests(GameBoot boot)
        {
            m_boot = boot;
            m_game = boot.Game;
            m_boot.ToTitle();
            m_player = m_game.PlayerManager.ActivatePlayer(0);
            m_player.isHost = true;
            m_player.secondSwappableClassType = ClassType.Tank;
            SaveManager.ResetStats(m_player);
        }

        // Back to the title, which lets the players go, with a fresh profile.
        public void Dispose()
        {
            m_keysDown.Clear();
            m_game.ScreenManager.LoadScreen(ScreenType.Title);
            Assert.True(Within(() => m_game.ScreenManager.CurrentScreenType == ScreenType.Title, 100));
            SaveManager.ResetStats(m_player);
        }

        // Runs the game until the condition holds, for so many frames (seven seconds of play) at most; whether it held.
        private bool Within(Func<bool> condition, int frames = 200)
        {
            for (int i = 0; i < frames && !condition(); i++) { m_game.RunOneFrame(); }
            return condition();
        }

        private void Run(int frames)
        {
            for (int i = 0; i < frames; i++) { m_game.RunOneFrame(); }
        }

        // A key pressed for a frame and let go the next.
        private void Press(Keys key)
        {
            m_keysDown.Add(key);
            m_game.RunOneFrame();
            m_keysDown.Remove(key);
            m_game.RunOneFrame();
        }

        // Loads the camp as the game names it ("Camp": the base camp of the host's map) and waits until the host, who
        // has the camp's tutorials behind him, has jumped in and can act.
        private ArenaScreen LoadCamp()
        {
            m_player.skillTreeUnlocked = true;
            m_player.equipmentTutorialComplete = true;
            m_player.treasuryTutorialComplete = true;
            string campName = m_game.ScreenManager.GetBaseCampName(m_player);
            m_game.ScreenManager.LoadScreen("Camp", m_player.controllerIndex);
            Assert.True(Within(() => m_game.ScreenManager.CurrentScreen is ArenaScreen arena && arena.stageName == campName
                && !m_player.inputMap.GetLock(PlayerAction.SwapPlayerClass), 300));
            return (ArenaScreen)m_game.ScreenManager.CurrentScreen;
        }

        // The host has walked up to a trigger of the camp (stands in its middle) and presses the use key (Tab).
        private void UseAt(ArenaScreen camp, string triggerName)
        {
            TriggerObj trigger = camp.globalZoneList[0].triggerList.Find(t => t.Name == triggerName);
            PlayerClassObj playerClass = m_player.currentPlayerClass;
            playerClass.Position += trigger.AbsBounds.Center - playerClass.shadowPosition;
            m_game.RunOneFrame();
            Assert.NotNull(m_player.contextObj);
            Press(Keys.Tab);
        }

        // A vendor of the camp (its lists and the radio are public fields of the camp, whose class is the game's own).
        private static T Vendor<T>(ArenaScreen camp, string listName, PlayerObj player)
        {
            return (T)((IList)camp.GetType().GetField(listName).GetValue(camp))[player.playerIndex];
        }

        private static T Member<T>(object obj, string name)
        {
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null)
                    return (T)field.GetValue(obj);
            }
            return (T)obj.GetType().GetProperty(name).GetValue(obj);
        }

        [Fact]
        public void AnActCard_PlaysAndAKeyEndsItIntoTheCamp()
        {
            m_game.ScreenManager.LoadScreen("Cutscene_Act1", m_player.controllerIndex);
            Assert.True(Within(() => m_game.ScreenManager.CurrentScreen?.GetType().Name == "Cutscene_Act1", 60));

            // The card's lines and titles take five seconds; a key before that does nothing.
            Run(60);
            Press(Keys.Enter);
            Assert.Equal(ScreenType.Cutscene, m_game.ScreenManager.CurrentScreenType);
            Assert.True(Within(() => Member<bool>(m_game.ScreenManager.CurrentScreen, "m_cutsceneComplete")));
            Press(Keys.Enter);

            Assert.True(Within(() => m_game.ScreenManager.CurrentScreen is ArenaScreen arena && arena.stageName == "Camp_W01", 200));
            Assert.True(m_player.act1Seen);
        }

        [Fact]
        public void EachWorldsMap_LeadsToItsOwnBaseCamp()
        {
            string[,] camps = { { "Map_World_02", "Camp_W02" }, { "Map_World_03", "Camp_W03" }, { "Map_W04_PromGate_01", "Camp_W04" },
                                { "Map_World_05", "Camp_W05" }, { "Map_Nexus_01", "Camp_W99" } };
            for (int i = 0; i < camps.GetLength(0); i++)
            {
                m_player.currentMap = camps[i, 0];
                ArenaScreen camp = LoadCamp();
                Assert.Equal(camps[i, 1], camp.GetType().Name);
            }
        }

        [Fact]
        public void TheSkillTree_SellsASkillForEnoughGold_AndRefusesTheNextLevelForTooLittle()
        {
            m_player.goldCollected = 200;
            ArenaScreen camp = LoadCamp();
            UseAt(camp, "SkillsTrigger");
            SkillTreeObj skillTree = Vendor<SkillTreeObj>(camp, "m_skillTreeObjList", m_player);
            Assert.True(Within(() => skillTree.Active && !skillTree.isTransitioning));

            // The cursor starts on the class's HP, 150 gold at level 0; the next level costs 307.
            Press(Keys.Enter);
            Assert.Equal(1, m_player.GetSkillLevel(SkillType.HP_Eng));
            Assert.Equal(50, m_player.goldCollected);

            Run(60);
            Press(Keys.Enter); // puts the bought skill's display away
            Run(30);
            Press(Keys.Enter);
            Assert.Equal(1, m_player.GetSkillLevel(SkillType.HP_Eng));
            Assert.Equal(50, m_player.goldCollected);

            Press(Keys.Escape);
            Assert.True(Within(() => !skillTree.Active));
        }

        [Fact]
        public void ASkillBought_LevelsUpTheClass_WhoseLevelUpStaysUntilAKey()
        {
            m_player.goldCollected = 200;
            ArenaScreen camp = LoadCamp();
            UseAt(camp, "SkillsTrigger");
            SkillTreeObj skillTree = Vendor<SkillTreeObj>(camp, "m_skillTreeObjList", m_player);
            Assert.True(Within(() => skillTree.Active && !skillTree.isTransitioning));
            Assert.Equal(0, m_player.GetClassLevel(ClassType.Engineer));

            Press(Keys.Enter);
            Assert.Equal(1, m_player.GetClassLevel(ClassType.Engineer));
            Assert.False(Within(() => !Member<bool>(skillTree, "m_levelUpAnimPlaying"), 120));

            Press(Keys.Enter);
            Assert.True(Within(() => !Member<bool>(skillTree, "m_levelUpAnimPlaying"), 60));
            Assert.True(skillTree.Active);
        }

        [Fact]
        public void TheEquipmentShop_OpensAtItsRack_AndClosesOnCancel()
        {
            m_player.SetSkillLevel(SkillType.Equipment_All, 1);
            ArenaScreen camp = LoadCamp();
            UseAt(camp, "EquipmentTrigger");
            GameObj shop = Vendor<GameObj>(camp, "m_equipmentObjList", m_player);
            Assert.True(Within(() => shop.Active && !Member<bool>(shop, "m_isTransitioning")));

            Press(Keys.Escape);
            Assert.True(Within(() => !shop.Active));
        }

        [Fact]
        public void TheTreasury_OpensAtItsShelf_AndClosesOnCancel()
        {
            ArenaScreen camp = LoadCamp();
            UseAt(camp, "TreasuryTrigger");
            SkillTreeObj treasury = Vendor<SkillTreeObj>(camp, "m_treasuryObjList", m_player);
            Assert.True(Within(() => treasury.Active && !treasury.isTransitioning));

            Press(Keys.Escape);
            Assert.True(Within(() => !treasury.Active));
        }

        [Fact]
        public void TheRadio_TunesToTheNextSong_AndGoesOffOnCancel()
        {
            m_player.SetSkillLevel(SkillType.JukeBox_All, 1);
            ArenaScreen camp = LoadCamp();
            object radio = camp.GetType().GetField("m_radioMenuObj").GetValue(camp);
            UseAt(camp, "RadioTrigger");
            Assert.True(Within(() => Member<bool>(radio, "isOn") && !Member<bool>(radio, "m_isTransitioning")));

            Press(Keys.D);
            Assert.Equal(1, Member<int>(radio, "m_currentSongIndex"));

            Assert.True(Within(() => !Member<bool>(radio, "m_isSeeking")));
            Press(Keys.Escape);
            Assert.True(Within(() => !Member<bool>(radio, "isOn")));
        }

        // The map table loads the host's world map, whose own key (Tab) takes the host back into the camp once the map
        // has come in.
        [Fact]
        public void TheMapTable_LoadsTheHostsWorldMap_WhoseTabLeadsBackToTheCamp()
        {
            ArenaScreen camp = LoadCamp();
            UseAt(camp, "MapTrigger");

            Assert.Equal("Map_World_01", m_game.ScreenManager.currentLevelName);
            Assert.True(Within(() => m_game.ScreenManager.CurrentScreen is MapScreen map && !m_game.ScreenManager.IsLoading()
                && !Member<bool>(map, "m_cloudsTransitioning") && !Member<bool>(map, "m_visibilityAnimationRunning"), 200));
            Press(Keys.Tab);
            Assert.True(Within(() => m_game.ScreenManager.CurrentScreen is ArenaScreen arena && arena.stageName == "Camp_W01" && !m_game.ScreenManager.IsLoading(), 200));
        }
    }
}
