/*
 * Drives a loading screen that plays an intro or an update window and then walks a chain of checks
 * and downloads (asset bundle info, master data, asset bundle files, user data) before fading out
 * to the title or to the tutorial. NextAction is the central step. Each server callback and each
 * finished download run calls it again, and the flags isCheckAssetBundleNum and userDataDownload,
 * together with downloadList, decide which stage runs next. Bundles are fetched by
 * ConnectDownloadOne, either one after another or spread over parallel worker coroutines grouped
 * by SaveType. The workers share CoroutineError and two counters, so one failure pauses all of
 * them behind a single retry dialog. When NextAction finds nothing left to do it sets nextscreen,
 * and Update then starts the fade-out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[Serializable]
public class GUIScreenDownload : GUIScreen
{
	/// <summary>
	/// Seconds waited before the white-in object plays; used only on the full-intro path, not when
	/// the update window is shown.
	/// </summary>
	[SerializeField]
	private float WhiteInWaitTime = 0.8f;
	[SerializeField]
	private float FadeInWindowWait = 0.5f;
	[SerializeField]
	private float FadeOutFlashWait = 0.5f;
	[SerializeField]
	private float FadeOutFlashingWait = 0.12f;
	[SerializeField]
	private float FadeOutEndWait = 1.5f;
	[SerializeField]
	private GameStringsFont gsfPercentage;
	[SerializeField]
	private GameStringsFont gsfHelpTitle;
	[SerializeField]
	private SupportScaleGuage ssgBar;
	[SerializeField]
	private SsSprite ssspEarth;
	[SerializeField]
	private GameObject TitleLogo;
	[SerializeField]
	private GameObject EarthObject;
	/// <summary>
	/// Delay before the earth sprite animation plays; only read when the tutorial step is below 8.
	/// </summary>
	[SerializeField]
	private float ssspAnimPlayWait;
	[SerializeField]
	private GameObject WhiteInObject;
	[SerializeField]
	private GameObject FlashObject;
	[SerializeField]
	private GameObject UniverseObject;
	/// <summary>
	/// Played one by one, each followed by its own AfterWaitTime, during the intro; all are
	/// reversed together in EndEventCoroutine.
	/// </summary>
	[SerializeField]
	private FadeObjectListNode[] FadeObjectLists;
	[SerializeField]
	private GameObject BlackBG;
	[SerializeField]
	private GameObject WindowUpdate;
	[SerializeField]
	private GameStringsFont gsfUpdatePercentage;
	[SerializeField]
	private SupportScaleGuage ssgUpdateBar;
	/// <summary>
	/// Finished bundle count, capped at downloadList.Count. downloadMax gains one unit for an
	/// online master-data read plus one per bundle that needs updating.
	/// </summary>
	private int downloadCount;
	private int downloadMax;
	/// <summary>
	/// Next position in downloadList for sequential mode; reset to 0 before each download run and
	/// advanced only after a bundle is saved.
	/// </summary>
	private int indexAssetBundleLoad;
	/// <summary>
	/// Set once the asset bundle info request has been sent, so NextAction's first stage runs only
	/// once; cleared when the request fails so that it is sent again.
	/// </summary>
	private bool isCheckAssetBundleNum;
	private List<AssetBundleVersionInfo> downloadList;
	/// <summary>
	/// Set whenever something was refreshed, so that NextAction ends with a SYSTEM_START request;
	/// cleared only when that request succeeds.
	/// </summary>
	private bool userDataDownload;
	/// <summary>
	/// Incremented every frame by Update; nextscreen is acted on only once count is above zero.
	/// </summary>
	private int count;
	private bool nextscreen;
	/// <summary>
	/// Holds one line per downloaded bundle: SaveType, size, timings and url. The column header is
	/// prepended when a run completes.
	/// </summary>
	public static string timelog = string.Empty;
	/// <summary>
	/// Seconds per tick of the time-based progress. The time-based percent is elapsed seconds
	/// divided by this, so with 3 the bar reaches 100 after 300 seconds.
	/// </summary>
	public float judgeTime = 3f;
	private float startTime;
	/// <summary>
	/// Number of parallel workers still running. The coroutine that owns an error waits until
	/// CoroutineCntWaiting reaches this value before it shows the dialog.
	/// </summary>
	private int CoroutineCntWorking;
	private int CoroutineCntWaiting;
	/// <summary>
	/// True while a download error dialog is pending; every worker and every failed download waits
	/// while it is set.
	/// </summary>
	private bool CoroutineError;
	/// <summary>
	/// Incremented by each ConnectDownload run and by ErrorDialog; workers compare it with the id
	/// they captured and stop once it has changed.
	/// </summary>
	private int downloadRunId;
	/// <summary>
	/// Chooses the update-window presentation instead of the full intro animation.
	/// </summary>
	private bool bUpdate;
	private GUIScreenDownload.DL_TYPE DlType = GUIScreenDownload.DL_TYPE.PARALLEL;
	private int DL_PARALLEL_COUNT_BIG = 1;
	/// <summary>
	/// The MIDDLE and SMALL counts set both how many workers of that group start and the modulo
	/// stride each worker uses over downloadList.
	/// </summary>
	private int DL_PARALLEL_COUNT_MIDDLE = 2;
	private int DL_PARALLEL_COUNT_SMALL = 4;
	public static GUIScreenDownload instance;
	protected override void Awake()
	{
		base.Awake();
		// Exposes the live screen through a static field; OnDestroy sets it back to null.
		GUIScreenDownload.instance = this;
		RsGUIManager.RemoveDialogAll(true);
		RsGUIManager.ReqScreen("UIScreen", false, true, true);
	}
	private void OnDestroy()
	{
		base.OnDestroy();
		GUIScreenDownload.instance = null;
		// Clearing the flag makes the forced first download apply to only one visit of this
		// screen.
		if (!APIAgent.Instance.IsForceFirstDownload)
		{
			return;
		}
		APIAgent.Instance.IsForceFirstDownload = false;
	}
	protected override void Start()
	{
		base.Start();
		this.downloadCount = 0;
	}
	public void SetDeception(int num, int max)
	{
		this.downloadCount = 1;
		this.UpdateBar();
	}
	public override void ShowGUI()
	{
		base.ShowGUI();
		Debug.Log("DL_showGUI");
		APIAgent.Instance.SetIndicatorOff(true);
		// Step - 1 > 0 means step 2 or later, so the update window is used outside the tutorial or
		// after its first step; a forced first download always gets the full intro.
		if (!masterDataManager.Instance.tutorialData.IsTutorial || masterDataManager.Instance.tutorialData.Step - 1 > 0)
		{
			this.bUpdate = true;
		}
		if (APIAgent.Instance.IsForceFirstDownload)
		{
			this.bUpdate = false;
		}
		base.StartCoroutine("StartEventCoroutine");
	}
	private IEnumerator StartEventCoroutine()
	{
		this.ssgBar.SetPercent(0f);
		this.ssgUpdateBar.SetPercent(0f);
		this.downloadCount = 0;
		this.downloadMax = 0;
		Debug.Log("DL_playBGM");
		GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_LOADING);
		Debug.Log("DL_playingBGM");
		if (this.FlashObject != null)
		{
			this.FlashObject.SetActive(false);
		}
		// Update path: the window grows from zero scale to full size with a 0.5 s spring and an
		// indicator is added, with no waiting before the chain starts.
		if (this.bUpdate)
		{
			this.BlackBG.SetActive(true);
			this.WindowUpdate.SetActive(true);
			this.WindowUpdate.transform.localScale = new Vector3(0f, 0f, this.WindowUpdate.transform.localScale.z);
			iTween.ScaleTo(this.WindowUpdate, new Hashtable
			{
				{
					"x",
					1f
				},
				{
					"y",
					1f
				},
				{
					"time",
					0.5f
				},
				{
					"islocal",
					true
				},
				{
					"easeType",
					"spring"
				}
			});
			float indicatorY = -0.48f;
			NpIndicatorViewController.AddIndicator(0, indicatorY);
		}
		else
		{
			this.BlackBG.SetActive(false);
			this.WindowUpdate.SetActive(false);
			yield return new WaitForSeconds(this.WhiteInWaitTime);
			if (this.WhiteInObject != null)
			{
				this.WhiteInObject.SendMessage("Play");
			}
		}
		// Before tutorial step 8 the universe and earth are hidden while the earth sprite and
		// title logo animate in; from step 8 on they are shown at once and the logo is hidden.
		if (masterDataManager.Instance.tutorialData.Step < 8)
		{
			if (this.UniverseObject != null)
			{
				this.UniverseObject.SetActive(false);
			}
			if (this.EarthObject != null)
			{
				this.EarthObject.SetActive(false);
			}
			yield return new WaitForSeconds(this.ssspAnimPlayWait);
			this.ssspEarth.Play();
			yield return new WaitForSeconds(this.FadeInWindowWait);
			if (this.TitleLogo != null)
			{
				this.TitleLogo.SendMessage("Play", 1.5f);
			}
			foreach (FadeObjectListNode node in this.FadeObjectLists)
			{
				node.TargetObject.SendMessage("Play", 1f);
				yield return new WaitForSeconds(node.AfterWaitTime);
			}
		}
		else
		{
			if (this.UniverseObject != null)
			{
				this.UniverseObject.SetActive(true);
			}
			if (this.EarthObject != null)
			{
				this.EarthObject.SetActive(true);
			}
			if (this.TitleLogo != null)
			{
				this.TitleLogo.SetActive(false);
			}
			foreach (FadeObjectListNode node in this.FadeObjectLists)
			{
				node.TargetObject.SendMessage("Play", 1f);
				yield return new WaitForSeconds(node.AfterWaitTime);
			}
		}
		// The bar ticker and the NextAction chain start only after the intro waits above have
		// finished.
		base.StartCoroutine(this.UpdateBarCoroutine());
		this.NextAction();
	}
	private void Update()
	{
		// Clearing nextscreen right away keeps EndEventCoroutine from starting a second time on
		// later frames.
		if (this.nextscreen && this.count > 0)
		{
			Debug.Log("NextAction:end");
			Singleton<MonsterManager>.Instance.setMonsterManagerData();
			base.StartCoroutine("EndEventCoroutine");
			this.nextscreen = false;
		}
		this.count++;
	}
	private void UpdateBar()
	{
		// A zero downloadMax means nothing is counted for download, so the bar shows full.
		if (this.downloadMax == 0)
		{
			this.ssgBar.SetPercent(1f);
			this.ssgUpdateBar.SetPercent(1f);
			this.gsfPercentage.text = "100";
			this.gsfUpdatePercentage.text = "100";
		}
		else
		{
			// Integer percent, for example 3 of 12 gives 25. The real count is shown only when it
			// is ahead of the time-based percent, such as 25 against 10 after 30 s with judgeTime
			// 3.
			int downloadPercent = Math.Abs(this.downloadCount * 100 / this.downloadMax);
			if ((double)Math.Abs((Time.time - this.startTime) / this.judgeTime) < (double)downloadPercent)
			{
				this.ssgBar.SetNum(this.downloadMax, this.downloadCount);
				this.ssgUpdateBar.SetNum(this.downloadMax, this.downloadCount);
				this.gsfPercentage.text = downloadPercent.ToString();
				this.gsfUpdatePercentage.text = downloadPercent.ToString();
			}
		}
	}
	private IEnumerator UpdateBarCoroutine()
	{
		this.startTime = Time.time;
		// Never exits on its own. Every judgeTime seconds it shows the elapsed-time percent, for
		// example 20 at 60 s. It does so when nothing is counted, or when that percent is under
		// 100 and above the real percent.
		while (true)
		{
			yield return new WaitForSeconds(this.judgeTime);
			float percent = Math.Abs((Time.time - this.startTime) / this.judgeTime);
			if (this.downloadMax == 0 || (100f > percent && Math.Abs(this.downloadCount * 100 / this.downloadMax) < percent))
			{
				this.ssgBar.SetPercent(percent / 100f);
				this.ssgUpdateBar.SetPercent(percent / 100f);
				this.gsfPercentage.text = ((int)percent).ToString();
				this.gsfUpdatePercentage.text = ((int)percent).ToString();
			}
		}
	}
	private IEnumerator EndEventCoroutine()
	{
		// Forces the bar to 100 regardless of what either progress source last showed.
		this.ssgBar.SetPercent(1f);
		this.ssgUpdateBar.SetPercent(1f);
		this.gsfPercentage.text = "100";
		this.gsfUpdatePercentage.text = "100";
		if (this.bUpdate)
		{
			NpIndicatorViewController.RemoveIndicator();
		}
		foreach (FadeObjectListNode node in this.FadeObjectLists)
		{
			node.TargetObject.SendMessage("Reverse", 2f);
		}
		yield return new WaitForSeconds(this.FadeOutFlashWait);
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_WORLD_TITLE, false, false, 3);
		if (this.FlashObject != null)
		{
			this.FlashObject.SetActive(true);
		}
		yield return new WaitForSeconds(this.FadeOutFlashingWait);
		if (this.UniverseObject != null)
		{
			this.UniverseObject.SetActive(true);
		}
		Debug.Log("DL_stopBGM");
		GameSoundManager.Instance.stopBGM();
		Debug.Log("DL_unloadBGM");
		GameSoundManager.Instance.UnLoadResourceBgmMainClip();
		yield return new WaitForSeconds(this.FadeOutEndWait);
		APIAgent.Instance.SetIndicatorOff(false);
		Debug.Log("DL_end");
		// Only the first tutorial step continues into the tutorial; every other case goes to the
		// title screen.
		if (masterDataManager.Instance.tutorialData.IsTutorial && masterDataManager.Instance.tutorialData.Step == 1)
		{
			GUIMain.NextTutorialScreen();
		}
		else
		{
			GUIMain.ReqScreen("UITopTitle", true);
		}
	}
	private void NextAction()
	{
		// First stage: if the bundle version is flagged as an error, the info is invalid, or a
		// first download is forced, the bundle info is requested once and the chain waits for its
		// callback.
		if (APIAgent.Instance.IsUseAssetBundle)
		{
			if (!this.isCheckAssetBundleNum)
			{
				if (masterDataManager.Instance.userTemporary.CheckAssetBundleVersionError() || !VersionDataMgr.IsAssetBundleVersionInfoValid())
				{
					GC.Collect();
					this.userDataDownload = true;
					this.isCheckAssetBundleNum = true;
					Debug.Log("NextAction:AssetBundleSizeCheck");
					this.AccessForAssetBundleUpdate();
					return;
				}
				if (APIAgent.Instance.IsForceFirstDownload)
				{
					GC.Collect();
					this.userDataDownload = true;
					this.isCheckAssetBundleNum = true;
					Debug.Log("NextAction:AssetBundleSizeCheck");
					this.AccessForAssetBundleUpdate();
					return;
				}
			}
		}
		// Master data stage: online, a server read is started and counted as one unit of
		// downloadMax; offline, the data is built locally and NextAction re-enters at once.
		if (VersionDataMgr.IsMasterDataUpdateNeeded())
		{
			Debug.Log("@@@ IsMasterDataUpdateNeeded");
			GC.Collect();
			this.userDataDownload = true;
			if (APIAgent.Instance.IsOnline)
			{
				VersionDataMgr.SetupReadMasterData();
				this.downloadMax++;
				APIAgent.Instance.SetAccessFixed(true);
				VersionDataMgr.ReadMasterDataStartForClient(this, "cbSuccessForMaster", "cbErrorForMaster");
			}
			else
			{
				APIAgent.Instance.ConstructMasterDataForLocal();
				this.NextAction();
			}
			return;
		}
		if (APIAgent.Instance.IsUseAssetBundle)
		{
			Debug.Log("@@@ IsUseAssetBundle");
			// Bundle stage: still flagged, so the files collected in downloadList are downloaded;
			// ConnectDownload calls NextAction again when the run completes.
			if (masterDataManager.Instance.userTemporary.CheckAssetBundleVersionError() || !VersionDataMgr.IsAssetBundleVersionInfoValid())
			{
				GC.Collect();
				this.userDataDownload = true;
				Debug.Log(string.Concat(new object[]
				{
					"start download:",
					this.downloadCount,
					"/",
					this.downloadMax
				}));
				this.indexAssetBundleLoad = 0;
				base.StartCoroutine(this.ConnectDownload());
				return;
			}
		}
		// Final stage: the user data is refreshed if anything changed or it is invalid; otherwise
		// the screen is marked done for Update to pick up.
		if (this.userDataDownload || !masterDataManager.Instance.IsUserDataValid)
		{
			Debug.Log("NextAction:userData");
			APIAgent.Instance.Access(APIAccessId.SYSTEM_START, this, "cbSuccessForStart", "cbErrorForStart", null, false, false);
		}
		else
		{
			this.nextscreen = true;
		}
	}
	private void cbSuccessForMaster(UnityEngine.Object obj)
	{
		// The loop call receives the same callbacks as the start call; the access lock is released
		// and the chain moves on only when it returns true.
		if (VersionDataMgr.ReadMasterDataLoopForClient(obj, this, "cbSuccessForMaster", "cbErrorForMaster"))
		{
			Util.DeleteITween(base.gameObject);
			APIAgent.Instance.SetMasterDataConnect(true);
			APIAgent.Instance.SetAccessFixed(false);
			this.NextAction();
		}
	}
	private void cbErrorForMaster()
	{
		// Releases the access lock and re-enters NextAction, which checks again whether master
		// data is still needed.
		APIAgent.Instance.SetAccessFixed(false);
		this.NextAction();
	}
	private void cbSuccessForStart()
	{
		this.userDataDownload = false;
		this.NextAction();
	}
	private void cbErrorForStart()
	{
		// userDataDownload stays set, so NextAction sends the SYSTEM_START request again.
		this.NextAction();
	}
	private void AccessForAssetBundleUpdate()
	{
		APIAgent.Instance.Access(APIAccessId.SYSTEM_GET_ASSET_BUNDLE_INFO_FOR_FIRST, this, "cbSuccessForAssetBundleUpdate", "cbErrorForAssetBundleUpdate", null, false, false);
	}
	private void cbSuccessForAssetBundleUpdate()
	{
		this.StartAssetDownload();
	}
	private void cbErrorForAssetBundleUpdate()
	{
		// Clearing the flag lets NextAction's first stage send the info request again.
		this.isCheckAssetBundleNum = false;
		this.NextAction();
	}
	private void StartAssetDownload()
	{
		this.downloadList = new List<AssetBundleVersionInfo>();
		Debug.Log("@@ StartAssetDownload");
		// Collects only the entries whose version check reports an update; downloadMax grows by
		// that number on top of any master-data unit.
		foreach (string key in masterDataManager.Instance.userTemporary.m_oDictAssetBundleInfo.Keys)
		{
			if (VersionDataMgr.CheckAssetBundleVersionInfoUpdated(masterDataManager.Instance.userTemporary.m_oDictAssetBundleInfo[key]))
			{
				this.downloadList.Add(masterDataManager.Instance.userTemporary.m_oDictAssetBundleInfo[key]);
			}
		}
		this.downloadMax += this.downloadList.Count;
		Debug.Log("@@ downloadMax = " + this.downloadMax);
		this.UpdateBar();
		// isCheckAssetBundleNum is already set here, so NextAction skips the info request and goes
		// on to master data and then the bundle download.
		this.NextAction();
	}
	private IEnumerator ConnectDownload()
	{
		Debug.Log("(o_o)v ConnectDownload() start");
		float sTime = Time.realtimeSinceStartup;
		// A new run id makes any worker from an earlier run stop at its next check.
		int runId = ++this.downloadRunId;
		yield return null;
		// Sequential mode: loops on indexAssetBundleLoad, which ConnectDownloadOne advances after
		// each saved bundle.
		if (this.DlType == GUIScreenDownload.DL_TYPE.SINGLE)
		{
			while (this.indexAssetBundleLoad < this.downloadList.Count)
			{
				AssetBundleVersionInfo abvi = this.downloadList[this.indexAssetBundleLoad];
				yield return base.StartCoroutine(this.ConnectDownloadOne(abvi));
			}
		}
		else
		{
			// Parallel mode starts one BIG worker, two MIDDLE and four SMALL, seven with the
			// defaults. Waiting on each in turn finishes only when all of them are done.
			List<Coroutine> routines = new List<Coroutine>();
			routines.Add(base.StartCoroutine(this.ParallelDownloadCoroutine(GUIScreenDownload.DL_SIZE.BIG, 0)));
			for (int i = 0; i < this.DL_PARALLEL_COUNT_MIDDLE; i++)
			{
				routines.Add(base.StartCoroutine(this.ParallelDownloadCoroutine(GUIScreenDownload.DL_SIZE.MIDDLE, i)));
			}
			for (int j = 0; j < this.DL_PARALLEL_COUNT_SMALL; j++)
			{
				routines.Add(base.StartCoroutine(this.ParallelDownloadCoroutine(GUIScreenDownload.DL_SIZE.SMALL, j)));
			}
			foreach (Coroutine routine in routines)
			{
				yield return routine;
			}
		}
		// A run superseded by ErrorDialog leaves without committing; the new run started from the
		// dialog does that instead.
		if (runId != this.downloadRunId)
		{
			yield break;
		}
		GC.Collect();
		Debug.Log("all download");
		// Commits the parent bundle version and clears the error flag, so NextAction's bundle
		// stage no longer downloads.
		int parentVersion = masterDataManager.Instance.userTemporary.m_nAssetBundleVersion;
		VersionDataMgr.UpdateAssetBundleVersion(parentVersion);
		masterDataManager.Instance.userTemporary.ClearAssetBundleVersionError();
		this.NextAction();
		float tTime = Time.realtimeSinceStartup - sTime;
		Debug.Log("(o_o)v ConnectDownload() end time=" + tTime);
		GUIScreenDownload.timelog = "type filesize allTime conTime writeTime verTime url\n" + GUIScreenDownload.timelog;
		GUIScreenDownload.callNative_DebugLog(GUIScreenDownload.timelog);
	}
	private IEnumerator ParallelDownloadCoroutine(GUIScreenDownload.DL_SIZE size, int offset)
    {
        UnityEngine.Debug.Log("(o_o)v ParallelDownloadCoroutine(" + size + ", " + offset + ") start");
        float sTime = UnityEngine.Time.realtimeSinceStartup;
        // Counted as working so that an error owner knows how many workers to wait for.
        this.CoroutineCntWorking++;
        int runId = this.downloadRunId;
        int i = 0;
        for (; i < this.downloadList.Count; i++)
        {
            // While another download's error dialog is open this worker parks and counts itself as
            // waiting.
            bool __waiting = false;
            if (this.CoroutineError)
            {
                __waiting = true;
                this.CoroutineCntWaiting++;
            }
            while (this.CoroutineError)
            {
                yield return new WaitForEndOfFrame();
            }
            if (__waiting)
            {
                this.CoroutineCntWaiting--;
            }
            if (runId != this.downloadRunId)
            {
                break;
            }
            // MIDDLE and SMALL workers take only indices whose remainder matches their offset,
            // while the BIG worker scans every index. With 8 entries, SMALL offset 1 considers
            // indices 1 and 5.
            if (size == GUIScreenDownload.DL_SIZE.MIDDLE)
            {
                if (i % DL_PARALLEL_COUNT_MIDDLE != offset)
                {
                    continue;
                }
            }
            else if (size != GUIScreenDownload.DL_SIZE.BIG)
            {
                if (i % DL_PARALLEL_COUNT_SMALL != offset)
                {
                    continue;
                }
            }
            AssetBundleVersionInfo abvi = this.downloadList[i];
            // SaveType then narrows the choice: BIG takes Split; MIDDLE takes Image, Combine and
            // ZipAsset; SMALL takes every other type.
            if (size == GUIScreenDownload.DL_SIZE.BIG)
            {
                if (abvi.SaveType != "Split")
                {
                    continue;
                }
            }
            else if (size == GUIScreenDownload.DL_SIZE.MIDDLE)
            {
                if (abvi.SaveType != "Image" && abvi.SaveType != "Combine" && abvi.SaveType != "ZipAsset")
                {
                    continue;
                }
            }
            else if (abvi.SaveType == "Split" || abvi.SaveType == "Image" || abvi.SaveType == "Combine" || abvi.SaveType == "ZipAsset")
            {
                continue;
            }
            yield return base.StartCoroutine(this.ConnectDownloadOne(abvi));
        }
        float tTime = UnityEngine.Time.realtimeSinceStartup - sTime;
        UnityEngine.Debug.Log(string.Concat(new object[]
        {
            "(o_o)v ParallelDownloadCoroutine(",
            size,
            ", ",
            offset,
            ") end time=",
            tTime
        }));
        this.CoroutineCntWorking--;
    }
    private IEnumerator ConnectDownloadOne(AssetBundleVersionInfo abvi)
    {
        float time1 = UnityEngine.Time.realtimeSinceStartup;
        string url = abvi.AccessPath;
        float elapsedTime = 0f;
        float progress = 0f;
        bool timeOver = false;
        UnityEngine.Debug.Log(string.Concat(new object[]
        {
            this.downloadCount,
            "/",
            this.downloadMax,
            ":url:",
            url
        }));
        WWW www = new WWW(url);
        // Stall timeout: elapsedTime resets whenever progress changes, so only 30 seconds without
        // any progress counts as a failure, however long the whole download takes.
        while (!www.isDone)
        {
            if ((double)progress != (double)www.progress)
            {
                elapsedTime = 0f;
                progress = www.progress;
            }
            else
            {
                elapsedTime += UnityEngine.Time.deltaTime;
            }
            if ((double)elapsedTime >= 30.0)
            {
                timeOver = true;
                UnityEngine.Debug.LogError("time out");
                break;
            }
            yield return null;
        }
        // Failure also covers APIAgent's IsDummyAccessError flag, so an error can be forced even
        // after a good download.
        if (timeOver || !www.isDone || www.error != null || APIAgent.Instance.IsDummyAccessError)
        {
            // Another download already owns the error: this one waits until the dialog is closed,
            // then retries the same bundle.
            if (this.CoroutineError)
            {
                this.CoroutineCntWaiting++;
                while (this.CoroutineError)
                {
                    yield return new WaitForEndOfFrame();
                }
                this.CoroutineCntWaiting--;
                yield return base.StartCoroutine(this.ConnectDownloadOne(abvi));
            }
            else
            {
                // This download becomes the error owner and waits until every working worker has
                // parked; in sequential mode the working count is 0, so it goes straight on. The
                // dialog callback clears CoroutineError, which releases everyone, and then this
                // bundle is retried.
                this.CoroutineError = true;
                this.CoroutineCntWaiting++;
                while (this.CoroutineCntWaiting < this.CoroutineCntWorking)
                {
                    UnityEngine.Debug.Log(string.Concat(new object[]
                    {
                        "Show Dialog Waiting waiting=",
                        this.CoroutineCntWaiting,
                        " working=",
                        this.CoroutineCntWorking
                    }));
                    yield return new WaitForEndOfFrame();
                }
                UnityEngine.Debug.LogError("asset bundle error:" + www.error + " " + url);
                CMDConnectAlert.SetAlertText("通信エラー", "通信エラーが発生しました。\n通信環境の良いところで\n再度アクセスしなおしてください。\n※Wi-Fi環境で繋がりにくい場合は通信設定を\n接続し直すかLTEか3Gで接続してください。", "E-CL199", CMDConnectAlert.BUTTON_TYPE.TEXT, "リトライする", CMDConnectAlert.MESSAGE_SUB_TYPE.NONE);
                GUIMain.ShowCommonDialog(delegate(int x)
                {
                    this.CoroutineError = false;
                }, "CMDConnectAlert", true);
                while (this.CoroutineError)
                {
                    yield return new WaitForEndOfFrame();
                }
                this.CoroutineCntWaiting--;
                yield return base.StartCoroutine(this.ConnectDownloadOne(abvi));
            }
        }
        else
        {
            float time2 = UnityEngine.Time.realtimeSinceStartup;
            int size = 0;
            byte[] bytes = null;
            if (www != null)
            {
                size = www.size;
                bytes = www.bytes;
            }
            // Files are saved into the directory taken from the entry's FileName, then handled by
            // SaveType.
            AssetManager.SetSavDirectory(Path.GetDirectoryName(abvi.FileName) + "/");
            if (abvi.SaveType == "Asset")
            {
                AssetManager.ErrorType error = AssetManager.SaveAsset(bytes, Path.GetFileNameWithoutExtension(abvi.FileName));
                if (error != AssetManager.ErrorType.NONE)
                {
                    this.ErrorDialog(error);
                    yield break;
                }
            }
            else if (abvi.SaveType == "AssetExtension")
            {
                AssetManager.ErrorType error = AssetManager.SaveAsset(bytes, Path.GetFileName(abvi.FileName));
                if (error != AssetManager.ErrorType.NONE)
                {
                    this.ErrorDialog(error);
                    yield break;
                }
            }
            else if (abvi.SaveType == "ZipAsset")
            {
                AssetManager.ErrorType error = AssetManager.UnZipFromBytes(bytes);
                if (error != AssetManager.ErrorType.NONE)
                {
                    this.ErrorDialog(error);
                    yield break;
                }
            }
            else if (abvi.SaveType == "Split")
            {
                bool first = false;
                // A chunk counts as first when its name contains "_0.split" anywhere after the
                // first character.
                if (abvi.FileName.IndexOf("_0.split") > 0)
                {
                    first = true;
                }
                AssetManager.ErrorType error = AssetManager.SaveSplitData(bytes, Path.GetFileNameWithoutExtension(abvi.FileName), first);
                if (error != AssetManager.ErrorType.NONE)
                {
                    this.ErrorDialog(error);
                    yield break;
                }
            }
            else
            {
                // Other types are bundles whose main TextAsset lists comma-separated names; each
                // is loaded by file name and saved, and the bundle is unloaded on both failure and
                // success.
                TextAsset textasset = www.assetBundle.mainAsset as TextAsset;
                string[] loadFiles = textasset.text.Split(new char[]
                {
                    ','
                });
                for (int i = 0; i < loadFiles.Length; i++)
                {
                    UnityEngine.Object asset = www.assetBundle.Load(Path.GetFileName(loadFiles[i]));
                    AssetManager.ErrorType error = AssetManager.Save(asset);
                    if (error != AssetManager.ErrorType.NONE)
                    {
                        UnityEngine.Debug.LogError("SaveError");
                        www.assetBundle.Unload(true);
                        asset = null;
                        this.ErrorDialog(error);
                        yield break;
                    }
                    asset = null;
                }
                www.assetBundle.Unload(true);
            }
            if (www != null)
            {
                www.Dispose();
                www = null;
            }
            float time3 = UnityEngine.Time.realtimeSinceStartup;
            // This entry's version is recorded before it is counted, and the count is capped at
            // the list size.
            VersionDataMgr.UpdateAssetBundleInfoVersion(abvi);
            this.downloadCount++;
            this.downloadCount = Math.Min(this.downloadCount, this.downloadList.Count);
            this.indexAssetBundleLoad++;
            this.UpdateBar();
            float time4 = UnityEngine.Time.realtimeSinceStartup;
            float allTime = time4 - time1;
            float conTime = time2 - time1;
            float writeTime = time3 - time2;
            // The time left over after connection and write time covers the version update and the
            // bar refresh.
            float otherTime = allTime - conTime - writeTime;
            string previousLog = GUIScreenDownload.timelog;
            GUIScreenDownload.timelog = string.Concat(new object[]
            {
                previousLog,
                abvi.SaveType,
                " ",
                size,
                " ",
                allTime,
                " ",
                conTime,
                " ",
                writeTime,
                " ",
                otherTime,
                " ",
                url,
                "\n"
            });
        }
        yield break;
    }

	/// <summary>
	/// Has an empty body, so the timing log is built but not passed anywhere.
	/// </summary>
	public static void callNative_DebugLog(string s)
	{
	}
	private void ErrorDialog(AssetManager.ErrorType type)
	{
		// Bumping the run id stops every current worker and the waiting ConnectDownload. The
		// dialog starts a fresh run, which keeps indexAssetBundleLoad and, in parallel mode, scans
		// downloadList again.
		this.downloadRunId++;
		switch (type)
		{
		case AssetManager.ErrorType.FILE_SIZE:
			CMDConnectAlert.SetAlertText("その他のエラー", "モンスターエッグアイランドの\nプレイに必要な空き容量が\n不足しています", "E-CL150", CMDConnectAlert.BUTTON_TYPE.TEXT, "リトライする", CMDConnectAlert.MESSAGE_SUB_TYPE.NONE);
			break;
		case AssetManager.ErrorType.OTHER:
			CMDConnectAlert.SetAlertText("その他のエラー", "予期せぬエラーが発生しました\nアプリを再起動しても解決しない場合は\nエラーコードを記載の上お問い合わせ下さい", "E-CL99", CMDConnectAlert.BUTTON_TYPE.TEXT, "リトライする", CMDConnectAlert.MESSAGE_SUB_TYPE.NONE);
			break;
		}
		GUIMain.ShowCommonDialog(delegate(int x)
		{
			base.StartCoroutine(this.ConnectDownload());
		}, "CMDConnectAlert", true);
	}
	/// <summary>
	/// Worker groups for parallel download, chosen by SaveType in ParallelDownloadCoroutine.
	/// </summary>
	private enum DL_SIZE
	{
		BIG,
		MIDDLE,
		SMALL
	}
	/// <summary>
	/// Sequential or parallel bundle download; DlType is set to PARALLEL.
	/// </summary>
	private enum DL_TYPE
	{
		SINGLE,
		PARALLEL
	}
}
