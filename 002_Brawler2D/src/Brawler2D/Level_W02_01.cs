/*
 * Plays the arrival sequence for this arena. On entry it either runs a short cutscene or goes
 * straight to the players' intro animations. In the cutscene the camera moves vertically to a
 * marker while sprites collected from layers 35 and 36 fall and explode, with sounds placed in
 * space. Initialize collects those sprites and marker "999", and OnEnter randomizes them and picks
 * a path. Cutscene1, Cutscene2 and Cutscene3 are chained through timed Tweener calls that name the
 * method as a string, so those names must match. While m_runningCutscene is set, input is limited
 * to pause controls and Update only advances animation, layers and screen shake.
 */
using System.Collections.Generic;
using JalmeVik;
using cs.Blit;
using Microsoft.Xna.Framework;
using Tweener;
using Ease = Tweener.Ease;

namespace Brawler2D
{
    class Level_W02_01 : ArenaScreen
    {
        /// <summary>
        /// First marker "999" found across the global zones in Initialize; Cutscene1 takes its Y
        /// for the camera, so the marker must exist whenever the cutscene plays.
        /// </summary>
        MarkerObj m_cutsceneMarker;
        /// <summary>
        /// True from Cutscene1 until Cutscene3 or RunDialogue; it switches HandleInput and Update
        /// into their reduced cutscene mode.
        /// </summary>
        bool m_runningCutscene = false;
        /// <summary>
        /// Captured in OnEnter; when true, the cutscene, the dialogue and the mission animation are
        /// all skipped.
        /// </summary>
        bool m_loadFromCheckpoint;
        /// <summary>
        /// Camera position before the cutscene; Cutscene2 tweens the camera back to it.
        /// </summary>
        Vector2 m_storedCameraPos;
        List<SpriteObj> m_skyCrackerList;
        List<SpriteObj> m_explosionList;
        /// <summary>
        /// Empty sprites used only as sound emitter positions, one per explosion here and three in
        /// m_skyCrackerPosList, so sounds can be placed without moving the visible sprites.
        /// </summary>
        List<SpriteObj> m_explosionPosList;
        List<SpriteObj> m_skyCrackerPosList;
        /// <summary>
        /// Its string form, minus the "Brawler2D." prefix, is the key checked against and stored in
        /// the host player's seen-dialogue record.
        /// </summary>
        Dialogue_TurtleFromAfar_01 m_dialogueObj;

        /// <summary>
        /// Handle of the most recent explosion sound; Dispose stops it.
        /// </summary>
        FMOD.Studio.EventInstance m_explosionSFX;
        
        public Level_W02_01(GameController game) : base(game)
        {
            m_defaultSongType = SongType.World2_Main;
            // The level's own intro is turned off because Cutscene3 starts each player's intro
            // animation itself.
            playIntroAnimation = false;

            m_skyCrackerList = new List<SpriteObj>();
            m_skyCrackerPosList = new List<SpriteObj>();
            m_explosionList = new List<SpriteObj>();
            m_explosionPosList = new List<SpriteObj>();

            m_dialogueObj = new Dialogue_TurtleFromAfar_01();

            disableForceDrawLayerObjs = true;
        }

        public override void Initialize()
        {
            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layerArray = m_layerArray[i];
                if (layerArray.layerID == 35)
                {
                    for (int j = 0; j < layerArray.count; j++)
                        m_skyCrackerList.Add(layerArray.values[j] as SpriteObj);
                }

                if (layerArray.layerID == 36)
                {
                    for (int j = 0; j < layerArray.count; j++)
                    {
                        SpriteObj explosion = (SpriteObj)layerArray.values[j];
                        m_explosionList.Add(explosion);
                        // One emitter is added per explosion, so index i here always pairs with
                        // index i in m_explosionList.
                        SpriteObj explosionPos = new SpriteObj("");
                        m_explosionPosList.Add(explosionPos);
                    }
                }
            }

            // Three emitters match the three falling sounds scheduled in RunSkyCrackers, which
            // pass their index to PlayArtilleryStrikeSFX.
            for (int i = 0; i < 3; i++)
            {
                SpriteObj skyCracker = new SpriteObj("");
                m_skyCrackerPosList.Add(skyCracker);
            }

            // Stops at the first zone that returns marker "999"; if no zone has it, the field ends
            // up null.
            foreach (ArenaZone zone in m_globalZones)
            {
                m_cutsceneMarker = zone.getMarkerObj("999");
                if (m_cutsceneMarker != null)
                    break;
            }

            base.Initialize();
        }

