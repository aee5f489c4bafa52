/*
 * Declares the shared enumerations used across the game, covering targets, screens, songs, network
 * calls, status effects, skills and more, plus one plain struct of per-stage statistics. None of
 * these types holds any behaviour. Each enum takes its integer values from declaration order
 * starting at zero, so member order is part of the contract with any code that stores, sends or
 * compares these values as numbers. StatusEffect and SkillType close with an ENDOFLINE sentinel
 * whose value equals the count of members before it.
 */
using System;

namespace Brawler2D
{
    /// <summary>
    /// None is 0, so an unset field of this type reads as None; new kinds of target added after
    /// DummyTarget leave existing values unchanged.
    /// </summary>
    public enum TargetType
    {
        None,
        CurrentTarget,
        ClosestPlayerObj,
        ClosestEnemyObj,
        ClosestAlly,
        ClosestOpponent,
        RandomPlayerObj,
        RandomEnemyObj,
        LowestHealthPlayerObj,
        LowestHealthEnemyObj,
        DummyTarget
    }

    /// <summary>
    /// Apart from None, the members name an exact, an at-most and an at-least test on the number of
    /// players.
    /// </summary>
    public enum ScriptConditionType
    {
        None,
        NumPlayers,
        XOrLessPlayers,
        XOrMorePlayers
    }

    /// <summary>
    /// Inserting a screen anywhere but the end renumbers every later member, for example Versus,
    /// currently 14, would become 15.
    /// </summary>
    public enum ScreenType
    {
        None,
        Arena,
        Map,
        Title,
        Options,
        Loadout,
        WrapUp,
        Dialogue,
        Credits,
        SpecialCredits,
        Loading,
        Cutscene,
        Picture,
        CDGSplash,
        Versus,
        GetItem,
        WarningSplash,
        AttractMode,
        Trailer,
        Engagement,
        GalvoBexSplash,
        OptionsXBO,
        NetPause,
        XBOOnlineInit,
        BootstrapLoadoutScreen
    }

    /// <summary>
    /// Members are numbered in declaration order, so Custom is 40; a new song placed before it
    /// shifts Custom and every member after the insertion point.
    /// </summary>
    public enum SongType
    {
        None,
        Title,
        IntroCutscene,
        CharSelect,
        RadioSecret,
        World1_BaseCamp_Old,
        Credits,
        Night_A,
        Parade,
        World1_BaseCamp,
        World2_BaseCamp,
        World3_BaseCamp,
        World4_BaseCamp,
        World5_BaseCamp,
        World6_BaseCamp,
        World1_Main,
        World2_Main,
        World2_MainA,
        World3_Main,
        World4_MainA,
        World4_MainB,
        World4_MainA_IntA,
        World5_Main,
        World1_Map,
        World2_Map,
        World3_Map,
        World4_Map,
        World5_Map,
        WorldNexus1_Map,
        World1_Boss,
        World2_Boss,
        World3_Boss,
        World4_Boss,
        World5_Boss,
        World6_Boss,
        WorldNexus2_Map,
        Flex_Subboss,
        Flex_Weirdstrings,
        Flex_Challenge,
        Act_Cutscene,
        Custom
    }

    /// <summary>
    /// The scripting-engine entries come first, so LogicSet is 0 and is what an unset RPC field
    /// holds, not None.
    /// </summary>
    public enum RPC
    {
        // RPCs for the AI Scripting Engine
        LogicSet, //Increments/decrements Character to next action.  Optionally also immediately sends next action if this packet is being broadcast, otherwise does nothing.
        LogicSetNext, //Sets next action to ReceiveNext.  Can be optionally set to send or not send the next action.
        LogicSetStop, //Calls LogicStop.  Can optionally just do Stop for the Logic, but not for the Character.
        LogicSetDispose, //Calls LogicDispose.  Can optionally just Dispose the Logic, but not the Character.
        LogicSetUninterruptible, //Toggles uninterruptibility.  Options to make the character uninterruptible, interruptible, or stop if interruption is set to false.
        LogicSetPredict, //Assigns predicted death callbacks.  Calls PredictDeath.
        NotifyIfElseAction,
        LogicSetFinish, //Calls LogicFinish (which is the key to getting Enemy states to work.

