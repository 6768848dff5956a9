/*
 * Runs the skin shop screen, where circlesUnlocked, currentCircleModelIndex and money describe the
 * player's collection. SV.LoadCircleModels is called in Awake so it runs before Start builds the
 * buttons from those fields. Each skin button goes through ButtonPushed, which picks an owned skin
 * or buys a locked one at a fixed price. Purchases, crystal top-ups and leaving the screen call
 * SV.SaveCircleModels. A tap anywhere plays one of two click sounds while soundCanPlay is set.
 */
using UnityEngine;
using UnityEngine.UI;
using Talritix;
using UnityEngine.SceneManagement;

public class CirclesModelsControl : MonoBehaviour
{
    public int currentCircleModelIndex;
    /// <summary>
    /// This array must be no longer than buttons, because InitializeCircleModels indexes buttons
    /// with every index of it.
    /// </summary>
    public bool[] circlesUnlocked;

    [SerializeField]
    private Button[] buttons;

    [SerializeField]
    private Text moneyText;
    public bool soundCanPlay;

    [SerializeField]
    private GameObject lockedButton;
    [SerializeField]
    private GameObject pickedButton;
    [SerializeField]
    private SaveLoadScript SV;

    private SaveScoreBetweenScenes currentProgress;
    [SerializeField]
    private AudioSource Source;
    [SerializeField]
    private AudioClip Ping;

    [SerializeField]
    private AudioClip Pong;

    Talritix.Talritix talritix;


    /// <summary>
    /// This is the cost of any locked skin in crystals, and donatCrystals is the amount added for
    /// each completed in-app purchase.
    /// </summary>
    private int price = 150;
    private int donatCrystals = 500; 



    public int money; 


    private void Awake()
    {
        SV.LoadCircleModels();
    }

    // Start is called before the first frame update
    void Start()
    {
        InitializeCircleModels();
        currentProgress = FindObjectOfType<SaveScoreBetweenScenes>();
        Source = GetComponent<AudioSource>();
        talritix = Talritix.CREATOR.GetTalritix();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && soundCanPlay)
        {
            PlayTap();

        }
    }
    public void PlayTap()
    {
        // Random.value lies in 0..1, so each click sound is chosen about half the time.
        if (Random.value > 0.5f)
        {
            if (soundCanPlay)
            {
                Source.PlayOneShot(Ping);

            }
        }
        else
        {

            if (soundCanPlay)
            {
                Source.PlayOneShot(Pong);

            }
        }
    }
    private void InitializeCircleModels()
    {
        for(int i = 0; i < circlesUnlocked.Length; i++)
        {
            if (!circlesUnlocked[i])
            {
                // A locked skin gets the lock overlay as a child of its button, and UnlockModel
                // later hides that button's children to remove it.
                Instantiate(lockedButton, buttons[i].transform);
            }
            else
            {
                UnlockModel(i);
                // Only an unlocked skin gets the picked halo, so a saved index that points at a
                // locked skin shows no selection.
                if(i == currentCircleModelIndex)
                {
                    Instantiate(pickedButton, buttons[i].transform);
                }
            }
        }

        UpdateMoneyText();
    }

    private void UpdateMoneyText()
    {
        moneyText.text = money.ToString();
    }

    private void ButtonPushed(int modelIndex)
    {
        if (circlesUnlocked[modelIndex])
        {
            PickModel(modelIndex);
        }
        else
        {
            // Pressing a locked skin the player can't afford does nothing.
            if (money >= price)
            {
                BuyModel(modelIndex);
                
            }
        }
    }

    private void PickModel(int modelIndex)
    {
        // The previous pick's halo, if one is shown, is removed before a new one is added under
        // the chosen button.
        PickedButtonHaloMoving halo = FindObjectOfType<PickedButtonHaloMoving>();
        if (halo != null) Destroy(halo.gameObject);
        Instantiate(pickedButton, buttons[modelIndex].transform);
        currentCircleModelIndex = modelIndex;
    }

    private void BuyModel(int modelIndex)
    {
        UnlockModel(modelIndex);
        circlesUnlocked[modelIndex] = true;
        money -= price;
        UpdateMoneyText();
        // The event carries the skin's 1-based position.
        talritix.FireSingleEvent("circle_unlocked_" , modelIndex + 1 );
        SV.SaveCircleModels();
        // circlesUnlocked is already true at this point, so this call takes the pick branch and
        // the new skin is selected straight away.
        ButtonPushed(modelIndex);
    }

    // Кнопка для покупки валюты
    public void BuyCrystals()
    {
        talritix.FireSingleEvent("crystals_requested");
        // No crystals are added here, because CrystalsPurchased is passed as the callback that
        // credits them.
        talritix.BuyProduct(new IAPRequest("23337",CrystalsPurchased));
    }

    public int CrystalsPurchased()
    {
        money += donatCrystals;
        talritix.FireSingleEvent("crystals_purchased"); 
        talritix.FireBusinessEvent(99,"23337");
        UpdateMoneyText(); 
        SV.SaveCircleModels();
        return 1;
    }

    private void UnlockModel(int modelIndex)
    {
        // Iterating a Transform yields its direct children. Hiding all of them clears the lock
        // overlay along with any other child of the button.
        foreach(Transform child in buttons[modelIndex].GetComponent<Transform>())
        {
            child.gameObject.SetActive(false);
        }
    }

    public void GoBackButton()
    {
        SV.SaveCircleModels();
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Scene buttons call these handlers, and each one maps to a 0-based skin index.
    /// </summary>
    public void Circle1Button()
    {
        ButtonPushed(0);
    }
    public void Circle2Button()
    {
        ButtonPushed(1);
    }

    public void Circle3Button()
    {
        ButtonPushed(2);

    }

    public void Circle4Button()
    {
        ButtonPushed(3);

    }
    public void Circle5Button()
    {
        ButtonPushed(4);

    }
    public void Circle6Button()
    {
        ButtonPushed(5);

    }
    public void Circle7Button()
    {
        ButtonPushed(6);

    }
    public void Circle8Button()
    {
        ButtonPushed(7);

    }
}
