/*
 * Tracks a fixed pool of player slots and the subset that has joined a game, and forwards
 * per-frame input, update, revive and lock calls to them. LoadContent fills playerArray once.
 * ActivatePlayer and DeactivatePlayer then keep activePlayerArray ordered by playerIndex while
 * adjusting the active count beside it. Most queries treat one active player as single-player,
 * where each player also owns a second class that can be downed, revived or regenerated.
 * SortPlayerUIs copies the active players into a helper array ordered by class layer, and the
 * three Draw methods walk that copy, so it must be refreshed after the active set changes.
 */
using static BlitNet;
using CDGCore;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;

namespace Brawler2D
{
    /// <summary>
    /// Pairs the name of a stage objective marker with the text describing that objective; the
    /// constructor takes the marker name first and the description second.
    /// </summary>
    public struct ObjectiveData
    {
        public string objectiveDescrip;
        public string stageObjectiveMarker; // name of objective marker, is not guid, set guid when ready for objective

        public ObjectiveData(string stageObjectiveMarker, string objectiveDescrip)
        {
            this.objectiveDescrip = objectiveDescrip;
            this.stageObjectiveMarker = stageObjectiveMarker;
        }
    }

    public class PlayerManager
    {
        /// <summary>
        /// Game controller passed to the constructor; it supplies the input manager, the screen
        /// manager and the context for new players and classes.
        /// </summary>
        private GameController m_game;
        /// <summary>
        /// Pool of every player slot, allocated with room for four and filled by LoadContent;
        /// playerArray_count is how many slots were created.
        /// </summary>
        public PlayerObj[] playerArray;
        public int playerArray_count;

        /// <summary>
        /// Players that have joined, kept sorted by ascending playerIndex with no gaps; entries at
        /// and past activePlayerArray_count are unused.
        /// </summary>
        public PlayerObj[] activePlayerArray;
        public int activePlayerArray_count;

        /// <summary>
        /// Copy of the active players reordered by current class layer, used only by the Draw
        /// methods; m_uiDrawHelperStack holds left/right index pairs for the iterative sort.
        /// </summary>
        private PlayerObj[] m_uiDrawHelperArray;
        private int m_uiDrawHelperArray_count;
        private int[] m_uiDrawHelperStack;

        /// <summary>
        /// Incremented by ActivatePlayer and decremented by DeactivatePlayer, so it normally equals
        /// activePlayerArray_count.
        /// </summary>
        private int m_numActivePlayers = 0;
        private int m_numForcedActivePlayers; // used for scaling.

        private PlayerClassObj m_lastHitClass;
        private PlayerClassObj m_lastKilledClass;
        private bool m_playersLeveledUp; // used for check in StageCompleteScreen
        private bool m_playersDied;

        /// <summary>
        /// Prefers a host that plays on this machine, then the first local active player; if
        /// neither exists it falls back to the host as found, which may be remote or null.
        /// </summary>
        public PlayerObj getMainPlayerOrHost
        {
            get
            {
                PlayerObj hostPlayerObj = hostPlayer;
                if (hostPlayerObj != null && hostPlayerObj.IsLocal())
                {
                    return hostPlayerObj;
                }
                for (int i = 0; i < activePlayerArray_count; i++)
                {
                    PlayerObj playerObj = activePlayerArray[i];
                    if (playerObj.IsLocal())
                    {
                        return playerObj;
                    }
                }
                return hostPlayerObj;
            }
        }

        public bool playersLeveledUp { get { return m_playersLeveledUp; } set { m_playersLeveledUp = value; } }
        public bool playersDied { get { return m_playersDied; } set { m_playersDied = value; } }

        public PlayerClassObj lastKilledClass { get { return this.m_lastKilledClass; } set { this.m_lastKilledClass = value; } }
        public PlayerClassObj lastHitClass { get { return this.m_lastHitClass; } set { this.m_lastHitClass = value; } }

