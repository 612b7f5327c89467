/*
 * Sets the window resolution before a scene loads and mutes audio. If no AllManager is found, it
 * loads the resident scene in a coroutine, and OnGUI covers the whole screen in black until that
 * coroutine finishes. If an AllManager already exists, the flag is set at once and no mask is
 * drawn.
 */
using System.Collections;
using UnityEngine;

public class Boot : MonoBehaviour
{
    // 全体表示用のRect
    private Rect fullScreenRect = new Rect(0.0f, 0.0f, Screen.width, Screen.height);

    private bool _isLoaded;
    private Texture2D _maskTexture;

    [RuntimeInitializeOnLoadMethod]
    private static void OnRuntimeMethodLoad()
    {
        Screen.SetResolution(StaticValue.SCREEN_WIDTH, StaticValue.SCREEN_HEIGHT, false);
    }

    private void Start()
    {
        // A 1x1 texture that OnGUI stretches over fullScreenRect, tinted with GUI.color.
        _maskTexture = new Texture2D(1, 1, TextureFormat.RGBA32, false);

        if (Finder.GetManager<AllManager>() == null)
        {
            StartCoroutine(_ExecCoroutine_LoadResident());
        }
        else
        {
            _isLoaded = true;
        }
    }

    private void Awake()
    {
        AudioListener.volume = 0.0f;
    }

    private void Update()
    {
    }

    private IEnumerator _ExecCoroutine_LoadResident()
    {
        // Waits for the whole scene-load coroutine before clearing the mask flag.
        yield return StartCoroutine(StageDict.ExecCoroutine_LoadNewScene("Resident"));

        _isLoaded = true;
    }

    #region デバックGUI関数群

    private void OnGUI()
    {
        if (!_isLoaded)
        {
            GUI.color = Color.black;
            GUI.DrawTexture(fullScreenRect, _maskTexture);
        }
    }

    #endregion デバックGUI関数群
}
