/*
 * Runs a Scene frame by frame and checks the snake's node positions, heading, length and printed
 * output. Every test builds its own Scene, but Frame writes the keys and time into static engine
 * fields, and one test also swaps Console.Out, so the tests share that state. Expected positions
 * are built from the cells table, indexed by the heading's enum value. Keys are made by casting a
 * PlayerDirection to KeyCode, so both rely on the two enums sharing one order.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using Xunit;

// One class: the engine's state (keys, time, standard output) is static.
public class SnakeTests
{
    // One cell along each heading, in PlayerDirection's order, which is also KeyCode's order of
    // the arrow keys.
    static Vector3[] cells = {
        new Vector3(-Metrics.NODE, 0f, 0f),
        new Vector3(0f, 0f, Metrics.NODE),
        new Vector3(Metrics.NODE, 0f, 0f),
        new Vector3(0f, 0f, -Metrics.NODE)
    };

    /// <summary>
    /// Copies each child position in child order, head first, into a new list; Vector3 is a struct,
    /// so later moves leave the list unchanged and it can be compared with a later call.
    /// </summary>
    static List<Vector3> Nodes(Scene scene)
    {
        List<Vector3> nodes = new List<Vector3>();
        foreach (Transform node in scene.snake.transform)
            nodes.Add(node.position);
        return nodes;
    }

    // Puts an item on the cell that the head steps onto next.
    static void PlaceAhead(Scene scene, GameObject item)
    {
        // The offset is chosen by casting the heading to an index into cells; for instance index 2
        // puts the item one NODE along +x from the head, on the cell it enters in the next frame.
        item.transform.position = scene.head.transform.position + cells[(int)scene.controller.direction];
    }

    [Fact]
    public void StartLaysTheBodyBehindTheHead()
    {
        Scene scene = new Scene();
        List<Vector3> nodes = Nodes(scene);
        Vector3 cell = cells[(int)scene.controller.direction];

        Assert.Equal(nodes[0] - cell, nodes[1]);
        Assert.Equal(nodes[0] - cell - cell, nodes[2]);
        // Scene turns every node's renderer off, so these checks pass only if the start-up code
        // turns them back on.
        foreach (Transform node in scene.snake.transform)
            Assert.True(node.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void TimedStepMovesEveryNodeOneCell()
    {
        Scene scene = new Scene();
        List<Vector3> before = Nodes(scene);
        Vector3 body = scene.snake.transform.position;
        Vector3 cell = cells[(int)scene.controller.direction];

        // With no key pressed the snake still steps: the head gains one cell and each other node
        // takes the old place of the node before it.
        scene.Frame();

        Assert.Equal(new List<Vector3> { before[0] + cell, before[0], before[1] }, Nodes(scene));
        // The snake's root object moves by the same cell as the head.
        Assert.Equal(body + cell, scene.snake.transform.position);
    }

    [Fact]
    public void ApplesMakeTheSnakeGrow()
    {
        Scene scene = new Scene();
        for (int apple = 0; apple < 2; apple++)
        {
            // Items 0 and 1 are the two apples, by the order Scene adds them.
            PlaceAhead(scene, scene.items[apple]);
            scene.Frame();
            Assert.False(scene.items[apple].activeSelf);
            Assert.Equal(3 + apple, Nodes(scene).Count);

            // The growth shows one frame later: with one apple the count goes from 3 to 4 and the
            // new node, tagged as tail, shares its cell with node 2.
            scene.Frame();
            List<Vector3> nodes = Nodes(scene);
            Assert.Equal(4 + apple, nodes.Count);
            Assert.Equal(nodes[2 + apple], nodes[3 + apple]);
            Assert.Equal(Tag.TAIL, scene.snake.transform.GetChild(3 + apple).gameObject.tag);
        }
    }

    [Fact]
    public void WallAndBombAreReported()
    {
        Scene scene = new Scene();
        // Output is captured only for these frames and restored before the asserts, so a failing
        // assert cannot leave Console redirected.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        PlaceAhead(scene, scene.items[2]);
        scene.Frame();
        PlaceAhead(scene, scene.items[3]);
        scene.Frame();
        scene.Frame();
        Console.SetOut(console);

        Assert.Equal(new[] { "hit wall!", "hit wall!" }, output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        Assert.Equal(3, Nodes(scene).Count);
    }

    [Fact]
    public void ArrowKeyTurnsAndStepsOneCell()
    {
        Scene scene = new Scene();
        // With headings ordered left, up, right, down, adding 1 modulo 4 gives a quarter turn, and
        // DOWN (3) wraps to LEFT (0); adding 2 in the next test gives the reversal.
        PlayerDirection turn = (PlayerDirection)(((int)scene.controller.direction + 1) % 4);
        Vector3 head = scene.head.transform.position;

        scene.Frame((KeyCode)turn);

        Assert.Equal(turn, scene.controller.direction);
        Assert.Equal(head + cells[(int)turn], scene.head.transform.position);
    }

    [Fact]
    public void ReversalAndRepeatKeepTheHeading()
    {
        Scene scene = new Scene();
        PlayerDirection heading = scene.controller.direction;
        // The reversed key and the key of the current heading must both leave the heading as it
        // is, while the head still steps one cell along it.
        foreach (PlayerDirection key in new[] { (PlayerDirection)(((int)heading + 2) % 4), heading })
        {
            Vector3 head = scene.head.transform.position;
            scene.Frame((KeyCode)key);
            Assert.Equal(heading, scene.controller.direction);
            Assert.Equal(head + cells[(int)heading], scene.head.transform.position);
        }
    }

    [Fact]
    public void TwoKeysInOneFrameApplyOnePerFrame()
    {
        Scene scene = new Scene();
        // Keys are queued Left, Right, Up, Down: from a vertical heading, Left and then Down both turn.
        if (scene.controller.direction == PlayerDirection.LEFT || scene.controller.direction == PlayerDirection.RIGHT)
            scene.Frame(KeyCode.UpArrow);
        Vector3 head = scene.head.transform.position;

        // Both keys arrive in one frame, but LEFT takes effect now and DOWN only in the next
        // frame, where no key is pressed, so the head ends one cell left and one cell down.
        scene.Frame(KeyCode.DownArrow, KeyCode.LeftArrow);
        Assert.Equal(PlayerDirection.LEFT, scene.controller.direction);
        scene.Frame();
        Assert.Equal(PlayerDirection.DOWN, scene.controller.direction);
        Assert.Equal(head + cells[(int)PlayerDirection.LEFT] + cells[(int)PlayerDirection.DOWN], scene.head.transform.position);
    }
}
