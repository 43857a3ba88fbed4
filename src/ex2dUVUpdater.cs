using UnityEngine;

//exSpriteの名称指定で出力されるUV座標のみ変更するクラス
public class ex2dUVUpdater : MonoBehaviour
{

	[SerializeField] public string	spriteName			= string.Empty		;	// 現在のスプライト名称

	public ex2dUVUpdater () {}

	void Awake ()
	{

	}

	/// <summary>
	/// UVs are written only here, so spriteName must be set before Start; later changes do nothing.
	/// An empty or unknown name leaves the mesh alone.
	/// </summary>
	void Start ()
	{
 		// 呼出側オブジェクト下層の Sprite 群を取得
		exSprite sprite = gameObject.GetComponent<exSprite>();

		if (sprite != null) {

			exAtlas atlas = sprite.atlas;
			
	    	if (atlas != null) {

				int index		= -1;

				if (spriteName == string.Empty) {
				}
				else{
					index = atlas.GetIndexByName(spriteName);
				}
				if( 0 <= index && index < atlas.elements.Length ) {

					float x, y, width, height;

					exAtlas.Element E = atlas.elements[ index ];

					x      = E.coords.x;
					y      = E.coords.y;
					width  = E.coords.width;
					height = E.coords.height;

					MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();

					if (meshFilter != null)	{

						// mesh gives this object its own copy, so other objects sharing the mesh
						// keep their UVs.
						Mesh mesh = meshFilter.mesh;

						if (mesh != null)
						{
							Vector2[] uv = mesh.uv;

							// Vertices 0 and 1 take the element's top edge and 2 and 3 its bottom,
							// while 0 and 2 take its left. The mesh needs at least four UVs.
							uv[0].x = x;
							uv[0].y = y + height;
							
							uv[1].x = x + width;
							uv[1].y = y + height;
							
							uv[2].x = x;
							uv[2].y = y;
							
							uv[3].x = x + width;
							uv[3].y = y;

							mesh.uv = uv;
						}
					}
				}
			}	
		} 
	}   
} // class end

/*
= Tips =

 exClass ex2dUVUpdater を使った sprite の名前変更でのスプライト操作。
 ある程度の大きさのある sprite 画像を切り替えたいとき。

 ■使い方

 ・使用する sprite オブジェクトの下層に space オブジェクトを作成しコフカー追加
 ・追加した space に ex2dUVUpdater コンポーネントを追加

 ・exSprite 側の spriteName は { 名称でない場合描画されないため } Undo オプションで戻すこと。■

 ・スクリプトからの変化させ方

 「sprite3」という名称にしたとする場合のスクリプト内対象オブジェクト指定
 
  GameObject (space のオブジェクト変数);

 で取得したオブジェクトに対して、

  (space のオブジェクト変数)GetComponent<ex2dUVUpdater>().spriteName = "sprite3";

 で UVMapping の上書きを実施する。

* = End of File. = *
*/
