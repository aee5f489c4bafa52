using System.Collections.Generic;

namespace Brawler2D
{
    /// <summary>
    /// PlayerObj's profile: what SaveManager writes and reads (skills, equipment and its mastery, stage states, story
    /// flags, options, gold, kills) and the stats of the stage being played.
    /// </summary>
    public partial class PlayerObj
    {
        #region Variables
        private sbyte[] m_skillLevels;
        private int[] m_classLevels;
        private EquipmentState[] m_equipmentStates;
        private EquipmentType[,] m_equippedEquipment;
        private int[] m_masteryPoints;
        private int[] m_startingMasteryPoints;
        private Dictionary<string, StageState> m_stageStates;
        private HashSet<string> m_dialoguesSeen;
        private List<int> m_numEnemiesKilledList;

        // Profile (saved; NetSave reads the flags into these fields with out).
        public string playerName;
        public int goldCollected;
        public int totalGoldCollected;
        public float totalTimePlayed;
        public byte newGamePlusCount;
        public byte mapObjectiveTextIndex;
        public string currentMap;
        public string currentStage;
        public int numBaseCampVisits;
        public DialogueDisplayType dialogueDisplayType;

        public bool skillTreeUnlocked, newGameIntroComplete, demoCompleted, warmongerSpeech2Complete;
        public bool skillTreeTutorialComplete, equipmentTutorialComplete, treasuryTutorialComplete, warmongerTutorialComplete;
        public bool masteryTutorialComplete, promNoteTutorialComplete, easyModeTutorialComplete, discountTutorialComplete, reviveTutorialComplete;
        public bool act1Seen, act2Seen, act3Seen, act4Seen, act5Seen, act6Seen, act7Seen, act8Seen, act9Seen, act10Seen;
        public bool END_FALSE, CAVE_ENTER, END_TRUE, END_DECISION, END_TWO, COMBO_AIR_CRIT;
        public bool enableEasyMode, enablePromNoteHints, allowSameClass, sameClassVisible, disableArrowIndicators, enableColorBlindMode, enableDeafMode;

        // Session (not saved).
        public bool loadLevelFromAct;
        public string checkpointStageName = "";
        public string checkpointTransitionZoneTag = "";
        public int startingGold;

        // The stage being played; "other" counts the second class of a single-player game.
        public int totalDamageDealt, otherTotalDmgDealt;
        public int totalDmgTaken, otherTotalDmgTaken;
        public int totalEnemiesDefeated, otherTotalEnemiesDefeated;
        public byte totalRevives, otherTotalRevives;
        #endregion

        public List<int> numEnemiesKilledList { get { return m_numEnemiesKilledList; } }

        private void InitializeProgress()
        {
            m_skillLevels = new sbyte[(int)SkillType.ENDOFLINE];
            m_classLevels = new int[(int)ClassType.CLASS_MAX];
            m_equipmentStates = new EquipmentState[(int)EquipmentType.ENDOFLINE];
            m_equippedEquipment = new EquipmentType[(int)ClassType.CLASS_MAX, (int)EquipmentSlotType.ButtonR + 1];
            m_masteryPoints = new int[(int)EquipmentType.ENDOFLINE];
            m_startingMasteryPoints = new int[(int)EquipmentType.ENDOFLINE];
            m_stageStates = new Dictionary<string, StageState>();
            m_dialoguesSeen = new HashSet<string>();
            m_numEnemiesKilledList = new List<int>(new int[(int)EnemyType.ENEMY_COUNTABLE_INDEX_1]);
        }

        /// <summary>The starting kit of a new profile: each class has its attack and its three skills, and owns and wears its
        /// basic equipment.</summary>
        public void InitializeStats()
        {
            for (SkillType type = SkillType.Eng_Skill_A; type <= SkillType.Fight_Skill_Y; type++) { SetSkillLevel(type, 1); }
            for (int i = 1; i < (int)EquipmentType.ENDOFLINE; i++)
            {
                if (IsBasicEquipment((EquipmentType)i)) { SetEquipmentState((EquipmentType)i, EquipmentState.OwnedButNotMastered, false); }
            }
            for (int i = 1; i < (int)ClassType.CLASS_MAX; i++) { RemoveAllEquippedEquipment((ClassType)i); }

            UpdateAllClassLevels();
            ResetGameStats();
        }

