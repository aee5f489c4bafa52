/*
 * Runs a boss arena with a scripted intro and three switchable screen effects. RunSpawnAnimation
 * freezes the players and finds the Boss_Charon enemy. A timed chain through RunSpawnAnimation2 to
 * 5 and SpawnAnimationComplete then passes a temporary container and shadow sprite along until
 * they are destroyed. The steps are called by name through Tweener, so method names and parameter
 * lists must stay matched. In Draw, the flags choose how the rendered scene in m_displayRT is
 * composited: through an HSV shader, through a darkness shader with a light mask around players,
 * or flipped vertically. A white flash overlay scaled by flashOpacity is drawn last.
 */
using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tweener;
using Ease = Tweener.Ease;

namespace Brawler2D
{
    class Level_W04_TitanBoss_01 : BossArenaScreen
    {
        /// <summary>
        /// Created in LoadContent; the intro plays it at most once per host player.
        /// </summary>
        Dialogue_CharonFight_01 m_dialogue1;
        float m_flashOpacity;

        public bool glaucomaApplied { get; set; }
        /// <summary>
        /// 960x540 mask target; the light sprite is drawn into it at each player, and the darkness
        /// shader reads it from texture slot 1.
        /// </summary>
        RenderTarget2D m_glaucomaRT;
        BrawlerSpriteObj m_glaucomaLightSourceObj;

        public bool colorBlindnessApplied { get; set; }

        public bool vertigoApplied { get; set; }

        /// <summary>
        /// Multiplies the white full-screen overlay drawn at the end of every Draw; 0 hides it, 1
        /// covers the screen.
        /// </summary>
        public float flashOpacity
        {
            get { return m_flashOpacity; }
            set { m_flashOpacity = value; }
        }
        
        public Level_W04_TitanBoss_01(GameController game) : base(game)
        {
            // No music at load; SpawnAnimationComplete starts the boss song.
            m_defaultSongType = SongType.None;
        }

        /// <summary>
        /// Creates this level's objects first, then yields once for each step of the base loader so
        /// loading stays spread across frames.
        /// </summary>
        public override IEnumerable<object> LoadContent()
        {
            m_dialogue1 = new Dialogue_CharonFight_01();

            m_glaucomaRT = new RenderTarget2D(Camera.GraphicsDevice, 960, 540);
            m_glaucomaLightSourceObj = new BrawlerSpriteObj("LightSource_Sprite");
            m_glaucomaLightSourceObj.Scale = GlobalEV.GLAUCOMA_LIGHTSCALE;
            m_glaucomaLightSourceObj.forceDraw = true;

            foreach (object obj in base.LoadContent())
                yield return null;
        }

        public void RunSpawnAnimation()
        {
            PlayerManager playerManager = Game.PlayerManager;
            // All active players are locked; killed ones still get speed and input locked but keep
            // their current animation.
            for (int i = playerManager.activePlayerArray_count, index = 0; index < i; ++index)
            {
                PlayerObj activePlayer = playerManager.activePlayerArray[index];
                if (!activePlayer.currentPlayerClass.IsKilled)
                {
                    activePlayer.currentPlayerClass.StopAllActions();
                    activePlayer.currentPlayerClass.ResetCooldowns();
                    activePlayer.currentPlayerClass.LockFlip = true;
                    activePlayer.currentPlayerClass.PlayAnimation("StandStart", "StandEnd", true, false);
                }
                activePlayer.currentPlayerClass.CurrentSpeed = 0;
                activePlayer.inputMap.SetAllLocks(true);
            }

            // Takes the first Boss_Charon enemy as m_boss; if none is found, m_boss keeps its
            // previous value.
            for (int i = 0; i < currentAndGlobalEnemyArray_count; i++)
            {
                EnemyObj enemyObj = currentAndGlobalEnemyArray[i];
                if (enemyObj.objType == (int)EnemyType.Boss_Charon)
                {
                    m_boss = enemyObj;
                    break;
                }
            }

            Tweener.Tween.RunFunction(0.25f, this, "RunSpawnAnimation2");
        }

