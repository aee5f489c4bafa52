/*
 * Runs the Cronus boss arena, with drifting background stars and a scripted intro. Initialize
 * collects the objects on layer 42 as stars, and Update scrolls them left and wraps them. The
 * intro is a chain of timed calls: RunSpawnAnimation, then RunDialogue 1.25 s later,
 * RunSpawnAnimation2 0.5 s after that, and SpawnAnimationComplete 2.7 s after that. Players stay
 * locked until the last step starts the music and unlocks them. Draw lays a white flash over the
 * scene at flashOpacity.
 */
using JalmeVik;
using cs.Blit;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using Tweener;
using Tweener.Ease;
using Ease = Tweener.Ease;

namespace Brawler2D
{
    internal class Level_W05_TitanBoss_01 : BossArenaScreen
    {
        /// <summary>
        /// Cap for the arena's innerZonePercent. The zoom speed below adds 0.01 per second, so a
        /// rise of 1.0 takes 100 seconds.
        /// </summary>
        private const float MAX_INNER_RECT_ZOOM = 4;
        private const float INNER_RECT_ZOOM_SPEED = 0.01f;

        private bool m_startCronusZoom;
        private float m_flashOpacity;
        private bool m_maxZoomOutReached;
        private Dialogue_CronusFight_02 m_dialogue1;

        private Vector2 m_storedStartingScale;
        private Vector2 m_storedStartingPos;
        private Boss_Cronus m_cronus;

        private bool m_arenaStarted;

        private List<GameObj> m_starList;
        private bool m_introPlaying;
        /// <summary>
        /// Used as the alpha multiplier of the white overlay in Draw: 0 shows nothing and 1 covers
        /// the screen in white.
        /// </summary>
        public float flashOpacity { get { return m_flashOpacity; } set { m_flashOpacity = value; } }

        public Level_W05_TitanBoss_01(GameController game)
            : base(game)
        {
            m_defaultSongType = SongType.None;
        }

        public override IEnumerable<object> LoadContent()
        {
            // The dialogue is created before base loading. Each base loading step is forwarded as
            // a null yield.
            m_dialogue1 = new Dialogue_CronusFight_02();

            foreach (var obj in base.LoadContent())
                yield return null;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Populate stars
            m_starList = new List<GameObj>();
            for (int i = 0; i < m_layerArray_count; i++)
            {
                LayerList layer = m_layerArray[i];
                if (layer.layerID == 42)
                {
                    for (int j = 0; j < layer.count; j++)
                        m_starList.Add(layer.values[j]);
                }
            }

            foreach (GameObj obj in m_starList)
                obj.HeadingX = RNG.get(816).RandomFloat(100, 200);
        }

        public void RunSpawnAnimation()
        {
            m_introPlaying = true;
            var playerManager = Game.PlayerManager;
            for (int i = 0; i < playerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = playerManager.activePlayerArray[i];
                // Killed players are not re-animated, but they still have their speed zeroed and
                // all inputs locked.
                if (!player.currentPlayerClass.IsKilled)
                {
                    player.currentPlayerClass.StopAllActions();
                    player.currentPlayerClass.ResetCooldowns();
                    player.currentPlayerClass.LockFlip = true;
                    player.currentPlayerClass.PlayAnimation("StandStart", "StandEnd");
                }
                player.currentPlayerClass.CurrentSpeed = 0;
                player.inputMap.SetAllLocks(true);
            }

            Boss_Cronus cronus = null;
            // The intro needs a Boss_Cronus among the current or global enemies, and it takes the
            // first one found.
            for (int i = 0; i < currentAndGlobalEnemyArray_count; i++)
            {
                EnemyObj enemy = currentAndGlobalEnemyArray[i];
                if (enemy is Boss_Cronus)
                {
                    cronus = enemy as Boss_Cronus;
                    break;
                }
            }

            // The "Cronus" container provides only the starting scale; it and both ring containers
            // are hidden.
            ContainerObj target = GetObjByName("Cronus") as ContainerObj;
            target.Visible = false;

            ContainerObj cronusRing1 = GetObjByName("CronusRing1") as ContainerObj;
            cronusRing1.Visible = false;
            ContainerObj cronusRing2 = GetObjByName("CronusRing2") as ContainerObj;
            cronusRing2.Visible = false;

            m_cronus = cronus;
            // The boss's real position and scale become the fly-in destination.
            m_storedStartingPos = m_cronus.Position;
            m_storedStartingScale = m_cronus.Scale;

            // The boss starts 1500 left and 200 above its position. The bezier control point below
            // works out to 50 left and 185 above the destination.
            m_cronus.Position += new Vector2(-1500f, -200f);
            m_cronus.Scale = target.Scale;
            m_cronus.Visible = true;

            m_cronus.forceDrawRings = true;
            m_cronus.PlayAnimation("StandStart", "StandEnd");
            // Ring scales are saved and then zeroed, so the rings grow from nothing back to their
            // original size.
            Vector2 r1 = m_cronus.upperRing.Scale;
            Vector2 r2 = m_cronus.lowerRing.Scale;
            m_cronus.upperRing.Scale = Vector2.Zero;
            m_cronus.lowerRing.Scale = Vector2.Zero;
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Planet/sfx_boss_planet_haste_cast", m_cronus);
            Tween.BezierTo(m_cronus, 1f, false, new Vector2(m_cronus.X + 1450, m_cronus.Y + 15), m_storedStartingPos);
            Tween.To(m_cronus, 1.0f, Ease.Quad.EaseOut, "ScaleX", m_storedStartingScale.X, "ScaleY", m_storedStartingScale.Y);
            Tween.To(m_cronus.upperRing, 1f, Ease.Quad.EaseOut, "ScaleX", r1.X, "ScaleY", r1.Y);
            Tween.To(m_cronus.lowerRing, 1f, Ease.Quad.EaseOut, "ScaleX", r2.X, "ScaleY", r2.Y);
            // The 1.25 s delay lets the 1 s tweens finish first.
            Tween.RunFunction(1.25f, this, "RunDialogue");
        }

