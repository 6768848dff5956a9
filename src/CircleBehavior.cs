/*
 * A breakable ring on the carousel that also spins on its own axis. Any trigger contact hides its
 * perfect marker and, unless PerfectHit already ran, breaks it for ordinary score. PerfectHit
 * breaks it for perfect score, recolors its segments with the ball material and spawns a splash
 * chosen by the perfect counter.
 */
using UnityEngine;

public class CircleBehavior : MonoBehaviour
{
    [Header("Components & Objects")]
    [SerializeField] private Rigidbody _rigidbody;
    [SerializeField] private Collider _collider;
    [SerializeField] private Transform _transform;

    [SerializeField] private GameObject[] splashes;
    [SerializeField] private PerfectBehavior perfectCircle;

    [SerializeField] private SegmentBehavior[] segments;
    
    private float destroyDelay = 2f;
    private float rotationSpeed = 300;

    private bool isItPerfect;

    private CarouselBehavior currentCarousel;
    private GameplayControl gameplayControl;
    private void Start()
    {
        gameplayControl = FindObjectOfType<GameplayControl>();
        
        // Relies on being parented to a carousel before Start runs.
        currentCarousel = transform.parent.GetComponent<CarouselBehavior>();
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this turns 300 degrees per
        // second.
        _transform.Rotate(0,0, Time.deltaTime * rotationSpeed);
    }

    private void OnTriggerEnter(Collider col)
    {
        perfectCircle.gameObject.SetActive(false);
        if (!isItPerfect)
        {
            HitByBall();
            gameplayControl.IncreaseScoreOrdinary();
        }
    }

    private void HitByBall()
    {
        // Disabling the collider stops further trigger hits. Unparenting keeps the falling pieces
        // alive when the carousel destroys itself.
        _collider.enabled = false;
        _rigidbody.useGravity = true; 
        CrushCircle();

        currentCarousel.CircleDestroyed();
        _transform.parent = null;
        
        Destroy(gameObject, destroyDelay);
    }

    public void PerfectHit()
    {
        perfectCircle.gameObject.SetActive(false);
        // Set before HitByBall so a later trigger contact does not also add ordinary score.
        isItPerfect = true;
        HitByBall();
        gameplayControl.IncreaseScorePerfect();
        SwitchColorOnPerfect();
        CreateSplash();
    }

    private void CrushCircle()
    {
        foreach (var item in segments)
        {
            item.CrushSegment();
        }
    }

    private void SwitchColorOnPerfect()
    {
        foreach (var item in segments)
        {
            item.SetColor(gameplayControl.GetCurrentBallMaterial());
        }
    }

    private void CreateSplash()
    {
        var splashCounter = gameplayControl.GetPerfectCounter();
        // Counter 1 picks the first splash. With three splashes, any counter of 3 or more uses the
        // last one.
        if (splashCounter >= splashes.Length)
        {
            Instantiate(splashes[splashes.Length - 1], _transform.position, Quaternion.identity);
        }
        else
        {
            Instantiate(splashes[splashCounter-1], _transform.position, Quaternion.identity);
        }
    }
}
