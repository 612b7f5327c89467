using UnityEngine;

namespace Play
{
    public static partial class Assets
    {
        public static readonly AudioClip SeEnemyAttack = Clip("se_enemy_attack", 0.3f, 0.8f);
        public static readonly AudioClip SeThrow = Clip("se_throw", 0.3f, 0.8f);

        /// <summary>Set by the walker's tree when it dies; cleared with the stage.</summary>
        public static readonly Flag WalkerDefeated = NewFlag("forest1_walker_defeated", FlagType.Stage);
    }
}
