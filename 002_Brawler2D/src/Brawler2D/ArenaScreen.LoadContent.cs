/*
 * Streams per-frame arena state over the network and loads the arena screen's assets. Each local
 * player sends one message with its class, state, position, health, revive progress, aim and any
 * class-specific value. When this peer is the lobby master, it also sends the enemies it owns.
 * Enemies whose ids lie close together share messages whose positions are relative to a common
 * bounding box and id base. LoadContent is an iterator that yields after each asset so the caller
 * can spread loading over frames, and the arcade helpers build, update and draw one HUD per player
 * index.
 */
using System;
using System.Collections.Generic;
using static BlitNet;
using JalmeVik;
using cs.Blit;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Brawler2D
{
	public partial class ArenaScreen : BrawlerGameScreen
	{
		/// <summary>
		/// While set, TransmitLocalPlayerPositions sends no local player messages, but the master
		/// still sends enemy messages.
		/// </summary>
		public static bool n_transitioning = false;
		/// <summary>
		/// Held as squares, so 16 and 4225 match distances of 4 and 65 when compared with squared
		/// lengths.
		/// </summary>
		private static float minDistanceToInterpolateSqr = 16f;
		private static float maxDistanceToInterpolateSqr = 4225f;

		private void TransmitLocalPlayerPositions()
		{
			for (int playerIndex = 0; playerIndex < Game.PlayerManager.activePlayerArray_count; playerIndex++)
			{
				PlayerObj playerAtPlayerIndex = Game.PlayerManager.activePlayerArray[playerIndex];
				// Non-local players are skipped, so each peer reports only its own players.
				if (n_transitioning || !playerAtPlayerIndex.IsLocal())
				{
					continue;
				}
				PlayerClassObj playerClass = playerAtPlayerIndex.currentPlayerClass;
				// A player is sent only when not mid-jump (jumpDistance at or below zero), except
				// that a fighter doing a jump attack is still sent.
				if (!(playerClass.jumpDistance <= 0f || (playerClass is PlayerClassObj_Fighter && ((PlayerClassObj_Fighter)playerClass).isJumpAttacking)))
				{
					continue;
				}
				// Message 41 writes, in order: the class id with the pause-menu flag as its bit,
				// class type, state, position, health, flip, revive target and progress, the aim
				// angle from forcedMousePos, and joystick direction.
				BlitNet.Channel header = Sequential.Make().Put(new byte[] { 41 });
				BlitNet.Channel classChannel = CustomTypes.PutClassNullableIDWithBit<PlayerClassObj>(header, playerClass, (byte)(playerClass.n_isInPauseMenu ? 1 : 0)).Put(new byte[] { (byte)playerAtPlayerIndex.currentClassType });
				BlitNet.Channel stateChannel = CustomTypes.Put(classChannel.Put(new byte[] { (byte)playerClass.State }), ((GameObj)playerClass).Position).Put((float)playerClass.CurrentHealth);
				BlitNet.Channel channel = CustomTypes.Put(CustomTypes.PutAngle(stateChannel.Put(new byte[] { (byte)((GameObj)playerClass).Flip }).Put(playerClass.n_revivingPlayer).Put((float)playerClass.currentRevive), playerClass.forcedMousePos), playerClass.leftJoystickDirection);
				// Engineer and tank messages carry one extra trailing value, so the message length
				// depends on class type.
				if (playerAtPlayerIndex.currentClassType == ClassType.Engineer)
				{
					PlayerClassObj_Engineer engineer = (PlayerClassObj_Engineer)playerClass;
					channel.Put(engineer.currentAmmo);
				}
				else if (playerAtPlayerIndex.currentClassType == ClassType.Tank)
				{
					PlayerClassObj_Tank tank = (PlayerClassObj_Tank)playerClass;
					channel.Put((float)tank.shieldCurrentHealth);
				}
				channel.Send();
			}
			if (!Lobby.IsMaster)
			{
				return;
			}
			// The master sends only enemies that are not jumping, are not a Prometheus wall, are
			// owned here and are marked dirty.
			Bag<EnemyObj> enemies = new Bag<EnemyObj>(currentZone.enemyList.ToArray()).Where((EnemyObj e) => e.jumpDistance <= 0f && !e.isPrometheusWall && e.NetOwner() && e.DirtyNetworkEnemy()).NewBag();
			Vector2 p0;
			// p0 becomes the top-left corner of the enemies' bounding box, and width and height
			// its span. An empty set keeps the fold seeds, but that case leaves through the
			// single-enemy branch before these values are used.
			p0.X = enemies.Fold<float>(1E+08f, (float a, EnemyObj e) => Math.Min(a, ((GameObj)e).Position.X));
			p0.Y = enemies.Fold<float>(1E+08f, (float a, EnemyObj e) => Math.Min(a, ((GameObj)e).Position.Y));
			float width = enemies.Fold<float>(-1E+08f, (float a, EnemyObj e) => Math.Max(a, ((GameObj)e).Position.X)) - p0.X;
			float height = enemies.Fold<float>(-1E+08f, (float a, EnemyObj e) => Math.Max(a, ((GameObj)e).Position.Y)) - p0.Y;
			// base_id is the smallest enemy id and maxId the largest; offsets from base_id name
			// enemies in the packed messages.
			ushort base_id = enemies.Fold<ushort>((ushort)65535, (ushort id_min, EnemyObj e) => Math.Min(id_min, e.n_id));
			ushort maxId = enemies.Fold<ushort>((ushort)0, (ushort id_max, EnemyObj e) => Math.Max(id_max, e.n_id));
			// Oversized spans are only logged; the code goes on with the truncated ranges below.
			if (width > 65535f || height > 65535f || maxId - base_id > 255)
			{
				Console.WriteLine("EEEE: Greater than expected " + width + "," + height + "," + (maxId - base_id));
			}
			ushort rangeX = (ushort)width;
			ushort rangeY = (ushort)height;
			// An enemy whose id lies within 255 of base_id can be named by a one-byte offset. For
			// example, with base_id 100, id 300 gives 200 and is packed, while id 400 gives 300
			// and is sent on its own.
			View<EnemyObj> nearIdEnemies = enemies.Where((EnemyObj e) => (ushort)(e.n_id - base_id) <= 255);
			// These estimates feed only the statistic below. The full size is 13 bytes per enemy.
			// The packed size is a 16-byte header, plus 4 bytes per packed enemy after the first,
			// plus 13 per far enemy; ten near enemies give 130 against 16 + 36 = 52.
			int fullSize = 13 * enemies.Length;
			int packedSize = 16 + 4 * (nearIdEnemies.Length - 1) + (enemies.Length - nearIdEnemies.Length) * 13;
			packedSize = Math.Min(packedSize, fullSize);
			if (Recording.global != null)
			{
				// The +1 on both sides keeps the division defined with no enemies; for 130 and 52
				// it reports 78 bytes and about 59.54 %.
				savedDELTAENC = fullSize - packedSize + " bytes (" + CustomTypes.ToFixed(2, (fullSize + 1 - (packedSize + 1)) * 100f / (fullSize + 1)) + " %)";
			}
			// With at most one packable enemy, a group message saves nothing, so each enemy goes
			// out alone as message 44 with its full id and position.
			if (nearIdEnemies.Length <= 1)
			{
				enemies.ForEach(delegate(EnemyObj e)
				{
					CustomTypes.PutClassNullableIDWithBit<CharacterObj>(CustomTypes.Put(Sequential.Make().Put(new byte[] { 44 }).Put(e.n_id), ((GameObj)e).Position), e.currentTarget, (byte)((GameObj)e).Flip).Send();
				});
				return;
			}
			// The base enemy is left out here because the last delegate writes it with offset 0.
			// The first delegate opens message 79 with base_id, p0 and the ranges. The second
			// appends each enemy's byte offset, X and Y quantised against p0 and the range, and
			// its target with flip. The last appends the base enemy and sends.
			nearIdEnemies.Where((EnemyObj e) => e.n_id != base_id).ForeachGroup(58, delegate
			{
				CustomTypes.Put(Sequential.Make().Put(new byte[] { 79 }).Put(base_id), p0).Put(rangeX).Put(rangeY);
			}, delegate(EnemyObj e)
			{
				CustomTypes.PutClassNullableIDWithBit<CharacterObj>(CustomTypes.PutQuarter(CustomTypes.PutQuarter(Sequential.Put(new byte[] { (byte)(e.n_id - base_id) }), ((GameObj)e).Position.X, p0.X, rangeX), ((GameObj)e).Position.Y, p0.Y, rangeY), e.currentTarget, (byte)((GameObj)e).Flip);
			}, delegate
			{
				EnemyObj enemy = EnemyObj.GetEnemy(base_id);
				CustomTypes.PutClassNullableIDWithBit<CharacterObj>(CustomTypes.PutQuarter(CustomTypes.PutQuarter(Sequential.Put(new byte[1]), ((GameObj)enemy).Position.X, p0.X, rangeX), ((GameObj)enemy).Position.Y, p0.Y, rangeY), enemy.currentTarget, (byte)((GameObj)enemy).Flip).Send();
			});
			// Enemies too far in id from base_id are sent alone as message 44 with the full id.
			View<EnemyObj> farIdEnemies = enemies.Where((EnemyObj e) => (ushort)(e.n_id - base_id) > 255);
			farIdEnemies.ForEach(delegate(EnemyObj e)
			{
				EnemyObj.GetEnemy(base_id);
				CustomTypes.PutClassNullableIDWithBit<CharacterObj>(CustomTypes.Put(Sequential.Make().Put(new byte[] { 44 }).Put(e.n_id), ((GameObj)e).Position), e.currentTarget, (byte)((GameObj)e).Flip).Send();
			});
		}

		/// <summary>
		/// Each yield return null hands control back so loading can span frames, and the guard
		/// makes a later enumeration do nothing once content is loaded.
		/// </summary>
		public override IEnumerable<object> LoadContent()
		{
			if (IsContentLoaded)
			{
				yield break;
			}
			GraphicsDevice adapter = Game.GraphicsDevice;
			// Both offscreen targets are 960x540 and use PreserveContents, so their pixels survive
			// being unbound and rebound.
			m_displayRT = new RenderTarget2D(adapter, 960, 540, false, adapter.PresentationParameters.BackBufferFormat, adapter.PresentationParameters.DepthStencilFormat, adapter.PresentationParameters.MultiSampleCount, RenderTargetUsage.PreserveContents);
			yield return null;

			m_transparencyRT = new RenderTarget2D(adapter, 960, 540, false, adapter.PresentationParameters.BackBufferFormat, adapter.PresentationParameters.DepthStencilFormat, adapter.PresentationParameters.MultiSampleCount, RenderTargetUsage.PreserveContents);
			yield return null;

			m_missionStartGradientBG = new BrawlerSpriteObj("MissionStart_GradientBG_Sprite");
			m_missionStartGradientBG.forceDraw = true;
			// 480,270 is the centre of the 960x540 target, and the paper, stamp and title reuse
			// this position.
			m_missionStartGradientBG.Position = new Vector2(480f, 270f);
			yield return null;

			m_missionStartPaperBG = new BrawlerSpriteObj("MissionStart_PaperBG");
			m_missionStartPaperBG.forceDraw = true;
			m_missionStartPaperBG.Position = m_missionStartGradientBG.Position;
			yield return null;

			m_missionStartStamp = new BrawlerSpriteObj("MissionStart_Stamp");
			m_missionStartStamp.forceDraw = true;
			m_missionStartStamp.Position = m_missionStartPaperBG.Position;
			yield return null;

			m_missionLevelTitleText = new BrawlerTextObj("LoveYa35");
			m_missionLevelTitleText.forceDraw = true;
			m_missionLevelTitleText.FontSize = 17f;
			m_missionLevelTitleText.Text = LocaleBuilder.getString("LOC_ID_LEVEL_NAME_W01_01", m_missionLevelTitleText);
			m_missionLevelTitleText.TextAlign = TextAlign.Center;
			m_missionLevelTitleText.HeightAnchorAlign = HeightAlign.Center;
			m_missionLevelTitleText.WidthAnchorAlign = WidthAlign.Center;
			m_missionLevelTitleText.Position = m_missionStartPaperBG.Position;
			m_missionLevelTitleText.TextureColor = Color.Black;
			yield return null;

			m_missionCoordinatesText = new BrawlerTextObj("LoveYa35");
			m_missionCoordinatesText.forceDraw = true;
			m_missionCoordinatesText.FontSize = 10f;
			m_missionCoordinatesText.Text = "51.5072' N, 0.1275' W";
			m_missionCoordinatesText.TextAlign = TextAlign.Left;
			m_missionCoordinatesText.HeightAnchorAlign = HeightAlign.Top;
			m_missionCoordinatesText.WidthAnchorAlign = WidthAlign.Left;
			m_missionCoordinatesText.Position = new Vector2(400f, 305f);
			m_missionCoordinatesText.dropShadowOffset = new Vector2(1f, 2f);
			m_missionCoordinatesText.dropShadowColour = Color.Black * 0.3f;
			yield return null;

			m_warningSign = new BrawlerSpriteObj("Warning_Sign");
			m_warningSign.forceDraw = true;
			m_warningSign.Position = new Vector2(480f, 270f);
			// The warning sign, glow, backdrop and stamp start hidden.
			m_warningSign.Visible = false;
			yield return null;

			m_warningBG = new BrawlerSpriteObj("Versus_ScreenGlow");
			m_warningBG.forceDraw = true;
			m_warningBG.Scale = new Vector2(2f);
			m_warningBG.Position = Vector2.Zero;
			m_warningBG.Visible = false;
			yield return null;

			m_warningBGGlow = new BrawlerSpriteObj("Warning_BGGlow");
			m_warningBGGlow.forceDraw = true;
			m_warningBGGlow.Position = m_warningSign.Position;
			m_warningBGGlow.Visible = false;
			yield return null;

			m_warningStamp = new BrawlerSpriteObj("MissionStart_Stamp");
			m_warningStamp.forceDraw = true;
			m_warningStamp.Position = m_warningSign.Position;
			m_warningStamp.Visible = false;
			yield return null;

			m_warningText = new BrawlerTextObj("AllertaStencil35");
			m_warningText.forceDraw = true;
			m_warningText.Text = LocaleBuilder.getString("LOC_ID_GAME_WARNING", m_warningText);
			m_warningText.TextAlign = TextAlign.Center;
			m_warningText.HeightAnchorAlign = HeightAlign.Center;
			m_warningText.WidthAnchorAlign = WidthAlign.Center;
			m_warningText.FontSize = (float)LocaleBuilder.getResourceInt("LOC_UI_ID_GAME_WARNING_FONT_SIZE");
			m_warningText.Position = m_warningSign.Position;
			yield return null;

			m_messageBG = new BrawlerSpriteObj("UI_SystemMessageBG_Sprite");
			m_messageBG.forceDraw = true;
			m_messageBG.Position = new Vector2(480f, 120f);
			yield return null;

			m_messageText = new PlayerActionTextObj("LoveYa35");
			m_messageText.forceDraw = true;
			m_messageText.FontSize = 15f;
			m_messageText.TextureColor = new Color(191, 179, 153);
			m_messageText.WidthAnchorAlign = WidthAlign.Center;
			m_messageText.HeightAnchorAlign = HeightAlign.Center;
			m_messageText.TextAlign = TextAlign.Center;
			m_messageText.Position = m_messageBG.Position;
			yield return null;

			m_bossHPBar = new BossHPBarObj(Game);
			m_bossHPBar.forceDraw = true;
			m_bossHPBar.Position = new Vector2(480f, 510f);
			yield return null;

			m_goCat = new Enemy_Cat_Flying(Game);
			SpriteObj catArrow = new SpriteObj("Enemy_Cat_Arrow");
			catArrow.Position = new Vector2(3f, -1f);
			m_goCat.AddChildAt(1, catArrow);
			yield return null;

			// The cat's own loading steps pass through one frame each, and the cat is initialized
			// only after they finish.
			foreach (object catStep in m_goCat.LoadContent())
			{
				yield return null;
			}
			m_goCat.Initialize();
			yield return null;

			m_goCat.isCameraShy = true;
			// The cat is parked far outside the play area until needed.
			m_goCat.Position = new Vector2(-1E+07f, -1000000f);
			m_checkpointText = new BrawlerTextObj("LoveYa35");
			m_checkpointText.forceDraw = true;
			m_checkpointText.Text = LocaleBuilder.getString("LOC_ID_MISC_CHECKPOINT_CAPS", m_checkpointText);
			m_checkpointText.FontSize = 15f;
			m_checkpointText.dropShadowOffset = new Vector2(1f, 2f);
			m_checkpointText.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Bottom);
			m_checkpointText.Position = new Vector2(20f, 530f);
			// The checkpoint text starts fully transparent.
			m_checkpointText.Opacity = 0f;
			yield return null;

			m_revive1Video = LoadVideo("Video\\Revive01");
			yield return null;

			m_revive2Video = LoadVideo("Video\\Revive02");
			yield return null;

			// The base screen's content loads last, after every arena asset.
			foreach (object baseStep in base.LoadContent())
			{
				yield return null;
			}
		}

		/// <summary>
		/// Builds one HUD for each of player indices 0 to 3. UpdateArcade and DrawArcade index this
		/// array by playerIndex, so this method must run first and indices must stay below 4.
		/// </summary>
		private void InitializeArcade()
		{
			m_playerArcadeHUD = new PlayerArcadeHUDObj[4];
			for (int i = 0; i < 4; i++)
			{
				m_playerArcadeHUD[i] = new PlayerArcadeHUDObj();
				m_playerArcadeHUD[i].forceDraw = true;
				m_playerArcadeHUD[i].SetPlayer(Game.PlayerManager.GetPlayerAtPlayerIndex(i));
			}
		}

		private void HandleInputArcade()
		{
			// Pressing H only calls Hit on player index 0's HUD.
			if (Game.InputManager.KeyJustPressed(Keys.H))
			{
				m_playerArcadeHUD[0].Hit();
			}
		}

		private void UpdateArcade()
		{
			for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
			{
				PlayerObj obj = Game.PlayerManager.activePlayerArray[i];
				// The HUD is picked by the player's own index, not by its position in the active
				// array.
				m_playerArcadeHUD[obj.playerIndex].Update();
			}
		}

		private void DrawArcade(float elapsedSeconds)
		{
			base.Camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, (DepthStencilState)null, (RasterizerState)null, (Effect)null);
			// num counts drawn HUDs, so they sit left to right 240 apart from x = 20 in active
			// order. The third active player's HUD lands at (500, 20) whatever its player index.
			int num = 0;
			for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
			{
				PlayerObj obj = Game.PlayerManager.activePlayerArray[i];
				int playerIndex = obj.playerIndex;
				((GameObj)m_playerArcadeHUD[playerIndex]).Position = new Vector2((float)(num * 240 + 20), 20f);
				((GameObj)m_playerArcadeHUD[playerIndex]).Draw(base.Camera, elapsedSeconds);
				num++;
			}
			base.Camera.End();
		}

		/// <summary>
		/// Written only while Recording.global is set, holding the last enemy-packing saving as
		/// text.
		/// </summary>
		public static string savedDELTAENC = "";

		public enum MissionEndState
		{
			PASS = 0,
			FAIL = 1,
			WAIT = 2
		}
	}
}
