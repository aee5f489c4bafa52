/*
 * Drives the join panel of one player slot in the loadout menu: a pulsing press-start prompt over
 * four character splash images that scroll downward and wrap around. LoadContent is an iterator
 * that builds these objects in steps, yielding null between them so loading can be spread out.
 * Enter and exit transitions tween the prompt and splashOpacity and keep m_transitioning true
 * until the last tween's end handler calls TransitionComplete; HandleInput ignores input in the
 * meantime. Input either joins a player already active at the menu's player index, routing them to
 * profile or character select, or turns Start and Enter presses into gamepad requests to the
 * lobby.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using JalmeVik;
using Tweener;
using Tweener.Ease;
using cs.Blit;

namespace Brawler2D
{
    class JoinMenuObj : MenuObj
    {
        /// <summary>
        /// Vertical spacing between the stacked splash images set up in LoadContent.
        /// </summary>
        const float SPLASH_HEIGHT = 135;
        /// <summary>
        /// Downward scroll speed of the splashes in units per second, applied in Draw.
        /// </summary>
        const float SPLASH_SCROLL_SPEED = 10;

        /// <summary>
        /// Time input for the press-start pulse in Draw; it only advances while no transition is
        /// running.
        /// </summary>
        float m_totalElapsedSeconds = 0;

        SpriteObj m_engineerSplash;
        SpriteObj m_tankSplash;
        SpriteObj m_fighterSplash;
        SpriteObj m_sniperSplash;
        List<SpriteObj> m_splashList;
        SpriteObj m_splashBG;
        BrawlerTextObj m_pressStartText;

        /// <summary>
        /// Opacity applied to every splash on each Draw; the transitions tween it by name.
        /// </summary>
        public float splashOpacity { get; set; }


        public JoinMenuObj(MenuSubscreen parentMenu)
            : base(parentMenu)
        {
            this.menuType = MenuType.Join;
        }

        public override IEnumerable<object> LoadContent()
        {
            m_pressStartText = new BrawlerTextObj("Banger35");
            m_pressStartText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_MENU_PRESS_START_TO_JOIN_FONT_SIZE");
            m_pressStartText.Rotation = -15;
            m_pressStartText.Text = LocaleBuilder.getString("LOC_ID_MENU_PRESS_START_TO_JOIN", m_pressStartText);
            m_pressStartText.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Bottom);
            m_pressStartText.dropShadowOffset = new Vector2(2, 2);
            // Centred on the parent menu's bounds here; ResetPositions later recentres it on this
            // object's own bounds.
            m_pressStartText.Position = new Vector2(parentMenu.AbsBounds.Center.X, parentMenu.AbsBounds.Center.Y);

            yield return null;

            m_splashList = new List<SpriteObj>();
            float splashHeight = SPLASH_HEIGHT;
            // Random vertical starting offset in the -400 to 0 range for the whole column of
            // splashes.
            float startingSplashY = RNG.get(521).RandomInt(-400, 0);

            m_engineerSplash = new SpriteObj("LoadoutUI_EngineerJoinSplash_Sprite");
            m_engineerSplash.forceDraw = true;
            m_engineerSplash.Position = new Vector2(this.X, this.Y + startingSplashY);
            yield return null;

            m_tankSplash = new SpriteObj("LoadoutUI_TankJoinSplash_Sprite");
            m_tankSplash.forceDraw = true;
            yield return null;

            // Each splash sits one SPLASH_HEIGHT below the previous one; a start offset of -200
            // gives offsets of -200, -65, 70 and 205 from this.Y.
            m_tankSplash.Position = new Vector2(m_engineerSplash.X, m_engineerSplash.Y + splashHeight);

            m_sniperSplash = new SpriteObj("LoadoutUI_SniperJoinSplash_Sprite");
            m_sniperSplash.forceDraw = true;
            m_sniperSplash.Position = new Vector2(m_engineerSplash.X, m_engineerSplash.Y + (splashHeight * 2));
            yield return null;

            m_fighterSplash = new SpriteObj("LoadoutUI_FighterJoinSplash_Sprite");
            m_fighterSplash.forceDraw = true;
            m_fighterSplash.Position = new Vector2(m_engineerSplash.X, m_engineerSplash.Y + (splashHeight * 3));

            // List order sets the order in which Draw scrolls and draws the splashes.
            m_splashList.Add(m_engineerSplash);
            m_splashList.Add(m_tankSplash);
            m_splashList.Add(m_sniperSplash);
            m_splashList.Add(m_fighterSplash);
            yield return null;

            m_splashBG = new SpriteObj("");
            m_splashBG.forceDraw = true;
            m_splashBG.TextureColor = Color.Black;
            yield return null;
        }

        public override void OnEnter()
        {
            //Set time to 1 second right at the start so text is guaranteed visible first time around.
            m_totalElapsedSeconds = 1;

            //If the parent menu has a player assigned to it, automatically try to join them
            if (parentMenu.game.PlayerManager.IsPlayerIndexActive(this.parentMenu.playerIndex))
            {
                // An already active player skips the prompt entirely.
                this.JoinPlayer();
            }
        }

        public override void OnExit()
        {
        }

        public override void OnEnterTransition()
        {
            // ResetPositions recentres and fully shows the text before it is offset and hidden, so
            // every entry starts from the same place.
            ResetPositions();
            m_transitioning = true;
            int screenIndex = parentMenu.menuIndex;
            m_pressStartText.Y -= 30;    //Set position a little lower first so we can slide it up.
            m_pressStartText.Opacity = 0;
            splashOpacity = 0;

            Tween.To(this, .5f, Tween.EaseNone, "splashOpacity", 1);
            // Each slot waits 0.05 s per menu index, so index 2 starts after 0.1 s and the panels
            // animate in a cascade; the By tween returns the 30 units taken above.
            Tween.By(m_pressStartText, .35f, Quad.EaseOut, "delay", 0.05f * screenIndex, "Y", 30);
            Tween.To(m_pressStartText, .35f, Tween.EaseNone, "delay", 0.05f * screenIndex, "Opacity", 1);
            // Attached to the opacity tween, the last one created; when it ends it calls
            // TransitionComplete by name, which re-enables input.
            Tween.AddEndHandlerToLastTween(this, "TransitionComplete");
        }

        public override void OnExitTransition()
        {
            m_transitioning = true;

            // Splashes fade out in 0.25 s while the prompt moves 50 units up and fades over 0.5 s;
            // input stays blocked until that opacity tween ends.
            Tween.To(this, 0.25f, Tween.EaseNone, "splashOpacity", 0);
            Tween.By(m_pressStartText, 0.5f, Quad.EaseOut, "Y", -50);
            Tween.To(m_pressStartText, 0.5f, Tween.EaseNone, "Opacity", 0);
            Tween.AddEndHandlerToLastTween(this, "TransitionComplete");
            //transition menu stuff away
        }

        public void TransitionComplete()
        {
            m_transitioning = false;
        }

        public void ResetPositions()
        {
            m_pressStartText.Position = new Vector2(AbsBounds.Center.X, AbsBounds.Center.Y);
            m_pressStartText.Opacity = 1;
            splashOpacity = 1;
        }

        public override void HandleInput()
        {
            // Input is ignored until TransitionComplete runs.
            if(m_transitioning)
            {
                return;
            }
            //First checks to see if player has joined. Then checks start input at default controller (keyboard).
            if (parentMenu.game.PlayerManager.IsPlayerIndexActive(this.parentMenu.playerIndex))
            {
                // A player who becomes active after OnEnter is joined on the next input poll.
                this.JoinPlayer();
                return;
            }

            this.CheckForPlayerJoin();
        }

        //Create new player, and then set selected profile accordingly
        public void JoinPlayer()
        {
            parentMenu.selectedPlayer = parentMenu.game.PlayerManager.GetPlayerAtPlayerIndex(parentMenu.playerIndex);
            parentMenu.selectedProfile = parentMenu.selectedPlayer.profileIndex;

            Console.WriteLine("JOINED => playerIndex: {0}, profileIndex: {1}, controllerIndex: {2}", parentMenu.playerIndex, parentMenu.selectedPlayer.profileIndex, parentMenu.selectedPlayer.controllerIndex);
            //If the player has no selected profile, prompt them to select one
            if (parentMenu.selectedProfile == 0)
            {
                // A profile index of 0 means none is chosen; only players with a controller index
                // of 0 or more go to profile selection, and the rest stay on this screen.
                if (parentMenu.selectedPlayer.controllerIndex >= 0)
                {
                    // SwapMenuObjs is followed by explicit OnEnter and OnEnterTransition calls on
                    // the new current object so the profile screen runs its entry setup and
                    // animation.
                    parentMenu.SwapMenuObjs(MenuType.SelectProfile, true);
                    parentMenu.currentMenuObj.OnEnter();
                    parentMenu.currentMenuObj.OnEnterTransition();
                }
                else
                {
                    //InputMode raw joiners do not have a profileIndex. These should go straight to CharacterSelect
                    return;
                }
            }
            //If the profile has been selected, send them to Character Select (controller joins or "RequestPlayerData" engine messages do this internally)
            else
            {
                parentMenu.SwapMenuObjs(MenuType.CharacterSelect, true);
            }
        }

        private void CheckForPlayerJoin()
        {
            var game = this.parentMenu.loadoutScreen.Game;
            // Polls controller indices 0 through 4 inclusive, five in all.
            for (int controllerIndex = 0; controllerIndex <= 4; controllerIndex++)
            {
                if (game.InputManager.ButtonJustPressed(Buttons.Start, (sbyte)controllerIndex))
                {
                    // Start on a controller that has no player asks the lobby for that gamepad
                    // slot.
                    if (game.PlayerManager.GetPlayerAtControllerIndex(controllerIndex) == null)
                    {
                        BlitNet.Lobby.RequestGamepad((byte)controllerIndex);
                        continue;
                    }
                }
                else if (game.InputManager.KeyJustPressed(Keys.Escape) || game.InputManager.ButtonJustPressed(Buttons.B, (sbyte)controllerIndex))
                {
                    // Backing out is only handled for a client that is not master: if no active
                    // player is local, the player is asked whether to leave the online session,
                    // and the break keeps the prompt from being raised again for later indices.
                    if (!BlitNet.Lobby.IsMaster)
                    {
                        bool localJoined = false;
                        PlayerManager pman = game.PlayerManager;
                        for (int i = 0, i_count = pman.activePlayerArray_count; i < i_count; i++)
                        {
                            if (pman.activePlayerArray[i].IsLocal())
                            {
                                localJoined = true;
                                break;
                            }
                        }
                        if (!localJoined)
                        {
                            parentMenu.loadoutScreen.LeaveOnlineAsk(null);
                            break;
                        }
                    }
                    continue;
                }
            }

            if (game.InputManager.KeyJustPressed(Keys.Enter))
            {
                // Enter on the keyboard counts as a join request for controller slot 0.
                if (game.PlayerManager.GetPlayerAtControllerIndex(0) == null)
                {
                    BlitNet.Lobby.RequestGamepad(0);
                }
            }
        }


        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);
            for (int i = 0; i < m_splashList.Count; i++)
            {
                // Scroll step for this frame, for example 10 × 0.016 = 0.16 units at 60 frames per
                // second.
                float D = SPLASH_SCROLL_SPEED * elapsedSeconds;
                SpriteObj current = m_splashList[i];
                current.Y += D;
                current.Opacity = splashOpacity;
                current.Draw(camera, elapsedSeconds);

                float y = current.Y;
                CDGRect absBounds = current.AbsBounds;
                // Overflow beyond the 540 limit at the bottom or above 0 at the top; a positive
                // value means part of the sprite is cut off on that side.
                float bottomEdgeOutside = absBounds.Bottom - 540;
                float topEdgeOutside = 0 - absBounds.Top;
                if (bottomEdgeOutside > 0)
                {
                    // A second copy is drawn at the opposite edge so the cut-off part shows there,
                    // then Y is restored; height 200 with the bottom at 600 gives overflow 60 and
                    // a copy at Y -140.
                    current.Y = 0 - (absBounds.Height - bottomEdgeOutside);
                    current.Opacity = splashOpacity;
                    current.Draw(camera, elapsedSeconds);
                    current.Y = y;
                }
                else if (topEdgeOutside > 0)
                {
                    // Mirror case: a sprite whose top is 30 units above 0 gets a copy at Y 510.
                    current.Y = 540 - topEdgeOutside;
                    current.Opacity = splashOpacity;
                    current.Draw(camera, elapsedSeconds);
                    current.Y = y;
                }

                // Once the sprite itself passes 540 it wraps to 0, which completes the loop.
                if (current.Y > 540)
                {
                    current.Y = 0;
                }
            }

            if (!m_transitioning)
            {
                // |sin(1.5 t)| repeats about every 2.09 s; starting t at 1 gives |sin 1.5| ≈
                // 0.997, so the prompt begins nearly opaque.
                m_pressStartText.Opacity = (float)Math.Abs(Math.Sin(m_totalElapsedSeconds * 1.5f));
                m_totalElapsedSeconds += elapsedSeconds;
            }
            m_pressStartText.Draw(camera, elapsedSeconds);
        }

        public override void RefreshTextObjs()
        {
            // Re-reads the localized font size so a language change also resizes the prompt.
            m_pressStartText.FontSize = LocaleBuilder.getResourceInt("LOC_UI_ID_MENU_PRESS_START_TO_JOIN_FONT_SIZE");
            base.RefreshTextObjs();
        }
    }
}
