/*
 * A spinning panel that ends the ball on any collision. When DestroyPanel is called, it detaches,
 * falls away under physics and is removed.
 */
using UnityEngine;

public class PanelBehavior : MonoBehaviour
{
	#region Serialized Fields
	[Header("Components & Objects")]    
	[SerializeField] private Rigidbody _rigidbody;
	[SerializeField] private Renderer _renderer;
    [SerializeField] private Transform _transform;
    #endregion
    #region Non-Serialized Fields
    private GameplayControl gameplayControl;
    private float pushDownForce = 300f;
    private float rotationSpeed = 400;
    private float destroyDelay = 2.5f;
    #endregion
    #region MonoBehaviour
    void Start()
    {
        gameplayControl = FindObjectOfType<GameplayControl>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        gameplayControl.DestroyBall();
    }
    void FixedUpdate()
    {
        // Inside FixedUpdate Time.deltaTime equals the fixed step, so at 0.02 s the panel turns 8
        // degrees per step around its local z axis.
        _transform.Rotate(0, 0, Time.deltaTime * rotationSpeed);
    }
    # endregion
    public void DestroyPanel()
    {
        // Detaching first stops the parent from carrying the panel while physics takes over with
        // gravity and a downward velocity of 300; the object is removed 2.5 seconds later.
        this.transform.parent = null;
        _rigidbody.isKinematic = false;
        _rigidbody.useGravity = true;
        _rigidbody.velocity = Vector3.down * pushDownForce;
        Destroy(this.gameObject, destroyDelay);
    }
}
