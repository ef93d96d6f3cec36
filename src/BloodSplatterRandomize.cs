/*
 * Randomly offsets every mesh vertex by up to 0.5 units along x and z when the object wakes, then
 * refits the bounds.
 */
using UnityEngine;

public class BloodSplatterRandomize : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		Mesh myMesh = GetComponent<MeshFilter>().mesh;
		Vector3[] vertices = myMesh.vertices;
		
		for (int i = 0; i < vertices.Length; i++)
		{
			vertices[i].x += Random.Range(-0.5f, 0.5f);
			vertices[i].z += Random.Range(-0.5f, 0.5f);
		}
	
		myMesh.vertices = vertices;
		myMesh.RecalculateBounds();
	}

}
