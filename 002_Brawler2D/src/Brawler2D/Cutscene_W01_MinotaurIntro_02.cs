/*
 * Plays a night-time camp cutscene as one timed script. Initialize queues delays, sleep animations
 * for the four party members, a camera pan to the radio and calls into this class by method name,
 * all into m_cutsceneLS. BeginCutscene and Dialogue2 each clear the shared dialogue screen, load
 * it with portrait-and-line pairs and then display it. A CheckDialogueCompleteAction is queued
 * right after each of those two calls, and EndCutscene is queued last.
 */
using JalmeVik;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;
using InputSystem2;
using Microsoft.Xna.Framework;


namespace Brawler2D
{
    class Cutscene_W01_MinotaurIntro_02 : CutsceneCampScreen
    {
        /// <summary>
        /// The level override and time of day are set here in the constructor, so they are already
        /// in place before any Initialize call on this instance.
        /// </summary>
        public Cutscene_W01_MinotaurIntro_02(GameController game)
            : base(game)
        {
            this.timeOfDay = TimeOfDay.Night;
            this.levelXMLOverride = "Camp_W01";
        }

        public override void Initialize()
        {
            // Base setup runs first; the intro text key is then set before the queued
            // StartIntroText call can use it.
            base.Initialize();
            this.SetIntroText("LOC_ID_CUTSCENE_SETUP_GENERIC_LATER_NIGHT");

            // Every Add between Begin and End is appended to m_cutsceneLS in order, so delays add
            // up along the script: the intro text call comes one second in.
            LogicSet.Begin(m_cutsceneLS);
            LogicSet.Add(new DelayAction(1.0f));
            LogicSet.Add(new RunFunctionAction(this, "StartIntroText"));

            // Start and end labels are the same here, so each of the four actors is set to the
            // SleepOpenStart point, with no delay between them.
            LogicSet.Add(new PlayAnimationAction(this.m_engineer, "SleepOpenStart", "SleepOpenStart", loopAnimation: false));
            LogicSet.Add(new PlayAnimationAction(this.m_sniper, "SleepOpenStart", "SleepOpenStart", loopAnimation: false));
            LogicSet.Add(new PlayAnimationAction(this.m_fighter, "SleepOpenStart", "SleepOpenStart", loopAnimation: false));
            LogicSet.Add(new PlayAnimationAction(this.m_tank, "SleepOpenStart", "SleepOpenStart", loopAnimation: false));

            // These play the range from SleepOpenStart to SleepCloseEnd, staggered by 0.5 and then
            // 0.25 seconds; the tank gets no closing animation and keeps the pose set above.
            LogicSet.Add(new PlayAnimationAction(this.m_engineer, "SleepOpenStart", "SleepCloseEnd", loopAnimation: false));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new PlayAnimationAction(this.m_sniper, "SleepOpenStart", "SleepCloseEnd", loopAnimation: false));
            LogicSet.Add(new DelayAction(0.25f));
            LogicSet.Add(new PlayAnimationAction(this.m_fighter, "SleepOpenStart", "SleepCloseEnd", loopAnimation: false));

            LogicSet.Add(new DelayAction(4.0f));
            // Pans the camera over 1.5 seconds to 25 units above the radio; a radio at (400, 300)
            // gives a target of (400, 275).
            LogicSet.Add(new TweenPropertyAction(Camera, 1.5f, Ease.Quad.EaseInOut, true, "X", this.m_radio.X, "Y", this.m_radio.Y - 25));
            LogicSet.Add(new DelayAction(1.0f));
            // RunFunctionAction names the method as a string, so renaming AnimateRadio or the
            // other called methods needs the matching string changed too.
            LogicSet.Add(new RunFunctionAction(this, "AnimateRadio"));

            LogicSet.Add(new DelayAction(2.0f));
            LogicSet.Add(new RunFunctionAction(this, "BeginCutscene"));
            LogicSet.Add(new CheckDialogueCompleteAction(Game));

