/*
 * Runs one player's slot on the loadout screen as a small state machine over menu objects. The
 * constructor builds every menu with a back-reference to this slot. LoadContent must be enumerated
 * to the end and Initialize called before OnEnter, HandleInput, Update or Draw, since those
 * dereference the current menu, which stays null until Initialize picks the join menu.
 * SwapMenuObjs then moves between menus. A separate lock overlay is always updated and drawn on
 * top and, while locked, blocks input to the current menu.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using JalmeVik;
using CDGCore;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using SpriteSystem2;
using InputSystem2;

namespace Brawler2D
{
    class MenuSubscreen : GameObj
    {
        private GameController m_game;

        private LoadoutScreen m_selectScreen;
        private CharacterSelectMenuObj m_charSelectMenuObj;
        private JoinMenuObj m_joinMenuObj;
        private SelectProfileMenuObj m_selectProfileMenuObj;
        private CreateProfileMenuObj m_createProfileMenuObj;
        private MenuObj m_currentMenuObj;
        private NetworkJoinMenuObj m_networkJoinMenuObj;
        private LockedMenuObj m_lockedMenuObj;

        /// <summary>
        /// Starts as Join so previousMenuType has a value before the first swap.
        /// </summary>
        private MenuType m_previousMenuType = MenuType.Join;

        private int m_playerIndex;
        /// <summary>
        /// Copied from the player index at construction; the playerIndex setter does not change it
        /// afterwards.
        /// </summary>
        private int m_menuIndex;

        /// <summary>
        /// Throws if read before Initialize, since the current menu is still null then.
        /// </summary>
        public bool transitioning { get { return m_currentMenuObj.transitioning; } }

        private CDGRect m_bounds;

        private PlayerObj m_selectedPlayer;
        private sbyte m_selectedProfile;

        private bool m_ready;

        public sbyte selectedProfile
        {
            get { return m_selectedProfile; }
            set { m_selectedProfile = value; }
        }

        public bool ready
        {
            get { return m_ready; }
            set { m_ready = value; }
        }

        public PlayerObj selectedPlayer
        {
            get { return m_selectedPlayer; }
            set { m_selectedPlayer = value; }
        }

        public ClassType firstClassType
        {
            get { if (selectedPlayer != null) return selectedPlayer.firstSwappableClassType; else return ClassType.None; }
        }

        public ClassType secondClassType
        {
            get { if (selectedPlayer != null) return selectedPlayer.secondSwappableClassType; else return ClassType.None; }
        }

        public ClassType selectedClassType
        {
            // Returns the first class while the loadout screen is choosing the first character and
            // the second once choosingSecondCharacter is set; with no selected player it returns
            // None.
            get { if (selectedPlayer != null) return (!loadoutScreen.choosingSecondCharacter ? selectedPlayer.firstSwappableClassType : selectedPlayer.secondSwappableClassType); else return ClassType.None; }
        }

        public int playerIndex
        {
            get { return m_playerIndex; }
            set { m_playerIndex = value; }
        }

        public int menuIndex
        {
            get { return m_menuIndex; }
        }

        public LoadoutScreen loadoutScreen
        {
            get { return m_selectScreen; }
        }

        public GameController game
        {
            get { return m_game; }
        }

        public override CDGRect Bounds
        {
            get { return m_bounds; }
        }

        public override CDGRect AbsBounds
        {
            // Bounds shifted by the slot's position; at X 480, Y 0 the fixed 240 by 540 area
            // becomes (480, 0, 240, 540).
            get { return new CDGRect(Bounds.X + X, Bounds.Y + Y, Bounds.Width, Bounds.Height); }
        }

        /// <summary>
        /// The slot takes part in no collisions, so it reports no hitboxes.
        /// </summary>
        public override Hitbox[] HitboxesArray
        {
            get { return null; }
        }

        public override int HitboxesCount
        {
            get { return 0; }
        }

        public MenuType currentMenuType
        {
            get { if (m_currentMenuObj != null) return m_currentMenuObj.menuType; else return MenuType.None; }
        }

        public MenuType previousMenuType { get { return m_previousMenuType; } }

        /// <summary>
        /// Only the five swappable menus are mapped; Locked, Ready, None and any other type give
        /// null. The lock overlay is reached only through LockScreen and UnlockScreen.
        /// </summary>
        public MenuObj GetMenuObj(MenuType menuType)
        {
            MenuObj targetMenuObj = null;

            switch (menuType)
            {
                case MenuType.Join:
                    targetMenuObj = m_joinMenuObj;
                    break;
                case MenuType.CharacterSelect:
                    targetMenuObj = m_charSelectMenuObj;
                    break;
                case MenuType.SelectProfile:
                    targetMenuObj = m_selectProfileMenuObj;
                    break;
                case MenuType.CreateProfile:
                    targetMenuObj = m_createProfileMenuObj;
                    break;
                case MenuType.NetworkJoin:
                    targetMenuObj = m_networkJoinMenuObj;
                    break;
                default:
                    break;
            }

            return targetMenuObj;
        }

        public MenuObj currentMenuObj { get { return m_currentMenuObj; } }

        public MenuSubscreen(GameController game, LoadoutScreen selectScreen, int playerIndex)
        {
            m_game = game;
            m_selectScreen = selectScreen;
            m_charSelectMenuObj = new CharacterSelectMenuObj(this);
            m_joinMenuObj = new JoinMenuObj(this);
            m_selectProfileMenuObj = new SelectProfileMenuObj(this);
            m_createProfileMenuObj = new CreateProfileMenuObj(this);
            m_lockedMenuObj = new LockedMenuObj(this);
            m_networkJoinMenuObj = new NetworkJoinMenuObj(this);
            this.playerIndex = playerIndex;
            this.m_menuIndex = playerIndex;

            // Fixed slot area relative to the slot's own position, used by AbsBounds.
            m_bounds = new CDGRect(0, 0, 240, 540);
        }

        /// <summary>
        /// Loads each menu in turn, yielding once for every step that menu's own loader yields, so
        /// the caller can spread loading across calls.
        /// </summary>
        public IEnumerable<object> LoadContent()
        {
            foreach (object obj in m_charSelectMenuObj.LoadContent())
            {
                yield return null;
            }

            foreach (object obj in m_joinMenuObj.LoadContent())
            {
                yield return null;
            }

            foreach (object obj in m_selectProfileMenuObj.LoadContent())
            {
                yield return null;
            }

            foreach (object obj in m_createProfileMenuObj.LoadContent())
            {
                yield return null;
            }

            foreach (object obj in m_lockedMenuObj.LoadContent())
            {
                yield return null;
            }

            foreach (object obj in m_networkJoinMenuObj.LoadContent())
            {
                yield return null;
            }
        }

        public void Initialize()
        {
            m_currentMenuObj = m_joinMenuObj;
        }

        public void SwapMenuObjs(MenuType menuType, bool runTransitions = true)
        {
            // Recorded before the swap so previousMenuType names the menu being left; swapping to
            // the same type makes both equal. A type that GetMenuObj does not map leaves the
            // current menu null.
            m_previousMenuType = currentMenuType;
            m_currentMenuObj = GetMenuObj(menuType);
        }

        public void ResetMenuObj(MenuType menuType)
        {
            // Only CharacterSelect has state to reset here, its portraits; every other type does
            // nothing.
            switch (menuType)
            {
                case MenuType.Join:
                    break;
                case MenuType.CharacterSelect:
                    m_charSelectMenuObj.ResetPortraits();
                    break;
                case MenuType.Ready:
                    break;
                case MenuType.Locked:
                    break;
                case MenuType.CreateProfile:
                    break;
                case MenuType.SelectProfile:
                    break;
                case MenuType.NetworkJoin:
                    break;
                default:
                    break;
            }
        }

        public void LockScreen(bool animate)
        {
            // The flag is set before the animation starts, so HandleInput is blocked at once even
            // while the overlay is still moving in; without animation the overlay snaps straight
            // to its locked state.
            m_lockedMenuObj.locked = true;

            if (animate)
                m_lockedMenuObj.OnEnterTransition();
            else
                m_lockedMenuObj.QuickLock();
        }

        public void UnlockScreen(bool animate)
        {
            // Clearing the flag first re-enables input immediately, before any exit animation
            // finishes.
            m_lockedMenuObj.locked = false;

            if (animate)
                m_lockedMenuObj.OnExitTransition();
            else
                m_lockedMenuObj.QuickUnlock();
        }

        public void OnEnter()
        {
            m_currentMenuObj.OnEnter();
            m_currentMenuObj.OnEnterTransition();
        }

        public void OnExit()
        {

        }

        public void HandleInput()
        {
            // While locked, the current menu gets no input calls at all.
            if (!m_lockedMenuObj.locked)
            {
                m_currentMenuObj.HandleInput();
            }
        }

        public void Update(float elapsedSeconds)
        {
            m_currentMenuObj.Update(elapsedSeconds);
            // The lock overlay is updated every frame whether or not it is locked, so its
            // transitions keep running.
            m_lockedMenuObj.Update(elapsedSeconds);
        }

        public void UpdateProfileText()
        {
            m_selectProfileMenuObj.UpdateProfileText();
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            //Check if CVAR is enabled.
            if (CVarSystem.GetCVarBool("display_prints"))
            {
                // Logs the active menu's type name on every draw while display_prints is set.
                Console.WriteLine("m_currentMenuObj: " + m_currentMenuObj.GetType().Name);
            }

            m_currentMenuObj.Draw(camera, elapsedSeconds);
			// Drawn after the current menu so the lock overlay covers it.
			m_lockedMenuObj.Draw(camera, elapsedSeconds);
        }

        public override void CollisionResponse(GameObj otherObj, Vector2 mtd, Hitbox thisBox, Hitbox otherBox)
        {

        }

        /// <summary>
        /// Makes the slot inactive, not ready, with no player or profile, and unlocks it without
        /// animation. Unless ignoreJoinSwap is true it also returns to the join menu, and
        /// previousMenuType then records the menu that was showing.
        /// </summary>
        public virtual void Reset(bool ignoreJoinSwap = false)
        {
            ready = false;
            selectedPlayer = null;
            selectedProfile = 0;
            Active = false;
            if (!ignoreJoinSwap)
                SwapMenuObjs(MenuType.Join, false);
            m_lockedMenuObj.locked = false;
            m_lockedMenuObj.ResetPositions();
        }

        public void RefreshTextObjs()
        {
            // Guarded because this can be called before Initialize has chosen a menu.
            if (m_currentMenuObj != null)
            {
                m_currentMenuObj.RefreshTextObjs();
            }
        }

        public override GameObj CreateClone()
        {
            // Cloning is not supported; callers get null.
            return null;
        }
    }
}
