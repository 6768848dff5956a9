/*
 * Breaks a segment apart. SetColor paints every vertex of the segment's mesh with a material's
 * color. CrushSegment turns on the collider and gravity, then starts a coroutine that keeps
 * pushing the rigidbody along hitVector. The push never ends on its own.
 */
using System.Collections;
using UnityEngine;

public class SegmentBehavior : MonoBehaviour
{
    [Header("Components & Objects")]
    [SerializeField]
    private Collider _collider;
    [SerializeField]
    private Renderer _renderer;
    [SerializeField]
    private Rigidbody _rigidbody;
    [SerializeField]
    private MeshFilter _meshFilter;

    [Header("Variables")]
    [SerializeField]
    private Color vertColor;
    [SerializeField]
    private float force = 10f;
    [SerializeField]
    private Vector3 hitVector = new Vector3(1f, -1f, 0f);

    private void Awake()
    {
        
    }

    public void SetColor(Material colorMaterial)
    {
        Mesh mesh = _meshFilter.mesh;
        Color[] colors = new Color[mesh.vertices.Length];

        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = colorMaterial.color;
        }

        mesh.colors = colors;
    }

    public void CrushSegment()
    {
        _collider.enabled = true;
        _rigidbody.useGravity = true;

        StartCoroutine(PushDown());
    }

    private IEnumerator PushDown()
    {
        // The velocity grows every physics step. With the default force of 10 and hitVector
        // (1,-1,0), it starts at (10,-10,0) and gains another (10,-10,0) each fixed update.
        _rigidbody.velocity = hitVector * force;

        while (true)
        {
            _rigidbody.velocity += hitVector * force;

            yield return new WaitForFixedUpdate();
        }
    }
}
