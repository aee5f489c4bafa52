/*
 * Plays a night camp cutscene: after a one-second pause the intro text starts, each of the four
 * party members is set on the SleepOpenStart label, and then the engineer, sniper and fighter play
 * on to SleepCloseEnd with staggered delays. After a further pause a scripted conversation is
 * queued and shown. Initialize only builds the step list in m_cutsceneLS. The steps call
 * StartIntroText, BeginCutscene and EndCutscene by name string, so those strings must keep
 * matching real method names. The CheckDialogueCompleteAction step sits between BeginCutscene and
 * EndCutscene, so the ending follows the dialogue check.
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
    class Cutscene_W02_LocationIntel_01 : CutsceneCampScreen
    {
        public Cutscene_W02_LocationIntel_01(GameController game)
            :
            base(game)
        {
            hasGlobalFade = true;
            timeOfDay = TimeOfDay.Night;
            // levelXMLOverride points this screen at the Camp_W02 level data, and
            // m_defaultSongType is the song that OnEnter starts.
            levelXMLOverride = "Camp_W02";
            m_defaultSongType = SongType.World1_BaseCamp_Old;
        }

        public override void OnEnter()
        {
            base.OnEnter();

            PlayMusic(m_defaultSongType);
        }

        public override void Initialize()
        {
            base.Initialize();

            // The text is only set here; it is shown by the StartIntroText step one second into
            // the sequence.
            SetIntroText("LOC_ID_CUTSCENE_SETUP_GENERIC_LATER_NIGHT");

            // CUTSCENE START
            LogicSet.Begin(m_cutsceneLS);
            LogicSet.Add(new DelayAction(1.0f));
            LogicSet.Add(new RunFunctionAction(this, "StartIntroText"));

            // Start and end labels are the same in these four steps. The later steps for the
            // engineer, sniper and fighter run on to SleepCloseEnd, but the tank gets no such
            // step.
            LogicSet.Add(new PlayAnimationAction(m_engineer, "SleepOpenStart", "SleepOpenStart", true, false, false));

            LogicSet.Add(new PlayAnimationAction(m_sniper, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_fighter, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_tank, "SleepOpenStart", "SleepOpenStart", true, false, false));

            // The delays stagger the three: the engineer starts first, the sniper 0.5 s later, and
            // the fighter 0.25 s after that.
            LogicSet.Add(new PlayAnimationAction(m_engineer, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new PlayAnimationAction(m_sniper, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            LogicSet.Add(new DelayAction(0.25f));
            LogicSet.Add(new PlayAnimationAction(m_fighter, "SleepOpenStart", "SleepCloseEnd", true, false, false));

            LogicSet.Add(new DelayAction(5.5f));

            LogicSet.Add(new RunFunctionAction(this, "BeginCutscene"));
            LogicSet.Add(new CheckDialogueCompleteAction(Game));
            LogicSet.Add(new RunFunctionAction(this, "EndCutscene"));

            LogicSet.End();
        }

        public void BeginCutscene()
        {
            // ClearAllDialogue empties whatever the shared dialogue screen still holds before the
            // new lines are queued.
            DialogueScreen DS = Game.ScreenManager.getDialogueScreen();
            DS.ClearAllDialogue();

            // In these calls, a speaker name, when one is given, sits in the fourth slot for a
            // left line or the fifth for a right line, matching the side of the Add call that
            // follows.
            DS.SetPortraits("", "Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            DS.AddRightDialogue("LOC_ID_CUTSCENE_LOCATION_INTEL_1", 0);

            DS.SetPortraits("Portrait_TankSip_Sprite", "Portrait_FighterThink_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_LOCATION_INTEL_2", 0);

            DS.SetPortraits("Portrait_TankSip_Sprite", "Portrait_EngineerSneaky_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            DS.AddRightDialogue("LOC_ID_CUTSCENE_LOCATION_INTEL_3", 0);

            DS.SetPortraits("Portrait_TankSip_Sprite", "Portrait_SniperTalk_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            DS.AddRightDialogue("LOC_ID_CUTSCENE_LOCATION_INTEL_4", 0);

            DS.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_SniperTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_LOCATION_INTEL_5", 0);

            DS.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
            DS.AddRightDialogue("LOC_ID_CUTSCENE_LOCATION_INTEL_6", 0);


            // Keys 7 to 10 repeat six times, and key 11 is added only on the first pass (i = 0).
            // The queue therefore holds 6 opening lines, 24 looped lines plus 1, and the closing
            // line: 32 in all.
            for (int i = 0; i < 6; i++)
            {
                DS.SetPortraits("Portrait_TankSurprise_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
                DS.AddLeftDialogue("LOC_ID_CUTSCENE_LOCATION_INTEL_7", 0);

                DS.SetPortraits("Portrait_TankSurprise_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
                DS.AddRightDialogue("LOC_ID_CUTSCENE_LOCATION_INTEL_8", 0);

                DS.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
                DS.AddLeftDialogue("LOC_ID_CUTSCENE_LOCATION_INTEL_9", 0);

                DS.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "");
                DS.AddRightDialogue("LOC_ID_CUTSCENE_LOCATION_INTEL_10", 0);

                if (i < 1)
                {
                    // All six portrait and name slots are blank for this line.
                    DS.SetPortraits("", "", "", "", "", "");
                    DS.AddRightDialogue("LOC_ID_CUTSCENE_LOCATION_INTEL_11", 0);
                }
            }
            
            DS.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_SniperBored_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_LOCATION_INTEL_12", 0);

            // The screen is displayed only after every line is queued.
            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
