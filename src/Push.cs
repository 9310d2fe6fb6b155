using UnityEngine;

public class Push : MonoBehaviour
{
    public Rigidbody projectile;
    public Transform shotPos;
    public float shotForce = 1000f;
    public float moveSpeed = 10f;
    public bool FireCube = true;

    public float amountShot = 0;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // amountShot starts at 0, so 0 through 10 passes and exactly 11 projectiles spawn, one per
        // frame, while FireCube stays on.
        if (FireCube && amountShot <= 10)
        {
            var cube = Instantiate(projectile, shotPos.position, Quaternion.identity);
            // Default force mode, so heavier projectiles launch slower along shotPos's forward
            // axis.
            cube.AddForce(shotPos.forward * shotForce);
            amountShot++;
        }

        Debug.Log(FireCube);
    }
}