        public void RunSpawnAnimation2()
        {
            // Camera logic is off so the tweens below fully control the camera until
            // SpawnAnimationComplete.
            disableAllCameraLogic = true;
            disableCharacterCameraBounds = true;

            // A separate layered container with the boss's sprite name, scale and animation speed
            // performs the intro at marker "0". Its layer is set 0.0001 past the depth of the
            // boss's shadow position.
            BrawlerContainerObj charon = Game.SpriteManager.GetLayeredContainer((m_boss as DisplayObj).spriteName);
            charon.Scale = m_boss.Scale;
            charon.Position = currentZone.getMarkerObj("0").Position;
            charon.lockLayer = true;
            charon.Layer = getLayerValue(m_boss.shadowPosition.Y) + 0.0001f;
            charon.AnimationSpeed = m_boss.AnimationSpeed;
            charon.disableAutoKill = true;
            charon.Flip = SpriteEffects.FlipHorizontally;

            BrawlerSpriteObj shadow = Game.SpriteManager.GetLayeredSprite("Circle_Sprite");
            shadow.Layer = 0.001f;
            shadow.lockLayer = true;
            shadow.TextureColor = Color.Black;
            shadow.Opacity = 0.4f;
            shadow.PlayAnimation(true, false);
            shadow.Position = (currentZone.getMarkerObj("100").Position + new Vector2(0f, m_boss.shadowYOffset));
            float targetWidth = m_boss.shadowWidth;
            // Width comes from shadowWidth and height is width / 2.65. For shadowWidth 265 and
            // 100x100 sprite bounds, the scale is (2.65, 1.0), and it starts at one tenth, (0.265,
            // 0.1).
            Vector2 shadowScale = new Vector2(targetWidth / shadow.SpriteBounds.Width, targetWidth / 2.65f / shadow.SpriteBounds.Height);
            shadow.Scale = shadowScale * 0.1f;

            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_appear", charon);

            // After the dodge frames finish, the container switches to a looping stand animation.
            charon.PlayAnimationThenFunction("DodgeEnd", "DodgeStart", charon, "PlayAnimation", "StandStart", "StandEnd", true, false);

            Tweener.Tween.To(Camera, 1f, Ease.Quad.EaseInOut, "X", charon.X, "Y", charon.Y);

            Tweener.Tween.RunFunction(2f, this, "RunSpawnAnimation3", charon, shadow);
        }

        public void RunSpawnAnimation3(BrawlerContainerObj charon, BrawlerSpriteObj shadow)
        {
            // Dividing by 0.1 restores the full shadow scale over 1 s.
            Tweener.Tween.To(shadow, 1f, Tweener.Tween.EaseNone, "ScaleX", shadow.ScaleX / 0.1f, "ScaleY", shadow.ScaleY / 0.1f);

            Vector2 bossPos = currentZone.getMarkerObj("100").Position;
            charon.PlayAnimation("RunStart", "RunEnd", true, false);
            // The camera settles 30 units above the marker's Y while the container runs down onto
            // marker "100".
            Tweener.Tween.To(Camera, 1.5f, Ease.Quad.EaseInOut, "Y", bossPos.Y - 30);
            Tweener.Tween.To(charon, 1.5f, Ease.Quad.EaseInOut, "Y", bossPos.Y);


            Tweener.Tween.RunFunction(2.5f, this, "RunSpawnAnimation4", charon, shadow);


            PlayerObj hostPlayer = Game.PlayerManager.hostPlayer;
            string dialogueClass = m_dialogue1.ToString().Replace("Brawler2D.", "");
            // The dialogue is marked seen immediately and starts 2 s later, during the run and
            // laugh.
            if (hostPlayer != null && !hostPlayer.HasSeenDialogue(dialogueClass))
            {
                hostPlayer.AddDialogueSeen(dialogueClass);
                Tweener.Tween.RunFunction(2f, m_dialogue1, "RunDialogue", Game, hostPlayer.controllerIndex, "");
            }
        }

        public void RunSpawnAnimation4(BrawlerContainerObj charon, BrawlerSpriteObj shadow)
        {
            GameController.soundManager.PlayEvent("event:/SFX/Enemies/Bosses/Charon/sfx_boss_charon_laugh", charon);
            charon.PlayAnimation("LaughLoopStart", "LaughLoopEnd", true, false);
            Tweener.Tween.RunFunction(1.5f, this, "RunSpawnAnimation5", charon, shadow);
        }

        public void RunSpawnAnimation5(BrawlerContainerObj charon, BrawlerSpriteObj shadow)
        {
            // The versus screen's right portrait and name are set before the screen is displayed.
            VersusScreen screen = Game.ScreenManager.GetScreenFromType(ScreenType.Versus, false) as VersusScreen;
            SpriteObj rightPortrait = screen.rightPortrait;
            rightPortrait.ChangeSprite("Portrait_CharonLaugh_Sprite");
            rightPortrait.Flip = SpriteEffects.FlipHorizontally;
            BrawlerTextObj rightNameText = screen.rightNameText;
            rightNameText.Text = LocaleBuilder.getString("LOC_ID_BOSS_FIGHTS_CHARON_NAME", rightNameText);
            Game.ScreenManager.DisplayScreen(ScreenType.Versus, 0);

            // 2.7 s leaves the versus screen up before control returns.
            Tweener.Tween.RunFunction(2.7f, this, "SpawnAnimationComplete", charon, shadow);
        }

