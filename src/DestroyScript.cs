/*
 * Schedules destruction of its game object delay seconds out, two by default.
 */
using UnityEngine;

public class DestroyScript : MonoBehaviour
{
    public float delay = 2f;

    private void Update()
    {
        Destroy(gameObject, delay);
    }
}
