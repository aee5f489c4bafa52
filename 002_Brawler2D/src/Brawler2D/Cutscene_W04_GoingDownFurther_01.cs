/*
 * Plays a night camp cutscene on the Camp_W04 level with a cave-gate ambience event. It hides one
 * named object and one layer, runs the same sleep-animation opening as the W02 camp cutscene, then
 * shows a conversation, fades the screen and ends. Initialize builds the steps into m_cutsceneLS,
 * and the steps call Dialogue1, FadeScreen and EndCutscene through name strings, so those strings
 * must match real method names. The dialogue screen is a shared object fetched from the screen
 * manager; each dialogue method clears it first and then fills it one portrait setup and line at a
 * time.
 */
using System.Runtime;
using JalmeVik;
using InputSystem2;
using static BlitNet;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Tweener;

namespace Brawler2D
{
    class Cutscene_W04_GoingDownFurther_01 : CutsceneCampScreen
    {
        public Cutscene_W04_GoingDownFurther_01(GameController game)
            :
            base(game)
        {
            hasGlobalFade = true;
            levelXMLOverride = "Camp_W04";
            timeOfDay = TimeOfDay.Night;
            // This screen sets an ambience event but no song type, unlike the W02 camp cutscene.
            m_ambienceEventName = "event:/SFX/Environments/StygianGate/sfx_env_stygate";
        }

        public override void Initialize()
        {
            base.Initialize();

            // This runs after base.Initialize, so these visibility changes are applied on top of
            // the base setup.
            GetObjByName("Monolith2").Visible = false;
            // Scans layers 0 to m_layerArray_count - 1 and hides every layer whose layerID is 31.
            // If none matches, nothing changes; if several match, all of them are hidden.
            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList LL = m_layerArray[i];
                if (LL.layerID == 31)
                {
                    LL.visible = false;
                }
            }

            SetIntroText("LOC_ID_CUTSCENE_SETUP_GENERIC_LATER_NIGHT");

            // CUTSCENE START
            LogicSet.Begin(m_cutsceneLS);
            LogicSet.Add(new DelayAction(1.0f));
            LogicSet.Add(new RunFunctionAction(this, "StartIntroText"));

            // This is the same sleep opening as the W02 camp cutscene: all four are set on
            // SleepOpenStart, then three play on to SleepCloseEnd with 0.5 s and 0.25 s gaps.
            LogicSet.Add(new PlayAnimationAction(m_engineer, "SleepOpenStart", "SleepOpenStart", true, false, false));

            LogicSet.Add(new PlayAnimationAction(m_sniper, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_fighter, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_tank, "SleepOpenStart", "SleepOpenStart", true, false, false));

