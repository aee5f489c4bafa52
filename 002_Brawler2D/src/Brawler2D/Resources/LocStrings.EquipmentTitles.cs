/*
 * Exposes localized text as static read-only properties of the partial LocStrings class, one
 * property per resource key, covering equipment detail and title text plus a few extra, game,
 * general and hero-stat entries. Each getter passes its own string-literal key and the class's
 * resourceCulture member to ResourceManager.GetString and returns that result. Nothing is cached
 * here, so every read is a fresh lookup. The only state the properties share is ResourceManager
 * and resourceCulture, and the value resourceCulture holds at the moment of a read decides which
 * language's text comes back. Properties are laid out in alphabetical order of their names, which
 * mostly mirror their keys.
 */
namespace Brawler2D.Resources {
    internal partial class LocStrings {
        
        /// <summary>
        /// Detail keys are built as LOC_ID_EQUIPMENT_DETAILS_, then a group tag, then an item name.
        /// This FTR group has eleven properties, ChargeSpin through VampAttack. Each has a
        /// LOC_ID_EQUIPMENT_TITLE_FTR_ property further down with the same item suffix, so a title
        /// and its detail text pair up by swapping DETAILS for TITLE in the key.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DETAILS_FTR_ChargeSpin {
            get {
                // The key is a plain string literal, not taken from the property name. Renaming
                // the property leaves the lookup unchanged, while editing the literal changes
                // which resource entry is read. The literal has to match the entry's name in the
                // resource data character for character.
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_FTR_ChargeSpin", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_FTR_FastSpin {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_FTR_FastSpin", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_FTR_FlameAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_FTR_FlameAttack", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_FTR_HeavyAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_FTR_HeavyAttack", resourceCulture);
            }
        }
        
        /// <summary>
        /// LargerCounter, RangeCounter and RiskCounter sit apart because the properties are sorted
        /// by item name, not grouped by the ability they name. A new property belongs at its
        /// alphabetical place so entries stay easy to find against the resource list.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DETAILS_FTR_LargerCounter {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_FTR_LargerCounter", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_FTR_MiniLeap {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_FTR_MiniLeap", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_FTR_PullLeap {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_FTR_PullLeap", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_FTR_PullSpin {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_FTR_PullSpin", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_FTR_RangeCounter {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_FTR_RangeCounter", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_FTR_RiskCounter {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_FTR_RiskCounter", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_FTR_VampAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_FTR_VampAttack", resourceCulture);
            }
        }
        
        /// <summary>
        /// SNP detail group, with sixteen properties from BasicBomb to TripleEmpower. Each item
        /// suffix here also appears in a LOC_ID_EQUIPMENT_TITLE_SNP_ property, so every SNP detail
        /// string has a matching title string keyed the same way apart from the DETAILS/TITLE
        /// segment.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DETAILS_SNP_BasicBomb {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_SNP_BasicBomb", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_SNP_BasicEmpower {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_SNP_BasicEmpower", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_SNP_BasicHook {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_SNP_BasicHook", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_SNP_BasicShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_SNP_BasicShot", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_SNP_BigBomb {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_SNP_BigBomb", resourceCulture);
            }
        }
        
        /// <summary>
        /// BombEmpower follows BigBomb and precedes FastShot only by alphabetical order of the
        /// suffix. The listing does not group Bomb, Empower, Hook and Shot items together, so scan
        /// the whole SNP run when looking for every variant of one kind.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DETAILS_SNP_BombEmpower {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_SNP_BombEmpower", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_SNP_FastShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_SNP_FastShot", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_SNP_GroundHook {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_SNP_GroundHook", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_SNP_KillEmpower {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_SNP_KillEmpower", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_SNP_KillHook {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_SNP_KillHook", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_SNP_PassHook {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_SNP_PassHook", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_SNP_PierceShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_SNP_PierceShot", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_SNP_PowerShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_SNP_PowerShot", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_SNP_ReviveBomb {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_SNP_ReviveBomb", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_SNP_RiskBomb {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_SNP_RiskBomb", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_SNP_TripleEmpower {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_SNP_TripleEmpower", resourceCulture);
            }
        }
        
        /// <summary>
        /// TNK detail group, with sixteen properties from BasicAttack to WindAttack. Each suffix
        /// also has a LOC_ID_EQUIPMENT_TITLE_TNK_ counterpart, so renaming an item's key on one
        /// side means renaming the paired key on the other to keep title and detail matched.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DETAILS_TNK_BasicAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_TNK_BasicAttack", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_TNK_BasicDash {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_TNK_BasicDash", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_TNK_BasicShield {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_TNK_BasicShield", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_TNK_BasicShout {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_TNK_BasicShout", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_TNK_BigDash {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_TNK_BigDash", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_TNK_FreezeShout {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_TNK_FreezeShout", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_TNK_InvulnShout {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_TNK_InvulnShout", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_TNK_LargeShout {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_TNK_LargeShout", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_TNK_SpikeShield {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_TNK_SpikeShield", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_TNK_SpinAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_TNK_SpinAttack", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_TNK_TeleDash {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_TNK_TeleDash", resourceCulture);
            }
        }
        
        /// <summary>
        /// TitanShield and TowerShield both belong to the shield items of this group. They are
        /// adjacent only because of the sort, and each still reads its own separate key.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_DETAILS_TNK_TitanShield {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_TNK_TitanShield", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_TNK_TowerShield {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_TNK_TowerShield", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_TNK_UnstopAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_TNK_UnstopAttack", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_TNK_UnstopDash {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_TNK_UnstopDash", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_DETAILS_TNK_WindAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_DETAILS_TNK_WindAttack", resourceCulture);
            }
        }
        
        /// <summary>
        /// Title keys follow the pattern LOC_ID_EQUIPMENT_TITLE_, group tag, item name. The ENG
        /// group lists sixteen properties from AirDrone to StunDrone. Since each getter looks the
        /// text up at the moment it is read, a caller that stores the returned title keeps the
        /// language that was current then. Such a caller has to read the property again after
        /// resourceCulture changes to show the new language.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_TITLE_ENG_AirDrone {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_ENG_AirDrone", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_ENG_BasicAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_ENG_BasicAttack", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_ENG_BasicBigShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_ENG_BasicBigShot", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_ENG_BasicDrone {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_ENG_BasicDrone", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_ENG_BasicRoll {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_ENG_BasicRoll", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_ENG_FastBigShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_ENG_FastBigShot", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_ENG_MultiAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_ENG_MultiAttack", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_ENG_MultiDrone {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_ENG_MultiDrone", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReloadBigShot and ReloadRoll share a prefix but are independent keys. Each resolves only
        /// the text stored under its own full literal.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_TITLE_ENG_ReloadBigShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_ENG_ReloadBigShot", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_ENG_ReloadRoll {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_ENG_ReloadRoll", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_ENG_SemiAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_ENG_SemiAttack", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_ENG_SlowRoll {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_ENG_SlowRoll", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_ENG_SpeedRoll {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_ENG_SpeedRoll", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_ENG_SplashBigShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_ENG_SplashBigShot", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_ENG_StrongAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_ENG_StrongAttack", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_ENG_StunDrone {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_ENG_StunDrone", resourceCulture);
            }
        }
        
        /// <summary>
        /// FTR title group, with sixteen properties from AirLeap to VampAttack. The eleven from
        /// ChargeSpin to VampAttack share item suffixes with the FTR detail properties at the top
        /// of the listing.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_TITLE_FTR_AirLeap {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_FTR_AirLeap", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_FTR_BasicAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_FTR_BasicAttack", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_FTR_BasicCounter {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_FTR_BasicCounter", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_FTR_BasicLeap {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_FTR_BasicLeap", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_FTR_BasicSpin {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_FTR_BasicSpin", resourceCulture);
            }
        }
        
        /// <summary>
        /// Example of the title/detail pairing: this getter reads
        /// LOC_ID_EQUIPMENT_TITLE_FTR_ChargeSpin. Its detail counterpart near the top reads
        /// LOC_ID_EQUIPMENT_DETAILS_FTR_ChargeSpin, and only the DETAILS/TITLE segment differs
        /// between the two literals.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_TITLE_FTR_ChargeSpin {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_FTR_ChargeSpin", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_FTR_FastSpin {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_FTR_FastSpin", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_FTR_FlameAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_FTR_FlameAttack", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_FTR_HeavyAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_FTR_HeavyAttack", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_FTR_LargerCounter {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_FTR_LargerCounter", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_FTR_MiniLeap {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_FTR_MiniLeap", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_FTR_PullLeap {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_FTR_PullLeap", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_FTR_PullSpin {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_FTR_PullSpin", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_FTR_RangeCounter {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_FTR_RangeCounter", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_FTR_RiskCounter {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_FTR_RiskCounter", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_FTR_VampAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_FTR_VampAttack", resourceCulture);
            }
        }
        
        /// <summary>
        /// SNP title group, with sixteen properties from BasicBomb to TripleEmpower. It has the
        /// same item suffixes in the same order as the SNP detail group, so the two runs line up
        /// entry for entry.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_TITLE_SNP_BasicBomb {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_SNP_BasicBomb", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_SNP_BasicEmpower {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_SNP_BasicEmpower", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_SNP_BasicHook {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_SNP_BasicHook", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_SNP_BasicShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_SNP_BasicShot", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_SNP_BigBomb {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_SNP_BigBomb", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_SNP_BombEmpower {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_SNP_BombEmpower", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_SNP_FastShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_SNP_FastShot", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_SNP_GroundHook {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_SNP_GroundHook", resourceCulture);
            }
        }
        
        /// <summary>
        /// Example of that one-to-one line-up: KillEmpower is the ninth entry both here and in the
        /// SNP detail run, because both runs hold the same sixteen suffixes in the same
        /// alphabetical order.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_TITLE_SNP_KillEmpower {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_SNP_KillEmpower", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_SNP_KillHook {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_SNP_KillHook", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_SNP_PassHook {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_SNP_PassHook", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_SNP_PierceShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_SNP_PierceShot", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_SNP_PowerShot {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_SNP_PowerShot", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_SNP_ReviveBomb {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_SNP_ReviveBomb", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_SNP_RiskBomb {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_SNP_RiskBomb", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_SNP_TripleEmpower {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_SNP_TripleEmpower", resourceCulture);
            }
        }
        
        /// <summary>
        /// TNK title group, with sixteen properties from BasicAttack to WindAttack. These match the
        /// TNK detail group suffix for suffix and in the same order.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_TITLE_TNK_BasicAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_TNK_BasicAttack", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_TNK_BasicDash {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_TNK_BasicDash", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_TNK_BasicShield {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_TNK_BasicShield", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_TNK_BasicShout {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_TNK_BasicShout", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_TNK_BigDash {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_TNK_BigDash", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_TNK_FreezeShout {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_TNK_FreezeShout", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_TNK_InvulnShout {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_TNK_InvulnShout", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_TNK_LargeShout {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_TNK_LargeShout", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_TNK_SpikeShield {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_TNK_SpikeShield", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_TNK_SpinAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_TNK_SpinAttack", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_TNK_TeleDash {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_TNK_TeleDash", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_TNK_TitanShield {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_TNK_TitanShield", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_TNK_TowerShield {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_TNK_TowerShield", resourceCulture);
            }
        }
        
        /// <summary>
        /// UnstopAttack and UnstopDash are separate keys that only share a prefix. Changing one
        /// literal does not affect the other.
        /// </summary>
        internal static string LOC_ID_EQUIPMENT_TITLE_TNK_UnstopAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_TNK_UnstopAttack", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_TNK_UnstopDash {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_TNK_UnstopDash", resourceCulture);
            }
        }
        
        internal static string LOC_ID_EQUIPMENT_TITLE_TNK_WindAttack {
            get {
                return ResourceManager.GetString("LOC_ID_EQUIPMENT_TITLE_TNK_WindAttack", resourceCulture);
            }
        }
        
        /// <summary>
        /// Extra entries begin here. The trailing double underscore in this key is part of the
        /// literal, so the resource entry has to carry it too or the lookup will not find it.
        /// </summary>
        internal static string LOC_ID_EXTRA_FIGHT_START__ {
            get {
                return ResourceManager.GetString("LOC_ID_EXTRA_FIGHT_START__", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key has no trailing underscores, unlike its two neighbours in the EXTRA run. Each
        /// key has to be copied exactly as written rather than assumed from the run's pattern.
        /// </summary>
        internal static string LOC_ID_EXTRA_GAMEPAD_RECOMMENDED {
            get {
                return ResourceManager.GetString("LOC_ID_EXTRA_GAMEPAD_RECOMMENDED", resourceCulture);
            }
        }
        
        /// <summary>
        /// The property name uses an underscore where the key literal has a space, because a C#
        /// identifier cannot contain a space. The lookup string is LOC_ID_EXTRA TUTORIALS__ with
        /// the space, so searching the resource data by property name will not find this entry.
        /// </summary>
        internal static string LOC_ID_EXTRA_TUTORIALS__ {
            get {
                return ResourceManager.GetString("LOC_ID_EXTRA TUTORIALS__", resourceCulture);
            }
        }
        
        /// <summary>
        /// GAME group, with eleven properties from BASIC_EQUIPMENT to WARNING. For these, each key
        /// literal is identical to the property name, so the name alone locates the entry.
        /// </summary>
        internal static string LOC_ID_GAME_BASIC_EQUIPMENT {
            get {
                return ResourceManager.GetString("LOC_ID_GAME_BASIC_EQUIPMENT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_GAME_CONFIRM_CHAR_SELECT {
            get {
                return ResourceManager.GetString("LOC_ID_GAME_CONFIRM_CHAR_SELECT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_GAME_CONGRATULATIONS {
            get {
                return ResourceManager.GetString("LOC_ID_GAME_CONGRATULATIONS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ends in two underscores, as the EXTRA keys and the GOING_TO key do. The
        /// underscores are part of the name the lookup uses.
        /// </summary>
        internal static string LOC_ID_GAME_END__ {
            get {
                return ResourceManager.GetString("LOC_ID_GAME_END__", resourceCulture);
            }
        }
        
        /// <summary>
        /// EQUIPMENT_LEVEL_UP and EQUIPMENT_MASTERED sit in the GAME run, not the EQUIPMENT runs
        /// above. Their keys start with LOC_ID_GAME_, and the sort follows that prefix.
        /// </summary>
        internal static string LOC_ID_GAME_EQUIPMENT_LEVEL_UP {
            get {
                return ResourceManager.GetString("LOC_ID_GAME_EQUIPMENT_LEVEL_UP", resourceCulture);
            }
        }
        
        internal static string LOC_ID_GAME_EQUIPMENT_MASTERED {
            get {
                return ResourceManager.GetString("LOC_ID_GAME_EQUIPMENT_MASTERED", resourceCulture);
            }
        }
        
        internal static string LOC_ID_GAME_FALLEN {
            get {
                return ResourceManager.GetString("LOC_ID_GAME_FALLEN", resourceCulture);
            }
        }
        
        internal static string LOC_ID_GAME_GO_TO_LAST_STAGE {
            get {
                return ResourceManager.GetString("LOC_ID_GAME_GO_TO_LAST_STAGE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_GAME_MASTERY_BONUS {
            get {
                return ResourceManager.GetString("LOC_ID_GAME_MASTERY_BONUS", resourceCulture);
            }
        }
        
        internal static string LOC_ID_GAME_TOTAL_TIME {
            get {
                return ResourceManager.GetString("LOC_ID_GAME_TOTAL_TIME", resourceCulture);
            }
        }
        
        internal static string LOC_ID_GAME_WARNING {
            get {
                return ResourceManager.GetString("LOC_ID_GAME_WARNING", resourceCulture);
            }
        }
        
        /// <summary>
        /// GENERAL group, with six properties from DEFAULT to YES. Five of them use the property
        /// name as the key unchanged.
        /// </summary>
        internal static string LOC_ID_GENERAL_DEFAULT {
            get {
                return ResourceManager.GetString("LOC_ID_GENERAL_DEFAULT", resourceCulture);
            }
        }
        
        internal static string LOC_ID_GENERAL_FOR_NOTHING_TO_SAY_AT_CAMP__ {
            get {
                // The property name replaces spaces with underscores, but the literal keeps the
                // spaces: LOC_ID_GENERAL FOR NOTHING TO SAY AT CAMP__. The resource entry must be
                // named with the spaces and the two trailing underscores for this lookup to match.
                return ResourceManager.GetString("LOC_ID_GENERAL FOR NOTHING TO SAY AT CAMP__", resourceCulture);
            }
        }
        
        internal static string LOC_ID_GENERAL_GAME_TITLE {
            get {
                return ResourceManager.GetString("LOC_ID_GENERAL_GAME_TITLE", resourceCulture);
            }
        }
        
        internal static string LOC_ID_GENERAL_LOADING {
            get {
                return ResourceManager.GetString("LOC_ID_GENERAL_LOADING", resourceCulture);
            }
        }
        
        /// <summary>
        /// The GENERAL_NO and GENERAL_YES properties are read independently. Each returns only the
        /// text for its own key in the culture current at the moment of that read.
        /// </summary>
        internal static string LOC_ID_GENERAL_NO {
            get {
                return ResourceManager.GetString("LOC_ID_GENERAL_NO", resourceCulture);
            }
        }
        
        internal static string LOC_ID_GENERAL_YES {
            get {
                return ResourceManager.GetString("LOC_ID_GENERAL_YES", resourceCulture);
            }
        }
        
        /// <summary>
        /// The only key with the GOING_TO prefix. It ends in two underscores, which the resource
        /// entry must also carry.
        /// </summary>
        internal static string LOC_ID_GOING_TO_PROMETHEUS__ {
            get {
                return ResourceManager.GetString("LOC_ID_GOING_TO_PROMETHEUS__", resourceCulture);
            }
        }
        
        /// <summary>
        /// HERO_STAT group, with five properties from LARGEST_AIR_CRIT to TOTAL_LEVELS. Every key
        /// here ends in _DESCRIPTION, and each key literal is identical to the property name.
        /// </summary>
        internal static string LOC_ID_HERO_STAT_LARGEST_AIR_CRIT_DESCRIPTION {
            get {
                return ResourceManager.GetString("LOC_ID_HERO_STAT_LARGEST_AIR_CRIT_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_HERO_STAT_TOTAL_CRYSTALS_DESCRIPTION {
            get {
                return ResourceManager.GetString("LOC_ID_HERO_STAT_TOTAL_CRYSTALS_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_HERO_STAT_TOTAL_ENEMIES_DESCRIPTION {
            get {
                return ResourceManager.GetString("LOC_ID_HERO_STAT_TOTAL_ENEMIES_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string LOC_ID_HERO_STAT_TOTAL_GOLD_DESCRIPTION {
            get {
                return ResourceManager.GetString("LOC_ID_HERO_STAT_TOTAL_GOLD_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Last entry of the listing. A new property added after it still belongs at its
        /// alphabetical position by name rather than simply appended at the end.
        /// </summary>
        internal static string LOC_ID_HERO_STAT_TOTAL_LEVELS_DESCRIPTION {
            get {
                return ResourceManager.GetString("LOC_ID_HERO_STAT_TOTAL_LEVELS_DESCRIPTION", resourceCulture);
            }
        }
    }
}
