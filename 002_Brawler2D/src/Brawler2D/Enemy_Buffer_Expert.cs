/*
 * Builds the expert buffer enemy on top of the basic buffer's data and logic. It widens the shadow
 * and collision, shortens the horn blow, and rebuilds its three range decision blocks with a
 * super-buff option. On spawn it adds a rainbow shield scaled by player count and a random
 * commander effect.
 */
namespace Brawler2D
{
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class Enemy_Buffer_Expert : Enemy_Buffer_Basic
{
    public Enemy_Buffer_Expert( GameController game ) : base( game )
    {
        this.Name = "Buffer_Expert";

        m_objType = 33;
        this.ChangeSprite( "Enemy_Buffer_Expert" );
    }

    protected override void InitializeData()
    {
        base.InitializeData();

        shadowWidth = 65f;
        // Keeps the collision ellipse as wide as the shadow, 65.
        collisionEllipseWidth = shadowWidth;
        shadowYOffset = 36f;
        m_hornBlowDuration = 60f;
    }

    protected override void InitializeLogic()
    {
        base.InitializeLogic();
                
        //Wander Logic
        m_wanderLB = new LogicBlock( m_rng );
        m_wanderLB.AddLogicSet( m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_noteLogic, m_superBuffClosestLogic, m_dodgeLogic );
        // The six values follow the order of the six logic sets added above, so
        // m_superBuffClosestLogic takes the fifth value, 20.
        this.SetWanderRangeLogic( m_wanderLB, 5, 0, 40, 10, 20, 25 );

        //Throw Logic
        m_projectileLB = new LogicBlock( m_rng );
        m_projectileLB.AddLogicSet( m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_noteLogic, m_superBuffClosestLogic, m_dodgeLogic );
        this.SetProjectileRangeLogic( m_projectileLB, 2, 0, 3, 35, 42, 18 );

        //Catch Logic
        m_meleeLB = new LogicBlock( m_rng );
        m_meleeLB.AddLogicSet( m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_noteLogic, m_superBuffClosestLogic, m_dodgeLogic );
        this.SetMeleeRangeLogic( m_meleeLB, 2, 0, 8, 30, 35, 25 );
    }

    //Give Expert Commander the Rainbow SHield
    public override void OnSpawn()
    {
        base.OnSpawn();

        int numActivePlayers = this.Game.PlayerManager.numActivePlayers;
        // The guard keeps the index numActivePlayers - 1 from going negative; with one player it
        // reads entry 0.
        if( numActivePlayers > 0 )
            ApplyShield( ShieldRotationType.Rainbow, EnemyEV.RAINBOW_SHIELD_HP_PERCENT_PER_CYCLE[numActivePlayers - 1], true );

        ApplyRandomCommanderEffect();
    }
}
}
