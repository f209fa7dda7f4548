/*
 * Picks a random mesh and a random material from arrays set in the inspector and applies them to a
 * target mesh filter and renderer. The chosen indices stay in meshIndex and materialIndex, so
 * FreshCargo can apply them again later. GetCargoMesh builds the mesh array from a list of mesh
 * filters.
 */
using UnityEngine;

public class CargoRandomSkin : MonoBehaviour
{
    public MeshFilter targetCargoMeshFilter;
    public MeshRenderer targetCargoRenderer;
    public Mesh[] cargoMeshes;
    public MeshFilter[] cargoMeshFilters;
    public Material[] cargoMaterials;
    public int meshIndex;
    public int materialIndex;

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset; it takes the filter
    /// and renderer from this same GameObject.
    /// </summary>
    public void Reset()
    {
        targetCargoMeshFilter = this.gameObject.GetComponent<MeshFilter>();
        targetCargoRenderer = this.gameObject.GetComponent<MeshRenderer>();
    }

    void Start()
    {
        RandomCargoSkin();
    }

    [ContextMenu("RandomCargoSkin")]
    public void RandomCargoSkin()
    {
        if(cargoMeshes.Length>0)
        {
            // The integer Random.Range excludes its upper bound, so the draw is 0 to Length*100-1
            // and the modulo brings it back into range; with 3 meshes, a draw of 157 gives 157 % 3
            // = 1. An empty array leaves the old index as it was.
            meshIndex = Random.Range(0, cargoMeshes.Length * 100) % cargoMeshes.Length;
        }
        if (cargoMaterials.Length > 0)
        {
            materialIndex = Random.Range(0, cargoMaterials.Length * 100) % cargoMaterials.Length;
        }
        FreshCargo();
    }

    [ContextMenu("FreshCargo")]
    public void FreshCargo()
    {
        // Uses the stored indices as they are, so they must still be inside the arrays if the
        // arrays changed after the last pick.
        if(cargoMeshes.Length > 0)
        {
            targetCargoMeshFilter.sharedMesh = cargoMeshes[meshIndex];
        }
        if (cargoMaterials.Length > 0)
        {
            targetCargoRenderer.sharedMaterial = cargoMaterials[materialIndex];
        }
    }

    [ContextMenu("GetCargoMesh")]
    public void GetCargoMesh()
    {
        // Every entry in cargoMeshFilters must be non-null, because its sharedMesh is read.
        cargoMeshes = new Mesh[cargoMeshFilters.Length];
        for (int i = 0; i < cargoMeshFilters.Length; i++)
        {
            cargoMeshes[i] = cargoMeshFilters[i].sharedMesh;
        }
    }
}
