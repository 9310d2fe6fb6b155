using UnityEngine;

public class PixelFlag : MonoBehaviour
{
    public GameObject thePlayer;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

	void OnCollisionEnter(Collision col) 
	{
		// Looks up Push on this same GameObject; any collision at all switches FireCube off.
		GetComponent<Push>().FireCube = false;
	}
}
