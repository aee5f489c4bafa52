/*
 * A cat that wanders, licks itself and lets players pet it, and never counts or acts as a hostile
 * enemy. InitializeLogic builds the lick and pet sequences and registers blocks for cooldown,
 * wander, projectile range and melee range, each choosing among idle, the two walks and lick.
 * While the cat is on the ground, each Update recentres a rectangle on its shadow and gives every
 * player standing inside it the pet context object, whose two method names point at StopAllActions
 * and Pet on this cat. Facing is set only from HeadingX, and only the master keeps the new facing.
 */
namespace Brawler2D
{
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using static BlitNet;

public class Enemy_Cat_Basic : EnemyObj, IPettableObj
{   
	/// <summary>
	/// Range-response blocks, all filled with the same four sets and weights in InitializeLogic, so
	/// the cat behaves alike at any distance from a player.
	/// </summary>
	protected LogicBlock m_meleeLB;
	protected LogicBlock m_projectileLB;
	protected LogicBlock m_wanderLB;

	protected LogicSet m_attackLogic;
    protected LogicSet m_lickLogic;

    protected LogicSet m_petLogic;
    protected LogicBlock m_petLB;

	protected float m_attackTellDelay = 0.1f;
	protected Vector2 m_attackStartDelay = new Vector2( 0f, 0.1f );
	protected float m_attackAnimationSpeed = 10f;
	protected float m_attackPostPause = 0.15f;
	protected float m_attackSpeed = 550f;
	protected float m_attackDistance = 60f;
	protected float m_attackExitDelay = 0.25f;

    protected int m_lickLoop = 2;
    protected Vector2 m_lickLoopDelay = new Vector2( 0f, 1f );

    /// <summary>
    /// Placed around the shadow on every grounded Update; players whose shadow falls inside get the
    /// pet prompt.
    /// </summary>
    private CDGRect m_inputCheckRect;
    private ContextSensitiveObj m_petContextObj;

    public CDGEllipse petEllipse
    {
        //members of CDGEllipse are immutable so we have to redeclare it here
        get 
        {
            // Each radius is 10 units larger than the collision ellipse, so the pet area reaches a
            // little past the body.
            return new CDGEllipse(shadowPosition.X, shadowPosition.Y, collisionEllipse.radiusX + 10f, collisionEllipse.radiusY + 10f);
        }
    }
    
    public Enemy_Cat_Basic( GameController game ) : base( game, "Enemy_Cat_Character" )
	{
        this.Name = "Cat_Basic";

        // Together these flags keep the cat out of the health bar, kill count, arrow indicator and
        // gold drops.
        m_objType = 116;
        showHealthBar = false;
        killCountable = false;
        isNotEnemy = true;
        displayArrowIndicator = false;
        spawnAnimType = EnemySpawnAnimType.TeleportWithPillar;
        m_hitEvent = "event:/SFX/Props/Other/sfx_prop_cat_hit";
        armorSFXStrength = 1f;
        landSize = 0;
        dropsGold = false;
	}

    public override IEnumerable<object> LoadContent()
    {
        // The context object is built before base content loads and lists StopAllActions then Pet
        // as the methods to call on this cat.
        m_petContextObj = new ContextSensitiveObj();
        m_petContextObj.method1Name = "StopAllActions";
        m_petContextObj.methodObject1 = this;
        m_petContextObj.method2Name = "Pet";
        m_petContextObj.methodObject2 = this;
        m_petContextObj.useGetItemAnimation = true;
        m_petContextObj.outtroDuration = 2f;

        // One null is yielded per step of the base loader, so loading advances in step with it
        // without passing on the base's items.
        foreach( var item in base.LoadContent() )
        {
            yield return null;
        }
    }

	protected override void InitializeData()
	{
        base.InitializeData();

        shadowWidth = 30f;
        collisionEllipseWidth = 30f;
        shadowYOffset = 9f;

        m_idleDuration = new Vector2( 1.25f, 4.25f );
		m_attackRangeX = new Vector2( 70f, 90f ); 
		m_attackRangeY = new Vector2( -35f, 35f );
        // Only the 90 by about 47.7 size matters here, because UpdateInputCollisions overwrites X
        // and Y before every check.
        m_inputCheckRect = new CDGRect( 0f, 0f, 90f, 47.735847f );
	}

