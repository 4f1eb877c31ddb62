/*
 * Moves a snake made of child rigidbodies on a fixed step grid. Update adds frame time and raises
 * canMove every movementFrequency seconds. FixedUpdate clears the flag and calls Move, so each
 * raised flag gives at most one timed step. Move shifts the head by one step and passes each
 * node's old position to the node behind it, then adds a tail if grow asked for one. Awake must
 * set tr before InitSnakeBod reads the children, and InitSnakeBod must run before InitPlayer
 * positions them.
 */
using System.Collections.Generic;

using UnityEngine;

public enum PlayerDirection { LEFT, UP, RIGHT, DOWN, COUNT }
public class PlayerController : MonoBehaviour
{
    public PlayerDirection direction;
    public GameObject tailPrefeb;

    List<Rigidbody> nodes;
    Rigidbody mainBody;
    Rigidbody headBody;

    Transform tr;

    public bool createNodeAtTail;
    bool canMove;

    List<Vector3> deltaPostion;

    float counter;

    float moveRate = 0.1f;
    float movementFrequency = 0.1f;
    float stepLength = 2f;

    void Awake()
    {
        tr = transform;
        mainBody = GetComponent<Rigidbody>();
        InitSnakeBod();

        InitPlayer();

        // There is one offset per direction, in enum order LEFT, UP, RIGHT, DOWN, so
        // (int)direction indexes it; COUNT has no entry.
        deltaPostion = new List<Vector3> {
            new Vector3(-stepLength, 0f, 0f),
            new Vector3(-0f, 0f, stepLength),
            new Vector3(stepLength, 0f, 0f),
            new Vector3(0f, 0f, -stepLength)
        };
    }

    internal void SetInputDirection(PlayerDirection dir)
    {
        // Rejects the exact reverse of the current heading and a repeat of it: heading RIGHT, LEFT
        // and RIGHT are ignored while UP or DOWN turn.
        if (
            (dir == PlayerDirection.LEFT && direction == PlayerDirection.RIGHT) ||
            (dir == PlayerDirection.RIGHT && direction == PlayerDirection.LEFT) ||
            (dir == PlayerDirection.UP && direction == PlayerDirection.DOWN) ||
            (dir == PlayerDirection.DOWN && direction == PlayerDirection.UP) ||
            dir == direction
            )
            return;

        direction = dir;
        canMove = false;
        // A turn steps at once and takes the place of a timed step that is due, so the next
        // FixedUpdate does not move a second time.
        Move();
    }

    internal void grow(bool b)
    {
        createNodeAtTail = b;
    }

    // Update is called once per frame
    void Update()
    {
        CheckMovementFrequency();
    }

    void FixedUpdate()
    {
        if (canMove)
        {
            canMove = false;
            Move();
        }
    }
    void CheckMovementFrequency()
    {
        counter += Time.deltaTime;

        // Resetting to zero rather than subtracting drops any time past the threshold, so steps
        // come slightly later than every 0.1 s.
        if (counter >= movementFrequency)
        {
            counter = 0f;
            canMove = true;
        }
    }

    void Move()
    {
        Vector3 nextPosition = deltaPostion[(int)direction];

        // The head's old position is saved before it moves, and the loop hands it to nodes[1] and
        // each node's old position to the next; heading RIGHT with head, node1 and node2 at x=0,
        // -2, -4, they are assigned x=2, 0, -2.
        Vector3 pulledPosition = headBody.position;

        mainBody.position += nextPosition;
        headBody.position += nextPosition;

        for (int i = 1; i < nodes.Count; i++)
        {
            Vector3 newPosition = nodes[i].position;
            nodes[i].position = pulledPosition;
            pulledPosition = newPosition;
        }

        // The new tail starts on the last node's spot; on the next Move it is handed that same
        // spot, so it stays while the others advance and the snake grows by one.
        if (createNodeAtTail)
        {
            createNodeAtTail = false;
            GameObject tail = Instantiate(tailPrefeb, nodes[nodes.Count - 1].position, Quaternion.identity);
            tail.transform.SetParent(transform, true);
            nodes.Add(tail.GetComponent<Rigidbody>());
        }
    }
    void InitPlayer()
    {
        // Set Direction..
        SetDirectionRandom();

        // Lines up nodes 1 and 2 behind the head, opposite the heading, spaced Metrics.NODE apart,
        // which equals stepLength so later steps stay on the same grid.
        switch (direction)
        {
            case PlayerDirection.RIGHT:
                nodes[1].position = nodes[0].position - new Vector3(Metrics.NODE, 0f, 0f);
                nodes[2].position = nodes[0].position - new Vector3((Metrics.NODE) * 2f, 0f, 0f);
                break;
            case PlayerDirection.LEFT:
                nodes[1].position = nodes[0].position + new Vector3(Metrics.NODE, 0f, 0f);
                nodes[2].position = nodes[0].position + new Vector3((Metrics.NODE) * 2f, 0f, 0f);
                break;
            case PlayerDirection.UP:
                nodes[1].position = nodes[0].position - new Vector3(0f, 0f, Metrics.NODE);
                nodes[2].position = nodes[0].position - new Vector3(0f, 0f, ((Metrics.NODE) * 2f));
                break;
            case PlayerDirection.DOWN:
                nodes[1].position = nodes[0].position + new Vector3(0f, 0f, Metrics.NODE);
                nodes[2].position = nodes[0].position + new Vector3(0f, 0f, (Metrics.NODE) * 2f);
                break;
        }

        ShowSnake();
    }

    void ShowSnake()
    {
        // Every child of this transform must have a MeshRenderer, or GetComponent returns null and
        // the assignment throws.
        foreach (Transform child in tr)
        {
            child.GetComponent<MeshRenderer>().enabled = true;
        }
    }

    void SetDirectionRandom()
    {
        // Random.Range with int arguments excludes the upper bound, so this picks 0 to 3 and never
        // COUNT.
        direction = (PlayerDirection)Random.Range(0, (int)PlayerDirection.COUNT);
    }

    private void InitSnakeBod()
    {
        // The first three children are taken as the head and two body nodes in that order, so the
        // hierarchy must have at least three children.
        nodes = new List<Rigidbody> {
            tr.GetChild(0).GetComponent<Rigidbody>(),
            tr.GetChild(1).GetComponent<Rigidbody>(),
            tr.GetChild(2).GetComponent<Rigidbody>()
        };
        headBody = nodes[0];
    }
}
