/*
 * Animates a money reward. StartAnimation pops the panel up from zero scale, then counts the
 * amount up in the text with tick sounds. After that it shrinks the panel while moving it toward
 * the bag, both at once. Whichever of those two ends first pays out through GameplayControl, plays
 * the coin sound and destroys the panel. Awake must run before StartAnimation, because it sets the
 * zero start scale and the size step.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelPassedMoneyPresent : MonoBehaviour
{
    [SerializeField] private RectTransform _transform;
    [SerializeField] private RectTransform bagTransform;
    
    [SerializeField] private Text moneyText;

    [SerializeField] private Vector3 sizeIncreaser;
    private Vector3 baseScale;

    private GameplayControl gameplayControl;

    private Source audioSource;

    /// <summary>
    /// level passed, or continuous reward
    /// </summary>
    private bool levelPassed;

    [SerializeField] private float animationTime = 0.5f;
    [SerializeField] private float calculateMoneyTime = 1f;
    [SerializeField] private float moveTime = 1f;
    [SerializeField] private float animationDivider = 100f;
    [SerializeField] private float animationPopDownDivider = 50f;
    [SerializeField] private float moneyCalculatingTime = 1f;
    [SerializeField] private float moveSpeed = 10f;
    

    private void Awake()
    {
        baseScale = _transform.localScale;
        _transform.localScale = Vector3.zero;
        // With divider 100, each frame changes the scale by 1% of its base size, so popping up or
        // down takes about 100 frames.
        sizeIncreaser = baseScale / animationDivider;

        gameplayControl = FindObjectOfType<GameplayControl>();
        audioSource = FindObjectOfType<Source>();
    }

    public void StartAnimation(int moneyToAdd, RectTransform _bagTransform, bool _levelPassed)
    {
        // Stored before the coroutines start, because MoveToBag and the payout read them.
        bagTransform = _bagTransform;
        levelPassed = _levelPassed;
        StartCoroutine(PopUp(moneyToAdd));
    }

    private IEnumerator PopUp(int moneyToAdd)
    {
        while (_transform.localScale.x < baseScale.x)
        {
            _transform.localScale += sizeIncreaser;
            yield return new WaitForEndOfFrame();
        }

        StartCoroutine(CalculateMoney(moneyToAdd));
    }

    private IEnumerator PopDown()
    {
        while (_transform.localScale.x > Vector3.zero.x)
        {
            _transform.localScale -= sizeIncreaser;
            yield return new WaitForEndOfFrame();
        }

        // The first of the two coroutines to end stops the other, so the money is paid once.
        StopAllCoroutines();
        // levelPassed chooses which reward path GameplayControl pays out.
        if (levelPassed)
        {
            gameplayControl.GetMoneyOverOnLevelPassed();
        }
        else
        {
            gameplayControl.GetMoneyOverOnContinuousReward();
        }
        audioSource.PlayCoinAdd();
        Destroy(gameObject);
    }

    private IEnumerator CalculateMoney(int moneyToAdd)
    {
        float animationInterval = calculateMoneyTime / animationDivider;
        
        float currentBonus = 0;
        // Counts up in 100 equal steps spread over calculateMoneyTime, clamped so the text ends
        // exactly on moneyToAdd. An amount of zero skips the loop.
        float moneyIncreaser = moneyToAdd / animationDivider;

        int timerForClickSound = 0;

        audioSource.PlayCoinTic();
        while (currentBonus < moneyToAdd)
        {
            currentBonus += moneyIncreaser;
            if (currentBonus > moneyToAdd)
            {
                currentBonus = moneyToAdd;
            }
            moneyText.text = ((int) currentBonus).ToString();

            // The post-increment plays the tick on every fifth step.
            if (timerForClickSound++ > 3)
            {
                audioSource.PlayCoinTic();
                timerForClickSound = 0;
            }
            
            yield return new WaitForSeconds(animationInterval);
        }
        
        // A realtime wait, so this pause does not depend on the game's time scale.
        yield return new WaitForSecondsRealtime(0.5f);
        
        StartCoroutine(PopDown());
        StartCoroutine(MoveToBag());
    }

    private IEnumerator MoveToBag()
    {
        float normalizedValue = 0;
        float currentTime = 0;
        do
        {
            // Lerping from the current position with a growing fraction eases the panel in. Once
            // the fraction reaches 1, it lands exactly on the bag's local position.
            _transform.localPosition = Vector3.Lerp(_transform.localPosition, bagTransform.localPosition, normalizedValue);
            currentTime += Time.deltaTime;
            normalizedValue = currentTime / moveTime;
            yield return new WaitForEndOfFrame();
        } while (_transform.position != bagTransform.position);

        StopAllCoroutines();
        if (levelPassed)
        {
            gameplayControl.GetMoneyOverOnLevelPassed();
        }
        else
        {
            gameplayControl.GetMoneyOverOnContinuousReward();
        }
        audioSource.PlayCoinAdd();
        Destroy(gameObject);
    }
}
