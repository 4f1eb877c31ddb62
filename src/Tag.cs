using UnityEngine;

public class Tag
{
    /// <summary>
    /// These values differ in case and wording from the literals PlayerTrigger compares against.
    /// </summary>
    public static string WALL = "Wall";
    public static string FRUIT = "Fruit";
    public static string BOMB = "Bomb";
    public static string TAIL = "Tail";
}
