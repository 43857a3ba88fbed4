using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;	
#endif


[ExecuteInEditMode]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
[AddComponentMenu("ex2D Sprite/Sprite Tile")]
public class exSpriteTile : exSprite
{		
	void Start()
	{
		if(meshFilter && meshFilter_.sharedMesh != null)
		{
			ReBuildMesh(meshFilter_.sharedMesh);
		}	
	}

	public void ReBuildMesh(Mesh _mesh)
	{
		exAtlas _atlas = atlas;
		
		if(_atlas != null && 0 <= index && index < _atlas.elements.Length)
		{
			if(width==0 || height==0)
			{
				return;
			}
			
			exAtlas.Element _e = _atlas.elements[index];
			
			float _iw = _e.trimRect.width;
			float _ih = _e.trimRect.height;
			
			float _xCoord, _yCoord, _w, _h;
			_xCoord = _e.coords.x;
			_yCoord = _e.coords.y;
			_w = _e.coords.width;
			_h = _e.coords.height;
			
			Vector2[] _uv_bounds = null;
			
			_uv_bounds= new Vector2[4];
			
			_uv_bounds[0].x = _xCoord;
			_uv_bounds[0].y = _yCoord+_h;
			
			_uv_bounds[1].x = _xCoord+_w;
			_uv_bounds[1].y = _yCoord+_h;
			
			_uv_bounds[2].x = _xCoord;
			_uv_bounds[2].y = _yCoord;
			
			_uv_bounds[3].x = _xCoord+_w;
			_uv_bounds[3].y = _yCoord;
			
			float _panelWidth = width;
			float _panelHeight = height;
		
			int _amountH = (int)_panelWidth / (int)_iw;
			int _amountV = (int)_panelHeight / (int)_ih;
			int _tmpH = 0;
			int _tmpV = 0;
			
			if((int)_panelWidth % (int)_iw > 0) _tmpH = 1;
			if((int)_panelHeight % (int)_ih > 0) _tmpV = 1;
			
			Vector3 _lt_bounds = Vector3.zero;
			
			switch(anchor)
			{
			case Anchor.TopLeft:
					_lt_bounds.x = 0;
					_lt_bounds.y = 0;
					break;
			case Anchor.TopCenter:
					_lt_bounds.x = -_panelWidth*0.5f;
					_lt_bounds.y = 0;
					break;
			case Anchor.TopRight:
					_lt_bounds.x = -_panelWidth;
					_lt_bounds.y = 0;
					break;
			case Anchor.MiddleLeft:
					_lt_bounds.x = 0;
					_lt_bounds.y = _panelHeight*0.5f;
					break;
			case Anchor.MiddleCenter:
					_lt_bounds.x = -_panelWidth*0.5f;
					_lt_bounds.y = _panelHeight*0.5f;
					break;
			case Anchor.MiddleRight:
					_lt_bounds.x = -_panelWidth;
					_lt_bounds.y = _panelHeight*0.5f;
					break;
			case Anchor.BottomLeft:
					_lt_bounds.x = 0;
					_lt_bounds.y = _panelHeight;
					break;
			case Anchor.BottomCenter:
					_lt_bounds.x = -_panelWidth*0.5f;
					_lt_bounds.y = _panelHeight;
					break;
			case Anchor.BottomRight:
					_lt_bounds.x = -_panelWidth;
					_lt_bounds.y = _panelHeight;
					break;	
			}
			
			if(useTextureOffset)
			{
				_lt_bounds.x += offset.x;
				_lt_bounds.y += offset.y;
			}
			
			int _MeshH = _amountH + _tmpH;
			int _MeshV = _amountV + _tmpV;
			
			if(_MeshH<1 || _MeshV<1) {
				return;
			}
		
			Vector3[] aVertices = new Vector3[_MeshH*_MeshV*4];
			Vector2[] aUVs = new Vector2[_MeshH*_MeshV*4];
			Color[] aColors = new Color[_MeshH*_MeshV*4];
			
			int[] aTriangles = new int[6*_MeshH*_MeshV];
			
			for(int j=0; j<_MeshV; ++j)
			{
				for(int i=0; i<_MeshH; ++i)
				{
					int _verticeIndex = (_MeshH*j+i)*4;

					for(int n=0; n<4; ++n)
					{
						aVertices[_verticeIndex+n].x = _lt_bounds.x+_iw*i + _iw*(n%2);
						aVertices[_verticeIndex+n].y = _lt_bounds.y-_ih*j - _ih*(n/2);
						aVertices[_verticeIndex+n].z = 0.0f;
					
						aUVs[_verticeIndex+n].x = _uv_bounds[n].x;
						aUVs[_verticeIndex+n].y = _uv_bounds[n].y;

						aColors[_verticeIndex+n].r = color.r;
						aColors[_verticeIndex+n].g = color.g;
						aColors[_verticeIndex+n].b = color.b;
						aColors[_verticeIndex+n].a = color.a;	
						
						float _percent;
						if(i == _MeshH-1 && _tmpH==1 && n%2!=0)
						{
							_percent = (_iw-(aVertices[_verticeIndex+n].x-(_lt_bounds.x+_panelWidth)))/_iw;
							aUVs[_verticeIndex+n].x = _uv_bounds[0].x + (_uv_bounds[1].x-_uv_bounds[0].x)*_percent;
							aVertices[_verticeIndex+n].x = _lt_bounds.x+_panelWidth;
						}
						
						if(j == _MeshV-1 && _tmpV==1 && n/2!=0)
						{
							_percent = (_ih-((_lt_bounds.y-_panelHeight)-aVertices[_verticeIndex+n].y))/_ih;
							aUVs[_verticeIndex+n].y = _uv_bounds[0].y + (_uv_bounds[2].y-_uv_bounds[0].y)*_percent;
							aVertices[_verticeIndex+n].y = _lt_bounds.y-_panelHeight;
						}
					}
				}
			}
			
			for(int n=0; n<(_MeshH*_MeshV); ++n)
			{
				int _index = 4*n;
				aTriangles[6*n+0] = _index;
				aTriangles[6*n+1] = _index+1;
				aTriangles[6*n+2] = _index+2;
				aTriangles[6*n+3] = _index+3;
				aTriangles[6*n+4] = _index+2;
				aTriangles[6*n+5] = _index+1;
			}
			
			_mesh.vertices = aVertices;
			_mesh.uv = aUVs;
			_mesh.colors = aColors;
			_mesh.triangles = aTriangles;
		}	
	}
		
	public override void Commit()
	{	
		exPlane.UpdateFlags _flags = updateFlags;
		
		base.Commit();
		
		if(((int)_flags & 3) != 0 && meshFilter && meshFilter_.sharedMesh != null)
		{
			ReBuildMesh(meshFilter_.sharedMesh);
		}
	}
}
