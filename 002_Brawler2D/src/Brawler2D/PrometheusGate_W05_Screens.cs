/*
 * Runs a symbol-entry puzzle on a level's computer object: symbols pushed through TriggerSymbol
 * fill up to eight on-screen slots, and Update calls CheckSymbol each frame to compare the input
 * with the answer. A full wrong entry starts a timed red flash that locks input and then clears
 * it. A right entry grants the shard skill and stage state to every active player, locks players
 * and camera, and starts a chain of success animations. Each step of that chain is scheduled by
 * method name through Tweener and ends in RunSuccessAnimationComplete, which unlocks everything
 * and resumes the zone. Draw layers a blurred copy of the screen under the heart crystal and
 * sphere sprites, with gaussianBlurOpacity controlling the blur.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using JalmeVik;
using InputSystem2;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using FMOD.Studio;

namespace Brawler2D
{
    /// <summary>
    /// Base screen for every gate variant; subclasses set m_symbolAnswer, m_shardSkillType,
    /// m_achievementType or m_acceptAnyAnswer in their constructors.
    /// </summary>
    public class PromGateScreen : ArenaScreen
    {
        #region Constants
        /// <summary>
        /// In OnEnter, a host holding at least this many shards finds the computer already powered
        /// off, as if the gate were solved.
        /// </summary>
        const int MAX_CRYSTALS = 11;
        #endregion
        /// <summary>
        /// Left null here; while it is null an exact match can never pass, so only the
        /// m_acceptAnyAnswer path can solve the gate.
        /// </summary>
        protected string m_symbolAnswer;
        /// <summary>
        /// Holds upper-cased symbol letters, one per slot, so at most eight count; each letter
        /// picks the sprite PromSymbol_&lt;letter&gt;_Screen_01.
        /// </summary>
        string m_symbolInput = "";

        
        bool m_gateComplete;
        private BrawlerContainerObj m_computer;
        private List<BrawlerSpriteObj> m_symbolSpriteList;
        /// <summary>
        /// Set during the error flash and after a solve; while set, TriggerSymbol ignores input and
        /// Update skips CheckSymbol.
        /// </summary>
        private bool m_lockInput;
        Color m_errorColor = Color.Red;
        Color m_correctColor = Color.Green;
        Color m_regularColor = new Color(74, 118, 164);
        /// <summary>
        /// Seconds left before the next flash toggle.
        /// </summary>
        private float m_errorCounter;
        /// <summary>
        /// Number of flash toggles still to run; a value above zero means an error flash is in
        /// progress.
        /// </summary>
        private float m_errorCount;

        EventInstance m_computerHumEvent;

        /// <summary>
        /// When true, any entry of eight or more symbols counts as correct.
        /// </summary>
        protected bool m_acceptAnyAnswer = false;
        protected SkillType m_shardSkillType;

        /// <summary>
        /// Camera zoom and position saved before the success zoom-in and tweened back to at the
        /// end.
        /// </summary>
        float m_storedCamZoom;
        Vector2 m_storedCamPos;

        /// <summary>
        /// Public so Tweener can animate it by name; Draw uses it as the blurred layer's opacity
        /// and as twice the black overlay's opacity.
        /// </summary>
        public float gaussianBlurOpacity { get; set; }
        public float whiteFadeOpacity { get; set; }

        /// <summary>
        /// Shard count read on entry, before a solve adds one; it decides which heart crystal
        /// children show and which ending branch runs.
        /// </summary>
        int m_numCrystalsCollected;

        #region Manager Overrides
        /// <summary>
        /// Private pool for the heart container, spawn sphere and crystal sack; only its foreground
        /// lists are drawn in Draw.
        /// </summary>
        SpriteObjManager m_spriteManager;
        #endregion

        Dialogue_CrystalBag_01 m_dialogue1;
        Dialogue_FirstCrystal_01 m_firstCrystalDialogue;

        protected AchievementType m_achievementType;

        public PromGateScreen(GameController game) : base(game) 
        {
            isInterlude = true;
            givesMasteryPoints = false;
        }


        /// <summary>
        /// Builds the eight symbol sprites before the base content loads, so Initialize can place
        /// them; yields once per base loading step.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            m_dialogue1 = new Dialogue_CrystalBag_01();
            m_firstCrystalDialogue = new Dialogue_FirstCrystal_01();

            m_spriteManager = new SpriteObjManager(5);

            m_symbolSpriteList = new List<BrawlerSpriteObj>();

            // Eight sprites match the eight-symbol input cap used in TriggerSymbol and
            // CheckSymbol.
            for (int i = 0; i < 8; i++)
            {
                BrawlerSpriteObj symbol = new BrawlerSpriteObj("PromSymbol_A_Screen_01");
                symbol.AnimationSpeed = 0.05f;
                symbol.Scale = new Vector2(1.2f);
                symbol.PlayAnimation(true);
                symbol.Visible = false;
                symbol.TextureColor = m_regularColor;
                symbol.Opacity = 0.7f;
                m_symbolSpriteList.Add(symbol);
            }

            foreach (var item in base.LoadContent())
            {
                yield return null;
            }
        }

        public override void Initialize()
        {
            m_computer = GetObjByName("Computer") as BrawlerContainerObj;
            m_computer.AnimationSpeed = 0.1f;

            // Places four symbols left of an extra 30-pixel gap and four to the right, 45 apart;
            // for example, i=3 lands at X offset -179+135=-44 and i=4 at -149+180=31, a 75-pixel
            // jump between the two groups.
            Vector2 left = new Vector2(-179, -215);

            Vector2 right = new Vector2(left.X + 30, left.Y);

            int interval = 45;

            for (int i = 0; i < m_symbolSpriteList.Count; i++)
            {
                BrawlerSpriteObj symbol = m_symbolSpriteList[i];
                // Needs a level object named Computer; the sprites are placed relative to it.
                if (i < 4)
                {
                    symbol.Position = m_computer.Position + left;
                }
                else
                {
                    symbol.Position = m_computer.Position + right;
                }

                symbol.X += interval * i;
            }

            base.Initialize();

        }

        public override void OnEnter()
        {
            // Resets every time the screen is entered, then rebuilds it from the host player's
            // saved skills.
            m_gateComplete = false;

            PlayerObj player = Game.PlayerManager.hostPlayer;
            if (player != null)
            {
                m_numCrystalsCollected = player.GetNumCrystalShards();
                // A shard skill level above -1 means this gate's shard is already owned, which
                // CheckSymbol records by setting it to 1.
                if (player.GetSkillLevel(m_shardSkillType) > -1)
                {
                    m_gateComplete = true;
                }

                // Achievements are fired only for a local host; each meta achievement the player's
                // records already mark complete is triggered again.
                if (player.IsLocal() == true)
                {
                    if (AchievementHelper.IsAchievementComplete(player, AchievementType.COMPUTER_META_W1) == true)
                    {
                        AchievementHelper.TriggerAchievement(AchievementType.COMPUTER_META_W1);
                    }
                    if (AchievementHelper.IsAchievementComplete(player, AchievementType.COMPUTER_META_W2) == true)
                    {
                        AchievementHelper.TriggerAchievement(AchievementType.COMPUTER_META_W2);
                    }
                    if (AchievementHelper.IsAchievementComplete(player, AchievementType.COMPUTER_META_W3) == true)
                    {
                        AchievementHelper.TriggerAchievement(AchievementType.COMPUTER_META_W3);
                    }
                    if (AchievementHelper.IsAchievementComplete(player, AchievementType.COMPUTER_META_W4) == true)
                    {
                        AchievementHelper.TriggerAchievement(AchievementType.COMPUTER_META_W4);
                    }
                    if (AchievementHelper.IsAchievementComplete(player, AchievementType.COMPUTER_META_W5) == true)
                    {
                        AchievementHelper.TriggerAchievement(AchievementType.COMPUTER_META_W5);
                    }
                    if (AchievementHelper.IsAchievementComplete(player, AchievementType.COMPUTER_META_W99) == true)
                    {
                        AchievementHelper.TriggerAchievement(AchievementType.COMPUTER_META_W99);
                    }
                }
            }


            // A solved gate or a full crystal set leaves the computer off and skips the idle hum,
            // so input can still be typed but CheckSymbol will not act on it.
            if (m_gateComplete == true || m_numCrystalsCollected >= MAX_CRYSTALS)
            {
                EnemyManager manager = Game.EnemyManager;
                int count = manager.enemyArray_count;
                for (int i = 0; i < count; i++)
                {
                    EnemyObj enemy = manager.enemyArray[i];
                    Enemy_Prometheus_Computer prom = enemy as Enemy_Prometheus_Computer;

                    if (prom != null)
                    {
                        prom.TurnOffComputer();
                    }

                    m_computer.StopAnimation();
                }
                AchievementHelper.TriggerAchievement(AchievementType.COMPUTER_ONE);
            }
            else
            {
                // The hum handle is kept so OnExit, a solve and Dispose can stop it.
                m_computerHumEvent = GameController.soundManager.PlayEvent("event:/SFX/Props/PromComputer/sfx_promcom_idle", m_computer);
            }

            base.OnEnter();
        }

        public override void OnExit()
        {
            GameController.soundManager.StopEvent(m_computerHumEvent);
            base.OnExit();
        }

        /// <summary>
        /// Appends a symbol and redraws the slots; for example, with input "TC", calling it with
        /// "a" gives "TCA", showing T, C and A in slots 0–2 and hiding slots 3–7. Once eight
        /// letters are held, new symbols are dropped.
        /// </summary>
        public void TriggerSymbol(string symbolType)
        {
            if (m_lockInput == false)
            {
                symbolType = symbolType.ToUpper();

                if (m_symbolInput.Length < 8)
                {
                    m_symbolInput += symbolType;
                }

                // An empty symbol clears the whole entry; Update uses this to reset after an error
                // flash.
                if (symbolType == "")
                {
                    m_symbolInput = "";
                }

                // Slots up to the input length take the matching letter's sprite; the next loop
                // hides the rest.
                for (int i = 0; i < m_symbolInput.Length; i++)
                {
                    BrawlerSpriteObj symbol = m_symbolSpriteList[i];
                    symbol.ChangeSprite("PromSymbol_" + m_symbolInput.ToUpper()[i] + "_Screen_01");
                    symbol.PlayAnimation(true);
                    symbol.Visible = true;
                }

                for (int i = m_symbolInput.Length; i < 8; i++)
                {
                    BrawlerSpriteObj symbol = m_symbolSpriteList[i];
                    symbol.Visible = false;
                }
            }
        }

        /// <summary>
        /// Order per frame: pooled sprites update, the computer is kept stopped once solved, the
        /// error flash advances, and only then, if unlocked, is the input checked.
        /// </summary>
        public override void Update(float elapsedSeconds)
        {
            #region Managers
            m_spriteManager.Update(elapsedSeconds);
            #endregion

            if (m_gateComplete == true)
            {
                if (m_computer.IsAnimating == true)
                {
                    m_computer.StopAnimation();
                }
            }

            // Error flash trace: with the count at 7 and the timer at 0.5, the toggles go off, on,
            // off, on, off, on, off at waits of 0.5 and 0.25 seconds, 2.75 seconds in all. The
            // fail sound plays on each of the three turn-ons.
            if (m_errorCount > 0)
            {
                m_errorCounter -= elapsedSeconds;
                if (m_errorCounter <= 0)
                {
                    if (m_symbolSpriteList[0].Opacity == 0)
                    {
                        foreach (var symbol in m_symbolSpriteList)
                        {
                            symbol.Opacity = 1.0f;
                        }

                        m_errorCounter = 0.5f;

                        GameController.soundManager.PlayEvent("event:/SFX/Props/PromComputer/sfx_promcom_fail_flash", m_computer);
                    }
                    else
                    {
                        foreach (var symbol in m_symbolSpriteList)
                        {
                            symbol.Opacity = 0f;
                        }

                        m_errorCounter = 0.25f;
                    }

                    m_errorCount--;

                }

                // When the toggles are used up, restores color and full opacity and unlocks before
                // calling TriggerSymbol(""), since a locked TriggerSymbol would ignore the clear.
                if (m_errorCount <= 0)
                {
                    foreach (var symbol in m_symbolSpriteList)
                    {
                        symbol.TextureColor = m_regularColor;
                        symbol.Opacity = 1f;
                    }

                    m_lockInput = false;

                    TriggerSymbol("");
                }
            }
            if (m_lockInput == false)
            {
                CheckSymbol();
            }



            base.Update(elapsedSeconds);
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the test reads as "exact match" or "any answer
        /// allowed and eight symbols entered".
        /// </summary>
        public void CheckSymbol()
        {
            if (m_gateComplete == false)
            {
                if (((m_symbolAnswer != null) && (m_symbolInput == m_symbolAnswer)) ||
                    (m_acceptAnyAnswer == true) && (m_symbolInput.Length >= 8))
                {
                    // Symbols go green but invisible; RunScreenSuccessAnimation brings them back
                    // with timed opacity steps.
                    foreach (var symbol in m_symbolSpriteList)
                    {
                        symbol.TextureColor = m_correctColor;
                        symbol.Opacity = 0;
                    }

                    EnemyObj enemy;
                    // Turns off any computer enemy in the current and global enemy list, unlike
                    // OnEnter, which scans the EnemyManager array.
                    for (int i = 0; i < currentAndGlobalEnemyArray_count; i++)
                    {
                        enemy = currentAndGlobalEnemyArray[i];

                        Enemy_Prometheus_Computer prom = enemy as Enemy_Prometheus_Computer;

                        if (prom != null)
                        {
                            prom.TurnOffComputer();
                        }

                        m_computer.StopAnimation();
                    }

                    // Players, camera logic and camera bounds stay locked until
                    // RunSuccessAnimationComplete releases them.
                    Game.PlayerManager.LockAllPlayersIdle();

                    disableAllCameraLogic = true;
                    disableCharacterCameraBounds = true;
                    m_gateComplete = true;
                    m_lockInput = true;


                    // Every active player gets the shard, Crystal_All and a beaten stage state;
                    // the shard level of 1 is what OnEnter reads on later visits.
                    for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
                    {
                        PlayerObj player = Game.PlayerManager.activePlayerArray[i];

                        player.SetSkillLevel(m_shardSkillType, 1);
                        player.SetSkillLevel(SkillType.Crystal_All, 1);
                        
                        player.SetStageState(this.stageName, StageState.Beaten, true, true, true);
                    }

                    GameController.soundManager.PlayEvent("event:/SFX/Props/PromComputer/sfx_promcom_input_solve", m_computer);
                    GameController.soundManager.StopEvent(m_computerHumEvent);

                    // Tweener calls methods by their string names here and in the methods below,
                    // so renaming any step method breaks the chain without a compile error.
                    Tweener.Tween.RunFunction(0.25f, this, "RunSuccessAnimation");

                    AchievementHelper.TriggerAchievement(AchievementType.COMPUTER_ONE);
                    AchievementHelper.TriggerAchievement(m_achievementType);
                }
                else if (m_symbolInput.Length >= 8)
                {
                    // Seven toggles starting after half a second; see the trace in Update.
                    m_errorCounter = 0.5f;
                    m_errorCount = 7;
                    m_lockInput = true;

                    GameController.soundManager.PlayEvent("event:/SFX/Props/PromComputer/sfx_promcom_input_fail", m_computer);

                    foreach (var symbol in m_symbolSpriteList)
                    {
                        symbol.TextureColor = m_errorColor;
                    }
                }
            }
        }


        /// <summary>
        /// Timeline from this call: camera glides to 150 above the computer over 1s, symbol flashes
        /// start at 1.25s, a 4.5-second shake at 5.75s, the heart sound at 6s and the heart
        /// sequence at 6.25s.
        /// </summary>
        public void RunSuccessAnimation()
        {
            m_storedCamPos = Game.Camera.Position;
            m_storedCamZoom = Game.Camera.Zoom;

            Tweener.Tween.To(Game.Camera, 1f, Ease.Quad.EaseInOut, "X", m_computer.X, "Y", m_computer.Y - 150f, "Zoom", 1);

            Tweener.Tween.RunFunction(1.25f, this, "RunScreenSuccessAnimation");
            Tweener.Tween.RunFunction(6.25f, this, "RunNewSuccessAnimation2");

            Tweener.Tween.RunFunction(6f, GameController.soundManager, "PlayEvent", "event:/SFX/Props/PromComputer/sfx_promcom_solve_heart_appear", Camera, false, false);

            Tweener.Tween.RunFunction(5.75f, this, "ShakeScreen", 4.5f, new Vector2(2f));
        }

        /// <summary>
        /// Zero-length tweens with delays act as timed opacity switches.
        /// </summary>
        public void RunScreenSuccessAnimation()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Props/PromComputer/sfx_promcom_solve_sequence", (IPositionalObj)null);

            Tweener.Tween.RunFunction(2.75f, GameController.soundManager, "PlayEvent", "event:/SFX/Props/PromComputer/sfx_promcom_solve_full_answer_flash", false, false);

            // Symbols reappear one by one 0.25s apart (0 to 1.75s), all vanish at 2.5s, then flash
            // on 2.75–3.25s and 3.5–4s; the sound scheduled at 2.75s matches the first full flash.
            for (int i = 0; i < m_symbolSpriteList.Count; i++)
            {
                SpriteObj symbol = m_symbolSpriteList[i] as SpriteObj;
                Tween.To(symbol, 0f, Tween.EaseNone, "delay", 0f + (i * 0.25f), "Opacity", 1);
                Tween.To(symbol, 0f, Tween.EaseNone, "delay", 2.5f, "Opacity", 0);

                Tween.To(symbol, 0f, Tween.EaseNone, "delay", 2.75f, "Opacity", 1);
                Tween.To(symbol, 0f, Tween.EaseNone, "delay", 3.25f, "Opacity", 0);

                Tween.To(symbol, 0f, Tween.EaseNone, "delay", 3.5f, "Opacity", 1);
                Tween.To(symbol, 0f, Tween.EaseNone, "delay", 4f, "Opacity", 0);
            }
        }

        /// <summary>
        /// Heart children below the collected count stay visible and the child at that index
        /// becomes the new shard; for example, with 3 collected, children 0–2 show and child 3
        /// grows in from scale 5 at 5.5s.
        /// </summary>
        public void RunNewSuccessAnimation2()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Props/PromComputer/sfx_promcom_solve_heart_appear_rumble", (IPositionalObj)null);

            BrawlerContainerObj heartCrystalContainer = m_spriteManager.GetFGContainer("HeartCrystal_Container");
            heartCrystalContainer.Scale = new Vector2(2);
            heartCrystalContainer.Position = Camera.Position;
            heartCrystalContainer.Opacity = 0;
            heartCrystalContainer.disableAutoKill = true;

            // Blur fades in over 2s while the heart stays hidden until 3.25s.
            Tween.To(this, 2f, Ease.Quad.EaseInOut, "delay", 0, "gaussianBlurOpacity", 1);
            
            Tween.To(heartCrystalContainer, 0f, Ease.Quad.EaseInOut, "delay", 3.25f, "Opacity", 1);

            SpriteObj appearingShardSprite = null;

            SpriteObj appearingSprite;
            // Indices here refer to the children before the black sprite is moved to the front
            // below.
            for (int i = 0; i < heartCrystalContainer.NumChildren; i++)
            {
                appearingSprite = heartCrystalContainer.GetChildAt(i) as SpriteObj;

                appearingSprite.Visible = false;

                if (i < m_numCrystalsCollected)
                {
                    appearingSprite.Visible = true;
                }
                else if(i == m_numCrystalsCollected)
                {
                    appearingShardSprite = appearingSprite;
                }
            }

            // The last child is always shown; the second-to-last is tinted black and moved to
            // index 0 so it draws behind every other child.
            heartCrystalContainer.GetChildAt(heartCrystalContainer.NumChildren - 1).Visible = true;
            SpriteObj blackSprite = heartCrystalContainer.GetChildAt(heartCrystalContainer.NumChildren - 2) as SpriteObj;
            blackSprite.Visible = true;
            blackSprite.TextureColor = Color.Black;
            heartCrystalContainer.RemoveChild(blackSprite);
            heartCrystalContainer.AddChildAt(0, blackSprite);

            appearingShardSprite.Visible = true;
            appearingShardSprite.Scale = new Vector2(5);
            appearingShardSprite.Opacity = 0;

            Tween.To(appearingShardSprite, 0.25f, Ease.Quad.EaseIn, "delay", 5.5f, "Opacity", 1);
            Tween.To(appearingShardSprite, 0.5f, Ease.Quad.EaseIn, "delay", 5.5f, "ScaleX", 1, "ScaleY", 1);
            

            // Attaches to the scale tween, the last one created, so RunNewSuccessAnimation3 runs
            // when the shard lands, 6 seconds after this method starts.
            Tween.AddEndHandlerToLastTween(this, "RunNewSuccessAnimation3", heartCrystalContainer);

            Tween.RunFunction(5.5f, GameController.soundManager, "PlayEvent", "event:/SFX/Props/PromComputer/sfx_promcom_solve_shard_appear", Camera, false, false);

            BrawlerSpriteObj sphereSprite = m_spriteManager.GetFGSprite("General_SpawnSphere_Sprite");
            sphereSprite.Position = Camera.Position;
            sphereSprite.PlayAnimation("LoopStart", "LoopEnd", true);
            sphereSprite.AnimationSpeed = 0.05f;
            sphereSprite.Scale = new Vector2(3.65f);
            sphereSprite.Y -= 400;

            // The sphere starts 400 above the camera centre and slides down 480 between 0.75s and
            // 3s, ending 80 below; its vanish animation starts at 3.75s.
            Tween.By(sphereSprite, 2.25f, Ease.Quad.EaseOut, "delay", 0.75f, "Y", 480);
            Tween.RunFunction(3.75f, sphereSprite, "PlayAnimation", "VanishStart", "VanishEnd", false, false);

        }

        /// <summary>
        /// A count of 10 or more means this solve brings the host to MAX_CRYSTALS, so the crystal
        /// sack ending runs instead of the plain one.
        /// </summary>
        public void RunNewSuccessAnimation3(BrawlerContainerObj heartCrystalContainer)
        {
            ShakeScreen(0.15f, new Vector2(2f));

            if (m_numCrystalsCollected >= 10)
            {
                Tween.RunFunction(1.0f, this, "RunNewSuccessSubAnimation4", heartCrystalContainer);
            }
            else
            {
                Tween.RunFunction(1.0f, this, "RunNewSuccessAnimation4", heartCrystalContainer);
            }
        }

        /// <summary>
        /// Fades and destroys the heart, lifts the blur and returns the camera; the completion
        /// handler hangs off the zoom tween, the last one created.
        /// </summary>
        public void RunNewSuccessAnimation4(BrawlerContainerObj heartCrystal)
        {
            Tween.To(heartCrystal, 0.5f, Tween.EaseNone, "Opacity", 0);
            Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.ContainerFG, heartCrystal);
            Tween.To(this, 0.5f, Ease.Quad.EaseInOut, "gaussianBlurOpacity", 0);

            Tween.To(Camera, 0.5f, Ease.Quad.EaseInOut, "X", m_storedCamPos.X, "Y", m_storedCamPos.Y);
            Tween.To(Camera, 0.5f, Ease.Quad.EaseInOut, "Zoom", m_storedCamZoom);
            Tween.AddEndHandlerToLastTween(this, "RunSuccessAnimationComplete");

            // trophyType is set before the GetItem screen is shown so that screen picks up this
            // gate's shard.
            GetItemScreen itemScreen = Game.ScreenManager.GetScreenFromType(ScreenType.GetItem, false) as GetItemScreen;
            itemScreen.trophyType = m_shardSkillType;

            Game.ScreenManager.DisplayScreen(ScreenType.GetItem, this.hostControllerIndex);
        }

        /// <summary>
        /// Sack ending: the heart fades while a red sack fades in at the same spot, and the sack's
        /// fade-in end handler hands off to RunNewSuccessSubAnimation5.
        /// </summary>
        public void RunNewSuccessSubAnimation4(BrawlerContainerObj heartCrystal)
        {
            Tween.To(heartCrystal, 0.5f, Tween.EaseNone, "Opacity", 0);
            Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.ContainerFG, heartCrystal);

            BrawlerSpriteObj crystalSack = m_spriteManager.GetFGSprite("CrystalSack_Red");
            crystalSack.Scale = new Vector2(2);
            crystalSack.Position = heartCrystal.Position;
            crystalSack.disableAutoKill = true;
            crystalSack.Opacity = 0;

            Tween.To(crystalSack, 0.5f, Tween.EaseNone, "delay", 0.75f, "Opacity", 1);
            Tween.AddEndHandlerToLastTween(this, "RunNewSuccessSubAnimation5", crystalSack);

            PlayerObj player = Game.PlayerManager.hostPlayer;
            // The dialogue's id is its ToString text with the namespace prefix removed; recording
            // it before running means the host sees this dialogue once.
            string id = m_dialogue1.ToString().Replace("Brawler2D.", "");
            if (player != null && player.HasSeenDialogue(id) == false)
            {
                player.AddDialogueSeen(id);
                m_dialogue1.RunDialogue(Game, player.controllerIndex, "");
            }


        }

        /// <summary>
        /// Same camera, blur and GetItem hand-off as RunNewSuccessAnimation4, but the sack is
        /// destroyed from the sprite list instead of the container list.
        /// </summary>
        public void RunNewSuccessSubAnimation5(BrawlerSpriteObj sack)
        {
            Tween.To(sack, 0.5f, Tween.EaseNone, "Opacity", 0);
            Tween.AddEndHandlerToLastTween(Game.SpriteManager, "DestroyObj", SpriteEnum.SpriteFG, sack);
            Tween.To(this, 0.5f, Ease.Quad.EaseInOut, "gaussianBlurOpacity", 0);

            Tween.To(Camera, 0.5f, Ease.Quad.EaseInOut, "X", m_storedCamPos.X, "Y", m_storedCamPos.Y);
            Tween.To(Camera, 0.5f, Ease.Quad.EaseInOut, "Zoom", m_storedCamZoom);
            Tween.AddEndHandlerToLastTween(this, "RunSuccessAnimationComplete");

            GetItemScreen itemScreen = Game.ScreenManager.GetScreenFromType(ScreenType.GetItem, false) as GetItemScreen;
            itemScreen.trophyType = m_shardSkillType;

            Game.ScreenManager.DisplayScreen(ScreenType.GetItem, this.hostControllerIndex);
        }

        /// <summary>
        /// Releases the locks taken in CheckSymbol and resumes the current zone in both branches.
        /// </summary>
        public void RunSuccessAnimationComplete()
        {
            Game.PlayerManager.UnlockAllPlayersIdle();

            disableAllCameraLogic = false;
            disableCharacterCameraBounds = false;

            PlayerObj player = Game.PlayerManager.hostPlayer;

            if (player != null)
            {
                ExecuteExternalResumeCall();

                // A host with at most one shard gets the first-crystal dialogue one second later.
                if (player.GetNumCrystalShards() <= 1)
                {
                    Tweener.Tween.RunFunction(1, this, "PlayFirstCrystalDialogue");
                }
            }
            else
            {
                ExecuteExternalResumeCall();
            }

        }

        public void PlayFirstCrystalDialogue()
        {
            m_firstCrystalDialogue.RunDialogue(Game, this.hostControllerIndex, "");
        }

        /// <summary>
        /// Delegates to the arena screen's current zone.
        /// </summary>
        public void ExecuteExternalResumeCall()
        {
            Game.ScreenManager.arenaScreen.currentZone.ExecuteExternalResumeCall();
        }

        /// <summary>
        /// Passes in order: world-space symbols and white fade; the virtual screen blurred into
        /// spareRT; blur and a black overlay drawn back onto the virtual screen; then heart and
        /// foreground sprites on top, unblurred.
        /// </summary>
        public override void Draw(float elapsedSeconds)
        {
            base.Draw(elapsedSeconds);

            this.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, Camera.TransformMatrix);

            foreach (var symbol in m_symbolSpriteList)
            {
                symbol.Draw(Camera, elapsedSeconds);
            }

            // The white rectangle starts 10 pixels outside the view's top-left corner so the fade
            // covers the edges.
            Camera.Draw(GameController.GenericTexture, new Rectangle((int)Camera.RelTopLeftCorner.X - 10, (int)Camera.RelTopLeftCorner.Y - 10, 980, 560), Color.White * whiteFadeOpacity);


            Camera.End();

            // The virtual screen is read as a texture here, so drawing switches to the spare
            // target first.
            Camera.GraphicsDevice.SetRenderTarget(Game.shaderManager.spareRT);

            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null);
            Game.shaderManager.BeginGaussianBlur();
            Camera.Draw(Game.ScreenManager.virtualScreenRT, Vector2.Zero, Color.White);
            Game.shaderManager.EndGaussianBlur();

            Camera.End();

            // Switches back so the blurred copy lands on the virtual screen that was just read.
            Camera.GraphicsDevice.SetRenderTarget(Game.ScreenManager.virtualScreenRT);

            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null);

            Camera.Draw(Game.shaderManager.spareRT, Vector2.Zero, Color.White * gaussianBlurOpacity);

            // The black overlay reaches half opacity at full blur.
            Camera.Draw(GameController.GenericTexture, new Rectangle(-10, -10, 970, 550), Color.Black * (gaussianBlurOpacity / 2));

            Camera.End();

            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, Camera.TransformMatrix);

            // Drawn after the blur pass and with point sampling, so these sprites stay sharp over
            // the blurred scene.
            foreach (BrawlerContainerObj heartCrystalContainer in m_spriteManager.GetActiveObjList(SpriteEnum.ContainerFG))
            {
                heartCrystalContainer.Draw(Camera, elapsedSeconds);
            }

            foreach (BrawlerSpriteObj sphereSprite in m_spriteManager.GetActiveObjList(SpriteEnum.SpriteFG))
            {
                sphereSprite.Draw(Camera, elapsedSeconds);
            }

            Camera.End();
        }

        /// <summary>
        /// The hum is stopped immediately rather than allowed to fade.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_computer = null;

                #region SpriteManager
                m_spriteManager.Dispose();
                m_spriteManager = null;
                #endregion

                for (int i = 0; i < m_symbolSpriteList.Count; i++)
                {
                    m_symbolSpriteList[i].Dispose();
                    m_symbolSpriteList[i] = null;
                }
                m_symbolSpriteList.Clear();
                m_symbolSpriteList = null;

                GameController.soundManager.StopEvent(m_computerHumEvent, STOP_MODE.IMMEDIATE);
                m_computerHumEvent = null;

                m_dialogue1 = null;
                m_firstCrystalDialogue = null;
                base.Dispose();
            }
        }
    }


    /// <summary>
    /// Interlude variant that only adds two spinning nebula sprites; it sets no answer, so its gate
    /// cannot be solved by input.
    /// </summary>
    class PrometheusGate_W05_Interlude_01 : PromGateScreen
    {
        SpriteObj m_nebula1;
        SpriteObj m_nebula2;
        public PrometheusGate_W05_Interlude_01(GameController game) : base(game)
        {
            
            disableCheckpoints = true;
        }

        public override void Initialize()
        {
            // Requires level objects named Nebula1 and Nebula2.
            m_nebula1 = GetObjByName("Nebula1") as SpriteObj;
            m_nebula2 = GetObjByName("Nebula2") as SpriteObj;

            base.Initialize();
        }

        public override void Update(float elapsedSeconds)
        {
            // The nebulae turn in opposite directions at 2 rotation units per second.
            m_nebula1.Rotation += 2f * elapsedSeconds;
            m_nebula2.Rotation -= 2f * elapsedSeconds;

            base.Update(elapsedSeconds);
        }

        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_nebula1 = null;
                m_nebula2 = null;

                base.Dispose();
            }
        }
    }

    /// <summary>
    /// Solvable gate: the eight-letter answer fills every symbol slot exactly.
    /// </summary>
    class PrometheusGate_W05_01 : PromGateScreen
    {

        public PrometheusGate_W05_01(GameController game) : base(game)
        {
            m_symbolAnswer = "TCAGCAGT";
            m_defaultSongType = SongType.None;

            m_shardSkillType = SkillType.CrystalShard_W05_01;

            disableCheckpoints = true;
        }
        /// <summary>
        /// On leaving after the stage is beaten, clears the four note skills for every active
        /// player, then runs the base exit, which stops the hum.
        /// </summary>
        public override void OnExit()
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;
            if (player != null && player.GetStageState(this.stageName) == StageState.Beaten)
            {
                for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
                {
                    PlayerObj p = Game.PlayerManager.activePlayerArray[i];
                    p.SetSkillLevel(SkillType.W05_PromNote_01, 0);
                    p.SetSkillLevel(SkillType.W05_PromNote_02, 0);
                    p.SetSkillLevel(SkillType.W05_PromNote_03, 0);
                    p.SetSkillLevel(SkillType.W05_PromNote_04, 0);
                }
            }
            base.OnExit();
        }
    }
}
