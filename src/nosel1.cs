/*
 * Spawns a prefab copy here, launching it along this object's up axis.
 */
using UnityEngine;

public class nosel1 : MonoBehaviour
{
    public void SpawnPixel(GameObject pixelPrefab)
    {
        GameObject pixelInstance = Instantiate(pixelPrefab, transform.position, transform.rotation);
        Rigidbody rb = pixelInstance.GetComponent<Rigidbody>();
        // VelocityChange ignores mass, so the copy's speed rises by 5 instantly.
        rb.AddForce(transform.up * 5f, ForceMode.VelocityChange);
    }
}
