/*
 * Serializable sound records, each with a name, default volume and loop flag, gathered in a
 * ScriptableObject asset.
 */
using UnityEngine;

[System.Serializable]
public class SoundFileData
{
    public string name;
    public string guid;
    //設定する側が、100%にしたいのに0.6などで指定するとかだりぃ。
    //ここで調整する。
    //ここでの値をデフォルトに値を設定する。後で変更できる。
    public float volume;
    public bool isLoop;
}

public class SoundDataContainer : ScriptableObject
{
    [SerializeField]
    public SoundFileData[] arrayData;
}
