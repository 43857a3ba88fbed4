/*
 * Plays the coin gain or loss effect as a dialog. Awake reads the static coinUp flag to pick the
 * up or down animation prefab and sound effect. On a gain it also clones a spark prefab ten times
 * at random offsets. Show then activates those sparks and tweens each one toward a fixed point,
 * staggered in time. A touch release asks GoldAnimeControl to skip its ending.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// コイン増減時のエフェクト
/// </summary>
public class CMDGoldChange : CommonDialog
{
	#region 変数
    private const int SparkNum = 10;
	public static CMDGoldChange instance = null;

	/// <summary>
	/// Read only in Awake, so it must be set before the dialog is instantiated; later changes do
	/// not affect an existing instance.
	/// </summary>
	public static bool coinUp = true;
	

	private GameObject goAnime ;

    private List<GameObject> goSparkList;
	#endregion

	#region 関数
	
	protected override void Awake () {
		
		instance = this;
		
		base.Awake ();

        GameObject goSpark = null;

        goSparkList = new List<GameObject>();

        if (coinUp)
        {
            goSpark = Instantiate(Resources.Load("Prefab/ballSparkStar", typeof(GameObject))) as GameObject;

            goAnime = Instantiate(Resources.Load("Prefab/coinUpEX2", typeof(GameObject))) as GameObject;

            GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_COIN_UP, false, false, 3);
       
        }
        else
        {
			goAnime = Instantiate(Resources.Load("Prefab/coinDownEX2", typeof(GameObject))) as GameObject;

            GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_COIN_DOWN, false, false, 3);

        }

		goAnime.transform.parent = this.gameObject.transform;
        goAnime.transform.localPosition = Vector3.zero;

        // goSpark stays null on a loss, so goSparkList remains empty and the loop in Show does
        // nothing.
        if (null != goSpark)
        {
            goSpark.transform.parent = this.gameObject.transform;
            goSpark.transform.localPosition = Vector3.zero;
            for (int i = 0; i < SparkNum; i++)
            {
                GameObject goSpark01 = Instantiate(goSpark) as GameObject;
                goSpark01.transform.parent = this.gameObject.transform;
                // Each clone starts within ±10 units of the centre in x and y, at z -10.
                goSpark01.transform.localPosition = new Vector3(Random.Range(-10f, 10f), Random.Range(-10f, 10f), -10f);
                goSpark01.name = "spark"+ i;
                Debug.Log("spark"+ goSpark01.name);
                goSparkList.Add(goSpark01);
            }
            // The template is kept as an inactive child; only the clones are animated.
            goSpark.SetActive(false);
        }
	}
	
	void OnDestroy () 
	{
		base.OnDestroy ();

		instance = null;
	}
	
	protected override void InitChild( Transform tran)
	{
		base.InitChild(tran);
	}
	
	public override void Show(System.Action<int> f = null, float sizeX = 0.0f, float sizeY = 0.0f, float aT = 0.0f)
	{
		// The aT argument is not forwarded; zeros and false are passed instead.
		base.Show(f, sizeX, sizeY, 0,0, false);
        Debug.Log("show:" + goSparkList.Count.ToString());

        // Delays run 0.01, 0.11, 0.21 and so on, so the tenth spark starts at 0.91 seconds.
        float timeCount = 0.01f;

        foreach (GameObject obj in goSparkList)
        {
            obj.SetActive(true);
            iTween.MoveTo(obj, iTween.Hash("x", 111, "y", 537,
                     "time", 0.2, "delay", timeCount));
            timeCount += 0.1f;
        }
	}

	protected override void Update()
	{
	 	base.Update();	
		
	}

	/// <summary>
	/// 画面のフリック
	/// </summary>
	/// <param name="touch"></param>
	/// <param name="pos"></param>
    public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
    {
        // With no GoldAnimeControl present, a touch does nothing.
        if (GoldAnimeControl.instance != null)
        {
            GoldAnimeControl.instance.SkipEndAnimation();
        }
    }
	
	#endregion
}
