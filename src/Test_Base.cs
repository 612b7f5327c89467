/*
 * Base for scene tests. Start waits frame by frame until a DataManager is found and reports that
 * its new-scene setup has finished, then starts _ExecCoroutine_Test. Subclasses override that
 * method, because the base version ends at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// テストの基底クラス
/// </summary>
abstract public class Test_Base : MonoBehaviour 
{
	void Start () 
    {
        StartCoroutine(__ExecCoroutineBase());
    }

    /// <summary>
    /// 基底コルーチン
    /// </summary>
    IEnumerator __ExecCoroutineBase()
    {
        DataManager dataManager = null;

        // The assignment inside the condition repeats the lookup every frame until it finds the
        // manager.
        while((dataManager = Finder.GetManager<DataManager>()) == null)
        {
            yield return null;
        }

        // 準備できるまで待つ
        while (!dataManager.GetEndNewSceneSetup())
        {
            yield return null;
        }

        // テスト実行
        StartCoroutine(_ExecCoroutine_Test());

        yield break;
    }
    

    /// <summary>
    /// 専用のテストコルーチン
    /// </summary>
    virtual public IEnumerator _ExecCoroutine_Test()
    {
        yield break;
    }
}
