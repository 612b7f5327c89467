/*
 * Derives a data file name from a scene name with a keyed HMAC-SHA256, and loads the scene stored
 * as an asset bundle in that file. The file's bytes come from Util's loader, which is polled
 * through isDone. The bytes are turned into an AssetBundle in memory, the bundle's first scene is
 * loaded additively, and then the bundle is released. The HMAC instance is created on first use
 * and shared by all calls.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StageDict
{
    static HMACSHA256 s_m;

    static HMACSHA256 m
    {
        get
        {
            if (s_m == null)
            {
                s_m = new HMACSHA256(Encoding.UTF8.GetBytes("PLACEHOLDER_HMAC_KEY"));
            }

            return s_m;
        }
    }

    public static string Name2DataName(string inName)
    {
        var arrayString = Encoding.UTF8.GetBytes(inName);
        byte[] result = m.ComputeHash(arrayString);

        // BitConverter writes the 32-byte hash as dash-separated hex pairs; removing the dashes
        // leaves 64 hex characters.
        string strResult = System.BitConverter.ToString(result);
        strResult = strResult.Replace("-", string.Empty);
        // The file name is the 29 hex characters from index 8 through 36.
        var searchByte = strResult.Substring(8, 29);

        return searchByte;
    }

    public static string Name2Path(string inName)
    {
        // Data files live in a game_bin folder under Application.dataPath.
        return Application.dataPath + "/game_bin/" + Name2DataName(inName);
    }

    public static IEnumerator ExecCoroutine_LoadNewScene(string inSceneName)
    {
        // The existence check only logs; loading goes ahead whether or not the file is found.
        if (System.IO.File.Exists(Name2Path(inSceneName)))
        {
            Debug.Log(inSceneName + "file is Exist");
        }

        var loadByte = Util.GetDeCreateByteThread(Name2Path(inSceneName));

        while (!loadByte.isDone)
        {
            Debug.Log("wait: " + inSceneName);
            yield return null;
        }

        // データの取得
        var data = loadByte.outByte;

        // unity5以降
        AssetBundleCreateRequest acr = AssetBundle.LoadFromMemoryAsync(data);

        // Yielding the request suspends the coroutine until the bundle has been created from
        // memory.
        yield return acr;

        // The next step loads only the bundle's first scene path, additively, so scenes already
        // open stay loaded.
        AssetBundle ab = acr.assetBundle;

        // シーン名を取得
        AsyncOperation asyncOpeNew = SceneManager.LoadSceneAsync(ab.GetAllScenePaths()[0], LoadSceneMode.Additive);

        while (!asyncOpeNew.isDone)
        {
            yield return null;
        }

        // Passing false frees the bundle but keeps the objects already loaded from it, so the
        // loaded scene stays intact.
        ab.Unload(false);
    }
}
