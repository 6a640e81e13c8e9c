/*
 * Removes its own GameObject as soon as the object wakes in a scene.
 */
using UnityEngine;

public class DestroyOnStart : MonoBehaviour
{
    void Awake()
    {
        Destroy (gameObject);
    }
}
