/*
 * A cat that hangs in the air in place of wandering. On the master, ChooseLogic always runs the
 * float block, which locks facing, turns off terrain collision, sets isFloating, loops the fly
 * clip and then waits so long that in practice the set never ends. While isFloating is true,
 * Update skips base.Update and UpdatePhysics skips gravity; facing and the hit list still update.
 * Accepted hits increase m_timesShot, Knockdown removes collision and shadow, and Reset restores
 * them and clears floating.
 */
namespace Brawler2D
{
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using static BlitNet;

public class Enemy_Cat_Flying : EnemyObj
{
	protected LogicBlock m_floatLB;
	private bool m_isFloating;

	/// <summary>
	/// A byte, so under default unchecked arithmetic a 256th hit wraps the count back to 0.
	/// </summary>
	public byte m_timesShot;

    public byte timesShot
    {
        get { return m_timesShot; }
    }
    public bool isFloating
    {
        get { return m_isFloating; }
        // The float logic sets this property through the string "isFloating", so the property name
        // and that string must match.
        set { m_isFloating = value; }
    }

    public CDGEllipse petEllipse
    {
        //members of CDGEllipse are immutable so we have to redeclare it here
        get 
        {
            return new CDGEllipse(shadowPosition.X, shadowPosition.Y, collisionEllipse.radiusX + 10f, collisionEllipse.radiusY + 10f);
        }
    }

    public Enemy_Cat_Flying(GameController game) : base( game, "Enemy_Cat_Character" )
    {
        this.Name = "Cat_Basic";
        
        // Uses the same character asset and Name as the basic cat but its own object type, and is
        // marked targetable.
        m_objType = 117;
        showHealthBar = false;
        killCountable = false;
        isNotEnemy = true;
        isTargetable = true;
        displayArrowIndicator = false;
        armorSFXStrength = 1f;
        landSize = 0;
        dropsGold = false;
        m_hitEvent = "event:/SFX/Props/Other/sfx_prop_cat_hit";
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
	}
    
	protected override void InitializeLogic()
	{
        base.InitializeLogic();

        //Float Logic
        LogicSet floatLogic = new LogicSet( this.GetType().ToString() + ":floatLogic" );
        LogicSet.Begin(floatLogic);
            LogicSet.Add( new ChangePropertyAction( this, "LockFlip", true ) );
            LogicSet.Add( new ChangePropertyAction( this, "terrainCollidable", false ) );
            LogicSet.Add( new ChangePropertyAction( this, "isFloating", true ) );
            // Jump anchor and distance are set while floating, along with turning off terrain
            // collision.
            LogicSet.Add( new ChangePropertyAction( this, "jumpAnchorOffsetY", 50 ) );
            LogicSet.Add( new ChangePropertyAction( this, "jumpDistance", 100 ) );
            LogicSet.Add( new PlayAnimationAction( this, "FlyLoopStart", "FlyLoopEnd", true, false, true ) );
            // 999999 s is about 11.6 days, so the float set keeps the cat in the flying loop for
            // the whole session.
            LogicSet.Add( new DelayAction( 999999f ) );
        LogicSet.End();

        m_floatLB = new LogicBlock( m_rng );
        m_floatLB.AddLogicSet( floatLogic );

        InitializeDeathAnimationLogic();
	}

    //Reset Death State Logic without using be on Ground for enemies in the air
    public void InitializeDeathAnimationLogic()
    {
        LogicSet koLogic = new LogicSet( this.GetType().ToString() + ":deathAnimationLS" );
        LogicSet.Begin(koLogic);
            LogicSet.Add( new ChangePropertyAction( this, "State", CharacterState.Dying ) );
            LogicSet.Add( new ChangePropertyAction( this, "CurrentSpeed", 0 ) );
            LogicSet.Add(new PlayAnimationAction(this, "KODownEnd", "KODownEnd", false, false, false));
        LogicSet.End();

        m_deathAnimationLB.Dispose();
        m_deathAnimationLB = new LogicBlock( m_rng );
        m_deathAnimationLB.AddLogicSet( koLogic );
    }

    //Don't Allow AI to Execute while floating
    protected override void ChooseLogic( float elapsedSeconds )
    {
        if( !Lobby.IsMaster ) //visual only
            return;

        // The master never considers any block but float, so no other AI runs.
        ExecuteLB( m_floatLB, 100 );
    }

    //Callables
    public void ExecuteFloat()
    {
        // Clears running actions first so the float set starts at once.
        this.StopAllActions();
        this.ExecuteLB( m_floatLB, 100 );
    }

    //Manually Flip Direction of Cat to fix Netcode errors with animations
    public override void Update( float elapsedSeconds )
    {
        SpriteEffects oldFlip = this.Flip;

        // Skipping base.Update while floating freezes the base character update; flip and hit list
        // handling below still run.
        if( !isFloating )
            base.Update( elapsedSeconds );
        if( !this.LockFlip )
            UpdateFlip();

        // Cat Face is NOT synced over network, reset it if not MASTER
        if( !Lobby.IsMaster )
        {
            this.Flip = oldFlip;
        }

        // Runs every frame, floating or not.
        UpdateHitList(elapsedSeconds);
    }
    public override void UpdateFlip()
    {
        if( this.HeadingX > 0 )
            this.Flip = SpriteEffects.None;
        else
            this.Flip = SpriteEffects.FlipHorizontally;
    }

    //don't apply gravity when isFloating is TRUE
    public override void UpdatePhysics( float elapsedSeconds )
    {
        if( isFloating )
            return;

        base.UpdatePhysics( elapsedSeconds );
    }

    //Only increment Cat hit count for player or new hit damage objects (to prevent multi-hit count)
    public override void HitCharacter( IDamageObj damageObj, Vector2 impactPt, float dmgOverride = -1f, bool applyModsToDmgOverride = false, bool forceHit = false )
    {
        bool accept = AcceptHit( damageObj, forceHit );
        if( accept )
        {
            if( !NetAcceptHit( damageObj ) )
                return;
            else
            {
                // The second child stays visible while the cat is invincible, but the hit still
                // counts below.
                if( !this.hasStatusEffect( StatusEffect.Invincible ) && this.NumChildren > 1 )
                    this.GetChildAt( 1 ).Visible = false;

                this.m_timesShot++;
            }

            base.HitCharacter( damageObj, impactPt, dmgOverride, applyModsToDmgOverride, forceHit );
        }
    }

    //No shadow effects when knocked down
    public override void Knockdown( IDamageObj attacker )
    {
        base.Knockdown( attacker );

        // Runs after the base knockdown so the base cannot turn collision or shadow back on.
        this.Collidable = false;
        this.hasShadow = false;
    }
    
    public override void Reset( bool resetDeathState, bool stopAllTweens )
    {
        // Undoes what floating and knockdown changed before the base reset runs.
        terrainCollidable = true;
        this.Collidable = true;
        m_isFloating = false;
        this.hasShadow = true;

        base.Reset( resetDeathState, stopAllTweens );
    }
    
    #region Dispose
    public override void Dispose()
    {
        if( !IsDisposed )
        {
            if( m_floatLB != null )
                m_floatLB.Dispose();
            m_floatLB = null;

            base.Dispose();
        }
    }
    #endregion
}
}
