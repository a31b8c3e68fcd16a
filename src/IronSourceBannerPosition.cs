/*
 * Banner placement enum with fixed numeric values: top is 1 and bottom is 2.
 */
using UnityEngine;

public enum IronSourceBannerPosition
{
    TOP = 1,
    BOTTOM = 2
}
