using System.Collections.Generic;
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    /// <summary>
    /// A player slot: the profile it plays with, the controller that drives it and the class objects (one per
    /// ClassType) of which it plays one, or two it swaps between in a single-player game.
    /// </summary>
    public partial class PlayerObj : IPlayerInfo, IPlayerAction
    {
        #region Variables
        private GameController m_game;
        private int m_playerIndex;

        private PlayerClassObj[] m_classArray;
        private ClassType m_currentClassType;

        public DoppleGangerObj m_doppleGanger;
        private GameStatObj m_gameStatObj;

        private float[] m_statusEffectDurations;
        private float m_burnCounter;
        private CharacterObj m_doomSource;

        public bool m_isHost;
        public bool m_justJoinedGame;

        public sbyte controllerIndex = -1;
        public sbyte profileIndex;
        public bool active;
        public bool justDied;
        public bool displayInputIcon;
        public ContextSensitiveObj contextObj;

        public ClassType startingClassType;
        public ClassType firstSwappableClassType;
        public ClassType secondSwappableClassType;
        #endregion

        #region Properties
        public GameController game { get { return m_game; } }
        public int playerIndex { get { return m_playerIndex; } }
        public bool isHost { get { return m_isHost; } set { m_isHost = value; } }
        public bool justJoinedGame { get { return m_justJoinedGame; } set { m_justJoinedGame = value; } }

        /// <summary>Set while a context object's use animation runs (the use attack changes it by name).</summary>
        public bool contextObjActive { get; set; }

        public ClassType currentClassType { get { return m_currentClassType; } }
        public PlayerClassObj currentPlayerClass { get { return m_classArray[(int)m_currentClassType]; } }
        public CharacterObj currentPlayerObj { get { return currentPlayerClass; } }

        /// <summary>The two classes of a single-player game: X the first, Y the second.</summary>
        public Vector2 swappableClassTypes
        {
            get { return new Vector2((int)firstSwappableClassType, (int)secondSwappableClassType); }
            set
            {
                firstSwappableClassType = (ClassType)(int)value.X;
                secondSwappableClassType = (ClassType)(int)value.Y;
            }
        }

        public DoppleGangerObj doppleGanger { get { return m_doppleGanger; } }
        public GameStatObj gameStatObj { get { return m_gameStatObj; } }
        #endregion

        public PlayerObj(GameController game, int playerIndex)
        {
            m_game = game;
            m_playerIndex = playerIndex;

            startingClassType = (ClassType)(playerIndex % ((int)ClassType.CLASS_MAX - 1) + 1);
            firstSwappableClassType = startingClassType;
            m_currentClassType = startingClassType;

            m_statusEffectDurations = new float[(int)StatusEffect.ENDOFLINE];
            InitializeProgress();
            InitializeInput();
        }

        public bool IsLocal()
        {
            return !BlitNet.Online || uP2P.peer((ulong)m_playerIndex) == uP2P.self();
        }

        #region Load, Initialize, Update, Reset
        public IEnumerable<object> LoadContent()
        {
            m_classArray = new PlayerClassObj[(int)ClassType.CLASS_MAX];
            for (int i = 1; i < m_classArray.Length; i++)
            {
                PlayerClassObj playerClass = m_game.PlayerManager.CreatePlayerClass((ClassType)i, this);
                foreach (object item in playerClass.LoadContent()) { yield return null; }
                m_classArray[i] = playerClass;
            }

            m_doppleGanger = new DoppleGangerObj(currentPlayerClass.spriteName);
            m_doppleGanger.Active = false;
            m_doppleGanger.Visible = false;
            yield return null;

            m_gameStatObj = new GameStatObj(this);
            foreach (object item in m_gameStatObj.LoadContent()) { yield return null; }
            m_gameStatObj.Y = m_playerIndex * m_gameStatObj.Bounds.Height;

            LoadInputIcon();
        }

        public void Initialize()
        {
            for (int i = 1; i < m_classArray.Length; i++) { m_classArray[i].Initialize(); }
            SaveManager.ResetStats(this);
        }

        public void Update(float elapsedSeconds)
        {
            UpdateStatusEffects(elapsedSeconds);
            currentPlayerClass.Update(elapsedSeconds);
            if (m_doppleGanger.Active) { m_doppleGanger.Update(elapsedSeconds); }
            m_gameStatObj.Update(elapsedSeconds);
            UpdateRumble(elapsedSeconds);
        }

        /// <summary>Frees the slot when its player leaves: no controller, no profile, classes and effects reset.</summary>
        public void Reset()
        {
            StopRumble();
            DeactivateDoppleGanger(false);
            RemoveAllStatusEffects(false);
            ResetAllClasses(true, true);
            SetTutorialInputDisabling(false);
            m_inputMap.SetAllLocks(false);
            ResetGameStats();

            active = false;
            m_isHost = false;
            m_justJoinedGame = false;
            justDied = false;
            controllerIndex = -1;
            profileIndex = 0;
            contextObj = null;
            contextObjActive = false;
            displayInputIcon = false;
        }

        public void ResetAllClassStates(bool resetDeathState)
        {
            for (int i = 1; i < m_classArray.Length; i++) { m_classArray[i].ResetStates(resetDeathState); }
        }

        public void ResetAllClasses(bool resetDeathState, bool stopAllTweens)
        {
            for (int i = 1; i < m_classArray.Length; i++) { m_classArray[i].Reset(resetDeathState, stopAllTweens); }
        }

        public void SetTutorialInputDisabling(bool value)
        {
            for (int i = 1; i < m_classArray.Length; i++) { m_classArray[i].setTutorialInputDisabling(value); }
        }

        /// <summary>Puts each class's coin and health pickup texts back in the text manager (it drops them between screens).</summary>
        public void AddTextObjsToTextManager()
        {
            TextObjManager textManager = m_game.TextManager;
            for (int i = 1; i < m_classArray.Length; i++)
            {
                PlayerClassObj playerClass = m_classArray[i];
                textManager.DestroyNonResourcePooledTextObj(TextEnum.Text, playerClass.coinCollectTextObj);
                textManager.AddNonResourcePooledTextObj(TextEnum.Text, playerClass.coinCollectTextObj);
                textManager.DestroyNonResourcePooledTextObj(TextEnum.Text, playerClass.healthCollectTextObj);
                textManager.AddNonResourcePooledTextObj(TextEnum.Text, playerClass.healthCollectTextObj);
            }
        }

        public void RefreshTextObjs()
        {
            for (int i = 1; i < m_classArray.Length; i++) { m_classArray[i].RefreshTextObjs(); }
            m_gameStatObj.RefreshTextObjs();
            RefreshInputIcons();
        }
        #endregion

        #region Draw
        public void DrawUIs(Camera2D camera, float elapsedSeconds)
        {
            if (m_doppleGanger.Active) { m_doppleGanger.DrawUIs(camera, elapsedSeconds); }
            currentPlayerClass.DrawUIs(camera, elapsedSeconds);
        }

        public void DrawSpellIcons(Camera2D camera, float elapsedSeconds)
        {
            currentPlayerClass.DrawSpellIcons(camera, elapsedSeconds);
        }
        #endregion

        #region Classes
        public PlayerClassObj GetClass(ClassType classType)
        {
            return m_classArray[(int)classType];
        }

        /// <summary>The class of the pair that is not being played: the second if the first plays, else the first.</summary>
        public ClassType GetOtherClassType()
        {
            return m_currentClassType == firstSwappableClassType ? secondSwappableClassType : firstSwappableClassType;
        }

        /// <summary>The class object of the other class; with no second class chosen yet, the one class the player has.</summary>
        public PlayerClassObj GetOtherClass()
        {
            ClassType otherClassType = GetOtherClassType();
            return GetClass(otherClassType != ClassType.None ? otherClassType : m_currentClassType);
        }

        /// <summary>
        /// Plays classType (ClassType.None: the other class of the pair) from where the current class stands: the new class takes
        /// its place in the physics, then the spawn animation shows the change and gives the controls back.
        /// </summary>
        public void SwapClass(PlayerSpawnAnimType spawnAnimType, ClassType classType)
        {
            if (classType == ClassType.None) { classType = GetOtherClassType(); }
            if (classType == ClassType.None || GetClass(classType).IsKilled) { return; } // a downed class is revived, not swapped to

            ClassType previousClassType = m_currentClassType;
            PlayerClassObj previousClass = currentPlayerClass;
            PlayerClassObj nextClass = GetClass(classType);

            if (previousClass != nextClass)
            {
                previousClass.OnSwapOut();
                nextClass.Position = previousClass.Position;
                nextClass.Flip = previousClass.Flip;

                PhysicsManager physicsManager = previousClass.PhysicsManager;
                if (physicsManager != null)
                {
                    physicsManager.RemoveObj(previousClass);
                    physicsManager.AddObj(nextClass);
                }
            }

            m_currentClassType = classType;
            nextClass.Active = true; // a player's leaving (Reset) deactivates its classes
            nextClass.OnSwapIn();
            PlayerSpawnAnimator.SpawnPlayer(spawnAnimType, this, previousClassType);
        }

        public void DestroyPlayerTurrets(bool animate)
        {
            ((PlayerClassObj_Engineer)GetClass(ClassType.Engineer)).DestroyAllTurrets(animate);
        }

        public void DestroyPlayerMinesAndSFX()
        {
            PlayerClassObj_Sniper sniper = (PlayerClassObj_Sniper)GetClass(ClassType.Sniper);
            sniper.ForceDestroyMine();
            sniper.StopSlowTimeSnapshot(FMOD.Studio.STOP_MODE.IMMEDIATE);
        }
        #endregion

        #region Doppleganger
        /// <summary>Dresses the doppleganger as the current (downed) class, the one it will stand for.</summary>
        public void SetDopplerProperties()
        {
            PlayerClassObj downedClass = currentPlayerClass;
            m_doppleGanger.ChangeSprite(downedClass.spriteName);
            m_doppleGanger.Scale = downedClass.Scale;
            m_doppleGanger.shadowWidth = downedClass.shadowWidth;
            m_doppleGanger.shadowYOffset = downedClass.shadowYOffset;
            m_doppleGanger.collisionEllipse = new CDGEllipse(0, 0, PlayerEV.REVIVE_ELLIPSE_WIDTH, PlayerEV.REVIVE_ELLIPSE_WIDTH / downedClass.targetSpriteEllipseRatio);
            m_doppleGanger.doppledClass = downedClass;
        }

        /// <summary>In a single-player game, leaves the downed current class on the ground as a crawling doppleganger.</summary>
        public void ActivateDoppleGanger()
        {
            SetDopplerProperties();
            PlayerClassObj downedClass = currentPlayerClass;
            m_doppleGanger.Position = downedClass.Position;
            m_doppleGanger.Flip = downedClass.Flip;
            m_doppleGanger.Layer = downedClass.Layer;
            m_doppleGanger.Active = true;
            m_doppleGanger.Visible = true;
            m_doppleGanger.PlayAnimation("KODownEnd", "KODownEnd", false, false);

            if (downedClass.PhysicsManager != null && m_doppleGanger.PhysicsManager == null)
            {
                downedClass.PhysicsManager.AddObj(m_doppleGanger);
            }
        }

        /// <summary>Takes the doppleganger away; when its class was revived, that class stands up where it lay.</summary>
        public void DeactivateDoppleGanger(bool revived)
        {
            if (!m_doppleGanger.Active) { return; }

            if (revived) { m_doppleGanger.doppledClass.Position = m_doppleGanger.Position; }
            if (m_doppleGanger.PhysicsManager != null) { m_doppleGanger.PhysicsManager.RemoveObj(m_doppleGanger); }
            m_doppleGanger.Active = false;
            m_doppleGanger.Visible = false;
        }
        #endregion

        #region Status Effects
        // The effects belong to the player, so they carry over when its classes swap.
        public bool hasStatusEffect(StatusEffect effect)
        {
            return m_statusEffectDurations[(int)effect] > 0;
        }

        public float statusEffectDuration(StatusEffect effect)
        {
            return m_statusEffectDurations[(int)effect];
        }

        public void ApplyStatusEffect(CharacterObj source, StatusEffect effect, float duration, bool playSound = true)
        {
            if (effect == StatusEffect.None || duration <= 0) { return; }

            switch (effect)
            {
                case StatusEffect.Burn:
                    if (m_burnCounter <= 0) { m_burnCounter = 0.5f; }
                    if (source != null)
                    {
                        for (int i = 1; i < m_classArray.Length; i++) { m_classArray[i].burnSource = source; }
                    }
                    break;
                case StatusEffect.Doom:
                    m_doomSource = source;
                    break;
            }

            float currentDuration = m_statusEffectDurations[(int)effect];
            if (currentDuration < duration)
            {
                if (currentDuration <= 0)
                {
                    m_game.SpriteManager.StopStatusEffectAnimation(currentPlayerClass, effect, playSound);
                    m_game.SpriteManager.StartStatusEffectAnimation(currentPlayerClass, effect, playSound);
                }
                m_statusEffectDurations[(int)effect] = duration;
                RefreshCachedStats();
            }
        }

        public void RemoveStatusEffect(StatusEffect effect, bool playSound = true)
        {
            m_statusEffectDurations[(int)effect] = 0;
            m_game.SpriteManager.StopStatusEffectAnimation(currentPlayerClass, effect, playSound);
            RefreshCachedStats();
        }

        public void RemoveAllStatusEffects(bool playSounds = true)
        {
            for (int i = 1; i < m_statusEffectDurations.Length; i++)
            {
                if (m_statusEffectDurations[i] > 0) { RemoveStatusEffect((StatusEffect)i, playSounds); }
            }
        }

        /// <summary>Counts the effects down; a burn hurts every half second, and a doom that runs out kills.</summary>
        private void UpdateStatusEffects(float elapsedSeconds)
        {
            PlayerClassObj playerClass = currentPlayerClass;
            for (int i = 1; i < m_statusEffectDurations.Length; i++)
            {
                if (m_statusEffectDurations[i] <= 0) { continue; }

                m_statusEffectDurations[i] -= elapsedSeconds;
                if (m_statusEffectDurations[i] <= 0)
                {
                    RemoveStatusEffect((StatusEffect)i);
                    if ((StatusEffect)i == StatusEffect.Doom && m_doomSource != null && !playerClass.IsKilled)
                    {
                        playerClass.HitCharacter(m_doomSource, playerClass.Position, playerClass.CurrentHealth, false, true);
                    }
                }
            }

            if (hasStatusEffect(StatusEffect.Burn) && !playerClass.IsKilled && playerClass.burnSource != null)
            {
                m_burnCounter -= elapsedSeconds;
                if (m_burnCounter <= 0)
                {
                    playerClass.DealBurn();
                    m_burnCounter = 0.5f;
                }
            }
        }

        // Strength and tech are cached per class; the boost effects change them.
        private void RefreshCachedStats()
        {
            for (int i = 1; i < m_classArray.Length; i++) { m_classArray[i].SetAllCachedStates(false); }
        }
        #endregion
    }
}
