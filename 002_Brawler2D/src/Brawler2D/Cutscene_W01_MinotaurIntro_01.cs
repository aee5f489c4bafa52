/*
 * Plays the night-time intro in which four party members run in and talk, then a Minotaur leaps
 * in, knocks the fighter down, talks and leaps away, after which Map_World_01 is loaded.
 * Initialize fetches the five character containers from the scene and offsets their start
 * positions. It then builds the main script in m_cutsceneLS and four short per-character logic
 * sets. The main script calls back into this class's public methods by name through
 * RunFunctionAction, and each dialogue step is followed by CheckDialogueCompleteAction so the
 * script waits for the player. Update advances the fighter's hand-made knockdown arc, the footstep
 * FrameSounds and any active per-character set before the base update.
 */
using JalmeVik;
using InputSystem2;
using Tweener;
using Tweener.Ease;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    /// <summary>
    /// Most public methods here are invoked through their names as strings, by RunFunctionAction or
    /// by a tween end handler, so their names and parameter lists must stay in step with those call
    /// sites.
    /// </summary>
    class Cutscene_W01_MinotaurIntro_01 : CutsceneScreen
    {
        //Containers
        private BrawlerContainerObj m_sniper;
        private BrawlerContainerObj m_tank;
        private BrawlerContainerObj m_fighter;
        private BrawlerContainerObj m_engineer;
        private BrawlerContainerObj m_minotaur;

        //Dialogue.
        private DialogueScreen m_dialogueScreen;

        //Fake Update Physics
        private float m_fakeAccelerationY;
        /// <summary>
        /// True while the fighter's fake knockdown arc is running. KnockdownFighter sets it, and
        /// UpdatePhysics clears it once jumpAnchorOffsetY falls back to 0 or below.
        /// </summary>
        private bool m_knockdownFighter;

        //Logic sets.
        private LogicSet m_sniperRun;
        /// <summary>
        /// These four sets are built in Initialize and started by the matching public methods.
        /// Update advances each one only while it reports IsActive.
        /// </summary>
        private LogicSet m_engineerDodge;
        private LogicSet m_tankBlock;
        private LogicSet m_fighterHit;

        //Walking sound handlers
        FrameSound m_sniperWalk1;
        /// <summary>
        /// Each character gets two footstep handlers bound to different frame numbers of its run;
        /// the Minotaur has none.
        /// </summary>
        FrameSound m_sniperWalk2;

        FrameSound m_fighterWalk1;
        FrameSound m_fighterWalk2;

        FrameSound m_tankWalk1;
        FrameSound m_tankWalk2;

        FrameSound m_engineerWalk1;
        FrameSound m_engineerWalk2;

        //Minotaur jump wind handler
        FMOD.Studio.EventInstance m_minotaurWhooshSFX;

        /// <summary>
        /// Only sets the scene mood: night lighting and the cold-city night ambience event. All
        /// object setup waits for Initialize, where the scene objects are looked up.
        /// </summary>
        public Cutscene_W01_MinotaurIntro_01(GameController game): base(game)
        {
            timeOfDay = TimeOfDay.Night;
            m_ambienceEventName = "event:/SFX/Environments/City/sfx_env_coldcity_night";
        }

        /// <summary>
        /// Order matters: objects are fetched and adjusted first, then the main set, then the four
        /// sub sets, and base.Initialize runs last, once every set exists.
        /// </summary>
        public override void Initialize()
        {
            //Containers
            m_minotaur = GetObjByName("Minotaur") as BrawlerContainerObj;
            // The as casts give null instead of throwing when a named object is missing or is not
            // a BrawlerContainerObj, so the first property set below would then throw a
            // NullReferenceException.
            m_sniper = GetObjByName("Sniper") as BrawlerContainerObj;
            m_fighter = GetObjByName("Fighter") as BrawlerContainerObj;
            m_tank = GetObjByName("Tank") as BrawlerContainerObj;
            m_engineer = GetObjByName("Engineer") as BrawlerContainerObj;

            //Change run speed
            m_sniper.AnimationSpeed = 0.05f;
            m_fighter.AnimationSpeed = 0.05f;
            m_tank.AnimationSpeed = 0.05f;
            m_engineer.AnimationSpeed = 0.05f;
            m_minotaur.AnimationSpeed = 0.05f;

            // Each FrameSound pairs a container, a frame number and the generic run event. The two
            // per character are four frames apart: engineer and fighter 17/21, tank 16/20, sniper
            // 15/19.
            m_engineerWalk1 = new FrameSound(m_engineer, 17, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");
            m_engineerWalk2 = new FrameSound(m_engineer, 21, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");

            m_fighterWalk1 = new FrameSound(m_fighter, 17, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");
            m_fighterWalk2 = new FrameSound(m_fighter, 21, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");

            m_tankWalk1 = new FrameSound(m_tank, 16, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");
            m_tankWalk2 = new FrameSound(m_tank, 20, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");

            m_sniperWalk1 = new FrameSound(m_sniper, 15, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");
            m_sniperWalk2 = new FrameSound(m_sniper, 19, "event:/SFX/Characters/Generic/Movement/sfx_char_gen_move_run");

            //Souped-down pixel environment stuff
            {
                m_tank.isPixelSprite = true;
                m_engineer.isPixelSprite = true;
                m_fighter.isPixelSprite = true;
                m_sniper.isPixelSprite = true;
                m_minotaur.isPixelSprite = true;
            }

            //Characters shadow data
            {
                m_tank.hasShadow = true;
                m_fighter.hasShadow = true;
                m_engineer.hasShadow = true;
                m_sniper.hasShadow = true;
                m_minotaur.hasShadow = true;

                m_tank.shadowWidth = 50f;
                m_fighter.shadowWidth = 50f;
                m_engineer.shadowWidth = 50f;
                m_sniper.shadowWidth = 50f;

                m_tank.shadowYOffset = 28f;
                m_fighter.shadowYOffset = 32f;
                m_engineer.shadowYOffset = 28f;
                m_sniper.shadowYOffset = 20f;
                m_minotaur.shadowYOffset = 70f;

                // The Minotaur's shadow is wider (230 against 50) and shifted 25 left.
                // MinotaurJumpIn2 also places the landing shockwave from m_minotaur.shadowOffset.
                m_minotaur.shadowXOffset = -25;
                m_minotaur.shadowWidth = 230;
            }

            //Start positions.
            m_fighter.X -= 400f;
            // The party starts 400 left of its placed spot and each Run below moves it by +800, so
            // a character placed at X = 100 starts at -300 and ends at 500.
            m_tank.X -= 400f;
            m_sniper.X -= 400f;
            m_engineer.X -= 400f;
            // This +400 is partly undone by the -600 of MinotaurJumpIn, which leaves him 200 left
            // of his placed X, and then restored by the +600 of MinotaurJumpOut.
            m_minotaur.X += 400f;

            //Dialogue screen.
            m_dialogueScreen = Game.ScreenManager.getDialogueScreen();

            //Start logic.
            LogicSet.Begin(m_cutsceneLS);

            //Add logic for moving the characters to their start positions.
            LogicSet.Add(new RunFunctionAction(this, "Run", m_tank, 800f, 2.5f), SequenceType.Serial);
            // Run starts an animation and a tween and returns at once, so these calls do not wait
            // for the movement. The durations 2.5, 2.6 and 2.7 s give the three characters
            // staggered arrivals.
            LogicSet.Add(new RunFunctionAction(this, "Run", m_engineer, 800f, 2.6f), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "Run", m_fighter, 800f, 2.7f), SequenceType.Serial);
            LogicSet.Add(new DelayAction(1.5f), SequenceType.Serial);
            // Starts after the 1.5 s delay and covers the same 800 units in 2 s, faster than the
            // other three.
            LogicSet.Add(new RunFunctionAction(this, "Run", m_sniper, 800f, 2f), SequenceType.Serial);

            // Pans the camera's X over 2 s with Quad.EaseInOut, with 200 as the value handed to
            // the tween.
            LogicSet.Add(new TweenPropertyAction(Camera, 2f, Quad.EaseInOut, false, "X", 200f), SequenceType.Serial);

            //Add logic for the first set of diaLogue.
            LogicSet.Add(new DelayAction(1.0f), SequenceType.Serial);
            // Each dialogue method only fills and shows the dialogue screen. The
            // CheckDialogueCompleteAction that follows is what holds the script until the dialogue
            // is finished.
            LogicSet.Add(new RunFunctionAction(this, "Dialogue1"), SequenceType.Serial);
            LogicSet.Add(new CheckDialogueCompleteAction(Game), SequenceType.Serial);

            LogicSet.Add(new DelayAction(0.5f), SequenceType.Serial);
            // The aim sound is queued just before the sniper's attack tell animation, which plays
            // without looping ahead of Dialogue2.
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Sniper/Rifle/Aim/sfx_char_sni_x_rifle_aim", m_sniper), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(m_sniper, "Attack1ForwardTellStart", "Attack1ForwardTellEnd", false, false, false), SequenceType.Serial);
            LogicSet.Add(new DelayAction(1.0f), SequenceType.Serial);

            //Add logic for the second set of diaLogue.
            LogicSet.Add(new RunFunctionAction(this, "Dialogue2"), SequenceType.Serial);
            LogicSet.Add(new CheckDialogueCompleteAction(Game), SequenceType.Serial);

            //Minotaur jumps in.
            LogicSet.Add(new RunFunctionAction(this, "MinotaurJumpIn"), SequenceType.Serial);

            //Sniper runs away.
            LogicSet.Add(new DelayAction(0.5f), SequenceType.Serial);
            // MinotaurJumpIn starts 1 s tweens and returns, so after this 0.5 s delay the sniper
            // starts fleeing while the Minotaur is still mid-leap.
            LogicSet.Add(new RunFunctionAction(this, "SniperRun"), SequenceType.Serial);

            //Wait for sniper to run at least a bit off screen, then shake, move engineer and tank, fighter hits the ground.
            LogicSet.Add(new DelayAction(0.35f), SequenceType.Serial);
            // Marked Parallel, so the 1 s camera pan to -150 runs alongside the dodge, hit and
            // block steps instead of holding them back.
            LogicSet.Add(new TweenPropertyAction(Camera, 1f, Quad.EaseInOut, false, "X", -150), SequenceType.Parallel);

            // The engineer rolls first; 0.15 s later the fighter is hit and the tank blocks in
            // back-to-back steps. Each of these methods only starts a sub set, which Update then
            // advances.
            LogicSet.Add(new RunFunctionAction(this, "EngineerDodge"), SequenceType.Serial);
            LogicSet.Add(new DelayAction(0.15f), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "FighterHit"), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "TankBlock"), SequenceType.Serial);

            LogicSet.Add(new RunFunctionAction(this, "ShakeScreen", 0.45f, new Vector2(2f, 2f)), SequenceType.Serial);

            //Add logic for the third set of dialogue.
            LogicSet.Add(new DelayAction(2f), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "Dialogue3"), SequenceType.Serial);
            LogicSet.Add(new CheckDialogueCompleteAction(Game), SequenceType.Serial);

            //Add minotaur jump back off screen logic.
            LogicSet.Add(new DelayAction(0.5f), SequenceType.Serial);
            // The jump tell animation plays before MinotaurJumpOut starts the upward leap. The 1 s
            // delay after it matches the 1 s leap tweens, so Dialogue4 opens once he is gone.
            LogicSet.Add(new PlayAnimationAction(m_minotaur, "JumpTellStart", "JumpTellEnd", false, false, false), SequenceType.Serial);
            LogicSet.Add(new RunFunctionAction(this, "MinotaurJumpOut"), SequenceType.Serial);
            LogicSet.Add(new DelayAction(1.0f), SequenceType.Serial);

            //Add logic for the fourth set of dialogue.
            LogicSet.Add(new RunFunctionAction(this, "Dialogue4"), SequenceType.Serial);
            LogicSet.Add(new CheckDialogueCompleteAction(Game), SequenceType.Serial);

            //Close cutscene.
            LogicSet.Add(new RunFunctionAction(this, "EndCutscene"), SequenceType.Serial);

            // Add goes to the set most recently begun through the static Begin, so each sub set
            // below needs its own Begin and End pair.
            LogicSet.End();

            //Sniper
            m_sniperRun = new LogicSet(GetType().ToString() + ":m_sniperRun");
            LogicSet.Begin(m_sniperRun);

            // The sniper flips to face left, runs 150 units left over 0.5 s, then unflips and
            // stands. The flip is reset so the stand faces the original way.
            LogicSet.Add(new ChangePropertyAction(m_sniper, "Flip", SpriteEffects.FlipHorizontally), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(m_sniper, "RunStart", "RunEnd", true, false, false), SequenceType.Serial);
            LogicSet.Add(new TweenPropertyAction(m_sniper, 0.5f, Tween.EaseNone, false, "X", -150), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(m_sniper, "Flip", SpriteEffects.None), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(m_sniper, "StandStart", "StandEnd", true, false, false), SequenceType.Serial);

            LogicSet.End();

            //Engineer
            m_engineerDodge = new LogicSet(GetType().ToString() + ":m_engineerDodge");
            LogicSet.Begin(m_engineerDodge);

            // Same shape as the sniper's set, but a faster dodge roll: 150 units in 0.25 s, with
            // the roll sound fired at the start.
            LogicSet.Add(new ChangePropertyAction(m_engineer, "Flip", SpriteEffects.FlipHorizontally), SequenceType.Serial);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Engineer/Roll/sfx_char_eng_a_roll_normal", m_engineer), SequenceType.Serial);

            LogicSet.Add(new PlayAnimationAction(m_engineer, "DodgeStart", "DodgeEnd", true, false, false), SequenceType.Serial);
            LogicSet.Add(new TweenPropertyAction(m_engineer, 0.25f, Tween.EaseNone, false, "X", -150), SequenceType.Serial);
            LogicSet.Add(new ChangePropertyAction(m_engineer, "Flip", SpriteEffects.None), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(m_engineer, "StandStart", "StandEnd", true, false, false), SequenceType.Serial);

            LogicSet.End();
            
            //Tank
            m_tankBlock = new LogicSet(GetType().ToString() + ":m_tankBlock");
            LogicSet.Begin(m_tankBlock);

            // The shield stance plays before and after the push. The -150 X tween is marked
            // Parallel, so the second stance call is not held back by the 0.25 s slide.
            LogicSet.Add(new PlayAnimationAction(m_tank, "StandShieldStart", "StandShieldEnd", true, false, false), SequenceType.Serial);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Tank/Shield/Blocking/sfx_char_tank_y_shield_up", m_tank), SequenceType.Serial);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Tank/Shield/Blocking/sfx_char_tank_y_shield_block", m_tank), SequenceType.Serial);

            LogicSet.Add(new TweenPropertyAction(m_tank, 0.25f, Tween.EaseNone, false, "X", -150), SequenceType.Parallel);
            LogicSet.Add(new PlayAnimationAction(m_tank, "StandShieldStart", "StandShieldEnd", true, false, false), SequenceType.Serial);

            LogicSet.End();

            //Fighter
            m_fighterHit = new LogicSet(GetType().ToString() + ":m_fighterHit");
            LogicSet.Begin(m_fighterHit);

            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_melee_1", m_fighter), SequenceType.Serial);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/Vocalizations/Characters/Fighter/Efforts/vox_char_ftr_hit", m_fighter), SequenceType.Serial);

            // KORisingStart is passed as both start and end label, so only that one label is used
            // while the fighter rises.
            LogicSet.Add(new PlayAnimationAction(m_fighter, "KORisingStart", "KORisingStart", true, false, false), SequenceType.Serial);
            // KnockdownFighter starts the fake arc and an X tween of -225 over t = 225 / 283.33334
            // ≈ 0.794 s.
            LogicSet.Add(new RunFunctionAction(this, "KnockdownFighter", 225f, 283.33334f), SequenceType.Serial);

            //6 / 17 second.
            LogicSet.Add(new DelayAction(0.3529412f), SequenceType.Serial);
            // The two 6/17 s (≈ 0.353 s) delays put KOFalling at about 0.353 s and the landing
            // sound with KODown at about 0.706 s after the arc starts. The fake arc itself lasts
            // about 0.794 s.
            LogicSet.Add(new PlayAnimationAction(m_fighter, "KOFallingStart", "KOFallingEnd", true, false, false), SequenceType.Serial);

            //Contact once again.
            LogicSet.Add(new DelayAction(0.3529412f), SequenceType.Serial);
            LogicSet.Add(new PlayEventAction(GameController.soundManager, "event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_knockup_land", m_fighter), SequenceType.Serial);
            LogicSet.Add(new PlayAnimationAction(m_fighter, "KODownStart", "KODownEnd", true, false, false), SequenceType.Serial);

            LogicSet.End();

            // Runs after all five logic sets are built.
            base.Initialize();
        }

        /// <summary>
        /// Starts the container's looping run animation and tweens X by amount over duration
        /// seconds with no easing. It then hooks an end handler so the container switches to its
        /// looping stand animation when the tween ends. The handler goes on the last tween created,
        /// so no other tween may be started between the By and AddEndHandlerToLastTween calls.
        /// </summary>
        public void Run(ContainerObj container, float amount, float duration)
        {
            container.PlayAnimation("RunStart", "RunEnd", true, false);
            Tween.By(container, duration, Tween.EaseNone, "X", amount);
            Tween.AddEndHandlerToLastTween(container, "PlayAnimation", "StandStart", "StandEnd", true, false);

        }

        /// <summary>
        /// Clears any queued lines, then queues two left-side Tank lines, each preceded by the
        /// SetPortraits call it is shown with. DisplayScreen then brings up the dialogue screen for
        /// the host controller.
        /// </summary>
        public void Dialogue1()
        {
            m_dialogueScreen.ClearAllDialogue();

            m_dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            m_dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRONEW_1", 0, true);

            m_dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            m_dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRONEW_2", 0, true);

            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Queues a single sniper line with the aiming portrait, then shows the screen.
        /// </summary>
        public void Dialogue2()
        {
            m_dialogueScreen.ClearAllDialogue();

            m_dialogueScreen.SetPortraits("Portrait_SniperAim_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
            m_dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRONEW_3", 0, true);

            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Stores the whoosh event instance so MinotaurJumpIn2 can stop it. The Minotaur starts
        /// 1000 up on jumpAnchorOffsetY, and both X and that offset are tweened over 1 s.
        /// </summary>
        public void MinotaurJumpIn()
        {
            //Play the sound.
            m_minotaurWhooshSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Minotaur/sfx_boss_minotaur_leap_whoosh", m_minotaur);
            
            //He comes in.
            m_minotaur.PlayAnimation("JumpDownStart", "JumpDownStart", false, false);
            m_minotaur.jumpAnchorOffsetY = 1000;

            Tween.By(m_minotaur, 1.00f, Tween.EaseNone, "X", -600);
            Tween.To(m_minotaur, 1.00f, Tween.EaseNone, "jumpAnchorOffsetY", 0);
            // Attached to the jumpAnchorOffsetY tween, the last one created. Both tweens last 1 s,
            // so MinotaurJumpIn2 runs as he touches down.
            Tween.AddEndHandlerToLastTween(this, "MinotaurJumpIn2");
        }

        /// <summary>
        /// Runs on landing: it stops the whoosh, spawns a shockwave at the Minotaur's shadow point,
        /// plays the land animation and then the stand loop, and shakes the screen. The land sound
        /// replaces the whoosh in m_minotaurWhooshSFX, so Dispose later stops the land event, not
        /// the whoosh.
        /// </summary>
        public void MinotaurJumpIn2()
        {
            //Stop the jump sound.
            GameController.soundManager.StopEvent(m_minotaurWhooshSFX);

            //Hit shockwave.
            BrawlerSpriteObj shockWave = Game.SpriteManager.GetLayeredSprite("Projectile_GiantBrute_ShockwaveLarge");
            shockWave.Position = m_minotaur.Position + m_minotaur.shadowOffset;
            shockWave.Scale = new Vector2(2f, 0.75471693f);
            shockWave.lockLayer = true;
            shockWave.Layer = 0;
            shockWave.PlayAnimation(false, false);

            // After the land range finishes, PlayAnimation is called on the Minotaur with the
            // stand range and looping on, so he returns to an idle loop.
            m_minotaur.PlayAnimationThenFunction("JumpLandStart", "JumpLandExit", m_minotaur, "PlayAnimation", "StandStart", "StandEnd", true, false);
            m_minotaurWhooshSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Minotaur/sfx_boss_minotaur_land", m_minotaur);
            ShakeScreen(0.5f, Vector2.One);
        }

        /// <summary>
        /// Starts the sniper sub set inside a NetScope&lt;Forced&gt;, which the using disposes as
        /// soon as Execute returns. Update advances the set afterwards while it is active.
        /// </summary>
        public void SniperRun()
        {
            using (new NetScope<Forced>())
                m_sniperRun.Execute();
        }

        /// <summary>
        /// Spawns a hit effect at the fighter's position at scale 2, then starts the fighter sub
        /// set the same way SniperRun does.
        /// </summary>
        public void FighterHit()
        {
            SpriteObj hitEffect = Game.SpriteManager.GetLayeredSprite("EnemyHitEffect_Sprite");
            hitEffect.Position = m_fighter.Position;
            hitEffect.PlayAnimation(false, false);
            hitEffect.Scale = new Vector2(2f, 2f);
            using (new NetScope<Forced>())
                m_fighterHit.Execute();
        }

        /// <summary>
        /// Same as FighterHit, but centred on the tank and starting the block set.
        /// </summary>
        public void TankBlock()
        {
            SpriteObj hitEffect = Game.SpriteManager.GetLayeredSprite("EnemyHitEffect_Sprite");
            hitEffect.Position = m_tank.Position;
            hitEffect.PlayAnimation(false, false);
            hitEffect.Scale = new Vector2(2f, 2f);
            using (new NetScope<Forced>())
                m_tankBlock.Execute();
        }

        /// <summary>
        /// Only starts the engineer's dodge set; unlike the hit and block steps, no hit effect is
        /// spawned.
        /// </summary>
        public void EngineerDodge()
        {
            using (new NetScope<Forced>())
                m_engineerDodge.Execute();
        }

        /// <summary>
        /// Queues the confrontation. Minotaur lines go on the right, with the Minotaur name in the
        /// fifth SetPortraits slot. Tank and Fighter lines go on the left, with their name in the
        /// fourth slot, while the other side's portrait stays set.
        /// </summary>
        public void Dialogue3()
        {
            m_dialogueScreen.ClearAllDialogue();

            m_dialogueScreen.SetPortraits("", "Portrait_MinotaurTalk_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            m_dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRONEW_4", 0, true);

            m_dialogueScreen.SetPortraits("", "Portrait_MinotaurArm_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            m_dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRONEW_5", 0, true);

            m_dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_MinotaurArm_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            m_dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRONEW_6", 0, true);

            m_dialogueScreen.SetPortraits("Portrait_TankTalk_Sprite", "Portrait_MinotaurLaugh_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            m_dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRONEW_7", 0, true);

            m_dialogueScreen.SetPortraits("Portrait_FighterAngry_Sprite", "Portrait_MinotaurLaugh_Sprite", "", "LOC_ID_NAME_FIGHTER_1", "", "");
            m_dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRONEW_9", 0, true);

            m_dialogueScreen.SetPortraits("Portrait_FighterAngry_Sprite", "Portrait_MinotaurTalk_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            m_dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRONEW_10", 0, true);

            m_dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_MinotaurTalk_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            m_dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRONEW_11", 0, true);

            m_dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_MinotaurLaugh_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            m_dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRONEW_12", 0, true);

            m_dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_MinotaurTalk_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            m_dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRONEW_13", 0, true);

            m_dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_MinotaurBack_Sprite", "", "", "LOC_ID_NAME_MINOTAUR_1", "");
            m_dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRONEW_14", 0, true);

            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Mirrors MinotaurJumpIn. It plays the leap and effort sounds without keeping their
        /// instances, and tweens X by +600 and jumpAnchorOffsetY up to 1000 over 1 s. No end
        /// handler is attached, so nothing runs when the leap ends.
        /// </summary>
        public void MinotaurJumpOut()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Minotaur/sfx_boss_minotaur_leap", m_minotaur);
            GameController.soundManager.PlayEvent("event:/Vocalizations/Enemies/Bosses/MinotaurBoss/Efforts/vox_boss_minotaur_effort_small", m_minotaur);

            m_minotaur.PlayAnimation("JumpUpStart", "JumpUpStart", false, false);

            Tween.By(m_minotaur, 1.00f, Tween.EaseNone, "X", 600);
            Tween.To(m_minotaur, 1.00f, Tween.EaseNone, "jumpAnchorOffsetY", 1000);
        }

        /// <summary>
        /// Queues three Tank lines that differ only in portrait and text key.
        /// </summary>
        public void Dialogue4()
        {
            m_dialogueScreen.ClearAllDialogue();

            m_dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            m_dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRONEW_15", 0, true);

            m_dialogueScreen.SetPortraits("Portrait_TankStern_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            m_dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRONEW_17", 0, true);

            m_dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "", "", "LOC_ID_NAME_TANK_1", "", "");
            m_dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_MINOTAUR_INTRONEW_18", 0, true);

            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Called by the last step of the main set; it loads the first world map for the host
        /// controller.
        /// </summary>
        public override void EndCutscene()
        {
            Game.ScreenManager.LoadScreen("Map_World_01", hostControllerIndex);
        }

        /// <summary>
        /// UpdatePhysics runs first, so the fighter's height is current before anything else this
        /// frame. The four sub sets are updated only while IsActive, and base.Update comes last.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            UpdatePhysics(elapsedSeconds);

            m_sniperWalk1.Update(elapsedSeconds);
            m_sniperWalk2.Update(elapsedSeconds);

            m_engineerWalk1.Update(elapsedSeconds);
            m_engineerWalk2.Update(elapsedSeconds);

            m_tankWalk1.Update(elapsedSeconds);
            m_tankWalk2.Update(elapsedSeconds);

            m_fighterWalk1.Update(elapsedSeconds);
            m_fighterWalk2.Update(elapsedSeconds);

            if (m_fighterHit.IsActive)
            {
                m_fighterHit.Update(elapsedSeconds);
            }

            if (m_engineerDodge.IsActive)
            {
                m_engineerDodge.Update(elapsedSeconds);
            }

            if (m_tankBlock.IsActive)
            {
                m_tankBlock.Update(elapsedSeconds);
            }

            if (m_sniperRun.IsActive)
            {
                m_sniperRun.Update(elapsedSeconds);
            }

            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// Steps the fake knockdown arc once per frame. m_fakeAccelerationY acts as a vertical
        /// velocity that gravity increases each frame, and the anchor offset moves by minus that
        /// velocity. Starting from -g·t/2 (see KnockdownFighter) with positive Gravity.Y, the
        /// offset follows g·τ(t-τ)/2: it rises until t/2 and falls back to 0 at about t.
        /// </summary>
        private void UpdatePhysics(float elapsedSeconds)
        {
            if (m_knockdownFighter)
            {
                m_fakeAccelerationY += Game.PhysicsManager.Gravity.Y * elapsedSeconds;

                //Move container anchor.
                m_fighter.jumpAnchorOffsetY -= m_fakeAccelerationY * elapsedSeconds;
            }

            //Check if this puncher has hit the floor.
            if (m_fighter.jumpAnchorOffsetY <= 0f && m_knockdownFighter)
            {
                //Stop movement.
                m_knockdownFighter = false;
                // Both values are reset so the next KnockdownFighter starts from rest and a frame
                // that overshoots past 0 does not leave the fighter below the floor.
                m_fakeAccelerationY = 0f;
                m_fighter.jumpAnchorOffsetY = 0f;
            }
        }

        /// <summary>
        /// Sets up the fake arc. v0 is read right after the offset is zeroed, so it is 0, and the
        /// starting rate is -a·t with a = Gravity.Y / 2. With 225 and 283.33334, t ≈ 0.794 s, so
        /// the flight in UpdatePhysics lasts about as long as the -225 X tween started here. The
        /// actual landing is when UpdatePhysics sees an offset of 0 or below, which frame steps can
        /// shift slightly.
        /// </summary>
        public void KnockdownFighter(float jumpDistance, float speed)
        {
            m_knockdownFighter = true;
            m_fighter.jumpAnchorOffsetY = 0f;

            float v0 = m_fighter.jumpAnchorOffsetY;
            float a = Game.PhysicsManager.Gravity.Y *  0.5f;
            float t = jumpDistance / speed;
            m_fakeAccelerationY = v0 / t - a * t;

            Tween.By(m_fighter, t, Tween.EaseNone, "X", -jumpDistance);
        }

        /// <summary>
        /// Guarded by IsDisposed, so repeated calls skip this body once it is set. The sub sets are
        /// disposed and nulled, the FrameSounds are disposed, and the Minotaur event instance
        /// stored last is stopped before base.Dispose.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_sniper = null;
                m_tank = null;
                m_fighter = null;
                m_engineer = null;
                m_minotaur = null;

                m_dialogueScreen = null;
                // Only the Dispose call is guarded by the null check; the field is set to null
                // either way.
                if (m_sniperRun != null) m_sniperRun.Dispose(); m_sniperRun = null;
                if (m_engineerDodge != null) m_engineerDodge.Dispose(); m_engineerDodge = null;
                if (m_tankBlock != null) m_tankBlock.Dispose(); m_tankBlock = null;
                if (m_fighterHit != null) m_fighterHit.Dispose(); m_fighterHit = null;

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

                // This stops the land sound started in MinotaurJumpIn2, or the whoosh if the
                // landing never ran.
                GameController.soundManager.StopEvent(m_minotaurWhooshSFX);
                m_minotaurWhooshSFX = null;

                base.Dispose();
            }
        }
    }
}
