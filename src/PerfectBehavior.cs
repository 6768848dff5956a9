/*
 * A trigger zone on a circle that reports a perfect hit to its base circle once and can tint its
 * meshes through vertex colors.
 */
using UnityEngine;

public class PerfectBehavior : MonoBehaviour
{
	#region Serialized Fields
	[Header("Components & Objects")]
	[SerializeField]
	private Collider _collider;
	[SerializeField] private CircleBehavior baseCircle;  
	[SerializeField]
	private MeshFilter[] meshFilters;
	#endregion
	public void SetColor (Material colorMaterial)
	{
		foreach(var meshFilter in meshFilters)
		{
			// Reading mesh gives each filter its own mesh instance, so the tint leaves the shared
			// asset unchanged.
			var mesh = meshFilter.mesh;
			var colors  = new Color[mesh.vertices.Length];
			for (int i= 0; i < colors.Length; i++)
			{
				colors[i] = colorMaterial.color;	
			}
			mesh.colors = colors;
		}
	}
    # region MonoBehaviour
	void OnTriggerEnter(Collider col)
    {
        baseCircle.PerfectHit();
		// Disabling the collider after reporting keeps later trigger entries from counting again.
		_collider.enabled = false;
    }
	# endregion
}
