/*
 * Fills a five-axis pentagon chart as a triangle fan. Start fixes the center vertex, the five fan
 * triangles and the uvs. Each frame, Update recomputes the five corners from size and rebuilds the
 * mesh on the MeshFilter.
 */
using UnityEngine;

public class GUIPentagonMesh : MonoBehaviour
{
    Mesh mesh;
	
    MeshFilter meshFilter;
	LineRenderer lineRenderer;
	
	//5つの項目の値, 0-1までの範囲で指定
    public float[] size;
    
	//三角メッシュの頂点
    Vector3[] vertices;
    
	//表面は反時計回りに定義
	int[] triangles;
	
	//uv値 必ずしも使わないが一応定義しておく
    Vector2[] uvs;

	Vector3[] lines;
    
	
    // Use this for initialization
    void Start () {
        mesh = new Mesh();
        meshFilter = (MeshFilter)GetComponent("MeshFilter");
        lineRenderer = (LineRenderer)GetComponent("LineRenderer");

		triangles = new int[15];
		
		//面は時計回りに定義
		//これは表面
		triangles[0] = 0;
		triangles[1] = 1;
		triangles[2] = 2;
		triangles[3] = 0;
		triangles[4] = 2;
		triangles[5] = 3;
		triangles[6] = 0;
		triangles[7] = 3;
		triangles[8] = 4;
		triangles[9] = 0;
		triangles[10] = 4;
		triangles[11] = 5;
        triangles[12] = 0;
		triangles[13] = 5;
		triangles[14] = 1;
            
		vertices = new Vector3[6];		
        vertices[0] = Vector3.zero;
	
		lines = new Vector3[6];		
		// Every axis starts at 1, the full 100-unit radius, until size is changed.
		size = new float[5] { 1f, 1f, 1f, 1f, 1f};
		
		uvs = new Vector2[6];
		uvs[0] = Vector2.zero;
		uvs[1] = Vector2.right;
		uvs[2] = Vector2.up;
		uvs[3] = Vector2.up;
		uvs[4] = Vector2.up;
		uvs[5] = Vector2.up;
    }
    
    // Update is called once per frame
    void Update () {
        mesh.Clear();
		
		// Corner k sits 72*k degrees clockwise from the top at a radius of (size[k]*0.8+0.2)*100,
		// so a value of zero still leaves 20 units.
		vertices[1] = new Vector3(Mathf.Sin((Mathf.PI/180)*0*72)*(size[0]*0.8f+0.2f)*100, Mathf.Cos((Mathf.PI/180)*0*72)*(size[0]*0.8f+0.2f)*100, 0);
		vertices[2] = new Vector3(Mathf.Sin((Mathf.PI/180)*1*72)*(size[1]*0.8f+0.2f)*100, Mathf.Cos((Mathf.PI/180)*1*72)*(size[1]*0.8f+0.2f)*100, 0);
		vertices[3] = new Vector3(Mathf.Sin((Mathf.PI/180)*2*72)*(size[2]*0.8f+0.2f)*100, Mathf.Cos((Mathf.PI/180)*2*72)*(size[2]*0.8f+0.2f)*100, 0);
		vertices[4] = new Vector3(Mathf.Sin((Mathf.PI/180)*3*72)*(size[3]*0.8f+0.2f)*100, Mathf.Cos((Mathf.PI/180)*3*72)*(size[3]*0.8f+0.2f)*100, 0);
		vertices[5] = new Vector3(Mathf.Sin((Mathf.PI/180)*4*72)*(size[4]*0.8f+0.2f)*100, Mathf.Cos((Mathf.PI/180)*4*72)*(size[4]*0.8f+0.2f)*100, 0);
	        
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.uv = uvs;

		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		
		meshFilter.sharedMesh = mesh;
		meshFilter.sharedMesh.name = "PentagonMesh";
	}
}
