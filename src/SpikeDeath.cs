/*
 * A spike hazard that also holds the shared death state: the sound, the player and the current
 * respawn point, which LavaDeath reads and Checkpoint writes.
 */
using UnityEngine;

public class SpikeDeath : MonoBehaviour
{
    public static SpikeDeath instance;
    public AudioSource popSound;
    public GameObject player, respawnPoint;

    private void Awake()
    {
        // Only the first instance becomes the singleton; later ones still respawn the player
        // through their own fields.
        if(instance == null)
        {
            instance = this;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Player"))
        {
            popSound.Play();
            player.transform.position = respawnPoint.transform.position;
        }
    }
}
