/*
 * Perfect-hit variant of the flying score text. It shows a word colored between green and red by a
 * coefficient and fades to transparent rather than to eraseColor.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.PlayerLoop;

public class FlyingPerfectText : FlyingScoreText
{
    public virtual void SetText(string word, float colorCoefficient)
    {
        ConstructColor(colorCoefficient);
        myText.text = word;
    }

    private void ConstructColor(float colorCoefficient)
    {
        myText.color = Color.Lerp(Color.green, Color.red, colorCoefficient);
        
        // Keeps only the hue at full saturation and brightness, so a coefficient of 0.5 turns the
        // dull (0.5, 0.5, 0) into pure yellow.
        Color.RGBToHSV(myText.color, out var h, out var s, out var v);
        myText.color = Color.HSVToRGB(h,1,1);
    }

    protected override IEnumerator ChangeColorCoroutine(Color currentColor, Color colorNext)
    {
        // The passed target color is replaced by the start color with zero alpha.
        colorNext = new Color(currentColor.r, currentColor.g, currentColor.b, 0f);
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
}