        private void InitializeSkyCrackers()
        {
            for (int i = 0; i < m_skyCrackerList.Count; i++)
            {
                SpriteObj skyCracker = m_skyCrackerList[i];
                skyCracker.AnimationSpeed = 0.05f;
                // Offsets are added to the current position, moving each sprite 500 to 1000 units
                // up and 100 to 200 units right in screen space.
                skyCracker.Y += RNG.get(788).RandomFloat(-500, -1000);
                skyCracker.X += RNG.get(789).RandomFloat(100, 200);
            }

            for (int i = 0; i < m_explosionList.Count; i++)
            {
                SpriteObj explosion = m_explosionList[i];
                // Explosions are stopped so they hold until RunSkyCrackers starts them with random
                // delays.
                explosion.StopAnimation();
                explosion.AnimationSpeed = 0.05f;
                explosion.Y += RNG.get(790).RandomFloat(0, 30);
            }
        }

        public override void OnEnter()
        {
            // Read before base.OnEnter runs and kept for the whole entry, since Cutscene3 checks
            // it later.
            m_loadFromCheckpoint = Game.ScreenManager.loadFromCheckpoint;
            base.OnEnter();

            InitializeSkyCrackers();

            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            string dialogueClass = m_dialogueObj.ToString().Replace("Brawler2D.", "");
            // The cutscene plays only if a host exists, has not set dialogues to never play, has
            // not seen this dialogue, and the entry is not a checkpoint load; otherwise Cutscene3
            // runs at once.
            if (hostPlayer != null && hostPlayer.dialogueDisplayType != DialogueDisplayType.NeverPlay && !hostPlayer.HasSeenDialogue(dialogueClass) && m_loadFromCheckpoint == false)
                Cutscene1();
            else
                Cutscene3();
        }

        public void Cutscene1()
        {
            // Every active character is hidden for the cutscene, and Engineers also have their
            // aiming cone reset first.
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj playerObj = Game.PlayerManager.activePlayerArray[i];
                if (playerObj.currentPlayerClass.classType == ClassType.Engineer)
                    (playerObj.currentPlayerClass as PlayerClassObj_Engineer).ResetEngineerAimingCone(false);
                playerObj.currentPlayerClass.Visible = false;
            }

