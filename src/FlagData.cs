/*
 * Asset listing flags; GetFlagData scans flagArray in order and returns the first flag with a
 * matching guid, or null.
 */
using UnityEngine;

using ARPG;

public class FlagData : ScriptableObject
{
    [SerializeField]
    public Flag[] flagArray;

    public Flag GetFlagData(string inGUID) {
        for(int i = 0 ; i < flagArray.Length ; i ++) {
            if (inGUID == flagArray[i].guid) {
                return flagArray[i];
            }
        }
        return null;
    }
}