            LogicSet.Add(new DelayAction(0.5f));
            // The three values after the name are passed to FadeScreen as its arguments, and the
            // two-second delay after it follows the fade.
            LogicSet.Add(new RunFunctionAction(this, "FadeScreen", 0.5f, 0, 1));
            LogicSet.Add(new DelayAction(2.0f));

            LogicSet.Add(new RunFunctionAction(this, "Dialogue2"));
            LogicSet.Add(new CheckDialogueCompleteAction(Game));

            //End Cutscene 
            LogicSet.Add(new RunFunctionAction(this, "EndCutscene"));
            // Closes the script begun on m_cutsceneLS; no actions are added after this.
            LogicSet.End();
        }

        /// <summary>
        /// Builds the main conversation. Each line is preceded by SetPortraits, which sets the left
        /// and right portrait and a speaker name key; the name goes in the fourth slot for a left
        /// line and the fifth slot for a right line. The left portrait is repeated on right lines
        /// so the tank or fighter stays on screen while the radio or minotaur speaks.
        /// </summary>
        public void BeginCutscene()
        {
            DialogueScreen ds = Game.ScreenManager.getDialogueScreen();
            // The dialogue screen is shared, so clearing it first keeps lines from an earlier
            // conversation out of this one.
            ds.ClearAllDialogue();

            ds.SetPortraits("", "Portrait_RadioQuiet_Sprite", "", "", "LOC_ID_NAME_RADIO_1");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_1");
            ds.SetPortraits("", "Portrait_RadioTalk_Sprite", "", "", "LOC_ID_NAME_RADIO_1");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_2");
            ds.SetPortraits("", "Portrait_MinotaurHuh_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_3");

            //Tank
            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_MinotaurHuh_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_4");
            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_MinotaurTalk_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_5");
            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_MinotaurTalk_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_6");
            ds.SetPortraits("Portrait_TankStern_Sprite", "Portrait_MinotaurTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_9");
            ds.SetPortraits("Portrait_TankStern_Sprite", "Portrait_MinotaurBack_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_10");
            ds.SetPortraits("Portrait_TankStern_Sprite", "Portrait_MinotaurBack_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_11");
            ds.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_MinotaurBack_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_12");
            ds.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_MinotaurArm_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_13");
            ds.SetPortraits("Portrait_TankSip_Sprite", "Portrait_MinotaurArm_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_14");
            ds.SetPortraits("Portrait_TankSip_Sprite", "Portrait_MinotaurBack_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_15");
            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_MinotaurBack_Sprite", "", "LOC_ID_NAME_TANK_1", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_17");
            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_MinotaurTalk_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_18");
            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_MinotaurBack_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_20");
            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_MinotaurArm_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_21");
            ds.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_MinotaurBack_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_22");
            ds.SetPortraits("Portrait_FighterPissed_Sprite", "Portrait_MinotaurBack_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_23");
            ds.SetPortraits("Portrait_FighterPissed_Sprite", "Portrait_MinotaurTalk_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_24");
            ds.SetPortraits("Portrait_FighterPissed_Sprite", "Portrait_MinotaurLaugh_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_25");
            // This call uses the four-argument form and only names the left speaker for the final
            // tank line.
            ds.SetPortraits("Portrait_TankSip_Sprite", "", "", "LOC_ID_NAME_TANK_1");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_26");

            // The screen is shown only after every line is queued, so it opens with the full
            // conversation.
            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, this.hostControllerIndex);
        }

        /// <summary>
        /// A single closing line, shown after the fade; it clears and reopens the same shared
        /// dialogue screen.
        /// </summary>
        public void Dialogue2()
        {
            DialogueScreen ds = Game.ScreenManager.getDialogueScreen();
            ds.ClearAllDialogue();

            // Uses a six-argument SetPortraits form; the fighter name sits in the fifth slot to
            // match the right-side line below.
            ds.SetPortraits("Portrait_TankSpit_Sprite", "Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            ds.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRO2_27");

            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, this.hostControllerIndex);
        }
    }
}
