/*
 * Scales a sprite so that it fills the main orthographic camera's view each time the object is
 * enabled.
 */
using UnityEngine;

public class Resizer : MonoBehaviour
{
	#region Serialized Fields
	[SerializeField]
    private SpriteRenderer _renderer;
	#endregion
	#region Non-Serialized Fields
	private float camOrthographicSize;
	#endregion
	#region MonoBehaviour
	private void Awake()
	{
		camOrthographicSize = Camera.main.orthographicSize;
	}
	private void OnEnable()
    {
        Resize();
    }
	#endregion
 
	private void Resize()
    {
        float worldHeight = camOrthographicSize * 2;
        // For orthographic size 5 on a 1080 by 1920 screen, the height is 10 and the width 5.625,
        // so a 2 by 4 sprite gets scale (2.8125, 2.5, 1).
        float worldWidth = worldHeight / Screen.height * Screen.width;
        transform.localScale = new Vector3(worldWidth / _renderer.sprite.bounds.size.x, worldHeight / _renderer.sprite.bounds.size.y, 1);
    }
}
