/*
 * Destroys the ball through GameplayControl when anything enters this trigger.
 */
using UnityEngine;

public class FalldownScript : MonoBehaviour
{
    [SerializeField] private GameplayControl gameplayControl; 
    
    void OnTriggerEnter(Collider col) 
    {
        gameplayControl.DestroyBall();
    }
}
