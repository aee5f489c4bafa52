using System;

namespace Brawler2D
{
    public static class AchievementHelper
    {

        public static void OnUserAchievementStored(Steamworks.UserAchievementStored_t pCallback)
        {
            System.Console.WriteLine("OnUserAchievementStored: - " + pCallback.m_nGameID + " -- " + pCallback.m_rgchAchievementName + ", current gameID: " + SteamManager.GameID);

            if ((ulong)pCallback.m_nGameID == SteamManager.GameID)
            {
                if (pCallback.m_nMaxProgress == 0)
                {
                    System.Console.WriteLine("Achievement '" + pCallback.m_rgchAchievementName + "' unlocked");
                }
                else
                {
                    System.Console.WriteLine("Achievement '" + pCallback.m_rgchAchievementName + "' progress at " + pCallback.m_nCurProgress + " of " + pCallback.m_nMaxProgress);
                }
            }
        }

        public static bool IsAchievementComplete(PlayerObj player, AchievementType achievement)
        {
            switch (achievement)
            {
                case AchievementType.BOSS_MINOTAUR:
                    return player.GetStageState("Level_W01_TitanBoss_01") == StageState.Beaten;
                case AchievementType.BOSS_TURTLE:
                    return player.GetStageState("Level_W02_TitanBoss_02") == StageState.Beaten;
                case AchievementType.BOSS_SCORPION:
                    return player.GetStageState("Level_W03_TitanBoss_01") == StageState.Beaten;
                case AchievementType.BOSS_CHARON:
                    return player.GetStageState("Level_W04_TitanBoss_01") == StageState.Beaten;
                case AchievementType.BOSS_CRONUS:
                    return player.GetStageState("Level_W05_TitanBoss_01") == StageState.Beaten;
                case AchievementType.BOSS_PROMETHEUS:
                    return player.GetStageState("Level_W99_TitanBoss_01") == StageState.Beaten;
                case AchievementType.END_FALSE:
                    return player.END_FALSE;
                case AchievementType.STONE_ONE:
                    for (int i = 81; i <= 128; ++i)
                    {
                        if (player.GetSkillLevel((SkillType)i) >= 0)
                            return true;
                    }
                    return false;
                case AchievementType.STONE_SNOW:
                    for (int i = 81; i <= 84; ++i)
                    {
                        if (player.GetSkillLevel((SkillType)i) < 0)
                            return false;
                    }
                    for (int i = 105; i <= 108; ++i)
                    {
                        if (player.GetSkillLevel((SkillType)i) < 0)
                            return false;
                    }
                    return true;
                case AchievementType.STONE_FOREST:
                    for (int i = 85; i <= 88; ++i)
                    {
                        if (player.GetSkillLevel((SkillType)i) < 0)
                            return false;
                    }
                    for (int i = 109; i <= 112; ++i)
                    {
                        if (player.GetSkillLevel((SkillType)i) < 0)
                            return false;
                    }
                    return true;
                case AchievementType.STONE_DESERT:
                    for (int i = 89; i <= 92; ++i)
                    {
                        if (player.GetSkillLevel((SkillType)i) < 0)
                            return false;
                    }
                    return true;
                case AchievementType.STONE_STYX:
                    for (int i = 93; i <= 94; ++i)
                    {
                        if (player.GetSkillLevel((SkillType)i) < 0)
                            return false;
                    }
                    return true;
                case AchievementType.STONE_TARTARUS:
                    for (int i = 97; i <= 100; ++i)
                    {
                        if (player.GetSkillLevel((SkillType)i) < 0)
                            return false;
                    }
                    return true;
                case AchievementType.COMPUTER_ONE:
                    return player.GetNumCrystalShards() > 0;
                case AchievementType.COMPUTER_META_W1:
                    return player.GetStageState("PrometheusGate_W99_01") == StageState.Beaten;
                case AchievementType.COMPUTER_META_W2:
                    return player.GetStageState("PrometheusGate_W99_02") == StageState.Beaten;
                case AchievementType.COMPUTER_META_W3:
                    return player.GetStageState("PrometheusGate_W99_03") == StageState.Beaten;
                case AchievementType.COMPUTER_META_W4:
                    return player.GetStageState("PrometheusGate_W99_04") == StageState.Beaten;
                case AchievementType.COMPUTER_META_W5:
                    return player.GetStageState("PrometheusGate_W99_05") == StageState.Beaten;
                case AchievementType.COMPUTER_META_W99:
                    return player.GetStageState("PrometheusGate_W99_06") == StageState.Beaten;
                case AchievementType.CAVE_ENTER:
                    return player.CAVE_ENTER;
                case AchievementType.END_TRUE:
                    return player.END_TRUE;
                case AchievementType.TROPHY_CAT:
                    if (player.GetSkillLevel(SkillType.Cat_All) > 0)
                        return true;
                    break;
                case AchievementType.TROPHY_DOG:
                    if (player.GetSkillLevel(SkillType.Dog_All) > 0)
                        return true;
                    break;
                case AchievementType.LEVEL_CHALLENGES_ALL:
                    if (player.GetStageState("Level_W99_Special_Engineer_01") != StageState.Beaten)
                        return false;
                    if (player.GetStageState("Level_W99_Special_Fighter_01") != StageState.Beaten)
                        return false;
                    if (player.GetStageState("Level_W99_Special_Sniper_01") != StageState.Beaten)
                        return false;
                    if (player.GetStageState("Level_W99_Special_Tank_01") != StageState.Beaten)
                        return false;
                    return true;
                case AchievementType.END_DECISION:
                    return player.END_DECISION;
                case AchievementType.END_TWO:
                    return player.END_TWO;
                case AchievementType.TROPHY_ALL:
                    for (int i = 50; i < 66; ++i)
                    {
                        if (player.GetSkillLevel((SkillType)i) < 1)
                            return false;
                    }
                    return true;
                case AchievementType.EQUIPMENT_ONE:
                    for (int i = 1; i < 65; ++i)
                    {
                        EquipmentType type = (EquipmentType)i;
                        switch (type)
                        {
                            case EquipmentType.SNP_BasicShot:
                            case EquipmentType.SNP_BasicBomb:
                            case EquipmentType.SNP_BasicHook:
                            case EquipmentType.SNP_BasicEmpower:
                            case EquipmentType.FTR_BasicAttack:
                            case EquipmentType.FTR_BasicLeap:
                            case EquipmentType.FTR_BasicCounter:
                            case EquipmentType.FTR_BasicSpin:
                            case EquipmentType.TNK_BasicAttack:
                            case EquipmentType.TNK_BasicShield:
                            case EquipmentType.TNK_BasicDash:
                            case EquipmentType.TNK_BasicShout:
                            case EquipmentType.ENG_BasicAttack:
                            case EquipmentType.ENG_BasicBigShot:
                            case EquipmentType.ENG_BasicRoll:
                            case EquipmentType.ENG_BasicDrone:
                                continue;
                        }
                        if (player.GetEquipmentState((EquipmentType)i) >= EquipmentState.Mastered)
                            return true;
                    }
                    return false;
                case AchievementType.EQUIPMENT_ALL:
                    for (int i = 1; i < 65; ++i)
                    {
                        if (player.GetEquipmentState((EquipmentType)i) < EquipmentState.Mastered)
                            return false;
                    }
                    return true;
                case AchievementType.MASTERY_ONE:
                    if (player.GetTotalMasteryLevel(EquipmentSlotType.ButtonA) > 0)
                        return true;
                    if (player.GetTotalMasteryLevel(EquipmentSlotType.ButtonB) > 0)
                        return true;
                    if (player.GetTotalMasteryLevel(EquipmentSlotType.ButtonX) > 0)
                        return true;
                    if (player.GetTotalMasteryLevel(EquipmentSlotType.ButtonY) > 0)
                        return true;
                    return false;
                case AchievementType.MASTERY_FIVE:
                    if (player.GetTotalEquipmentMastered(EquipmentSlotType.ButtonA) > 0)
                        return true;
                    if (player.GetTotalEquipmentMastered(EquipmentSlotType.ButtonB) > 0)
                        return true;
                    if (player.GetTotalEquipmentMastered(EquipmentSlotType.ButtonX) > 0)
                        return true;
                    if (player.GetTotalEquipmentMastered(EquipmentSlotType.ButtonY) > 0)
                        return true;
                    return false;
                case AchievementType.CLASS_SKILLS_ALL:
                    int engSkills = 12;
                    int engMax = 0, fightMax = 0, tankMax = 0, sniperMax = 0;
                    for (int i = 2; i < 50; ++i)
                    {
                        SkillData data = SkillEV.SkillData[i];
                        if (player.GetSkillLevel((SkillType)i) > 0)
                        {
                            switch (data.classType)
                            {
                                case ClassType.Engineer:
                                    ++engMax;
                                    break;
                                case ClassType.Fighter:
                                    ++fightMax;
                                    break;
                                case ClassType.Tank:
                                    ++tankMax;
                                    break;
                                case ClassType.Sniper:
                                    ++sniperMax;
                                    break;
                            }
                        }
                    }
                    return engMax == engSkills || fightMax == engSkills || tankMax == engSkills || sniperMax == engSkills;
                case AchievementType.TROPHY_IOU:
                    return player.GetSkillLevel(SkillType.Dud_All) > 0;
                case AchievementType.SECRET_MULTICLASS:
                    return player.sameClassVisible;
                case AchievementType.COMBO_AIR_CRIT:
                    return player.COMBO_AIR_CRIT;
            }

            return false;
        }

        public static void TriggerAchievement(AchievementType achievement)
        {
            System.Console.WriteLine("Triggering Achievement: " + achievement);
            UnlockAchievement("ACHIEVEMENT_" + achievement);
        }

        public static void UnlockAchievement(string name)
        {
            name = name.ToUpper();
            Steamworks.SteamUserStats.SetAchievement(name);
            Steamworks.SteamUserStats.StoreStats();
        }

        public static void QueryAchievementStatus( string args )
        {
        }

    }

}