        public void ResetGameStats()
        {
            totalDamageDealt = otherTotalDmgDealt = 0;
            totalDmgTaken = otherTotalDmgTaken = 0;
            totalEnemiesDefeated = otherTotalEnemiesDefeated = 0;
            totalRevives = otherTotalRevives = 0;
        }

        #region Skills and Class Levels
        /// <summary>-1: not found yet (trophies, clues, shards), 0: found or not bought, above: the level bought.</summary>
        public sbyte GetSkillLevel(SkillType skillType)
        {
            return m_skillLevels[(int)skillType];
        }

        public void SetSkillLevel(SkillType skillType, sbyte level)
        {
            m_skillLevels[(int)skillType] = level;
        }

        /// <summary>What the skill adds at its level: its mod per level times the level.</summary>
        public float GetSkillAmount(SkillType skillType)
        {
            int level = m_skillLevels[(int)skillType];
            return level > 0 ? SkillEV.SkillData[(int)skillType].modPerLvl * level : 0;
        }

        /// <summary>The levels bought in a class's skill tree.</summary>
        public int GetTotalUpgradePtsUsed(ClassType classType)
        {
            int total = 0;
            for (int i = 0; i < SkillEV.SkillData.Count; i++)
            {
                if (SkillEV.SkillData[i].classType == classType && m_skillLevels[i] > 0 && i < (int)SkillType.ENG_Eng) { total += m_skillLevels[i]; }
            }
            return total;
        }

        public int GetClassLevel(ClassType classType)
        {
            return m_classLevels[(int)classType];
        }

        /// <summary>A class is as high as the levels bought in its tree.</summary>
        public void UpdateClassLevel(ClassType classType)
        {
            m_classLevels[(int)classType] = GetTotalUpgradePtsUsed(classType);
        }

        public void UpdateAllClassLevels()
        {
            for (int i = 1; i < (int)ClassType.CLASS_MAX; i++) { UpdateClassLevel((ClassType)i); }
        }

        public int GetTotalSkillLevel()
        {
            int total = 0;
            for (int i = 1; i < (int)ClassType.CLASS_MAX; i++) { total += m_classLevels[i]; }
            return total;
        }

        public int GetNumCrystalShards()
        {
            int total = 0;
            for (int i = (int)SkillType.CrystalShard_W01_01; i <= (int)SkillType.CrystalShard_W99_01; i++)
            {
                if (m_skillLevels[i] > 0) { total++; }
            }
            return total;
        }

        /// <summary>New game plus hides Prometheus's clues and notes again.</summary>
        public void ResetRosettaStones()
        {
            for (int i = (int)SkillType.W01_PromClue_01; i <= (int)SkillType.W99_PromNote_04; i++) { m_skillLevels[i] = -1; }
        }
        #endregion

        #region Equipment
        public EquipmentState GetEquipmentState(EquipmentType equipmentType)
        {
            return m_equipmentStates[(int)equipmentType];
        }

        /// <summary>Raises the state (a blueprint found again never takes back a bought item); overrideState sets it as given.</summary>
        public void SetEquipmentState(EquipmentType equipmentType, EquipmentState state, bool overrideState = false)
        {
            if (overrideState || state > m_equipmentStates[(int)equipmentType]) { m_equipmentStates[(int)equipmentType] = state; }
        }

        public EquipmentType GetEquippedEquipment(ClassType classType, EquipmentSlotType slotType)
        {
            return m_equippedEquipment[(int)classType, (int)slotType];
        }

        public bool HasEquippedEquipment(ClassType classType, EquipmentType equipmentType)
        {
            return m_equippedEquipment[(int)classType, (int)EquipmentEV.EquipmentData[(int)equipmentType].equipmentSlotType] == equipmentType;
        }

