/*
 * Menu panel shown when an online player has joined: a background sprite and a centred localized
 * message drop in from above on entry and slide back up on exit, and then the parent menu switches
 * to the target menu. Positions captured at the end of LoadContent are restored before each entry,
 * so repeated transitions start from the same layout. Entry and exit are chains of tweens whose
 * end handlers are named by string. m_transitioning stays true from the start of each chain to its
 * last handler, and while it is true Draw also renders the target menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using Microsoft.Xna.Framework;
using Tweener.Ease;
using Tweener;
using Ease = Tweener.Ease;

namespace Brawler2D
{
    class NetworkJoinMenuObj : MenuObj
    {
        MenuType m_menuToLoad = MenuType.Join;
        public MenuType menuToLoad { get { return m_menuToLoad; } set { m_menuToLoad = value; } }

        private List<GameObj> m_fadeInObjsList;
        /// <summary>
        /// Parallel to m_fadeInObjsList by index. It is filled at the end of LoadContent, so
        /// ResetPositions relies on LoadContent having run to completion.
        /// </summary>
        private List<Vector2> m_storedPosList;

        SpriteObj m_bg;
        BrawlerTextObj m_text;

        public NetworkJoinMenuObj(MenuSubscreen parentMenu)
            : base(parentMenu)
        {
             m_fadeInObjsList = new List<GameObj>();
            m_storedPosList = new List<Vector2>();

            this.menuType = MenuType.NetworkJoin;
        }

        /// <summary>
        /// This iterator yields between steps so that loading can be spread over several frames.
        /// The caller must enumerate it to the end, or the positions are never stored.
        /// </summary>
        override public IEnumerable<Object> LoadContent()
        {
            #region background & text

            m_bg = new SpriteObj("LoadoutUI_CreateProfileBackground_Sprite");
            m_bg.forceDraw = true;
            m_bg.Position = this.Position;
            m_fadeInObjsList.Add(m_bg);

            yield return null;
            m_text = new BrawlerTextObj("Banger35");
            m_text.forceDraw = true;
            m_text.TextAlign = TextAlign.Center;
            m_text.WidthAnchorAlign = WidthAlign.Center;
            m_text.HeightAnchorAlign = HeightAlign.Center;
            m_text.FontSize = 10;
            yield return null;
            m_text.Text = LocaleBuilder.getString("LOC_ID_READYSCREEN_ONLINE_PLAYER_JOINED", m_text);
            m_text.Position = new Vector2(this.AbsBounds.Center.X, this.AbsBounds.Center.Y );
            m_fadeInObjsList.Add(m_text);

            #endregion
            yield return null;

            foreach (GameObj gameObj in m_fadeInObjsList)
            {
                m_storedPosList.Add(gameObj.Position);
            }

            yield return null;
        }

        public override void OnEnterTransition()
        {
            ResetPositions();

            // Coming back from profile creation skips the drop-in and leaves the panel at its
            // stored positions.
            if (parentMenu.previousMenuType != MenuType.CreateProfile)
            {
                m_transitioning = true;

                // Objects are lifted 540 units and tweened down by the same amount over 0.2.
                // OnEnterTransition2 then moves them up 10 and OnEnterTransition3 moves them back
                // down 10, so they end exactly at their stored Y.
                float traveldistance = 540;
                for (int i = 0; i < m_fadeInObjsList.Count; i++)
                {
                    m_fadeInObjsList[i].Y -= traveldistance;
                }

                float bounce = 10;
                foreach (GameObj gameObj in m_fadeInObjsList)
                {
                    Tween.By(gameObj, 0.2f, Tween.EaseNone, "Y", traveldistance);
                }
                // The handler is looked up by method name, so renaming OnEnterTransition2 breaks
                // the chain. bounce is passed on as its argument.
                Tween.AddEndHandlerToLastTween(this, "OnEnterTransition2", bounce);
            }
        }

        public void OnEnterTransition2(float bounce)
        {
            foreach (GameObj gameObj in m_fadeInObjsList)
            {
                Tween.By(gameObj, 0.05f, Tween.EaseNone, "Y", -bounce);
            }
            Tween.AddEndHandlerToLastTween(this, "OnEnterTransition3", bounce);
        }

        public void OnEnterTransition3(float bounce)
        {
            foreach (GameObj gameObj in m_fadeInObjsList)
            {
                Tween.By(gameObj, 0.07f, Tween.EaseNone, "Y", bounce);
            }
            Tween.AddEndHandlerToLastTween(this, "TransitionComplete");
        }


        public void TransitionComplete()
        {
            m_transitioning = false;
        }


        /// <summary>
        /// Forces the exit to return to the Join menu, whatever target was set before.
        /// </summary>
        public override void CancelOnline()
        {
            m_menuToLoad = MenuType.Join;
            OnExit();
            OnExitTransition();
        }
        public override void OnExitTransition()
        {
            m_transitioning = true;
            GameController.soundManager.PlayEvent("event:/SFX/Front End/General/sfx_fe_gen_confirm_transition"); 

            // For Join, the joined player is deactivated and the parent menu is reset and
            // re-activated before the Join menu enters. For CharacterSelect, that menu starts its
            // own entry transition while this panel slides out.
            if (m_menuToLoad == MenuType.Join)
            {
                parentMenu.loadoutScreen.Game.PlayerManager.DeactivatePlayer(parentMenu.selectedPlayer);
                parentMenu.Reset(true);
                parentMenu.Active = true;
                parentMenu.GetMenuObj(m_menuToLoad).OnEnter();
            }
            else if (m_menuToLoad == MenuType.CharacterSelect)
            {
                parentMenu.GetMenuObj(m_menuToLoad).OnEnter();
                parentMenu.GetMenuObj(m_menuToLoad).OnEnterTransition();
            }


            foreach (GameObj gameObj in m_fadeInObjsList)
            {
                Tween.By(gameObj, 0.25f, Ease.Cubic.EaseIn, "Y", -540);
            }
            // OnExitTransitionComplete swaps the menus only after the 540-unit upward slide has
            // finished.
            Tween.AddEndHandlerToLastTween(this, "OnExitTransitionComplete");
        }

        public void OnExitTransitionComplete()
        {
            m_transitioning = false;
            parentMenu.SwapMenuObjs(m_menuToLoad, true);
        }

        

        private void ResetPositions()
        {
            for (int i = 0; i < m_fadeInObjsList.Count; i++ )
            {
                m_fadeInObjsList[i].Position = m_storedPosList[i];
            }
        }



        public override void HandleInput()
        {
        }

        /// <summary>
        /// Selects the player found at the parent's playerIndex and makes that player's
        /// profileIndex the selected profile.
        /// </summary>
        public void JoinPlayer()
        {
            parentMenu.selectedPlayer = parentMenu.game.PlayerManager.GetPlayerAtPlayerIndex(parentMenu.playerIndex);
            parentMenu.selectedProfile = parentMenu.selectedPlayer.profileIndex;
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            base.Draw(camera, elapsedSeconds);
            // During both the entry and exit chains, the target menu is drawn before m_bg and
            // m_text, so it appears beneath this panel.
            if (m_transitioning)
            {
                parentMenu.GetMenuObj(menuToLoad).Draw(camera, elapsedSeconds);
            }

            m_bg.Draw(camera, elapsedSeconds);
            m_text.Draw(camera, elapsedSeconds);
            
        }
    }
}
