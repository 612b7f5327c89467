/*
 * Exposes an inspector-assigned UI_Canvas reference and has no behaviour of its own.
 */
using ARPG_UI;
using UnityEngine;

public class TI_UI_Canvas : MonoBehaviour
{
    public UI_Canvas uiCanvas;
}
