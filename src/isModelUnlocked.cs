/*
 * Swaps this object's Image sprite to show whether GameplayControl's unlocked-model flag is set.
 * It reads the flag once at Start and again whenever ChangeSprite is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class isModelUnlocked : MonoBehaviour
{

    [SerializeField] private Sprite noModelUnlocked;
    [SerializeField] private Sprite modelUnlocked;

    [SerializeField] private GameplayControl control;


    // Start is called before the first frame update
    void Start()
    {
        ChangeSprite();
    }

    public void ChangeSprite()
    {
        if (control.IsModelUnlocked())
        {
            GetComponent<Image>().sprite = modelUnlocked;
        }
        else
        {
            GetComponent<Image>().sprite = noModelUnlocked;
        }
    }

}
