using UnityEngine;

public class CombineMeshRender : MonoBehaviour {

	public static CombineMeshRender instance;
	void Awake(){
		instance = this;
	}
	
	/// <summary>
	/// Merges every child mesh into one mesh on this object, one submesh per child, then destroys
	/// the children.
	/// </summary>
	public  void CombineMesh () {
		
		//取所有的子物体的材质球
		MeshRenderer[] childmra = GetComponentsInChildren<MeshRenderer>();
		Material[] mats = new Material[childmra.Length];
		// Materials are matched to submeshes by index, so each child needs both a MeshRenderer and
		// a MeshFilter.
		for (int i = 0; i < childmra.Length; i++) {
			mats[i] = childmra[i].sharedMaterial;        
		}
		
		//取所有的子物体的网格
		MeshFilter[] meshlist = GetComponentsInChildren<MeshFilter>();
		CombineInstance[] combines = new CombineInstance[meshlist.Length];
		for (int i= 0; i<  meshlist.Length; i++)
		{
			combines[i].mesh = meshlist[i].sharedMesh;
			// Into this object's own space, which its renderer applies once more.
			combines[i].transform = transform.worldToLocalMatrix * meshlist[i].transform.localToWorldMatrix;
			// Destroy is deferred to the end of the frame, so these meshes can still be combined
			// below. This object keeps its own filter, which takes the merged mesh.
			if (meshlist[i].gameObject != gameObject) Destroy(meshlist[i].gameObject);    //销毁子物体
		}
		
		
		//合并父物体上有MeshFilter则直接赋予mesh
		if (transform.GetComponent<MeshFilter>() == null)
		{
			gameObject.AddComponent<MeshFilter>();   //否则添加一个MeshFilter
		}
		transform.GetComponent<MeshFilter>().mesh = new Mesh();
		// false keeps one submesh per child, so mats[i] lands on child i's geometry.
		transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combines,false);//不合并子网格
		transform.gameObject.SetActive(true);
		
		
		//合并父物体上有MeshRenderer则直接赋予材质球
		MeshRenderer mr = transform.GetComponent<MeshRenderer>();
		if (mr == null)
		{
			mr = gameObject.AddComponent<MeshRenderer>();  //否则添加一个MeshRenderer
		}
		mr.sharedMaterials = mats;
		mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		mr.receiveShadows = false;
		mr.useLightProbes = false;
		mr.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
	}
}
