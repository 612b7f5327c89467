/*
 * Shows the player's stamina as up to two digit images. Update finds PlayerManager lazily and
 * redraws the digits only when the stamina differs from the cached value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ARPG_UI
{
    /// <summary>
    /// キャラの体力を表す
    /// </summary>
    public class UI_Stamina : MonoBehaviour
    {
        /// <summary>
        /// Cached value; it starts at 0, so a stamina of 0 is not drawn until the value changes at
        /// least once.
        /// </summary>
        private int _now;
        public Image[] arrayArrowNum;
        public Sprite[] arrayNum;

        private PlayerManager _playerManager;


        void Awake()
        {


        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (_playerManager == null)
            {
                _playerManager = Finder.GetManager<PlayerManager>();

                if (_playerManager == null) { return; }
            }

            if (_now != _playerManager.stamina)
            {
                _now = _playerManager.stamina;
                _UpdateParameter();
            }


        }

        void _UpdateParameter()
        {
            // 今の体力を更新
            int now = Mathf.Clamp(_now, 0, 99);

            // 2桁
            if (now >= 10)
            {
                // The value is clamped to 0..99 first. For 42, the first image gets arrayNum[4]
                // and the second gets arrayNum[2], so arrayNum needs ten sprites indexed by digit.
                arrayArrowNum[0].sprite = arrayNum[now/10];
                arrayArrowNum[1].sprite = arrayNum[now % 10];

                arrayArrowNum[0].enabled = true;
                arrayArrowNum[1].enabled = true;
            }
            // 1桁
            else
            {
                // Below 10, only the first image is shown and the second is hidden; for example, 7
                // shows just arrayNum[7].
                arrayArrowNum[0].sprite = arrayNum[now % 10];

                arrayArrowNum[0].enabled = true;
                arrayArrowNum[1].enabled = false;
            }

        }
    }

}
