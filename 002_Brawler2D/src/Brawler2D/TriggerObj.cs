/*
 * An invisible rectangle that runs a named callback when players reach it. Only the lobby master
 * evaluates it, and it sends each firing by the trigger's network id. Each instance gets that id
 * from a static counter and registers under it so Get can look it up. SetTriggerCallback must be
 * called before the trigger fires; otherwise ExecuteCallback marks it triggered and only logs a
 * message. CheckTriggerState is the repeated test: an untriggered trigger fires when every active
 * player is inside, or, depending on TriggerType, when one player's networked position is inside
 * and past the center line. NetReset restarts ids and empties the registry.
 */
using static BlitNet;
using JalmeVik;
using Microsoft.Xna.Framework;
using Steamworks;
using System;
using System.Collections.Generic;
using System.Linq;
using Tweener;

namespace Brawler2D
{
    public class TriggerObj : GameObj
    {
        /// <summary>
        /// This id is the key used in n_dict and the value sent to other machines when the trigger
        /// fires.
        /// </summary>
        public ushort n_id; //DO NOT MODIFY

        private TriggerType m_triggerType;
        private bool m_isTriggered;

        private GameController m_game;

        private bool m_isArenaTrigger;

        /// <summary>
        /// The rectangle is stored at origin 0,0. AbsBounds uses only its size and places it at the
        /// object's X,Y.
        /// </summary>
        private CDGRect m_bounds;

        private bool m_triggerOnce;
        public bool triggerOnce { get { return m_triggerOnce; } set { m_triggerOnce = value; } }

        private bool m_forceCheckTriggerState;
        public bool forceCheckTriggerState { get { return m_forceCheckTriggerState; } set { m_forceCheckTriggerState = value; } }

        public bool isArenaTrigger { get { return m_isArenaTrigger; } set { m_isArenaTrigger = value; } }
        public bool isTriggered { get { return m_isTriggered; } }
        public TriggerType triggerType { get { return m_triggerType; } set { m_triggerType = value; } }

        public override CDGRect Bounds { get { return m_bounds; } }
        public override CDGRect AbsBounds { get { return new CDGRect(X, Y, m_bounds.Width, m_bounds.Height); } }
        public override SpriteSystem2.Hitbox[] HitboxesArray { get { return null; } }
        public override int HitboxesCount { get { return 0; } }

        /// <summary>
        /// The callback target is either a Type, for a static method, or an instance. The name and
        /// args are passed through unchanged when the trigger fires.
        /// </summary>
        private string m_funcName;
        private Object[] m_args;
        private Object m_methodObj;

        /// <summary>
        /// Stays false until SetTriggerCallback is called. ExecuteCallback refuses to run the
        /// callback while it is false.
        /// </summary>
        private bool m_triggerInitialized;

        public TriggerObj(GameController game, int width, int height)
        {
            m_game = game;
            m_bounds = new CDGRect(0, 0, width, height);

            // Triggers fire once by default. While triggerOnce is true and the trigger has fired,
            // CheckTriggerState does nothing until ResetTrigger is called.
            triggerOnce = true;

            NetConstructor();
        }

        #region NETWORK
        private void NetConstructor()
        {
            // The ushort counter wraps to 0 after 65535. From then on, new triggers replace older
            // entries that share the same id in n_dict.
            n_id = g_id++;
            n_dict[n_id] = this;
        }

        //Can be safe casted
        public static TriggerObj Get(ushort id)
        {
            // Returns null for ids never registered and for triggers already disposed. A disposed
            // trigger stays in the dictionary until NetReset.
            TriggerObj result;
            if (n_dict.TryGetValue(id, out result) && !result.IsDisposed)
                return result;
            return null;
        }
        private static Dictionary<ushort, TriggerObj> n_dict = new Dictionary<ushort, TriggerObj>();
        private static ushort g_id = 0;

        /// <summary>
        /// After a reset, ids depend only on creation order from that point on.
        /// </summary>
        public static void NetReset()
        {
            g_id = 0;
            n_dict.Clear();
        }
        #endregion

        public void SetTriggerCallback(Object methodObj, string funcName, params Object[] args)
        {
            m_triggerInitialized = true;
            m_methodObj = methodObj;
            
            m_funcName = funcName;

            m_args = args;
        }

