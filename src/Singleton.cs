/*
 * Generic singleton base: when T equals V, duplicates destroy themselves and the first copy
 * survives scene loads.
 */
using UnityEngine;

public class Singleton<T, V> : MonoBehaviour {
    public static T instance;

    private void Awake () {
        // When T differs from V, each Awake replaces instance and nothing is destroyed.
        if (instance != null && typeof(T) == typeof(V))
            Destroy(gameObject);
        else
            instance = GetComponent<T>();

        if (typeof(V) == typeof(T)) {
            DontDestroyOnLoad(gameObject);
        }
    }
}
