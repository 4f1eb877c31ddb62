using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class PlayerInput : MonoBehaviour
{
    PlayerController pc;

    /// <summary>
    /// Presses are buffered in a queue, so several keys in one frame are each applied, one per
    /// frame.
    /// </summary>
    Queue<PlayerDirection> keyinQueue;

    void Awake()
    {
        pc = GetComponent<PlayerController>();
        keyinQueue = new Queue<PlayerDirection>();
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        GetKeyInput();

        // Only one queued direction is applied per Update. Rejected ones are still removed from
        // the queue.
        if (keyinQueue.Count > 0)
            SetMovement();
    }

    void SetMovement()
    {
        pc.SetInputDirection(keyinQueue.Peek());
        keyinQueue.Dequeue();
    }

    void GetKeyInput()
    {
        PlayerDirection dir;
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            dir = PlayerDirection.LEFT;
            keyinQueue.Enqueue(dir);
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            dir = PlayerDirection.RIGHT;
            keyinQueue.Enqueue(dir);
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            dir = PlayerDirection.UP;
            keyinQueue.Enqueue(dir);
        }

        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            dir = PlayerDirection.DOWN;
            keyinQueue.Enqueue(dir);
        }
    }
}
