/*
 * Merges the meshes of this object's children so that there is one combined mesh per shared
 * material, all done once in Start. Each enabled child renderer that has a mesh adds one mesh
 * instance per material to a material-keyed hashtable, and that renderer is then switched off.
 * Each material group is then combined. If there is only one material, the result goes onto this
 * object. Otherwise, each group goes onto a new child that sits at the identity local transform.
 */
using UnityEngine;
using System.Collections;
 
 [AddComponentMenu("Mesh/Combine Children")]
 public class CombineChildren : MonoBehaviour {
 	// Use this for initialization
 	void  Start () {
 		MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
 		Matrix4x4 myTransform = transform.worldToLocalMatrix;
 		Hashtable materialToMesh = new Hashtable();
 		
 		for (int i=0;i<filters.Length;i++) {
 			MeshFilter filter = filters[i];
 			Renderer curRenderer = filters[i].renderer;
 			MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance ();
 			instance.mesh = filter.sharedMesh;		
 			if (curRenderer != null && curRenderer.enabled && instance.mesh != null) {
 				// This maps the child's vertices into this object's local space. That is why the
 				// combined mesh must sit at this object's identity local transform.
 				instance.transform = myTransform * filter.transform.localToWorldMatrix;
 				
 				Material[] materials = curRenderer.sharedMaterials;
 				for (int m=0;m<materials.Length;m++) {
 					// The index is clamped for renderers that have more materials than submeshes.
 					// For example, four materials on a two-submesh mesh give indices 0, 1, 1, 1.
 					instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);
 					
 					
 					ArrayList objects = (ArrayList)materialToMesh[materials[m]];
 					if (objects != null) {
 						objects.Add(instance);
 					}
 					else
 					{
 						objects = new ArrayList ();
 						objects.Add(instance);
 						materialToMesh.Add(materials[m], objects);
 					}
 				}
 	
 				// The source is hidden so the combined copy does not draw over it.
 				curRenderer.enabled = false;
 			}
 		}
 	
 		foreach (DictionaryEntry de in materialToMesh) {
 			ArrayList elements = (ArrayList)de.Value;
 			MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));
 			
 			// This is true only when every collected instance shares a single material.
 			if (materialToMesh.Count == 1) {
 				if (GetComponent(typeof(MeshFilter)) == null)
 					gameObject.AddComponent(typeof(MeshFilter));
 				if (!GetComponent("MeshRenderer"))
 					gameObject.AddComponent("MeshRenderer");
 					
 				MeshFilter filter = (MeshFilter)GetComponent (typeof (MeshFilter));	
 				filter.mesh = MeshCombineUtility.Combine (instances, generateTriangleStrips);
 				renderer.material = (Material)de.Key;
 				renderer.enabled = true;
 			}
 			else
 			{
 				GameObject go = new GameObject ("Combined mesh");
 				go.transform.parent = transform;
 				// Identity scale, rotation and position keep the child in the space that the
 				// instances were transformed into.
 				go.transform.localScale = Vector3.one;
 				go.transform.localRotation = Quaternion.identity;
 				go.transform.localPosition = Vector3.zero;
 				go.AddComponent (typeof (MeshFilter));
 				go.AddComponent ("MeshRenderer");
 				go.renderer.material = (Material)de.Key;
 				MeshFilter filter = (MeshFilter)go.GetComponent (typeof(MeshFilter));			
 				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
 			}
 		}
 	}
 
     public bool generateTriangleStrips = true;
 }
