/*
 * Defines a boss variant of the buffer enemy that exposes its gold drop thresholds and amount
 * through IGoldDropEnemyObj. It raises horn stun and knockdown defense and stretches the horn blow
 * to 600. It also rebuilds its decision blocks so that each range block gives its whole weight to
 * m_invulnAllLogic, while the cooldown response goes fully to idling.
 */
namespace Brawler2D
{
using JalmeVik;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class Enemy_Buffer_Miniboss : Enemy_Buffer_Basic, IGoldDropEnemyObj
{           
    #region Gold Drop Declare
    private float[] m_goldDropHealthValues = EnemyEV.BOSS_GOLDDROP_HEALTH_VALUES; //amounts of health at which this Enemy will drop Gold; must be in DECSENDING order
    private float m_goldDropSummonValue = 10f; //How much this Boss drops

    public float[] goldDropHealthValues
    {
        get { return m_goldDropHealthValues; }
        set { m_goldDropHealthValues = value; }
    }
    public float goldDropSummonValue
    {
        get { return m_goldDropSummonValue; }
        set { m_goldDropSummonValue = value; }
    }
    #endregion

    public Enemy_Buffer_Miniboss(GameController game) : base(game)
	{
        this.Name = "Buffer_Miniboss";

        m_objType = 34;
        isBoss = true;
        this.ChangeSprite("Enemy_Buffer_Miniboss");
	}

	protected override void InitializeData()
	{
        base.InitializeData();

        m_hornStunDefense = 20;
        m_hornKnockdownDefense = 20;
        m_hornBlowDuration = 600f;
	}

	protected override void InitializeLogic()
	{
        base.InitializeLogic();

        //Idle Logic & Response
        LogicBlock idleLB = new LogicBlock( m_rng );
        idleLB.AddLogicSet( m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_dodgeLogic );
        // There are four values for the four logic sets above, and all 100 sits on m_idleLogic.
        this.SetCooldownResponseLB( idleLB, 100, 0, 0, 0 );

        //Wander Logic
        m_wanderLB = new LogicBlock( m_rng );
        m_wanderLB.AddLogicSet( m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_noteLogic, m_invulnAllLogic, m_dodgeLogic );
        // Only the fifth value, at the position of m_invulnAllLogic, is nonzero, and the
        // projectile and melee blocks below repeat this.
        this.SetWanderRangeLogic( m_wanderLB, 0, 0, 0, 0, 100, 0 );

        //Throw Logic
        m_projectileLB = new LogicBlock( m_rng );
        m_projectileLB.AddLogicSet( m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_noteLogic, m_invulnAllLogic, m_dodgeLogic );
        this.SetProjectileRangeLogic( m_projectileLB, 0, 0, 0, 0, 100, 0 );

        //Catch Logic
        m_meleeLB = new LogicBlock( m_rng );
        m_meleeLB.AddLogicSet( m_idleLogic, m_walkToMeleeLogic, m_walkToProjectileLogic, m_noteLogic, m_invulnAllLogic, m_dodgeLogic );
        this.SetMeleeRangeLogic( m_meleeLB, 0, 0, 0, 0, 100, 0 );
	}
}
}
