/*
 * A trigger that sends the player to the credits scene on contact.
 */
using UnityEngine;

public class GameOver : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            GameManager.instance.CreditScreen();
        }
    }
}
