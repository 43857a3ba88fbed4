/*
 * Extends the ex2D sprite so its mesh shows the atlas element named by spriteName, by rewriting
 * only the four UVs. Start applies this once. Commit reapplies it after base.Commit whenever size
 * or vertex changes were pending, so the name-based UVs are written last.
 */
using UnityEngine;


// スプライトネームによって生成する exSprite の拡張クラス
[AddComponentMenu("ex2D Sprite/Sprite 2")]
[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class exSprite2 : exSprite
{
	[SerializeField] public string	spriteName			= string.Empty		;	// 現在のスプライト名称

	void Start ()
	{
		if( meshFilter && meshFilter_.sharedMesh  != null) {
			ReBuildMesh(meshFilter_.sharedMesh);
		}
	}

	public void ReBuildMesh(Mesh _mesh)
	{
		exAtlas atlas = this.atlas;

    	if (atlas != null)
		{
			int index = -1;
			
			if (spriteName == string.Empty) {
			}
			else{
				index = atlas.GetIndexByName(spriteName);
			}

			// An empty name keeps index at -1, and this check skips the rewrite for it and for any
			// index outside the elements array.
			if ( 0 <= index && index < atlas.elements.Length ) {

				float x, y, width, height;

				exAtlas.Element E = atlas.elements[ index ];

				x      = E.coords.x;
				y      = E.coords.y;
				width  = E.coords.width;
				height = E.coords.height;

				Vector2[] uv = _mesh.uv;

				// Corners 0 to 3 get top-left, top-right, bottom-left and bottom-right of the
				// element rectangle, e.g. x 0.25, y 0.5, size 0.25 gives uv0 (0.25, 0.75) and uv3
				// (0.5, 0.5).
				uv[0].x = x;
				uv[0].y = y + height;
				
				uv[1].x = x + width;
				uv[1].y = y + height;
				
				uv[2].x = x;
				uv[2].y = y;
				
				uv[3].x = x + width;
				uv[3].y = y;

				_mesh.uv = uv;
			}
		}
	}
	
	public override void Commit ()
	{
		// The flags are read before base.Commit so the check below sees what was pending on entry.
		exPlane.UpdateFlags updateFlags = this.updateFlags;
			
		base.Commit ();

		if( ( updateFlags & ( exPlane.UpdateFlags.ApplySize | exPlane.UpdateFlags.ApplyVertices) ) != 0 &&
		    meshFilter && meshFilter_.sharedMesh  != null) {

			ReBuildMesh(meshFilter_.sharedMesh);
		}
	}
}

/*
= Tips =

 C# class exSprite2 は スプライトの名前 をカスタムし、情報を生成するクラスです。
 その事により sprite 画像を一枚に固定できます。

 ■使い方

 追加したいオブジェクトに exSprite2 コンポーネントを追加

 ■コンポーネント変更箇所（インスペクター）

 spriteName は初期状態（非アクティブ状態時）の名称。
 Undo は使用しないで。アプリ実行前にこの項目の指定をする。

 * SpriteName にアイコンの名前を Shader の横の項目に直接入力する。

* = End of File. = *
*/