        /// <summary>Puts the equipment in the slot it is made for.</summary>
        public void EquipEquipment(ClassType classType, EquipmentType equipmentType)
        {
            if (equipmentType == EquipmentType.None) { return; }
            m_equippedEquipment[(int)classType, (int)EquipmentEV.EquipmentData[(int)equipmentType].equipmentSlotType] = equipmentType;
        }

        /// <summary>An emptied slot falls back to the class's basic equipment for it.</summary>
        public void RemoveEquippedEquipment(ClassType classType, EquipmentType equipmentType)
        {
            EquipmentSlotType slotType = EquipmentEV.EquipmentData[(int)equipmentType].equipmentSlotType;
            if (m_equippedEquipment[(int)classType, (int)slotType] == equipmentType)
            {
                m_equippedEquipment[(int)classType, (int)slotType] = GetBasicEquipment(classType, slotType);
            }
        }

        public void RemoveAllEquippedEquipment(ClassType classType)
        {
            for (int i = 0; i < (int)EquipmentSlotType.ButtonR; i++)
            {
                m_equippedEquipment[(int)classType, i] = GetBasicEquipment(classType, (EquipmentSlotType)i);
            }
        }

        /// <summary>Bought equipment of a class (the basic kit is not bought).</summary>
        public int GetClassEquipmentPurchased(ClassType classType)
        {
            int total = 0;
            for (int i = 1; i < (int)EquipmentType.ENDOFLINE; i++)
            {
                if (EquipmentEV.EquipmentData[i].classType == classType && m_equipmentStates[i] >= EquipmentState.OwnedButNotMastered && !IsBasicEquipment((EquipmentType)i)) { total++; }
            }
            return total;
        }

        public int GetTotalEquipmentPurchased()
        {
            int total = 0;
            for (int i = 1; i < (int)ClassType.CLASS_MAX; i++) { total += GetClassEquipmentPurchased((ClassType)i); }
            return total;
        }

        // The basic equipment of a slot is the class's first entry for it in EquipmentEV.
        private EquipmentType GetBasicEquipment(ClassType classType, EquipmentSlotType slotType)
        {
            for (int i = 1; i < EquipmentEV.EquipmentData.Count; i++)
            {
                EquipmentData data = EquipmentEV.EquipmentData[i];
                if (data.classType == classType && data.equipmentSlotType == slotType) { return (EquipmentType)i; }
            }
            return EquipmentType.None;
        }

        private bool IsBasicEquipment(EquipmentType equipmentType)
        {
            EquipmentData data = EquipmentEV.EquipmentData[(int)equipmentType];
            return GetBasicEquipment(data.classType, data.equipmentSlotType) == equipmentType;
        }
        #endregion

        #region Mastery
        // Using equipment earns its mastery points; EquipmentEV.MASTERY_PERCENT_LEVELS cut its maximum into levels, of which
        // only the first EQUIPMENT_MAX_MASTERY_BEFORE_UNLOCK count until the host has bought Base_Skills_All.
        private int maxMasteryLevel
        {
            get
            {
                PlayerObj host = m_game.PlayerManager.hostPlayer;
                if (host != null && host.GetSkillLevel(SkillType.Base_Skills_All) <= 0) { return EquipmentEV.EQUIPMENT_MAX_MASTERY_BEFORE_UNLOCK; }
                return EquipmentEV.MASTERY_PERCENT_LEVELS.Length;
            }
        }

        public int GetMasteryPointsNeededAtLevel(EquipmentType equipmentType, int level)
        {
            if (level <= 0) { return 0; }
            if (level > EquipmentEV.MASTERY_PERCENT_LEVELS.Length) { level = EquipmentEV.MASTERY_PERCENT_LEVELS.Length; }
            return (int)(EquipmentEV.EquipmentData[(int)equipmentType].maxMasteryAmount * EquipmentEV.MASTERY_PERCENT_LEVELS[level - 1]);
        }

        public int GetMaxMasteryPoints(EquipmentType equipmentType)
        {
            return GetMasteryPointsNeededAtLevel(equipmentType, maxMasteryLevel);
        }

