/*
 * Runs the first world level. During loading it streams in the tutorial videos, and in Initialize
 * it collects the NPC-tagged enemies for an opening cutscene. On entry it either plays that
 * cutscene or goes straight to the player intro. Timed tween callbacks, called by method name,
 * drive the chain: Cutscene1 schedules RunMinotaurDialogue and Cutscene2, Cutscene2 schedules
 * Cutscene3, and Cutscene3 schedules RunDialogue. While m_runningCutscene is set, HandleInput
 * handles only pause controls and Update runs a reduced loop instead of the base one.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using JalmeVik;
using InputSystem2;
using Tweener;
using Ease = Tweener.Ease;

namespace Brawler2D
{
    class Level_W01_01 : ArenaScreen
    {
        /// <summary>
        /// Set in Cutscene1 and cleared in RunDialogue. Both run only when not loading from a
        /// checkpoint, so a flag that has been set is always cleared.
        /// </summary>
        private bool m_runningCutscene;

        /// <summary>
        /// NPC-tagged enemies found in Initialize; they walk during the cutscene and are killed in
        /// Cutscene3.
        /// </summary>
        private List<EnemyObj> m_enemyCutsceneList;

        private MarkerObj m_cutsceneMarker;

        /// <summary>
        /// Camera position from before the cutscene moved it, so Cutscene2 can tween back to it.
        /// </summary>
        private Vector2 m_storedCameraPos;

        private Dialogue_FirstContact_01 m_dialogueObj;
        private Dialogue_MinotaurReveal_01 m_minotaurDialogueObj;

        private FrameSound m_walkSound1;
        private FrameSound m_walkSound2;

        public VideoPlayer basicAttacksVideo {get{return m_basicAttacksVideo;}}
        public VideoPlayer evadeVideo {get{return m_evadeVideo;}}
        public VideoPlayer secondariesVideo { get { return m_secondariesVideo; } }
        public VideoPlayer aimingVideo { get { return m_aimingVideo; } }
        public VideoPlayer powerAbilityVideo { get { return m_powerAbilityVideo; } }
        public VideoPlayer interruptsVideo { get { return m_interruptsVideo; } }
        public VideoPlayer evade2Video { get { return m_evade2Video; } }
        public VideoPlayer minitaur1Video { get { return m_minitaur1Video; } }
        public VideoPlayer minitaur2Video { get { return m_minitaur2Video; } }
        private VideoPlayer m_secondariesVideo;
        private VideoPlayer m_aimingVideo;
        private VideoPlayer m_powerAbilityVideo;
        private VideoPlayer m_interruptsVideo;
        private VideoPlayer m_basicAttacksVideo;
        private VideoPlayer m_evadeVideo;
        private VideoPlayer m_evade2Video;
        private VideoPlayer m_minitaur1Video;
        private VideoPlayer m_minitaur2Video;

        /// <summary>
        /// Copied from the screen manager in OnEnter and read again in Cutscene3 to decide whether
        /// the dialogue and mission animation are scheduled.
        /// </summary>
        private bool m_loadFromCheckpoint;

        public Level_W01_01(GameController game)
            :base(game)
        {
            playIntroAnimation = false;
            m_defaultSongType = SongType.World1_Main;
            m_gameStatsDisplayDelay = 5f;

            // Each construction of this level resets the enemy manager's starting level and spawn
            // limit.
            game.EnemyManager.enemyStartLevel = 0;
            game.EnemyManager.SetEnemySpawnLimit(GlobalEV.STARTING_ENEMY_SPAWN_LIMIT);
        }

        public override IEnumerable<object> LoadContent()
        {
            m_enemyCutsceneList = new List<EnemyObj>();
            m_dialogueObj = new Dialogue_FirstContact_01();
            m_minotaurDialogueObj = new Dialogue_MinotaurReveal_01();

            // Each step of the base loader is passed through as a null yield, and another null
            // follows every video, so the caller can spread loading over several frames.
            foreach (var loading in base.LoadContent())
            {
                yield return null;
            }

            m_basicAttacksVideo = LoadVideo(@"Video\BasicAttack");
            yield return null;
            m_evadeVideo = LoadVideo(@"Video\Evade");
            yield return null;
            m_secondariesVideo = LoadVideo(@"Video\SecondaryAttack");
            yield return null;
            m_aimingVideo = LoadVideo(@"Video\Aiming");
            yield return null;
            m_powerAbilityVideo = LoadVideo(@"Video\PowerAbility");
            yield return null;
            m_interruptsVideo = LoadVideo(@"Video\Interrupts");
            yield return null;
            m_evade2Video = LoadVideo(@"Video\Evade_Ext");
            yield return null;
            m_minitaur1Video = LoadVideo(@"Video\Whiteshield");
            yield return null;
            m_minitaur2Video = LoadVideo(@"Video\Regenerate");
            yield return null;
        }

        public override void Initialize()
        {
            // Takes the marker from the first zone that has one under this id; if no zone does,
            // m_cutsceneMarker stays null.
            foreach(ArenaZone zone in m_globalZones)
            {
                m_cutsceneMarker = zone.getMarkerObj("999");
                if(m_cutsceneMarker != null)
                {
                    break;
                }
            }

            int enemyCount = globalEnemyArray_count;
            EnemyObj enemy;
            for (int i = 0; i < enemyCount; i++)
            {
                enemy = globalEnemyArray[i];

                // Only real enemies tagged NPC join the cutscene list, and each is marked as not
                // kill-countable before it is added.
                if (enemy.isNotEnemy == false && enemy.Tag == "NPC")
                {
                    if(enemy is Boss_Minotaur)
                    {
                        // The minotaur among them gets two walk sounds, which Update drives while
                        // the cutscene runs.
                        m_walkSound1 = new FrameSound(enemy, 22, "event:/SFX/Enemies/Bosses/Minotaur/sfx_boss_minotaur_walk");
                        m_walkSound2 = new FrameSound(enemy, 27, "event:/SFX/Enemies/Bosses/Minotaur/sfx_boss_minotaur_walk");
                    }
                    enemy.killCountable = false;
                    m_enemyCutsceneList.Add(enemy);
                }
            }
            base.Initialize();
        }

        public override void OnEnter()
        {
            m_loadFromCheckpoint = Game.ScreenManager.loadFromCheckpoint;
            base.OnEnter();

            PlayerObj player = Game.PlayerManager.hostPlayer;

            // The dialogue id is the object's ToString with the namespace prefix removed; with the
            // default type-name ToString, Brawler2D.Dialogue_MinotaurReveal_01 becomes
            // Dialogue_MinotaurReveal_01.
            string loc_id = m_minotaurDialogueObj.ToString().Replace("Brawler2D.", "");
            // The cutscene plays only for a host player who allows dialogue, hasn't seen the
            // minotaur dialogue and isn't loading from a checkpoint; every other case goes
            // straight to Cutscene3.
            if(player != null && player.dialogueDisplayType != DialogueDisplayType.NeverPlay && player.HasSeenDialogue(loc_id) == false && m_loadFromCheckpoint == false)
            {
                Cutscene1();
            }
            else
            {
                Cutscene3();
            }
        }

        public void Cutscene1()
        {
            // Players are hidden for the cutscene, and engineers have their aiming cone reset
            // first; Cutscene3 later starts their intro animations.
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj playerObj = Game.PlayerManager.activePlayerArray[i];
                if(playerObj.currentPlayerClass.classType == ClassType.Engineer)
                {
                    (playerObj.currentPlayerClass as PlayerClassObj_Engineer).ResetEngineerAimingCone(false);
                }
                playerObj.currentPlayerClass.Visible = false;
            }

            m_runningCutscene = true;
            m_storedCameraPos = this.Camera.Position;
            // The camera jumps to the marker's X but keeps its earlier Y, and the
            // previous-position field is set to match in the same step.
            Camera.Position = m_cutsceneMarker.Position;
            Camera.Y = m_storedCameraPos.Y;
            m_previousCameraPos = Camera.Position;


            foreach (EnemyObj enemy in m_enemyCutsceneList)
            {
                // Each NPC's X increases by 800 over 4 seconds at a constant rate while its run
                // animation plays.
                Tween.By(enemy, 4, Tween.EaseNone, "X", 800);
                enemy.PlayAnimation("RunStart", "RunEnd");
            }

            // Counted from this call: the minotaur dialogue runs at 2.5 seconds and Cutscene2 at 3
            // seconds.
            Tween.RunFunction(2.5f, this, "RunMinotaurDialogue");
            Tween.RunFunction(3f, this, "Cutscene2");
        }

        public void RunMinotaurDialogue()
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;
            string loc_id = m_minotaurDialogueObj.ToString().Replace("Brawler2D.", "");
            // The dialogue is marked as seen before it runs, so it plays at most once for a given
            // host player.
            if(player != null && player.HasSeenDialogue(loc_id) == false)
            {
                player.AddDialogueSeen(loc_id);
                m_minotaurDialogueObj.RunDialogue(Game, Game.PlayerManager.hostPlayer.controllerIndex, "");
            }
        }

        public void Cutscene2()
        {
            // The camera eases back to the stored position over 1 second, but Cutscene3 is called
            // at 0.5 seconds, halfway through that move.
            Tween.To(Camera, 1, Ease.Quint.EaseInOut, "X", m_storedCameraPos.X, "Y", m_storedCameraPos.Y);

            Tween.RunFunction(0.5f, this, "Cutscene3");
        }

        public void Cutscene3()
        {
            for(int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj playerObj = Game.PlayerManager.activePlayerArray[i];

                // Single player passes false and any multiplayer session passes true.
                if (Game.PlayerManager.isSinglePlayer == true)
                    StartPlayerIntroAnim(playerObj, false);
                else
                    StartPlayerIntroAnim(playerObj, true);
            }

            // When loading from a checkpoint, neither the dialogue nor the mission animation is
            // scheduled; otherwise RunDialogue follows at 2.5 seconds and StartMissionAnimation at
            // 3.
            if(m_loadFromCheckpoint == false)
            {
                Tween.RunFunction(2.5f, this, "RunDialogue");
                Tween.RunFunction(3f, this, "StartMissionAnimation");
            }

            // Both entry paths reach this step, so in the skip path the cutscene enemies are
            // removed right after entry.
            foreach (EnemyObj enemy in m_enemyCutsceneList)
            {
                Game.EnemyManager.KillEnemy(enemy);
            }

        }

        public void RunDialogue()
        {
            // Clearing the flag hands input and updates back to the base screen, 2.5 seconds after
            // Cutscene3.
            m_runningCutscene = false;

            PlayerObj player = Game.PlayerManager.hostPlayer;
            string loc_id = m_dialogueObj.ToString().Replace("Brawler2D.", "");
            if(player != null && player.HasSeenDialogue(loc_id) == false)
            {
                player.AddDialogueSeen(loc_id);
                m_dialogueObj.RunDialogue(Game, Game.PlayerManager.hostPlayer.controllerIndex, "");
            }
        }

        public void DisplaySPMessage()
        {
            if (Game.PlayerManager.isSinglePlayer == true)
                DisplayMessageText("LOC_ID_TUTORIAL_POPUP_SWITCH", 0);
        }

        public override void HandleInput()
        {
            if(m_runningCutscene == false)
            {
                base.HandleInput();
            }
            else
            {
                HandlePauseControls();
            }
        }

        public override void Update(float elapsedSeconds)
        {
            if(m_runningCutscene == false)
            {
                base.Update(elapsedSeconds);
            }
            else
            {
                // The cutscene update keeps the previous camera position current and advances
                // player blinks, sprites, layers and the two minotaur walk sounds; nothing else
                // that base.Update does runs here.
                m_previousCameraPos = Camera.Position;
                PlayerManager playerManager = Game.PlayerManager;
                int activePlayerCount = playerManager.activePlayerArray_count;
                for (int i = 0; i < activePlayerCount; i++)
                {
                    playerManager.activePlayerArray[i].currentPlayerClass.UpdateBlink(elapsedSeconds);
                }

                Game.SpriteManager.Update(elapsedSeconds);

                Game.SpriteManager.UpdateLayers(this);
                this.UpdateLayers(elapsedSeconds);

                m_walkSound1.Update(elapsedSeconds);
                m_walkSound2.Update(elapsedSeconds);

            }
        }

        public override void Dispose()
        {
            // Guarded so that a second Dispose call does nothing.
            if (IsDisposed == false)
            {
                m_enemyCutsceneList.Clear();
                m_enemyCutsceneList = null;

                m_cutsceneMarker.Dispose();
                m_cutsceneMarker = null;

                m_dialogueObj = null;
                m_minotaurDialogueObj = null;
                m_walkSound1.Dispose();
                m_walkSound1 = null;
                m_walkSound2.Dispose();
                m_walkSound2 = null;

                // The video players are disposed only when the DirectShow flag is set; the
                // references below are dropped either way.
                if (GlobalEV.USE_DIRECTSHOW_VIDEO == true)
                {
                    if (m_basicAttacksVideo != null) m_basicAttacksVideo.Dispose();
                    if (m_evadeVideo != null) m_evadeVideo.Dispose();
                    if (m_secondariesVideo != null) m_secondariesVideo.Dispose();
                    if (m_aimingVideo != null) m_aimingVideo.Dispose();
                    if (m_powerAbilityVideo != null) m_powerAbilityVideo.Dispose();
                    if (m_interruptsVideo != null) m_interruptsVideo.Dispose();
                    if (m_evade2Video != null) m_evade2Video.Dispose();
                    if (m_minitaur1Video != null) m_minitaur1Video.Dispose();
                    if (m_minitaur2Video != null) m_minitaur2Video.Dispose();
                }

                m_basicAttacksVideo = null;
                m_evadeVideo = null;
                m_secondariesVideo = null;
                m_aimingVideo = null;
                m_powerAbilityVideo = null;
                m_interruptsVideo = null;

                base.Dispose();
            }
        }
    }
}