            m_runningCutscene = true;
            // The camera takes the marker's Y but keeps its stored X, so it moves only vertically.
            m_storedCameraPos = Camera.Position;
            Camera.Position = m_cutsceneMarker.Position;
            Camera.X = m_storedCameraPos.X;
            m_previousCameraPos = Camera.Position;
            // Timeline: falling sprites start at 1 s, a 2.5 s shake starts at 2 s, and Cutscene2
            // runs at 5 s.
            Tweener.Tween.RunFunction(1f, this, "RunSkyCrackers");
            Tweener.Tween.RunFunction(2f, this, "ShakeScreen", 2.5f, new Vector2(2));
            Tweener.Tween.RunFunction(5f, this, "Cutscene2");
        }

        public void Cutscene2()
        {
            for (int i = 0; i < m_skyCrackerList.Count; i++)
            {
                SpriteObj skyCracker = m_skyCrackerList[i];
                skyCracker.Visible = false;
            }
            // The camera returns to its stored position over 1 s, and Cutscene3 is timed to run
            // when it arrives.
            Tweener.Tween.To( Camera, 1f, Ease.Quint.EaseInOut, "X", m_storedCameraPos.X, "Y", m_storedCameraPos.Y);
            Tweener.Tween.RunFunction(1f, this, "Cutscene3");
        }

        public void Cutscene3()
        {
            // Cleared here as well because OnEnter can call Cutscene3 directly without a cutscene.
            m_runningCutscene = false;
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj playerObj = Game.PlayerManager.activePlayerArray[i];

                // The second argument is false in single player and true with several players.
                if (Game.PlayerManager.isSinglePlayer)
                    StartPlayerIntroAnim(playerObj, false);
                else
                    StartPlayerIntroAnim(playerObj, true);
            }

            if (m_loadFromCheckpoint == false)
            {
                // On a fresh entry, the dialogue follows at 2.5 s and the mission animation at 3
                // s.
                Tweener.Tween.RunFunction(2.5f, this, "RunDialogue");
                Tweener.Tween.RunFunction(3, this, "StartMissionAnimation");
            }
        }

        public void RunDialogue()
        {            
            m_runningCutscene = false;
            
            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            string dialogueClass = m_dialogueObj.ToString().Replace("Brawler2D.", "");
            // Seen is checked again and recorded before playing, so the dialogue plays at most
            // once per host.
            if (hostPlayer != null && hostPlayer.HasSeenDialogue(dialogueClass) == false)
            {
                hostPlayer.AddDialogueSeen(dialogueClass);
                m_dialogueObj.RunDialogue(Game, Game.PlayerManager.hostPlayer.controllerIndex, "");
            }
        }

        public void RunSkyCrackers()
        {
            for (int i = 0; i < m_skyCrackerList.Count; i++)
            {
                // Offset 2000 units long at angle 120; Tween.By moves each sprite by it over 2 to
                // 4 s after a 0 to 1 s delay.
                Vector2 finalDest = CDGMath.AngleToVector(120) * 2000;
                SpriteObj skyCracker = m_skyCrackerList[i];
                float delay = RNG.get(791).RandomFloat(0, 1);
                Tweener.Tween.By( skyCracker, RNG.get(792).RandomFloat(2, 4), Tweener.Tween.EaseNone, "delay", delay, "X", finalDest.X, "Y", finalDest.Y);
            }

            // Three falling sounds near 0, 1 and 2 s, each shifted randomly by up to 0.25 s.
            for (int i = 0; i < 3; i++)
                Tweener.Tween.RunFunction(i + RNG.get(793).RandomFloat(-0.25f, 0.25f), this, "PlayArtilleryStrikeSFX", i);

            for (int i = 0; i < m_explosionList.Count; i++)
            {
                // Each emitter sits 1260 units above its explosion. The explosion starts after 1
                // to 3 s and is hidden 1 s later. Only even indices play a sound, so five
                // explosions give sounds for indices 0, 2 and 4.
                SpriteObj explosionPos = m_explosionPosList[i];
                SpriteObj explosion = m_explosionList[i];
                explosionPos.Position = explosion.Position;
                explosionPos.Y -= 1260;
                float delay = RNG.get(794).RandomFloat(1, 3);
                Tweener.Tween.RunFunction(delay, explosion, "PlayAnimation", false, false);
                if (i%2 == 0)
                    Tweener.Tween.RunFunction(delay, this, "PlayExplosionSFX", explosionPos);
                Tweener.Tween.RunFunction(delay + 1f, this, "HideExplosion", explosion);
            }
        }

        public void PlayArtilleryStrikeSFX(int index)
        {
            SpriteObj skyCrackerPos = m_skyCrackerPosList[index];
            // The emitter is placed 1000 units above the camera position, within 300 units of it
            // horizontally.
            skyCrackerPos.Position = Camera.Position;
            skyCrackerPos.Y -= 1000;
            skyCrackerPos.X += RNG.get(795).RandomFloat(-300, 300);
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Artillerist/sfx_enemy_artill_falling", skyCrackerPos);
        }

        public void PlayExplosionSFX(SpriteObj target)
        {
            // Each call overwrites the handle, so only the latest explosion sound is stopped by
            // Dispose.
            m_explosionSFX = GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Artillerist/sfx_enemy_artill_strike", target);
        }

        public void HideExplosion(SpriteObj explosion)
        {
            explosion.Visible = false;
        }

        public override void HandleInput()
        {
            if (m_runningCutscene == false)
                base.HandleInput();
            else
                HandlePauseControls();
        }

        public override void Update(float elapsedSeconds)
        {
            if (m_runningCutscene == false)
                base.Update(elapsedSeconds);
            else
            {
                // In cutscene mode the base gameplay update is skipped; only blinking, sprite
                // manager, layers and screen shake advance.
                m_previousCameraPos = Camera.Position;

                PlayerManager playerManager = Game.PlayerManager;
                for (int i = playerManager.activePlayerArray_count, index = 0; index < i; ++index)
                {
                        PlayerObj activePlayer = playerManager.activePlayerArray[index];
                        activePlayer.currentPlayerClass.UpdateBlink(elapsedSeconds);
                }

                Game.SpriteManager.Update(elapsedSeconds);
                Game.SpriteManager.UpdateLayers(this);
                UpdateLayers(elapsedSeconds);
                UpdateScreenShake(elapsedSeconds);
            }
        }

        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                // The collected layer sprites are only dropped from the lists, while the emitter
                // sprites created in Initialize are disposed below.
                m_skyCrackerList.Clear();
                m_skyCrackerList = null;
                m_explosionList.Clear();
                m_explosionList = null;
                m_cutsceneMarker.Dispose();
                m_cutsceneMarker = null;
                m_dialogueObj = null;
                for (int i = 0; i < m_skyCrackerPosList.Count; i++)
                {
                    SpriteObj sprite = m_skyCrackerPosList[i];
                    sprite.Dispose();
                    sprite = null;
                }
                m_skyCrackerPosList.Clear();
                m_skyCrackerPosList = null;
                for (int i = 0; i < m_explosionPosList.Count; i++)
                {
                    SpriteObj sprite = m_explosionPosList[i];
                    sprite.Dispose();
                    sprite = null;
                }
                m_explosionPosList.Clear();
                m_explosionPosList = null;

                // Stops the last explosion sound immediately rather than letting it fade.
                GameController.soundManager.StopEvent(m_explosionSFX, FMOD.Studio.STOP_MODE.IMMEDIATE);
                m_explosionSFX = null;

                base.Dispose();
            }
        }
    }
}
