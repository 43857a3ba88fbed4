/*
 * Static helpers that change what sprite components show. They look up a named frame in an exAtlas
 * and apply it to an exSprite or exSpriteBorder. They can replace the texture of an atlas or of a
 * UIWidget material with one loaded through Resources, or copy a pixel block from a loaded texture
 * into the texture the sprite or widget already draws. The Png helpers pass LoadTexture's result
 * into these, and the pixel copiers call Apply once after LoadImage has written the whole block.
 */
using UnityEngine;

/*---------------------------------------------------------
 * Ex2DUtil
 * ・2DObjectに必要な汎用的な機能群
 * -------------------------------------------------------*/
public class Ex2DUtil : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
    #region publicメソッド

    /*---------------------------------------------------------
    * Ex2DUtil::LoadTexture
    * ・テクスチャデータ取得
    * ・mipmapしてない
    * -------------------------------------------------------*/
    public static Texture2D LoadTexture( string texname )
    {
        // Resources.Load takes a path under a Resources folder, without the file extension; the as
        // cast yields null both when nothing is found and when the asset is not a Texture2D, and
        // that null is returned as is.
        Texture2D tex = Resources.Load( texname ) as Texture2D;

        return tex;
    }

    /*---------------------------------------------------------
    * Ex2DUtil::ChangeSpriteExSprite
    * ・sprNameからexAtlasを経由して、exSpriteのUVを変える
    * -------------------------------------------------------*/
    public static Rect ChangeSpriteExSprite( exSprite exsp , string sprName)
    {

        // atlasを取りだす
        exAtlas atlas = exsp.atlas;


        // 文字からID取得
        int id = atlas.GetIndexByName( sprName );

        // GetIndexByName reports an unknown name as -1; the sprite is then left unchanged and an
        // all-zero Rect is returned.
        if( id == -1 )
        {
            Debug.LogError("non sprite "+sprName);
            return new Rect();
        }

        // UV変更
        exsp.SetSprite( atlas , id );

        // X,Yを切り替え
        Rect r = atlas.elements[id].trimRect;

        // The sprite takes the frame's trimmed size, so a 32 by 48 trimRect makes the sprite 32
        // wide and 48 high whatever it was before; the same trimRect is returned to the caller.
        exsp.width  = r.width;
        exsp.height = r.height;


        return r;
    }

    /*---------------------------------------------------------
    * Ex2DUtil::ChangeSpriteExSpriteBorder
    * ・sprNameからexAtlasを経由して、exSpriteBorderの
    * ・UVを変える
    * -------------------------------------------------------*/
    public static bool ChangeSpriteExSpriteBorder( exSpriteBorder exspb , string sprName )
    {
        // borderとatlasを取りだす
        exGUIBorder border = exspb.guiBorder;

        exAtlas  atlas     = exspb.atlas;
        // Returns false when the sprite has no atlas or sprName is not in it.
        if( atlas != null )
        {
            // 文字からID取得
            int id = atlas.GetIndexByName( sprName );
            // An unknown name is logged and reported as false before SetBorder runs, so the border
            // keeps the frame it had.
            if( id == -1 )
            {
                Debug.LogError("non sprite "+sprName);
                return false;
            }

            // BorderにUVを反映
            exspb.SetBorder( border, atlas,id );

            return true;
        }
        return false;
    }

    /*---------------------------------------------------------
    * Ex2DUtil::ChangeTexExSprite
    * ・Texture2DからexAtlasとexSpriteのMaterialのTextureを変える
    * -------------------------------------------------------*/
    public static void ChangeTexExSprite( exSprite exsp , Texture2D tex2d )
    {
        // atlasとmaterialの扱いに注意

        // atlasを取りだす
        exAtlas atlas = exsp.atlas;


        // テクスチャを変更
        atlas.material.mainTexture = tex2d;
        // Both the material's mainTexture and the atlas's own texture field are replaced, so the
        // atlas and what its material draws stay in step; the change is made on the shared atlas,
        // not on exsp alone.
        atlas.texture = tex2d;

    }
    /*---------------------------------------------------------
    * Ex2DUtil::ChangeTexUIWidget
    * ・Texture2DからUIWidgetのMaterialのTextureを変える
    * -------------------------------------------------------*/
    public static void ChangeTexUIWidget( UIWidget wdg , Texture2D tex2d )
    {
        // materialの扱いに注意

        Material mat = wdg.material;

        // テクスチャを変更
        if( mat != null )
        {
            // When the widget has no material the call does nothing and logs nothing.
            mat.mainTexture = tex2d;
        }
    }
    
    /*---------------------------------------------------------
    * Ex2DUtil::LoadImage
    * ・srcTexのx,yからdstTexのx,yにコピー、サイズはw,h
    * ・mipmapしていないサイズ
    * -------------------------------------------------------*/
    public static void LoadImage( Texture2D srcTex, int srcX , int srcY, Texture2D dstTex, int dstX, int dstY, int w , int h)
    {
        // Copies a w by h block row by row, reading source pixel (srcX+j, srcY+i) and writing
        // destination (dstX+j, dstY+i); with srcX=10, srcY=5, dstX=0, dstY=0, w=2, h=1 it copies
        // (10,5) to (0,0) and (11,5) to (1,0), and a zero or negative w or h copies nothing.
        int j, i;
        Color c = new Color( 0.0f , 0.0f, 0.0f, 1.0f );
        for( i=0; i<h ; i++ )
        {
            for( j=0; j<w ; j++ )
            {
                c = srcTex.GetPixel( srcX + j, srcY +i);
                // SetPixel changes only the CPU-side pixels; nothing shows until the caller runs
                // Apply on dstTex, which the two LoadImagePng methods do after the whole block.
                dstTex.SetPixel( dstX+j, dstY+i, c );
            }
        }


    }

    /*---------------------------------------------------------
    * MakeNewAtlasFromTex
    * ・texからexAtlasを作成する
    * ・exSprでmaterialシェーダーを取得して
    * ・インスタンスを作る
    * -------------------------------------------------------*/
    public static exAtlas MakeNewAtlasFromTex( Texture2D tex,
                                               exSprite exsp,
                                               int spw,
                                               int sph,
                                               string sprName)
    {
        // newexatlasつくる
        exAtlas ret = new exAtlas();

        // パラーメータ設定
        ret.elements = new exAtlas.Element[1];
        // A one-element atlas is built whose single frame records the full texture size as its
        // original width and height.
        exAtlas.Element ele = new exAtlas.Element();

        ele.name           = sprName;
        ele.originalWidth  = tex.width;
        ele.originalHeight = tex.height;
        ele.trimRect = new Rect(0f, 0f, 1, 1.0f);
        // coords are UV fractions of the texture, so spw=64 on a 256-wide texture gives a width of
        // 0.25, and the frame covers an spw by sph pixel area starting at UV (0,0).
        ele.coords          = new Rect(0.0f, 0.0f, (float)spw / (float)tex.width, (float)sph / (float)tex.height );

        ele.rotated        = false;
        ret.elements[0] = ele;

        // シェースを設定
        ret.material = exsp.atlas.material;
        // ret.material is the same Material object as exsp.atlas.material, not a copy, so this
        // line also retextures exsp's own atlas material and anything else that uses it.
        ret.material.mainTexture = tex;
        ret.texture = tex;
        return ret;
    }

    
    /*---------------------------------------------------------
    * ChangePngExSprite
    * ・pngnameからテクスチャを作り、exSpriteのテクスチャを変更する
    * -------------------------------------------------------*/
    public static void ChangePngExSprite(   exSprite exsp , string pngname )
    {
        // pngname is a Resources path; a missing asset yields a null texture, which
        // ChangeTexExSprite then assigns.
        Texture2D tex = LoadTexture( pngname );

        ChangeTexExSprite( exsp , tex );
    }

    /*---------------------------------------------------------
    * ChangePngUIWidget
    * ・pngnameからテクスチャを作り、UIWidgetのテクスチャを変更する
    * -------------------------------------------------------*/
    public static void ChangePngUIWidget(   UIWidget wdg , string pngname )
    {
        Texture2D tex = LoadTexture( pngname );

        ChangeTexUIWidget( wdg , tex );
    }
    /*---------------------------------------------------------
    * LoadImagePngToExSprite
    * ・pngnameからテクスチャを作り、srcTexのx,yからdstTexのx,yにコピー、サイズはw,h
    * -------------------------------------------------------*/
    public static void LoadImagePngToExSprite( exSprite  exsp,
                                               int dstX, int dstY,
                                               string pngname, 
                                               int srcX, int srcY, 
                                               int w, int h)
    {

        // Spriteのテクスチャからデータ持ってくる
        Texture2D dstTex;
        Texture2D srcTex;

        Material mat = exsp.atlas.material;

        // The copy is skipped when the atlas has no material.
        if ( mat != null )
        {
            // The destination is the material's current mainTexture, changed in place rather than
            // replaced, so everything drawing with that texture shows the copied pixels.
            dstTex = exsp.atlas.material.mainTexture as Texture2D;
            
            // ファイルからテクスチャ取り出し
            srcTex = LoadTexture( pngname );

            // 切り取ったテクスチャ登録
            LoadImage( srcTex, srcX,srcY,dstTex, dstX,dstY, w,h);
            // Apply runs once after the whole block so all changed pixels are uploaded together.
            dstTex.Apply();

        }
    }
    /*---------------------------------------------------------
    * LoadImagePngToUIWidget
    * ・pngnameからテクスチャを作り、srcTexのx,yからdstTexのx,yにコピー、サイズはw,h
    * -------------------------------------------------------*/
    public static void LoadImagePngToUIWidget( UIWidget  wdg,
                                               int dstX, int dstY,
                                               string pngname, 
                                               int srcX, int srcY, 
                                               int w, int h)
    {

        // Spriteのテクスチャからデータ持ってくる
        Texture2D dstTex;
        Texture2D srcTex;

        Material mat = wdg.material;

        // マテリアルがあればコピー
        if ( mat != null )
        {
            // As with the sprite version, the widget material's existing texture is the
            // destination and is changed in place.
            dstTex = wdg.material.mainTexture as Texture2D;

            // ファイルからテクスチャ取り出し
            srcTex = LoadTexture( pngname );

            // 切り取ったテクスチャ登録
            LoadImage( srcTex, srcX,srcY,dstTex, dstX,dstY, w,h);
            dstTex.Apply();

        }
    }
    #endregion
}
