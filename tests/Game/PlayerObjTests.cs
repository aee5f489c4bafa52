using System;
using Brawler2D;
using Xunit;

namespace Tests.Brawler
{
    [Collection("Game")]
    public class PlayerObjTests : IDisposable
    {
        private GameController m_game;
        private PlayerObj m_player;

        // A host playing profile 1 on the first gamepad, with a fresh profile.
        public PlayerObjTests(GameBoot boot)
        {
            m_game = boot.Game;
            m_player = m_game.PlayerManager.ActivatePlayer(1);
            m_player.isHost = true;
            m_player.profileIndex = 1;
            SaveManager.ResetStats(m_player);
            m_player.playerName = "TESTER";
        }

        public void Dispose()
        {
            m_player.profileIndex = 0; // leave without saving
            m_game.PlayerManager.DeactivatePlayer(m_player);
        }

        [Fact]
        public void ProfileSurvivesSaveAndLoad()
        {
            string stage = m_game.ScreenManager.stageNameList[0];
            m_player.goldCollected = 1234;
            m_player.SetSkillLevel(SkillType.HP_Eng, 3);
            m_player.SetEquipmentState(EquipmentType.ENG_MultiAttack, EquipmentState.OwnedButNotMastered, false);
            m_player.EquipEquipment(ClassType.Engineer, EquipmentType.ENG_MultiAttack);
            m_player.SetMasteryPoints(EquipmentType.ENG_MultiAttack, 50, false);
            m_player.SetStageState(stage, StageState.Beaten, true, false, false);
            m_player.SetNumEnemiesKilled((int)EnemyType.Enemy_Leech_Basic, 7, false);
            m_player.enableEasyMode = true;
            m_player.enableColorBlindMode = true;
            m_player.disableArrowIndicators = true;
            m_player.dialogueDisplayType = DialogueDisplayType.NeverPlay;

            SaveManager.SaveGame(1, true, false, "CORRUPTED FILE", m_player);
            SaveManager.ResetStats(m_player);
            Assert.Equal(0, m_player.GetSkillLevel(SkillType.HP_Eng));
            SaveManager.LoadGame(1);

            Assert.Equal("TESTER", m_player.playerName);
            Assert.Equal(1234, m_player.goldCollected);
            Assert.Equal(3, m_player.GetSkillLevel(SkillType.HP_Eng));
            Assert.Equal(3, m_player.GetClassLevel(ClassType.Engineer));
            Assert.Equal(EquipmentState.OwnedButNotMastered, m_player.GetEquipmentState(EquipmentType.ENG_MultiAttack));
            Assert.Equal(EquipmentType.ENG_MultiAttack, m_player.GetEquippedEquipment(ClassType.Engineer, EquipmentSlotType.ButtonX));
            Assert.Equal(EquipmentType.ENG_BasicBigShot, m_player.GetEquippedEquipment(ClassType.Engineer, EquipmentSlotType.ButtonY));
            Assert.Equal(50, m_player.GetCurrentMasteryPoints(EquipmentType.ENG_MultiAttack));
            Assert.Equal(StageState.Beaten, m_player.GetStageState(stage));
            Assert.Equal(7, m_player.GetNumEnemiesKilled((int)EnemyType.Enemy_Leech_Basic));
            Assert.True(m_player.enableEasyMode && m_player.enableColorBlindMode && m_player.disableArrowIndicators);
            Assert.False(m_player.enableDeafMode);
            Assert.Equal(DialogueDisplayType.NeverPlay, m_player.dialogueDisplayType);
        }

        [Fact]
        public void SwappingClassKeepsEachClassLevel()
        {
            m_player.firstSwappableClassType = ClassType.Engineer;
            m_player.secondSwappableClassType = ClassType.Tank;
            m_player.SwapClass(PlayerSpawnAnimType.None, ClassType.Engineer);
            m_player.SetSkillLevel(SkillType.HP_Eng, 2);
            m_player.SetSkillLevel(SkillType.HP_Tank, 5);
            m_player.UpdateAllClassLevels();

            m_player.SwapClass(PlayerSpawnAnimType.None, ClassType.None); // the other class of the pair
            Assert.Equal(ClassType.Tank, m_player.currentClassType);
            Assert.Same(m_player.GetClass(ClassType.Tank), m_player.currentPlayerClass);
            Assert.Equal(ClassType.Engineer, m_player.GetOtherClassType());

            m_player.SwapClass(PlayerSpawnAnimType.None, ClassType.None);
            Assert.Equal(ClassType.Engineer, m_player.currentClassType);
            Assert.Equal(2, m_player.GetClassLevel(ClassType.Engineer));
            Assert.Equal(5, m_player.GetClassLevel(ClassType.Tank));
            Assert.Equal(7, m_player.GetTotalSkillLevel());
        }

