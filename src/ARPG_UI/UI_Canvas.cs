/*
 * Finds the first UI_Labine, UI_HP and UI_Stamina among this object's children on wake and exposes
 * them as properties, while the BG animator is assigned in the inspector.
 */
using UnityEngine;

namespace ARPG_UI
{
    /// <summary>
    /// キャンバス
    /// 
    /// UIの管理をする
    /// </summary>
    public class UI_Canvas : MonoBehaviour
    {
        public Animator BG;

        public UI_Labine labine { get; private set; }
        public UI_HP hp { get; private set; }
        public UI_Stamina stamina { get; private set; }

        void Awake()
        {
            // Each lookup indexes the first element of the result, so every one of the three
            // components must exist under this object or Awake throws.
            labine = GetComponentsInChildren<UI_Labine>()[0];
            hp = GetComponentsInChildren<UI_HP>()[0];
            stamina = GetComponentsInChildren<UI_Stamina>()[0];
        }

        // Use this for initialization
        void Start()
        {

        }
    }

}
