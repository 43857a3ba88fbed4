/*
 * Plays a flipbook on the renderer's material: Awake preloads numbered textures, and Update
 * alternates between waiting WaitToPlay frames and stepping through the frames, advancing one
 * every AnimDelay Update calls. Counts are in frames, not seconds.
 */
using UnityEngine;
using System.Collections.Generic;
public class GUIAnimSprite : MonoBehaviour {
	public	string	TexturePathNoNum	= string.Empty;
	public int IndexDigit = 2;
	public int AnimationNum = 1;
	public int AnimDelay = 1;

	public	int		WaitToPlay			= 255;
	public	bool	UseDither			= true;

	private List<Texture> m_pTexList	= new List<Texture>();

	enum eFLOW
	{
		WAIT,PLAY_ANIM
	};

	private	eFLOW	m_eFlow			= eFLOW.WAIT;
	private	int		m_sCounter		= 0;
	private	int		m_sFrameNow		= 0;
	private	int		m_sWaitCounter	= 0;

	// Use this for initialization
	public void Awake () {
		// Starting the wait counter at WaitToPlay makes the first Update begin playing at once.
		m_sWaitCounter	= WaitToPlay;
		//テクスチャを事前にロード
		for( int i = 0; i < AnimationNum; i ++)
		{
			string fmt		= "{0:";
			for( int j = 0; j < IndexDigit; j++)
			{
				fmt += "0";
			}
			fmt += '}';
			// With IndexDigit 2 the format is {0:00}, so frame 1 loads TexturePathNoNum followed
			// by 01, with _Dither added when UseDither is set.
			string texName	= string.Format( TexturePathNoNum + fmt, i + 1 );
			if( UseDither )
			{
				texName += "_Dither";
			}
			Texture tex = (Texture)AssetManager.LoadTexture(texName, 1, 1, TextureFormat.RGBA4444, false, false);
			if( null == tex )
			{
				Debug.Log("--[TORTADOR]" + name + "::nullTexture =" + texName );
				// Loading stops at the first missing texture, so frames after it are never shown.
				break;
			}
			m_pTexList.Add( tex );
		}
	}
	
	// Update is called once per frame
	public void Update () {
	
		if( m_eFlow == eFLOW.WAIT )
		{
			m_sWaitCounter ++;
			if( m_sWaitCounter >= WaitToPlay )
			{
				m_sWaitCounter = 0;
				m_eFlow = eFLOW.PLAY_ANIM;
			}
		}else if( m_eFlow == eFLOW.PLAY_ANIM ) {
			m_sCounter ++;
			if( m_sCounter >= AnimDelay )
			{
				m_sCounter = 0;
				m_sFrameNow ++;
				if( m_sFrameNow >= AnimationNum )
				{
					m_sFrameNow = 0;
					m_eFlow = eFLOW.WAIT;
					return;
				}
			}
			if( m_sFrameNow < m_pTexList.Count )
			{
				renderer.material.mainTexture =  m_pTexList[ m_sFrameNow ];
			}
		}
	}
}
