/*
 * Declares an empty MonoBehaviour in the ARPG_Sequence namespace with no members.
 */
using UnityEngine;

namespace ARPG_Sequence
{
    public class SequenceGame : MonoBehaviour
    {
    }
}