        /// <summary>
        /// None sits at 8, after the eight scripting-engine entries, so a test against None does
        /// not catch a default-initialised value.
        /// </summary>
        None,
        PredictDeath,
        RunSkillBoughtAnimationOut,
        PlayInstrument,
        SwapEquipmentShop,
        CloseEquipmentShop,
        RunEquipmentBoughtAnimationOut,
        EquipOrPurchaseItem,
        UpdateMasteryText,
        UpdateSelectedEquipment,
        SelectTree,
        ConfirmTree,
        CloseTree,
        SwapTree,
        RestartMission,
        RequestDialogue,
        MapLoadLevel,
        LoadoutStart,
        ActivateEnemy,
        StageSelectCamp,
        AdvanceDialogue,
        SkipDialogue,
        SkipCutscene,
        SyncRNG,
        LoadScreen,
        ComboAttack,
        MapNudgePlayer,
        MapCampBubble,
        Cast,
        WrapUpScreen,
        HitEnemy,
        HitCharacter,
        Radio,
        PlayerState,
        Save,
        LoadoutState,
        EnemyState,
        MapState,
        OptionsDialogOK,
        OptionsDialogLR,
        OptionsScreen,
        RevivePlayer,
        SyncLandingSpot,
        SyncPCLandingSpot,
        GetItemScreenExit,
        ApplyStatusEffectEnemy,
        RemoveStatusEffectEnemy,
        NoDisplaySign,
        SKHitCharacter,
        Explode,
        PreActivateRPEnemy,
        ApplyPhase,
        FinishGame,
        TimeScaleSync,
        Cheat,
        Secret,
        SyncGameTweaks,
        ExecuteTransition,
        EndLoading,
        CastHorn,
        RunConfettiAnimation,
        BufferFindTargets,
        HitPrometheus,
        CreditsSkipDialogue,
        CastWalls,
        ContextAction,
        CastSpread,
        CastWallsStart,
        PrometheusExplode,
        Teleport,
        SendWrapUpStats,
        BatchEnemyState,
        ParadeStats,
        SetGoCatPosition,
        NetPushTowardsVector,
        HitShield,
        EndPictureScreen,
        CharonDoom,
        SyncAttackLandingSpot,
        RunMissionEnd,
        StartArenaHazard,
        /// <summary>
        /// New calls appended after this member keep every existing value the same, while
        /// insertions higher up shift all later numbers.
        /// </summary>
        ExecuteTriggerCallback,
    }

    /// <summary>
    /// Neither this enum nor TextEnum has a None member, so their first member, 0, is the default.
    /// </summary>
    public enum SpriteEnum
    {
        SpriteLayered,
        ContainerLayered,
        SpriteFG,
        ContainerFG,
    }

    public enum TextEnum
    {
        Text,
        PlayerActionText,
    }

    /// <summary>
    /// Apart from None and Normal, the members name a direction of travel: left, right, up or down.
    /// </summary>
    public enum TriggerType
    {
        None,
        Normal,
        GoingLeft,
        GoingRight,
        GoingUp,
        GoingDown
    }

    /// <summary>
    /// Day is 0 and is the default; SemiOpacityHack is a member like the others and takes value 4.
    /// </summary>
    public enum TimeOfDay
    {
        Day,
        Night,
        Sunrise,
        Dusk,
        SemiOpacityHack
    }

    public enum ZoneEffectType
    {
        None,
        RollingLeaves,
        RollingAsh,
        Darkness,
        PitchDark,
        PitchDark2,
        ArtilleryStrike,
        Smoke,
        DesertSmoke,
        Snow,
        SnowHeavy,
        Laser,
        LaserSpam,
        Rain,
        Rain2,
        Lightning,
        GroundWater,
        StatusEffect
    }

