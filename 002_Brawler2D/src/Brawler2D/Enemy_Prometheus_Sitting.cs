/*
 * A seated figure that players can talk to and hit but that is not treated as an enemy. Each
 * update, while it can be hit and is not knocked down, it centres a rectangle on its shadow and
 * gives the talk context object to every active player standing inside. That context object calls
 * back into RunDialogue, which plays the dialogue picked in InitializeData from the screen type.
 * Hits that pass local and network checks deal fixed damage and are counted. On the eighth hit in
 * Level_W99_Interlude_03, RunEnd hides this sprite and starts a timed knockdown, get-up and float
 * sequence on a separate container, ending with ChooseNone on the arena screen.
 */
using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;
using SpriteSystem2;

namespace Brawler2D
{
    public class Enemy_Prometheus_Sitting : EnemyObj
    {
        /// <summary>
        /// Incremented by HitPrometheus after each accepted hit and compared against 8.
        /// </summary>
        private int m_timesHit;
        /// <summary>
        /// Sized in InitializeData and recentred on the shadow on every input check.
        /// </summary>
        private CDGRect m_inputCheckRect;
        private ContextSensitiveObj m_talkContextObj;
        private IDialogueObj m_dialogue;
        private bool m_knockedDown;
        /// <summary>
        /// Set by RunEnd so later hits cannot start the ending again; cleared in InitializeData.
        /// </summary>
        private bool alreadyRun;

        public Enemy_Prometheus_Sitting(GameController game)
           : base(game, "Camp_Prometheus_Container")
        {
            this.Name = "Hazard_SpikeTrap_Floor";
            m_objType = 99;
            this.ellipseCollidable = false;
            this.collidesWithCharacterTerrainBox = true;
            this.jumpable = true;
            this.killCountable = false;
            this.isNotEnemy = true;
            this.showHealthBar = false;
            this.rigidBody = true;
            this.spawnLimitCountable = false;
            this.displayArrowIndicator = false;
            this.LockFlip = true;
            this.dropsGold = false;
            m_hitEvent = "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_hit";
        }

        public override IEnumerable<object> LoadContent()
        {
            // The spritesheet loads as a coroutine, yielding once per step so the work is spread
            // over frames; its path is registered only after loading finishes.
            foreach (object item in SpriteLibrary.LoadSpritesheetCoro(this.Game.disposableContent, "art//enemies//boss_prometheus_spritesheet"))
            {
                yield return null;
            }
            Game.ScreenManager.AddLoadedSpritesheetPath("art//enemies//boss_prometheus_spritesheet");

            // Names RunDialogue on this instance as the context object's first method, which is
            // how a player's interaction reaches RunDialogue.
            m_talkContextObj = new ContextSensitiveObj();
            m_talkContextObj.method1Name = "RunDialogue";
            m_talkContextObj.methodObject1 = this;

            foreach (object item in base.LoadContent())
            {
                yield return null;
            }
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            this.collisionEllipseWidth = 30;
            shadowYOffset = 10;
            hasShadow = false;
            alreadyRun = false;

            m_inputCheckRect = new CDGRect(0, 0, 100, 47.735847f);
            this.PlayAnimation("IdleStart", "IdleEnd");

            // The dialogue is only chosen when a screen manager exists: a Camp_Base arena gets the
            // hint dialogue, and any other screen gets the choice dialogue.
            if (Game.ScreenManager != null)
            {
                if (Game.ScreenManager.arenaScreen is Camp_Base)
                {
                    m_dialogue = new Dialogue_Hint_W01_PromClue_01();
                }
                else
                {
                    m_dialogue = new Dialogue_ChoosePrometheus_01();
                }
            }
        }

        public override void Update(float elapsedSeconds)
        {
            // The input check runs before the base update.
            UpdateInputCollisions();
            base.Update(elapsedSeconds);
        }

        private void UpdateInputCollisions()
        {
            if (this.weaponCollidable == false)
            {
                return;
            }

            if (this.m_knockedDown == true)
            {
                return;
            }

            // With the shadow at X 400, X becomes 400 - 50 - 5 = 345, so the 100-wide rectangle
            // spans 345 to 445, shifted 5 left of centre; Y is centred vertically.
            m_inputCheckRect.X = this.shadowPosition.X - (m_inputCheckRect.Width / 2) - 5;
            m_inputCheckRect.Y = this.shadowPosition.Y - (m_inputCheckRect.Height / 2);

            PlayerManager pManager = Game.PlayerManager;
            // The count is read once, and only the first activePlayerArray_count entries are
            // checked.
            for (int i = 0, realCount = pManager.activePlayerArray_count; i < realCount; i++)
            {
                var player = pManager.activePlayerArray[i];
                if (m_inputCheckRect.Contains(player.currentPlayerClass.shadowPosition))
                {
                    player.displayInputIcon = true;
                    player.contextObj = m_talkContextObj;
                }
            }
        }