        public int GetCurrentMasteryPoints(EquipmentType equipmentType)
        {
            return m_masteryPoints[(int)equipmentType];
        }

        public int GetStartingMasteryPoints(EquipmentType equipmentType)
        {
            return m_startingMasteryPoints[(int)equipmentType];
        }

        public int GetCurrentMasteryLevel(EquipmentType equipmentType)
        {
            return GetMasteryLevel(equipmentType, m_masteryPoints[(int)equipmentType]);
        }

        public int GetStartingMasteryLevel(EquipmentType equipmentType)
        {
            return GetMasteryLevel(equipmentType, m_startingMasteryPoints[(int)equipmentType]);
        }

        private int GetMasteryLevel(EquipmentType equipmentType, int points)
        {
            int level = 0;
            int maxLevel = maxMasteryLevel;
            while (level < maxLevel && points >= GetMasteryPointsNeededAtLevel(equipmentType, level + 1)) { level++; }
            return level;
        }

        public bool IsMastered(EquipmentType equipmentType)
        {
            return m_masteryPoints[(int)equipmentType] >= GetMaxMasteryPoints(equipmentType);
        }

        /// <summary>Sets the points; on a level gained, runAnimation shows it over the class the equipment is for.
        /// Equipment at its full maximum becomes Mastered.</summary>
        public void SetMasteryPoints(EquipmentType equipmentType, int points, bool runAnimation)
        {
            EquipmentData data = EquipmentEV.EquipmentData[(int)equipmentType];
            int previousLevel = GetCurrentMasteryLevel(equipmentType);
            m_masteryPoints[(int)equipmentType] = points < 0 ? 0 : (points > data.maxMasteryAmount ? data.maxMasteryAmount : points);

            int level = GetCurrentMasteryLevel(equipmentType);
            if (runAnimation && level > previousLevel) { GetClass(data.classType).RunEquipmentMasteryAnimation(equipmentType, level); }
            if (m_masteryPoints[(int)equipmentType] >= data.maxMasteryAmount) { SetEquipmentState(equipmentType, EquipmentState.Mastered, false); }
        }

        /// <summary>Adds points to what a class wears in a slot, up to what can be mastered now.</summary>
        public void SetEquipSlotMasteryPoints(PlayerClassObj playerClass, EquipmentSlotType slotType, int amount, bool runAnimation)
        {
            EquipmentType equipmentType = GetEquippedEquipment(playerClass.classType, slotType);
            if (equipmentType == EquipmentType.None || IsMastered(equipmentType)) { return; }

            int points = m_masteryPoints[(int)equipmentType] + amount;
            int maxPoints = GetMaxMasteryPoints(equipmentType);
            SetMasteryPoints(equipmentType, points > maxPoints ? maxPoints : points, runAnimation);
        }

        public void SetCurrentEquipSlotMasteryPoints(EquipmentSlotType slotType, int amount, bool runAnimation = true)
        {
            SetEquipSlotMasteryPoints(currentPlayerClass, slotType, amount, runAnimation);
        }

        public int GetCurrentEquipSlotMasteryPoints(EquipmentSlotType slotType)
        {
            return GetCurrentMasteryPoints(GetEquippedEquipment(m_currentClassType, slotType));
        }

        public int GetCurrentEquipSlotMaxMasteryPoints(EquipmentSlotType slotType)
        {
            return GetMaxMasteryPoints(GetEquippedEquipment(m_currentClassType, slotType));
        }

        /// <summary>The mastery levels of all equipment for a slot, of every class: each adds to the slot's bonus.</summary>
        public int GetTotalMasteryLevel(EquipmentSlotType slotType)
        {
            int total = 0;
            for (int i = 1; i < (int)EquipmentType.ENDOFLINE; i++)
            {
                if (EquipmentEV.EquipmentData[i].equipmentSlotType == slotType) { total += GetCurrentMasteryLevel((EquipmentType)i); }
            }
            return total;
        }

