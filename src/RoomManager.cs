/*
 * Camera zone: it enables its virtual camera while the player's non-trigger collider is inside and
 * disables it on exit.
 */
using UnityEngine;

public class RoomManager : MonoBehaviour
{
    public GameObject virCam;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !collision.isTrigger)
        {
            virCam.SetActive(true);
        }

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !collision.isTrigger)
        {
            virCam.SetActive(false);
        }
    }

}
