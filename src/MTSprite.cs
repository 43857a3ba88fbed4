/*
 * Builds one mesh out of a list of MTSpriteData quads, all drawn with the single material set by
 * SetMaterial. Callers add sprite records, may fill their UVs and size from an exAtlas, may sort
 * them by depth, and then call RefreshVertexAll to rebuild vertices, colors, UVs and triangles
 * from the current list. Awake must run first, since it takes the mesh and creates the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("MT Sprite/Sprite")]
[RequireComponent (typeof (MeshFilter))]
[RequireComponent (typeof (MeshRenderer))]
public class MTSprite : MonoBehaviour
{
	// Pivot point
	public enum ANCHOR_TYPE
	{
		CTR,
		UL,
		U,
		UR,
		R,
		DR,
		D,
		DL,
		L,
	};
	
	private Mesh mesh;
	private Material mat;
	
	public exAtlas atlas;
	
	private List<MTSpriteData> mtSprs;
	
	
	void Awake ()
	{
		mesh = this.gameObject.GetComponent<MeshFilter>().mesh;
		mesh.Clear();
		
		mtSprs = new List<MTSpriteData>();
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void SetMaterial(Texture2D tex, string shaderName)
	{
		mat = this.gameObject.renderer.material;
		mat.mainTexture = tex;
		
		Shader shader = Shader.Find(shaderName);
		mat.shader = shader;
	}
	
	
	/// <summary>
	/// Replaces the sprite's UVs with the four corners of its atlas element, in the order
	/// upper-left, upper-right, lower-left, lower-right, which RefreshVertexAll pairs with its
	/// vertices. For an unknown name the UV list is left empty.
	/// </summary>
	public void SetUVFromEXAtlas(MTSpriteData sd, exAtlas atls)
	{
		sd.uvs = new List<Vector2>();
		
		int idx = atls.GetIndexByName(sd.sprName);
		if(idx == -1){
			Debug.LogError("non sprite " + sd.sprName);
			return;
		}
		
		exAtlas.Element e = atls.elements[idx];
		
		Rect r = e.coords;
		Vector2 v;
		
		v = new Vector2(r.x, r.y + r.height);  sd.uvs.Add(v);
		v = new Vector2(r.x + r.width, r.y + r.height);  sd.uvs.Add(v);
		v = new Vector2(r.x, r.y);  sd.uvs.Add(v);
		v = new Vector2(r.x + r.width, r.y);  sd.uvs.Add(v);
		
		r = e.trimRect;
		
		// Only a zero width or height is replaced by the element's trimmed size, so a size set
		// beforehand is kept.
		if(sd.wh.x == 0.0f || sd.wh.y == 0.0f){
			sd.wh.x = r.width;
			sd.wh.y = r.height;
		}
	}
	
	public void AddSprite(MTSpriteData sd)
	{
		mtSprs.Add(sd);
	}
	
	public MTSpriteData GetSpriteByName(string sprName)
	{
		int i;
		// Linear search: with duplicate names the first match wins, and no match returns null.
		for(i = 0; i < mtSprs.Count; i++){
			if(mtSprs[i].sprName == sprName){
				break;
			}
		}
		
		if(i < mtSprs.Count){
			return mtSprs[i];
		} else {
			return null;
		}
	}
	
	public void SetSpriteActiveByName(string sprName, bool active)
	{
		int i;
		for(i = 0; i < mtSprs.Count; i++){
			if(mtSprs[i].sprName == sprName){
				break;
			}
		}
		
		if(i < mtSprs.Count){
			mtSprs[i].active = active;
		}
	}
	
	/// <summary>
	/// Orders by descending z, so sprites with larger z come first in the list and in the mesh.
	/// </summary>
	private int CompareAccount_Z_SORT(MTSpriteData x, MTSpriteData y)
	{
		if(x.ctr.z < y.ctr.z){
			return 1;
		} else if(x.ctr.z > y.ctr.z){
			return -1;
		} else {
			return 0;
		}
	}
	
	public void SortSprites()
	{
		mtSprs.Sort(CompareAccount_Z_SORT);
	}
	
	public void RefreshVertexAll()
	{
		int num = mtSprs.Count;
		
		Vector3[] v = new Vector3[num * 4];
		Vector2[] uv = new Vector2[num * 4];
		Color[] col = new Color[num * 4];
		int[] tr = new int[num * 6];
		
		mesh.Clear();
		
		for(int i = 0; i < mtSprs.Count; i++){
			// A skipped sprite keeps all-zero entries in every array, so its six indices all point
			// at vertex 0 and form empty triangles, and later sprites keep their slots.
			if(mtSprs[i].active == false) continue;
			
			float w = mtSprs[i].wh.x * mtSprs[i].scl.x;
			float h = mtSprs[i].wh.y * mtSprs[i].scl.y;
			
			float rx = 0.0f;
			float ry = 0.0f;
			// The anchor sets the offset from ctr to the upper-left corner. For CTR with w=100 and
			// h=50, rx=-50 and ry=25, so the quad spans x from ctr.x-50 to ctr.x+50 and y from
			// ctr.y+25 down to ctr.y-25.
			switch(mtSprs[i].aType){
			case ANCHOR_TYPE.CTR:
				rx = -w / 2.0f;
				ry = h / 2.0f;
				break;
			case ANCHOR_TYPE.UL:
				rx = 0.0f;
				ry = 0.0f;
				break;
			case ANCHOR_TYPE.U:
				rx = -w / 2.0f;
				ry = 0.0f;
				break;
			case ANCHOR_TYPE.UR:
				rx = -w;
				ry = 0.0f;
				break;
			case ANCHOR_TYPE.R:
				rx = -w;
				ry = h / 2.0f;
				break;
			case ANCHOR_TYPE.DR:
				rx = -w;
				ry = h;
				break;
			case ANCHOR_TYPE.D:
				rx = -w / 2.0f;
				ry = h;
				break;
			case ANCHOR_TYPE.DL:
				rx = 0.0f;
				ry = h;
				break;
			case ANCHOR_TYPE.L:
				rx = 0.0f;
				ry = h / 2.0f;
				break;
			default:
				rx = 0.0f;
				ry = 0.0f;
				break;
			}
			
			
			v[4 * i + 0].x = mtSprs[i].ctr.x + rx;
			v[4 * i + 0].y = mtSprs[i].ctr.y + ry;
			v[4 * i + 0].z = mtSprs[i].ctr.z;
			
			v[4 * i + 1].x = mtSprs[i].ctr.x + rx + w;
			v[4 * i + 1].y = mtSprs[i].ctr.y + ry;
			v[4 * i + 1].z = mtSprs[i].ctr.z;
			
			v[4 * i + 2].x = mtSprs[i].ctr.x + rx;
			v[4 * i + 2].y = mtSprs[i].ctr.y + ry - h;
			v[4 * i + 2].z = mtSprs[i].ctr.z;
			
			v[4 * i + 3].x = mtSprs[i].ctr.x + rx + w;
			v[4 * i + 3].y = mtSprs[i].ctr.y + ry - h;
			v[4 * i + 3].z = mtSprs[i].ctr.z;
			
			
			col[4 * i + 0].r = mtSprs[i].col.r;
			col[4 * i + 0].g = mtSprs[i].col.g;
			col[4 * i + 0].b = mtSprs[i].col.b;
			col[4 * i + 0].a = mtSprs[i].col.a;
			
			col[4 * i + 1].r = mtSprs[i].col.r;
			col[4 * i + 1].g = mtSprs[i].col.g;
			col[4 * i + 1].b = mtSprs[i].col.b;
			col[4 * i + 1].a = mtSprs[i].col.a;
			
			col[4 * i + 2].r = mtSprs[i].col.r;
			col[4 * i + 2].g = mtSprs[i].col.g;
			col[4 * i + 2].b = mtSprs[i].col.b;
			col[4 * i + 2].a = mtSprs[i].col.a;
			
			col[4 * i + 3].r = mtSprs[i].col.r;
			col[4 * i + 3].g = mtSprs[i].col.g;
			col[4 * i + 3].b = mtSprs[i].col.b;
			col[4 * i + 3].a = mtSprs[i].col.a;
			
			
			uv[4 * i + 0].x = mtSprs[i].uvs[0].x;
			uv[4 * i + 0].y = mtSprs[i].uvs[0].y;
			
			uv[4 * i + 1].x = mtSprs[i].uvs[1].x;
			uv[4 * i + 1].y = mtSprs[i].uvs[1].y;
			
			uv[4 * i + 2].x = mtSprs[i].uvs[2].x;
			uv[4 * i + 2].y = mtSprs[i].uvs[2].y;
			
			uv[4 * i + 3].x = mtSprs[i].uvs[3].x;
			uv[4 * i + 3].y = mtSprs[i].uvs[3].y;
			
			// Each quad is two triangles, (0,1,2) and (2,1,3), using the corner order above, with
			// sprite i's indices offset by 4*i.
			tr[6 * i + 0] = 0 + 4*i;
			tr[6 * i + 1] = 1 + 4*i;
			tr[6 * i + 2] = 2 + 4*i;
			tr[6 * i + 3] = 2 + 4*i;
			tr[6 * i + 4] = 1 + 4*i;
			tr[6 * i + 5] = 3 + 4*i;
		}
		
		mesh.vertices = v;
		mesh.uv = uv;
		mesh.colors = col;
		mesh.triangles = tr;
		mesh.MarkDynamic();
	}
}

public class MTSpriteData
{
	public string sprName;
	public bool active;
	public Vector3 rot;
	
	public MTSprite.ANCHOR_TYPE aType;
	
	public Vector3 ctr;
	public Vector2 scl;
	public Vector2 wh;
	
	public Color col;
	
	public List<Vector2> uvs;
	
	public MTSpriteData()
	{
		sprName = string.Empty;
		// A new record starts inactive, so RefreshVertexAll draws it only after active is set to
		// true.
		active = false;
		rot = new Vector3(0.0f, 0.0f, 0.0f);
		
		aType = MTSprite.ANCHOR_TYPE.CTR;
		
		ctr = new Vector3(0.0f, 0.0f, 0.0f);
		scl = new Vector2(1.0f, 1.0f);
		wh = new Vector2(0.0f, 0.0f);
		col = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
		uvs = new List<Vector2>();
		Vector2 v;
		// The default UVs cover the whole texture, in the corner order RefreshVertexAll expects.
		v = new Vector2(0.0f, 1.0f); 	uvs.Add(v);
		v = new Vector2(1.0f, 1.0f); 	uvs.Add(v);
		v = new Vector2(0.0f, 0.0f); 	uvs.Add(v);
		v = new Vector2(1.0f, 0.0f); 	uvs.Add(v);
	}
}
