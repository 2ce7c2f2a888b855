/*
 * Spins the object about z at speed degrees per second, independent of frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rotate : MonoBehaviour
{
    public float speed;
    void Update()
    {
        transform.Rotate(-Vector3.forward * speed * Time.deltaTime);
    }
}
