/*
 * Copies the material of the first BallBehavior found onto this object's renderer.
 */
using UnityEngine;

public class ColorPickerScript : MonoBehaviour
{
    private void Start()
    {
        var ball = FindObjectOfType<BallBehavior>();

        GetComponent<Renderer>().material = ball.GetComponent<Renderer>().material;
    }
}
