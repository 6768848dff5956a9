/*
 * Sets this object's Image to the sound-on or sound-off sprite from the Source's current sound
 * flag. Start sets it once, so ChangeSprite has to be called again after each toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButtonSpriteChanger : MonoBehaviour
{
    [SerializeField]
    private Sprite soundOn;
    [SerializeField]
    private Sprite soundOff;

    [SerializeField]
    private Source audioSource;

    private void Start()
    {
        ChangeSprite();
    }

    public void ChangeSprite()
    {
        if (audioSource.GetSoundTumbler())
        {
            GetComponent<Image>().sprite = soundOn;
        }
        else
        {
            GetComponent<Image>().sprite = soundOff;
        }
    }
}
