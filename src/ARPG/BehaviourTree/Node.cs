/*
 * Base class for behaviour tree nodes. It keeps the parent link, the ordered child list, the
 * editor rectangle and the run state, and reaches the owning tree's params controller and owner
 * object through tree. Initialize, Start and SetReady each run a hook on this node and then
 * recurse into the children. Update runs only this node and leaves the children to its OnUpdate.
 * It also has helpers to find components and tagged objects and to reshape the tree.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ARPG_Extension;

namespace ARPG.BehaviourTree
{
	public class Node
	{
		public string name;

		// GUi のデータ
		public DataGUI dataGUI;
		[System.Serializable]
		public struct DataGUI
		{
			public Rect rect;
		}

		// 実行時引数
		public GameObject argGameObject;
		public GameObject retGameObject;


		// 更新関連のプロパティ
		protected bool isUpdateFirst       { get; private set; }

		/// <summary>
		/// 子供を表示するか
		/// デコレータON の時に利用
		/// </summary>
		public virtual bool isHiddenChildren
		{
			get { return false; }
		}


		/// <summary>
		/// Every node starts with an empty child list, index 0 and an editor rect at (50,50) sized
		/// 200 by 100.
		/// </summary>
		public Node()
		{
			children = new List<Node>();
			indexSeriealized = 0;
			dataGUI.rect = new Rect(50,50, 200, 100);
		}

		/// <summary>
		/// SetParent runs first, so adding a node that already has a parent throws before the list
		/// changes; the new node goes to the end.
		/// </summary>
		public void AddNode(Node node)
		{
			node.SetParent(this);
			children.Add(node);
		}
		/// <summary>
		/// Moves every current child under node, keeping their order and placing them after node's
		/// own children, then adds node here. For example, A with children B and C joined with N
		/// gives A, then N, then B and C. The children are copied to an array first because Detach
		/// removes each one from the list being walked.
		/// </summary>
		public void JointNode(Node node)
		{
			var duplNode = this.children.ToArray();

			foreach (var n in duplNode)
			{
				n.Detach();
				node.AddNode(n);
			}

			this.AddNode(node);
		}
		/// <summary>
		/// Puts node between this node and its parent. This node must have a parent and node must
		/// not; node is added at the end of the parent's list, so this branch moves to the last
		/// place among its siblings.
		/// </summary>
		public void AddParentNode(Node node)
		{
			var originParent = this.parent;

			this.Detach      ();

			originParent.AddNode(node);

			node.AddNode(this);
		}

		public void Detach()
		{
			this.parent.DetachChild(this);
			this.parent = null;
		}

		// ノードの削除
		public void DetachChild(Node inNode)
		{
			children.Remove(inNode);
		}

		//ツリーのセッター
		public void SetParent(Node inNode)
		{
			if (parent != null)
				throw new System.Exception("親がすでにいます");
			this.parent = inNode;
		}

		/// <summary>
		/// 子供を登録し直します
		/// </summary>
		public void SetAllNode(IEnumerable<Node> inNodeAll)
		{
			// The new list is taken first, since it may be made from the current children, and the
			// old children lose their parent link, so any of them may be added again.
			var nodeAll = inNodeAll.ToArray();
			foreach (var node in children)
			{
				node.parent = null;
			}
			children.Clear();
			foreach (var node in nodeAll)
			{
				AddNode(node);
			}
		}

		// プロパティ
		// --------------------------------------------

		//親ノード
		public Node parent { get; private set; }

		// 子ノードの一覧
		public List<Node> children { get; private set; }


		// 実行時ステータス
		public int        indexSeriealized   { get; set; }
		public TypeStatus typeStatus         { get; protected set; }
		public TypeStatus typeStatusResult   { get; protected set; }
		public TypeStatus prevTypeStatusResult  { get; protected set; }


		// 実行時の取得データ
		public virtual bool enabledAtachChild
		{
			get { return true; }
		}
		public BehaviourTree tree { get; set; }

		public BT_ParamsControler paramsControler
		{
			get
			{
				return this.tree.paramsControler;
			}
		}

		public virtual bool isValid
		{
			get
			{
				return true;
			}
		}

		public GameObject objectMaster
		{
			get { return tree.objectMaster; }
		}

		// 表示用のテキスト
		public string GetDispTextAll()
		{
			string strResult = this.GetDispText();

			var indexAll = 0;
			foreach (var node in this.children)
			{
				// Each child's full text is indented by one tab per line under a numbered header,
				// e.g. "--child[ 0 ]--" followed by a tab and "name: ...". The trailing newline
				// splits into an empty last piece, so every block ends with a line holding only a
				// tab.
				var strHead = string.Format("--child[ {0} ]--\n",indexAll++);
				foreach (var s in node.GetDispTextAll().Split('\n'))
				{
					strHead += "\t" + s + "\n";
				}

				strResult += strHead;
			}


			return strResult;
		}

		public virtual string GetDispText()
		{
			var strResult = "name: "  + this.name      + "\n";
			strResult += "rect: " + this.dataGUI.rect   + "\n";

			return strResult;
		}


		public virtual void OnAfterDataLoad()
		{
		}

		// ノードの初期化
		public void SetReady(bool forceReady = false)
		{
			this.prevTypeStatusResult = this.typeStatusResult;

			try
			{
				// A node that is still Running is not reset unless forceReady is set, so a long
				// action keeps its state and first-update flag across ticks.
				if (forceReady || this.typeStatusResult != TypeStatus.Running)
				{
					this.isUpdateFirst  = true;
					this.typeStatusResult = TypeStatus.Ready;

					this.OnSetReady();
				}
			}
			catch (System.Exception e)
			{
				// The error is logged with the owner's name, the node type and the index, and the
				// children are still readied afterwards.
				Debug.LogError(string.Format("{0} <- {1} [{2}]", this.objectMaster.name,this.GetType().Name, this.indexSeriealized));
				Debug.LogException(e);
			}

			foreach (var node in children)
			{
				node.SetReady(forceReady);
			}
		}
		protected virtual void OnSetReady(){}


		public TypeStatus Update()
		{
			// OnUpdate_Init runs only on the first Update after SetReady has reset the node.
			if (this.isUpdateFirst)
			{
				this.OnUpdate_Init();
			}

			this.typeStatusResult = this.OnUpdate();
			this.isUpdateFirst      = false;

			return this.typeStatusResult;
		}
		protected virtual void OnUpdate_Init()
		{

		}
		protected virtual TypeStatus OnUpdate()
		{
			return TypeStatus.Failure;
		}

		public virtual bool IsEnableAtachNode(System.Type inType)
		{
			// Root is always refused; IsSubclassOf is false for Node itself, so only strict
			// subclasses of Node pass.
			if (inType == typeof(Root))
				return false;
			return inType.IsSubclassOf(typeof(Node));
		}

		// 初期化
		public void Initialize()
		{
			OnInitialize();
			foreach (var node in children)
			{
				node.Initialize();
			}
		}
		public void Start()
		{
			OnStart();
			foreach (var node in children)
			{
				node.Start();
			}
		}
		protected virtual void OnStart()
		{

		}
		protected virtual void OnInitialize()
		{

		}

		public T GetObjectFromObject<T>(GameObject inObject, string inPath = "") where T : Component
		{
			T tmpObject = null;

			// 子オブジェクトから取得する
			if (!string.IsNullOrEmpty(inPath))
			{
				tmpObject = inObject.FindChild<T>(inPath);
			}

			// 親オブジェクトから取得する
			if (tmpObject == null)
			{
				// When the path is empty or finds nothing, the component is taken from inObject
				// itself.
				tmpObject = inObject.GetComponent<T>();
			}

			return tmpObject;
		}

		public T GetObject<T>(string inPath = "") where T : Component
		{
			return GetObjectFromObject<T>(objectMaster, inPath);
		}

		protected T FindTag<T>(string tagName, string objName="", string pathName="") where T : Component
		{
			GameObject go = null;

			if (string.IsNullOrEmpty(objName))
			{
				go = GameObject.FindWithTag(tagName);
			}
			else
			{
				// With a name, the first object with the tag whose name matches exactly is used;
				// without one, whichever object FindWithTag returns.
				go = System.Array.Find(GameObject.FindGameObjectsWithTag(tagName), (obj) => { return obj.name == objName; });
			}

			if (go == null)
				return null;
			return GetObjectFromObject<T>(go,pathName);
		}

		protected GameObject FindTagGameObject(string tagName, string objName="", string pathName="")
		{
			GameObject go = null;
			if (string.IsNullOrEmpty(objName))
			{
				go = GameObject.FindWithTag(tagName);
			}
			else
			{
				go = System.Array.Find(GameObject.FindGameObjectsWithTag(tagName), (obj) => { return obj.name == objName; });
			}

			if (go == null)
				return null;
			if (string.IsNullOrEmpty(pathName))
				return go;

			return go.FindChild(pathName);
		}

		//エディタでの配置のためだけの関数
		public void SetMaxPositionCenter(ref Vector2 refPosition)
		{
			// Raises refPosition to the largest max corner in this subtree and never lowers it;
			// the default rect gives (250,150).
			var posX = this.dataGUI.rect.max.x;
			var posY = this.dataGUI.rect.max.y;
			if (posX > refPosition.x)
			{
				refPosition.x = posX;
			}
			if (posY > refPosition.y)
			{
				refPosition.y = posY;
			}
			foreach (var node in this.children)
			{
				node.SetMaxPositionCenter(ref refPosition);
			}
		}

		/// <summary>
		/// Yields descendants depth first, each before its own children, and leaves out this node.
		/// The walk is lazy, so the child lists must not change while it is being enumerated.
		/// </summary>
		public IEnumerable<Node> GetChildrenRecursion()
		{


			foreach (var child in children)
			{
				yield return child;

				foreach (var c in child.GetChildrenRecursion())
					yield return c;
			}


		}
	}
}
