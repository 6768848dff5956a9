/*
 * Keeps this object on the first object tagged "Ball" found at start, and destroys itself once
 * that object is gone.
 */
using UnityEngine;

public class FollowScript : MonoBehaviour
{
    public GameObject toFollow;
    private Transform me;

    void Start()
    {
        toFollow = GameObject.FindGameObjectWithTag("Ball");
        me = GetComponent<Transform>();
    }

    void FixedUpdate()
    {
        if (toFollow != null)
        {
            me.position = toFollow.transform.position;
        }
        else
        {
            Destroy(gameObject);
        }
        
    }
}
