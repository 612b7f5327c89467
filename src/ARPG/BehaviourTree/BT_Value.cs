/*
 * Named string value that BehaviourPlayer stores and tree nodes read or write by key.
 */
using System;
using UnityEngine;

namespace ARPG.BehaviourTree
{
    /// <summary>
    /// ビヘイビアツリック実行中に参照する値
    /// </summary>
    [Serializable]
    public class BT_Value
    {
        public string key;
        public string value;
    }
}
