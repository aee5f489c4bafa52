namespace Brawler2D
{
    /// <summary>
    /// The Minotaur boss's event paths. Those that other Minotaur files play are theirs; the rest follow the same
    /// folders and names (sfx_boss_minotaur_* sounds, vox_boss_minotaur_* vocalizations).
    /// </summary>
    public static class SoundManager
    {
        private const string MINOTAUR_SFX = "event:/SFX/Enemies/Bosses/Minotaur/sfx_boss_minotaur_";
        private const string MINOTAUR_VOX = "event:/Vocalizations/Enemies/Bosses/MinotaurBoss/Efforts/vox_boss_minotaur_";

        public const string Minotaur_Walk = MINOTAUR_SFX + "walk";
        public const string Minotaur_Leap = MINOTAUR_SFX + "leap";
        public const string Minotaur_JumpAttack_WhooshLoop = MINOTAUR_SFX + "leap_whoosh";
        public const string Minotaur_JumpLand = MINOTAUR_SFX + "land";
        public const string Minotaur_Stomp = MINOTAUR_SFX + "stomp";
        public const string Minotaur_StompPrep = MINOTAUR_SFX + "stomp_prep";
        public const string Minotaur_StompWhoosh = MINOTAUR_SFX + "stomp_whoosh";
        public const string Minotaur_AttackPrep = MINOTAUR_SFX + "attack_prep";
        public const string Minotaur_AttackPrep_Snort = MINOTAUR_SFX + "attack_prep_snort";
        public const string Minotaur_Attack = MINOTAUR_SFX + "attack";
        public const string Minotaur_DashPrep = MINOTAUR_SFX + "dash_prep";
        public const string Minotaur_DashPrep_Stamp = MINOTAUR_SFX + "dash_prep_stamp";
        public const string Minotaur_DashAttack_Loop = MINOTAUR_SFX + "dash_loop";
        public const string Minotaur_DashEnd = MINOTAUR_SFX + "dash_end";
        public const string Minotaur_Artillery_Flight = MINOTAUR_SFX + "artillery_flight";
        public const string Minotaur_Artillery_Explosion = MINOTAUR_SFX + "artillery_explosion";

        public const string Minotaur_EffortSmall = MINOTAUR_VOX + "effort_small";
        public const string Minotaur_Shout = MINOTAUR_VOX + "shout";
        public const string EnemyMinotaurBossHitBasic = MINOTAUR_VOX + "hit";
        public const string EnemyMinotaurBossDeathBasic = MINOTAUR_VOX + "killed";

        public const string FE_Explosion_BossDeath = "event:/SFX/Front End/BossFight/sfx_fe_boss_generic_explosion";
    }
}
