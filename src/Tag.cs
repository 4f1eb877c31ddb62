/*
 * String constants for Unity tags, compared against collider tags.
 */
using UnityEngine;

public class Tag
{
    public static string WALL = "Wall";
    public static string FRUIT = "Fruit";
    public static string BOMB = "Bomb";
    public static string TAIL = "Tail";
}
