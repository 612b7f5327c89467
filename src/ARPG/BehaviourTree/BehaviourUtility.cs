/*
 * Holds a registry of node types and a copier that builds a fresh node of the same concrete type
 * as its input. CopyNode tests the input against one type after another, creates a new instance
 * with the parameterless constructor and copies only the data field across. The array and the
 * chain of checks name the same types in the same order. A node whose type is missing from the
 * chain copies as null.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
	/// <summary>
	/// The type array is not read by CopyNode, which keeps its own chain of type checks, so the two
	/// lists are kept in step by hand.
	/// </summary>
	public static class BehaviourUtility
	{
		// ノードのタイプ
		public static readonly System.Type[] s_arrayTypeNode =
		{
			typeof(ActAnimation),
			typeof(ActBTObj_SetRandom),
			typeof(ActBind),
			typeof(ActBody),
			typeof(ActCatapult),
			typeof(ActChangeScene),
			typeof(ActChangeSortingLayer),
			typeof(ActCollider),
			typeof(ActDamaged),
			typeof(ActDelegate),
			typeof(ActDestroy),
			typeof(ActDirectWeapon),
			typeof(ActDirection),
			typeof(ActEat),
			typeof(ActGetObject),
			typeof(ActGet_FromCollision),
			typeof(ActInputForBind),
			typeof(ActInstantiate),
			typeof(ActInvalidDamageFlag),
			typeof(ActJump),
			typeof(ActKinematic),
			typeof(ActMove),
			typeof(ActMoveInpassible),
			typeof(ActMoveObject),
			typeof(ActPlaySound),
			typeof(ActRenderer),
			typeof(ActSetActive),
			typeof(ActSetParameter),
			typeof(ActSetSaveFlag),
			typeof(ActShakeCamera),
			typeof(ActSortingLayer),
			typeof(ActSoundFadeout),
			typeof(ActTimer),
			typeof(ActUpdateValue),
			typeof(MultiExection),
			typeof(Selector),
			typeof(Selector_From1),
			typeof(Sequence),
			typeof(Conditional_AdditiveStatus),
			typeof(Conditional_AnimationName),
			typeof(Conditional_Collision),
			typeof(Conditional_Distance),
			typeof(Conditional_Getter),
			typeof(Conditional_GroundChekcer),
			typeof(Conditional_HP),
			typeof(Conditional_Label),
			typeof(Conditional_ManyCollision),
			typeof(Conditional_NumericLabelCheck),
			typeof(Conditional_ObjectDistance),
			typeof(Conditional_Random),
			typeof(Conditional_SaveFlag),
			typeof(Conditional_SimpleReturn),
			typeof(Conditional_Status),
			typeof(Conditional_Value),
			typeof(Decorator_ChangeReturnValue),
			typeof(Decorator_Limit),
			typeof(Decorator_Repeater),
			typeof(Decorator_ReturnValue),
			typeof(Root),
			typeof(Special_AutoMove),
			typeof(Special_ManyActive),
			typeof(Special_ManyInstantiate),
			typeof(Utility_TreeContainer),
		};

		/// <summary>
		/// Returns a new node whose data equals the input's; all other state comes from the
		/// constructor. The Node constructor gives no parent, an empty child list, index 0 and a
		/// rect at (50,50) sized 200 by 100. Name, tree and children are not carried over, so
		/// copying a subtree means copying each child and re-adding it. Because `is` also matches
		/// subclasses, the first matching check wins, so a derived type listed after its base would
		/// be copied as the base.
		/// </summary>
		public static Node CopyNode(Node inNode)
		{
			// Stays null for a null input or any type not in the chain, such as Node itself or the
			// Decorator base class.
			Node nodeResult = null;
			// Each branch tests the concrete type, casts to it and builds a new instance with an
			// object initializer that sets only data; the branches differ only in the type they
			// name.
			if (inNode is ActAnimation)
			{
				// The `as` cast cannot give null here because the `is` test has just passed.
				// ActAnimation.Data is a struct, so the copy gets its own settings. The cached
				// Animator, MoveAction and first-update flag stay empty until OnStart, OnSetReady
				// and OnUpdate fill them.
				var node = inNode as ActAnimation;
				nodeResult = new ActAnimation()
				{
					data = node.data,
				};
			}
			else if (inNode is ActBTObj_SetRandom)
			{
				// ActBTObj_SetRandom's constructor assigns a new Data, and the object initializer
				// runs after it and replaces that with the source's values; the last drawn number
				// is not copied.
				var node = inNode as ActBTObj_SetRandom;
				nodeResult = new ActBTObj_SetRandom()
				{
					data = node.data,
				};
			}
			else if (inNode is ActBind)
			{
				var node = inNode as ActBind;
				nodeResult = new ActBind()
				{
					data = node.data,
				};
			}
			else if (inNode is ActBody)
			{
				var node = inNode as ActBody;
				nodeResult = new ActBody()
				{
					data = node.data,
				};
			}
			else if (inNode is ActCatapult)
			{
				// The same order holds for ActCatapult: its constructor's empty Data is
				// overwritten. The Catapult, bullet, target and parameter are not copied; the copy
				// reads them through its own tree when its OnStart and OnSetReady run.
				var node = inNode as ActCatapult;
				nodeResult = new ActCatapult()
				{
					data = node.data,
				};
			}
			else if (inNode is ActChangeScene)
			{
				// The SequenceManager reference stays null until the copy's OnStart finds it, and
				// an update before that makes the copy return Failure.
				var node = inNode as ActChangeScene;
				nodeResult = new ActChangeScene()
				{
					data = node.data,
				};
			}
			else if (inNode is ActChangeSortingLayer)
			{
				// Only the label and layer ID move across. The copy looks up its Renderer by that
				// label in whatever tree it is later given, so the same settings can drive a
				// different object.
				var node = inNode as ActChangeSortingLayer;
				nodeResult = new ActChangeSortingLayer()
				{
					data = node.data,
				};
			}
			else if (inNode is ActCollider)
			{
				// As with the sorting layer node, the copy resolves its Collider2D later, through
				// its own params controller.
				var node = inNode as ActCollider;
				nodeResult = new ActCollider()
				{
					data = node.data,
				};
			}
			else if (inNode is ActDamaged)
			{
				// The copied ActDamaged holds no components until its OnStart reads MoveAction,
				// DamagedAction and Animator from its own owner object.
				var node = inNode as ActDamaged;
				nodeResult = new ActDamaged()
				{
					data = node.data,
				};
			}
			else if (inNode is ActDelegate)
			{
				var node = inNode as ActDelegate;
				nodeResult = new ActDelegate()
				{
					data = node.data,
				};
			}
			else if (inNode is ActDestroy)
			{
				var node = inNode as ActDestroy;
				nodeResult = new ActDestroy()
				{
					data = node.data,
				};
			}
			else if (inNode is ActDirectWeapon)
			{
				var node = inNode as ActDirectWeapon;
				nodeResult = new ActDirectWeapon()
				{
					data = node.data,
				};
			}
			else if (inNode is ActDirection)
			{
				var node = inNode as ActDirection;
				nodeResult = new ActDirection()
				{
					data = node.data,
				};
			}
			else if (inNode is ActEat)
			{
				var node = inNode as ActEat;
				nodeResult = new ActEat()
				{
					data = node.data,
				};
			}
			else if (inNode is ActGetObject)
			{
				var node = inNode as ActGetObject;
				nodeResult = new ActGetObject()
				{
					data = node.data,
				};
			}
			else if (inNode is ActGet_FromCollision)
			{
				var node = inNode as ActGet_FromCollision;
				nodeResult = new ActGet_FromCollision()
				{
					data = node.data,
				};
			}
			else if (inNode is ActInputForBind)
			{
				var node = inNode as ActInputForBind;
				nodeResult = new ActInputForBind()
				{
					data = node.data,
				};
			}
			else if (inNode is ActInstantiate)
			{
				var node = inNode as ActInstantiate;
				nodeResult = new ActInstantiate()
				{
					data = node.data,
				};
			}
			else if (inNode is ActInvalidDamageFlag)
			{
				var node = inNode as ActInvalidDamageFlag;
				nodeResult = new ActInvalidDamageFlag()
				{
					data = node.data,
				};
			}
			else if (inNode is ActJump)
			{
				var node = inNode as ActJump;
				nodeResult = new ActJump()
				{
					data = node.data,
				};
			}
			else if (inNode is ActKinematic)
			{
				var node = inNode as ActKinematic;
				nodeResult = new ActKinematic()
				{
					data = node.data,
				};
			}
			else if (inNode is ActMove)
			{
				var node = inNode as ActMove;
				nodeResult = new ActMove()
				{
					data = node.data,
				};
			}
			else if (inNode is ActMoveInpassible)
			{
				var node = inNode as ActMoveInpassible;
				nodeResult = new ActMoveInpassible()
				{
					data = node.data,
				};
			}
			else if (inNode is ActMoveObject)
			{
				var node = inNode as ActMoveObject;
				nodeResult = new ActMoveObject()
				{
					data = node.data,
				};
			}
			else if (inNode is ActPlaySound)
			{
				var node = inNode as ActPlaySound;
				nodeResult = new ActPlaySound()
				{
					data = node.data,
				};
			}
			else if (inNode is ActRenderer)
			{
				var node = inNode as ActRenderer;
				nodeResult = new ActRenderer()
				{
					data = node.data,
				};
			}
			else if (inNode is ActSetActive)
			{
				var node = inNode as ActSetActive;
				nodeResult = new ActSetActive()
				{
					data = node.data,
				};
			}
			else if (inNode is ActSetParameter)
			{
				var node = inNode as ActSetParameter;
				nodeResult = new ActSetParameter()
				{
					data = node.data,
				};
			}
			else if (inNode is ActSetSaveFlag)
			{
				var node = inNode as ActSetSaveFlag;
				nodeResult = new ActSetSaveFlag()
				{
					data = node.data,
				};
			}
			else if (inNode is ActShakeCamera)
			{
				var node = inNode as ActShakeCamera;
				nodeResult = new ActShakeCamera()
				{
					data = node.data,
				};
			}
			else if (inNode is ActSortingLayer)
			{
				var node = inNode as ActSortingLayer;
				nodeResult = new ActSortingLayer()
				{
					data = node.data,
				};
			}
			else if (inNode is ActSoundFadeout)
			{
				var node = inNode as ActSoundFadeout;
				nodeResult = new ActSoundFadeout()
				{
					data = node.data,
				};
			}
			else if (inNode is ActTimer)
			{
				var node = inNode as ActTimer;
				nodeResult = new ActTimer()
				{
					data = node.data,
				};
			}
			else if (inNode is ActUpdateValue)
			{
				var node = inNode as ActUpdateValue;
				nodeResult = new ActUpdateValue()
				{
					data = node.data,
				};
			}
			else if (inNode is MultiExection)
			{
				var node = inNode as MultiExection;
				nodeResult = new MultiExection()
				{
					data = node.data,
				};
			}
			else if (inNode is Selector)
			{
				// A copied Selector, like every copy made here, starts with no children, so the
				// branch under it has to be rebuilt by the caller.
				var node = inNode as Selector;
				nodeResult = new Selector()
				{
					data = node.data,
				};
			}
			else if (inNode is Selector_From1)
			{
				var node = inNode as Selector_From1;
				nodeResult = new Selector_From1()
				{
					data = node.data,
				};
			}
			else if (inNode is Sequence)
			{
				var node = inNode as Sequence;
				nodeResult = new Sequence()
				{
					data = node.data,
				};
			}
			else if (inNode is Conditional_AdditiveStatus)
			{
				var node = inNode as Conditional_AdditiveStatus;
				nodeResult = new Conditional_AdditiveStatus()
				{
					data = node.data,
				};
			}
			else if (inNode is Conditional_AnimationName)
			{
				var node = inNode as Conditional_AnimationName;
				nodeResult = new Conditional_AnimationName()
				{
					data = node.data,
				};
			}
			else if (inNode is Conditional_Collision)
			{
				var node = inNode as Conditional_Collision;
				nodeResult = new Conditional_Collision()
				{
					data = node.data,
				};
			}
			else if (inNode is Conditional_Distance)
			{
				var node = inNode as Conditional_Distance;
				nodeResult = new Conditional_Distance()
				{
					data = node.data,
				};
			}
			else if (inNode is Conditional_Getter)
			{
				var node = inNode as Conditional_Getter;
				nodeResult = new Conditional_Getter()
				{
					data = node.data,
				};
			}
			else if (inNode is Conditional_GroundChekcer)
			{
				var node = inNode as Conditional_GroundChekcer;
				nodeResult = new Conditional_GroundChekcer()
				{
					data = node.data,
				};
			}
			else if (inNode is Conditional_HP)
			{
				var node = inNode as Conditional_HP;
				nodeResult = new Conditional_HP()
				{
					data = node.data,
				};
			}
			else if (inNode is Conditional_Label)
			{
				var node = inNode as Conditional_Label;
				nodeResult = new Conditional_Label()
				{
					data = node.data,
				};
			}
			else if (inNode is Conditional_ManyCollision)
			{
				var node = inNode as Conditional_ManyCollision;
				nodeResult = new Conditional_ManyCollision()
				{
					data = node.data,
				};
			}
			else if (inNode is Conditional_NumericLabelCheck)
			{
				var node = inNode as Conditional_NumericLabelCheck;
				nodeResult = new Conditional_NumericLabelCheck()
				{
					data = node.data,
				};
			}
			else if (inNode is Conditional_ObjectDistance)
			{
				var node = inNode as Conditional_ObjectDistance;
				nodeResult = new Conditional_ObjectDistance()
				{
					data = node.data,
				};
			}
			else if (inNode is Conditional_Random)
			{
				var node = inNode as Conditional_Random;
				nodeResult = new Conditional_Random()
				{
					data = node.data,
				};
			}
			else if (inNode is Conditional_SaveFlag)
			{
				var node = inNode as Conditional_SaveFlag;
				nodeResult = new Conditional_SaveFlag()
				{
					data = node.data,
				};
			}
			else if (inNode is Conditional_SimpleReturn)
			{
				var node = inNode as Conditional_SimpleReturn;
				nodeResult = new Conditional_SimpleReturn()
				{
					data = node.data,
				};
			}
			else if (inNode is Conditional_Status)
			{
				var node = inNode as Conditional_Status;
				nodeResult = new Conditional_Status()
				{
					data = node.data,
				};
			}
			else if (inNode is Conditional_Value)
			{
				var node = inNode as Conditional_Value;
				nodeResult = new Conditional_Value()
				{
					data = node.data,
				};
			}
			else if (inNode is Decorator_ChangeReturnValue)
			{
				var node = inNode as Decorator_ChangeReturnValue;
				nodeResult = new Decorator_ChangeReturnValue()
				{
					data = node.data,
				};
			}
			else if (inNode is Decorator_Limit)
			{
				var node = inNode as Decorator_Limit;
				nodeResult = new Decorator_Limit()
				{
					data = node.data,
				};
			}
			else if (inNode is Decorator_Repeater)
			{
				var node = inNode as Decorator_Repeater;
				nodeResult = new Decorator_Repeater()
				{
					data = node.data,
				};
			}
			else if (inNode is Decorator_ReturnValue)
			{
				var node = inNode as Decorator_ReturnValue;
				nodeResult = new Decorator_ReturnValue()
				{
					data = node.data,
				};
			}
			else if (inNode is Root)
			{
				// A copied Root is a new Root with the source's data; Node.IsEnableAtachNode
				// refuses Root, so that check never lets it be placed under another node.
				var node = inNode as Root;
				nodeResult = new Root()
				{
					data = node.data,
				};
			}
			else if (inNode is Special_AutoMove)
			{
				var node = inNode as Special_AutoMove;
				nodeResult = new Special_AutoMove()
				{
					data = node.data,
				};
			}
			else if (inNode is Special_ManyActive)
			{
				var node = inNode as Special_ManyActive;
				nodeResult = new Special_ManyActive()
				{
					data = node.data,
				};
			}
			else if (inNode is Special_ManyInstantiate)
			{
				var node = inNode as Special_ManyInstantiate;
				nodeResult = new Special_ManyInstantiate()
				{
					data = node.data,
				};
			}
			else if (inNode is Utility_TreeContainer)
			{
				var node = inNode as Utility_TreeContainer;
				nodeResult = new Utility_TreeContainer()
				{
					data = node.data,
				};
			}

			// Null here means the type was not in the chain; no exception is thrown, so callers
			// have to test for it.
			return nodeResult;
		}
	}
}
