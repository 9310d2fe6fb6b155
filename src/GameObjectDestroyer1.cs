/*
 * Removes whatever object collides with this one, logging each hit.
 */
using UnityEngine;

public class GameObjectDestroyer1 : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
        Debug.Log("its working");
        Destroy(collision.gameObject);
    }
}
