/*
 * Plays a scripted night-time scene in which four characters run in from off screen, an offscreen
 * speaker talks through a megaphone prop with radio static, and three dialogue exchanges play
 * before the game moves on to another screen. Initialize finds the five scene objects, creates the
 * footstep sounds, and queues every step into m_cutsceneLS, a script that runs the actions in
 * order and waits at each CheckDialogueCompleteAction until the player finishes the dialogue.
 * Update has to tick the footstep sounds each frame, and Dispose releases them along with the
 * radio loop. EndCutscene picks the next screen from the host player's act3Seen flag.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;
using JalmeVik;
using InputSystem2;

namespace Brawler2D
{
    /// <summary>
    /// A cutscene screen whose public methods are named as strings in the queued script, so
    /// renaming any of them means changing the matching string in Initialize.
    /// </summary>
    class Cutscene_W02_TurtleGate_01 : CutsceneScreen
    {
        /// <summary>
        /// Scene objects found by name in Initialize and cleared in Dispose.
        /// </summary>
        BrawlerContainerObj m_sniper;
        BrawlerContainerObj m_tank;
        BrawlerContainerObj m_fighter;
        BrawlerContainerObj m_engineer;
        BrawlerContainerObj m_megaphone;

        /// <summary>
        /// Shared dialogue screen, filled again by each DialogueN method before it is shown.
        /// </summary>
        DialogueScreen m_dialogueScreen;
        /// <summary>
        /// Footstep sounds, two per runner, built from that runner's container and a different
        /// number for each of the pair. They only play if Update ticks them.
        /// </summary>
        FrameSound m_sniperWalk1;
        FrameSound m_sniperWalk2;
        FrameSound m_fighterWalk1;
        FrameSound m_fighterWalk2;
        FrameSound m_tankWalk1;
        FrameSound m_tankWalk2;
        FrameSound m_engineerWalk1;
        FrameSound m_engineerWalk2;

        /// <summary>
        /// The radio static instance that is playing now. It is replaced by PlayRadioLoop and
        /// stopped by StopRadioLoop.
        /// </summary>
        FMOD.Studio.EventInstance m_radioSFXLoop;

        public Cutscene_W02_TurtleGate_01(GameController game)
            : base(game)
        {
            // Set in the constructor so the night setting and the cold-city ambience event are in
            // place before Initialize and base.Initialize run.
            timeOfDay = TimeOfDay.Night;
            m_ambienceEventName = "event:/SFX/Environments/City/sfx_env_coldcity_night";


        }

        /// <summary>
        /// Get all the container objs from the level. The should have already been loaded by now.
        /// </summary>
        public override void Initialize()
        {
            // The `as` casts give null for a missing name or a wrong type. The lines below use all
            // five objects with no null check, so the level must contain each name as a
            // BrawlerContainerObj.
            m_sniper = GetObjByName("Sniper") as BrawlerContainerObj;
            m_fighter = GetObjByName("Fighter") as BrawlerContainerObj;
            m_tank = GetObjByName("Tank") as BrawlerContainerObj;
            m_engineer = GetObjByName("Engineer") as BrawlerContainerObj;
            m_megaphone = GetObjByName("Megaphone") as BrawlerContainerObj;

            m_sniper.AnimationSpeed =
                m_fighter.AnimationSpeed =
                m_tank.AnimationSpeed =
                m_engineer.AnimationSpeed = 0.05f;
            // 1/15 is about 0.067, slightly faster than the 0.05 used for the four characters.
            m_megaphone.AnimationSpeed = 1.0f / 15.0f;

            //  create these sounds up here, so they can get released when we dispose 
            m_engineerWalk1 = new FrameSound(m_engineer, 17, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);
            // All eight use the same run event, so each runner gets two footstep sounds from one
            // event.
            m_engineerWalk2 = new FrameSound(m_engineer, 21, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);
            m_fighterWalk1 = new FrameSound(m_fighter, 17, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);
            m_fighterWalk2 = new FrameSound(m_fighter, 21, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);
            m_tankWalk1 = new FrameSound(m_tank, 16, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);
            m_tankWalk2 = new FrameSound(m_tank, 20, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);
            m_sniperWalk1 = new FrameSound(m_sniper, 15, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);
            m_sniperWalk2 = new FrameSound(m_sniper, 19, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run", false);

            //  pixelize them to match the background
            m_tank.isPixelSprite =
                m_engineer.isPixelSprite =
                m_fighter.isPixelSprite =
                m_sniper.isPixelSprite =
                m_megaphone.isPixelSprite = true;

            //  They all have shadows.
            m_tank.hasShadow = m_fighter.hasShadow = m_engineer.hasShadow =
                m_sniper.hasShadow = m_megaphone.hasShadow = true;
            // The megaphone is left out of this chain and gets its own wider shadow of 100 below.
            m_tank.shadowWidth =
                m_fighter.shadowWidth =
                m_engineer.shadowWidth =
                m_sniper.shadowWidth = 50.0f;
            m_tank.shadowYOffset = 28.0f;
            m_fighter.shadowYOffset = 32.0f;
            m_engineer.shadowYOffset = 28.0f;
            m_sniper.shadowYOffset = 20.0f;
            m_megaphone.shadowWidth = 100.0f;
            m_megaphone.shadowYOffset = -5.0f;

            //  Set everyone offscreen
            m_fighter.X -= 400.0f;
            m_tank.X -= 400.0f;
            m_sniper.X -= 400.0f;
            m_engineer.X -= 400.0f;

            //  Get the dialogue screen for later use
            m_dialogueScreen = Game.ScreenManager.getDialogueScreen() as DialogueScreen;


            // Every Add between Begin and End goes into m_cutsceneLS in the order written.
            LogicSet.Begin(m_cutsceneLS);

            // Durations of 2.5 to 2.7 seconds over the same 800 units give slightly different
            // speeds, about 320 versus 296 units per second, so the runners spread out.
            LogicSet.Add(new RunFunctionAction(this, "Run", m_tank, 800.0f, 2.5f)); 
            LogicSet.Add(new RunFunctionAction(this, "Run", m_engineer, 800.0f, 2.6f));
            LogicSet.Add(new RunFunctionAction(this, "Run", m_fighter, 800.0f, 2.7f));
            LogicSet.Add(new RunFunctionAction(this, "Run", m_sniper, 800.0f, 2.5f));

            //  while letting them run off, move the camera to the right a bit, so Turtle pops into the "left" of the screen
            LogicSet.Add(new TweenPropertyAction(Camera, 2.0f, Ease.Quad.EaseInOut, false, "X", 200.0f));

            //  make sure we are in place
            LogicSet.Add(new DelayAction(1.0f));

            //  launch into the exposition dialogue...
            LogicSet.Add(new RunFunctionAction(this, "Dialogue1"));
            // Holds the script here until the dialogue opened by Dialogue1 is finished.
            LogicSet.Add(new CheckDialogueCompleteAction(Game));

            //  play a little breather before we play the walkie-talkie animation and sound...
            LogicSet.Add(new DelayAction(0.25f));
            // The static starts just before the megaphone animates. After the 2-second delay both
            // the animation and the loop stop, and the loop fades out.
            LogicSet.Add(new RunFunctionAction(this, "PlayRadioLoop"));

            LogicSet.Add(new RunFunctionAction(this, "AnimateMegaphone"));

            LogicSet.Add(new DelayAction(2.0f));
            LogicSet.Add(new RunFunctionAction(m_megaphone, "StopAnimation"));

            LogicSet.Add(new RunFunctionAction(this, "StopRadioLoop", FMOD.Studio.STOP_MODE.ALLOWFADEOUT));

            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new RunFunctionAction(this, "Dialogue2"));
            LogicSet.Add(new CheckDialogueCompleteAction(Game));

            LogicSet.Add(new DelayAction(0.5f));
            // The aim sound is tied to m_sniper and is queued just before the sniper's
            // Attack1ForwardTell animation.
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Sniper/Rifle/Aim/sfx_char_sni_x_rifle_aim", m_sniper, false, false));

            LogicSet.Add(new PlayAnimationAction(m_sniper, "Attack1ForwardTellStart", "Attack1ForwardTellEnd", false, false, false));

            LogicSet.Add(new DelayAction(0.25f));
            // A quarter second after the sniper aims, the engineer is flipped horizontally,
            // undoing the SpriteEffects.None that Run set.
            LogicSet.Add(new ChangePropertyAction(m_engineer, "Flip", SpriteEffects.FlipHorizontally));

            LogicSet.Add(new DelayAction(1.25f));
            LogicSet.Add(new RunFunctionAction(this, "Dialogue3"));
            LogicSet.Add(new CheckDialogueCompleteAction(Game));

            LogicSet.Add(new DelayAction(0.5f));
            // EndCutscene runs only after the last dialogue closes and a half-second pause.
            LogicSet.Add(new RunFunctionAction(this, "EndCutscene"));

            LogicSet.End();

            // Called after the script is built, so the base screen starts with the actions already
            // queued.
            base.Initialize();
        }

        /// <summary>
        /// Stops any current instance immediately before starting a new one, so repeated calls
        /// leave only one static loop playing.
        /// </summary>
        public void PlayRadioLoop()
        {
            StopRadioLoop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            m_radioSFXLoop = GameController.soundManager.PlayEvent("event:/SFX/Front End/Radio/sfx_fe_radio_static_loop");
        }

        /// <summary>
        /// Fades out by default. EndCutscene uses the fade, while Dispose passes IMMEDIATE.
        /// </summary>
        public void StopRadioLoop(FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT)
        {
            GameController.soundManager.StopEvent(m_radioSFXLoop, stopMode);
        }

        /// <summary>
        /// Faces the container in the unflipped direction and loops its run animation while a
        /// linear tween moves X by a relative amount. The method returns as soon as the tween
        /// starts and does not wait for it to finish.
        /// </summary>
        public void Run(ContainerObj container, float amount, float duration)
        {
            container.Flip = SpriteEffects.None;
            container.PlayAnimation("RunStart", "RunEnd", true, false);
            Tween.By(container, duration, Tween.EaseNone, "X", amount);

            // When that tween ends, the container switches to its looping stand animation, so each
            // runner stops animating at its own finish time.
            Tween.AddEndHandlerToLastTween(container, "PlayAnimation", "StandStart", "StandEnd", true, false); 
        }

        /// <summary>
        /// Clears earlier lines, then alternates SetPortraits and Add calls so each line keeps the
        /// portraits set just before it. The first three arguments are portrait sprites and the
        /// last three are name keys. For left lines the speaker's name key sits in the first name
        /// slot, and for right lines in the second; empty strings leave the other slots blank.
        /// </summary>
        public void Dialogue1()
        {
            m_dialogueScreen.ClearAllDialogue();
            m_dialogueScreen.SetPortraits(
                "Portrait_SniperBored_Sprite", "", "",
                "LOC_ID_NAME_SNIPER_1", "", "");

            m_dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_GATELOCK_1", 0.0f, true);

            m_dialogueScreen.SetPortraits(
                "Portrait_SniperShock_Sprite", "Portrait_TurtleAngry_Sprite", "",
                "", "LOC_ID_NAME_TURTLE_1", "");

            m_dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_GATELOCK_2", 0.0f, true);

            m_dialogueScreen.SetPortraits(
                "Portrait_TankUmm_Sprite", "Portrait_TurtleAngry_Sprite", "",
                "LOC_ID_NAME_TANK_1", "", "");

            m_dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_GATELOCK_3", 0.0f, true);

            // Shows the dialogue screen for the host controller. The queued
            // CheckDialogueCompleteAction then waits for it to close.
            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        public void AnimateMegaphone()
        {
            // Starts the megaphone's looping animation. The script later stops it through
            // StopAnimation.
            m_megaphone.PlayAnimation(true, false);
        }
        public void Dialogue2()
        {
            // Clearing first stops the Dialogue1 lines from showing again in this exchange.
            m_dialogueScreen.ClearAllDialogue();

            m_dialogueScreen.SetPortraits(
                "Portrait_TankUmm_Sprite", "Portrait_RadioTalk_Sprite", "",
                "", "LOC_ID_NAME_TURTLE_1", "");

            m_dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_GATELOCK_5", 0.0f, true);
            m_dialogueScreen.SetPortraits(
                "Portrait_TankUmm_Sprite", "Portrait_TurtleTongue_Sprite", "",
                "", "LOC_ID_NAME_TURTLE_1", "");

            m_dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_GATELOCK_6", 0.0f, true);

            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
        public void Dialogue3()
        {
            // Builds the longest exchange, with the tank's portrait changing across lines while
            // the turtle answers on the right.
            m_dialogueScreen.ClearAllDialogue();

            m_dialogueScreen.SetPortraits(
                "Portrait_TankWorry_Sprite", "Portrait_SniperAimFlip_Sprite", "",
                "", "LOC_ID_NAME_SNIPER_1", "");

            m_dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_GATELOCK_8", 0.0f, true);
            m_dialogueScreen.SetPortraits(
                "Portrait_TankWorry_Sprite", "Portrait_TurtleLaugh_Sprite", "",
                "", "LOC_ID_NAME_TURTLE_1", "");

            m_dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_GATELOCK_9", 0.0f, true);

            m_dialogueScreen.SetPortraits(
                "Portrait_TankIrritated_Sprite", "Portrait_TurtleHide_Sprite", "",
                "LOC_ID_NAME_TANK_1", "", "");

            m_dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_GATELOCK_11", 0.0f, true);

            m_dialogueScreen.SetPortraits(
                "Portrait_TankIrritated_Sprite", "Portrait_TurtleLaugh_Sprite", "",
                "", "LOC_ID_NAME_TURTLE_1", "");

            m_dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_GATELOCK_12", 0.0f, true);

            // Sets the same portraits as the previous call, so the turtle speaks two lines in a
            // row with the same portraits.
            m_dialogueScreen.SetPortraits(
                "Portrait_TankIrritated_Sprite", "Portrait_TurtleLaugh_Sprite", "",
                "", "LOC_ID_NAME_TURTLE_1", "");

            m_dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_GATELOCK_13", 0.0f, true);

            m_dialogueScreen.SetPortraits(
                "Portrait_TankIrritated_Sprite", "Portrait_TurtleWorry_Sprite", "",
                "", "LOC_ID_NAME_TURTLE_1", "");

            m_dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_GATELOCK_14", 0.0f, true);

            m_dialogueScreen.SetPortraits(
                "Portrait_TankSip_Sprite", "Portrait_TurtleWorry_Sprite", "",
                "LOC_ID_NAME_TANK_1", "", "");

            m_dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_GATELOCK_15", 0.0f, true);

            m_dialogueScreen.SetPortraits(
                "Portrait_TankSip_Sprite", "Portrait_TurtleSurprise_Sprite", "",
                "", "LOC_ID_NAME_TURTLE_1", "");

            m_dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_GATELOCK_16", 0.0f, true);

            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        public void Dialogue4()
        {
            m_dialogueScreen.ClearAllDialogue();

            m_dialogueScreen.SetPortraits(
                "Portrait_TankIrritated_Sprite", "Portrait_TurtleWorry_Sprite", "",
                "", "LOC_ID_NAME_TURTLE_1", "");

            m_dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_TURTLE_GATELOCK_14", 0.0f, true);

            m_dialogueScreen.SetPortraits(
                "Portrait_TankSip_Sprite", "Portrait_TurtleWorry_Sprite", "",
                "LOC_ID_NAME_TANK_1", "", "");

            m_dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_GATELOCK_15", 0.0f, true);

            m_dialogueScreen.SetPortraits(
                "Portrait_TankSip_Sprite", "Portrait_TurtleSurprise_Sprite", "",
                "", "LOC_ID_NAME_TURTLE_1", "");

            m_dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_TURTLE_GATELOCK_16", 0.0f, true);

            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        public override void EndCutscene()
        {
            // Fades out the static in case it is still playing when the scene ends.
            StopRadioLoop();

            PlayerObj player = Game.PlayerManager.hostPlayer;
            // With no host player, or once act3Seen is set, the scene returns to the world 2 map.
            // Otherwise it plays the start-level sound and loads the Act 3 cutscene for that
            // player's controller.
            if (player != null && !player.act3Seen)
            {
                GameController.soundManager.PlayEvent("event:/SFX/Front End/Level Select/sfx_fe_lvlselect_startlvl");
                if (BrawlerScreen.musicEvent != null)
                {
                    // Only runs when a shared music event exists, so the leave_map parameter is
                    // set on that event and nothing else.
                    BrawlerScreen.musicEvent.setParameterValue("leave_map", 1.0f);
                }
                // The flag is set before LoadScreen so the flag is already on the player when the
                // Act 3 screen is loaded.
                player.loadLevelFromAct = true;
                Game.ScreenManager.LoadScreen("Cutscene_Act3", (int)player.controllerIndex);
            }
            else
            {
                Game.ScreenManager.LoadScreen(ScreenType.Map, "Map_World_02", hostControllerIndex);
            }
        }

        public override void Update(float elapsedSeconds)
        {
            // All eight footstep sounds are updated before base.Update advances the script and
            // animations.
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
            // The IsDisposed check makes a second Dispose call do nothing. The footstep sounds are
            // used without null checks, so this needs Initialize to have run.
            if (!IsDisposed)
            {
                m_sniper = null;
                m_tank = null;
                m_fighter = null;
                m_engineer = null;
                m_megaphone = null;

                m_dialogueScreen = null;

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

                // Stops the static at once, with no fade, before the field is cleared and the base
                // screen is disposed.
                StopRadioLoop(FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_radioSFXLoop = null;

                base.Dispose();
            }
        }

    }
}