        public bool isSinglePlayer { get { return numActivePlayers == 1; } }
        /// <summary>
        /// In single-player only the inactive second class is counted, so a downed current class
        /// alone does not raise the result; with several players each player's current class counts
        /// once.
        /// </summary>
        public int numDownedPlayers
        {
            get
            {
                int numDown = 0;
                for (int i = 0; i < activePlayerArray_count; i++)
                {
                    PlayerObj playerObj = activePlayerArray[i];
                    if (isSinglePlayer)
                    {
                        if (playerObj.GetOtherClass().IsKilled) { numDown++; }
                    }
                    else
                    {
                        PlayerClassObj thisClass = playerObj.currentPlayerClass;
                        if (thisClass.IsKilled) { numDown++; }
                    }
                }
                return numDown;
            }
        }

        /// <summary>
        /// Returns false at the first active player whose current class is alive or only faking
        /// death. In single-player a living second class also keeps the game going, and when online
        /// the player's doppelganger is activated at that point. With no active players the loop
        /// never runs and the result is true.
        /// </summary>
        public bool allPlayersDown
        {
            get
            {
                for (int i = 0; i < activePlayerArray_count; i++)
                {
                    PlayerObj playerObj = activePlayerArray[i];
                    PlayerClassObj playerClass = playerObj.currentPlayerClass;
                    if (!playerClass.IsKilled) { return false; }
                    if (playerClass.fakeDead) { return false; } // handles case where player accidentally dies due to a transformer not being catchable.
                    if (isSinglePlayer) // play as other class instead
                    {
                        if (!playerObj.GetOtherClass().IsKilled)
                        {
                            if (BlitNet.Online) { playerObj.ActivateDoppleGanger(); } // only gets used if no players alive.
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        public int numActivePlayers { get { return m_numActivePlayers; } }
        /// <summary>
        /// Returns the larger of the forced count and the real active count, so a forced value can
        /// only raise the player count, never lower it.
        /// </summary>
        public int forcedNumActivePlayers { get { if (this.m_numForcedActivePlayers > this.m_numActivePlayers) { return this.m_numForcedActivePlayers; } return this.m_numActivePlayers; } }
        public int numRemotePlayers
        {
            get
            {
                int count = 0;
                for (int i = 0; i < activePlayerArray_count; i++)
                {
                    PlayerObj playerObj = activePlayerArray[i];
                    if (!playerObj.IsLocal()) { count++; }
                }
                return count;
            }
        }

        // NOTE: We only look at active classes, not all classes.
        public bool PlayerClassActive(ClassType classType)
        {
            // Single-player checks both of the host's classes, and relies on hostPlayer being
            // non-null here; with more players only each player's current class is compared.
            if (isSinglePlayer)
            {
                if (hostPlayer.currentClassType == classType || hostPlayer.GetOtherClassType() == classType) { return true; }
            }
            else
            {
                for (int i = 0; i < activePlayerArray_count; i++)
                {
                    if (activePlayerArray[i].currentClassType == classType) { return true; }
                }
            }
            return false;
        }

        public GameController game { get { return this.m_game; } }
        /// <summary>
        /// Linear scan of the whole pool, including inactive slots, returning the first slot
        /// flagged as host or null.
        /// </summary>
        public PlayerObj hostPlayer
        {
            get
            {
                for (int i = 0; i < playerArray_count; i++)
                {
                    if (playerArray[i].isHost) { return playerArray[i]; }
                }
                return null;
            }
        }

        /// <summary>
        /// Falls back in order from the host, to the slot bound to the given controller, to slot 0,
        /// so it returns a player whenever the pool has at least one slot.
        /// </summary>
        public PlayerObj GetAnyAvailablePlayer(int hostControllerIndex)
        {
            if (hostPlayer != null) { return hostPlayer; }

            PlayerObj playerOne = GetPlayerAtControllerIndex(hostControllerIndex);
            if (playerOne != null) { return playerOne; }

            return GetPlayerAtPlayerIndex(0);
        }

        public PlayerObj GetPlayerAtPlayerIndex(int playerIndex) { return playerArray[playerIndex]; }
        /// <summary>
        /// Returns the first slot in the pool bound to the controller, active or not, or null when
        /// none matches.
        /// </summary>
        public PlayerObj GetPlayerAtControllerIndex(int controllerIndex)
        {
            for (int i = 0; i < playerArray_count; i++)
            {
                if (playerArray[i].controllerIndex == controllerIndex) { return playerArray[i]; }
            }
            return null;
        }
        /// <summary>
        /// Finds the player that owns the given input map and reports whether that player is local;
        /// an unowned map yields false.
        /// </summary>
        public bool IsBrawlerMapLocal(BrawlerMap bm)
        {
            for (int i = 0; i < playerArray_count; i++)
            {
                if (playerArray[i].inputMap == bm) { return playerArray[i].IsLocal(); }
            }
            return false;
        }

        /// <summary>
        /// Returns the first matching player from either the active list or the whole pool, or null
        /// when no player uses that profile.
        /// </summary>
        public PlayerObj GetPlayerAtProfileIndex(int profileIndex, bool activePlayersOnly)
        {
            if (activePlayersOnly)
            {
                for (int i = 0; i < activePlayerArray_count; i++)
                {
                    if (activePlayerArray[i].profileIndex == profileIndex) { return activePlayerArray[i]; }
                }
            }
            else
            {
                for (int i = 0; i < playerArray_count; i++)
                {
                    if (playerArray[i].profileIndex == profileIndex) { return playerArray[i]; }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns -1 when every slot in the pool is active.
        /// </summary>
        public int getFirstNonActiveIndex()
        {
            for (int i = 0; i < playerArray_count; i++)
            {
                if (!playerArray[i].active) { return i; }
            }
            return -1;
        }
        public PlayerObj getFirstNonActivePlayer()
        {
            for (int i = 0; i < playerArray_count; i++)
            {
                PlayerObj playerObj = playerArray[i];
                if (!playerObj.active) { return playerObj; }
            }
            return null;
        }
        public PlayerObj getFirstActivePlayer()
        {
            for (int i = 0; i < playerArray_count; i++)
            {
                PlayerObj playerObj = playerArray[i];
                if (playerObj.active) { return playerObj; }
            }
            return null;
        }

        public bool IsPlayerIndexActive(int playerIndex) { return playerArray[playerIndex].active; }
        /// <summary>
        /// Only the first slot bound to the controller is consulted; an unknown controller counts
        /// as inactive.
        /// </summary>
        public bool IsControllerIndexActive(int controllerIndex)
        {
            for (int i = 0; i < playerArray_count; i++)
            {
                PlayerObj playerObj = playerArray[i];
                if (playerObj.controllerIndex == controllerIndex) { return playerObj.active; }
            }
            return false;
        }

        public PlayerManager(GameController gameController)
        {
            m_game = gameController;
            playerArray = new PlayerObj[4];
            playerArray_count = 0;

            activePlayerArray = new PlayerObj[4];
            activePlayerArray_count = 0;

            m_uiDrawHelperArray = new PlayerObj[1024];
            m_uiDrawHelperArray_count = 0;
            m_uiDrawHelperStack = new int[1024];
        }

        /// <summary>
        /// Creates one player per sv_maxplayers and yields null after each loading step, so a
        /// caller can spread content loading over several frames. The created players are stored in
        /// the four-slot pool.
        /// </summary>
        public IEnumerable<object> LoadContent()
        {
            CVar sv_maxplayers = CVarSystem.Find("sv_maxplayers");
            for (int i = 0; i < sv_maxplayers.IntegerValue; i++)
            {
                PlayerObj player = new PlayerObj(game, i);
                foreach (object thing in player.LoadContent()) { yield return null; }
                playerArray[playerArray_count++] = player;
                yield return null;
            }
        }
        /// <summary>
        /// Runs each player's own initialization and then marks it inactive, so no player counts as
        /// joined until ActivatePlayer is called.
        /// </summary>
        public void Initialize()
        {
            for (int i = 0; i < playerArray_count; ++i)
            {
                PlayerObj player = playerArray[i];
                player.Initialize();
                player.active = false;
            }
        }
        /// <summary>
        /// Builds the class object for one of the four playable types; any other value, such as
        /// CLASS_MAX, yields null.
        /// </summary>
        public PlayerClassObj CreatePlayerClass(ClassType classType, PlayerObj player)
        {
            switch (classType)
            {
                case ClassType.Engineer: return new PlayerClassObj_Engineer(game, player);
                case ClassType.Fighter: return new PlayerClassObj_Fighter(game, player);
                case ClassType.Sniper: return new PlayerClassObj_Sniper(game, player);
                case ClassType.Tank: return new PlayerClassObj_Tank(game, player);
            }
            return null;
        }

        public void SetAllPlayerStageState(string stageName, StageState stageState, bool overrideState, bool applyOnlineCheck, bool animate)
        {
            for (int i = 0; i < activePlayerArray_count; i++)
            {
                activePlayerArray[i].SetStageState(stageName, stageState, overrideState, applyOnlineCheck, animate);
            }
        }

        /// <summary>
        /// Network players take controller index 0 and the first free slot in the pool.
        /// </summary>
        public IPlayerInfo ActivateNetworkPlayer() { return ActivatePlayer(0, -1, false); }
        /// <summary>
        /// A negative playerIndex means the first free slot is used. An already active player is
        /// returned at once, so repeated join input does not add a player twice.
        /// </summary>
        public PlayerObj ActivatePlayer(sbyte controllerIndex, int playerIndex = -1, bool quickActivate = false)
        {
            PlayerObj player = null;
            if (playerIndex < 0) { player = getFirstNonActivePlayer(); }
            else { player = GetPlayerAtPlayerIndex(playerIndex); }

            if (player.active) { return player; } // return already active player if activating via input.

            CDGDebug.Assert(player != null, string.Empty);

            if (player.active) { CDConsole.Log("Trying to activate already active player."); }
            else
            {
                // Setting active before the insert keeps getFirstNonActivePlayer from handing out
                // this slot again.
                player.active = true; // IMPORTANT.
                player.justJoinedGame = true;
                player.controllerIndex = controllerIndex;
                player.SetTutorialInputDisabling(false);

                // The loop runs one past the count so the end of the array counts as an insert
                // position. Each entry from the insert point on moves up one place. Example:
                // active indices [0,2] and joining player 1 gives i=1 (2>1), arr[2]=arr[1],
                // arr[1]=player, count 3, result [0,1,2].
                for (int i = 0; i <= activePlayerArray_count; i++)
                {
                    if (i == activePlayerArray_count || activePlayerArray[i].playerIndex > player.playerIndex)
                    {
                        for (int k = activePlayerArray_count - 1; k >= i; k--)
                        {
                            activePlayerArray[k + 1] = activePlayerArray[k];
                        }
                        activePlayerArray[i] = player;

                        activePlayerArray_count++;
                        break;
                    }
                }

                // Controller index 0 doubles as the keyboard player for local players.
                if (player.IsLocal()) { player.useKeyboard = (controllerIndex == 0); }
            }

            if (GlobalEV.DEBUG_MODE && GlobalEV.RANDOMIZE_ONEPLAYER_SWAPPING) // NOTE: DEBUG
            {
                for (int i = 0; i < this.activePlayerArray_count; i++)
                {
                    PlayerObj apo = this.activePlayerArray[i];
                    if (apo == player) { continue; }

                    // Steps this player's starting class forward, wrapping from CLASS_MAX back to
                    // Engineer, until it differs from every other active player's current class.
                    while (player.startingClassType == apo.currentClassType)
                    {
                        player.startingClassType = (ClassType)player.startingClassType + 1;
                        if (player.startingClassType >= ClassType.CLASS_MAX) { player.startingClassType = ClassType.Engineer; }
                    }
                }
            }

            // The player spawns in its starting class without a spawn animation; the input state
            // is then refreshed so its first drawn frame shows valid input.
            player.SwapClass(PlayerSpawnAnimType.None, player.startingClassType);

            player.RefreshInputIcons();
            UpdateInputState(); // Needed for proper initial drawing.
            this.m_numActivePlayers++;

            // The first player to join becomes the arena's host controller; this runs before the
            // one-gamepad override below, so the arena keeps the real index.
            if (numActivePlayers == 1)
            {
                ArenaScreen currentArena = m_game.ScreenManager.arenaScreen;
                if (currentArena != null) { currentArena.hostControllerIndex = player.controllerIndex; }
            }

            if (GlobalEV.ENABLE_ONE_GAMEPAD_MULTIPLAYER) { player.controllerIndex = 1; }

            return player;
        }
        /// <summary>
        /// Saves the player's profile before resetting it. Removal then shifts later entries down
        /// one place and clears the vacated last slot, so the list stays ordered by playerIndex.
        /// Callers passing anything other than an active PlayerObj get no effect.
        /// </summary>
        public void DeactivatePlayer(IPlayerAction playerObj)
        {
            PlayerObj player = playerObj as PlayerObj;
            if (player == null) { return; }

            if (player.active)
            {
                SaveManager.SaveGame(player.profileIndex, true, false, "CORRUPTED FILE");
                player.Reset();
                player.useKeyboard = false;

                for (int i = 0; i < activePlayerArray_count; i++)
                {
                    if (activePlayerArray[i] == player)
                    {
                        activePlayerArray_count--;
                        for (int k = i; k < activePlayerArray_count; k++)
                        {
                            activePlayerArray[k] = activePlayerArray[k + 1];
                        }
                        activePlayerArray[activePlayerArray_count] = null;
                        break;
                    }
                }
                m_numActivePlayers--;
                CDConsole.Log("Deactivating Player: " + (player.playerIndex + 1));
            }
        }
        public void DeactivateAllPlayers()
        {
            // The paired decrement and increment leave i at 0. Each call removes the front entry
            // and lowers the count, so the loop ends once every active player has been removed.
            // Both counters are zeroed afterwards.
            for (int i = 0; i < activePlayerArray_count; --i, ++i) // activePlayerArray_count gets modified by DeactivatePlayer. Always player index 0 being deactivated.
            {
                DeactivatePlayer(activePlayerArray[i]);
            }
            m_numActivePlayers = 0;
            activePlayerArray_count = 0;
        }

        public void UpdateActivePlayerArrowLayers(ArenaScreen arena, float elapsedSeconds)
        {
            for (int i = 0; i < activePlayerArray_count; i++)
            {
                PlayerObj player = activePlayerArray[i];
                PlayerClassObj pco = player.currentPlayerClass;
                pco.UpdateArrowLayer(arena, elapsedSeconds);
            }
        }

        /// <summary>
        /// Applies a network state snapshot to the active class whose GUID matches. An unknown GUID
        /// first activates a network player; the second slot is bound to controller 1. Position,
        /// rotation, sprite, frame, state, health and speed are then copied from the snapshot.
        /// </summary>
        public void UpdatePlayer(ref GameObjState state)
        {
            PlayerClassObj loopPCO = GetPlayerClass(state.guid);
            if (loopPCO == null)
            {
                PlayerObj playerObj = (PlayerObj)ActivateNetworkPlayer();
                if (playerObj.playerIndex == 1) { playerObj.controllerIndex = 1; }
                loopPCO = (PlayerClassObj)playerObj.currentPlayerObj;
            }
            if (loopPCO == null) { return; }

            loopPCO.X = state.x;
            loopPCO.Y = state.y;
            loopPCO.Rotation = state.rotation;
            loopPCO.Flip = (SpriteEffects)state.flip;
            loopPCO.ChangeSprite(state.sprite);
            loopPCO.GoToFrameAndAdvance(state.frame, 0);
            loopPCO.State = (CharacterState)state.state;
            loopPCO.CurrentHealth = state.health;
            loopPCO.Speed = state.speed;
        }

        /// <summary>
        /// Local players read real gamepad, keyboard and mouse state for their controller. Remote
        /// players are fed default, empty states with zero trigger, so their input maps still
        /// advance each frame.
        /// </summary>
        public void UpdateInputState()
        {
            KeyboardState ks = m_game.InputManager.GetKeyboardState();
            MouseState ms = m_game.InputManager.GetMouseState();
            for (int i = 0; i < activePlayerArray_count; i++)
            {
                PlayerObj player = activePlayerArray[i];
                if (player.IsLocal())
                {
                    GamePadState gps = m_game.InputManager.GetGamepadState(player.controllerIndex);
                    Byte triggerAmount = m_game.InputManager.GetGamepadTriggerState(player.controllerIndex);
                    player.inputMap.Update(ref gps, ref ks, ref ms, triggerAmount);
                }
                else // We sync remote player input via packets that utilze CompressedInput.
                {
                    KeyboardState dummyKS = new KeyboardState();
                    MouseState dummyMS = new MouseState();
                    GamePadState dummyGPS = new GamePadState();
                    player.inputMap.Update(ref dummyGPS, ref dummyKS, ref dummyMS, 0);
                }
            }
        }

        /// <summary>
        /// After each class handles its input, the input-icon flag is cleared and the context
        /// object dropped unless it is still active, so both must be set again on the next frame to
        /// persist.
        /// </summary>
        public void HandleInput()
        {
            for (int i = 0; i < activePlayerArray_count; i++)
            {
                PlayerObj player = activePlayerArray[i];
                player.currentPlayerClass.HandleInput();

                player.displayInputIcon = false;
                if (!player.contextObjActive) { player.contextObj = null; }
            }
        }
        public void Update(float elapsedSeconds)
        {
            // Only the lobby master records playtime, keyed by one letter per active player with
            // locals first. Example: two local and one remote player give "LLO". Nothing is
            // recorded when no players are active.
            if (BlitNet.Lobby.IsMaster)
            {
                String PlayerEncoding = "";

                String localPlayers = "";
                String onlinePlayers = "";
                for (int i = 0; i < activePlayerArray_count; i++)
                {
                    PlayerObj playerObj = activePlayerArray[i];
                    if (playerObj.IsLocal()) { localPlayers += "L"; }
                    else { onlinePlayers += "O"; }
                }
                PlayerEncoding = localPlayers + onlinePlayers;

                if (PlayerEncoding.Length > 0) { StatsHelper.UpdatePlaytimeStat(PlayerEncoding, elapsedSeconds); }
            }

            for (int i = 0; i < activePlayerArray_count; i++)
            {
                PlayerObj player = activePlayerArray[i];
                player.Update(elapsedSeconds);
            }
        }

        // NOTE: Doing this since we don't want to use drawHead or drawLayer in PlayerManager class itself. This is only managed in specific cases.
        public void SortPlayerUIs()
        {
            // The helper array is refilled from the active list and leftover entries from a larger
            // previous count are nulled, so the Draw methods see only current players.
            for (int i = 0; i < activePlayerArray_count; i++) { m_uiDrawHelperArray[i] = activePlayerArray[i]; }
            for (int i = activePlayerArray_count; i < m_uiDrawHelperArray_count; i++) { m_uiDrawHelperArray[i] = null; }
            m_uiDrawHelperArray_count = activePlayerArray_count;

            // Iterative version of Quick Sort.
            if (m_uiDrawHelperArray_count > 0)
            {
                // Pushes the full range as a left/right pair and pops pairs until the stack
                // empties. Each pass partitions around the rightmost entry's layer, moving lower
                // layers to the left. Sub-ranges of two or more entries are pushed back, leaving
                // the helper array in ascending layer order.
                int sp = -1;
                m_uiDrawHelperStack[++sp] = 0;
                m_uiDrawHelperStack[++sp] = m_uiDrawHelperArray_count - 1;

                while (sp >= 0)
                {
                    int right = m_uiDrawHelperStack[sp--];
                    int left = m_uiDrawHelperStack[sp--];

                    int i = left - 1;
                    float pivot = m_uiDrawHelperArray[right].currentPlayerClass.Layer;
                    for (int k = left; k <= right - 1; k++)
                    {
                        if (m_uiDrawHelperArray[k].currentPlayerClass.Layer < pivot)
                        {
                            i++;
                            PlayerObj temp = m_uiDrawHelperArray[k];
                            m_uiDrawHelperArray[k] = m_uiDrawHelperArray[i];
                            m_uiDrawHelperArray[i] = temp;
                        }
                    }

                    // Puts the pivot just after the last lower-layer entry; index i is then final
                    // and excluded from both sub-ranges.
                    i++;
                    PlayerObj temp2 = m_uiDrawHelperArray[right];
                    m_uiDrawHelperArray[right] = m_uiDrawHelperArray[i];
                    m_uiDrawHelperArray[i] = temp2;

                    if (i - 1 > left)
                    {
                        m_uiDrawHelperStack[++sp] = left;
                        m_uiDrawHelperStack[++sp] = i - 1;
                    }
                    if (i + 1 < right)
                    {
                        m_uiDrawHelperStack[++sp] = i + 1;
                        m_uiDrawHelperStack[++sp] = right;
                    }
                }
            }
        }
        /// <summary>
        /// Draws in the order left by SortPlayerUIs, and skips everything when trailer settings
        /// hide the game UI or the players.
        /// </summary>
        public void DrawUIs(Camera2D camera, float elapsedSeconds)
        {
            if (TrailerEV.hideGameUI || TrailerEV.hidePlayers) { return; }
            for (int i = 0; i < m_uiDrawHelperArray_count; i++) { m_uiDrawHelperArray[i].DrawUIs(camera, elapsedSeconds); }
        }
        public void DrawInputIcons(Camera2D camera, float elapsedSeconds)
        {
            for (int i = 0; i < m_uiDrawHelperArray_count; i++) { m_uiDrawHelperArray[i].DrawInputIcons(camera, elapsedSeconds); }
        }
        public void DrawCoolDowns(Camera2D camera, float elapsedSeconds)
        {
            for (int i = 0; i < m_uiDrawHelperArray_count; i++) { m_uiDrawHelperArray[i].DrawSpellIcons(camera, elapsedSeconds); }
        }

        /// <summary>
        /// Only the current class of each active player is compared, so a player's inactive second
        /// class is never found by GUID.
        /// </summary>
        public PlayerClassObj GetPlayerClass(int guid)
        {
            for (int i = 0; i < activePlayerArray_count; i++)
            {
                PlayerObj playerObj = activePlayerArray[i];
                if (playerObj.currentPlayerClass.GUID == guid) { return playerObj.currentPlayerClass; }
            }
            return null;
        }

        /// <summary>
        /// Covers the whole pool, inactive slots included.
        /// </summary>
        public void ResetAllPlayerStates(Boolean resetDeathState) { for (int i = 0; i < playerArray_count; i++) { playerArray[i].ResetAllClassStates(resetDeathState); } }
        /// <summary>
        /// Revives each downed current class and, in single-player, the downed second class too;
        /// fullHealth then sets health to the class maximum instead of leaving what RevivePlayer
        /// set.
        /// </summary>
        public void ReviveAllDownedPlayers(Boolean fullHealth)
        {
            for (int i = 0; i < activePlayerArray_count; i++)
            {
                PlayerObj playerObj = activePlayerArray[i];
                if (playerObj.currentPlayerClass.IsKilled)
                {
                    playerObj.currentPlayerClass.RevivePlayer(false, false);
                    if (fullHealth) { playerObj.currentPlayerClass.CurrentHealth = playerObj.currentPlayerClass.MaxHealth; }
                }
                if (isSinglePlayer && playerObj.GetOtherClass().IsKilled)
                {
                    playerObj.GetOtherClass().RevivePlayer(false, false);
                    if (fullHealth) { playerObj.GetOtherClass().CurrentHealth = playerObj.GetOtherClass().MaxHealth; }
                }
            }
        }

        /// <summary>
        /// Stops actions, resets cooldowns, zeroes speed, locks all input and facing, and loops the
        /// stand animation for every active player.
        /// </summary>
        public void LockAllPlayersIdle()
        {
            for (int i = 0; i < activePlayerArray_count; i++)
            {
                PlayerObj playerObj = activePlayerArray[i];
                playerObj.currentPlayerClass.StopAllActions();
                playerObj.currentPlayerClass.ResetCooldowns();
                playerObj.currentPlayerClass.CurrentSpeed = 0;
                playerObj.inputMap.SetAllLocks(true);
                playerObj.currentPlayerClass.LockFlip = true;
                playerObj.currentPlayerClass.PlayAnimation("StandStart", "StandEnd", true, false);
            }
        }
        /// <summary>
        /// Releases locks over the whole pool rather than only active players, so players
        /// deactivated while locked are also unlocked.
        /// </summary>
        public void UnlockAllPlayersIdle()
        {
            for (int i = 0; i < this.playerArray_count; i++)
            {
                PlayerObj playerObj = playerArray[i];
                playerObj.currentPlayerClass.LockFlip = false;
                playerObj.inputMap.SetAllLocks(false);
            }
        }

        /// <summary>
        /// Regeneration starts only on classes that are not killed; in single-player the second
        /// class is included.
        /// </summary>
        public void StartAllPlayerHPRegen()
        {
            for (int i = 0; i < activePlayerArray_count; i++)
            {
                PlayerObj playerObj = activePlayerArray[i];
                if (!playerObj.currentPlayerClass.IsKilled) { playerObj.currentPlayerClass.StartHPRegen(); }
                if (isSinglePlayer && !playerObj.GetOtherClass().IsKilled) { playerObj.GetOtherClass().StartHPRegen(); }
            }
        }
    }
}
