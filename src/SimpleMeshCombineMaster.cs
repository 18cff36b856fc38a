/*
 * Component that requires a MeshRenderer and MeshFilter and holds one generateLightmapUV flag.
 */
using UnityEngine;

[RequireComponent (typeof (MeshRenderer))]
[RequireComponent (typeof (MeshFilter))]
public class SimpleMeshCombineMaster : MonoBehaviour
{
    public bool generateLightmapUV;
}
