/*
 * Plays a bonus-lives popup that grows from zero to its design scale and shows the awarded amount.
 * It then shrinks while flying to a target rect, tells GameplayControl the bonus is over, plays a
 * sound and destroys itself. Awake must run before StartAnimation, because it records the base
 * scale and the per-frame step that the coroutines use.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BonusLive : MonoBehaviour
{
    [SerializeField]
    private RectTransform _transform;
    [SerializeField]
    private RectTransform bagTransform;
    [SerializeField]
    private Text livesText;
    [SerializeField]
    private Text bonusText;

    [SerializeField]
    private float animationTime = 0.5f;

    [SerializeField]
    private float calculateMoneyTime = 1.0f;

    [SerializeField]
    private float moveTime = 1.0f;

    [SerializeField]
    private float animationDivider = 100;

    [SerializeField]
    private float animationPopDownDivider = 50;

    [SerializeField]
    private float moneyCalculatingTime = 1.0f;

    [SerializeField]
    private float moveSpeed = 10;

    [SerializeField]
    private Vector3 sizeIncreaser;
    private Vector3 baseScale;

    private GameplayControl gameplayControl;
    private Source audioSource;



    private void Awake()
    {
        baseScale = _transform.localScale;
        _transform.localScale = Vector3.zero;
        // This replaces the serialized value. Each frame step is baseScale/animationDivider, so
        // with the default 100 the popup takes about 100 frames to grow and about 100 to shrink.
        sizeIncreaser = baseScale / animationDivider;
        gameplayControl = FindObjectOfType<GameplayControl>();
        audioSource = FindObjectOfType<Source>();
    }

    public void StartAnimation(int moneyToAdd, RectTransform _bagTransform)
    {
        // The target comes from each call and replaces any inspector value, so MoveToBag heads for
        // the caller's rect.
        bagTransform = _bagTransform;
        StartCoroutine(PopUp(moneyToAdd));
    }

    private IEnumerator PopUp(int moneyToAdd)
    {
        // Only the x axis is checked, and growth stops on the first frame where x reaches or
        // passes baseScale.x.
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
        // The first of the two coroutines to end stops the other, so the bonus ends once.
        StopAllCoroutines();
        gameplayControl.GetBonusOver();
        audioSource.PlayLiveAdd();
        Destroy(gameObject);
    }

    private IEnumerator CalculateMoney(int moneyToAdd)
    {
        float animationInterval = calculateMoneyTime / animationDivider;
        // With the defaults this waits 1.0/100 = 0.01 s of scaled time, then 0.5 s of real time
        // that ignores Time.timeScale.
        yield return new WaitForSeconds(animationInterval);
        audioSource.PlayCoinTic();
        livesText.text = moneyToAdd.ToString();
        bonusText.gameObject.SetActive(false);
        yield return new WaitForSecondsRealtime(0.5f);
        // Both coroutines run together, so the popup shrinks while it travels.
        StartCoroutine(PopDown());
        StartCoroutine(MoveToBag());
    }

    private IEnumerator MoveToBag()
    {
        float normalizedValue = 0;
        float currentTime = 0;
        do
        {
            _transform.localPosition = Vector3.Lerp(_transform.localPosition, bagTransform.localPosition, normalizedValue);
            // Lerp clamps t to 0..1. With moveTime 1, t is 0.5 after half a second and 1 after a
            // second, when the popup lands on the target's local position.
            normalizedValue = (currentTime += Time.deltaTime) / moveTime;
            yield return new WaitForEndOfFrame();
        } while (_transform.position != bagTransform.position);
        StopAllCoroutines();
        gameplayControl.GetBonusOver();
        audioSource.PlayLiveAdd();
        Destroy(gameObject);
    }
}
