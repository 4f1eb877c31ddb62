/*
 * Turns arrow key presses into queued directions and passes at most one per frame to the
 * PlayerController on the same GameObject. Queuing keeps quick presses in order instead of letting
 * the last one win, since each accepted turn steps the snake at once.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class PlayerInput : MonoBehaviour
{
    PlayerController pc;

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

        if (keyinQueue.Count > 0)
            SetMovement();
    }

    void SetMovement()
    {
        // Peek then Dequeue hands over the oldest press; it is removed even when the controller
        // rejects it as a reversal or repeat.
        pc.SetInputDirection(keyinQueue.Peek());
        keyinQueue.Dequeue();
    }

    void GetKeyInput()
    {
        // Keys pressed in the same frame are queued in this order: left, right, up, down.
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            keyinQueue.Enqueue(PlayerDirection.LEFT);
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            keyinQueue.Enqueue(PlayerDirection.RIGHT);
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            keyinQueue.Enqueue(PlayerDirection.UP);
        }

        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            keyinQueue.Enqueue(PlayerDirection.DOWN);
        }
    }
}