        public virtual void CheckTriggerState()
        {
            // Nothing is checked when no player is active, and nothing is checked on a machine
            // that is not the lobby master.
            if (m_game.PlayerManager.numActivePlayers < 1)
                return;
            if (!Lobby.IsMaster)
                return;
            // Covers triggers that can fire again: the trigger becomes untriggered only when no
            // active player's shadow position is inside. Once-only triggers skip both branches
            // after firing.
            if (isTriggered == true && triggerOnce == false) //essentially an exit trigger. Untrigger once player leaves trigger bounds
            {
                bool isPlayerColliding = false;

                PlayerManager pManager = m_game.PlayerManager;
                int activePlayerCount = pManager.activePlayerArray_count;
                for (int i = 0; i < activePlayerCount; i++)
                {
                    PlayerObj player = pManager.activePlayerArray[i];

                    PlayerClassObj playerClass = player.currentPlayerClass;
                    if (AbsBounds.Contains(playerClass.shadowPosition))
                    {
                        isPlayerColliding = true;
                        break;
                    }
                }

                if (isPlayerColliding == false)
                {
                    m_isTriggered = false;
                }
                return;
            }
            else if (isTriggered == false)
            {
                // The first test fires when every active player's shadow is inside, whatever the
                // TriggerType.
                bool isAllInBounds = true;
                PlayerManager pManager = m_game.PlayerManager;
                int activePlayerCount = pManager.activePlayerArray_count;
                for (int i = 0; i < activePlayerCount; i++)
                {
                    PlayerObj player = pManager.activePlayerArray[i];

                    PlayerClassObj playerClass = player.currentPlayerClass;
                    if (AbsBounds.Contains(playerClass.shadowPosition) == false)
                    {
                        isAllInBounds = false;
                        break;
                    }
                }
                if (isAllInBounds)
                {
                    ExecuteCallback();
                    return;
                }
                // The directional tests use each player's NetPosShadow and fire as soon as one
                // player is inside and past the center. E.g. bounds X 100, width 50 give center
                // 125, so GoingRight fires for a player inside at X 130.
                CDGRect bounds = AbsBounds;
                //Since player coordinates aren't sent over the network in real time, this conditional checks which player
                //trigged this trigger and is what needs to happen to get the position from the player
                switch (triggerType)
                {
                    case TriggerType.GoingRight:
                        for (int i = 0; i < activePlayerCount; i++)
                        {
                            PlayerObj player = pManager.activePlayerArray[i];

                            PlayerClassObj playerClass = player.currentPlayerClass;
                            if (bounds.Contains(playerClass.NetPosShadow) && playerClass.NetPosShadow.X > bounds.Center.X)
                            {
                                ExecuteCallback();
                                return;
                            }
                        }
                        break;
                    case TriggerType.GoingLeft:
                        for (int i = 0; i < activePlayerCount; i++)
                        {
                            PlayerObj player = pManager.activePlayerArray[i];
                            PlayerClassObj playerClass = player.currentPlayerClass;
                            if (bounds.Contains(playerClass.NetPosShadow) && playerClass.NetPosShadow.X < bounds.Center.X)
                            {
                                ExecuteCallback();
                                return;
                            }
                        }
                        break;
                    case TriggerType.GoingDown:
                        for (int i = 0; i < activePlayerCount; i++)
                        {
                            PlayerObj player = pManager.activePlayerArray[i];
                            PlayerClassObj playerClass = player.currentPlayerClass;
                            if (bounds.Contains(playerClass.NetPosShadow) && playerClass.NetPosShadow.Y > bounds.Center.Y)
                            {
                                ExecuteCallback();
                                return;
                            }
                        }
                        break;
                    case TriggerType.GoingUp:
                        for (int i = 0; i < activePlayerCount; i++)
                        {
                            PlayerObj player = pManager.activePlayerArray[i];
                            PlayerClassObj playerClass = player.currentPlayerClass;
                            if (bounds.Contains(playerClass.NetPosShadow) && playerClass.NetPosShadow.Y < bounds.Center.Y)
                            {
                                ExecuteCallback();
                                return;
                            }
                        }
                        break;
                    case TriggerType.Normal:
                        for (int i = 0; i < activePlayerCount; i++)
                        {
                            PlayerObj player = pManager.activePlayerArray[i];
                            PlayerClassObj playerClass = player.currentPlayerClass;
                            if (bounds.Contains(playerClass.NetPosShadow))
                            {
                                ExecuteCallback();
                                return;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// On the master, the firing is sent first, then the trigger is marked triggered. The flag
        /// is set even when no callback is set up, so a once-only trigger does not keep retrying.
        /// </summary>
        public void ExecuteCallback()
        {
            if (Lobby.IsMaster)
                Net.Master.ExecuteTriggerCallback(this.n_id);

            m_isTriggered = true;

            if (m_triggerInitialized == false)
            {
                Console.WriteLine("Cannot execute trigger. Its callback has not been initialized. Call SetTriggerCallback() first.");
                return;
            }

            // A Type target runs a static method through RunFunction_Type. Either way the callback
            // is scheduled through Tween with a 0 delay rather than called directly here.
            if (m_methodObj is Type)
                Tween.RunFunction_Type(0, m_methodObj as Type, m_funcName, m_args);
            else
                Tween.RunFunction(0, m_methodObj, m_funcName, m_args);
        }

        /// <summary>
        /// Triggers ignore collisions and draw nothing; firing depends only on CheckTriggerState.
        /// </summary>
        public override void CollisionResponse(GameObj otherObj, Microsoft.Xna.Framework.Vector2 mtd, SpriteSystem2.Hitbox thisBox, SpriteSystem2.Hitbox otherBox)
        {
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
        }

        /// <summary>
        /// Clearing the flag lets a once-only trigger fire again on a later CheckTriggerState.
        /// </summary>
        public void ResetTrigger()
        {
            m_isTriggered = false;
        }

        /// <summary>
        /// Cloning is not supported: it returns null instead of a copy.
        /// </summary>
        public override GameObj CreateClone()
        {
            return null;
        }

        public override void Dispose()
        {
            // The guard makes a second Dispose do nothing. The arg slots are cleared and the
            // references dropped before the base disposes. The n_dict entry stays until NetReset.
            if (IsDisposed == false)
            {
                this.m_game = null;
                if (m_args != null)
                    Array.Clear(m_args, 0, m_args.Length);
                this.m_args = null;
                this.m_methodObj = null;
                base.Dispose();
            }
        }
    }
}
