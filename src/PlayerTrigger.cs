/*
 * Handles trigger hits for a snake part: a fruit tells the parent PlayerController to grow on its
 * next step and hides the fruit, while wall and bomb hits are only logged.
 */
using UnityEngine;

public class PlayerTrigger : MonoBehaviour
{
    PlayerController pc;

    void Awake()
    {
        pc = GetComponentInParent<PlayerController>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == Tag.FRUIT)
        {
            Debug.Log("hit apple!");
            pc.grow(true);
            other.gameObject.SetActive(false);
        }
        
        if (other.tag == Tag.WALL || other.tag == Tag.BOMB)
        {
            Debug.Log("hit wall!");
            
        }
            

    }
}
