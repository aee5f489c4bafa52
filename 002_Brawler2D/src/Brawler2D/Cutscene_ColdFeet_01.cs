/*
 * Plays a scripted scene of four sleeping characters around a fireplace who wake up one by one and
 * talk, then hands control to the first level or the base cutscene exit. Initialize looks up the
 * scene objects by name and sets their animation speed and pixel-sprite flag. It registers them as
 * light sources and then fills m_cutsceneLS with an ordered list of animation, delay,
 * function-call and dialogue-check actions. Those function calls reach the public methods below by
 * their string names. The shout methods pop an icon above a character, and each Dialogue method
 * queues portrait-and-line pairs on the shared dialogue screen. EndCutscene decides where play
 * goes next.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Tweener;
using Tweener.Ease;
using JalmeVik;

namespace Brawler2D
{
    class Cutscene_ColdFeet_01 : CutsceneScreen
    {
        /// <summary>
        /// The four character containers are found by name in Initialize and then driven by the
        /// action sequence; the shout methods read their Position to place icons.
        /// </summary>
        private BrawlerContainerObj m_sniper;
        private BrawlerContainerObj m_tank;
        private BrawlerContainerObj m_fighter;
        private BrawlerContainerObj m_engineer;
        private BrawlerSpriteObj m_fireplace;

        public Cutscene_ColdFeet_01(GameController game)
            : base(game)
        {
            // Set in the constructor, so the inherited flag already holds by the time Initialize
            // runs on this object.
            hasGlobalFade = true;
        }

        public override void Initialize()
        {
            // The "as" cast gives null if the scene has no object with this name or it is of
            // another type, and the next line would then throw a NullReferenceException; the same
            // holds for the four lookups below.
            m_fireplace = GetObjByName("Fireplace") as BrawlerSpriteObj;
            m_fireplace.PlayAnimation("OnStart", "OnEnd", true, false);
            m_fireplace.AnimationSpeed = 0.1f;

            m_sniper = GetObjByName("Sniper") as BrawlerContainerObj;
            m_fighter = GetObjByName("Fighter") as BrawlerContainerObj;
            m_tank = GetObjByName("Tank") as BrawlerContainerObj;
            m_engineer = GetObjByName("Engineer") as BrawlerContainerObj;

            // All four characters get the same speed, 0.5 / 3.5 ≈ 0.143, so their sleep animations
            // advance at one shared rate.
            m_sniper.AnimationSpeed = 0.5f / 3.5f;
            m_fighter.AnimationSpeed = 0.5f / 3.5f;
            m_tank.AnimationSpeed = 0.5f / 3.5f;
            m_engineer.AnimationSpeed = 0.5f / 3.5f;

            // Every object looked up above gets this flag, including the fireplace.
            m_tank.isPixelSprite = true;
            m_engineer.isPixelSprite = true;
            m_fighter.isPixelSprite = true;
            m_sniper.isPixelSprite = true;
            m_fireplace.isPixelSprite = true;

            // The fireplace and all four characters go into the first global zone as light
            // sources; this must come after the lookups, or null would be passed.
            m_globalZones[0].AddLightSource(m_fireplace);
            m_globalZones[0].AddLightSource(m_fighter);
            m_globalZones[0].AddLightSource(m_tank);
            m_globalZones[0].AddLightSource(m_sniper);
            m_globalZones[0].AddLightSource(m_engineer);

            // Actions added between Begin and End form the cutscene sequence in m_cutsceneLS, in
            // the exact order of these Add calls.
            LogicSet.Begin(m_cutsceneLS);
            // With start and end both set to "SleepOpenStart", these first four calls pin each
            // character to that single label before any of them plays the full sleep range.
            LogicSet.Add(new PlayAnimationAction(m_engineer, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_sniper, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_fighter, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_tank, "SleepOpenStart", "SleepOpenStart", true, false, false));
            // Staggered by the delays in between, the full SleepOpenStart-to-SleepCloseEnd range
            // starts at about 0 s for the engineer, 0.5 s for the sniper, 0.75 s for the fighter
            // and 0.85 s for the tank, so the four do not move in unison.
            LogicSet.Add(new PlayAnimationAction(m_engineer, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new PlayAnimationAction(m_sniper, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            LogicSet.Add(new DelayAction(0.25f));
            LogicSet.Add(new PlayAnimationAction(m_fighter, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            LogicSet.Add(new DelayAction(0.1f));
            LogicSet.Add(new PlayAnimationAction(m_tank, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            // A 3 second pause of everyone sleeping before the fighter is the first to react.
            LogicSet.Add(new DelayAction(3f));
            // The method is named by string, so "CharacterWakes" must stay a public method whose
            // parameters are (character, duration, flip); here the fighter gets an alert icon for
            // 1 s, placed to its right because flip is false.
            LogicSet.Add(new RunFunctionAction(this, "CharacterWakes", m_fighter, 1f, false));
            LogicSet.Add(new DelayAction(1.2f));
            LogicSet.Add(new RunFunctionAction(this, "Dialogue1"));
            // Every Dialogue call in this sequence is followed by a CheckDialogueCompleteAction
            // before the next delay; new dialogue steps keep that same pairing.
            LogicSet.Add(new CheckDialogueCompleteAction(Game));
            LogicSet.Add(new DelayAction(1f));
            LogicSet.Add(new RunFunctionAction(this, "CharacterWakes", m_tank, 1f, false));
            LogicSet.Add(new DelayAction(1.2f));
            LogicSet.Add(new RunFunctionAction(this, "Dialogue2"));
            LogicSet.Add(new CheckDialogueCompleteAction(Game));
            LogicSet.Add(new DelayAction(0.25f));
            // The ellipsis icon stays on the tank for 1.5 s, inside the 2 s delay that follows,
            // before Dialogue3 is queued.
            LogicSet.Add(new RunFunctionAction(this, "CharacterEllipsis", m_tank, 1.5f, false));
            LogicSet.Add(new DelayAction(2f));
            LogicSet.Add(new RunFunctionAction(this, "Dialogue3"));
            LogicSet.Add(new CheckDialogueCompleteAction(Game));
            LogicSet.Add(new DelayAction(1f));
            LogicSet.Add(new RunFunctionAction(this, "CharacterEllipsis", m_fighter, 2f, false));
            LogicSet.Add(new DelayAction(2.5f));
            LogicSet.Add(new RunFunctionAction(this, "Dialogue4"));
            LogicSet.Add(new CheckDialogueCompleteAction(Game));
            LogicSet.Add(new DelayAction(1f));
            LogicSet.Add(new RunFunctionAction(this, "Dialogue5"));
            LogicSet.Add(new CheckDialogueCompleteAction(Game));
            LogicSet.Add(new DelayAction(0f));
            // EndCutscene is the final action, reached only after Dialogue5's check, and it picks
            // between the level load and the base exit.
            LogicSet.Add(new RunFunctionAction(this, "EndCutscene"));
            LogicSet.End();

            base.Initialize();
        }

        /// <summary>
        /// Pops a shout icon beside a character and stops its animation after duration seconds.
        /// With flip false the icon sits 60 px right and 20 px up of the character; with flip true
        /// it is mirrored and sits 70 px left. Example: a character at (400, 300), unflipped, gives
        /// an icon at (460, 280).
        /// </summary>
        public void CharacterWakes(ContainerObj character, float duration, bool flip)
        {
            BrawlerSpriteObj alertShout = Game.SpriteManager.GetLayeredSprite("UI_ShoutPlayerAlert");
            // The icon starts at zero scale, and the tween below grows both axes to 1 over 0.25 s
            // with a bounce ease-out, so it pops into view.
            alertShout.Scale = Vector2.Zero;
            alertShout.PlayAnimation(true, false);
            if (!flip)
            {
                alertShout.Flip = Microsoft.Xna.Framework.Graphics.SpriteEffects.None;
                alertShout.Position = character.Position + new Vector2(60f, -20f);
            }
            else
            {
                alertShout.Flip = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally;
                alertShout.Position = character.Position + new Vector2(-70f, -20f);
            }
            Tween.To(alertShout, 0.25f, Bounce.EaseOut, "ScaleX", 1f, "ScaleY", 1f);
            // After duration seconds, Tweener calls the sprite's StopAnimation by name; nothing in
            // this method hides the sprite or hands it back to the SpriteManager.
            Tween.RunFunction(duration, alertShout, "StopAnimation");
        }

        /// <summary>
        /// Same placement, pop-in tween and timed stop as CharacterWakes, but with the ellipsis
        /// shout sprite.
        /// </summary>
        public void CharacterEllipsis(ContainerObj character, float duration, bool flip)
        {
            BrawlerSpriteObj ellipsisShout = Game.SpriteManager.GetLayeredSprite("UI_ShoutPlayerEllipsis");
            ellipsisShout.Scale = Vector2.Zero;
            ellipsisShout.PlayAnimation(true, false);
            if (!flip)
            {
                ellipsisShout.Flip = Microsoft.Xna.Framework.Graphics.SpriteEffects.None;
                ellipsisShout.Position = character.Position + new Vector2(60f, -20f);
            }
            else
            {
                ellipsisShout.Flip = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally;
                ellipsisShout.Position = character.Position + new Vector2(-70f, -20f);
            }
            Tween.To(ellipsisShout, 0.25f, Bounce.EaseOut, "ScaleX", 1f, "ScaleY", 1f);
            Tween.RunFunction(duration, ellipsisShout, "StopAnimation");
        }

        /// <summary>
        /// Same placement, pop-in tween and timed stop as CharacterWakes, but with the
        /// question-mark shout sprite.
        /// </summary>
        public void CharacterConfused(ContainerObj character, float duration, bool flip)
        {
            BrawlerSpriteObj questShout = Game.SpriteManager.GetLayeredSprite("UI_ShoutPlayerQuestion");
            questShout.Scale = Vector2.Zero;
            questShout.PlayAnimation(true, false);
            if (!flip)
            {
                questShout.Flip = Microsoft.Xna.Framework.Graphics.SpriteEffects.None;
                questShout.Position = character.Position + new Vector2(60f, -20f);
            }
            else
            {
                questShout.Flip = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally;
                questShout.Position = character.Position + new Vector2(-70f, -20f);
            }
            Tween.To(questShout, 0.25f, Bounce.EaseOut, "ScaleX", 1f, "ScaleY", 1f);
            Tween.RunFunction(duration, questShout, "StopAnimation");
        }

        /// <summary>
        /// Each Dialogue method follows one pattern: fetch the shared dialogue screen, clear it,
        /// queue one or more SetPortraits plus Add*Dialogue pairs, then display it for the host
        /// controller.
        /// </summary>
        public void Dialogue1()
        {
            DialogueScreen dialogueScreen = Game.ScreenManager.getDialogueScreen();
            // Clearing first keeps lines queued by an earlier Dialogue method from showing again
            // on the shared screen.
            dialogueScreen.ClearAllDialogue();

            // The first three arguments are portrait sprite names and the last three are name
            // keys; the speaker's name sits in the slot for its side, index 3 for a left line and
            // index 4 for a right line.
            dialogueScreen.SetPortraits("", "Portrait_FighterShock_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_1");

            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        public void Dialogue2()
        {
            DialogueScreen dialogueScreen = Game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            // SetPortraits is called before each line, so every line carries its own expression
            // and speaker name even when the portraits repeat.
            dialogueScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_FighterShock_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_2");

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_FighterShock_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_3");

            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        public void Dialogue3()
        {
            DialogueScreen dialogueScreen = Game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_FighterShock_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_4");

            // The right portrait switches from the fighter to the engineer here, and the name key
            // moves to the right slot for this one right-side line.
            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_EngineerRead_Sprite", "", "", "LOC_ID_NAME_ENGINEER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_5");

            dialogueScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_6");

            dialogueScreen.SetPortraits("Portrait_TankWorry_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_7");

            dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_8");

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_EngineerRead_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_9");

            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        public void Dialogue4()
        {
            DialogueScreen dialogueScreen = Game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            dialogueScreen.SetPortraits("Portrait_TankUmm_Sprite", "Portrait_FighterThink_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_11");

            dialogueScreen.SetPortraits("Portrait_TankIrritated_Sprite", "Portrait_FighterThink_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_12");

            dialogueScreen.SetPortraits("Portrait_TankSurprise_Sprite", "Portrait_FighterThink_Sprite", "", "LOC_ID_NAME_TANK_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_13");

            dialogueScreen.SetPortraits("Portrait_TankSurprise_Sprite", "Portrait_FighterHappy_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "");
            dialogueScreen.AddRightDialogue("LOC_ID_CUTSCENE_COLDFEET_NEW_14");

            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        public void Dialogue5()
        {
            DialogueScreen dialogueScreen = Game.ScreenManager.getDialogueScreen();
            dialogueScreen.ClearAllDialogue();

            // The fade is started before the last line is queued and the screen is shown, so it
            // runs while this final dialogue is on screen.
            FadeScreen(2f, 1f, 0f);

            dialogueScreen.SetPortraits("Portrait_SniperBored_Sprite", "", "", "LOC_ID_NAME_SNIPER_1", "", "");
            dialogueScreen.AddLeftDialogue("LOC_ID_CUTSCENE_COLDFEET_15");

            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }

        /// <summary>
        /// Ends the scene in one of two ways. On a host player's first run, it marks the intro
        /// complete and loads the first level directly. Otherwise it defers to the base cutscene
        /// exit.
        /// </summary>
        public override void EndCutscene()
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;
            // A null host player, or one whose intro is already complete, takes the base
            // EndCutscene path.
            if (player != null && player.newGameIntroComplete == false)
            {
                // The flag is set before the level load, so any later run of this cutscene for the
                // same player takes the base exit path.
                player.newGameIntroComplete = true;
                Game.ScreenManager.LoadScreen("Level_W01_01", hostControllerIndex);
            }
            else
                base.EndCutscene();
        }
    }
}
