/*
 * Builds one long dialogue sequence on the shared dialogue screen and then shows that screen.
 * Every entry uses the same text key, so the entries differ only in the portrait sprite and the
 * speaker-name key given just before each one. RunDialogue first fetches the screen and clears it.
 * It then alternates SetPortraits and AddLeftDialogue calls 108 times, one pair per portrait. It
 * ends by asking the screen manager to display the dialogue screen for the host controller. The
 * steps have to run in that order: clear, then queue every pair, then display.
 */
using System;

namespace Brawler2D
{
    /// <summary>
    /// Implements IDialogueObj through its single method, RunDialogue. The class declares no
    /// fields, so each call starts from whatever state the dialogue screen already holds and
    /// rebuilds the sequence from scratch.
    /// </summary>
    public class Dialogue_PortraitTest_01 : IDialogueObj
    {
        /// <summary>
        /// Takes the game for access to its ScreenManager and passes hostControllerIndex through
        /// unchanged to DisplayScreen. It returns nothing; its whole effect is the entries it
        /// queues on the dialogue screen and the screen switch at the end.
        /// </summary>
        public void RunDialogue(GameController game, Int32 hostControllerIndex, string stageName)
        {
            // The screen comes from the screen manager rather than being created here, so every
            // call below acts on the object that DisplayScreen later shows.
            DialogueScreen dial = game.ScreenManager.getDialogueScreen();
            // Clearing comes before any entry is added. If ClearAllDialogue empties the screen as
            // its name says, entries queued by an earlier dialogue do not stay in front of the 108
            // added here. Moving this call below the first AddLeftDialogue would lose the entries
            // queued before it.
            dial.ClearAllDialogue();

            // Every SetPortraits call in this method has the same shape. The first two arguments
            // are the same sprite name, the third, fifth and sixth are empty strings, and the
            // fourth is a speaker-name key. To add an entry, copy this pair and change only the
            // sprite name and the name key, keeping the argument positions as they are.
            dial.SetPortraits("Portrait_FighterNiceLow2_Sprite", "Portrait_FighterNiceLow2_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            // Every AddLeftDialogue call passes the same text key with 0 and true. Because the
            // text never changes, the only thing that tells one entry from the next is the
            // SetPortraits call placed just above it.
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // The fighter block is the first 12 pairs, and all of them use LOC_ID_NAME_FIGHTER_1.
            // The first three sprites are FighterNiceLow2, FighterNiceLow and FighterNice, in that
            // order.
            dial.SetPortraits("Portrait_FighterNiceLow_Sprite", "Portrait_FighterNiceLow_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_FighterNice_Sprite", "Portrait_FighterNice_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_FighterTalk_Sprite", "Portrait_FighterTalk_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // FighterNice appears here for the second time, as the fifth entry, after FighterTalk.
            // This is a repeat, not a new sprite.
            dial.SetPortraits("Portrait_FighterNice_Sprite", "Portrait_FighterNice_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_FighterShrug_Sprite", "Portrait_FighterShrug_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_FighterShock_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_FighterThink_Sprite", "Portrait_FighterThink_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_FighterPissed_Sprite", "Portrait_FighterPissed_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_FighterOoh_Sprite", "Portrait_FighterOoh_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_FighterHandShake_Sprite", "Portrait_FighterHandShake_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // FighterAngry is the 12th and last fighter entry. The entries after it switch to the
            // tank name key.
            dial.SetPortraits("Portrait_FighterAngry_Sprite", "Portrait_FighterAngry_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // The tank block holds entries 13 to 21, which is 9 pairs, all keyed
            // LOC_ID_NAME_TANK_1. It starts right after the 12 fighter entries.
            dial.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_TankTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_TankStern_Sprite", "Portrait_TankStern_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_TankIrritated_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_TankUmm_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_TankWorry_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_TankSurprise_Sprite", "Portrait_TankSurprise_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // TankWorry repeats here as the 18th entry, after TankSurprise. Its first use was the
            // 17th entry, so the same sprite is shown twice with one different sprite between the
            // two uses.
            dial.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_TankWorry_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_TankSip_Sprite", "Portrait_TankSip_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // TankSpit closes the tank block as the 21st entry.
            dial.SetPortraits("Portrait_TankSpit_Sprite", "Portrait_TankSpit_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // Shopkeep is the only entry keyed LOC_ID_NAME_SHOPKEEP_1. It is the 22nd entry.
            dial.SetPortraits("Portrait_Shopkeep_Sprite", "Portrait_Shopkeep_Sprite", "", "LOC_ID_NAME_SHOPKEEP_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // The radio pair covers entries 23 and 24, RadioTalk then RadioQuiet, and both use
            // LOC_ID_NAME_RADIO_1.
            dial.SetPortraits("Portrait_RadioTalk_Sprite", "Portrait_RadioTalk_Sprite", "", "LOC_ID_NAME_RADIO_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_RadioQuiet_Sprite", "Portrait_RadioQuiet_Sprite", "", "LOC_ID_NAME_RADIO_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // Four Prometheus sprites follow as entries 25 to 28, all keyed
            // LOC_ID_NAME_PROMETHEUS_1.
            dial.SetPortraits("Portrait_PrometheusTalk_Sprite", "Portrait_PrometheusTalk_Sprite", "", "LOC_ID_NAME_PROMETHEUS_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_PrometheusThink_Sprite", "Portrait_PrometheusThink_Sprite", "", "LOC_ID_NAME_PROMETHEUS_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_PrometheusShrug_Sprite", "Portrait_PrometheusShrug_Sprite", "", "LOC_ID_NAME_PROMETHEUS_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_PrometheusAngry_Sprite", "Portrait_PrometheusAngry_Sprite", "", "LOC_ID_NAME_PROMETHEUS_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // The engineer block is 7 pairs, entries 29 to 35, all keyed LOC_ID_NAME_ENGINEER_1.
            dial.SetPortraits("Portrait_EngineerTalk_Sprite", "Portrait_EngineerTalk_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_EngineerSneaky_Sprite", "Portrait_EngineerSneaky_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_EngineerPlotting_Sprite", "Portrait_EngineerPlotting_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_EngineerThumbsUp_Sprite", "Portrait_EngineerThumbsUp_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_EngineerRepair_Sprite", "Portrait_EngineerRepair_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // EngineerRepair2 is its own sprite name, separate from EngineerRepair above it, yet
            // it uses the same name key.
            dial.SetPortraits("Portrait_EngineerRepair2_Sprite", "Portrait_EngineerRepair2_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // The sniper block is 7 pairs, entries 36 to 42, keyed LOC_ID_NAME_SNIPER_1. The
            // Portrait_Sniper_Sprite entry further down uses LOC_ID_NAME_SNIPER_B_1 instead, so a
            // change to one of these keys does not carry over to the other.
            dial.SetPortraits("Portrait_SniperTalk_Sprite", "Portrait_SniperTalk_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_SniperBored_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_SniperThink_Sprite", "Portrait_SniperThink_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_SniperShock_Sprite", "Portrait_SniperShock_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_SniperGrapple_Sprite", "Portrait_SniperGrapple_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_SniperAim_Sprite", "Portrait_SniperAim_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // SniperAimFlip is a sprite name distinct from SniperAim just above it, and both use
            // the same name key.
            dial.SetPortraits("Portrait_SniperAimFlip_Sprite", "Portrait_SniperAimFlip_Sprite", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // This block is 17 pairs, entries 43 to 59, from Spinner through Key. Each sprite name
            // here has no suffix and is paired with a name key ending in _B_1, except Key, which
            // uses LOC_ID_NAME_KEY_1.
            dial.SetPortraits("Portrait_Spinner_Sprite", "Portrait_Spinner_Sprite", "", "LOC_ID_NAME_SPINNER_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_WallCannon_Sprite", "Portrait_WallCannon_Sprite", "", "LOC_ID_NAME_WALLCANNON_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_Hoplite_Sprite", "Portrait_Hoplite_Sprite", "", "LOC_ID_NAME_HOPLITE_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_Artillerist_Sprite", "Portrait_Artillerist_Sprite", "", "LOC_ID_NAME_ARTILLERIST_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // Minitaur is spelled this way in both the sprite name and the name key. It is kept
            // apart from the Minotaur entries further down, which use LOC_ID_NAME_MINOTAUR_1.
            dial.SetPortraits("Portrait_Minitaur_Sprite", "Portrait_Minitaur_Sprite", "", "LOC_ID_NAME_MINITAUR_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_MGTurret_Sprite", "Portrait_MGTurret_Sprite", "", "LOC_ID_NAME_MGTURRET_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_Grenadier_Sprite", "Portrait_Grenadier_Sprite", "", "LOC_ID_NAME_GRENADIER_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_Leech_Sprite", "Portrait_Leech_Sprite", "", "LOC_ID_NAME_LEECH_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_ShieldKnight_Sprite", "Portrait_ShieldKnight_Sprite", "", "LOC_ID_NAME_SHIELDKNIGHT_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_GiantBrute_Sprite", "Portrait_GiantBrute_Sprite", "", "LOC_ID_NAME_GIANTBRUTE_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // Portrait_Sniper_Sprite is keyed LOC_ID_NAME_SNIPER_B_1, unlike the seven earlier
            // sniper portraits, which use LOC_ID_NAME_SNIPER_1.
            dial.SetPortraits("Portrait_Sniper_Sprite", "Portrait_Sniper_Sprite", "", "LOC_ID_NAME_SNIPER_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_Sparker_Sprite", "Portrait_Sparker_Sprite", "", "LOC_ID_NAME_SPARKER_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // The Lycaon entry is the 55th, which is 43 + 12, counting from Spinner at 43.
            dial.SetPortraits("Portrait_Lycaon_Sprite", "Portrait_Lycaon_Sprite", "", "LOC_ID_NAME_LYCAON_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_Hexxer_Sprite", "Portrait_Hexxer_Sprite", "", "LOC_ID_NAME_HEXXER_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_Buffer_Sprite", "Portrait_Buffer_Sprite", "", "LOC_ID_NAME_BUFFER_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_Blackmask_Sprite", "Portrait_Blackmask_Sprite", "", "LOC_ID_NAME_BLACKMASK_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // Key is the 59th entry and the only one in this block whose name key has no _B part.
            dial.SetPortraits("Portrait_Key_Sprite", "Portrait_Key_Sprite", "", "LOC_ID_NAME_KEY_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // The MB block is entries 60 to 76. It repeats the previous 17 names in the same
            // order, each with MB added to the sprite name and the same name key as its
            // counterpart. For example, SpinnerMB shares LOC_ID_NAME_SPINNER_B_1 with Spinner, 17
            // entries apart.
            dial.SetPortraits("Portrait_SpinnerMB_Sprite", "Portrait_SpinnerMB_Sprite", "", "LOC_ID_NAME_SPINNER_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_WallCannonMB_Sprite", "Portrait_WallCannonMB_Sprite", "", "LOC_ID_NAME_WALLCANNON_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_HopliteMB_Sprite", "Portrait_HopliteMB_Sprite", "", "LOC_ID_NAME_HOPLITE_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_ArtilleristMB_Sprite", "Portrait_ArtilleristMB_Sprite", "", "LOC_ID_NAME_ARTILLERIST_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_MinitaurMB_Sprite", "Portrait_MinitaurMB_Sprite", "", "LOC_ID_NAME_MINITAUR_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_MGTurretMB_Sprite", "Portrait_MGTurretMB_Sprite", "", "LOC_ID_NAME_MGTURRET_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_GrenadierMB_Sprite", "Portrait_GrenadierMB_Sprite", "", "LOC_ID_NAME_GRENADIER_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_LeechMB_Sprite", "Portrait_LeechMB_Sprite", "", "LOC_ID_NAME_LEECH_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_ShieldKnightMB_Sprite", "Portrait_ShieldKnightMB_Sprite", "", "LOC_ID_NAME_SHIELDKNIGHT_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_GiantBruteMB_Sprite", "Portrait_GiantBruteMB_Sprite", "", "LOC_ID_NAME_GIANTBRUTE_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_SniperMB_Sprite", "Portrait_SniperMB_Sprite", "", "LOC_ID_NAME_SNIPER_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_SparkerMB_Sprite", "Portrait_SparkerMB_Sprite", "", "LOC_ID_NAME_SPARKER_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // LycaonMB is the 72nd entry, which is 55 + 17, the same offset as every MB sprite
            // from its plain counterpart.
            dial.SetPortraits("Portrait_LycaonMB_Sprite", "Portrait_LycaonMB_Sprite", "", "LOC_ID_NAME_LYCAON_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_HexxerMB_Sprite", "Portrait_HexxerMB_Sprite", "", "LOC_ID_NAME_HEXXER_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_BufferMB_Sprite", "Portrait_BufferMB_Sprite", "", "LOC_ID_NAME_BUFFER_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_BlackmaskMB_Sprite", "Portrait_BlackmaskMB_Sprite", "", "LOC_ID_NAME_BLACKMASK_B_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // KeyMB closes the MB block at entry 76 and, like Key, uses LOC_ID_NAME_KEY_1.
            dial.SetPortraits("Portrait_KeyMB_Sprite", "Portrait_KeyMB_Sprite", "", "LOC_ID_NAME_KEY_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // Five Minotaur sprites follow as entries 77 to 81, all keyed LOC_ID_NAME_MINOTAUR_1.
            // That key differs from the MINITAUR_B_1 key used above.
            dial.SetPortraits("Portrait_MinotaurBack_Sprite", "Portrait_MinotaurBack_Sprite", "", "LOC_ID_NAME_MINOTAUR_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_MinotaurTalk_Sprite", "Portrait_MinotaurTalk_Sprite", "", "LOC_ID_NAME_MINOTAUR_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_MinotaurArm_Sprite", "Portrait_MinotaurArm_Sprite", "", "LOC_ID_NAME_MINOTAUR_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_MinotaurLaugh_Sprite", "Portrait_MinotaurLaugh_Sprite", "", "LOC_ID_NAME_MINOTAUR_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_MinotaurHuh_Sprite", "Portrait_MinotaurHuh_Sprite", "", "LOC_ID_NAME_MINOTAUR_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // The turtle block is the largest single-speaker run after the fighter: 11 pairs,
            // entries 82 to 92, all keyed LOC_ID_NAME_TURTLE_1.
            dial.SetPortraits("Portrait_TurtleUpset_Sprite", "Portrait_TurtleUpset_Sprite", "", "LOC_ID_NAME_TURTLE_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_TurtleAngry_Sprite", "Portrait_TurtleAngry_Sprite", "", "LOC_ID_NAME_TURTLE_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_TurtleHalf_Sprite", "Portrait_TurtleHalf_Sprite", "", "LOC_ID_NAME_TURTLE_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_TurtleHide_Sprite", "Portrait_TurtleHide_Sprite", "", "LOC_ID_NAME_TURTLE_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_TurtleLaugh_Sprite", "Portrait_TurtleLaugh_Sprite", "", "LOC_ID_NAME_TURTLE_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_TurtleWorry_Sprite", "Portrait_TurtleWorry_Sprite", "", "LOC_ID_NAME_TURTLE_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_TurtleTongue_Sprite", "Portrait_TurtleTongue_Sprite", "", "LOC_ID_NAME_TURTLE_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_TurtleTalk_Sprite", "Portrait_TurtleTalk_Sprite", "", "LOC_ID_NAME_TURTLE_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_TurtleLove_Sprite", "Portrait_TurtleLove_Sprite", "", "LOC_ID_NAME_TURTLE_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_TurtleSurprise_Sprite", "Portrait_TurtleSurprise_Sprite", "", "LOC_ID_NAME_TURTLE_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // TurtleSmall is the 92nd entry and the last turtle sprite.
            dial.SetPortraits("Portrait_TurtleSmall_Sprite", "Portrait_TurtleSmall_Sprite", "", "LOC_ID_NAME_TURTLE_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // Five scorpion sprites follow as entries 93 to 97, keyed LOC_ID_NAME_SCORPION_1.
            dial.SetPortraits("Portrait_ScorpionTalk_Sprite", "Portrait_ScorpionTalk_Sprite", "", "LOC_ID_NAME_SCORPION_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_ScorpionSurprise_Sprite", "Portrait_ScorpionSurprise_Sprite", "", "LOC_ID_NAME_SCORPION_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_ScorpionSad_Sprite", "Portrait_ScorpionSad_Sprite", "", "LOC_ID_NAME_SCORPION_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_ScorpionMad_Sprite", "Portrait_ScorpionMad_Sprite", "", "LOC_ID_NAME_SCORPION_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_ScorpionDrama_Sprite", "Portrait_ScorpionDrama_Sprite", "", "LOC_ID_NAME_SCORPION_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // Charon has two entries, 98 and 99, CharonTalk then CharonLaugh.
            dial.SetPortraits("Portrait_CharonTalk_Sprite", "Portrait_CharonTalk_Sprite", "", "LOC_ID_NAME_CHARON_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_CharonLaugh_Sprite", "Portrait_CharonLaugh_Sprite", "", "LOC_ID_NAME_CHARON_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // Four Styx sprites follow as entries 100 to 103, all keyed LOC_ID_NAME_STYX_1.
            dial.SetPortraits("Portrait_StyxTalk_Sprite", "Portrait_StyxTalk_Sprite", "", "LOC_ID_NAME_STYX_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_StyxHug_Sprite", "Portrait_StyxHug_Sprite", "", "LOC_ID_NAME_STYX_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_StyxAngry_Sprite", "Portrait_StyxAngry_Sprite", "", "LOC_ID_NAME_STYX_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_StyxLaugh_Sprite", "Portrait_StyxLaugh_Sprite", "", "LOC_ID_NAME_STYX_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // The Cronus block is the last five pairs, entries 104 to 108, keyed
            // LOC_ID_NAME_CRONUS_1.
            dial.SetPortraits("Portrait_CronusTalk_Sprite", "Portrait_CronusTalk_Sprite", "", "LOC_ID_NAME_CRONUS_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_CronusCold_Sprite", "Portrait_CronusCold_Sprite", "", "LOC_ID_NAME_CRONUS_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_CronusHappy_Sprite", "Portrait_CronusHappy_Sprite", "", "LOC_ID_NAME_CRONUS_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            dial.SetPortraits("Portrait_CronusMad_Sprite", "Portrait_CronusMad_Sprite", "", "LOC_ID_NAME_CRONUS_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);

            // CronusBored with the AddLeftDialogue below it is the 108th and final entry. Any pair
            // added after it, but before the DisplayScreen call, is queued in order behind it.
            dial.SetPortraits("Portrait_CronusBored_Sprite", "Portrait_CronusBored_Sprite", "", "LOC_ID_NAME_CRONUS_1", "", "");
            dial.AddLeftDialogue("LOC_ID_CUTSCENE_LYCAONMB_FIGHT_3", 0, true);


            // Display comes last, so the screen is shown only after all 108 entries are queued.
            // hostControllerIndex is the same value the caller passed in. Calling this before the
            // queueing loop finished would switch to the dialogue screen with only part of the
            // sequence added.
            game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
