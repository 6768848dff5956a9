/*
 * Floating "+score" text. Start launches three coroutines that step each fixed update in parallel.
 * One scales the text up past full size and then back down. One raises it while swinging its
 * rotation. One fades its color and destroys the object when the fade ends, which also stops the
 * other two.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FlyingScoreText : MonoBehaviour
{
    [SerializeField] protected Color eraseColor;
    
    [SerializeField] protected Text myText;
    [SerializeField] protected Transform textTransform;
    [SerializeField] protected float flyingSpeedHeightDivider = 3f;
    [SerializeField] protected float maxRotation = 30f;
    [SerializeField] protected float rotationIncreaser = 0.1f;
    
    protected Vector3 baseScale;
    protected float maxSizeIncreaserCoefficient = 1.2f;
    protected float currentIncreaseCoefficient;
    protected float coefficientIncreaser = 0.1f;
    protected float coefficientDecreaser = 0.02f;
    protected float rotation;

    protected bool sizeAnimFlag = true;
    protected bool rotationFlag = true;

    protected Color lerpedColor;

    /// <summary>
    /// Starting at -1 holds the start color for one duration, because Color.Lerp clamps negative t
    /// to 0. The fade therefore ends after two durations, 0.6 seconds by default.
    /// </summary>
    protected float t = -1f;
    [SerializeField] protected float duration = 0.3f;

    void Start()
    {
        // The serialized divider is overwritten with a speed, so on a 1080-pixel-high screen with
        // divider 3 the text rises at 360 units per second.
        flyingSpeedHeightDivider = Camera.main.pixelHeight / flyingSpeedHeightDivider;
        baseScale = textTransform.localScale;
        
        StartCoroutine(SizeAnim());
        StartCoroutine(ChangeColorCoroutine(myText.color, eraseColor));
        StartCoroutine(Move());
    }
    
    public virtual void SetText(int score)
    {
        myText.text = "+" + score.ToString();
    }
    
    protected virtual IEnumerator ChangeColorCoroutine(Color currentColor, Color colorNext)
    {
        do
        {
            if (t < 1)
            {
                t += Time.deltaTime / duration;
            }

            lerpedColor = Color.Lerp(currentColor, colorNext, t);

            myText.color = lerpedColor;
            yield return new WaitForFixedUpdate();
        } while (t < 1);
        
        Destroy(gameObject);
    }

    protected IEnumerator Move()
    {
        if (Random.value > 0.5f)
        {
            rotationFlag = true;
        }
        else
        {
            rotationFlag = false;
        }

        while (true)
        {
            MoveObject();
            textTransform.eulerAngles = new Vector3(textTransform.eulerAngles.x,textTransform.eulerAngles.y,rotation);
            // Rotation swings between about -maxRotation and maxRotation, reversing once it passes
            // a bound. At 0.1 per step, reaching 30 degrees takes 300 steps.
            if (rotationFlag)
            {
                rotation += rotationIncreaser;
                if (rotation > maxRotation)
                {
                    rotationFlag = !rotationFlag;
                }
            }
            else
            {
                rotation -= rotationIncreaser;
                if (rotation < -maxRotation)
                {
                    rotationFlag = !rotationFlag;
                } 
            }
            
            yield return new WaitForFixedUpdate();
        }
    }
    
    protected virtual void MoveObject()
    {
        textTransform.position += Vector3.up * flyingSpeedHeightDivider * Time.deltaTime;
    }
    
    protected IEnumerator SizeAnim()
    {
        textTransform.localScale = Vector3.zero;
        while (true)
        {
            textTransform.localScale = baseScale * currentIncreaseCoefficient;
            // Grows by 0.1 per step until it passes 1.2, then shrinks by 0.02 per step with no
            // floor until the fade coroutine destroys the text.
            if (sizeAnimFlag)
            {
                currentIncreaseCoefficient += coefficientIncreaser;
                if (currentIncreaseCoefficient > maxSizeIncreaserCoefficient)
                {
                    sizeAnimFlag = !sizeAnimFlag;
                }
            }
            else 
            {
                currentIncreaseCoefficient -= coefficientDecreaser;
            }
            yield return new WaitForFixedUpdate();
        }
    }
}
