/*
 * Places a stone prop that players can walk up to and activate. Each update it centres a trigger
 * rectangle on its shadow and hands its context object to every active player standing inside;
 * that object names UnlockMonolith as the method to call. The Tag is parsed into a skill type at
 * load. On activation the stone picks a dialogue class from the Tag's suffix and runs it for the
 * activating player, schedules the found animation and first-time tutorial for the host through
 * Tween, and triggers stone achievements. Child 1 of the sprite stays hidden unless the host
 * already has a skill level above -1, and fades in during the found animation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using SpriteSystem2;
using InputSystem2;
using Tweener;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Brawler2D
{
    public class Monolith_1 : EnemyObj
    {
        #region Declarations

        protected CDGRect m_inputCheckRect;
        /// <summary>
        /// When true, players inside the trigger rectangle still receive the context object, but no
        /// input icon is requested for them.
        /// </summary>
        public bool hideDisplayInputIcon
        {
            get;
            set;
        }

        private ContextSensitiveObj m_triggerContextObj;
        /// <summary>
        /// Parsed from Tag in ConvertTag; when it equals SkillType.None, UnlockMonolith does
        /// nothing.
        /// </summary>
        private SkillType m_monolithSkillType;
        public SkillType monolithSkillType { get { return m_monolithSkillType; } }

        private Dialogue_Tutorial_Translations_01 m_promNoteTutorialDialogue;

        #endregion

        public Monolith_1(GameController game)
            : base(game, "Stone1_Outline_Container")
        {
            Name = "Monolith_Stone";
            m_objType = 160;

            // These flags make the stone a solid, jumpable prop that isn't an enemy, target or
            // weapon hit, counts toward no kill or spawn limit, drops no gold and shows no health
            // bar or arrow.
            ellipseCollidable = false;
            collidesWithCharacterTerrainBox = true;
            jumpable = true;

            killCountable = false;
            isNotEnemy = true;
            showHealthBar = false;
            rigidBody = true;
            isTargetable = false;
            weaponCollidable = false;
            spawnLimitCountable = false;
            displayArrowIndicator = false;

            LockFlip = true;

            dropsGold = false;

            m_promNoteTutorialDialogue = new Dialogue_Tutorial_Translations_01();
        }

        /// <summary>
        /// Because this is an iterator, none of this setup runs until the caller enumerates it; the
        /// setup happens before any base loading step, and each base step is passed on as one
        /// yielded null.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            m_triggerContextObj = new ContextSensitiveObj();
            // The context object holds this method's name as a string, so the string must keep
            // matching UnlockMonolith below.
            m_triggerContextObj.method1Name = "UnlockMonolith";
            m_triggerContextObj.methodObject1 = this;

            // Hidden by default; ConvertTag shows it again when the host already has the skill.
            GetChildAt(1).Opacity = 0;
            ConvertTag();

            foreach (var item in base.LoadContent()) { yield return null; }
        }

        private void ConvertTag()
        {
            // An empty or null Tag leaves the skill type at its initial value and child 1 hidden.
            if (Tag != "" && Tag != null)
            {
                // A Tag that names no SkillType member makes TryParse return false and leaves the
                // field at the enum's default value.
                Enum.TryParse<SkillType>(Tag, out m_monolithSkillType);

                PlayerObj host = Game.PlayerManager.hostPlayer;
                if (host != null && m_monolithSkillType != SkillType.None && host.GetSkillLevel(m_monolithSkillType) > -1)
                {
                    GetChildAt(1).Opacity = 1;
                }
            }
        }

        protected override void InitializeData()
        {
            // base.InitializeData runs while Name reads Hazard_SpikeTrap_Floor, and the stone's
            // own name is restored straight after, so later code sees Monolith_Stone.
            string tempName = Name;
            Name = "Hazard_SpikeTrap_Floor";
            base.InitializeData();
            Name = tempName;

            collisionEllipseWidth = 30;

            // Monolith_2 to Monolith_4 overwrite these offsets after this method returns.
            shadowYOffset = 00;
            shadowXOffset = -4;
            shadowWidth = 95;
            hasShadow = true;

            // The size is 80 by about 57.74 (46.188674 / 0.8); its position is set every frame in
            // UpdateInputCollisions.
            m_inputCheckRect = new CDGRect(00, 00, 80, 46.188674f / .8f);
        }

        public override void Update(float elapsedSeconds)
        {
            UpdateInputCollisions();
        }

        private void UpdateInputCollisions()
        {
            // Centres the rectangle horizontally on the shadow and 10 units below it; with a
            // shadow at (200, 300) it spans X 160 to 240 and Y about 281.1 to 338.9.
            m_inputCheckRect.X = shadowPosition.X - m_inputCheckRect.Width / 2;
            m_inputCheckRect.Y = shadowPosition.Y - m_inputCheckRect.Height / 2 + 10;

            PlayerManager pManager = Game.PlayerManager;
            // i holds the active count while j walks indices 0 to count - 1; each player is tested
            // by the shadow position of its current class.
            for (int i = pManager.activePlayerArray_count, j = 0; j < i; j++)
            {
                PlayerObj player = pManager.activePlayerArray[j];
                if (m_inputCheckRect.Contains(player.currentPlayerClass.shadowPosition))
                {
                    if (!hideDisplayInputIcon)
                    {
                        player.displayInputIcon = true;
                    }

                    // Each player inside gets this stone's context object, replacing whatever it
                    // held; players outside are left untouched here.
                    player.contextObj = m_triggerContextObj;
                }
            }
        }

        public void UnlockMonolith()
        {
            if (m_monolithSkillType != SkillType.None)
            {
                string tag = Tag;
                string voiceLine = "";

                string className = "";
                // The suffix picks the voice line and dialogue class: Tag Abc_PromClue gives voice
                // line Clue and class Dialogue_Abc_Monolith, while a Tag with neither suffix
                // leaves both empty, so the lookup is for Dialogue_ alone.
                if (tag.Contains("_PromClue"))
                {
                    voiceLine = "Clue";
                    className = tag.Replace("_PromClue", "_Monolith");
                }
                else if (tag.Contains("_PromNote"))
                {
                    voiceLine = "Note";
                    className = tag.Replace("_PromNote", "_Monolith");
                }

                string dialogueClassName = "Dialogue_" + className;

                //----------------- 

                PlayerObj host = Game.PlayerManager.hostPlayer;
                if (host != null)
                {
                    // The found animation runs only while the host's level for this skill is -1;
                    // it fires 0.25 s later and is named by string.
                    if (host.GetSkillLevel(m_monolithSkillType) == -1)
                    {
                        Tween.RunFunction(0.25f, this, "RunMonolithFoundAnimation", host, className);
                    }

                    if (!host.promNoteTutorialComplete)
                    {
                        // Delayed 0.5 s; RunPromNoteTutorial checks the flag again when it fires.
                        Tween.RunFunction(0.5f, this, "RunPromNoteTutorial", host);
                    }
                }

                //----------------- 

                PlayerObj contextPlayer = m_triggerContextObj.contextPlayer;
                IDialogueObj dialogueObj = null;
                // With a namespace-qualified name and no assembly, Type.GetType searches only the
                // calling assembly and the core library.
                Type dlgType = Type.GetType("Brawler2D." + dialogueClassName);
                if (dlgType != null)
                {
                    dialogueObj = Activator.CreateInstance(dlgType) as IDialogueObj;
                    // The dialogue goes to the controller of the player who activated the context
                    // object, while the animation and tutorial above target the host.
                    dialogueObj.RunDialogue(m_game, contextPlayer.controllerIndex, voiceLine);
                }
                else
                {
                    System.Console.WriteLine("Cannot run monolith dialogue. Dialogue: " + dialogueClassName + " does not exist.");
                }

                //----------------- 

                if (host != null)
                {
                    // STONE_ONE is triggered on every activation that has a host; each later
                    // achievement is triggered only when IsAchievementComplete reports it complete
                    // for the host.
                    AchievementHelper.TriggerAchievement(AchievementType.STONE_ONE);

                    if (AchievementHelper.IsAchievementComplete(host, AchievementType.STONE_SNOW))
                    {
                        AchievementHelper.TriggerAchievement(AchievementType.STONE_SNOW);
                    }

                    if (AchievementHelper.IsAchievementComplete(host, AchievementType.STONE_FOREST))
                    {
                        AchievementHelper.TriggerAchievement(AchievementType.STONE_FOREST);
                    }

                    if (AchievementHelper.IsAchievementComplete(host, AchievementType.STONE_DESERT))
                    {
                        AchievementHelper.TriggerAchievement(AchievementType.STONE_DESERT);
                    }

                    if (AchievementHelper.IsAchievementComplete(host, AchievementType.STONE_STYX))
                    {
                        AchievementHelper.TriggerAchievement(AchievementType.STONE_STYX);
                    }

                    if (AchievementHelper.IsAchievementComplete(host, AchievementType.STONE_TARTARUS))
                    {
                        AchievementHelper.TriggerAchievement(AchievementType.STONE_TARTARUS);
                    }
                }
            }
        }

        public void RunMonolithFoundAnimation(PlayerObj hostPlayer, string monolithReadName)
        {
            // Derives the stage id from the class name, so Abc_Monolith becomes Abc_MonolithRead,
            // and sets it Locked for all players.
            hostPlayer.game.PlayerManager.SetAllPlayerStageState(monolithReadName.Replace("_Monolith", "_MonolithRead"), StageState.Locked, true, false, false);

            // Fades child 1 to full opacity over 0.5 s after a 0.25 s delay.
            Tween.To(GetChildAt(1), 0.5f, Tween.EaseNone, "delay", 0.25f, "Opacity", 1);
            (Game.ScreenManager.GetScreenFromType(ScreenType.GetItem, false) as GetItemScreen).trophyType = m_monolithSkillType;
            // The GetItem screen gets its trophy type on the previous line before it is shown to
            // the host's controller.
            Game.ScreenManager.DisplayScreen(ScreenType.GetItem, (int)Game.PlayerManager.hostPlayer.controllerIndex);
        }

        public void RunPromNoteTutorial(PlayerObj hostPlayer)
        {
            // Re-checked when the delayed call fires, because the flag can change during the
            // delay; setting it on every active player keeps the tutorial from showing again.
            if (!hostPlayer.promNoteTutorialComplete)
            {
                int pCount = Game.PlayerManager.activePlayerArray_count;
                for (int i = 0; i < pCount; i++)
                {
                    Game.PlayerManager.activePlayerArray[i].promNoteTutorialComplete = true;
                }

                // Runs with an empty voice line on the host's controller.
                m_promNoteTutorialDialogue.RunDialogue(this.Game, hostPlayer.controllerIndex, "");
            }
        }

        public override void Dispose()
        {
            // The IsDisposed guard makes a second call do nothing; references are dropped before
            // base.Dispose runs.
            if (!IsDisposed)
            {
                DisposeHelper(m_triggerContextObj);
                m_triggerContextObj = null;
                m_promNoteTutorialDialogue = null;
                base.Dispose();
            }
        }
    }
}
