/*
 * Grid spacing used when laying out the starting snake body.
 */
using UnityEngine;

public class Metrics
{
    public static float NODE = 2f;
}
