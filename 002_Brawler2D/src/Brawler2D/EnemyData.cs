/*
 * Holds one enemy type's stats as public mutable fields, all set once by the constructor, which
 * copies each argument unchanged except the animation speed.
 */
using JalmeVik;
namespace Brawler2D
{
    public class EnemyData
    {
		public string name;
        public int health;
        public int strength;
        public int intelligence;
        public float speed;
        public float attackCD;
        public byte stunDef;
        public byte knockdownDef;
        public float stunDuration;
        public float pushMod;
        public int minAggro;
        public int maxAggro;
        public float animSpeed;
        public float scale;
        public int goldMin;
        public int goldMax;
        public float dropOdds;
        public int meleeRadius;
        public int projRadius;
        public float summonValue;
		public int xp;

        /// <summary>
        /// Arguments come in a different order from the field declarations: summonValue is second
        /// and xp follows speed, so callers must match this signature rather than the field list;
        /// str fills strength.
        /// </summary>
        public EnemyData(string name, float summonValue, int health, int str, int intelligence, float speed, int xp, float attackCD, byte stunDef, byte knockdownDef, float stunDuration,
            float pushMod, int minAggro, int maxAggro, float animSpeed, float scale, int goldMin, int goldMax, float dropOdds,
            int meleeRadius, int projRadius)
        {
			this.name = name;
            this.summonValue = summonValue;
            this.health = health;
            strength = str;
            this.intelligence = intelligence;
            this.speed = speed;
			this.xp = xp;
            this.attackCD = attackCD;
            this.stunDef = stunDef;
            this.knockdownDef = knockdownDef;
            this.stunDuration = stunDuration;
            this.pushMod = pushMod;
            this.minAggro = minAggro;
            this.maxAggro = maxAggro;
            // Stored as the reciprocal, so a passed value of 2 becomes 0.5 and 0.5 becomes 2;
            // passing 0 gives float infinity rather than an exception.
            this.animSpeed = 1.0f / animSpeed;
            this.scale = scale;
            this.goldMin = goldMin;
            this.goldMax = goldMax;
            this.dropOdds = dropOdds;
            this.meleeRadius = meleeRadius;
            this.projRadius = projRadius;
        }


    }
}
