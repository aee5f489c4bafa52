/*
 * Holds the shared data and run control for one attack owned by a PlayerClassObj. The constructor
 * copies the attack's numbers from AttackEV.BaseAttackData by name. Subclasses fill the normal
 * set, and optionally the fast LogicSet, in InitializeLogic. Execute or ExecuteFast hands the
 * chosen set to the source as its currentActiveLS and starts it. CancelAttack stops whichever set
 * last ran and puts the source back to idle with its original animation speed, and Dispose
 * releases both sets.
 */
using System;
using Microsoft.Xna.Framework;
using Tweener;
using Tweener.Ease;
using JalmeVik;

namespace Brawler2D
{
    //At the Player level, we have "Attack" but there can be many of these, so this is the default Attack Object that both Player and Enemy can utilize
    public abstract class BaseAttack : IDisposableObj
    {
        private bool m_isDisposed;

        /// <summary>
        /// Filled by the subclass in InitializeLogic; Execute runs this set, and ExecuteFast falls
        /// back to it.
        /// </summary>
        protected LogicSet m_normalAttackLS;
        /// <summary>
        /// Optional faster variant; ExecuteFast runs it only when it holds actions.
        /// </summary>
        protected LogicSet m_fastAttackLS;
        /// <summary>
        /// The set last started by Execute or ExecuteFast, null until the first run; isActive and
        /// CancelAttack read it.
        /// </summary>
        protected LogicSet m_currentAttackLS;

        protected PlayerClassObj m_source;

        string m_name;
        AttackDmgType m_damageType;
        float m_damageMod;
        protected int m_stunStr;
        protected int m_knockdownStr;
        int m_energyCost;
        int m_aggroRaise;
        int m_pushPlayerAmount;
        int m_pushEnemyAmount;
        float m_animSpeed;
        string m_animFrameStartLabel;
        string m_animFrameEndLabel;
        int m_animFrameComboRead;
        int m_animFrameComboStartPt;
        int m_animFrameComboEndPt;
        /// <summary>
        /// Source's animation speed when the attack was built; CancelAttack restores it, so a
        /// cancelled attack leaves the speed as it was at construction.
        /// </summary>
        protected float m_sourceAnimationSpeed;

        bool m_isMeleeAttack;
        /// <summary>
        /// Subclasses add their actions to m_normalAttackLS and, if they have a fast variant, to
        /// m_fastAttackLS here.
        /// </summary>
        public abstract void InitializeLogic();
        public bool isMeleeAttack
        {
            get { return m_isMeleeAttack; }
            set { m_isMeleeAttack = value; }
        }
        public virtual bool isComboAttack
        {
            get { return false; }
        }
        public string name
        { get { return m_name; } }
        public AttackDmgType damageType
        { get { return m_damageType; } }
        public float damageMod
        { get { return m_damageMod; } }
        /// <summary>
        /// Virtual so a subclass can return a computed value instead of the table value;
        /// knockdownStrength, energyCost and pushEnemyAmount work the same way.
        /// </summary>
        public virtual int stunStrength
        { get { return m_stunStr; } }
        public virtual int knockdownStrength
        { get { return m_knockdownStr; } }
        public virtual int energyCost
        { get { return m_energyCost; } }
        public int aggroRaise
        { get { return m_aggroRaise; } }
        public int pushPlayerAmount
        { get { return m_pushPlayerAmount; } }
        public virtual int pushEnemyAmount
        { get { return m_pushEnemyAmount; } }
        public float animSpeed
        { get { return m_animSpeed; } }
        public string animFrameStartLabel
        { get { return m_animFrameStartLabel; } }
        public string animFrameEndLabel
        { get { return m_animFrameEndLabel; } }
        public int animFrameComboRead
        { get { return m_animFrameComboRead; } }
        public int animFrameComboStartPt
        { get { return m_animFrameComboStartPt; } }
        public int animFrameComboEndPt
        { get { return m_animFrameComboEndPt; } }
        /// <summary>
        /// Turns the combo read offset, stored relative to the attack's start label, into an
        /// absolute animation frame: with the start label at frame 20 and animFrameComboRead 5 this
        /// returns 25. The two properties below do the same for the exit and start points.
        /// </summary>
        public int AbsAnimFrameComboRead
        {
            get { return source.GetFrameFromLabel(animFrameStartLabel) + animFrameComboRead; }
        }
        public int AbsAnimFrameComboExitPt
        {
            get { return source.GetFrameFromLabel(animFrameStartLabel) + animFrameComboEndPt; }
        }
        public int AbsAnimFrameComboStartPt
        {
            get { return source.GetFrameFromLabel(animFrameStartLabel) + animFrameComboStartPt; }
        }
        /// <summary>
        /// True only after Execute or ExecuteFast has picked a set and while that set reports
        /// itself active.
        /// </summary>
        public bool isActive
        {
            get { return (m_currentAttackLS != null && m_currentAttackLS.IsActive); }
        }
        public PlayerClassObj source
        {
            get { return m_source; }
        }
        public bool IsDisposed
        {
            get { return m_isDisposed; }
        }
        public BaseAttack(PlayerClassObj source, string name)
        {
            m_name = name;
            m_source = source;


            // Set names include the runtime type name, so the sets of different subclasses can be
            // told apart.
            m_normalAttackLS = new LogicSet(GetType().ToString() + ":m_normalAttackLS");
            m_fastAttackLS = new LogicSet(GetType().ToString() + ":m_fastAttackLS");

            //set up default values
            BaseAttackData data = null;
            // The name is the lookup key into the attack table; every stat below comes from that
            // entry, and m_name is overwritten with the entry's own name.
            data = AttackEV.BaseAttackData[name];


            m_name = data.name;
            m_damageType = data.damageType;         
            m_damageMod = data.damageMod;
            m_stunStr = data.stunStr;	
            m_knockdownStr = data.knockdownStr; 
            m_energyCost = data.energyCost;    
            m_aggroRaise = data.aggroRaise;     
            m_pushPlayerAmount = data.pushPlayerAmount;
            m_pushEnemyAmount = data.pushEnemyAmount;
            m_animSpeed = data.animSpeed;       
            m_animFrameStartLabel = data.animFrameStartLabel;
            m_animFrameEndLabel = data.animFrameEndLabel;
            m_animFrameComboRead = data.animFrameComboRead;                  
            m_animFrameComboStartPt = data.animFrameComboStartPt;
            m_animFrameComboEndPt = data.animFrameComboEndPt;
            m_sourceAnimationSpeed = source.AnimationSpeed;
        }

