/*
 * Adds game-specific debug cvars and keyboard shortcuts on top of the base DebugManager, and draws
 * enemy range circles in world space. Initialize sets up the extra cvars before the base class
 * initializes. Each Update reads the hotkeys before base.Update runs. Most keys flip a boolean
 * cvar through ToggleCVarState. Others step numeric cvars, change the static time-scale modifier,
 * give players gold or call TrailerEV toggles. Draw reads the display_enemy_radii cvar to decide
 * whether to outline each live enemy's melee and projectile ranges, then hands off to the base
 * drawing.
 */
using JalmeVik;
using CDGCore;
using Microsoft.Xna.Framework.Graphics;
using InputSystem2;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    public class BrawlerDebugManager : DebugManager
    {
        /// <summary>
        /// Held so hotkeys and drawing can reach the input, player and screen managers; cleared in
        /// Dispose.
        /// </summary>
        private GameController m_game;

        public BrawlerDebugManager(GameController game, InputManager inputManager, PhysicsManager physicsManager, GraphicsDevice graphics, string fontName) : 
            base(inputManager, physicsManager, graphics, fontName)
        {
            m_game = game;
        }

        public override void Initialize()
        {
            // Each call gives a cvar name, its default value as a string, flags and help text. The
            // layer cvars default to "-1" rather than "0".
            CVarSystem.GetCVar("display_enemy_radii", "0", cvar_flags.CVAR_SYSTEM | cvar_flags.CVAR_CHEAT, "Toggles detection radii of all enemies");
            CVarSystem.GetCVar("force_num_players", "0", cvar_flags.CVAR_GAME | cvar_flags.CVAR_CHEAT, "Forces the number of players if greater than available players");
            CVarSystem.GetCVar("set_str_int_max", "0", cvar_flags.CVAR_SYSTEM | cvar_flags.CVAR_CHEAT, "Sets player strength and intelligence to 99999");
            CVarSystem.GetCVar("toggle_invincible", "0", cvar_flags.CVAR_SYSTEM | cvar_flags.CVAR_CHEAT, "Makes players invincible");
            CVarSystem.GetCVar("display_enemy_target_pos", "0", cvar_flags.CVAR_SYSTEM | cvar_flags.CVAR_CHEAT, "Displays where an enemy is going to move to.");
            CVarSystem.GetCVar("disable_layer", "-1", cvar_flags.CVAR_GAME | cvar_flags.CVAR_CHEAT, "Disables a layer visibility.");
            CVarSystem.GetCVar("enable_layer", "-1", cvar_flags.CVAR_GAME | cvar_flags.CVAR_CHEAT, "Enables a layer visibility.");
            CVarSystem.GetCVar("display_prints", "0", cvar_flags.CVAR_SYSTEM | cvar_flags.CVAR_CHEAT, "Toggles display of debug prints.");
            CVarSystem.GetCVar("enemy_spawn_limit_mod", "0", cvar_flags.CVAR_FLOAT | cvar_flags.CVAR_CHEAT, "Modifies the enemy spawn limit");
            // The base class initializes only after all game-specific cvars above have been set
            // up.
            base.Initialize();
        }

        /// <summary>
        /// Every check uses KeyJustPressed and none of them return early, so each key acts once per
        /// press and several keys pressed in the same frame all take effect. The elapsedSeconds
        /// parameter is not read.
        /// </summary>
        public void HandleDebugHotkeys(float elapsedSeconds)
        {
            if (m_game.InputManager.KeyJustPressed(Keys.F1))
            {
                // F1 to F10 each flip a boolean cvar: the value is read, negated and written back.
                ToggleCVarState("display_terrain_boxes");
            }
            if (m_game.InputManager.KeyJustPressed(Keys.F2))
            {
                ToggleCVarState("display_weapon_boxes");
            }
            if (m_game.InputManager.KeyJustPressed(Keys.F3))
            {
                ToggleCVarState("display_body_boxes");
            }
            if (m_game.InputManager.KeyJustPressed(Keys.F4))
            {
                ToggleCVarState("display_bounding_boxes");
            }
            if (m_game.InputManager.KeyJustPressed(Keys.F5))
            {
                ToggleCVarState("display_enemy_radii");
            }
            if (m_game.InputManager.KeyJustPressed(Keys.F6))
            {
                ToggleCVarState("set_str_int_max");
            }
            if (m_game.InputManager.KeyJustPressed(Keys.F7))
            {
                ToggleCVarState("toggle_invincible");
            }
            if (m_game.InputManager.KeyJustPressed(Keys.F8))
            {
                ToggleCVarState("display_enemy_target_pos");
            }
            if (m_game.InputManager.KeyJustPressed(Keys.F9))
            {
                ToggleCVarState("display_fps");
            }
            if (m_game.InputManager.KeyJustPressed(Keys.F10))
            {
                ToggleCVarState("display_prints");
            }
            if (m_game.InputManager.KeyJustPressed(Keys.OemPlus))
            {
                // Plus and minus change the spawn-limit modifier by 0.5 per press. For example,
                // three presses of plus starting from 0 give 1.5.
                CVarSystem.SetCVarFloat("enemy_spawn_limit_mod", CVarSystem.GetCVarFloat("enemy_spawn_limit_mod") + 0.5f);
            }
            if (m_game.InputManager.KeyJustPressed(Keys.OemMinus))
            {
                CVarSystem.SetCVarFloat("enemy_spawn_limit_mod", CVarSystem.GetCVarFloat("enemy_spawn_limit_mod") - 0.5f);
            }
            if (m_game.InputManager.KeyJustPressed(Keys.D1))
            {
                // Number keys 1 to 4 write that exact number into force_num_players instead of
                // toggling it.
                CVarSystem.SetCVarInteger("force_num_players", 1);
            }
            if (m_game.InputManager.KeyJustPressed(Keys.D2))
            {
                CVarSystem.SetCVarInteger("force_num_players", 2);
            }
            if (m_game.InputManager.KeyJustPressed(Keys.D3))
            {
                CVarSystem.SetCVarInteger("force_num_players", 3);
            }
            if (m_game.InputManager.KeyJustPressed(Keys.D4))
            {
                CVarSystem.SetCVarInteger("force_num_players", 4);
            }
            if (m_game.InputManager.KeyJustPressed(Keys.OemCloseBrackets))
            {
                // The closing and opening bracket keys change the static
                // GameController.timeScaleMod by 0.05 per press. For example, two presses of the
                // closing bracket raise it by 0.1.
                GameController.timeScaleMod += 0.05f;
            }
            if (m_game.InputManager.KeyJustPressed(Keys.OemOpenBrackets))
            {
                GameController.timeScaleMod -= 0.05f;
            }
            if (m_game.InputManager.KeyJustPressed(Keys.D5))
            {
                // Only the first activePlayerArray_count entries are visited, so only active
                // players receive gold.
                PlayerManager playerManager = m_game.PlayerManager;
                for (int i = 0, len = playerManager.activePlayerArray_count; i < len; ++i)
                {
                    PlayerObj player = playerManager.activePlayerArray[i];
                    // Both the current and the running total gold go up by 10000, so the two
                    // counters stay in step.
                    player.goldCollected += 10000;
                    player.totalGoldCollected += 10000;
                }
            }
            if (m_game.InputManager.KeyJustPressed(Keys.Y))
            {
                // Keys Y, U, I, O, P and tilde each call one TrailerEV toggle. Some of these calls
                // take the game controller and some take no argument.
                TrailerEV.TogglePlayerVisibility(m_game);
            }
            if (m_game.InputManager.KeyJustPressed(Keys.U))
            {
                TrailerEV.ToggleEnemyVisibility(m_game);
            }
            if (m_game.InputManager.KeyJustPressed(Keys.I))
            {
                TrailerEV.ToggleGameUI();
            }
            if (m_game.InputManager.KeyJustPressed(Keys.O))
            {
                TrailerEV.ToggleInputIcons();
            }
            if (m_game.InputManager.KeyJustPressed(Keys.P))
            {
                TrailerEV.ToggleMagentaBG(m_game);
            }
            if (m_game.InputManager.KeyJustPressed(Keys.OemTilde))
            {
                TrailerEV.ToggleDebugUI();
            }
        }

        public override void Update(float elapsedSeconds, GameTime gameTime)
        {
            // Hotkeys are handled before base.Update, so a cvar changed by a key press is already
            // set when the base update runs in the same frame.
            HandleDebugHotkeys(elapsedSeconds);
            base.Update(elapsedSeconds, gameTime);
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            // A deferred, alpha-blended batch with point sampling and the camera's transform draws
            // the circles in world coordinates. It is ended before base.Draw is called.
            camera.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, camera.TransformMatrix);
            if (CVarSystem.GetCVarBool("display_enemy_radii"))
            {
                ArenaScreen screen = m_game.ScreenManager.arenaScreen;
                // There may be no arena screen, for example outside a match; in that case nothing
                // is drawn.
                if (screen != null)
                {
                    for (int i = 0; i < screen.currentAndGlobalEnemyArray_count; ++i)
                    {
                        EnemyObj enemy = screen.currentAndGlobalEnemyArray[i];
                        // Inactive, hidden or killed enemies in the array are skipped.
                        if (enemy.Active && enemy.Visible && !enemy.IsKilled)
                        {
                            // The scale makes the circle texture's width equal to the range's
                            // diameter. For example, a meleeRange of 150 with a 300-pixel-wide
                            // texture gives 300 / 300 = 1.
                            float scale = (enemy.meleeRange * 2) / (float)GameController.GenericCircle.Width;
                            camera.Draw(GameController.GenericCircle, enemy.AbsPosition, null, Color.Red, 0f, new Vector2(250, 250), scale, SpriteEffects.None, 1f);
                            scale = (enemy.projectileRange * 2) / (float)GameController.GenericCircle.Width;
                            // A second circle is drawn at the same position with the same origin:
                            // red shows melee range and white shows projectile range.
                            camera.Draw(GameController.GenericCircle, enemy.AbsPosition, null, Color.White, 0f, new Vector2(250, 250), scale, SpriteEffects.None, 1f);
                        }
                    }
                }
            }
            camera.End();
            base.Draw(camera, elapsedSeconds);
        }

        public override void Dispose()
        {
            // The IsDisposed guard makes a second Dispose call do nothing.
            if (!IsDisposed)
            {
                m_game = null;
                base.Dispose();
            }
        }

        private void ToggleCVarState(string cvar)
        {
            // Reads the cvar as a bool and writes back the opposite value.
            CVarSystem.SetCVarBool(cvar, !CVarSystem.GetCVarBool(cvar));
        }
    }
}
