using System.Collections.Generic;

using UnityEngine;
using Xunit;

// One class: the engine's state (keys, time, standard output) is static.
public class SnakeTests
{
    // One cell along each heading, in PlayerDirection's order.
    static Vector3[] cells = {
        new Vector3(-Metrics.NODE, 0f, 0f),
        new Vector3(0f, 0f, Metrics.NODE),
        new Vector3(Metrics.NODE, 0f, 0f),
        new Vector3(0f, 0f, -Metrics.NODE)
    };

    static List<Vector3> Nodes(Scene scene)
    {
        List<Vector3> nodes = new List<Vector3>();
        foreach (Transform node in scene.snake.transform)
            nodes.Add(node.position);
        return nodes;
    }

    [Fact]
    public void StartLaysTheBodyBehindTheHead()
    {
        Scene scene = new Scene();
        List<Vector3> nodes = Nodes(scene);
        Vector3 cell = cells[(int)scene.controller.direction];

        Assert.Equal(nodes[0] - cell, nodes[1]);
        Assert.Equal(nodes[0] - cell - cell, nodes[2]);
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

        scene.Frame();

        Assert.Equal(new List<Vector3> { before[0] + cell, before[0], before[1] }, Nodes(scene));
        Assert.Equal(body + cell, scene.snake.transform.position);
    }
}
