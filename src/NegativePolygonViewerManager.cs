/*
 * Holds one shared static flag, show, which starts as true.
 */
using UnityEngine;

public static class NegativePolygonViewerManager
{

    public static bool show = true;
}
