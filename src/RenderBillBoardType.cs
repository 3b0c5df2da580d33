/*
 * Three billboard render modes with implicit values 0, 1 and 2.
 */
using UnityEngine;

public enum RenderBillBoardType
{
    Normal,
    Horizontal,
    Vertical,
}
