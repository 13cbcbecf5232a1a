using UnityEngine;

/// <summary>
/// Merges the child meshes into one mesh on this object when Awake runs, so they draw as one
/// renderer.
/// </summary>
public class ComBineModel : MonoBehaviour
{

    void Awake()
    {
        // GetComponentsInChildren includes this object. Materials are matched to submeshes by
        // index, so the renderer order must match the filter order.
        MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();

        Material[] materials = new Material[meshRenderers.Length];
        for(int i = 0; i < meshRenderers.Length; i++)
        {
            materials[i] = meshRenderers[i].sharedMaterial;
        }

        MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
        CombineInstance[] combines = new CombineInstance[meshFilters.Length];

        for(int i = 0; i < meshFilters.Length; i++)
        {
            combines[i].mesh = meshFilters[i].sharedMesh;
            // Into this object's own space, which the renderer below applies once more.
            combines[i].transform = transform.worldToLocalMatrix * meshFilters[i].transform.localToWorldMatrix;

            // Destroy takes effect at the end of the frame, so the meshes above are still readable
            // during the merge. This object keeps its own filter, which takes the merged mesh.
            if(meshFilters[i].gameObject != gameObject) Destroy( meshFilters[i].gameObject );
        }

        if(transform.GetComponent<MeshFilter>() == null)
        {
            gameObject.AddComponent<MeshFilter>();
        }
        transform.GetComponent<MeshFilter>().mesh = new Mesh();
        // false keeps one submesh for each source mesh, so each keeps its own material.
        transform.GetComponent<MeshFilter>().mesh.CombineMeshes( combines, false );

        transform.gameObject.SetActive( true );

        MeshRenderer meshRenderer = transform.GetComponent<MeshRenderer>();
        if(meshRenderer == null)
        {
            meshRenderer = gameObject.AddComponent<MeshRenderer>();
        }
        meshRenderer.sharedMaterials = materials;
        meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        meshRenderer.receiveShadows = false;
        meshRenderer.useLightProbes = false;
        meshRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
    }
}
