using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Plays the engine's part: builds what the scene would hold and runs its frames. Each line of
/// standard input is one frame of 0.1 s; the KeyCode names on it are the keys that went down.
/// </summary>
public class Scene
{
    public GameObject snake;
    public GameObject head;
    public PlayerController controller;
    // Two apples, a wall and a bomb, off the four lines the snake can start on.
    public List<GameObject> items = new List<GameObject>();

    public Scene()
    {
        snake = new GameObject();
        snake.AddComponent<Rigidbody>();
        for (int i = 0; i < 3; i++)
        {
            GameObject node = new GameObject();
            node.AddComponent<Rigidbody>();
            node.AddComponent<MeshRenderer>().enabled = false;
            node.AddComponent<Collider>();
            node.transform.SetParent(snake.transform, true);
        }
        head = snake.transform.GetChild(0).gameObject;

        controller = snake.AddComponent<PlayerController>();
        snake.AddComponent<PlayerInput>();
        head.AddComponent<PlayerTrigger>();

        controller.tailPrefeb = new GameObject { tag = Tag.TAIL };
        controller.tailPrefeb.AddComponent<Rigidbody>();
        controller.tailPrefeb.AddComponent<MeshRenderer>();

        AddItem(Tag.FRUIT, new Vector3(2f, 0f, 2f));
        AddItem(Tag.FRUIT, new Vector3(-4f, 0f, 6f));
        AddItem(Tag.WALL, new Vector3(6f, 0f, -4f));
        AddItem(Tag.BOMB, new Vector3(-6f, 0f, -2f));

        snake.SendMessage("Awake");
        head.SendMessage("Awake");
    }

    void AddItem(string tag, Vector3 position)
    {
        GameObject item = new GameObject { tag = tag };
        item.transform.position = position;
        item.AddComponent<Collider>();
        items.Add(item);
    }

    public void Frame(params KeyCode[] keys)
    {
        Input.keysDown = keys;
        Time.deltaTime = 0.1f;
        snake.SendMessage("Update");
        snake.SendMessage("FixedUpdate");
        foreach (GameObject item in items)
        {
            if (item.activeSelf && item.transform.position == head.transform.position)
                head.SendMessage("OnTriggerEnter", item.GetComponent<Collider>());
        }
    }

    // The heading, then every node's position, head first.
    public override string ToString()
    {
        string line = controller.direction.ToString();
        foreach (Transform node in snake.transform)
            line += " " + node.position;
        return line;
    }

    static void Main()
    {
        Scene scene = new Scene();
        foreach (GameObject item in scene.items)
            Console.WriteLine(item.tag + " " + item.transform.position);
        Console.WriteLine(scene);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            List<KeyCode> keys = new List<KeyCode>();
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                if (Enum.TryParse(word, out KeyCode key))
                    keys.Add(key);
            }
            scene.Frame(keys.ToArray());
            Console.WriteLine(scene);
        }
    }
}