        public virtual void Execute()
        {
            // Clears the source's combo flag so it starts false for this attack run.
            m_source.continueCombo = false;
            m_currentAttackLS = m_normalAttackLS;
            // The set is stored as the source's currentActiveLS and then started through that
            // reference.
            m_source.currentActiveLS = m_currentAttackLS;
            m_source.currentActiveLS.Execute();
        }

        /// <summary>
        /// An empty fast set means the attack has no fast variant, so the normal one runs instead.
        /// </summary>
        public virtual void ExecuteFast()
        {
            //check if there are any actions queued
            if (!m_fastAttackLS.isEmpty)
            {
                m_source.continueCombo = false;
                m_currentAttackLS = m_fastAttackLS;
                m_source.currentActiveLS = m_currentAttackLS;
                m_source.currentActiveLS.Execute();
            }
            else
                Execute();
        }

        public virtual void CancelAttack()
        {
            // Only an active set is stopped, but the resets below run either way, so a call with
            // no attack in progress still returns the source to idle.
            if (m_currentAttackLS != null && m_currentAttackLS.IsActive)
            {
                m_currentAttackLS.Stop();
            }
            // Undoes what an attack run may have changed: animation speed back to its construction
            // value, state Idle, both cooldown counters re-enabled and facing unlocked.
            source.AnimationSpeed = m_sourceAnimationSpeed;
            source.State = CharacterState.Idle;
            source.disableACDCounter = false;
            source.disableBCDCounter = false;
            source.LockFlip = false;

            source.CancelPlayAnimationThenFunction();
        }

        public virtual void Dispose()
        {
            // The flag makes any later Dispose call do nothing.
            if (!IsDisposed)
            {
                m_isDisposed = true;
                m_source = null;
                // The current set is one of the two owned sets, so it is stopped here and then
                // disposed below along with the other.
                if (m_currentAttackLS != null)
                    m_currentAttackLS.Stop();
                m_currentAttackLS = null;
                if (m_normalAttackLS != null)
                    m_normalAttackLS.Dispose();
                m_normalAttackLS = null;
                if (m_fastAttackLS != null)
                    m_fastAttackLS.Dispose();
                m_fastAttackLS = null;
            }
        }
    }
}
