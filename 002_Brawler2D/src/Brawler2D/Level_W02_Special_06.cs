/*
 * Runs a stage with a map object the host can use to leave the stage, and records on exit whether
 * its monolith was beaten. LoadContent builds the floating prompt text and a context object that
 * names LoadMap as its action. Initialize finds the Map sprite, the monolith's skill type and the
 * MapTrigger rectangle. Each Update places the pulsing prompt above the map and gives the host
 * that context object while the host stands in the trigger. LoadMap plays a transition sound and
 * exits the stage, and Draw adds the prompt on top of the stage.
 */
#region Using Statements

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using JalmeVik;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

#endregion // Using Statements

namespace Brawler2D
{
    class Level_W02_Special_06 : ArenaScreen
    {
        private SkillType m_monolithType;

        private JalmeVik.CDGRect m_mapTriggerRect;
        private BrawlerTextObj m_goToMapText;

        private ContextSensitiveObj m_mapContextObj;
        private BrawlerContainerObj m_mapSprite;

        private float m_elapsedTime;

        public Level_W02_Special_06(GameController game)
            : base(game)
        {
            timeOfDay = TimeOfDay.Sunrise;
            m_defaultSongType = SongType.World1_BaseCamp_Old;
        }

        public override IEnumerable<object> LoadContent()
        {
            // Create the ContextSensitiveObj object class and all associated objects.
            m_goToMapText = new BrawlerTextObj("LoveYa15");
            m_goToMapText.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_goToMapText.FontSize = 9;
            m_goToMapText.dropShadowOffset = new Vector2(2);

            m_mapContextObj = new ContextSensitiveObj();
            // The context object holds this screen and the method name as a string, so renaming
            // LoadMap without updating this string breaks the link.
            m_mapContextObj.methodObject1 = this;
            m_mapContextObj.method1Name = "LoadMap";

            foreach (var item in base.LoadContent())
            {
                yield return null;
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            // The level must contain a BrawlerContainerObj named Map; otherwise the cast yields
            // null and the next line throws.
            m_mapSprite = GetObjByName("Map") as BrawlerContainerObj;
            m_mapSprite.isPixelSprite = true;

            for (int i = 0; i < Game.EnemyManager.enemyArray_count; i++)
            {
                EnemyObj enemy = Game.EnemyManager.enemyArray[i];

                Monolith_1 monolith = enemy as Monolith_1;

                if (monolith != null)
                {
                    m_monolithType = monolith.monolithSkillType;
                    // Uses break rather than return, because the trigger search below must still
                    // run.
                    break;
                }
            }

            // Only the first global zone is searched. If several triggers are named MapTrigger the
            // last one wins; with none, the rectangle keeps its default.
            foreach (TriggerObj trigger in m_globalZones[0].triggerList)
            {
                switch (trigger.Name)
                {
                    case "MapTrigger":
                        m_mapTriggerRect = trigger.AbsBounds;
                        break;
                }
            }
        }

        public override void OnEnter()
        {
            // Rebuilt from the locale strings on every entry; in multiplayer a second line is
            // appended.
            m_goToMapText.Text = LocaleBuilder.getString("LOC_ID_CAMP_GO_TO_MAP", m_goToMapText);
            if (Game.PlayerManager.isSinglePlayer == false)
            {
                m_goToMapText.Text += "\n" + LocaleBuilder.getString("LOC_ID_CAMP_HOST_ONLY", m_goToMapText);
            }

            base.OnEnter();
        }

        public override void OnExit()
        {
            PlayerObj player = Game.PlayerManager.hostPlayer;
            string stageName = this.ToString().Replace("Brawler2D.", "");
            if (player != null)
            {
                if (player.GetSkillLevel(m_monolithType) > -1) // Boss has been defeated.
                {
                    // Regardless of whether the host beat the monolith or host skipped the monolith, but the guest beat
                    // it, the host gets credit for the win.
                    Game.PlayerManager.SetAllPlayerStageState(stageName, StageState.Beaten,
                        false, true, true);
                }
                else
                {
                    Game.PlayerManager.SetAllPlayerStageState(stageName, StageState.Unlocked,
                        true, true, false);
                    Game.ScreenManager.RemoveStageAnimationState(stageName);
                }
            }

            base.OnExit();
        }

        public override void Update(float elapsedSeconds)
        {
            m_elapsedTime += elapsedSeconds;
            if (Game.PlayerManager.isSinglePlayer)
            {
                // Anchored above the map sprite, 5 px higher in multiplayer, where the text has
                // two lines.
                m_goToMapText.Position = m_mapSprite.Position + new Vector2(0, -105);
            }
            else
            {
                m_goToMapText.Position = m_mapSprite.Position + new Vector2(0, -110);
            }

            // Bob of ±2 px: sin(t * 10) * 2 repeats every 2π/10 ≈ 0.63 s.
            m_goToMapText.Y += (float)(Math.Sin(m_elapsedTime * 10) * 2); // Make text pulse.

            // Runs before base.Update, so the context object is already assigned when the base
            // update runs this frame.
            UpdateCollisionCheck();

            base.Update(elapsedSeconds);
        }

        public void UpdateCollisionCheck()
        {
            PlayerObj player1 = Game.PlayerManager.hostPlayer;

            PlayerManager playerManager = Game.PlayerManager; // Cache the property first for better performance.
            int playerCount = playerManager.activePlayerArray_count; // Cache the property first for better performance.
            // The first active player whose shadow is inside the trigger decides the outcome. A
            // guest ends the search, so a host later in the array is not checked that frame; the
            // host gets the input icon and the map context object.
            for (int i = 0; i < playerCount; i++)
            {
                PlayerObj player = playerManager.activePlayerArray[i];

                if (m_mapTriggerRect.Contains(player.currentPlayerClass.shadowPosition))
                {
                    if (player != player1)
                    {
                        break; // Guests can't use doors, only the host can.
                    }
                    player.displayInputIcon = true;
                    player.contextObj = m_mapContextObj;
                    return;
                }
            }
        }

        public void LoadMap()
        {
            GameController.soundManager.PlayEvent("event:/SFX/Front End/Transitions/sfx_fe_transition_to_lvlselect");

            base.ExitStage();
        }

        public override void Draw(float elapsedSeconds)
        {
            base.Draw(elapsedSeconds);

            // Separate batch with the camera transform, so the prompt sits in world space and is
            // drawn above everything the base drew.
            m_camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null,
                m_camera.TransformMatrix);
            m_goToMapText.Draw(m_camera, elapsedSeconds);
            m_camera.End();
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                m_goToMapText.Dispose();
                m_goToMapText = null;

                m_mapContextObj.Dispose();
                m_mapContextObj = null;

                // Only the reference is dropped; the sprite is not disposed here, since it was
                // looked up from the level's objects rather than created by this class.
                m_mapSprite = null;
                base.Dispose();
            }
        }
    }
}