            LogicSet.Add(new PlayAnimationAction(m_engineer, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new PlayAnimationAction(m_sniper, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            LogicSet.Add(new DelayAction(0.25f));
            LogicSet.Add(new PlayAnimationAction(m_fighter, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            
            LogicSet.Add(new DelayAction(5.5f));

            // Dialogue1 queues and opens the conversation. The first dialogue check comes before
            // the half-second pause and the fade.
            LogicSet.Add(new RunFunctionAction(this, "Dialogue1"));
            LogicSet.Add(new CheckDialogueCompleteAction(Game));
            LogicSet.Add(new DelayAction(0.5f));
            // The three values after the method name are passed to FadeScreen as its arguments.
            LogicSet.Add(new RunFunctionAction(this, "FadeScreen", 0.5f, 0, 1));
            // A 2 s wait and a second dialogue check follow the fade, before EndCutscene runs.
            LogicSet.Add(new DelayAction(2.0f));
            LogicSet.Add(new CheckDialogueCompleteAction(Game));
            
            LogicSet.Add(new RunFunctionAction(this, "EndCutscene"));

            LogicSet.End();
        }

        public void Dialogue1()
        {
            DialogueScreen DS = Game.ScreenManager.getDialogueScreen();
            // Clearing first keeps lines left from an earlier use of the shared dialogue screen
            // out of this conversation.
            DS.ClearAllDialogue();
            // Each SetPortraits call sets both portraits and puts the speaker name in the fourth
            // slot for a left line or the fifth for a right line, matching the Add call after it.
            DS.SetPortraits("", "Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            DS.AddRightDialogue("LOC_ID_CUTSCENE_GOING_DOWN_FURTHER_1", 0);

            DS.SetPortraits("", "Portrait_FighterShock_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            DS.AddRightDialogue("LOC_ID_CUTSCENE_GOING_DOWN_FURTHER_2", 0);

            DS.SetPortraits("Portrait_TankSip_Sprite", "Portrait_FighterShock_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_GOING_DOWN_FURTHER_3", 0);

            
            // The left portrait switches from the tank to the engineer here, so the following
            // lines pair the engineer with the fighter.
            DS.SetPortraits("Portrait_EngineerThumbsUp_Sprite", "Portrait_FighterNice_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_GOING_DOWN_FURTHER_6", 0);
            DS.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_FighterNice_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_GOING_DOWN_FURTHER_7", 0);

            DS.SetPortraits("Portrait_EngineerSneaky_Sprite", "Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            DS.AddRightDialogue("LOC_ID_CUTSCENE_GOING_DOWN_FURTHER_9", 0);

            DS.SetPortraits("Portrait_EngineerRepair_Sprite", "Portrait_FighterThink_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_GOING_DOWN_FURTHER_10", 0);

            DS.SetPortraits("Portrait_EngineerThumbsUp_Sprite", "Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            DS.AddRightDialogue("LOC_ID_CUTSCENE_GOING_DOWN_FURTHER_12", 0);

            DS.SetPortraits("Portrait_EngineerPlotting_Sprite", "Portrait_FighterShock_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_GOING_DOWN_FURTHER_13", 0);

            DS.SetPortraits("Portrait_EngineerRead_Sprite", "Portrait_FighterThink_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_GOING_DOWN_FURTHER_15", 0);

            DS.SetPortraits("Portrait_EngineerThumbsUp_Sprite", "Portrait_FighterShock_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_GOING_DOWN_FURTHER_16", 0);
            DS.SetPortraits("Portrait_EngineerThumbsUp_Sprite", "Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            DS.AddRightDialogue("LOC_ID_CUTSCENE_GOING_DOWN_FURTHER_17", 0);

            DS.SetPortraits("Portrait_EngineerPlotting_Sprite", "Portrait_FighterShock_Sprite", "", "LOC_ID_NAME_ENGINEER_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_GOING_DOWN_FURTHER_18", 0);

            DS.SetPortraits("Portrait_EngineerPlotting_Sprite", "Portrait_FighterHandShake_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            DS.AddRightDialogue("LOC_ID_CUTSCENE_GOING_DOWN_FURTHER_19", 0);

            DS.SetPortraits("Portrait_TankSip_Sprite", "Portrait_FighterShock_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_GOING_DOWN_FURTHER_20", 0);

            DS.SetPortraits("Portrait_TankSip_Sprite", "Portrait_FighterOoh_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            DS.AddRightDialogue("LOC_ID_CUTSCENE_GOING_DOWN_FURTHER_21", 0);

            DS.SetPortraits("Portrait_TankSip_Sprite", "Portrait_FighterOoh_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_GOING_DOWN_FURTHER_22", 0);

            // Seventeen lines are queued by this point, and the screen opens only after all of
            // them are added.
            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Works like Dialogue1 but clears the screen and queues just one left-side sniper line
        /// before displaying it.
        /// </summary>
        public void Dialogue2()
        {
            DialogueScreen DS = Game.ScreenManager.getDialogueScreen();
            DS.ClearAllDialogue();
            DS.SetPortraits("Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_GOING_DOWN_FURTHER_23", 0);

            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
