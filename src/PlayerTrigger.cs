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
        // This compares against the literal "APPLE", not the constants in Tag.
        if (other.tag == "APPLE")
        {
            Debug.Log("hit apple!");
            pc.grow(true);
            // The apple is hidden, not destroyed.
            other.gameObject.SetActive(false);
        }
        
        if (other.tag == "WALL" || other.tag == "BOMB")
        {
            Debug.Log("hit wall!");
            
        }
            

    }
}