	protected override void InitializeLogic()
	{
        base.InitializeLogic();

        //Attack Logic
		m_attackLogic = new LogicSet( this.GetType().ToString() + ":m_attackLogic" );
		// Sequence: wait, stop, play the tell in red, dash at m_attackSpeed, stop, pause, stand,
		// then restore animation speed, flip and Idle state before the cooldown.
		LogicSet.Begin(m_attackLogic);
            LogicSet.Add( new RunLogicSetAction( m_enterAttackRange ) );
            LogicSet.Add( new DelayAction( m_attackStartDelay ) );
            LogicSet.Add( new ChangePropertyAction( this, "State", CharacterState.Attacking ) );
            LogicSet.Add( new ChangePropertyAction( this, "CurrentSpeed", 0 ) );
            LogicSet.Add( new ChangePropertyAction( this, "AnimationSpeed", 1f / m_attackAnimationSpeed ) );
            LogicSet.Add( new FaceDirectionAction( this, TargetType.CurrentTarget ) );
            LogicSet.Add( new ChangePropertyAction( this, "LockFlip", true ) );

            LogicSet.Add( new PlayAnimationAction( this, "Attack1TellStart", "Attack1TellEnd" ) );
            LogicSet.Add( new ChangeColourAction( this, Color.Red, 0.1f, -1f ) );
            
            LogicSet.Add( new DelayAction( m_attackTellDelay ) );
			
            // The action clip is split: if Attack1ActionEnd is frame 20, frames from the start
            // label to 17 play first, then 18 to 20 play in parallel while the cat moves.
            LogicSet.Add( new PlayAnimationAction( this, GetFrameFromLabel( "Attack1ActionStart" ), GetFrameFromLabel( "Attack1ActionEnd" ) - 3 ) );
            LogicSet.Add( new ChangePropertyAction( this, "CurrentSpeed", m_attackSpeed ) );
            LogicSet.Add( new PlayAnimationAction( this, GetFrameFromLabel( "Attack1ActionEnd" ) - 2, GetFrameFromLabel( "Attack1ActionEnd" ), false, false, false ), SequenceType.Parallel );
			
			// The cat moves only for distance over speed, 60 / 550 ≈ 0.109 s, which covers about
			// m_attackDistance before speed returns to 0.
			LogicSet.Add( new DelayAction( m_attackDistance / m_attackSpeed ) );
            LogicSet.Add( new ChangePropertyAction( this, "CurrentSpeed", 0 ) );
			
			LogicSet.Add( new DelayAction( m_attackExitDelay ) );
            LogicSet.Add( new PlayAnimationAction( this, "StandStart", "StandEnd", true, false, false ) );
            LogicSet.Add( new ChangePropertyAction( this, "AnimationSpeed", m_storedAnimSpeed ) );

            LogicSet.Add( new ChangePropertyAction( this, "LockFlip", false ) );
            LogicSet.Add( new ChangePropertyAction( this, "State", CharacterState.Idle ) );
            LogicSet.Add( new CallCooldownAction( this ) );
		LogicSet.End();

        //Lick Logic
        m_lickLogic = new LogicSet( this.GetType().ToString() + ":m_lickLogic" );
        LogicSet.Begin(m_lickLogic);
            LogicSet.Add( new ChangePropertyAction( this, "CurrentSpeed", 0 ) );
            // The purr is started before the animation and faded out after it, so the sound lasts
            // as long as the lick.
            LogicSet.Add( new RunFunctionAction( this, "PlayVocals", "event:/SFX/Props/Other/sfx_prop_cat_idle", false ) );  
            LogicSet.Add( new PlayAnimationAction( this, "LickStart", "LickEnd", false, false, true ) );
            LogicSet.Add( new RunFunctionAction( this, "StopAllVocals", FMOD.Studio.STOP_MODE.ALLOWFADEOUT ) );
            LogicSet.Add( new CallCooldownAction( this ) );
            m_lickLogic.Tag = "Tag_UNBREAKABLE";
        LogicSet.End();

        //Pet Logic
        m_petLogic = new LogicSet( this.GetType().ToString() + ":m_petLogic" );
        LogicSet.Begin(m_petLogic);
            LogicSet.Add( new ChangePropertyAction( this, "CurrentSpeed", 0 ) );
            LogicSet.Add( new RunFunctionAction( this, "PlayVocals", "event:/SFX/Props/Other/sfx_prop_cat_idle", false ) );  
            // The pet clip plays twice in a row; unlike lick, this set ends without a
            // CallCooldownAction.
            LogicSet.Add( new PlayAnimationAction( this, "PetStart", "PetEnd", false, false, true ) );
            LogicSet.Add( new PlayAnimationAction( this, "PetStart", "PetEnd", false, false, true ) );
            LogicSet.Add( new RunFunctionAction( this, "StopAllVocals", FMOD.Studio.STOP_MODE.ALLOWFADEOUT ) );
        LogicSet.End();

        //Knockdown Response
        LogicBlock knockdownLB = new LogicBlock( m_rng );
        knockdownLB.AddLogicSet( m_getUpLogic );
        // A single set at weight 100, so a knocked-down cat always runs the get-up logic.
        this.SetKnockdownResponseLB( knockdownLB, 100 );
                        
        //Idle Logic & Response
        LogicBlock idleLB = new LogicBlock( m_rng );
        idleLB.AddLogicSet( m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_lickLogic );
        // The weights are given in the same order as the sets added above, so idle 30, the two
        // walks 15 each and lick 40, summing to 100.
        this.SetCooldownResponseLB( idleLB, 30, 15, 15, 40 );

        //Wander Logic
        m_wanderLB = new LogicBlock( m_rng );
        m_wanderLB.AddLogicSet( m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_lickLogic );
        this.SetWanderRangeLogic( m_wanderLB, 25, 25, 25, 25 );

        //Throw Logic
        m_projectileLB = new LogicBlock( m_rng );
        m_projectileLB.AddLogicSet( m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_lickLogic );
        this.SetProjectileRangeLogic( m_projectileLB, 25, 25, 25, 25 );

        //Melee Logic
        m_meleeLB = new LogicBlock( m_rng );
        m_meleeLB.AddLogicSet( m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_lickLogic );
        this.SetMeleeRangeLogic( m_meleeLB, 25, 25, 25, 25 );

        //Permanent LB's
        m_petLB = new LogicBlock( m_rng );
        // Held apart from the range blocks; Pet runs it directly.
        m_petLB.AddLogicSet( m_petLogic );

        // Must run after base.InitializeLogic, since it disposes the death block the base created.
        InitializeDeathAnimationLogic();
	}

