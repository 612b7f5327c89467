/*
 * Lets code hold virtual buttons and push a virtual stick in place of hardware input. BindButton
 * and ReleaseBindButton set a held flag, LateUpdate turns that flag into button and buttonDown
 * values, and the Try methods return isBind so callers know whether the value applies. When
 * bindAxis is set, GetAxisRaw answers from the sign of the normalized axis vector.
 */
using System.Collections.Generic;
using UnityEngine;

namespace InputSystem
{
    /// <summary>
    /// ボタン入力差し替え
    /// </summary>
    public class InputBind : MonoBehaviour
    {
        [System.Serializable]
        public class ButtonData
        {
            public string name;
            public bool isBind;
            public bool buttonDown;
            public bool button;
        }

        /// <summary>
        /// bindAxisがTrueならaxisがInputManagerの機能に代わって使われる
        /// </summary>
        public bool bindAxis { get; set; } = false;
        public Vector2 axis { get; set; }
        public Dictionary<string, ButtonData> _dictButonData;
        public ButtonData[] __arrayData;

        /// <summary>
        /// Only these four labels exist; any other label throws KeyNotFoundException in every
        /// lookup method.
        /// </summary>
        readonly string[] arrayButtonName = new string[]
        {
            "Jump","Attack","Shoot", "Pause"
        };

        void Awake()
        {
            this._dictButonData = new Dictionary<string, ButtonData>();
            // The array holds the same ButtonData objects as the dictionary, exposed as a public
            // serializable field.
            this.__arrayData    = new ButtonData[this.arrayButtonName.Length];
            for(int i = 0; i < arrayButtonName.Length; i++)
            {
                var name              = this.arrayButtonName[i];
                var buttonData        = new ButtonData();
                buttonData.name       = name;
                this._dictButonData[name]  = buttonData;
                this.__arrayData[i]   = buttonData;
            }
        }

        public void BindButton(string inLabel)
        {
            this._dictButonData[inLabel].isBind = true;
        }

        public void ReleaseBindButton(string inLabel)
        {
            this._dictButonData[inLabel].isBind = false;
        }

        /// <summary>
        /// buttonDown is true only on the first LateUpdate after binding: with button still false
        /// it becomes true and button becomes true, and the next pass sets buttonDown back to
        /// false. Between a BindButton call and this pass, the Try methods return true with the
        /// previous values.
        /// </summary>
        void LateUpdate()
        {
            foreach (var data in this._dictButonData.Values)
            {
                if (data.isBind)
                {
                    data.buttonDown = !data.button;
                    data.button     = true;
                }
                else
                {
                    data.buttonDown = false;
                    data.button     = false;
                }
            }
        }

        public bool IsBindButton(string inLabel)
        {
            return this._dictButonData[inLabel].isBind;
        }

        public bool TryGetButtonDown(string inLabel, out bool button)
        {
            button = this._dictButonData[inLabel].buttonDown;
            return this._dictButonData[inLabel].isBind;
        }

        public bool TryGetButton(string inLabel, out bool button)
        {
            button = this._dictButonData[inLabel].button;
            return this._dictButonData[inLabel].isBind;
        }

        public float GetAxisRaw(string inLabel)
        {
            if (this.bindAxis)
            {
                switch(inLabel){
                    case "Horizontal":
                        // Only the sign survives: axis (0.3, -0.9) gives 1 for Horizontal and -1
                        // for Vertical, and a zero vector gives 0.
                        return _ChangeRaw(this.axis.normalized.x);

                    case "Vertical":
                        return _ChangeRaw(this.axis.normalized.y);
                    default:break;
                }
            }
            // Other labels, or bindAxis false, fall through to Unity's Input.GetAxisRaw.
            return (Input.GetAxisRaw(inLabel));
        }

        float _ChangeRaw(float value)
        {
            if(value < 0f)
            {
                return -1f;
            }
            if(value > 0f)
            {
                return 1f;
            }
            return 0f;
        }

    }
}