        public void SpawnAnimationComplete(BrawlerContainerObj charon, BrawlerSpriteObj shadow)
        {
            disableAllCameraLogic = false;
            disableCharacterCameraBounds = false;

            // The boss song starts only if it is not already playing, and its "bosshealth"
            // parameter starts at 100.
            if (currentSongType != SongType.World4_Boss)
                PlayMusic(SongType.World4_Boss);
            musicEvent.setParameterValue("bosshealth", 100);
            currentZone.ExecuteExternalResumeCall();

            // The temporary intro objects are handed back to the sprite manager.
            Game.SpriteManager.DestroyObj(SpriteEnum.ContainerLayered, charon);
            Game.SpriteManager.DestroyObj(SpriteEnum.SpriteLayered, shadow);
            // Iterates all players, not just active ones: living players get flipping and all
            // input back, killed ones only movement.
            for (int i = 0; i < Game.PlayerManager.playerArray_count; i++)
            {
                PlayerObj playerObj = Game.PlayerManager.playerArray[i];
                if (!playerObj.currentPlayerClass.IsKilled)
                {
                    playerObj.currentPlayerClass.LockFlip = false;
                    playerObj.inputMap.SetAllLocks(false);
                }
                else
                    playerObj.inputMap.SetMovementLocks(false);
            }
        }

        public void TransitionOutHPBar()
        {
            // Moves the HP bar up by 100 over 0.25 s, relative to wherever it is.
            Tweener.Tween.By( m_bossHPBar, 0.25f, Ease.Back.EaseOut, "Y", -100);
        }

        public override void Update(float elapsedSeconds)
        {
            base.Update(elapsedSeconds);
            // The camera is constrained after the base update so it applies to this frame's
            // movement.
            ConstrainCamera();
        }

        public override void Draw(float elapsedSeconds)
        {
            base.Draw(elapsedSeconds);

            // Colour blindness takes priority: if both flags are set, only the HSV shader is used.
            if (colorBlindnessApplied)
            {
                Game.shaderManager.SetHSVProperties(0, 0, 0, 0);
                Game.shaderManager.SetHSVShaderOpacity(1f);
                Game.shaderManager.Begin(ShaderType.HSV);
            }
            else if (glaucomaApplied)
            {
                // Saves the current target, draws the light sprite at each active player onto a
                // black mask, restores the target, then binds the mask to slot 1 with point
                // sampling for the darkness shader at 0.85 opacity.
                RenderTarget2D backbuffer = Camera.currentRenderTarget;
                Game.shaderManager.SetDarknessOpacity(0.85f);
                Camera.GraphicsDevice.SetRenderTarget(m_glaucomaRT);
                Camera.GraphicsDevice.Clear(Color.Black);
                Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, Camera.TransformMatrix);

                PlayerManager playerManager = Game.PlayerManager;
                for (int i = playerManager.activePlayerArray_count, index = 0; index < i; ++index)
                {
                    PlayerObj activePlayer = playerManager.activePlayerArray[index];
                    m_glaucomaLightSourceObj.Position = activePlayer.currentPlayerClass.Position;
                    m_glaucomaLightSourceObj.Draw(Camera, elapsedSeconds);
                }
                Camera.End();
                Camera.GraphicsDevice.SetRenderTarget(backbuffer);
                Game.shaderManager.Begin(ShaderType.Darkness);
                Camera.GraphicsDevice.Textures[1] = m_glaucomaRT;
                Camera.GraphicsDevice.SamplerStates[1] = SamplerState.PointClamp;
            }
            // Composites the scene through whichever shader is current, or none.
            Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, Game.shaderManager.GetCurrentShader());

            // Vertigo draws the scene upside down using a vertical flip.
            if (vertigoApplied)
                Camera.Draw(m_displayRT, Vector2.Zero, null, Color.White, 0, Vector2.Zero, Vector2.One, SpriteEffects.FlipVertically, 1);
            else
                Camera.Draw(m_displayRT, Vector2.Zero, Color.White);

            Camera.End();
            // The shader is ended only when one of the two branches above began it.
            if (colorBlindnessApplied || glaucomaApplied)
                Game.shaderManager.End();

            // The flash is drawn in a separate batch after the shader ends, so no effect alters
            // it.
            Camera.Begin();
            Camera.Draw(GameController.GenericTexture, new Rectangle(0, 0, 960, 540), Color.White * flashOpacity);
            Camera.End();
        }

        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                m_dialogue1 = null;
                // Both are created in LoadContent, so they are null-checked in case loading never
                // ran.
                if(m_glaucomaLightSourceObj != null)
                    m_glaucomaLightSourceObj.Dispose();
                m_glaucomaLightSourceObj = null;
                if (m_glaucomaRT != null)
                    m_glaucomaRT.Dispose();
                m_glaucomaRT = null;
                base.Dispose();
            }
        }
    }
}