    //Reset Death State Logic without using be on Ground for enemies in the air
    public void InitializeDeathAnimationLogic()
    {
        LogicSet koLogic = new LogicSet( this.GetType().ToString() + ":deathAnimationLS" );
        LogicSet.Begin(koLogic);
            LogicSet.Add( new ChangePropertyAction( this, "State", CharacterState.Dying ) );
            LogicSet.Add( new ChangePropertyAction( this, "CurrentSpeed", 0 ) );
            // Plays only the KODownEnd frame, so death shows the final knocked-down pose at once.
            LogicSet.Add(new PlayAnimationAction(this, "KODownEnd", "KODownEnd", false, false, false));
        LogicSet.End();

        m_deathAnimationLB.Dispose();
        m_deathAnimationLB = new LogicBlock( m_rng );
        m_deathAnimationLB.AddLogicSet( koLogic );
    }

    //Reset Cat logic on activation
    public override void OnSpawn()
    {
        // Whatever was running is cleared first; the weights 0, 0, 0, 100 put every chance on the
        // fourth set, so a spawned cat starts by licking.
        this.StopAllActions();

        this.ExecuteLB(m_wanderLB, 0, 0, 0, 100);

        base.OnSpawn();
    }

    public override void Update( float elapsedSeconds )
    {
        // Saved so a non-master client can undo any facing change made during this frame.
        SpriteEffects oldFlip = this.Flip;

        //only collision if on the ground
        if( State != CharacterState.Dying && !inAir && this.State != CharacterState.Stunned )
            UpdateInputCollisions();
        
        base.Update( elapsedSeconds );

        if( !LockFlip )
            UpdateFlip();

        // Cat Face is NOT synced over network, reset it if not MASTER
        if( !Lobby.IsMaster )
        {
            this.Flip = oldFlip;
        }
    }

