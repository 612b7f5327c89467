/*
 * Integration test that works while the zombie's search_area collider touches the player's body
 * collider. It waits changeTime, mirrors the player's position across x = 0, then waits checkTime
 * and checks contact again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TI_Zombie_WhyHandsUp : TI_TestBase
{
    /// <summary>
    /// 2D物理演算探知が一瞬無効になるため、数フレーム待っても無いようなら、
    /// プレイヤーが回転した事になる
    /// </summary>
    public GameObject zombie;

    // プレイヤー回転してから、死亡アニメを実行できるか確認する時間
    public float changeTime;

    // zombieと本来触れていないといけない検出時間
    public float checkTime;

    protected override IEnumerator _ExecCoroutineGround()
    {
        // 衝突の確認
        Collider2D colZombie = zombie.transform.Find("search_area").gameObject.GetComponent<Collider2D>();
        Collider2D colPlyBody = playerControler.transform.Find("body").gameObject.GetComponent<Collider2D>();

        // コリジョン有り
        for (; colZombie.IsTouching(colPlyBody);)
        {
            // changeTime待って、プレイヤーの位置を左右反転し、checkTime待つ
            yield return new WaitForSeconds(changeTime);
            // Vector3.Scale by (-1, 1, 1) negates only x, so (3, 2, 0) becomes (-3, 2, 0).
            playerControler.transform.position = Vector3.Scale(playerControler.transform.position, new Vector3(-1.0f, 1.0f, 1.0f));
            yield return new WaitForSeconds(checkTime);
        }
    }
}
