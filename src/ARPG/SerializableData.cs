/*
 * Turns a behaviour tree's Node objects into per-type lists that Unity can serialize, and turns
 * those lists back into nodes. Writing goes through SetWriteData into a chain of type tests that
 * hands each node to the DataList_* holder for its type. That holder's AddData records the
 * caller's index along with the node's data and dataGUI. Reading goes through
 * CreateDictionaryIndex2Node, which walks each holder's GenerateAll to build new nodes, gives each
 * its data, index and dataGUI, runs OnAfterDataLoad, and keys it by that index. The index is the
 * only link between a saved entry and its node, so every index must be unique across all the lists
 * or rebuilding throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace ARPG
{

    namespace BehaviourTree
    {
        /// <summary>
        /// Serializable root of the saved tree, with one list field per concrete node type. Unity's
        /// default serializer stores a field by its declared type, so each node's Data goes into a
        /// holder typed for that node; a single list of Node would keep only the Node part and drop
        /// the subclass fields. The lists start empty from their initializers and grow only through
        /// SetWriteData; nothing in this class removes or clears an entry.
        /// </summary>
        [System.Serializable]
        public class SerializableData
        {
            /// <summary>
            /// Written by the first branch of _SetWriteData and read by the first loop of
            /// CreateDictionaryIndex2Node.
            /// </summary>
            [SerializeField]
            public DataList_ActAnimation dataListActAnimation = new DataList_ActAnimation();
            /// <summary>
            /// Every holder has a field initializer, so a new instance never has a null holder, and
            /// AddData and GenerateAll need no null check.
            /// </summary>
            [SerializeField]
            public DataList_ActBTObj_SetRandom dataListActBTObj_SetRandom = new DataList_ActBTObj_SetRandom();
            /// <summary>
            /// Only the ActBind type test in _SetWriteData adds entries to this holder.
            /// </summary>
            [SerializeField]
            public DataList_ActBind dataListActBind = new DataList_ActBind();
            /// <summary>
            /// The declared type DataList_ActBody decides how Unity stores these entries, so the
            /// ActBody.Data fields survive a save.
            /// </summary>
            [SerializeField]
            public DataList_ActBody dataListActBody = new DataList_ActBody();
            /// <summary>
            /// On each rebuild, entries here come back as new ActCatapult instances, never as the
            /// objects that were written.
            /// </summary>
            [SerializeField]
            public DataList_ActCatapult dataListActCatapult = new DataList_ActCatapult();
            /// <summary>
            /// Entries keep the order in which ActChangeScene nodes were passed to SetWriteData.
            /// </summary>
            [SerializeField]
            public DataList_ActChangeScene dataListActChangeScene = new DataList_ActChangeScene();
            /// <summary>
            /// This holder is separate from dataListActSortingLayer; each of the two has its own
            /// type test and its own rebuild loop.
            /// </summary>
            [SerializeField]
            public DataList_ActChangeSortingLayer dataListActChangeSortingLayer = new DataList_ActChangeSortingLayer();
            /// <summary>
            /// Stays empty when the written tree had no ActCollider node, and its rebuild loop then
            /// adds nothing.
            /// </summary>
            [SerializeField]
            public DataList_ActCollider dataListActCollider = new DataList_ActCollider();
            /// <summary>
            /// Indexes stored here share one key space with every other list in this class.
            /// </summary>
            [SerializeField]
            public DataList_ActDamaged dataListActDamaged = new DataList_ActDamaged();
            /// <summary>
            /// An index used here must not appear in any other list, or Dictionary.Add throws
            /// during the rebuild.
            /// </summary>
            [SerializeField]
            public DataList_ActDelegate dataListActDelegate = new DataList_ActDelegate();
            /// <summary>
            /// Written by the ActDestroy branch; nothing outside SetWriteData adds to it in this
            /// class.
            /// </summary>
            [SerializeField]
            public DataList_ActDestroy dataListActDestroy = new DataList_ActDestroy();
            /// <summary>
            /// Declared before dataListActDirectWeapon, but _SetWriteData tests ActDirectWeapon
            /// first; the order of the fields does not decide which list a node goes to.
            /// </summary>
            [SerializeField]
            public DataList_ActDirection dataListActDirection = new DataList_ActDirection();
            /// <summary>
            /// Filled by the ActDirectWeapon test, which runs just before the ActDirection test.
            /// </summary>
            [SerializeField]
            public DataList_ActDirectWeapon dataListActDirectWeapon = new DataList_ActDirectWeapon();
            /// <summary>
            /// Saved entries here carry an ActEat.Data and a Node.DataGUI under their declared
            /// types.
            /// </summary>
            [SerializeField]
            public DataList_ActEat dataListActEat = new DataList_ActEat();
            /// <summary>
            /// Receives nodes whose runtime type passes the ActGetObject test.
            /// </summary>
            [SerializeField]
            public DataList_ActGetObject dataListActGetObject = new DataList_ActGetObject();
            /// <summary>
            /// This holder and dataListActGetObject are tested in that order when writing, but are
            /// declared in the reverse order.
            /// </summary>
            [SerializeField]
            public DataList_ActGet_FromCollision dataListActGet_FromCollision = new DataList_ActGet_FromCollision();
            /// <summary>
            /// Rebuilt by its own GenerateAll loop, with OnAfterDataLoad run on each node before it
            /// enters the dictionary.
            /// </summary>
            [SerializeField]
            public DataList_ActInputForBind dataListActInputForBind = new DataList_ActInputForBind();
            /// <summary>
            /// Appended to once for every SetWriteData call that carries an ActInstantiate node.
            /// </summary>
            [SerializeField]
            public DataList_ActInstantiate dataListActInstantiate = new DataList_ActInstantiate();
            /// <summary>
            /// Entries hold the index given to SetWriteData, which later becomes indexSeriealized
            /// on the rebuilt node.
            /// </summary>
            [SerializeField]
            public DataList_ActInvalidDamageFlag dataListActInvalidDamageFlag = new DataList_ActInvalidDamageFlag();
            /// <summary>
            /// If nothing was written, an empty list still serializes, so loading yields no ActJump
            /// nodes and no error.
            /// </summary>
            [SerializeField]
            public DataList_ActJump dataListActJump = new DataList_ActJump();
            /// <summary>
            /// Stores the data and dataGUI of ActKinematic nodes only; nothing else on those nodes
            /// is kept.
            /// </summary>
            [SerializeField]
            public DataList_ActKinematic dataListActKinematic = new DataList_ActKinematic();
            /// <summary>
            /// ActMove is tested before ActMoveInpassible and ActMoveObject in the write chain.
            /// </summary>
            [SerializeField]
            public DataList_ActMove dataListActMove = new DataList_ActMove();
            /// <summary>
            /// Filled only when a node passes the ActMoveInpassible test after failing every
            /// earlier one.
            /// </summary>
            [SerializeField]
            public DataList_ActMoveInpassible dataListActMoveInpassible = new DataList_ActMoveInpassible();
            /// <summary>
            /// Read back by the loop that follows dataListActMoveInpassible's loop in
            /// CreateDictionaryIndex2Node.
            /// </summary>
            [SerializeField]
            public DataList_ActMoveObject dataListActMoveObject = new DataList_ActMoveObject();
            /// <summary>
            /// Holds ActPlaySound entries in write order, with duplicates kept if a node is written
            /// twice.
            /// </summary>
            [SerializeField]
            public DataList_ActPlaySound dataListActPlaySound = new DataList_ActPlaySound();
            /// <summary>
            /// Each entry stores one ActRenderer's data, dataGUI and the index given at write time.
            /// </summary>
            [SerializeField]
            public DataList_ActRenderer dataListActRenderer = new DataList_ActRenderer();
            /// <summary>
            /// Rebuilt ActSetActive nodes are keyed by their saved index, e.g. an entry saved with
            /// index 4 ends up under key 4.
            /// </summary>
            [SerializeField]
            public DataList_ActSetActive dataListActSetActive = new DataList_ActSetActive();
            /// <summary>
            /// Written only through the ActSetParameter branch of _SetWriteData.
            /// </summary>
            [SerializeField]
            public DataList_ActSetParameter dataListActSetParameter = new DataList_ActSetParameter();
            /// <summary>
            /// Kept as a list of ActSetSaveFlag.Data plus GUI data, which is the whole saved form
            /// of these nodes.
            /// </summary>
            [SerializeField]
            public DataList_ActSetSaveFlag dataListActSetSaveFlag = new DataList_ActSetSaveFlag();
            /// <summary>
            /// Receives ActShakeCamera nodes; an empty list here is valid and loads as no nodes.
            /// </summary>
            [SerializeField]
            public DataList_ActShakeCamera dataListActShakeCamera = new DataList_ActShakeCamera();
            /// <summary>
            /// Separate from dataListActChangeSortingLayer; a node goes to whichever holder matches
            /// its type test first.
            /// </summary>
            [SerializeField]
            public DataList_ActSortingLayer dataListActSortingLayer = new DataList_ActSortingLayer();
            /// <summary>
            /// Filled by the ActSoundFadeout test and read back by its own loop.
            /// </summary>
            [SerializeField]
            public DataList_ActSoundFadeout dataListActSoundFadeout = new DataList_ActSoundFadeout();
            /// <summary>
            /// Its entries become ActTimer nodes again only when CreateDictionaryIndex2Node
            /// enumerates this holder.
            /// </summary>
            [SerializeField]
            public DataList_ActTimer dataListActTimer = new DataList_ActTimer();
            /// <summary>
            /// The last Act holder in the write chain; MultiExection is tested next.
            /// </summary>
            [SerializeField]
            public DataList_ActUpdateValue dataListActUpdateValue = new DataList_ActUpdateValue();
            /// <summary>
            /// Written by the MultiExection branch, which sits between the Act tests and the
            /// Selector test.
            /// </summary>
            [SerializeField]
            public DataList_MultiExection dataListMultiExection = new DataList_MultiExection();
            /// <summary>
            /// Selector is tested before Selector_From1, so a node of that second type lands here
            /// if it derives from Selector.
            /// </summary>
            [SerializeField]
            public DataList_Selector dataListSelector = new DataList_Selector();
            /// <summary>
            /// Reached only by nodes that failed the Selector test and every test before it.
            /// </summary>
            [SerializeField]
            public DataList_Selector_From1 dataListSelector_From1 = new DataList_Selector_From1();
            /// <summary>
            /// The last of the non-conditional holders in the write chain; after it come the
            /// Conditional_ tests.
            /// </summary>
            [SerializeField]
            public DataList_Sequence dataListSequence = new DataList_Sequence();
            /// <summary>
            /// The first Conditional_ holder in both the write chain and the rebuild order.
            /// </summary>
            [SerializeField]
            public DataList_Conditional_AdditiveStatus dataListConditional_AdditiveStatus = new DataList_Conditional_AdditiveStatus();
            /// <summary>
            /// Entries store Conditional_AnimationName.Data under its declared type, so Unity keeps
            /// its fields.
            /// </summary>
            [SerializeField]
            public DataList_Conditional_AnimationName dataListConditional_AnimationName = new DataList_Conditional_AnimationName();
            /// <summary>
            /// Receives nodes passing the Conditional_Collision test; that test runs before
            /// Conditional_ManyCollision's.
            /// </summary>
            [SerializeField]
            public DataList_Conditional_Collision dataListConditional_Collision = new DataList_Conditional_Collision();
            /// <summary>
            /// Conditional_Distance is tested well before Conditional_ObjectDistance in the chain.
            /// </summary>
            [SerializeField]
            public DataList_Conditional_Distance dataListConditional_Distance = new DataList_Conditional_Distance();
            /// <summary>
            /// Filled by the Conditional_Getter branch; indexes here share the global key space.
            /// </summary>
            [SerializeField]
            public DataList_Conditional_Getter dataListConditional_Getter = new DataList_Conditional_Getter();
            /// <summary>
            /// Read back by the loop that follows the Conditional_Getter loop.
            /// </summary>
            [SerializeField]
            public DataList_Conditional_GroundChekcer dataListConditional_GroundChekcer = new DataList_Conditional_GroundChekcer();
            /// <summary>
            /// Written only when a node passes the Conditional_HP test after failing every earlier
            /// test.
            /// </summary>
            [SerializeField]
            public DataList_Conditional_HP dataListConditional_HP = new DataList_Conditional_HP();
            /// <summary>
            /// Conditional_Label is tested before Conditional_NumericLabelCheck.
            /// </summary>
            [SerializeField]
            public DataList_Conditional_Label dataListConditional_Label = new DataList_Conditional_Label();
            /// <summary>
            /// Holds entries for nodes matching Conditional_ManyCollision, which is tested after
            /// Conditional_Collision.
            /// </summary>
            [SerializeField]
            public DataList_Conditional_ManyCollision dataListConditional_ManyCollision = new DataList_Conditional_ManyCollision();
            /// <summary>
            /// An index stored here becomes both the dictionary key and indexSeriealized on the
            /// rebuilt node.
            /// </summary>
            [SerializeField]
            public DataList_Conditional_NumericLabelCheck dataListConditional_NumericLabelCheck = new DataList_Conditional_NumericLabelCheck();
            /// <summary>
            /// Filled from the Conditional_ObjectDistance branch, which is checked after
            /// Conditional_Distance.
            /// </summary>
            [SerializeField]
            public DataList_Conditional_ObjectDistance dataListConditional_ObjectDistance = new DataList_Conditional_ObjectDistance();
            /// <summary>
            /// Stores the saved form of Conditional_Random nodes; rebuilding creates new nodes from
            /// it.
            /// </summary>
            [SerializeField]
            public DataList_Conditional_Random dataListConditional_Random = new DataList_Conditional_Random();
            /// <summary>
            /// Written by the Conditional_SaveFlag test and rebuilt in the same position in the
            /// loop order.
            /// </summary>
            [SerializeField]
            public DataList_Conditional_SaveFlag dataListConditional_SaveFlag = new DataList_Conditional_SaveFlag();
            /// <summary>
            /// Receives Conditional_SimpleReturn nodes in the order they were written.
            /// </summary>
            [SerializeField]
            public DataList_Conditional_SimpleReturn dataListConditional_SimpleReturn = new DataList_Conditional_SimpleReturn();
            /// <summary>
            /// Conditional_Status is tested after Conditional_AdditiveStatus, so only nodes failing
            /// that earlier test reach here.
            /// </summary>
            [SerializeField]
            public DataList_Conditional_Status dataListConditional_Status = new DataList_Conditional_Status();
            /// <summary>
            /// The last Conditional_ holder; the Decorator_ tests follow it.
            /// </summary>
            [SerializeField]
            public DataList_Conditional_Value dataListConditional_Value = new DataList_Conditional_Value();
            /// <summary>
            /// Decorator_ChangeReturnValue is tested before Decorator_ReturnValue in the write
            /// chain.
            /// </summary>
            [SerializeField]
            public DataList_Decorator_ChangeReturnValue dataListDecorator_ChangeReturnValue = new DataList_Decorator_ChangeReturnValue();
            /// <summary>
            /// Filled by the Decorator_Limit branch; an empty list loads as no nodes.
            /// </summary>
            [SerializeField]
            public DataList_Decorator_Limit dataListDecorator_Limit = new DataList_Decorator_Limit();
            /// <summary>
            /// Entries become Decorator_Repeater nodes again during CreateDictionaryIndex2Node.
            /// </summary>
            [SerializeField]
            public DataList_Decorator_Repeater dataListDecorator_Repeater = new DataList_Decorator_Repeater();
            /// <summary>
            /// Reached only by nodes that failed the Decorator_ChangeReturnValue test earlier in
            /// the chain.
            /// </summary>
            [SerializeField]
            public DataList_Decorator_ReturnValue dataListDecorator_ReturnValue = new DataList_Decorator_ReturnValue();
            /// <summary>
            /// Root entries use the same index space as every other node, so a root's index must
            /// not repeat any other node's.
            /// </summary>
            [SerializeField]
            public DataList_Root dataListRoot = new DataList_Root();
            /// <summary>
            /// Written by the Special_AutoMove branch, near the end of the chain.
            /// </summary>
            [SerializeField]
            public DataList_Special_AutoMove dataListSpecial_AutoMove = new DataList_Special_AutoMove();
            /// <summary>
            /// Filled by Special_ManyActive nodes; rebuilt after dataListSpecial_AutoMove.
            /// </summary>
            [SerializeField]
            public DataList_Special_ManyActive dataListSpecial_ManyActive = new DataList_Special_ManyActive();
            /// <summary>
            /// Its entries hold Special_ManyInstantiate.Data and GUI data under their declared
            /// types.
            /// </summary>
            [SerializeField]
            public DataList_Special_ManyInstantiate dataListSpecial_ManyInstantiate = new DataList_Special_ManyInstantiate();
            /// <summary>
            /// The last holder both written and read; a node of any type not tested before it is
            /// never stored.
            /// </summary>
            [SerializeField]
            public DataList_Utility_TreeContainer dataListUtility_TreeContainer = new DataList_Utility_TreeContainer();
            /// <summary>
            /// An instance field, so unlike the const labels inside the holders it is written out
            /// with the lists; it defaults to the class name.
            /// </summary>
            public string name = "SerializableData";

            /// <summary>
            /// Routes a node to the holder for its runtime type by testing `is` against each node
            /// type in turn and stopping at the first match. If one listed type derived from
            /// another, the earlier test would take it. A null node, or a type not in the chain,
            /// matches nothing and is dropped without error. Example: _SetWriteData(7, aSequence)
            /// fails every earlier test, reaches the Sequence branch and adds an entry with index 7
            /// to dataListSequence.
            /// </summary>
            private void _SetWriteData(int inIndex, Node inNode)
            {
                if (inNode is ActAnimation)
                {
                    // First test in the chain; an ActAnimation stops here and no later branch
                    // runs.
                    this.dataListActAnimation.AddData(inIndex, inNode as ActAnimation);
                }
                else if (inNode is ActBTObj_SetRandom)
                {
                    // The `as` cast here cannot give null, because the `is` test just above
                    // passed.
                    this.dataListActBTObj_SetRandom.AddData(inIndex, inNode as ActBTObj_SetRandom);
                }
                else if (inNode is ActBind)
                {
                    // Each branch calls AddData exactly once, so one call adds at most one entry
                    // in total.
                    this.dataListActBind.AddData(inIndex, inNode as ActBind);
                }
                else if (inNode is ActBody)
                {
                    // The index goes into the entry unchanged; e.g. index 3 is stored as 3.
                    this.dataListActBody.AddData(inIndex, inNode as ActBody);
                }
                else if (inNode is ActCatapult)
                {
                    // ActCatapult nodes end here; the else-if keeps them out of every later
                    // holder.
                    this.dataListActCatapult.AddData(inIndex, inNode as ActCatapult);
                }
                else if (inNode is ActChangeScene)
                {
                    // Adds to the ActChangeScene holder, which is serialized along with the rest
                    // of this object.
                    this.dataListActChangeScene.AddData(inIndex, inNode as ActChangeScene);
                }
                else if (inNode is ActChangeSortingLayer)
                {
                    // ActChangeSortingLayer is tested here, well before ActSortingLayer.
                    this.dataListActChangeSortingLayer.AddData(inIndex, inNode as ActChangeSortingLayer);
                }
                else if (inNode is ActCollider)
                {
                    // Passes the typed node so AddData can read its ActCollider.Data field.
                    this.dataListActCollider.AddData(inIndex, inNode as ActCollider);
                }
                else if (inNode is ActDamaged)
                {
                    // A node reaching this point has failed every test above it.
                    this.dataListActDamaged.AddData(inIndex, inNode as ActDamaged);
                }
                else if (inNode is ActDelegate)
                {
                    // Only data and dataGUI are taken from the ActDelegate; other node state is
                    // not recorded.
                    this.dataListActDelegate.AddData(inIndex, inNode as ActDelegate);
                }
                else if (inNode is ActDestroy)
                {
                    // Called with the same index the caller gave SetWriteData.
                    this.dataListActDestroy.AddData(inIndex, inNode as ActDestroy);
                }
                else if (inNode is ActDirectWeapon)
                {
                    // Tested before ActDirection, the reverse of the field order; this matters
                    // only if one of the two types derives from the other.
                    this.dataListActDirectWeapon.AddData(inIndex, inNode as ActDirectWeapon);
                }
                else if (inNode is ActDirection)
                {
                    // Reached only by nodes that failed the ActDirectWeapon test just above.
                    this.dataListActDirection.AddData(inIndex, inNode as ActDirection);
                }
                else if (inNode is ActEat)
                {
                    // Adds to dataListActEat, which its loop in CreateDictionaryIndex2Node later
                    // reads.
                    this.dataListActEat.AddData(inIndex, inNode as ActEat);
                }
                else if (inNode is ActGetObject)
                {
                    // ActGetObject is tested before ActGet_FromCollision, the reverse of their
                    // field order.
                    this.dataListActGetObject.AddData(inIndex, inNode as ActGetObject);
                }
                else if (inNode is ActGet_FromCollision)
                {
                    // Reached after the ActGetObject test has failed.
                    this.dataListActGet_FromCollision.AddData(inIndex, inNode as ActGet_FromCollision);
                }
                else if (inNode is ActInputForBind)
                {
                    // Appends one entry; writing the same node twice stores it twice.
                    this.dataListActInputForBind.AddData(inIndex, inNode as ActInputForBind);
                }
                else if (inNode is ActInstantiate)
                {
                    // The caller's index goes with the ActInstantiate data, e.g. index 9 is
                    // rebuilt under key 9.
                    this.dataListActInstantiate.AddData(inIndex, inNode as ActInstantiate);
                }
                else if (inNode is ActInvalidDamageFlag)
                {
                    // Routes ActInvalidDamageFlag nodes; the chain order gives no precedence to
                    // flags.
                    this.dataListActInvalidDamageFlag.AddData(inIndex, inNode as ActInvalidDamageFlag);
                }
                else if (inNode is ActJump)
                {
                    // An ActJump lands here whatever its position in the tree; only its type
                    // counts.
                    this.dataListActJump.AddData(inIndex, inNode as ActJump);
                }
                else if (inNode is ActKinematic)
                {
                    // Routes ActKinematic nodes to their own holder.
                    this.dataListActKinematic.AddData(inIndex, inNode as ActKinematic);
                }
                else if (inNode is ActMove)
                {
                    // ActMove is tested before both ActMoveInpassible and ActMoveObject.
                    this.dataListActMove.AddData(inIndex, inNode as ActMove);
                }
                else if (inNode is ActMoveInpassible)
                {
                    // Reached only when the ActMove test failed.
                    this.dataListActMoveInpassible.AddData(inIndex, inNode as ActMoveInpassible);
                }
                else if (inNode is ActMoveObject)
                {
                    // The last of the three move-related tests.
                    this.dataListActMoveObject.AddData(inIndex, inNode as ActMoveObject);
                }
                else if (inNode is ActPlaySound)
                {
                    // Adds ActPlaySound data under the index the caller supplied.
                    this.dataListActPlaySound.AddData(inIndex, inNode as ActPlaySound);
                }
                else if (inNode is ActRenderer)
                {
                    // Stores the renderer node's data and dataGUI; the node object itself is not
                    // kept.
                    this.dataListActRenderer.AddData(inIndex, inNode as ActRenderer);
                }
                else if (inNode is ActSetActive)
                {
                    // Routes ActSetActive nodes; a duplicate index here would only show up when
                    // the dictionary is rebuilt.
                    this.dataListActSetActive.AddData(inIndex, inNode as ActSetActive);
                }
                else if (inNode is ActSetParameter)
                {
                    // ActSetParameter test; all tests before it failed for this node.
                    this.dataListActSetParameter.AddData(inIndex, inNode as ActSetParameter);
                }
                else if (inNode is ActSetSaveFlag)
                {
                    // Adds ActSetSaveFlag data to its holder in call order.
                    this.dataListActSetSaveFlag.AddData(inIndex, inNode as ActSetSaveFlag);
                }
                else if (inNode is ActShakeCamera)
                {
                    // Routes ActShakeCamera nodes to their holder.
                    this.dataListActShakeCamera.AddData(inIndex, inNode as ActShakeCamera);
                }
                else if (inNode is ActSortingLayer)
                {
                    // Reached only after the ActChangeSortingLayer test earlier in the chain has
                    // failed.
                    this.dataListActSortingLayer.AddData(inIndex, inNode as ActSortingLayer);
                }
                else if (inNode is ActSoundFadeout)
                {
                    // Adds the ActSoundFadeout entry; no check is made for an existing entry with
                    // the same index.
                    this.dataListActSoundFadeout.AddData(inIndex, inNode as ActSoundFadeout);
                }
                else if (inNode is ActTimer)
                {
                    // Example: SetWriteData(12, aTimer) adds an entry with index 12 here, and the
                    // rebuild gives an ActTimer under key 12.
                    this.dataListActTimer.AddData(inIndex, inNode as ActTimer);
                }
                else if (inNode is ActUpdateValue)
                {
                    // The last Act test before the composite and conditional types.
                    this.dataListActUpdateValue.AddData(inIndex, inNode as ActUpdateValue);
                }
                else if (inNode is MultiExection)
                {
                    // MultiExection nodes are stored like leaves; only their data and dataGUI are
                    // saved here.
                    this.dataListMultiExection.AddData(inIndex, inNode as MultiExection);
                }
                else if (inNode is Selector)
                {
                    // Selector is tested before Selector_From1, so any subtype of Selector would
                    // stop here.
                    this.dataListSelector.AddData(inIndex, inNode as Selector);
                }
                else if (inNode is Selector_From1)
                {
                    // Reached only if the Selector test above failed.
                    this.dataListSelector_From1.AddData(inIndex, inNode as Selector_From1);
                }
                else if (inNode is Sequence)
                {
                    // The Sequence branch; the conditional tests follow.
                    this.dataListSequence.AddData(inIndex, inNode as Sequence);
                }
                else if (inNode is Conditional_AdditiveStatus)
                {
                    // Conditional_AdditiveStatus is tested before Conditional_Status.
                    this.dataListConditional_AdditiveStatus.AddData(inIndex, inNode as Conditional_AdditiveStatus);
                }
                else if (inNode is Conditional_AnimationName)
                {
                    // Routes animation-name conditionals to their holder.
                    this.dataListConditional_AnimationName.AddData(inIndex, inNode as Conditional_AnimationName);
                }
                else if (inNode is Conditional_Collision)
                {
                    // Conditional_Collision is checked before Conditional_ManyCollision.
                    this.dataListConditional_Collision.AddData(inIndex, inNode as Conditional_Collision);
                }
                else if (inNode is Conditional_Distance)
                {
                    // Conditional_Distance is checked before Conditional_ObjectDistance.
                    this.dataListConditional_Distance.AddData(inIndex, inNode as Conditional_Distance);
                }
                else if (inNode is Conditional_Getter)
                {
                    // Adds the getter conditional with the caller's index.
                    this.dataListConditional_Getter.AddData(inIndex, inNode as Conditional_Getter);
                }
                else if (inNode is Conditional_GroundChekcer)
                {
                    // Routes Conditional_GroundChekcer nodes; the type name is used exactly as it
                    // is spelled.
                    this.dataListConditional_GroundChekcer.AddData(inIndex, inNode as Conditional_GroundChekcer);
                }
                else if (inNode is Conditional_HP)
                {
                    // Adds the HP conditional under the index the caller supplied.
                    this.dataListConditional_HP.AddData(inIndex, inNode as Conditional_HP);
                }
                else if (inNode is Conditional_Label)
                {
                    // Conditional_Label is tested before Conditional_NumericLabelCheck.
                    this.dataListConditional_Label.AddData(inIndex, inNode as Conditional_Label);
                }
                else if (inNode is Conditional_ManyCollision)
                {
                    // Reached only if the Conditional_Collision test above failed.
                    this.dataListConditional_ManyCollision.AddData(inIndex, inNode as Conditional_ManyCollision);
                }
                else if (inNode is Conditional_NumericLabelCheck)
                {
                    // Reached only if the Conditional_Label test failed.
                    this.dataListConditional_NumericLabelCheck.AddData(inIndex, inNode as Conditional_NumericLabelCheck);
                }
                else if (inNode is Conditional_ObjectDistance)
                {
                    // Reached only if the Conditional_Distance test failed.
                    this.dataListConditional_ObjectDistance.AddData(inIndex, inNode as Conditional_ObjectDistance);
                }
                else if (inNode is Conditional_Random)
                {
                    // Routes Conditional_Random nodes; only the saved data is stored, not any
                    // runtime state.
                    this.dataListConditional_Random.AddData(inIndex, inNode as Conditional_Random);
                }
                else if (inNode is Conditional_SaveFlag)
                {
                    // Adds the save-flag conditional to its holder.
                    this.dataListConditional_SaveFlag.AddData(inIndex, inNode as Conditional_SaveFlag);
                }
                else if (inNode is Conditional_SimpleReturn)
                {
                    // Routes Conditional_SimpleReturn nodes.
                    this.dataListConditional_SimpleReturn.AddData(inIndex, inNode as Conditional_SimpleReturn);
                }
                else if (inNode is Conditional_Status)
                {
                    // Reached only if Conditional_AdditiveStatus did not match.
                    this.dataListConditional_Status.AddData(inIndex, inNode as Conditional_Status);
                }
                else if (inNode is Conditional_Value)
                {
                    // The last conditional test; the decorators come next.
                    this.dataListConditional_Value.AddData(inIndex, inNode as Conditional_Value);
                }
                else if (inNode is Decorator_ChangeReturnValue)
                {
                    // Decorator_ChangeReturnValue is tested before Decorator_ReturnValue.
                    this.dataListDecorator_ChangeReturnValue.AddData(inIndex, inNode as Decorator_ChangeReturnValue);
                }
                else if (inNode is Decorator_Limit)
                {
                    // Routes Decorator_Limit nodes to their holder.
                    this.dataListDecorator_Limit.AddData(inIndex, inNode as Decorator_Limit);
                }
                else if (inNode is Decorator_Repeater)
                {
                    // Routes Decorator_Repeater nodes; the index is stored as given.
                    this.dataListDecorator_Repeater.AddData(inIndex, inNode as Decorator_Repeater);
                }
                else if (inNode is Decorator_ReturnValue)
                {
                    // Reached only if Decorator_ChangeReturnValue did not match.
                    this.dataListDecorator_ReturnValue.AddData(inIndex, inNode as Decorator_ReturnValue);
                }
                else if (inNode is Root)
                {
                    // Root is stored like any other node; its index sits in the same key space as
                    // the rest.
                    this.dataListRoot.AddData(inIndex, inNode as Root);
                }
                else if (inNode is Special_AutoMove)
                {
                    // Routes Special_AutoMove nodes.
                    this.dataListSpecial_AutoMove.AddData(inIndex, inNode as Special_AutoMove);
                }
                else if (inNode is Special_ManyActive)
                {
                    // Routes Special_ManyActive nodes.
                    this.dataListSpecial_ManyActive.AddData(inIndex, inNode as Special_ManyActive);
                }
                else if (inNode is Special_ManyInstantiate)
                {
                    // Routes Special_ManyInstantiate nodes.
                    this.dataListSpecial_ManyInstantiate.AddData(inIndex, inNode as Special_ManyInstantiate);
                }
                else if (inNode is Utility_TreeContainer)
                {
                    // The last test; a node of any type not named in this chain falls past here
                    // and is stored nowhere.
                    this.dataListUtility_TreeContainer.AddData(inIndex, inNode as Utility_TreeContainer);
                }
            }

            /// <summary>
            /// Rebuilds every stored node and maps it by its saved index. It pulls from each
            /// holder's lazy GenerateAll in turn, so each node is built and loaded just before it
            /// is added. Dictionary.Add throws ArgumentException on a repeated key, so two entries
            /// with the same index in any lists stop the rebuild with that exception. Each call
            /// builds new node objects, so two calls never share instances. When every list is
            /// empty the result is an empty dictionary.
            /// </summary>
            public Dictionary<int, Node> CreateDictionaryIndex2Node()
            {
                // A new dictionary on every call; no map is cached on this instance.
                Dictionary<int, Node> dictionary = new Dictionary<int, Node>();
                // Pulling from the iterator is what builds each ActAnimation and runs its
                // OnAfterDataLoad, one at a time.
                foreach (ActAnimation node in this.dataListActAnimation.GenerateAll())
                {
                    // Keyed by indexSeriealized, which GenerateAll copied from the saved index;
                    // e.g. an entry saved with index 3 ends up at dictionary[3].
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Loops run in a fixed order, so on a duplicate index the exception is raised by
                // whichever type's loop comes later.
                foreach (ActBTObj_SetRandom node in this.dataListActBTObj_SetRandom.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Every ActBind entry adds one key; the loop adds nothing for an empty list.
                foreach (ActBind node in this.dataListActBind.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Rebuilt ActBody nodes get the same Node-typed slot as any other type.
                foreach (ActBody node in this.dataListActBody.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Each ActCatapult yielded here is a new object built from its saved entry.
                foreach (ActCatapult node in this.dataListActCatapult.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActChangeScene nodes by index.
                foreach (ActChangeScene node in this.dataListActChangeScene.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActChangeSortingLayer nodes by index.
                foreach (ActChangeSortingLayer node in this.dataListActChangeSortingLayer.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // ActCollider entries; an index already used by an earlier loop throws here.
                foreach (ActCollider node in this.dataListActCollider.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActDamaged nodes.
                foreach (ActDamaged node in this.dataListActDamaged.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActDelegate nodes.
                foreach (ActDelegate node in this.dataListActDelegate.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActDestroy nodes.
                foreach (ActDestroy node in this.dataListActDestroy.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // ActDirectWeapon is read before ActDirection, matching the write chain rather
                // than the field order.
                foreach (ActDirectWeapon node in this.dataListActDirectWeapon.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActDirection nodes.
                foreach (ActDirection node in this.dataListActDirection.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActEat nodes.
                foreach (ActEat node in this.dataListActEat.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // ActGetObject is read before ActGet_FromCollision, as in the write chain.
                foreach (ActGetObject node in this.dataListActGetObject.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActGet_FromCollision nodes.
                foreach (ActGet_FromCollision node in this.dataListActGet_FromCollision.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActInputForBind nodes.
                foreach (ActInputForBind node in this.dataListActInputForBind.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActInstantiate nodes.
                foreach (ActInstantiate node in this.dataListActInstantiate.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActInvalidDamageFlag nodes.
                foreach (ActInvalidDamageFlag node in this.dataListActInvalidDamageFlag.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActJump nodes.
                foreach (ActJump node in this.dataListActJump.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActKinematic nodes.
                foreach (ActKinematic node in this.dataListActKinematic.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActMove nodes.
                foreach (ActMove node in this.dataListActMove.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActMoveInpassible nodes.
                foreach (ActMoveInpassible node in this.dataListActMoveInpassible.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActMoveObject nodes.
                foreach (ActMoveObject node in this.dataListActMoveObject.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActPlaySound nodes.
                foreach (ActPlaySound node in this.dataListActPlaySound.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActRenderer nodes.
                foreach (ActRenderer node in this.dataListActRenderer.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActSetActive nodes.
                foreach (ActSetActive node in this.dataListActSetActive.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActSetParameter nodes.
                foreach (ActSetParameter node in this.dataListActSetParameter.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActSetSaveFlag nodes.
                foreach (ActSetSaveFlag node in this.dataListActSetSaveFlag.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActShakeCamera nodes.
                foreach (ActShakeCamera node in this.dataListActShakeCamera.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActSortingLayer nodes.
                foreach (ActSortingLayer node in this.dataListActSortingLayer.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActSoundFadeout nodes.
                foreach (ActSoundFadeout node in this.dataListActSoundFadeout.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActTimer nodes; e.g. a saved index 12 becomes key 12.
                foreach (ActTimer node in this.dataListActTimer.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt ActUpdateValue nodes, the last of the Act types.
                foreach (ActUpdateValue node in this.dataListActUpdateValue.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Composite nodes are rebuilt the same way as leaves; any wiring between nodes is
                // not done here.
                foreach (MultiExection node in this.dataListMultiExection.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Selector nodes.
                foreach (Selector node in this.dataListSelector.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Selector_From1 nodes.
                foreach (Selector_From1 node in this.dataListSelector_From1.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Sequence nodes.
                foreach (Sequence node in this.dataListSequence.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // The conditional loops start here, in the same order as the write chain.
                foreach (Conditional_AdditiveStatus node in this.dataListConditional_AdditiveStatus.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Conditional_AnimationName nodes.
                foreach (Conditional_AnimationName node in this.dataListConditional_AnimationName.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Conditional_Collision nodes.
                foreach (Conditional_Collision node in this.dataListConditional_Collision.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Conditional_Distance nodes.
                foreach (Conditional_Distance node in this.dataListConditional_Distance.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Conditional_Getter nodes.
                foreach (Conditional_Getter node in this.dataListConditional_Getter.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Conditional_GroundChekcer nodes.
                foreach (Conditional_GroundChekcer node in this.dataListConditional_GroundChekcer.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Conditional_HP nodes.
                foreach (Conditional_HP node in this.dataListConditional_HP.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Conditional_Label nodes.
                foreach (Conditional_Label node in this.dataListConditional_Label.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Conditional_ManyCollision nodes.
                foreach (Conditional_ManyCollision node in this.dataListConditional_ManyCollision.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Conditional_NumericLabelCheck nodes.
                foreach (Conditional_NumericLabelCheck node in this.dataListConditional_NumericLabelCheck.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Conditional_ObjectDistance nodes.
                foreach (Conditional_ObjectDistance node in this.dataListConditional_ObjectDistance.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Conditional_Random nodes.
                foreach (Conditional_Random node in this.dataListConditional_Random.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Conditional_SaveFlag nodes.
                foreach (Conditional_SaveFlag node in this.dataListConditional_SaveFlag.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Conditional_SimpleReturn nodes.
                foreach (Conditional_SimpleReturn node in this.dataListConditional_SimpleReturn.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Conditional_Status nodes.
                foreach (Conditional_Status node in this.dataListConditional_Status.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Conditional_Value nodes.
                foreach (Conditional_Value node in this.dataListConditional_Value.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // The decorator loops begin here.
                foreach (Decorator_ChangeReturnValue node in this.dataListDecorator_ChangeReturnValue.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Decorator_Limit nodes.
                foreach (Decorator_Limit node in this.dataListDecorator_Limit.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Decorator_Repeater nodes.
                foreach (Decorator_Repeater node in this.dataListDecorator_Repeater.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Decorator_ReturnValue nodes.
                foreach (Decorator_ReturnValue node in this.dataListDecorator_ReturnValue.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Roots are added late, after most other types; lookups go by key, so this order
                // only decides which loop meets a duplicate index.
                foreach (Root node in this.dataListRoot.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Special_AutoMove nodes.
                foreach (Special_AutoMove node in this.dataListSpecial_AutoMove.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Special_ManyActive nodes.
                foreach (Special_ManyActive node in this.dataListSpecial_ManyActive.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Adds rebuilt Special_ManyInstantiate nodes.
                foreach (Special_ManyInstantiate node in this.dataListSpecial_ManyInstantiate.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // The last loop; after it the dictionary holds one entry per saved entry across
                // all lists.
                foreach (Utility_TreeContainer node in this.dataListUtility_TreeContainer.GenerateAll())
                {
                    dictionary.Add(node.indexSeriealized, node);
                }
                // Values are typed as Node; the concrete type has to be recovered with an `is`
                // test or a cast.
                return dictionary;
            }

            /// <summary>
            /// Public entry point for writing; it passes its arguments to _SetWriteData unchanged.
            /// Each call appends one entry, so a node written twice is stored twice, and the later
            /// rebuild meets its index twice.
            /// </summary>
            public void SetWriteData(int index, Node inNode)
            {
                _SetWriteData(index, inNode);
            }

            /// <summary>
            /// Serializable holder for ActAnimation nodes. Each entry keeps the index passed to
            /// SetWriteData beside the node's data and dataGUI, which are the three values
            /// GenerateAll restores. Every other holder below follows the same layout for its own
            /// node type.
            /// </summary>
            [System.Serializable]
            public class DataList_ActAnimation
            {
                /// <summary>
                /// Type label constant; saving and loading do not use it.
                /// </summary>
                public const string name = "ActAnimation";
                /// <summary>
                /// Kept in write order; GenerateAll replays it in the same order, and nothing here
                /// removes entries.
                /// </summary>
                public List<Data> dataList = new List<Data>();
                /// <summary>
                /// One saved node; Unity stores its fields by their declared types,
                /// ActAnimation.Data and Node.DataGUI.
                /// </summary>
                [System.Serializable]
                public class Data
                {
                    /// <summary>
                    /// Key for CreateDictionaryIndex2Node; it is copied to indexSeriealized on
                    /// load, so it must be unique across all holders.
                    /// </summary>
                    public int index;
                    public ActAnimation.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends without looking for an existing entry with the same index; e.g.
                /// AddData(2, a) then AddData(2, b) leaves two entries that collide when the
                /// dictionary is built.
                /// </summary>
                public void AddData(int index, ActAnimation inData)
                {
                    Data data = new Data();
                    data.index = index;
                    // Only data and dataGUI are taken from the node, so a rebuilt node has what
                    // these two carry plus whatever OnAfterDataLoad sets up.
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                /// <summary>
                /// A lazy iterator: no node is built until the caller enumerates, and enumerating
                /// twice builds a second set of instances.
                /// </summary>
                public System.Collections.Generic.IEnumerable<ActAnimation> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        // Built with the parameterless constructor, so any setup that depends on
                        // saved values has to wait for OnAfterDataLoad below.
                        ActAnimation value = new ActAnimation();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs after data, index and dataGUI are all assigned, so the hook sees
                        // the restored values; moving it earlier would run it on defaults.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActBind nodes, with the same index, data and dataGUI entry layout as the
            /// ActAnimation holder.
            /// </summary>
            [System.Serializable]
            public class DataList_ActBind
            {
                public const string name = "ActBind";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActBind.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Adds one entry per call; the ActBind passed in is not kept, only its data and
                /// dataGUI.
                /// </summary>
                public void AddData(int index, ActBind inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActBind> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActBind value = new ActBind();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Called only after the three assignments above, so the rebuilt ActBind
                        // loads from the saved values.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActBody nodes; SetWriteData(5, aBody) adds an entry with index 5 here.
            /// </summary>
            [System.Serializable]
            public class DataList_ActBody
            {
                public const string name = "ActBody";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActBody.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends in call order, with no check for repeated indexes.
                /// </summary>
                public void AddData(int index, ActBody inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActBody> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        // A new ActBody for each entry, so changes to one rebuilt node never touch
                        // the saved entry list.
                        ActBody value = new ActBody();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActBTObj_SetRandom nodes, filled by the second test in the write chain.
            /// </summary>
            [System.Serializable]
            public class DataList_ActBTObj_SetRandom
            {
                public const string name = "ActBTObj_SetRandom";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActBTObj_SetRandom.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Records the node's data and dataGUI against the caller's index.
                /// </summary>
                public void AddData(int index, ActBTObj_SetRandom inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActBTObj_SetRandom> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActBTObj_SetRandom value = new ActBTObj_SetRandom();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // The load hook runs per node as it is yielded, before
                        // CreateDictionaryIndex2Node adds that node.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActCatapult nodes; empty entries lists load as zero nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActCatapult
            {
                public const string name = "ActCatapult";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    /// <summary>
                    /// Restored into indexSeriealized, so this value must match what other code
                    /// uses to look the node up.
                    /// </summary>
                    public int index;
                    public ActCatapult.Data data;
                    public Node.DataGUI dataGUI;
                }

                public void AddData(int index, ActCatapult inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActCatapult> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActCatapult value = new ActCatapult();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs once per entry on every enumeration, so a second rebuild runs it
                        // again on new instances.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActChangeScene nodes, serialized as part of the enclosing
            /// SerializableData.
            /// </summary>
            [System.Serializable]
            public class DataList_ActChangeScene
            {
                public const string name = "ActChangeScene";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActChangeScene.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends; the dataList order matches the order of SetWriteData calls for this
                /// type.
                /// </summary>
                public void AddData(int index, ActChangeScene inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActChangeScene> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActChangeScene value = new ActChangeScene();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs after data and index are set, so it has the saved
                        // ActChangeScene.Data to work from.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActChangeSortingLayer nodes, separate from the ActSortingLayer holder.
            /// </summary>
            [System.Serializable]
            public class DataList_ActChangeSortingLayer
            {
                public const string name = "ActChangeSortingLayer";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActChangeSortingLayer.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Adds one entry; an index of 0 or a negative index is stored like any other
                /// value.
                /// </summary>
                public void AddData(int index, ActChangeSortingLayer inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActChangeSortingLayer> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        // Each entry gets its own new instance, e.g. two entries yield two
                        // distinct ActChangeSortingLayer nodes.
                        ActChangeSortingLayer value = new ActChangeSortingLayer();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActCollider nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActCollider
            {
                public const string name = "ActCollider";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActCollider.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends the collider node's data and GUI data under the given index.
                /// </summary>
                public void AddData(int index, ActCollider inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActCollider> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActCollider value = new ActCollider();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // The hook runs only after all saved fields are back on the node.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActDamaged nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActDamaged
            {
                public const string name = "ActDamaged";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActDamaged.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// One entry per call; calling it again with the same node stores a second copy.
                /// </summary>
                public void AddData(int index, ActDamaged inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActDamaged> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActDamaged value = new ActDamaged();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs before the yield, so CreateDictionaryIndex2Node receives a node
                        // that is already loaded.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActDelegate nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActDelegate
            {
                public const string name = "ActDelegate";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActDelegate.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Only the data and dataGUI fields are recorded for the delegate node.
                /// </summary>
                public void AddData(int index, ActDelegate inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActDelegate> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActDelegate value = new ActDelegate();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs after all restored fields are set, matching every other holder's
                        // order.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActDestroy nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActDestroy
            {
                public const string name = "ActDestroy";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActDestroy.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends with the caller's index; the index is not validated here.
                /// </summary>
                public void AddData(int index, ActDestroy inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActDestroy> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        // A new ActDestroy per saved entry; the written node object is not reused.
                        ActDestroy value = new ActDestroy();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActDirection nodes; only nodes that fail the ActDirectWeapon test reach
            /// it.
            /// </summary>
            [System.Serializable]
            public class DataList_ActDirection
            {
                public const string name = "ActDirection";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActDirection.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends the direction node's saved fields.
                /// </summary>
                public void AddData(int index, ActDirection inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActDirection> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActDirection value = new ActDirection();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Called last, once data, index and dataGUI are on the node.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActDirectWeapon nodes; its test runs before ActDirection's when writing.
            /// </summary>
            [System.Serializable]
            public class DataList_ActDirectWeapon
            {
                public const string name = "ActDirectWeapon";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActDirectWeapon.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Adds one entry for the weapon node under the given index.
                /// </summary>
                public void AddData(int index, ActDirectWeapon inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActDirectWeapon> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActDirectWeapon value = new ActDirectWeapon();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs with the restored data already assigned.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActEat nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActEat
            {
                public const string name = "ActEat";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActEat.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends; e.g. writing indexes 1 and 6 leaves entries [1, 6] in that order.
                /// </summary>
                public void AddData(int index, ActEat inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActEat> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActEat value = new ActEat();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // The hook sees indexSeriealized already set to the saved index.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActGet_FromCollision nodes; its write test follows ActGetObject's.
            /// </summary>
            [System.Serializable]
            public class DataList_ActGet_FromCollision
            {
                public const string name = "ActGet_FromCollision";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActGet_FromCollision.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Records this node type's data and dataGUI with the caller's index.
                /// </summary>
                public void AddData(int index, ActGet_FromCollision inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActGet_FromCollision> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActGet_FromCollision value = new ActGet_FromCollision();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Called once per yielded node, after its saved state is restored.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActGetObject nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActGetObject
            {
                public const string name = "ActGetObject";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActGetObject.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends in call order; nothing here sorts by index.
                /// </summary>
                public void AddData(int index, ActGetObject inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActGetObject> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActGetObject value = new ActGetObject();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs after the restore, before the node is handed to the caller.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActInputForBind nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActInputForBind
            {
                public const string name = "ActInputForBind";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActInputForBind.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Adds the node's saved fields under the given index.
                /// </summary>
                public void AddData(int index, ActInputForBind inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActInputForBind> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActInputForBind value = new ActInputForBind();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Every rebuilt ActInputForBind passes through this hook before it is
                        // yielded.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActInstantiate nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActInstantiate
            {
                public const string name = "ActInstantiate";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActInstantiate.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// One entry per call; e.g. index 9 is stored as 9 and later becomes key 9.
                /// </summary>
                public void AddData(int index, ActInstantiate inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActInstantiate> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActInstantiate value = new ActInstantiate();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs only after all three saved values are assigned.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActInvalidDamageFlag nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActInvalidDamageFlag
            {
                public const string name = "ActInvalidDamageFlag";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActInvalidDamageFlag.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends the node's data and GUI data.
                /// </summary>
                public void AddData(int index, ActInvalidDamageFlag inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActInvalidDamageFlag> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActInvalidDamageFlag value = new ActInvalidDamageFlag();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // The load hook runs on the restored node, not on defaults.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActJump nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActJump
            {
                public const string name = "ActJump";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActJump.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Stores the index as given; uniqueness is checked only later, by Dictionary.Add.
                /// </summary>
                public void AddData(int index, ActJump inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActJump> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        // A new ActJump per entry; nodes from separate rebuilds are separate
                        // objects.
                        ActJump value = new ActJump();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActKinematic nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActKinematic
            {
                public const string name = "ActKinematic";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActKinematic.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Adds one entry holding the kinematic node's saved fields.
                /// </summary>
                public void AddData(int index, ActKinematic inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActKinematic> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActKinematic value = new ActKinematic();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs after restore, as in every holder.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActMove nodes, the first of the three move-related types in the write
            /// chain.
            /// </summary>
            [System.Serializable]
            public class DataList_ActMove
            {
                public const string name = "ActMove";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActMove.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends this node's data with the caller's index.
                /// </summary>
                public void AddData(int index, ActMove inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActMove> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActMove value = new ActMove();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // The hook gets a node whose data is already the saved ActMove.Data.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActMoveInpassible nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActMoveInpassible
            {
                public const string name = "ActMoveInpassible";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActMoveInpassible.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends; duplicate indexes are not rejected here.
                /// </summary>
                public void AddData(int index, ActMoveInpassible inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActMoveInpassible> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActMoveInpassible value = new ActMoveInpassible();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs after the restore, before the yield.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActMoveObject nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActMoveObject
            {
                public const string name = "ActMoveObject";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActMoveObject.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Records data and dataGUI for the node under the given index.
                /// </summary>
                public void AddData(int index, ActMoveObject inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActMoveObject> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActMoveObject value = new ActMoveObject();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Called once per entry on each enumeration.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActPlaySound nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActPlaySound
            {
                public const string name = "ActPlaySound";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActPlaySound.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Adds one entry per call in call order.
                /// </summary>
                public void AddData(int index, ActPlaySound inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActPlaySound> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActPlaySound value = new ActPlaySound();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs on the restored node before it is returned.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActRenderer nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActRenderer
            {
                public const string name = "ActRenderer";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActRenderer.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends the renderer node's saved fields.
                /// </summary>
                public void AddData(int index, ActRenderer inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActRenderer> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActRenderer value = new ActRenderer();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Hook after restore; the node already holds its saved index.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActSetActive nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActSetActive
            {
                public const string name = "ActSetActive";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActSetActive.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Stores the index unchanged, e.g. 4 stays 4 and later becomes key 4.
                /// </summary>
                public void AddData(int index, ActSetActive inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActSetActive> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActSetActive value = new ActSetActive();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs after all saved fields are set.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActSetParameter nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActSetParameter
            {
                public const string name = "ActSetParameter";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActSetParameter.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Adds one entry; the node object passed in is not kept.
                /// </summary>
                public void AddData(int index, ActSetParameter inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActSetParameter> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActSetParameter value = new ActSetParameter();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // The hook runs on each rebuilt node before it is yielded.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActSetSaveFlag nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActSetSaveFlag
            {
                public const string name = "ActSetSaveFlag";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActSetSaveFlag.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends data and dataGUI with the caller's index.
                /// </summary>
                public void AddData(int index, ActSetSaveFlag inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActSetSaveFlag> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActSetSaveFlag value = new ActSetSaveFlag();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs with the saved data in place.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActShakeCamera nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActShakeCamera
            {
                public const string name = "ActShakeCamera";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActShakeCamera.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// One entry per call; repeated calls append repeated entries.
                /// </summary>
                public void AddData(int index, ActShakeCamera inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActShakeCamera> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActShakeCamera value = new ActShakeCamera();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Called after the restore, for every entry.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActSortingLayer nodes, reached only after the ActChangeSortingLayer test
            /// fails.
            /// </summary>
            [System.Serializable]
            public class DataList_ActSortingLayer
            {
                public const string name = "ActSortingLayer";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActSortingLayer.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Records the node's saved fields under the given index.
                /// </summary>
                public void AddData(int index, ActSortingLayer inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActSortingLayer> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActSortingLayer value = new ActSortingLayer();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // The hook sees the restored data, index and dataGUI.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActSoundFadeout nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActSoundFadeout
            {
                public const string name = "ActSoundFadeout";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActSoundFadeout.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends; nothing here checks the node's state.
                /// </summary>
                public void AddData(int index, ActSoundFadeout inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActSoundFadeout> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActSoundFadeout value = new ActSoundFadeout();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs after the restore.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActTimer nodes; SetWriteData(12, aTimer) adds index 12 here.
            /// </summary>
            [System.Serializable]
            public class DataList_ActTimer
            {
                public const string name = "ActTimer";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActTimer.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Adds the timer node's data and GUI data.
                /// </summary>
                public void AddData(int index, ActTimer inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActTimer> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActTimer value = new ActTimer();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs on the restored timer node before it is yielded.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for ActUpdateValue nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_ActUpdateValue
            {
                public const string name = "ActUpdateValue";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public ActUpdateValue.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends one entry with the caller's index.
                /// </summary>
                public void AddData(int index, ActUpdateValue inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<ActUpdateValue> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        ActUpdateValue value = new ActUpdateValue();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Called after the restore, before the yield.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Conditional_AdditiveStatus nodes, the first conditional type in both
            /// chains.
            /// </summary>
            [System.Serializable]
            public class DataList_Conditional_AdditiveStatus
            {
                public const string name = "Conditional_AdditiveStatus";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Conditional_AdditiveStatus.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Records the conditional's data and dataGUI under the given index.
                /// </summary>
                public void AddData(int index, Conditional_AdditiveStatus inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Conditional_AdditiveStatus> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Conditional_AdditiveStatus value = new Conditional_AdditiveStatus();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs after all saved fields are back on the node.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Conditional_AnimationName nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Conditional_AnimationName
            {
                public const string name = "Conditional_AnimationName";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Conditional_AnimationName.Data data;
                    public Node.DataGUI dataGUI;
                }
                /// <summary>
                /// Appends; the order of entries follows the order of the calls.
                /// </summary>
                public void AddData(int index, Conditional_AnimationName inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Conditional_AnimationName> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Conditional_AnimationName value = new Conditional_AnimationName();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // The hook runs on the restored conditional.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Conditional_Collision nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Conditional_Collision
            {
                public const string name = "Conditional_Collision";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Conditional_Collision.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// One entry per call; the node itself is not stored.
                /// </summary>
                public void AddData(int index, Conditional_Collision inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Conditional_Collision> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Conditional_Collision value = new Conditional_Collision();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs once the saved data, index and dataGUI are set.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Conditional_Distance nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Conditional_Distance
            {
                public const string name = "Conditional_Distance";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Conditional_Distance.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends with the caller's index, which must be unique across all holders.
                /// </summary>
                public void AddData(int index, Conditional_Distance inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Conditional_Distance> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Conditional_Distance value = new Conditional_Distance();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs after restore, before the node reaches the dictionary.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Conditional_Getter nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Conditional_Getter
            {
                public const string name = "Conditional_Getter";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Conditional_Getter.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Adds the getter conditional's saved fields.
                /// </summary>
                public void AddData(int index, Conditional_Getter inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Conditional_Getter> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Conditional_Getter value = new Conditional_Getter();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs on the rebuilt node with its saved values in place.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Conditional_GroundChekcer nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Conditional_GroundChekcer
            {
                public const string name = "Conditional_GroundChekcer";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Conditional_GroundChekcer.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends data and GUI data under the given index.
                /// </summary>
                public void AddData(int index, Conditional_GroundChekcer inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Conditional_GroundChekcer> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Conditional_GroundChekcer value = new Conditional_GroundChekcer();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Called after the restore, as in every holder.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Conditional_HP nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Conditional_HP
            {
                public const string name = "Conditional_HP";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Conditional_HP.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// One entry per call; e.g. index 8 is stored as 8.
                /// </summary>
                public void AddData(int index, Conditional_HP inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Conditional_HP> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Conditional_HP value = new Conditional_HP();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs with data and indexSeriealized already restored.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Conditional_Label nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Conditional_Label
            {
                public const string name = "Conditional_Label";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Conditional_Label.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends the label conditional's saved fields.
                /// </summary>
                public void AddData(int index, Conditional_Label inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Conditional_Label> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Conditional_Label value = new Conditional_Label();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // The hook runs on each restored node.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Conditional_ManyCollision nodes, reached only after the
            /// Conditional_Collision test fails.
            /// </summary>
            [System.Serializable]
            public class DataList_Conditional_ManyCollision
            {
                public const string name = "Conditional_ManyCollision";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Conditional_ManyCollision.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Adds one entry with the caller's index.
                /// </summary>
                public void AddData(int index, Conditional_ManyCollision inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Conditional_ManyCollision> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Conditional_ManyCollision value = new Conditional_ManyCollision();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs after the three restoring assignments.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Conditional_NumericLabelCheck nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Conditional_NumericLabelCheck
            {
                public const string name = "Conditional_NumericLabelCheck";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Conditional_NumericLabelCheck.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends; the index is not checked against other holders here.
                /// </summary>
                public void AddData(int index, Conditional_NumericLabelCheck inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Conditional_NumericLabelCheck> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Conditional_NumericLabelCheck value = new Conditional_NumericLabelCheck();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Called on the restored node before the yield.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Conditional_ObjectDistance nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Conditional_ObjectDistance
            {
                public const string name = "Conditional_ObjectDistance";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Conditional_ObjectDistance.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Records data and dataGUI under the given index.
                /// </summary>
                public void AddData(int index, Conditional_ObjectDistance inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Conditional_ObjectDistance> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Conditional_ObjectDistance value = new Conditional_ObjectDistance();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs after restore.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Conditional_Random nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Conditional_Random
            {
                public const string name = "Conditional_Random";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Conditional_Random.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends one entry per call.
                /// </summary>
                public void AddData(int index, Conditional_Random inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Conditional_Random> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Conditional_Random value = new Conditional_Random();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // The hook runs on a new Conditional_Random whose saved data is already
                        // set.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Conditional_SaveFlag nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Conditional_SaveFlag
            {
                public const string name = "Conditional_SaveFlag";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Conditional_SaveFlag.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Adds the node's data and GUI data.
                /// </summary>
                public void AddData(int index, Conditional_SaveFlag inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Conditional_SaveFlag> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Conditional_SaveFlag value = new Conditional_SaveFlag();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs after all saved values are assigned.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Conditional_SimpleReturn nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Conditional_SimpleReturn
            {
                public const string name = "Conditional_SimpleReturn";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Conditional_SimpleReturn.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends with the caller's index.
                /// </summary>
                public void AddData(int index, Conditional_SimpleReturn inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Conditional_SimpleReturn> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Conditional_SimpleReturn value = new Conditional_SimpleReturn();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Called once per entry on each enumeration.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Conditional_Status nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Conditional_Status
            {
                public const string name = "Conditional_Status";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Conditional_Status.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// One entry per call, in call order.
                /// </summary>
                public void AddData(int index, Conditional_Status inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Conditional_Status> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Conditional_Status value = new Conditional_Status();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs on the restored status conditional.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Conditional_Value nodes, the last conditional type in the write chain.
            /// </summary>
            [System.Serializable]
            public class DataList_Conditional_Value
            {
                public const string name = "Conditional_Value";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Conditional_Value.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends the node's saved fields.
                /// </summary>
                public void AddData(int index, Conditional_Value inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Conditional_Value> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Conditional_Value value = new Conditional_Value();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs after restore, before the yield.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Decorator_ChangeReturnValue nodes; its test runs before
            /// Decorator_ReturnValue's.
            /// </summary>
            [System.Serializable]
            public class DataList_Decorator_ChangeReturnValue
            {
                public const string name = "Decorator_ChangeReturnValue";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Decorator_ChangeReturnValue.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Records data and dataGUI under the given index.
                /// </summary>
                public void AddData(int index, Decorator_ChangeReturnValue inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Decorator_ChangeReturnValue> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Decorator_ChangeReturnValue value = new Decorator_ChangeReturnValue();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // The hook runs on the restored decorator.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Decorator_Limit nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Decorator_Limit
            {
                public const string name = "Decorator_Limit";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Decorator_Limit.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends one entry; a second write of the same node duplicates it.
                /// </summary>
                public void AddData(int index, Decorator_Limit inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Decorator_Limit> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Decorator_Limit value = new Decorator_Limit();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs after data, index and dataGUI are set.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Decorator_Repeater nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Decorator_Repeater
            {
                public const string name = "Decorator_Repeater";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Decorator_Repeater.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Adds the repeater's saved fields with the caller's index.
                /// </summary>
                public void AddData(int index, Decorator_Repeater inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Decorator_Repeater> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Decorator_Repeater value = new Decorator_Repeater();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Called on each rebuilt repeater before it is yielded.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Decorator_ReturnValue nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Decorator_ReturnValue
            {
                public const string name = "Decorator_ReturnValue";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Decorator_ReturnValue.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends in call order.
                /// </summary>
                public void AddData(int index, Decorator_ReturnValue inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Decorator_ReturnValue> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Decorator_ReturnValue value = new Decorator_ReturnValue();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs after the restore.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for MultiExection nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_MultiExection
            {
                public const string name = "MultiExection";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public MultiExection.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Records data and dataGUI for the node under the given index.
                /// </summary>
                public void AddData(int index, MultiExection inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<MultiExection> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        MultiExection value = new MultiExection();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs on the restored node before the yield.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Root nodes; its entries share the index space with every other holder.
            /// </summary>
            [System.Serializable]
            public class DataList_Root
            {
                public const string name = "Root";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Root.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends the root's data; nothing stops more than one root from being stored.
                /// </summary>
                public void AddData(int index, Root inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Root> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Root value = new Root();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // The hook runs on the rebuilt root after its saved fields are set.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Selector nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Selector
            {
                public const string name = "Selector";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Selector.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Adds one entry with the caller's index.
                /// </summary>
                public void AddData(int index, Selector inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Selector> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Selector value = new Selector();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs after restore, as in every holder.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Selector_From1 nodes, reached only after the Selector test fails.
            /// </summary>
            [System.Serializable]
            public class DataList_Selector_From1
            {
                public const string name = "Selector_From1";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Selector_From1.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends the node's saved fields.
                /// </summary>
                public void AddData(int index, Selector_From1 inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Selector_From1> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Selector_From1 value = new Selector_From1();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Called on the restored node before it is yielded.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Sequence nodes; SetWriteData(7, aSequence) adds index 7 here.
            /// </summary>
            [System.Serializable]
            public class DataList_Sequence
            {
                public const string name = "Sequence";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Sequence.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends one entry in call order.
                /// </summary>
                public void AddData(int index, Sequence inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Sequence> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Sequence value = new Sequence();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs with the saved Sequence.Data already assigned.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Special_AutoMove nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Special_AutoMove
            {
                public const string name = "Special_AutoMove";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Special_AutoMove.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Records data and dataGUI under the given index.
                /// </summary>
                public void AddData(int index, Special_AutoMove inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Special_AutoMove> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Special_AutoMove value = new Special_AutoMove();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs after the restore.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Special_ManyActive nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Special_ManyActive
            {
                public const string name = "Special_ManyActive";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Special_ManyActive.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends one entry per call.
                /// </summary>
                public void AddData(int index, Special_ManyActive inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Special_ManyActive> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Special_ManyActive value = new Special_ManyActive();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Called on each rebuilt node before the yield.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Special_ManyInstantiate nodes.
            /// </summary>
            [System.Serializable]
            public class DataList_Special_ManyInstantiate
            {
                public const string name = "Special_ManyInstantiate";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Special_ManyInstantiate.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Adds the node's saved fields with the caller's index.
                /// </summary>
                public void AddData(int index, Special_ManyInstantiate inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Special_ManyInstantiate> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Special_ManyInstantiate value = new Special_ManyInstantiate();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // Runs after all saved fields are back on the node.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }

            /// <summary>
            /// Holder for Utility_TreeContainer nodes, the last type in both the write chain and
            /// the rebuild order.
            /// </summary>
            [System.Serializable]
            public class DataList_Utility_TreeContainer
            {
                public const string name = "Utility_TreeContainer";
                public List<Data> dataList = new List<Data>();
                [System.Serializable]
                public class Data
                {
                    public int index;
                    public Utility_TreeContainer.Data data;
                    public Node.DataGUI dataGUI;
                }

                /// <summary>
                /// Appends one entry; the container node itself is not kept, only its data and
                /// dataGUI.
                /// </summary>
                public void AddData(int index, Utility_TreeContainer inData)
                {
                    Data data = new Data();
                    data.index = index;
                    data.data = inData.data;
                    data.dataGUI = inData.dataGUI;
                    dataList.Add(data);
                }

                public System.Collections.Generic.IEnumerable<Utility_TreeContainer> GenerateAll()
                {
                    foreach (var item in dataList)
                    {
                        Utility_TreeContainer value = new Utility_TreeContainer();
                        value.data = item.data;
                        value.indexSeriealized = item.index;
                        value.dataGUI = item.dataGUI;
                        // The last load hook in a full rebuild; it runs on the restored container
                        // before the final yield.
                        value.OnAfterDataLoad();
                        yield return value;
                    }
                }
            }
        }
    }
}