    private void UpdateInputCollisions()
    {
        // Centres the rectangle on the shadow: with the shadow at (200, 100) the rectangle spans X
        // 155 to 245 and Y about 76.1 to 123.9.
        m_inputCheckRect.X = shadowPosition.X - m_inputCheckRect.Width / 2f;
        m_inputCheckRect.Y = shadowPosition.Y - m_inputCheckRect.Height / 2f;
                    
        PlayerManager playerManager = Game.PlayerManager;
        int numPlayers = playerManager.activePlayerArray_count;
        for( int i = 0; i < numPlayers; i++ )
        {
            PlayerObj player = playerManager.activePlayerArray[i];
            // Players who are playing an instrument are skipped, so they never get the pet prompt.
            if( !player.currentPlayerClass.playingInstrument &&
                m_inputCheckRect.Contains( player.currentPlayerClass.shadowPosition ) )
            {
                player.displayInputIcon = true;
                player.contextObj = m_petContextObj;
            }
        }
    }

    //Don't do regular flipping logic, flip absolute
    public override void UpdateFlip()
    {
        // A HeadingX of zero counts as facing left, so the sprite is flipped.
        if( this.HeadingX > 0 )
            this.Flip = SpriteEffects.None;
        else
            this.Flip = SpriteEffects.FlipHorizontally;
    }

    //Callable by Player when they push the button
    public void Pet()
    {
        // Ignored while airborne, so petting never starts mid-air.
        if( inAir )
            return;

        this.StopAllActions();
        m_cooldownDebugCounter = 0;
        // Storing the pet block as current is what lets StopPetting tell whether petting is still
        // running.
        m_currentLB = m_petLB;
        using( new NetScope<Forced> ())
            m_currentLB.Execute( null, 100 );
    }

    //Callable by Player when they release the button
    public void StopPetting()
    {
        // Stops only when the running block is the pet block and it is still active, so a button
        // release never cancels licking, walking or other behaviour.
        if( m_currentLB != null && m_currentLB == m_petLB && m_currentLB.IsActive )
        {
            this.StopAllActions();
        }
    }

    public override void HitCharacter( IDamageObj damageObj, Vector2 impactPt, float dmgOverride = -1f, bool applyModsToDmgOverride = false, bool forceHit = false )
    {
        // A hit goes on only if both the local and the network check accept it; otherwise nothing
        // changes.
        bool accept = AcceptHit( damageObj, forceHit );
        if( accept )
        {
            if( !NetAcceptHit( damageObj ) )
                return;
            else
            {
                // Hides the second child once a hit is accepted, if the cat has one.
                if( this.NumChildren > 1 )
                    this.GetChildAt( 1 ).Visible = false;
            }

            base.HitCharacter( damageObj, impactPt, dmgOverride, applyModsToDmgOverride, forceHit );
        }
    }
    
    #region Dispose
    public override void Dispose()
    {
		// Each block and set is disposed and nulled; the IsDisposed check makes a second Dispose
		// call do nothing.
		if( !IsDisposed )
		{
			if( m_meleeLB != null )
				m_meleeLB.Dispose();
			m_meleeLB = null;
			
			if( m_projectileLB != null )
				m_projectileLB.Dispose();
			m_projectileLB = null;
			
			if( m_wanderLB != null )
				m_wanderLB.Dispose();
			m_wanderLB = null;

			if( m_attackLogic != null )
				m_attackLogic.Dispose();
			m_attackLogic = null;

            if( m_lickLogic != null )
                m_lickLogic.Dispose();
            m_lickLogic = null;

            if( m_petLogic != null )
                m_petLogic.Dispose();
            m_petLogic = null;

            if( m_petLB != null )
                m_petLB.Dispose();
            m_petLB = null;

            DisposeHelper( m_petContextObj );
            m_petContextObj = null;
			
			base.Dispose();
		}
    }
    #endregion

    #region IPetObj Members

    /// <summary>
    /// Explicit interface member that reads and writes the cat's own HeadingX, which UpdateFlip
    /// uses to pick facing.
    /// </summary>
    Single IPettableObj.HeadingX
    {
        get
        {
            return this.HeadingX;
        }
        set
        {
            this.HeadingX = value;
        }
    }

    #endregion
}
}
