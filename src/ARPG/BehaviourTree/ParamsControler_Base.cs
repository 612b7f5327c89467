using System.Collections.Generic;
using UnityEngine;

namespace ARPG.BehaviourTree
{
    /// <summary>
    /// ラベルでパラメータを引くためのクラス（ブラックボード）
    /// Each label keeps a copy of its BT_Param and the value read
    /// from it: the object for Object, the parsed text for Float, Integer and Bool, and for
    /// Reference the value of the label its text names. Values are read when the dictionary is
    /// built and again by the Update methods; an Update method with no text reads the same text
    /// again, so a Reference picks up the current value of the label it names.
    /// </summary>
    public class ParamsControler_Base
    {
        BT_ParamArray[] _paramArrays;
        Cognate _cognate;

        Dictionary<string, BT_Param> _dictParam;   // ラベル -> パラメータ
        Dictionary<string, object> _dictValue;     // ラベル -> 読み取った値

        /// <summary>
        /// The cognate may be null. Nothing is read until CreateDict.
        /// </summary>
        public void Setup(BT_ParamArray[] inParamArrays, Cognate inCognate)
        {
            _paramArrays = inParamArrays;
            _cognate = inCognate;
        }

        /// <summary>
        /// ラベルの辞書を作る
        /// A label that appears again replaces the earlier one, and the cognate's parameters come
        /// last, so they add to or override the arrays.
        /// </summary>
        protected void CreateDict()
        {
            _dictParam = new Dictionary<string, BT_Param>();
            _dictValue = new Dictionary<string, object>();

            if (_paramArrays != null)
            {
                foreach (var paramArray in _paramArrays)
                {
                    _AddParams(paramArray.paramArray);
                }
            }
            if (_cognate != null)
            {
                _AddParams(_cognate.paramArray);
            }

            // Reference is read after the others, so the label it names already has its value.
            foreach (var param in _dictParam.Values)
            {
                if (param.typeBase != TypeBase.Reference)
                {
                    _ReadValue(param);
                }
            }
            foreach (var param in _dictParam.Values)
            {
                if (param.typeBase == TypeBase.Reference)
                {
                    _ReadValue(param);
                }
            }
        }

        void _AddParams(BT_Param[] inParams)
        {
            if (inParams == null)
            {
                return;
            }

            // Copies, so the Update methods do not change the arrays they came from.
            foreach (var param in inParams)
            {
                _dictParam[param.label] = new BT_Param
                {
                    label = param.label,
                    typeBase = param.typeBase,
                    value = param.value,
                    obj = param.obj,
                };
            }
        }

        void _ReadValue(BT_Param inParam)
        {
            object value = null;
            switch (inParam.typeBase)
            {
                case TypeBase.Object:
                    value = inParam.obj;
                    break;
                case TypeBase.Float:
                    value = float.Parse(inParam.value);
                    break;
                case TypeBase.Integer:
                    value = int.Parse(inParam.value);
                    break;
                case TypeBase.Bool:
                    value = bool.Parse(inParam.value);
                    break;
                case TypeBase.Reference:
                    // 参照先のラベルの値（知らないラベルなら null）
                    _dictValue.TryGetValue(inParam.value, out value);
                    break;
            }
            _dictValue[inParam.label] = value;
        }

        /// <summary>
        /// A label not yet known is added with the given type.
        /// </summary>
        BT_Param _GetParam(string inLabel, TypeBase inTypeBase)
        {
            BT_Param param;
            if (!_dictParam.TryGetValue(inLabel, out param))
            {
                param = new BT_Param { label = inLabel, typeBase = inTypeBase };
                _dictParam[inLabel] = param;
            }
            return param;
        }

        /// <summary>
        /// The value itself when it is a T; for a GameObject (or a component of one), that object
        /// or its first component that is a T; numbers are converted between int and float.
        /// Anything else, and an unknown label, gives default(T).
        /// </summary>
        public T GetObject<T>(string inLabel)
        {
            object value;
            if (inLabel == null || !_dictValue.TryGetValue(inLabel, out value))
            {
                return GetObjectUnknownLabel<T>(inLabel);
            }

            if (value is T)
            {
                return (T)value;
            }

            // オブジェクトからコンポーネントを取得
            var gameObject = value as GameObject;
            if (gameObject == null && value is Component)
            {
                gameObject = (value as Component).gameObject;
            }
            if (gameObject != null)
            {
                if (typeof(T) == typeof(GameObject))
                {
                    return (T)(object)gameObject;
                }
                foreach (var component in gameObject.GetComponents<Component>())
                {
                    if (component is T)
                    {
                        return (T)(object)component;
                    }
                }
                return default(T);
            }

            // 数値の型を合わせる
            if (value is System.IConvertible && typeof(T).IsPrimitive)
            {
                return (T)System.Convert.ChangeType(value, typeof(T));
            }

            return default(T);
        }

        /// <summary>
        /// Called for a label this controller does not know; gives default(T) here.
        /// </summary>
        protected virtual T GetObjectUnknownLabel<T>(string inLabel)
        {
            return default(T);
        }

        public GameObject GetGameObject(string inLabel)
        {
            return GetObject<GameObject>(inLabel);
        }

        public void UpdateGameObject(string inLabel, GameObject inObject)
        {
            var param = _GetParam(inLabel, TypeBase.Object);
            param.obj = inObject;
            _ReadValue(param);
        }

        /// <summary>
        /// With no text, the label's own text is read again.
        /// </summary>
        public void UpdateFloat(string inLabel, string inText = null)
        {
            var param = _GetParam(inLabel, TypeBase.Float);
            if (inText != null)
            {
                param.value = inText;
            }
            _ReadValue(param);
        }

        public void UpdateBool(string inLabel, string inText)
        {
            var param = _GetParam(inLabel, TypeBase.Bool);
            param.value = inText;
            _ReadValue(param);
        }

        public void UpdateInteger(string inLabel, string inText)
        {
            var param = _GetParam(inLabel, TypeBase.Integer);
            param.value = inText;
            _ReadValue(param);
        }
    }
}
