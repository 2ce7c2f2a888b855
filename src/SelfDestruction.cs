using UnityEngine;

public class SelfDestruction : MonoBehaviour
{

    public float delay;
    // Start is called before the first frame update
    void Start()
    {
        // Delay is in seconds from Start; zero removes the object at the end of this frame.
        Destroy(this.gameObject, delay);
    }

}
