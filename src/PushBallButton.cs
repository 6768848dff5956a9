/*
 * Forwards each pointer-down on this UI element to GameplayControl.HandleTouch, so it reacts on
 * press rather than on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PushBallButton : MonoBehaviour, IPointerDownHandler
{
	#region Serialized Fields
	[SerializeField]
	private GameplayControl gameplayControl;
	#endregion

	#region IPointerDownHandler implementation

	public void OnPointerDown (PointerEventData eventData)
	{
		gameplayControl.HandleTouch ();
	}

	#endregion
}
