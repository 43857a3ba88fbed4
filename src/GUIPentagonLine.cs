/*
 * Draws a soft-edged outline for a five-axis pentagon chart. Each frame, Update places the five
 * corners from size, and BuildLine turns the closed polyline into a strip of quads stacked in
 * layers, with the outer layers wider and more transparent. The result is written into the mesh on
 * the MeshFilter.
 */
using System;
using UnityEngine;

public class GUIPentagonLine : MonoBehaviour
{
	
	public Color LineColor;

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
	
	Color[] color;

	Vector3[] lines;
	
	/// <summary>
	/// Each segment gets level quads of four vertices each, offset on both sides of the segment
	/// along its perpendicular (-y, x). Layer j reaches thick + (level-j-1)*aliace from the center
	/// line and has alpha (j+1)/level.
	/// </summary>
	private void BuildLine(Vector3[] vert, float thick, float aliace, int level){
		//線の数
		int cnt = vert.Length;

		triangles = new int[cnt * 3 * 2 * level];
		
		float basethick = thick / level;
		
		vertices = new Vector3[cnt * level * 4];
		uvs = new Vector2[cnt * level * 4];
		color = new Color[cnt * level * 4];

		for(int i = 0; i < cnt-1; i++){
			Vector3 vec = vert[i+1] - vert[i];
			vec.Normalize();
			for(int j = 0; j < level; j++){
				Color col = new Color(LineColor.r, LineColor.g, LineColor.b, 1.0f * ((float)(j+1)/(float)level));
				// With thick 0.15, aliace 0.4 and level 4, layer 0 reaches 1.35 to each side at
				// alpha 0.25, and layer 3 reaches 0.15 at alpha 1.
				vertices[(i*level + j)*4+0] = new Vector3(vert[i+0].x + (thick + (level-j-1)*aliace)* -vec.y, vert[i+0].y + (thick + (level-j-1)*aliace)* vec.x, 0);
				vertices[(i*level + j)*4+1] = new Vector3(vert[i+0].x - (thick + (level-j-1)*aliace)* -vec.y, vert[i+0].y - (thick + (level-j-1)*aliace)* vec.x, 0);
				vertices[(i*level + j)*4+2] = new Vector3(vert[i+1].x + (thick + (level-j-1)*aliace)* -vec.y, vert[i+1].y + (thick + (level-j-1)*aliace)* vec.x, 0);
				vertices[(i*level + j)*4+3] = new Vector3(vert[i+1].x - (thick + (level-j-1)*aliace)* -vec.y, vert[i+1].y - (thick + (level-j-1)*aliace)* vec.x, 0);
				color[(i*level + j)*4] = col;
				color[(i*level + j)*4+1] = col;
				color[(i*level + j)*4+2] = col;
				color[(i*level + j)*4+3] = col;
				uvs[(i*level + j)*4+0] = Vector2.zero;
				uvs[(i*level + j)*4+1] = Vector2.zero;
				uvs[(i*level + j)*4+2] = Vector2.zero;
				uvs[(i*level + j)*4+3] = Vector2.zero;
			}
		}
		
		for(int i = 0;i < cnt-1;i++){
			for(int j = 0; j < level; j++){
				// Each quad is split into the triangles (2,1,0) and (1,2,3) of its own four
				// vertices.
				triangles[(i * level + j) * 6] = (i*level + j)*4 + 2;
				triangles[(i * level + j) * 6 + 1] = (i*level + j)*4 + 1;
				triangles[(i * level + j) * 6 + 2] = (i*level + j)*4;
		
				triangles[(i * level + j) * 6 + 3] = (i*level + j)*4 + 1;
				triangles[(i * level + j) * 6 + 4] = (i*level + j)*4 + 2;
				triangles[(i * level + j) * 6 + 5] = (i*level + j)*4 + 3;
			}
		}
	}
	
    // Use this for initialization
	void Start () {
        mesh = new Mesh();
		
        meshFilter = (MeshFilter)GetComponent("MeshFilter");
        lineRenderer = (LineRenderer)GetComponent("LineRenderer");
				
		size = new float[5] { 1f, 1f, 1f, 1f, 1f};
	}
    
    // Update is called once per frame
	void Update() {
		mesh.Clear();
		
		Vector3[] pent = new Vector3[6];
		for(int i = 0; i < 5; i++){
			// Corner i sits 72*i degrees clockwise from the top at a radius of (size*0.8+0.2)*100,
			// so a size of 0 gives 20, 0.5 gives 60 and 1 gives 100.
			pent[i] = new Vector3(Mathf.Sin((Mathf.PI/180)*i*72)*(size[i]*0.8f+0.2f)*100, Mathf.Cos((Mathf.PI/180)*i*72)*(size[i]*0.8f+0.2f)*100, 0);
		}
		// Repeating the first corner closes the outline into five segments.
		pent[5] = pent[0];
		
		BuildLine(pent, 0.15f, 0.4f, 4);
		
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.uv = uvs;
        mesh.colors = color;

		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		
		meshFilter.sharedMesh = mesh;
		meshFilter.sharedMesh.name = "PentagonMesh";
	}
}
