/*
 * A hazard trigger that reuses the SpikeDeath singleton's sound, player and respawn point to reset
 * the player.
 */
using UnityEngine;

public class LavaDeath : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            SpikeDeath.instance.popSound.Play();
            SpikeDeath.instance.player.transform.position = SpikeDeath.instance.respawnPoint.transform.position;
        }
    }
}