        [Fact]
        public void KillsAddUpPerEnemyType()
        {
            int leech = (int)EnemyType.Enemy_Leech_Basic;
            m_player.SetNumEnemiesKilled(leech, 1, true);
            m_player.SetNumEnemiesKilled(leech, 1, true);
            Assert.Equal(2, m_player.GetNumEnemiesKilled(leech));
            Assert.Equal(0, m_player.GetNumEnemiesKilled((int)EnemyType.Enemy_Hoplite_Basic));

            m_player.SetNumEnemiesKilled(leech, 9, false);
            Assert.Equal(9, m_player.numEnemiesKilledList[leech]);
        }

        [Fact]
        public void StatesOnlyRiseUnlessOverriddenAndGuestsGetOnlineStates()
        {
            m_player.SetStageState("Level_W01_01", StageState.Beaten, false, false, false);
            m_player.SetStageState("Level_W01_01", StageState.Unlocked, false, false, false);
            Assert.Equal(StageState.Beaten, m_player.GetStageState("Level_W01_01"));
            m_player.SetStageState("Level_W01_01", StageState.Unlocked, true, false, false);
            Assert.Equal(StageState.Unlocked, m_player.GetStageState("Level_W01_01"));

            m_player.SetEquipmentState(EquipmentType.SNP_PierceShot, EquipmentState.OwnedButNotMastered, false);
            m_player.SetEquipmentState(EquipmentType.SNP_PierceShot, EquipmentState.BlueprintOwned, false);
            Assert.Equal(EquipmentState.OwnedButNotMastered, m_player.GetEquipmentState(EquipmentType.SNP_PierceShot));

            m_player.isHost = false;
            m_player.SetStageState("Level_W02_01", StageState.Beaten, false, true, false);
            Assert.Equal(StageState.OnlineBeaten, m_player.GetStageState("Level_W02_01"));
            m_player.SetStageState("Level_W01_01", StageState.Beaten, false, false, false);
            m_player.SetStageState("Level_W01_01", StageState.Beaten, true, true, false); // already beaten: stays real
            Assert.Equal(StageState.Beaten, m_player.GetStageState("Level_W01_01"));
        }

        [Fact]
        public void MasteryLevelsFollowTheEquipmentDataAndCapUntilUnlocked()
        {
            m_player.SwapClass(PlayerSpawnAnimType.None, ClassType.Engineer);
            EquipmentType type = EquipmentType.ENG_BasicAttack; // worn in the Engineer's X slot from the start
            int max = EquipmentEV.EquipmentData[(int)type].maxMasteryAmount;
            int secondLevel = (int)(max * EquipmentEV.MASTERY_PERCENT_LEVELS[1]);

            m_player.SetMasteryPoints(type, secondLevel, false);
            Assert.Equal(2, m_player.GetCurrentMasteryLevel(type));
            Assert.Equal(secondLevel, m_player.GetMasteryPointsNeededAtLevel(type, 2));

            m_player.SetCurrentEquipSlotMasteryPoints(EquipmentSlotType.ButtonX, max, false); // capped without Base_Skills_All
            Assert.Equal(EquipmentEV.EQUIPMENT_MAX_MASTERY_BEFORE_UNLOCK, m_player.GetCurrentMasteryLevel(type));
            Assert.True(m_player.IsMastered(type));

            m_player.SetSkillLevel(SkillType.Base_Skills_All, 1);
            Assert.False(m_player.IsMastered(type));
            m_player.SetCurrentEquipSlotMasteryPoints(EquipmentSlotType.ButtonX, max, false);
            Assert.Equal(EquipmentEV.MASTERY_PERCENT_LEVELS.Length, m_player.GetTotalMasteryLevel(EquipmentSlotType.ButtonX));
            Assert.Equal(EquipmentState.Mastered, m_player.GetEquipmentState(type));
        }
    }
}
