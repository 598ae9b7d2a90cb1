/*
 * A trigger that, when the player enters it, becomes the respawn point used by the spike and lava
 * hazards.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    BoxCollider2D CheckpointCollider2D;

    private void Awake()
    {
        CheckpointCollider2D = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Player"))
        {
            SpikeDeath.instance.respawnPoint = this.gameObject;
            // Turning off the collider means each checkpoint claims the respawn point only once.
            CheckpointCollider2D.enabled = false;
        }
    }

}
