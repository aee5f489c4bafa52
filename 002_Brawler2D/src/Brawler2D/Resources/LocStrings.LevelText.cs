namespace Brawler2D.Resources {
    internal partial class LocStrings {
        
        /// <summary>
        ///   Gets the level unlock info for ability haste, regen and movespeed all at once.
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_HP_Regen_Speed_All {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_HP_Regen_Speed_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for sniper HP
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_HP_Snp {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_HP_Snp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for tank HP
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_HP_Tank {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_HP_Tank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for invuln damage time
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Invuln_Time_All {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Invuln_Time_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for jukebox
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_JukeBox_All {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_JukeBox_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for mastery
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Mastery_All {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Mastery_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for medpack health gain
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Medpack_Health_All {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Medpack_Health_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for multiclass puzzle
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_MultiClassPuzzle_All {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_MultiClassPuzzle_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for the first music kit
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_MusicKit01_All {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_MusicKit01_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for the second music kit
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_MusicKit02_All {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_MusicKit02_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for new games
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_NewGame_All {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_NewGame_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for engie passive tech
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Passive_Eng {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Passive_Eng", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for fighter passive tech
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Passive_Fight {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Passive_Fight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for sniper passive tech
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Passive_Snp {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Passive_Snp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for tank passive tech
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Passive_Tank {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Passive_Tank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for prestige engie
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Prestige_Eng {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Prestige_Eng", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for prestige fighter
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Prestige_Fight {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Prestige_Fight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for prestige sniper
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Prestige_Snp {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Prestige_Snp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for prestige tank
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Prestige_Tank {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Prestige_Tank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for prometheus focus
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Prometheus_All {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Prometheus_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for revive speed all at once
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Revive_Speed_All {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Revive_Speed_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for shop all at once
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Shop_All {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Shop_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock conditions for EMP cooldown
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Snp_Emp_CD {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Snp_Emp_CD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock conditions for EMP ability speed
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Snp_Emp_Speed {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Snp_Emp_Speed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock conditions for grappling hook cooldown
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Snp_Grap_Speed {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Snp_Grap_Speed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock conditions for grappling hook stun duration
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Snp_Grap_Stun {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Snp_Grap_Stun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock conditions for sniper mine grapnel
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Snp_Mine_Grapnel {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Snp_Mine_Grapnel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock conditions for sniper mine slow
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Snp_Mine_Slow {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Snp_Mine_Slow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock conditions for focus shot
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Snp_Rifle_Focus {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Snp_Rifle_Focus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock conditions for skeet shot
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Snp_Rifle_Skeet {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Snp_Rifle_Skeet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock conditions for sniper Grappling Hook (Treetop Traverse) cog
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Snp_Skill_A {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Snp_Skill_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock conditions for sniper Decoy Mine (Bugsplat!) cog
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Snp_Skill_B {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Snp_Skill_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock conditions for sniper Electromagnetic Pulse (Glitch Me Out!) cog
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Snp_Skill_X {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Snp_Skill_X", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock conditions for sniper Smart Rifle (Boom Headshot) cog
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Snp_Skill_Y {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Snp_Skill_Y", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock info for Item vs Upgrade lane 1
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Snp_UpgradeUnlock_A {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Snp_UpgradeUnlock_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock info for Item vs Upgrade lane 2
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Snp_UpgradeUnlock_B {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Snp_UpgradeUnlock_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock info for Item vs Upgrade lane 3
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Snp_UpgradeUnlock_X {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Snp_UpgradeUnlock_X", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock info for Item vs Upgrade lane 4
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Snp_UpgradeUnlock_Y {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Snp_UpgradeUnlock_Y", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock message for music kit song 1
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Song1_All {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Song1_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock message for music kit song 2
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Song2_All {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Song2_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock info for strength
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_STR_All {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_STR_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock info for global dodge^glance chance
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Tank_Block_Glance {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Tank_Block_Glance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock info for global dodge^reflect chance
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Tank_Block_Reflect {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Tank_Block_Reflect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock info for charged dash charge time
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Tank_Dash_Charge {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Tank_Dash_Charge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock info for guard dash duration
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Tank_Dash_Duration {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Tank_Dash_Duration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock info for barrier shockwave HP strength
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Tank_Shield_HPStrength {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Tank_Shield_HPStrength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock info for barrier harden low hp eval
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Tank_Shield_Survivor {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Tank_Shield_Survivor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock info for vocal cheer&apos;s regen amount
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Tank_Shout_Regen {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Tank_Shout_Regen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock info for vocal cheer&apos;s scale amount
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Tank_Shout_Scale {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Tank_Shout_Scale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock conditions for tank Guard Dash (Shield Dash) cog
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Tank_Skill_A {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Tank_Skill_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock conditions for tank Charged Dash (Lunging Strike) cog
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Tank_Skill_B {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Tank_Skill_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock conditions for tank Vocal Cheer (Rallying Cry) cog
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Tank_Skill_X {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Tank_Skill_X", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock conditions for tank Barrier Shockwave (Hulking Bulwark) cog
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Tank_Skill_Y {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Tank_Skill_Y", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock info for Item vs Upgrade lane 1
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Tank_UpgradeUnlock_A {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Tank_UpgradeUnlock_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock info for Item vs Upgrade lane 2
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Tank_UpgradeUnlock_B {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Tank_UpgradeUnlock_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock info for Item vs Upgrade lane 3
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Tank_UpgradeUnlock_X {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Tank_UpgradeUnlock_X", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the unlock info for Item vs Upgrade lane 4
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_Tank_UpgradeUnlock_Y {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_Tank_UpgradeUnlock_Y", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for TEC all at once
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_TEC_All {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_TEC_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for TEC engie
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_TEC_Eng {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_TEC_Eng", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for TEC fighter
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_TEC_Fight {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_TEC_Fight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for TEC sniper
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_TEC_Snp {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_TEC_Snp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level unlock info for TEC tank
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_TEC_Tank {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_TEC_Tank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 1, note 1
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W01_PromClue_01 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W01_PromClue_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 1, note 2
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W01_PromClue_02 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W01_PromClue_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 1, note 3
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W01_PromClue_03 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W01_PromClue_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 1, note 4
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W01_PromClue_04 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W01_PromClue_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 1, note 1
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W01_PromNote_01 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W01_PromNote_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 1, note 2
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W01_PromNote_02 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W01_PromNote_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 1, note 3
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W01_PromNote_03 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W01_PromNote_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 1, note 4
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W01_PromNote_04 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W01_PromNote_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 2, note 1
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W02_PromClue_01 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W02_PromClue_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 2, note 2
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W02_PromClue_02 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W02_PromClue_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 2, note 3
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W02_PromClue_03 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W02_PromClue_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 2, note 4
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W02_PromClue_04 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W02_PromClue_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 2, note 1
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W02_PromNote_01 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W02_PromNote_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 2, note 2
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W02_PromNote_02 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W02_PromNote_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 2, note 3
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W02_PromNote_03 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W02_PromNote_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 2, note 4
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W02_PromNote_04 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W02_PromNote_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 3, note 1
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W03_PromClue_01 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W03_PromClue_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 3, note 2
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W03_PromClue_02 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W03_PromClue_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 3, note 3
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W03_PromClue_03 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W03_PromClue_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 3, note 4
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W03_PromClue_04 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W03_PromClue_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 3, note 1
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W03_PromNote_01 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W03_PromNote_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 3, note 2
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W03_PromNote_02 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W03_PromNote_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 3, note 3
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W03_PromNote_03 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W03_PromNote_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 3, note 4
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W03_PromNote_04 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W03_PromNote_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 4, note 1
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W04_PromClue_01 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W04_PromClue_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 4, note 2
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W04_PromClue_02 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W04_PromClue_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 4, note 3
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W04_PromClue_03 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W04_PromClue_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 4, note 4
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W04_PromClue_04 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W04_PromClue_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 4, note 1
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W04_PromNote_01 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W04_PromNote_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 4, note 2
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W04_PromNote_02 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W04_PromNote_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 4, note 3
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W04_PromNote_03 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W04_PromNote_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 4, note 4
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W04_PromNote_04 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W04_PromNote_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 5, note 1
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W05_PromClue_01 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W05_PromClue_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 5, note 2
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W05_PromClue_02 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W05_PromClue_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 5, note 3
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W05_PromClue_03 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W05_PromClue_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 5, note 4
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W05_PromClue_04 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W05_PromClue_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 5, note 1
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W05_PromNote_01 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W05_PromNote_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 5, note 2
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W05_PromNote_02 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W05_PromNote_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 5, note 3
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W05_PromNote_03 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W05_PromNote_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 5, note 4
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W05_PromNote_04 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W05_PromNote_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 99, note 1
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W99_PromClue_01 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W99_PromClue_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 99, note 2
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W99_PromClue_02 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W99_PromClue_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 99, note 3
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W99_PromClue_03 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W99_PromClue_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the clue for prometheus for chapter 99, note 4
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W99_PromClue_04 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W99_PromClue_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 99, note 1
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W99_PromNote_01 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W99_PromNote_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 99, note 2
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W99_PromNote_02 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W99_PromNote_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 99, note 3
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W99_PromNote_03 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W99_PromNote_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the note for prometheus for chapter 99, note 4
        /// </summary>
        internal static string LOC_ID_LEVELTEXT_W99_PromNote_04 {
            get {
                return ResourceManager.GetString("LOC_ID_LEVELTEXT_W99_PromNote_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_1 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_10 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_11 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_12 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_13 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_14 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_15 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_16 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_17 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_18 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_19 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_2 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_20 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_21 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_22 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_22", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_23 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_23", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_24 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_25 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_26 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_27 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_27", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_28 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_28", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_29 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_29", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_3 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_30 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_30", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_31 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_31", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_32 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_32", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_33 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_33", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_34 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_34", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_35 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_35", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_4 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_5 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Gets the level flavour text
        /// </summary>
        internal static string LOC_ID_LOADSCREEN_FLAVOUR_TEXT_6 {
            get {
                return ResourceManager.GetString("LOC_ID_LOADSCREEN_FLAVOUR_TEXT_6", resourceCulture);
            }
        }
    }
}
