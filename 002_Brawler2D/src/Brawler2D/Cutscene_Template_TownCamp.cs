/*
 * Builds a campfire cutscene: Initialize looks up the fireplace and four characters by name, slows
 * their animations, marks them as pixel sprites and adds each as a light source in the first
 * global zone. It then queues a sequence in m_cutsceneLS that poses and staggers the sleepers,
 * waits, runs Dialogue1, checks the dialogue and calls EndCutscene.
 */
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Brawler2D
{
    class Cutscene_Template_TownCamp : CutsceneScreen
    {
        private BrawlerContainerObj m_sniper;
        private BrawlerContainerObj m_tank;
        private BrawlerContainerObj m_fighter;
        private BrawlerContainerObj m_engineer;

        private BrawlerSpriteObj m_fireplace;

        public Cutscene_Template_TownCamp(GameController game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            // The as casts give null when an object is missing or of another type, and the next
            // line would then throw, so the scene must hold objects with these exact names and
            // types.
            m_fireplace = GetObjByName("Fireplace") as BrawlerSpriteObj;
            m_fireplace.PlayAnimation("OnStart", "OnEnd", true, false);
            m_fireplace.AnimationSpeed = 1f/10f;

            m_sniper = GetObjByName("Sniper") as BrawlerContainerObj;
            m_fighter = GetObjByName("Fighter") as BrawlerContainerObj;
            m_tank = GetObjByName("Tank") as BrawlerContainerObj;
            m_engineer = GetObjByName("Engineer") as BrawlerContainerObj;
            m_sniper.AnimationSpeed = 1f/7f;
            m_fighter.AnimationSpeed = 1f/7f;
            m_tank.AnimationSpeed = 1f/7f;
            m_engineer.AnimationSpeed = 1f/7f;
            
            m_tank.isPixelSprite = true;
            m_engineer.isPixelSprite = true;
            m_fighter.isPixelSprite = true;
            m_sniper.isPixelSprite = true;
            m_fireplace.isPixelSprite = true;

            m_globalZones[0].AddLightSource(m_fireplace);
            m_globalZones[0].AddLightSource(m_fighter);
            m_globalZones[0].AddLightSource(m_tank);
            m_globalZones[0].AddLightSource(m_sniper);
            m_globalZones[0].AddLightSource(m_engineer);

            // The first four actions give each character the same start and end label,
            // SleepOpenStart, before the ranged SleepOpenStart-to-SleepCloseEnd animations are
            // queued.
            LogicSet.Begin(m_cutsceneLS);
            LogicSet.Add(new PlayAnimationAction(m_engineer, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_sniper, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_fighter, "SleepOpenStart", "SleepOpenStart", true, false, false));
            LogicSet.Add(new PlayAnimationAction(m_tank, "SleepOpenStart", "SleepOpenStart", true, false, false));

            LogicSet.Add(new PlayAnimationAction(m_engineer, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            // Gaps of 0.5, 0.25 and 0.1 add up to 0.85 between the engineer's and the tank's
            // ranged animations, so the four don't start together.
            LogicSet.Add(new DelayAction(0.5f));
            LogicSet.Add(new PlayAnimationAction(m_sniper, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            LogicSet.Add(new DelayAction(0.25f));
            LogicSet.Add(new PlayAnimationAction(m_fighter, "SleepOpenStart", "SleepCloseEnd", true, false, false));
            LogicSet.Add(new DelayAction(0.1f));
            LogicSet.Add(new PlayAnimationAction(m_tank, "SleepOpenStart", "SleepCloseEnd", true, false, false));

            LogicSet.Add(new DelayAction(3f));
            // Dialogue1 and EndCutscene are reached through their names as strings, so renaming
            // either method breaks the sequence; the dialogue check sits between them so
            // EndCutscene is ordered after it.
            LogicSet.Add(new RunFunctionAction(this, "Dialogue1"));
                LogicSet.Add(new CheckDialogueCompleteAction(Game));

            LogicSet.Add(new RunFunctionAction(this, "EndCutscene"));
            LogicSet.End();

            // Here base.Initialize runs after the sequence is built, while the Tartarus cutscene
            // calls it first.
            base.Initialize();
        }

        public void Dialogue1()
        {
            DialogueScreen ds = Game.ScreenManager.getDialogueScreen();
            // The screen is fetched from the ScreenManager rather than created, so it is cleared
            // before the single left-side line is queued and then shown for hostControllerIndex.
            ds.ClearAllDialogue();
            ds.SetPortraits("Portrait_FighterPJ_Sprite", "", "", "LOC_ID_NAME_FIGHTER_1", "LOC_ID_NAME_TANK_1", "");
            ds.AddLeftDialogue("LOC_ID_CUTSCENE_COLDFEET_1", 0f, true);
            
            Game.ScreenManager.DisplayScreen(ScreenType.Dialogue, hostControllerIndex);
        }
    }
}