        public void RunDialogue()
        {
            // The next step is scheduled first, so the sequence continues whether or not the
            // dialogue plays.
            Tween.RunFunction(0.5f, this, "RunSpawnAnimation2");

            PlayerObj player = Game.PlayerManager.hostPlayer;
            // The key is the dialogue's string form with the namespace prefix removed. The
            // dialogue plays only once per host player.
            string dialogueName = m_dialogue1.ToString().Replace("Brawler2D.", "");
            if (player != null && !player.HasSeenDialogue(dialogueName))
            {
                player.AddDialogueSeen(dialogueName);
                m_dialogue1.RunDialogue(Game, hostControllerIndex, "");
            }
        }

        public void RunSpawnAnimation2()
        {
            // Reuses the versus screen, setting its right side to an enlarged, flipped angry
            // Cronus portrait and his localized name.
            var versus = Game.ScreenManager.GetScreenFromType(ScreenType.Versus, false) as VersusScreen;
            SpriteObj portrait = versus.rightPortrait;
            portrait.ChangeSprite("Portrait_CronusMad_Sprite");
            portrait.Scale = new Vector2(1.3f);
            portrait.Flip = SpriteEffects.FlipHorizontally;

            BrawlerTextObj name = versus.rightNameText;
            name.Text = LocaleBuilder.getString("LOC_ID_BOSS_FIGHTS_CRONUS_NAME", name);

            Game.ScreenManager.DisplayScreen(ScreenType.Versus, 0);
            // The 2.7 s delay covers the versus display before control returns.
            Tween.RunFunction(2.7f, this, "SpawnAnimationComplete");
        }

        public void SpawnAnimationComplete()
        {
            m_introPlaying = false;
            // Music starts only if it is not already playing, and the boss health parameter is
            // reset to full.
            if (currentSongType != SongType.World5_Boss)
                PlayMusic(SongType.World5_Boss);
            BrawlerScreen.musicEvent.setParameterValue("bosshealth", 100);

            m_cronus.forceDrawRings = false;

            currentZone.ExecuteExternalResumeCall();

            // Goes through all players. Living players get every lock lifted; killed players only
            // get their movement locks lifted.
            for (int i = 0; i < Game.PlayerManager.playerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.playerArray[i];
                if (!player.currentPlayerClass.IsKilled)
                {
                    player.currentPlayerClass.LockFlip = false;
                    player.inputMap.SetAllLocks(false);
                }
                else
                    player.inputMap.SetMovementLocks(false);
            }

            // Setting this stops Update's manual ring updates.
            m_arenaStarted = true;
            m_startCronusZoom = false;
        }

        public override void Update(float elapsedSeconds)
        {
            if (currentGlobalZone != null)
            {
                foreach (GameObj obj in m_starList)
                {
                    // At a speed of 150 and a 0.016 s frame, a star moves 2.4 units left.
                    obj.X -= obj.HeadingX * elapsedSeconds;

                    // Once a star is more than 1000 units past the zone's left edge, it jumps to
                    // 1000 units beyond the right edge.
                    if (obj.X < currentGlobalZone.zoneRect.Left - 1000)
                        obj.X = currentGlobalZone.zoneRect.Right + 1000;
                }
            }

            // If Cronus dies, we should zoom out the arena edge rect
            if (currentZone != null && currentZone.isArena && !m_maxZoomOutReached && m_startCronusZoom)
            {
                ArenaZoneRect rect = currentZone.zoneRect;

                rect.innerZonePercent += (elapsedSeconds * INNER_RECT_ZOOM_SPEED);
                // Past the cap, the value is clamped and the zoom stops for good.
                if (rect.innerZonePercent > MAX_INNER_RECT_ZOOM)
                {
                    m_maxZoomOutReached = true;
                    rect.innerZonePercent = MAX_INNER_RECT_ZOOM;
                }

                // The changed rect is written back to the zone before the arena bounds are
                // recomputed.
                currentZone.zoneRect = rect;

                // Update the global rect
                RefreshMinMaxArenaBounds();
            }

            // During the intro the rings are forced to draw, so they are updated here by hand.
            if (!m_arenaStarted && m_cronus != null)
                m_cronus.UpdateRing();

            // The locks are reapplied every frame, so nothing can restore movement until
            // SpawnAnimationComplete clears m_introPlaying.
            if (m_introPlaying)
            {
                var playerManager = Game.PlayerManager;
                for (int i = 0; i < playerManager.activePlayerArray_count; i++)
                {
                    PlayerObj player = playerManager.activePlayerArray[i];
                    player.currentPlayerClass.CurrentSpeed = 0;
                    player.currentPlayerClass.LockFlip = true;
                    player.inputMap.SetAllLocks(true);
                }
            }

            base.Update(elapsedSeconds);
        }

        public override void Draw(float elapsedSeconds)
        {
            base.Draw(elapsedSeconds);
            Camera.Begin();
            // A 960x540 white rectangle is drawn after the scene, with its alpha set by
            // flashOpacity.
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.White * flashOpacity);
            Camera.End();
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_dialogue1 = null;
                m_cronus = null;
                m_starList.Clear();
                m_starList = null;
                base.Dispose();
            }
        }
    }
}