    public enum SpeechBubbleType
    {
        None,
        Player_Reload,
        Player_NVM,
        Player_Thanks,
        Player_Exclamation,
        Enemy_ArtilleryStrike
    }

    /// <summary>
    /// With no None member, LoadingScreen (0) is the default value of this type.
    /// </summary>
    public enum Sync
    {
        LoadingScreen,
        TransitionZone
    }

    public enum StringVar
    {
        Engineer_Health,
        Fighter_Health
    }

    /// <summary>
    /// ENDOFLINE must stay last: it follows Shield_Sniper (22) and so equals 23, the number of
    /// effects including None, which lets it size an array indexed by effect or act as a
    /// past-the-end marker; any effect added after it would fall outside that range.
    /// </summary>
    public enum StatusEffect
    {
        None,
        ArmorShred,
        Blind,
        Slow,
        Burn,
        Silence,
        Petrify,
        Doom,
        Haste,
        SuperHaste,
        CronusHaste,
        Exhausted,
        Stop,
        PowerBoost,
        TechBoost,
        Unstoppable,
        Invincible,
        Dizzy,
        AirStun,
        /// <summary>
        /// The four shield effects are named for the same four roles that ShieldRotationType lists
        /// after Rainbow.
        /// </summary>
        Shield_Engineer,
        Shield_Tank,
        Shield_Fighter,
        Shield_Sniper,

        // MUST BE ALWAYS BE LAST... - A NON-EFFECT FOR BOOLS/ENUMS TO REFER TO
        ENDOFLINE
    }

    /// <summary>
    /// Random through Rainbow name ways of choosing a shield, while the last four name one fixed
    /// role each.
    /// </summary>
    public enum ShieldRotationType
    {
        None,
        Random,
        Switch,
        SwitchOne,
        SwitchTwo,
        SwitchNotLast,
        Rainbow,
        Engineer,
        Fighter,
        Tank,
        Sniper
    }

    /// <summary>
    /// Per-stage figures kept as public fields; a default instance holds null for every string, 0
    /// for every int and false for beatStage.
    /// </summary>
    public struct StatsFileStruct
    {
        public string nameOfStage;
        public int goldGainedInStage;
        public int goldFromEndChest;
        public int timeSpentInStage;
        public bool beatStage;
        /// <summary>
        /// Role names, then damage, level, gold, mastery level and lifetime totals, come in blocks
        /// of four, one field per role, but the order of roles changes from block to block, so
        /// match fields by name, not position.
        /// </summary>
        public string engineerName;
        public string tankName;
        public string fighterName;
        public string sniperName;
        public int engineerDmg;
        public int fighterDmg;
        public int tankDmg;
        public int sniperDmg;
        public int engineerLvl;
        public int fighterLvl;
        public int sniperLvl;
        public int tankLvl;
        public int tankGold;
        public int sniperGold;
        public int engineerGold;
        public int fighterGold;
        public int tankMasteryLvl;
        public int engineerMasteryLvl;
        public int fighterMasteryLvl;
        public int sniperMasteryLvl;
        /// <summary>
        /// The Total fields sit beside the per-stage gold fields above, which lets one struct hold
        /// both the figures for one stage and totals per role.
        /// </summary>
        public int tankTotalGold;
        public int sniperTotalGold;
        public int engineerTotalGold;
        public int fighterTotalGold;
        public int tankTotalTime;
        public int sniperTotalTime;
        public int engineerTotalTime;
        public int fighterTotalTime;
    }

    /// <summary>
    /// None at 0 is the default; each other member names one shader effect.
    /// </summary>
    public enum ShaderType
    {
        None,
        ColourFill,
        HSV,
        Darkness,
        Gaussian,
        ColourOverlay,
        MagentaMask,
        InvertMask,
        Occlusion,
        BlendOverlay,
        HeatWave,
        ColourSwap
    }

