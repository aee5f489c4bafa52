/*
 * Builds a scripted scene. It looks up its props by name, starts the fireplace and engineer
 * animations, and fills m_cutsceneLS with a timed chain of actions. The chain calls BeginCutscene
 * and SecondDialogue by name. Each of them loads lines into the shared dialogue screen and shows
 * it for hostControllerIndex, and each call is followed in the chain by a
 * CheckDialogueCompleteAction.
 */
using JalmeVik;

namespace Brawler2D
{
    class Cutscene_Test : CutsceneScreen
    {
        ContainerObj m_sniper;
        ContainerObj m_tank;
        ContainerObj m_fighter;
        ContainerObj m_engineer;

        SpriteObj m_fireplace;

        public Cutscene_Test(GameController game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            // update the objects here
            m_fireplace = GetObjByName("Fireplace") as SpriteObj;
            // The scene must hold an object named Fireplace that is a SpriteObj; otherwise the as
            // cast yields null and this line throws a NullReferenceException.
            m_fireplace.PlayAnimation("OnStart", "OnEnd", true, false);
            // 1.0f / 20.0f evaluates to 0.05f, the same value the engineer gets below.
            m_fireplace.AnimationSpeed = 1.0f / 20.0f;

            m_sniper = GetObjByName("Sniper") as ContainerObj;
            m_fighter = GetObjByName("Fighter") as ContainerObj;
            m_tank = GetObjByName("Tank") as ContainerObj;
            m_engineer = GetObjByName("Engineer") as ContainerObj;
            m_engineer.AnimationSpeed = 1.0f / 20.0f;

            LogicSet.Begin(m_cutsceneLS);

            LogicSet.Add(new DelayAction(1));

            // starts the conversation
            LogicSet.Add(new RunFunctionAction(this, "BeginCutscene"));
            LogicSet.Add(new CheckDialogueCompleteAction(Game));

            // The ReadyStart to ReadyEnd range is added with a final false, then the ReadyLoop
            // range with true, both after the first dialogue check.
            LogicSet.Add(new PlayAnimationAction(m_engineer, "ReadyStart", "ReadyEnd", false));
            LogicSet.Add(new PlayAnimationAction(m_engineer, "ReadyLoopStart", "ReadyLoopEnd", true));


            LogicSet.Add(new DelayAction(2));

            // ends the conversation
            LogicSet.Add(new RunFunctionAction(this, "SecondDialogue"));
            LogicSet.Add(new CheckDialogueCompleteAction(Game));

            LogicSet.Add(new RunFunctionAction(this, "EndCutscene"));

            LogicSet.End();

            // need to be called after update draw objs and logic sets
            base.Initialize();
        }

        public void BeginCutscene()
        {
            // inits the display to have the dialogue.
         
            DialogueScreen ds = Game.ScreenManager.getDialogueScreen();
            ds.ClearAllDialogue();
            // The third and sixth arguments, the centre sprite and its name, are empty, and only
            // left and right lines follow.
            ds.SetPortraits("LargeUI_FighterAvatar_Sprite", "LargeUI_EngineerAvatar_Sprite", "", "Fighter", "Totally not Fighter", "");
            ds.AddLeftDialogue("LOC_ID_CINEMATIC_DIALOGUE_1", 0, true);
            ds.AddRightDialogue("LOC_ID_CINEMATIC_DIALOGUE_2", 0, true);

            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        public void SecondDialogue()
        {
            DialogueScreen ds = Game.ScreenManager.getDialogueScreen();
            ds.ClearAllDialogue();
            ds.SetPortraits("LargeUI_FighterAvatar_Sprite", "LargeUI_EngineerAvatar_Sprite", "", "Fighter", "Also Fighter", "");
            ds.AddLeftDialogue("LOC_ID_CINEMATIC_DIALOGUE_3", 0, true);

           Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
