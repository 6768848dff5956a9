/*
 * Drives the ball. At start it takes its material from GameplayControl, tints its trail and
 * launches downward at half power. Later PushDown calls slam it down at full power unless a
 * "Trigger"-tagged contact has switched jumping off. While enabled, it listens to the static
 * GameplayControl.OnBallDied event, which spawns the death effect and destroys the ball.
 */
using UnityEngine;

public class BallBehavior : MonoBehaviour
{
    [Header("Components ")]
    [SerializeField] private Rigidbody _rigidbody;
    [SerializeField] private Renderer _renderer;
    [SerializeField] private TrailRenderer _trailRenderer;
    [SerializeField] private Transform _transform;
    
    [Header("Cached objects ")]
    [SerializeField] private GameObject deathVFX;
    
    private static float power = 190;
    private string trigger = "Trigger";
    
    private bool canJump = true;
    
    /// <summary>
    /// Fraction toward white for the trail, so 0.2 makes the trail 20% lighter than the ball color.
    /// </summary>
    private float trailColorLeprCoefficient = 0.2f;

    private GameplayControl gameplayControl;

    // Start is called before the first frame update
    void Start()
    {
        gameplayControl = FindObjectOfType<GameplayControl>();
        ChooseColors();
        StartPush();
    }

    private void OnEnable()
    {
        // Removed again in OnDisable so the static event no longer reaches a disabled or destroyed
        // ball.
        GameplayControl.OnBallDied += DestroyBall;
    }

    private void OnDisable()
    {
        GameplayControl.OnBallDied -= DestroyBall;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == trigger)
        {
            OnPushTriggerEnter();
        }
    }

    public void OnPushTriggerEnter()
    {
            // Each entry flips the flag, so a second "Trigger" contact turns pushing back on.
            canJump = !canJump;
    }

    private void ChooseColors()
    {
        _renderer.material = gameplayControl.GetCurrentBallMaterial();
        _trailRenderer.material.color = Color.Lerp(_renderer.material.color, Color.white,
            trailColorLeprCoefficient);
    }

    private void StartPush()
    {
        // With power 190 the ball starts at 95 units per second downward.
        _rigidbody.velocity = Vector3.down * power / 2;
    }

    public void DestroyBall()
    {
        Instantiate(deathVFX, _transform.position, Quaternion.identity);
        Destroy(gameObject);
    }

    public void PushDown()
    {
        if (canJump)
        {
            _rigidbody.velocity = Vector3.down * power;
        }
    }
}