        public override void HitCharacter(IDamageObj damageObj, Vector2 impactPt,
            float dmgOverride = -1, bool applyModsToDmgOverride = false, bool forceHit = false)
        {
            if (this.weaponCollidable == false)
            {
                return;
            }

            // A hit must pass both AcceptHit and NetAcceptHit. The base call then uses damage 10
            // with modifiers off, so every accepted hit deals that same amount whatever the
            // attack.
            bool hit = AcceptHit(damageObj, forceHit);

            if (hit == true)
            {
                if (NetAcceptHit(damageObj) == false)
                {
                    return;
                }
                base.HitCharacter(damageObj, impactPt, 10, false, forceHit);
                this.HitPrometheus();
            }
        }

        public void RunDialogue()
        {
            // contextPlayer is the player who triggered the interaction, and their controller
            // index is passed on to the dialogue.
            PlayerObj player = m_talkContextObj.contextPlayer;
            m_dialogue.RunDialogue(Game, player.controllerIndex, "");
        }

        public void RunEnd()
        {
            // m_knockedDown and weaponCollidable stop later input checks, and weaponCollidable
            // false also makes HitCharacter return early.
            m_knockedDown = true;
            alreadyRun = true;
            this.weaponCollidable = false;
            this.PlayAnimation("EmptyStart", "EmptyEnd", false);
            // The falling figure is a separate container at this object's position, on a layer
            // just above it and locked there, at double scale.
            BrawlerContainerObj warmonger = Game.SpriteManager.GetLayeredContainer("Enemy_Prometheus_Character");
            warmonger.Position = this.Position;
            warmonger.Layer = this.Layer + 0.001f;
            warmonger.lockLayer = true;
            warmonger.disableAutoKill = true;
            warmonger.AnimationSpeed = 0.05f;
            warmonger.PlayAnimation("KOFallingStart", "KOFallingEnd", true);
            warmonger.Scale = new Vector2(2);
            warmonger.hasShadow = true;
            warmonger.shadowWidth = 50;
            warmonger.shadowYOffset = 25;
            GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/Hits/sfx_char_gen_hit_knockup_land", warmonger);
            (Game.ScreenManager.arenaScreen as Level_W99_Interlude_03).DeactivateComputers(true);
            // This drops the container 5 units over 0.05 s, then switches it to the KODown loop;
            // RunEnd2 runs one second after RunEnd.
            Tweener.Tween.By(warmonger, 0.05f, Tweener.Tween.EaseNone, "Y", 5);
            Tweener.Tween.AddEndHandlerToLastTween(warmonger, "PlayAnimation", "KODownStart", "KODownEnd", true, false);
            Tweener.Tween.RunFunction(1, this, "RunEnd2", warmonger);
        }

        public void RunEnd2(BrawlerContainerObj warmonger)
        {
            // Timeline from this call: get up, then stand; at 1.5 s the floating animation and
            // sound start and jumpAnchorOffsetY eases to 20 over 0.5 s; at 3.5 s ChooseNone runs
            // on the arena screen.
            warmonger.PlayAnimationThenFunction("KOGetUpStart", "KOGetUpEnd", warmonger, "PlayAnimation", "StandStart", "StandEnd", true, false);
            Tweener.Tween.RunFunction(1.5f, warmonger, "PlayAnimation", "FloatingStart", "FloatingEnd", true, false);
            Tweener.Tween.To(warmonger, 0.5f, Tweener.Ease.Quad.EaseInOut, "delay", 1.5f, "jumpAnchorOffsetY", 20);
            Tweener.Tween.RunFunction(1.5f, GameController.soundManager, "PlayEvent", "event:/SFX/Enemies/Bosses/Prometheus/sfx_boss_prom_float", warmonger, false, false);
            Tweener.Tween.RunFunction(3.5f, Game.ScreenManager.arenaScreen, "ChooseNone");
        }

        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                // The IsDisposed guard makes a second Dispose call do nothing.
                DisposeHelper(m_talkContextObj);
                m_talkContextObj = null;
                m_dialogue = null;
                base.Dispose();
            }
        }

        public void HitPrometheus()
        {
            m_timesHit++;
            // Hits 1 to 7 only raise the counter, and the eighth hit in Level_W99_Interlude_03
            // runs the ending. In any other level the counter keeps rising with no effect.
            if (alreadyRun == false && m_timesHit >= 8 && Game.ScreenManager.arenaScreen is Level_W99_Interlude_03)
            {
                this.RunEnd();
            }
        }
    }
}
