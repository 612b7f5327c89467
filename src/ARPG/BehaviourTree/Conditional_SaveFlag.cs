/*
 * Succeeds according to a save-data flag identified by data.guid, and OFF inverts the result. The
 * SaveData is taken from the DataManager once in OnStart, and IsFlag is queried on each update.
 */
using System;
using UnityEngine;
using ARPG;

namespace ARPG.BehaviourTree
{
    /// <summary>
    /// セーブデータにフラグがたっているかを調べるノード
    /// 任意でチェックを反転できる
    /// </summary>
    public class Conditional_SaveFlag : Conditional
    {
        /// <summary>
        /// オンオフの種類
        /// </summary>
        public enum TypeOnOff
        {
            ON,     //!< 普通にチェック
            OFF,    //!< チェック結果が反転
        }
        /// <summary>
        /// フラグチェック
        /// </summary>
        [Serializable]
        public struct Data
        {
            public string guid;    //!<　フラグのguid
            public TypeOnOff typeOnOff; //!<　オンオフどっち本						
        }
        public Data data;

        public SaveData saveData { get; private set; }    //!< セーブデータ

        /// <summary>
        /// 初期化
        /// オーバーライド用
        /// </summary>
        protected override void OnStart()
        {
            saveData = Finder.GetManager<DataManager>().saveData;

        }

        /// <summary>
        /// 更新
        /// オーバーライド用
        /// </summary>
        /// <returns>処理の結果</returns>
        protected override TypeStatus OnUpdate()
        {
            bool flag = saveData.IsFlag(data.guid);
            // The flag is looked up by guid on every call, not cached at start.
            if (data.typeOnOff == TypeOnOff.OFF)
            {
                // With ON, a set flag gives Success and an unset one gives Failure; OFF swaps the
                // two.
                flag = !flag;
            }

            if (flag)
            {
                return TypeStatus.Success;
            }
            else
            {
                return TypeStatus.Failure;
            }
        }
    }
}