    /// <summary>
    /// Values rise from Locked (0) to Beaten (4), so a numeric comparison ranks progress in this
    /// order, with each Online state placed just below its local counterpart.
    /// </summary>
    public enum StageState
    {
        Locked,
        OnlineUnlocked,
        Unlocked,
        OnlineBeaten,
        Beaten
    }

    /// <summary>
    /// Arrives and Leaves members alternate with opposite sides: ArrivesRight (1) pairs with
    /// LeavesLeft (2), ArrivesBottom (3) with LeavesTop (4), and so on up to LeavesBottom (8).
    /// </summary>
    public enum TransitionType
    {
        None,
        ArrivesRight,
        LeavesLeft,
        ArrivesBottom,
        LeavesTop,
        ArrivesLeft,
        LeavesRight,
        ArrivesTop,
        LeavesBottom
    }

    /// <summary>
    /// ENDOFLINE must stay last; it follows Fight_UpgradeUnlock_Y (179) and so equals 180, the
    /// number of members including None, which makes it usable as a count or past-the-end marker.
    /// </summary>
    public enum SkillType
    {
        None,
        /// <summary>
        /// The next sixteen members give one HP, ATK, TEC and Passive entry for each of the Eng,
        /// Snp, Tank and Fight roles, always in that role order.
        /// </summary>
        Linker,
        HP_Eng,
        HP_Snp,
        HP_Tank,
        HP_Fight,
        ATK_Eng,
        ATK_Snp,
        ATK_Tank,
        ATK_Fight,
        TEC_Eng,
        TEC_Snp,
        TEC_Tank,
        TEC_Fight,
        Passive_Eng,
        Passive_Snp,
        Passive_Tank,
        Passive_Fight,
        Eng_Pistol_Range,
        Eng_Pistol_Capacity,
        Eng_Turret_Range,
        Eng_Turret_Duration,
        Eng_BigShot_LastShot,
        Eng_BigShot_Burn,
        Eng_Reload_Buff,
        Eng_Roll_Power,
        Snp_Rifle_Skeet,
        Snp_Rifle_Focus,
        Snp_Grap_Stun,
        Snp_Grap_Speed,
        Snp_Mine_Slow,
        Snp_Mine_Grapnel,
        Snp_Emp_CD,
        Snp_Emp_Speed,
        Tank_Shield_Survivor,
        Tank_Shield_HPStrength,
        Tank_Block_Glance,
        Tank_Block_Reflect,
        Tank_Shout_Regen,
        Tank_Shout_Scale,
        Tank_Dash_Charge,
        Tank_Dash_Duration,
        Fight_Hammer_CD,
        Fight_Hammer_Buff,
        Fight_Counter_Duration,
        Fight_Counter_Speed,
        Fight_Spin_DmgReduction,
        Fight_Spin_Duration,
        Fight_Leap_Shred,
        Fight_Leap_Radius,
        /// <summary>
        /// Members ending in _All come as one block from Shop_All to Medpack_Health_All.
        /// </summary>
        Shop_All,
        Equipment_All,
        Mastery_All,
        Dud_All,
        Base_Skills_All,
        Crystal_All,
        Song1_All,
        Song2_All,
        Dog_All,
        NewGame_All,
        JukeBox_All,
        Prometheus_All,
        Cat_All,
        MultiClassPuzzle_All,
        DogPuzzle_All,
        MusicKit01_All,
        MusicKit02_All,
        Arcade_All,
        Beastiary_All,
        Extra_All,
        HP_All,
        STR_All,
        TEC_All,
        Cooldown_All,
        Gold_Gain_All,
        HP_Max_Regen_All,
        HP_Regen_Speed_All,
        Crawl_Speed_All,
        Invuln_Time_All,
        Revive_Speed_All,
        Medpack_Health_All,
        /// <summary>
        /// Clues and, later, notes run four per world, for worlds 01 to 05 and then 99, so each
        /// block holds 24 members.
        /// </summary>
        W01_PromClue_01,
        W01_PromClue_02,
        W01_PromClue_03,
        W01_PromClue_04,
        W02_PromClue_01,
        W02_PromClue_02,
        W02_PromClue_03,
        W02_PromClue_04,
        W03_PromClue_01,
        W03_PromClue_02,
        W03_PromClue_03,
        W03_PromClue_04,
        W04_PromClue_01,
        W04_PromClue_02,
        W04_PromClue_03,
        W04_PromClue_04,
        W05_PromClue_01,
        W05_PromClue_02,
        W05_PromClue_03,
        W05_PromClue_04,
        W99_PromClue_01,
        W99_PromClue_02,
        W99_PromClue_03,
        W99_PromClue_04,
        W01_PromNote_01,
        W01_PromNote_02,
        W01_PromNote_03,
        W01_PromNote_04,
        W02_PromNote_01,
        W02_PromNote_02,
        W02_PromNote_03,
        W02_PromNote_04,
        W03_PromNote_01,
        W03_PromNote_02,
        W03_PromNote_03,
        W03_PromNote_04,
        W04_PromNote_01,
        W04_PromNote_02,
        W04_PromNote_03,
        W04_PromNote_04,
        W05_PromNote_01,
        W05_PromNote_02,
        W05_PromNote_03,
        W05_PromNote_04,
        W99_PromNote_01,
        W99_PromNote_02,
        W99_PromNote_03,
        W99_PromNote_04,
        /// <summary>
        /// Shards come two per world for worlds 01 to 05 and one for world 99, 11 members in all.
        /// </summary>
        CrystalShard_W01_01,
        CrystalShard_W01_02,
        CrystalShard_W02_01,
        CrystalShard_W02_02,
        CrystalShard_W03_01,
        CrystalShard_W03_02,
        CrystalShard_W04_01,
        CrystalShard_W04_02,
        CrystalShard_W05_01,
        CrystalShard_W05_02,
        CrystalShard_W99_01,
        ENG_Eng,
        ENG_Snp,
        ENG_Tank,
        ENG_Fight,
        Prestige_Eng,
        Prestige_Snp,
        Prestige_Tank,
        Prestige_Fight,
        /// <summary>
        /// Each role gets A, B, X and Y entries here, and again in the UpgradeUnlock block below,
        /// in the same Eng, Snp, Tank, Fight order.
        /// </summary>
        Eng_Skill_A,
        Eng_Skill_B,
        Eng_Skill_X,
        Eng_Skill_Y,
        Snp_Skill_A,
        Snp_Skill_B,
        Snp_Skill_X,
        Snp_Skill_Y,
        Tank_Skill_A,
        Tank_Skill_B,
        Tank_Skill_X,
        Tank_Skill_Y,
        Fight_Skill_A,
        Fight_Skill_B,
        Fight_Skill_X,
        Fight_Skill_Y,
        Eng_UpgradeUnlock_A,
        Eng_UpgradeUnlock_B,
        Eng_UpgradeUnlock_X,
        Eng_UpgradeUnlock_Y,
        Snp_UpgradeUnlock_A,
        Snp_UpgradeUnlock_B,
        Snp_UpgradeUnlock_X,
        Snp_UpgradeUnlock_Y,
        Tank_UpgradeUnlock_A,
        Tank_UpgradeUnlock_B,
        Tank_UpgradeUnlock_X,
        Tank_UpgradeUnlock_Y,
        Fight_UpgradeUnlock_A,
        Fight_UpgradeUnlock_B,
        Fight_UpgradeUnlock_X,
        /// <summary>
        /// New skills belong above ENDOFLINE, after this member, so earlier values stay fixed and
        /// the sentinel still equals the member count.
        /// </summary>
        Fight_UpgradeUnlock_Y,
        // MUST BE LAST...
        ENDOFLINE
    }
}
