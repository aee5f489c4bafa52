/*
 * Plays a night-time camp cutscene on the Camp_W04 level, where the four sleeping party members
 * stir and settle back, two dialogue boxes appear and the scene ends. The constructor picks the
 * level, lighting and fade, and Initialize hides scene content and queues a timed script in
 * m_cutsceneLS. Dialogue1 and Dialogue2 are reached only through that script, by name.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    class Cutscene_W04_MazeSuck_01 : CutsceneCampScreen
    {
        public Cutscene_W04_MazeSuck_01(GameController game)
            : base(game)
        {
            hasGlobalFade = true;
            timeOfDay = TimeOfDay.Night;

            levelXMLOverride = "Camp_W04";
        }

        public override void Initialize()
        {
            base.Initialize();

            GetObjByName("Monolith2").Visible = false;

            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layer = m_layerArray[i];

                // Every layer with ID 31 is switched off, not just the first one found.
                if (layer.layerID == 31)
                    layer.visible = false;
            }

            LogicSet.Begin(m_cutsceneLS);
            LogicSet.Add(new PlayAnimationAction(m_engineer, "SleepOpenStart", "SleepOpenStart"));
            LogicSet.Add(new PlayAnimationAction(m_sniper, "SleepOpenStart", "SleepOpenStart"));
            LogicSet.Add(new PlayAnimationAction(m_fighter, "SleepOpenStart", "SleepOpenStart"));
            LogicSet.Add(new PlayAnimationAction(m_tank, "SleepOpenStart", "SleepOpenStart"));
            // Each character replays from SleepOpenStart through SleepCloseEnd, staggered by the
            // delays between them: the tank starts 0.5 + 0.25 + 0.1 = 0.85 seconds after the
            // engineer.
            LogicSet.Add(new PlayAnimationAction(m_engineer, "SleepOpenStart", "SleepCloseEnd"));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new PlayAnimationAction(m_sniper, "SleepOpenStart", "SleepCloseEnd"));
            LogicSet.Add(new DelayAction(0.25f));
            LogicSet.Add(new PlayAnimationAction(m_fighter, "SleepOpenStart", "SleepCloseEnd"));
            LogicSet.Add(new DelayAction(0.1f));
            LogicSet.Add(new PlayAnimationAction(m_tank, "SleepOpenStart", "SleepCloseEnd"));
            LogicSet.Add(new DelayAction(5f));
            // Methods are named by string here, so renaming Dialogue1, Dialogue2 or FadeScreen
            // means updating these strings too.
            LogicSet.Add(new RunFunctionAction(this, "Dialogue1"));
            // Holds the script until the player finishes the dialogue, so the following delays
            // count from that point.
            LogicSet.Add(new CheckDialogueCompleteAction(Game));
            LogicSet.Add(new DelayAction(3f));
            LogicSet.Add(new DelayAction(0.5f));
            // FadeScreen gets 0.5, 0 and 1, then a 4-second pause precedes the second dialogue.
            LogicSet.Add(new RunFunctionAction(this, "FadeScreen", 0.5f, 0, 1));
            LogicSet.Add(new DelayAction(4f));
            LogicSet.Add(new RunFunctionAction(this, "Dialogue2"));
            LogicSet.Add(new CheckDialogueCompleteAction(Game));
            LogicSet.Add(new RunFunctionAction(this, "EndCutscene"));
            LogicSet.End();
        }

        public void Dialogue1()
        {
            DialogueScreen dialogueScreen = Game.ScreenManager.getDialogueScreen();
            // Clearing first keeps earlier lines out of this box; all portraits and names stay
            // empty, so the line has no speaker shown.
            dialogueScreen.ClearAllDialogue();
            dialogueScreen.SetPortraits("", "", "", "", "", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MAZE_SUCK_1");
            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        public void Dialogue2()
        {
            DialogueScreen dialogueScreen = Game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();
            // The first and fourth arguments give the sniper portrait and name; the other slots
            // stay empty.
            dialogueScreen.SetPortraits("Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MAZE_SUCK_2");
            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
