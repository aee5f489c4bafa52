/*
 * Builds a scripted scene of four sleeping characters around a fireplace that leads into a
 * dialogue. Initialize looks up five scene objects by name, sets their animation speeds and
 * pixel-sprite flags, and adds each one as a light source in the first global zone. It then queues
 * a timed action list on m_cutsceneLS: sleep animations with staggered delays, a call to Dialogue1
 * by name, a dialogue check, and finally EndCutscene. Dialogue1 fills the dialogue screen with
 * twenty portrait-and-line pairs and shows it for the host controller.
 */
using Microsoft.Xna.Framework;
using JalmeVik;

namespace Brawler2D
{
    class Cutscene_VideoGameIntro_01 : CutsceneScreen
    {
        /// <summary>
        /// Character objects are fetched by name in Initialize and stay null until then, so any use
        /// before Initialize throws.
        /// </summary>
        BrawlerContainerObj m_sniper;
        BrawlerContainerObj m_tank;
        BrawlerContainerObj m_fighter;
        BrawlerContainerObj m_engineer;

        /// <summary>
        /// The fireplace sprite is the first object looked up and the first light source added.
        /// </summary>
        BrawlerSpriteObj m_fireplace;

        public Cutscene_VideoGameIntro_01(GameController game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            // If the named object is not a BrawlerSpriteObj, the as-cast yields null and the next
            // line throws a NullReferenceException; the four character lookups fail the same way
            // once their AnimationSpeed is set.
            m_fireplace = GetObjByName("Fireplace") as BrawlerSpriteObj;
            m_fireplace.PlayAnimation("OnStart", "OnEnd", true, false);
            m_fireplace.AnimationSpeed = 0.1f;

            m_sniper = GetObjByName("Sniper") as BrawlerContainerObj;
            m_fighter = GetObjByName("Fighter") as BrawlerContainerObj;
            m_tank = GetObjByName("Tank") as BrawlerContainerObj;
            m_engineer = GetObjByName("Engineer") as BrawlerContainerObj;

            // All four characters get the same value, so edit all four lines together to keep them
            // equal.
            m_sniper.AnimationSpeed = 0.142857149f;
            m_fighter.AnimationSpeed = 0.142857149f;
            m_tank.AnimationSpeed = 0.142857149f;
            m_engineer.AnimationSpeed = 0.142857149f;

            // All five looked-up objects get the pixel-sprite flag, the fireplace included.
            m_tank.isPixelSprite = true;
            m_engineer.isPixelSprite = true;
            m_fighter.isPixelSprite = true;
            m_sniper.isPixelSprite = true;
            m_fireplace.isPixelSprite = true;

            // Every object fetched above is registered as a light source in the first global zone,
            // so index 0 must exist when Initialize runs.
            m_globalZones[0].AddLightSource(m_fireplace);

            m_globalZones[0].AddLightSource(m_fighter);
            m_globalZones[0].AddLightSource(m_tank);
            m_globalZones[0].AddLightSource(m_sniper);
            m_globalZones[0].AddLightSource(m_engineer);

            // Actions added between Begin and End go into m_cutsceneLS in the order written, so
            // reordering these lines changes the scene's timing.
            LogicSet.Begin(m_cutsceneLS);

            // In the first pass each character gets SleepOpenStart as both its start and end
            // animation, which puts all four in that pose before any staggered motion.
            LogicSet.Add(new PlayAnimationAction(m_engineer, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_sniper, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_fighter, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_tank, "SleepOpenStart", "SleepOpenStart", true, false, false));

            // The second pass plays SleepOpenStart to SleepCloseEnd with delays of 0.5, 0.25 and
            // 0.1 between characters. The engineer goes first and the tank last, 0.85 after the
            // engineer.
            LogicSet.Add(new PlayAnimationAction(m_engineer, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new PlayAnimationAction(m_sniper, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            LogicSet.Add(new DelayAction(0.25f));
            LogicSet.Add(new PlayAnimationAction(m_fighter, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            LogicSet.Add(new DelayAction(0.1f));
            LogicSet.Add(new PlayAnimationAction(m_tank, "SleepOpenStart", "SleepCloseEnd", true, false, false));

            // With the stagger above, the explicit delays before Dialogue1 runs total 3.85 (0.5 +
            // 0.25 + 0.1 + 3.0).
            LogicSet.Add(new DelayAction(3.0f));

            // The method is named by a string, so renaming Dialogue1 or EndCutscene means changing
            // these strings too.
            LogicSet.Add(new RunFunctionAction(this, "Dialogue1"));
            LogicSet.Add(new CheckDialogueCompleteAction(Game));
            // EndCutscene is queued after CheckDialogueCompleteAction, which sits between showing
            // the dialogue and ending the cutscene, so keep this order.
            LogicSet.Add(new RunFunctionAction(this, "EndCutscene"));

            LogicSet.End();

            // base.Initialize runs last here, after the logic set is built and every looked-up
            // object is configured.
            base.Initialize();
        }

        /// <summary>
        /// Runs through the RunFunctionAction queued in Initialize; queues the scene's twenty lines
        /// and then displays the dialogue screen.
        /// </summary>
        public void Dialogue1()
        {
            DialogueScreen ds = Game.ScreenManager.getDialogueScreen();
            // Clears whatever the dialogue screen already holds, so only the lines queued below
            // are shown.
            ds.ClearAllDialogue();

            // Each line is preceded by its own SetPortraits call. In every pair here the speaker's
            // name key goes in the fourth argument for AddLeftDialogue and the fifth for
            // AddRightDialogue, e.g. the engineer here and the sniper in the next pair.
            ds.SetPortraits("Portrait_EngineerRepair2_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_1", 0, true);

            ds.SetPortraits("Portrait_EngineerRepair2_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_2", 0, true);

            ds.SetPortraits("Portrait_EngineerRepair2_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_3", 0, true);

            ds.SetPortraits("Portrait_EngineerRepair2_Sprite", "Portrait_SniperTalk_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_4", 0, true);

            ds.SetPortraits("Portrait_EngineerRepair_Sprite", "Portrait_SniperTalk_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_5", 0, true);

            ds.SetPortraits("Portrait_EngineerRepair_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_6", 0, true);

            ds.SetPortraits("Portrait_EngineerRepair_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_7", 0, true);

            ds.SetPortraits("Portrait_EngineerRepair2_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_8", 0, true);

            ds.SetPortraits("Portrait_EngineerThumbsUp_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_9", 0, true);

            ds.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_10", 0, true);

            ds.SetPortraits("Portrait_EngineerSneaky_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_11", 0, true);

            ds.SetPortraits("Portrait_EngineerPlotting_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_12", 0, true);

            ds.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_13", 0, true);

            ds.SetPortraits("Portrait_EngineerRepair2_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_14", 0, true);

            ds.SetPortraits("Portrait_EngineerRepair2_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_15", 0, true);

            ds.SetPortraits("Portrait_EngineerRepair2_Sprite", "Portrait_SniperShock_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_16", 0, true);

            ds.SetPortraits("Portrait_EngineerTalk_Sprite", "Portrait_SniperShock_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_17", 0, true);

            ds.SetPortraits("Portrait_EngineerTalk_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_18", 0, true);

            ds.SetPortraits("Portrait_EngineerSneaky_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_19", 0, true);

            // The last pair brings in a new portrait, and the fighter speaks from the right slot
            // the sniper held.
            ds.SetPortraits("Portrait_EngineerSneaky_Sprite", "Portrait_FighterNice_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_VIDEOGAME_INTRO_20", 0, true);

            // The screen is displayed only after all lines are queued; hostControllerIndex is
            // inherited and not set in this class.
            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
