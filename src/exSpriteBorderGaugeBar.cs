/*
 * Turns an ex2D border sprite into a gauge whose 4x4-vertex mesh is cut at barValue. The cut runs
 * from the left edge, or from the bottom edge when isVertical is set. Changing barValue sets the
 * size and vertex flags. The next Commit then runs the base commit and ReBuildMesh, which moves
 * the vertices past the cut onto it and moves their UVs to the matching point inside the same
 * column or row, so the shown part is cropped rather than squeezed. Start applies the cut once
 * when the bar begins below full.
 */
using UnityEngine;

[AddComponentMenu("ex2D Sprite/Sprite Border GaugeBar")]
[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class exSpriteBorderGaugeBar : exSpriteBorder
{
	[SerializeField] public bool		isVertical			=		false	;	// スライド表示 縦横切り替え

	float	barValue_ = 1.0f;	// 変更感知用バックアッピング値
	
	public float barValue
	{
		get {
			return barValue_;
		}
		set {
			float tmpValue = value;
			
			// Input is clamped to 0..1, e.g. 1.3 becomes 1 and -0.2 becomes 0, and the flags are
			// set only when the stored value changes.
			tmpValue = Mathf.Min( Mathf.Max( tmpValue, 0.0f), 1.0f );
			
			if ( barValue_ != tmpValue ) {
				barValue_  = tmpValue;
				updateFlags = (exPlane.UpdateFlags.ApplySize | exPlane.UpdateFlags.ApplyVertices);
			}
		}
	}
	
	void Start ()
	{
		// At 1.0, ReBuildMesh would move the right column to where it already is, so Start skips
		// it.
		if ( barValue_ < 1.0f && meshFilter && meshFilter_.sharedMesh  != null ) {
			ReBuildMesh(meshFilter_.sharedMesh);
		}
	}
	
/*
2
  3231     3231     3231     3231
 ■■■■  ■■■■  ■■■■  ■■■■
 ■■■■  ■■■■  ■■■■  ■■■■
 1100     1100     1100     1100
1
*/
	public void ReBuildMesh(Mesh _mesh)
	{
		// Borders are measured from the vertices the mesh holds when called, with vertex 0 at the
		// left and 3, 7, 11, 15 forming the right column.
		Vector3[]	vertices	= _mesh.vertices	;
		Vector2[]	uv			= _mesh.uv			;
		
		float[]		border		= new float[4]		;	// 横切り替え境界値(左右・下上)
		
		if ( isVertical == false ) {
		// 横ゲージの時
			float length = vertices[3].x - vertices[0].x;
			
			// Each column edge becomes a fraction of the width, e.g. x at 0, 10, 90 and 100 give
			// border {1, 0.9, 0.1, 0}. A bar of 0.95 then moves only the right column to 95, 0.5
			// moves columns 2 and 3 to 50, and 0.05 moves columns 1 to 3 to 5; a bar of 0
			// collapses the mesh to the left edge.
			border[0] = (vertices[3].x - vertices[0].x) / length;
			border[1] = (vertices[2].x - vertices[0].x) / length;
			
			border[2] = (vertices[1].x - vertices[0].x) / length;
			border[3] = (vertices[0].x - vertices[0].x) / length;

			if ( barValue_ >= border[1] ) {	// 1~0.75
				float posX = ((barValue_ ) * length) + vertices[0].x;
				
				vertices[3].x = posX;
				vertices[7].x = posX;
				vertices[11].x = posX;
				vertices[15].x = posX;

				// The position inside the chosen column maps to the same share of its UV span,
				// e.g. 0.95 between 0.9 and 1 gives 0.5, halfway from uv[2] to uv[3].
				float interpolateBar = ( (barValue_ )- border[1] ) / ( border[0] - border[1]);
				
				float uvX = uv[2].x + interpolateBar * ( uv[3].x - uv[2].x );

				uv[3].x =  uvX;
				uv[7].x =  uvX;
				uv[11].x = uvX;
				uv[15].x = uvX;
			}
			else if ( barValue_ >= border[2] ) { // 0.75~0.50
				float posX = ((barValue_) * length) + vertices[0].x;
				
				vertices[2].x = posX;
				vertices[3].x = posX;

				vertices[6].x = posX;
				vertices[7].x = posX;

				vertices[10].x = posX;
				vertices[11].x = posX;

				vertices[14].x = posX;
				vertices[15].x = posX;
				
				// With the example borders, 0.5 gives (0.5 - 0.1) / 0.8 = 0.5 along the middle
				// column's UVs.
				float interpolateBar =  ( (barValue_ ) - border[2] ) / ( border[1] - border[2]);
				
				float uvX = uv[1].x  +  interpolateBar * ( uv[2].x - uv[1].x );

				uv[2].x  = uvX;
				
				uv[3].x  = uvX;
				
				uv[6].x  = uvX;
				
				uv[7].x  = uvX;
				
				uv[10].x  = uvX;
				
				uv[11].x  = uvX;
				
				uv[14].x  = uvX;
				
				uv[15].x  = uvX;
				
			}
			else if ( barValue_ >= border[3] ) { // 0.50~0.25
				float posX = ((barValue_) * length ) + vertices[0].x;
				
				vertices[1].x = posX;

				vertices[2].x = posX;
				vertices[3].x = posX;

				vertices[5].x = posX;
				vertices[6].x = posX;
				vertices[7].x = posX;
				
				vertices[9].x = posX;
				vertices[10].x = posX;
				vertices[11].x = posX;
				
				vertices[13].x = posX;
				vertices[14].x = posX;
				vertices[15].x = posX;
				
				float interpolateBar =  ( (barValue_) - border[3] ) / ( border[2] - border[3]);

				float uvX = uv[0].x +  interpolateBar * ( uv[1].x - uv[0].x );

				uv[1].x  = uvX;
				
				uv[2].x  = uvX;
				
				uv[3].x  = uvX;
				
				uv[5].x  = uvX;
				
				uv[6].x  = uvX;
				
				uv[7].x  = uvX;
				
				uv[9].x  = uvX;
				
				uv[10].x = uvX;
				
				uv[11].x = uvX;
				
				uv[13].x = uvX;
				
				uv[14].x = uvX;
				
				uv[15].x = uvX;
			}
		} else {
		// 縦ゲージの時
			float length = vertices[0].y - vertices[12].y;
			
			// Here rows run top to bottom: vertices 0 to 3 form the top row and 12 to 15 the
			// bottom, so the fill grows upward from vertex 12 and each branch lowers the rows
			// above the cut.
			border[0] = (vertices[0].y - vertices[12].y) / length;
			border[1] = (vertices[4].y - vertices[12].y) / length;
		
			border[2] = (vertices[8].y - vertices[12].y) / length;
			border[3] = (vertices[12].y - vertices[12].y) / length;
			
			if ( barValue_ >= border[1] ) {	// 1~0.75
				float posY = ((barValue_) * length ) + vertices[12].y;
				
				vertices[0].y = posY;
				vertices[1].y = posY;
				vertices[2].y = posY;
				vertices[3].y = posY;

				float interpolateBar = ( (barValue_ )- border[1] ) / ( border[0] - border[1]);
				
				float uvY = uv[4].y + interpolateBar * ( uv[0].y - uv[4].y );

				uv[0].y =  uvY;
				uv[1].y =  uvY;
				uv[2].y =  uvY;
				uv[3].y =  uvY;
			}
			else if ( barValue_ >= border[2] ) { // 0.75~0.50
				float posY = ((barValue_) * length ) + vertices[12].y;
				
				vertices[0].y = posY;
				vertices[4].y = posY;

				vertices[1].y = posY;
				vertices[5].y = posY;

				vertices[2].y = posY;
				vertices[6].y = posY;

				vertices[3].y = posY;
				vertices[7].y = posY;
			
				float interpolateBar =  ( (barValue_) - border[2] ) / ( border[1] - border[2]);

				float uvY = uv[8].y  +  interpolateBar * ( uv[4].y - uv[8].y );

				uv[0].y = uvY;
				uv[4].y = uvY;
				
				uv[1].y = uvY;
				uv[5].y = uvY;
				
				uv[2].y = uvY;
				uv[6].y = uvY;
				
				uv[3].y = uvY;
				uv[7].y = uvY;
			}
			else if ( barValue_ >= border[3] ) { // 0.50~0.25
				float posY = ((barValue_ ) * length)+ vertices[12].y;
				
				vertices[0].y = posY;
				vertices[4].y = posY;
				vertices[8].y = posY;

				vertices[1].y = posY;
				vertices[5].y = posY;
				vertices[9].y = posY;

				vertices[2].y = posY;
				vertices[6].y = posY;
				vertices[10].y = posY;

				vertices[3].y = posY;
				vertices[7].y = posY;
				vertices[11].y = posY;

				float interpolateBar =  ( (barValue_ ) - border[3] ) / ( border[2] - border[3]);

				float uvY = uv[12].y +  interpolateBar * ( uv[8].y - uv[12].y );

				uv[0].y = uvY;
				uv[4].y = uvY;
				uv[8].y = uvY;
				
				uv[1].y = uvY;
				uv[5].y = uvY;
				uv[9].y = uvY;
				
				uv[2].y = uvY;
				uv[6].y = uvY;
				uv[10].y = uvY;
				
				uv[3].y = uvY;
				uv[7].y = uvY;
				uv[11].y = uvY;

			}
		
		}
		
		// Mesh.vertices and Mesh.uv hand out copies, so the edits reach the mesh only through
		// these assignments.
		_mesh.vertices = vertices;
		
		_mesh.uv = uv;

	}
		
	public override void Commit ()
	{
		// Read before base.Commit, as in exSprite2, so the rebuild check sees the flags pending on
		// entry.
		exPlane.UpdateFlags updateFlags = this.updateFlags;
			
		base.Commit ();
		
	
		if( ( updateFlags & ( exPlane.UpdateFlags.ApplySize | exPlane.UpdateFlags.ApplyVertices) ) != 0 &&
		    meshFilter && meshFilter_.sharedMesh  != null ) {
			
			ReBuildMesh(meshFilter_.sharedMesh);
		}
		
	}
}

/*
= Tips =
 exSpriteBorderGaugeBar.cs

 ■使い方

 ・横スライドの場合
　　追加したいオブジェクトに exSpriteBorderGaugeBar コンポーネントを追加
 ・縦スライドの場合
　　追加したいオブジェクトに exSpriteBorderGaugeBar コンポーネントを追加し、isVertical を有効にする

 ■コンポーネント設定変更箇所（インスペクター）

 * isVertical で縦横のスライド表示を切り替える。
 * barValue (0～1) でゲージの表示量を指定する。
----
* = End of File. = *
*/
