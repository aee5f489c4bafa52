/*
 * Plays a cave scene in which the four party members run in from the left while Styx and the dog
 * stay in place. The camera then pans, a conversation is queued, and the game loads the Camp
 * screen. Unlike the camp cutscenes, this class derives from CutsceneScreen, fetches its own
 * character objects by name, and builds the step list in m_cutsceneLS before calling
 * base.Initialize. The steps call its own Run method by name. Each runner has two FrameSound
 * objects that Update ticks every frame and Dispose releases, so Initialize must run before either
 * of those.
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
using Ease = Tweener.Ease;

namespace Brawler2D
{
    class Cutscene_W04_StyxEnd_01 : CutsceneScreen
    {
        /// <summary>
        /// These are level objects looked up by name in Initialize; Dispose only drops the
        /// references.
        /// </summary>
        BrawlerContainerObj m_sniper;
        BrawlerContainerObj m_tank;
        BrawlerContainerObj m_fighter;
        BrawlerContainerObj m_engineer;
        BrawlerContainerObj m_styx;
        BrawlerContainerObj m_dog;

        /// <summary>
        /// There are two run-sound FrameSounds per runner, created in Initialize.
        /// </summary>
        FrameSound m_sniperWalk1;
        FrameSound m_sniperWalk2;

        FrameSound m_fighterWalk1;
        FrameSound m_fighterWalk2;

        FrameSound m_tankWalk1;
        FrameSound m_tankWalk2;

        FrameSound m_engineerWalk1;
        FrameSound m_engineerWalk2;

        public Cutscene_W04_StyxEnd_01(GameController game)
            :
            base(game)
        {
            timeOfDay = TimeOfDay.Night;
            m_ambienceEventName = "event:/SFX/Environments/Cave/sfx_env_cave";
        }

        public override void Initialize()
        {
            // Gets all the world mobile objects for this cutscene
            m_sniper = GetObjByName("Sniper") as BrawlerContainerObj;
            // The as cast yields null for an object that is not a BrawlerContainerObj, and the
            // property sets below would then throw. The level must therefore hold all six names
            // with that type.
            m_fighter = GetObjByName("Fighter") as BrawlerContainerObj;
            m_tank = GetObjByName("Tank") as BrawlerContainerObj;
            m_engineer = GetObjByName("Engineer") as BrawlerContainerObj;

            m_styx = GetObjByName("Styx") as BrawlerContainerObj;
            m_dog = GetObjByName("Dog") as BrawlerContainerObj;


            // Each pair shares the run event but takes a different number: 17 and 21 for the
            // engineer and fighter, 16 and 20 for the tank, 15 and 19 for the sniper.
            m_engineerWalk1 = new FrameSound(m_engineer, 17, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");
            m_engineerWalk2 = new FrameSound(m_engineer, 21, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");

            m_fighterWalk1 = new FrameSound(m_fighter, 17, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");
            m_fighterWalk2 = new FrameSound(m_fighter, 21, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");

            m_tankWalk1 = new FrameSound(m_tank, 16, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");
            m_tankWalk2 = new FrameSound(m_tank, 20, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");

            m_sniperWalk1 = new FrameSound(m_sniper, 15, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");
            m_sniperWalk2 = new FrameSound(m_sniper, 19, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");
            


            m_sniper.AnimationSpeed = 0.05f;
            m_fighter.AnimationSpeed = 0.05f;
            m_tank.AnimationSpeed = 0.05f;
            m_engineer.AnimationSpeed = 0.05f;
            m_styx.AnimationSpeed = 1 / 30f;
            m_dog.AnimationSpeed = 0.1f;

            m_tank.isPixelSprite = true;
            m_engineer.isPixelSprite = true;
            m_fighter.isPixelSprite = true;
            m_sniper.isPixelSprite = true;

            m_styx.isPixelSprite = true;
            m_dog.isPixelSprite = true;

            m_tank.hasShadow = true;
            m_fighter.hasShadow = true;
            m_engineer.hasShadow = true;
            m_sniper.hasShadow = true;

            m_styx.hasShadow = true;
            m_dog.hasShadow = true;

            // All six shadows share one width; only the Y offset differs per character.
            m_tank.shadowWidth = 50.0f;
            m_fighter.shadowWidth = 50.0f;
            m_engineer.shadowWidth = 50.0f;
            m_sniper.shadowWidth = 50.0f;

            m_styx.shadowWidth = 50.0f;
            m_dog.shadowWidth = 50.0f;

            m_tank.shadowYOffset = 28.0f;
            m_fighter.shadowYOffset = 32.0f;
            m_engineer.shadowYOffset = 28.0f;
            m_sniper.shadowYOffset = 20.0f;

            m_styx.shadowYOffset = 20.0f;
            m_dog.shadowYOffset = 20.0f;

            // The runners start 400 units left of where the level placed them. Run moves them by a
            // relative amount, so the sniper's 1400 ends at +1000 and the others' 1600 ends at
            // +1200 from that placement.
            m_fighter.X -= 400;
            m_tank.X -= 400;
            m_sniper.X -= 400;
            m_engineer.X -= 400;

            // Styx plays its default animation, while the dog plays from StandStart to StandEnd.
            m_styx.PlayAnimation(true, false);
            m_dog.PlayAnimation("StandStart", "StandEnd", true, false);

            // CUTSCENE START
            LogicSet.Begin(m_cutsceneLS);
            // The sniper starts one second ahead of the other three, but runs slower. It covers
            // 1400 units in 6.5 s (about 215 units/s), while the others cover 1600 in 4.5 to 4.7 s
            // (about 356 units/s for the tank).
            LogicSet.Add(new RunFunctionAction(this, "Run", m_sniper, 1400f, 6.5f));
            LogicSet.Add(new DelayAction(1.0f));
            LogicSet.Add(new RunFunctionAction(this, "Run", m_tank, 1600f, 4.5f));
            LogicSet.Add(new RunFunctionAction(this, "Run", m_engineer, 1600f, 4.6f));
            LogicSet.Add(new RunFunctionAction(this, "Run", m_fighter, 1600f, 4.7f));
            LogicSet.Add(new DelayAction(1.0f));
            // After another one-second delay, the camera's X is tweened to 1200 over 4 s with
            // quadratic ease-in-out.
            LogicSet.Add(new TweenPropertyAction(Camera, 4.0f, Ease.Quad.EaseInOut, false, "X", 1200f));
            
            LogicSet.Add(new DelayAction(2.0f));
            // Half a second after Dialogue1 opens the dialogue screen, EndCutscene loads the Camp
            // screen.
            LogicSet.Add(new RunFunctionAction(this, "Dialogue1"));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new RunFunctionAction(this, "EndCutscene"));
            LogicSet.End();

            // Here base.Initialize runs after the logic set is built, the reverse of the order in
            // the camp cutscenes.
            base.Initialize();
        }

        /// <summary>
        /// Starts the RunStart to RunEnd animation and moves X by amount over duration seconds at a
        /// constant rate (EaseNone). Because Tween.By is relative, the starting offset carries
        /// through: X - 400 plus 1600 ends at X + 1200.
        /// </summary>
        public void Run(ContainerObj container, float amount, float duration)
        {
            container.PlayAnimation("RunStart", "RunEnd", true, false);
            Tween.By(container, duration, Tween.EaseNone,
            "X", amount);
            // AddEndHandlerToLastTween attaches to the most recently created tween, so this line
            // must stay directly after Tween.By. When that tween ends, the handler calls
            // PlayAnimation on the container by name with the stand labels.
            Tween.AddEndHandlerToLastTween(container, "PlayAnimation", "StandStart", "StandEnd", true, false);
        }

        public void Dialogue1()
        {
            DialogueScreen DS = Game.ScreenManager.getDialogueScreen();
            // In each SetPortraits call below, the speaker name is in the fourth slot for a left
            // line or the fifth for a right line.
            DS.ClearAllDialogue();

            //1
            DS.SetPortraits("", "Portrait_StyxHug_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            DS.AddRightDialogue("LOC_ID_CUTSCENE_STYX_END_1", 0);

            //2
            DS.SetPortraits("Portrait_TankStern_Sprite", "Portrait_StyxHug_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_STYX_END_2", 0);

            //3
            DS.SetPortraits("Portrait_TankStern_Sprite", "Portrait_StyxLaugh_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            DS.AddRightDialogue("LOC_ID_CUTSCENE_STYX_END_3", 0);

            //4
            DS.SetPortraits("Portrait_TankStern_Sprite", "Portrait_StyxLaugh_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_STYX_END_4", 0);


            //5
            DS.SetPortraits("Portrait_TankStern_Sprite", "Portrait_StyxHug_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            DS.AddRightDialogue("LOC_ID_CUTSCENE_STYX_END_5", 0);

            //6
            DS.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_StyxHug_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_STYX_END_6", 0);

            //7
            DS.SetPortraits("Portrait_FighterShock_Sprite", "Portrait_StyxLaugh_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            DS.AddRightDialogue("LOC_ID_CUTSCENE_STYX_END_7", 0);

            //9
            DS.SetPortraits("Portrait_TankSpit_Sprite", "Portrait_StyxHug_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_STYX_END_9", 0);

            //10
            DS.SetPortraits("Portrait_TankSpit_Sprite", "Portrait_StyxTalk_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            DS.AddRightDialogue("LOC_ID_CUTSCENE_STYX_END_10", 0);

            //11
            DS.SetPortraits("Portrait_TankSpit_Sprite", "Portrait_StyxTalk_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            // Styx speaks twice in a row here, with the portraits unchanged from the previous
            // line.
            DS.AddRightDialogue("LOC_ID_CUTSCENE_STYX_END_11", 0);

            //12
            DS.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_StyxTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            DS.AddLeftDialogue("LOC_ID_CUTSCENE_STYX_END_12", 0);

            //13
            DS.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_StyxLaugh_Sprite", "", "", "LOC_ID_NAME_STYX_1", "");
            DS.AddRightDialogue("LOC_ID_CUTSCENE_STYX_END_13", 0);

            // Twelve lines are queued before the dialogue screen is displayed.
            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Replaces the base ending without calling it: the cutscene leaves by loading the Camp
        /// screen for the host controller.
        /// </summary>
        public override void EndCutscene()
        {
            Game.ScreenManager.LoadScreen("Camp", hostControllerIndex);
        }

        /// <summary>
        /// All eight FrameSounds are ticked before the base update. Their fields start null, so
        /// Initialize must have run first.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            m_sniperWalk1.Update(elapsedSeconds);
            m_sniperWalk2.Update(elapsedSeconds);

            m_engineerWalk1.Update(elapsedSeconds);
            m_engineerWalk2.Update(elapsedSeconds);

            m_tankWalk1.Update(elapsedSeconds);
            m_tankWalk2.Update(elapsedSeconds);

            m_fighterWalk1.Update(elapsedSeconds);
            m_fighterWalk2.Update(elapsedSeconds);

            base.Update(elapsedSeconds);
        }

        public override void Dispose()
        {
            // The whole block, base.Dispose included, is skipped when IsDisposed is already true.
            if (IsDisposed == false)
            {
                // The character references are only cleared, not disposed, while the FrameSounds
                // below are disposed first and then cleared.
                m_fighter = null;
                m_tank = null;
                m_sniper = null;
                m_engineer = null;
                m_dog = null;
                m_styx = null;

                m_sniperWalk1.Dispose();
                m_sniperWalk2.Dispose();
                m_sniperWalk1 = null;
                m_sniperWalk2 = null;

                m_tankWalk1.Dispose();
                m_tankWalk2.Dispose();
                m_tankWalk1 = null;
                m_tankWalk2 = null;

                m_engineerWalk1.Dispose();
                m_engineerWalk2.Dispose();
                m_engineerWalk1 = null;
                m_engineerWalk2 = null;

                m_fighterWalk1.Dispose();
                m_fighterWalk2.Dispose();
                m_fighterWalk1 = null;
                m_fighterWalk2 = null;

                base.Dispose();
            }
        }
    }
}
