/*
 * Pulses a UI element's scale each frame, growing by increment until it passes incrMax and then
 * shrinking by decrement until it drops below 1. With the defaults, growth takes about 126 frames
 * and shrinking about 253, so the pulse speed follows the frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickedButtonHaloMoving : MonoBehaviour {

	private RectTransform rectTransform;
	[SerializeField]
	private float increment = 0.002f;
	[SerializeField]
	private float decrement = 0.001f;
	[SerializeField]
	private float myScale = 1;
	[SerializeField]
	private float incrMax = 1.25f;
	private bool plusMinus = true;

	private void Start() {
		rectTransform = GetComponent<RectTransform>();
	}

	private void Update() {
		if(plusMinus){
			myScale += increment;
			rectTransform.localScale = new Vector3(myScale, myScale);
			if(myScale > incrMax){
				plusMinus = !plusMinus;
			}
		}else{
			myScale -= decrement;
			rectTransform.localScale = new Vector3(myScale, myScale);
			if(myScale < 1f){
				plusMinus = !plusMinus;
			}
		}
	}
}