        public int GetTotalEquipmentMastered(EquipmentSlotType slotType)
        {
            int total = 0;
            for (int i = 1; i < (int)EquipmentType.ENDOFLINE; i++)
            {
                if (EquipmentEV.EquipmentData[i].equipmentSlotType == slotType && IsMastered((EquipmentType)i)) { total++; }
            }
            return total;
        }

        /// <summary>Remembers the points at the start of a stage, for the wrap-up's progress bars.</summary>
        public void UpdateStartingMastery()
        {
            m_masteryPoints.CopyTo(m_startingMasteryPoints, 0);
        }

        public void ResetMasteries()
        {
            System.Array.Clear(m_masteryPoints, 0, m_masteryPoints.Length);
            System.Array.Clear(m_startingMasteryPoints, 0, m_startingMasteryPoints.Length);
        }
        #endregion

        #region Stages and Story
        public StageState GetStageState(string stageName)
        {
            StageState state;
            return m_stageStates.TryGetValue(stageName, out state) ? state : StageState.Locked;
        }

        /// <summary>
        /// Raises a stage's state, or sets it as given with overrideState. applyOnlineCheck: a guest (not the host) who does
        /// not yet hold the state gets its Online variant, which its own map turns real once its story reaches the stage.
        /// animate queues the host's change for the map's unlock/complete animation.
        /// </summary>
        public void SetStageState(string stageName, StageState stageState, bool overrideState, bool applyOnlineCheck, bool animate)
        {
            StageState currentState = GetStageState(stageName);
            if (applyOnlineCheck && !m_isHost && currentState < stageState)
            {
                if (stageState == StageState.Unlocked) { stageState = StageState.OnlineUnlocked; }
                else if (stageState == StageState.Beaten) { stageState = StageState.OnlineBeaten; }
            }
            if (!overrideState && stageState <= currentState) { return; }

            m_stageStates[stageName] = stageState;
            if (animate && m_isHost && (stageState == StageState.Unlocked || stageState == StageState.Beaten))
            {
                m_game.ScreenManager.AddStageAnimationState(stageName, stageState);
            }
        }

        public void ResetAllStageStates()
        {
            m_stageStates.Clear();
        }

        /// <summary>The share of the story's objectives (PlayerEV.objectiveList) beaten, from 0 to 1.</summary>
        public float GetStoryProgress()
        {
            int beaten = 0;
            foreach (ObjectiveData objective in PlayerEV.objectiveList)
            {
                if (GetStageState(objective.stageObjectiveMarker) == StageState.Beaten) { beaten++; }
            }
            return (float)beaten / PlayerEV.objectiveList.Length;
        }

        /// <summary>Whether a dialogue counts as seen under the player's dialogue option (always played: never; never played: always).</summary>
        public bool HasSeenDialogue(string dialogueName)
        {
            switch (dialogueDisplayType)
            {
                case DialogueDisplayType.PlayAlways: return false;
                case DialogueDisplayType.NeverPlay: return true;
                default: return m_dialoguesSeen.Contains(dialogueName);
            }
        }

        public void AddDialogueSeen(string dialogueName)
        {
            m_dialoguesSeen.Add(dialogueName);
        }

        public void ClearDialoguesSeen()
        {
            m_dialoguesSeen.Clear();
        }
        #endregion

        #region Enemies Killed
        // Kills are counted per EnemyType for the countable types (below ENEMY_COUNTABLE_INDEX_1).
        public int GetNumEnemiesKilled(int enemyType)
        {
            return m_numEnemiesKilledList[enemyType];
        }

        /// <summary>Adds amount to the type's kills, or sets them to it when add is false (loading, syncing).</summary>
        public void SetNumEnemiesKilled(int enemyType, int amount, bool add)
        {
            m_numEnemiesKilledList[enemyType] = add ? m_numEnemiesKilledList[enemyType] + amount : amount;
        }

        public void ClearNumEnemiesKilledList()
        {
            for (int i = 0; i < m_numEnemiesKilledList.Count; i++) { m_numEnemiesKilledList[i] = 0; }
        }
        #endregion
    }
}
