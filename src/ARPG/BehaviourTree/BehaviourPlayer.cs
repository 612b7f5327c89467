/*
 * Drives one behaviour tree per GameObject through a two-state handler. Awake puts the handler in
 * the ready state, and each Update lets the handler run unless the object is paused through
 * IPausable. The ready state waits for a SequenceManager that reports game state. It then loads
 * the tree from the JSON asset if there is one, binds the tree to this player, starts it and moves
 * to the main state. The main state ticks the tree every frame while the restriction permits and
 * pause is off. Tree nodes share the string key/value list and the named BT_Object dictionary
 * through the tree's forwarding methods.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ARPG.BehaviourTree
{
    /// <summary>
    /// Character behaviour tree driver component
    /// </summary>
    [RequireComponent(typeof(BehaviourPlayerRestriction))]
    public class BehaviourPlayer : MonoBehaviour , IPausable
    {
        public GameObject objectMaster;
        public TextAsset jsonFile;
        public BehaviourTree tree { get { return _tree; } set { _tree = value; } }

        [SerializeField]
        BehaviourTree _tree;

        /// <summary>
        /// Passed with cognate to the tree's params controller when the tree is bound in SetMaster.
        /// </summary>
        public BT_ParamArray[] bt_paramArrays;

        public Cognate cognate { get; set; }
        public bool isLoaded { get; private set; }

        public BehaviourPlayerRestriction behaviourPlayerRestriction { get; private set; }
        public SequenceManager sequenceManager { get; private set; }


        /// <summary>
        /// Checked only in the main state, so it halts tree updates but not the wait for game
        /// start; isPauseByPausable instead stops the whole state handler in Update.
        /// </summary>
        public bool pause { get; set; }
        public bool isPauseByPausable { get; private set; }

        public string animPrefix;
        public bool useAnimPrefix;
        public bool dontPauseByPlayerDead;

        public List<BT_Value> listBT_Value;

        /// <summary>
        /// Set by Load and when the tree starts, so a serialized tree with no JSON asset is updated too.
        /// </summary>
        bool _isExection;
        List<BT_Value> _listBT_Value;

        Dictionary<string, BT_Object> _dictBT_Object;

        HandlerStateFunc _handlerStatFunc;

        void Awake()
        {
            _handlerStatFunc = new HandlerStateFunc();
            pause = false;
            isLoaded = false;

            if (objectMaster == null)
            {
                objectMaster = this.gameObject;
            }

            if (listBT_Value != null)
            {
                // The working list holds the same BT_Value objects as listBT_Value, so values
                // written by SetBTValue show through both lists.
                _listBT_Value = new List<BT_Value>();

                foreach (var elem in listBT_Value)
                {
                    _listBT_Value.Add(elem);
                }
            }

            behaviourPlayerRestriction = GetComponent<BehaviourPlayerRestriction>();

            _dictBT_Object = new Dictionary<string, BT_Object>();

            // 現在の状態を設定
            _handlerStatFunc.SetActionCurrent(_ExecState_Ready);
        }

        void _InitialSetup()
        {
            Load();
            _Start();
        }
        void _Start()
        {
            // SetMaster must run before tree.Start, because Start uses the params controller that
            // SetMaster creates.
            tree.SetMaster(this);

            // ツリーのスタート
            tree.Start();
            _isExection = true;
        }
        public void Pause()
        {
            isPauseByPausable = true;
        }
        public void UnPause()
        {
            isPauseByPausable = false;
        }
        public bool Load()
        {
            if (jsonFile != null)
            {
                // JsonUtility calls the tree's OnAfterDeserialize, which rebuilds the node graph;
                // with no asset, Load returns false and the serialized tree stays in use.
                tree = JsonUtility.FromJson<BehaviourTree>(jsonFile.text);
                tree.Initialize();
                _isExection = true;
                isLoaded = true;
                return true;
            }
            return false;
        }
        public void AllReset()
        {
            tree.AllReset();
        }
        /// <summary>
        /// Only changes a key already in the list, the first match winning; an unknown key is
        /// ignored rather than added.
        /// </summary>
        public void SetBTValue(string inKey, string inValue)
        {
            foreach (var elem in _listBT_Value)
            {
                if (elem.key == inKey)
                {
                    elem.value = inValue;
                    return;
                }
            }
        }
        public string GetBTValue(string inKey)
        {
            foreach (var elem in _listBT_Value)
            {
                if (elem.key == inKey)
                {
                    return elem.value;
                }
            }
            // A missing key returns an empty string, which callers can't tell apart from a stored
            // empty value.
            return string.Empty;
        }
        public BT_Object GetBT_Object(string inName)
        {
            if(_dictBT_Object == null)
            {
                return null;
            }
            if(string.IsNullOrEmpty(inName))
            {
                return null;
            }
            if(!_dictBT_Object.ContainsKey(inName))
            {
                return null;
            }

            return _dictBT_Object[inName];
        }
        public void SetBT_Object(string inName, BT_Object inObject)
        {
            // Overwrites any object already stored under the same name.
            _dictBT_Object[inName] = inObject;
        }


        void Update()
        {
            if (isPauseByPausable)
            {
                return;
            }

            // 更新
            if (_handlerStatFunc != null)
            {
                _handlerStatFunc.Update();
            }
        }



        void _ExecState_Ready()
        {
            sequenceManager = Finder.GetManager<SequenceManager>();
            // With no manager yet, the handler stays in the ready state and tries again on the
            // next Update.
            if (sequenceManager == null)
            {
                return;
            }

            // Playで開始したとき
            if (sequenceManager.isStateGame)
            {
                _InitialSetup();

                _handlerStatFunc.SetActionCurrent(_ExecState_Main);
            }
        }

        void _ExecState_Main()
        {
            if (behaviourPlayerRestriction != null && !behaviourPlayerRestriction.Permit())
            {
                return;
            }

            if (pause)
            {
                return;
            }

            if(_isExection)
            {
                tree.Update();
            }

        }


    }
}
