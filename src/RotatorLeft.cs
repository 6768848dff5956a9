/*
 * Spins the object rotateSpeed degrees per frame around its local forward axis, so its speed
 * depends on the frame rate.
 */
using UnityEngine;

public class RotatorLeft : MonoBehaviour {

    #region Serialized Fields
    [SerializeField]
	private float rotateSpeed = 5f;
	#endregion
	#region MonoBehaviour
	private void Update() {
		transform.Rotate(Vector3.forward, rotateSpeed, Space.Self);
	}
	#endregion
}
