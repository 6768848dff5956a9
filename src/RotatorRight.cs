/*
 * Spins the object rotateSpeed degrees per frame around its local back axis, the opposite
 * direction to RotatorLeft.
 */
using UnityEngine;

public class RotatorRight : MonoBehaviour {

	#region Serialized Fields
	[SerializeField]
	private float rotateSpeed = 5f;
	#endregion
	#region MonoBehaviour
	private void Update() {
		transform.Rotate(Vector3.back, rotateSpeed, Space.Self);
	}
	#endregion
}
