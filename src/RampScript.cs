/*
 * Paints every vertex of the ramp meshes with the color of GameplayControl's current ramp
 * material, once in Start and again whenever ChangeColor is called.
 */
using UnityEngine;

public class RampScript : MonoBehaviour
{
	#region Serialized Fields
	[SerializeField]
	private MeshFilter[] rampMeshFilters;
	[SerializeField]
	private GameplayControl gameplayControl;
	#endregion
	#region MonoBehaviour
	void Start()
    {
        ChangeColor();
    }
	#endregion
	public void ChangeColor()
	{
		Color rampColor = gameplayControl.GetCurrentRampMaterial().color;
		for (int i = 0; i < rampMeshFilters.Length; i++)
		{
			// sharedMesh edits the mesh asset itself, so every object using that mesh takes the
			// new color.
			Mesh rampMesh = rampMeshFilters[i].sharedMesh;
			Color[] colors = new Color[rampMesh.vertices.Length];
			for (int j = 0; j < colors.Length; j++)
			{
				colors[j] = rampColor;
			}
			rampMesh.colors = colors;
		}
	}
}
