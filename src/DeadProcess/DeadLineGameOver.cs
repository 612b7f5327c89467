/*
 * Death process for falling out of the stage: tells the player's DeadAction to play its fall death
 * and raises game over at once.
 */
namespace DeadProcess
{
    /// <summary>
    /// 死亡処理-奈落
    /// </summary>
    public class DeadLineGameOver : ProcessBase
    {
        /// <summary>
        /// プロセスの開始時
        /// </summary>
        protected override void OnStartProcess()
        {
            var deadAction = playerControler.GetComponent<DeadAction>();
            deadAction.FallDead();
            playerManager.RiseGameOver();
        }
    }
}
