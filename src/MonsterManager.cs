using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Static members reach the single scene object through Singleton&lt;MonsterManager&gt;.Instance.
/// Of the icon builders, only CreateMonsterIcon checks for a missing instance and falls back to a
/// prefab loaded from Resources. The rest need the scene object to exist and Awake to have run.
/// </summary>
public class MonsterManager : Singleton<MonsterManager>
{
	public static readonly int MonsterCostMax = 4000;

	/// <summary>
	/// Party list sizes. UpdateMonsterParty builds MonsterPartyMax normal decks, and the Endless,
	/// attack and defence rebuilds use the next three constants. Awake and the
	/// CurrentMonsterPartyIDX clamp also use MonsterPartyMax, so changing it changes both the deck
	/// count and the valid index range.
	/// </summary>
	public static readonly int MonsterPartyMax = 5;
	public static readonly int MonsterPartyEndlessMax = 3;
	public static readonly int MonsterPartyAtackMax = 1;
	public static readonly int MonsterPartyDefenceMax = 1;

	/// <summary>
	/// Slots per party. Every rebuild fills each party with exactly this many entries, either blank
	/// objects or null, and AutoSelectParty stops once it has picked this many units.
	/// </summary>
	public static readonly int MonsterPartyMemberMax = 5;

	public static readonly float informationDisplayTime = 0.2f;

	/// <summary>
	/// Count of numbered selections, shared across screens. The NumSelect methods, ArrangeEnhance
	/// methods and SetAllMonsterDataNumberSelect write it, and the two Clear methods that reset
	/// numberSelect also set it back to 0. It is written separately from the per-unit numberSelect
	/// values, so callers read it as a total rather than recounting units.
	/// </summary>
	public static int numNumberSelect = 0;

	// ソートモード
	public static int sortBehaviour = 0;

	/// <summary>
	/// Setting a new value pushes it to every owned unit at once. Setting the same value again does
	/// nothing.
	/// </summary>
	public static MonsterICONInformation iCONInformation
	{
		get { return iCONInformation_; }
		set {
			if (iCONInformation_ != value) {
				iCONInformation_ = value;
				// The push goes through Instance.monsterData, so changing the mode needs the scene
				// object and its unit list to exist already.
				foreach (MonsterData monsterData in Singleton<MonsterManager>.Instance.monsterData) {
					monsterData.SetICONInformation(iCONInformation_);
				}
			}
		}
	}
	/// <summary>
	/// Starts at None. It only changes through the setter above, which also pushes the new mode to
	/// the owned units.
	/// </summary>
	private static MonsterICONInformation iCONInformation_ = MonsterICONInformation.None;

	/// <summary>
	/// MonsterSellMax caps SetSelectMonsterList. MonsterSellMaxKyouka caps the enhance numbering,
	/// numNumberSelect and IsSelectMax. These are mutable statics rather than readonly, so
	/// assigning them at run time moves those caps for every later call.
	/// </summary>
	public static int MonsterSellMax = 10;
	public static int MonsterSellMaxKyouka = 30;
	public static int MonsterSellMaxSell = 30;
	public static int MonsterSellMaxParty = 5;

	/// <summary>
	/// Read from user data on every access with no caching, so it follows whatever the server last
	/// sent for the unit box limit.
	/// </summary>
	public static int MonsterNumMax
	{
		get {
			return masterDataManager.Instance.userDataInfo.UnitLimitMax;
		}
	}

	/// <summary>
	/// Same uncached read for the party cost limit. GetAllMonsterDataStateRemainCost reads
	/// PartyCostMax directly rather than through this property, and the result is the same.
	/// </summary>
	public static int MonsterPartyCostMax
	{
		get { return masterDataManager.Instance.userDataInfo.PartyCostMax; }
	}

	public static List<MonsterData> monsterCompositionAbove3 = new List<MonsterData>();

	public static bool monsterSkillAbleUp = false;
	public static string monsterSkillBefore = string.Empty;
	public static string monsterSkillAfter = string.Empty;

	/// <summary>
	/// Read-once flag: every read returns the stored value and then resets it to false.
	/// </summary>
	public static bool firstInitMonsterDataFlag {
		get {
			bool v = firstInitMonsterDataFlag_;
			firstInitMonsterDataFlag_ = false;
			return v;
		}
		set {
			firstInitMonsterDataFlag_ = value;
		}
	}
	private static bool firstInitMonsterDataFlag_ = false; // 情報更新されたらtrue

	/// <summary>
	/// Tap handler that screens assign. Icons built with touch enabled, by CreateMonsterIcon with
	/// addFunc and by RefreshMonsterPrefab, call it with monsterDataInformation. Leaving it null
	/// turns those taps into no-ops, because each handler tests it first.
	/// </summary>
	public static Action<MonsterData> monsterIconTouchEnded;

	/// <summary>
	/// Inspector prefab for unit icons. Awake and RefreshMonsterPrefab instantiate it,
	/// CreateMonsterIcon uses it when an instance exists, and IsMonsterIconValid only reports
	/// whether the reference is assigned.
	/// </summary>
	[SerializeField]
	GameObject monsterIcon;
	/// <summary>
	/// Remove icon exposed through the static removeIcon getter. Awake logs an error when it is not
	/// assigned but carries on.
	/// </summary>
	[SerializeField]
	GameObject removeIcon_;
	/// <summary>
	/// Number badge objects exposed as-is through the static numberIcon getter. The list is the
	/// inspector's own, not a copy.
	/// </summary>
	[SerializeField]
	List<GameObject> numberIcon_;

	/// <summary>
	/// Static views of the instance's inspector fields. Reading them needs the scene instance to
	/// exist.
	/// </summary>
	public static GameObject removeIcon {
		get { return Singleton<MonsterManager>.Instance.removeIcon_; }
	}

	public static List<GameObject> numberIcon {
		get { return Singleton<MonsterManager>.Instance.numberIcon_; }
	}

	/// <summary>
	/// -1 marks "not set yet". The first read of CurrentMonsterPartyIDX then pulls the server's
	/// default deck number. After any set it stays in 1..MonsterPartyMax, because the setter clamps
	/// it.
	/// </summary>
	private static int currentMonsterPartyIDX = -1;

	/// <summary>
	/// monsterDataInformation is the object the icon tap handlers pass on. monsterDataComposition
	/// is the enhance base, read without a null test by many checks and sorts. monsterDataSelection
	/// is the input of SetAllEvolveDatas and is replaced there by an icon copy. SetEnhanceBase and
	/// LoadEnhanceBase set the last two to the same object.
	/// </summary>
	public static MonsterData monsterDataInformation;
	public static MonsterData monsterDataComposition;
	public static MonsterData monsterDataSelection;
	/// <summary>
	/// monsterDataSelections, monsterDataSelectionAfter, monsterEvoFoodTmp and monsterEvoHasNum are
	/// rebuilt by SetAllEvolveDatas. monsterEvoFoodTmp and monsterEvoHasNum are parallel lists with
	/// one count per distinct material id, so index i in one matches index i in the other.
	/// </summary>
	public static List<MonsterData> monsterDataSelections;
	public static MonsterData monsterDataSelectionAfter;
	public static List<MonsterData> monsterEvoFoodTmp;
	public static List<int> monsterEvoHasNum;

	/// <summary>
	/// Evolution tree and final-evolution tree icons, rebuilt by SetAllEvolveDatas. The final list
	/// is only reassigned when a next form exists. Otherwise it keeps whatever the previous call
	/// left in it.
	/// </summary>
	public static List<MonsterData> monsterDataSelectionTrees;
	public static List<MonsterData> monsterDataSelectionTreesFinal;

	/// <summary>
	/// Hidden spare instance of the icon prefab, made once in Awake and exposed read-only through
	/// monsterIconPart.
	/// </summary>
	private static GameObject monsterIconPart_;

	/// <summary>
	/// The owned units. UpdateMonsterData keeps it aligned with the server list. Parties hold
	/// references to these same objects, so removing a unit here leaves it in any party list until
	/// UpdateMonsterParty runs again.
	/// </summary>
	[SerializeField]
	private List<MonsterData> monsterData;
	/// <summary>
	/// Parameters keyed by monster id, refilled by setMonsterManagerData. Awake creates the
	/// dictionary when it is null. Most lookups go through GetMonsterParamByMID, but a few methods
	/// index it directly and throw on an unknown id.
	/// </summary>
	[SerializeField]
	private Dictionary<int, MonsterParameter> monsterParameter;
	/// <summary>
	/// Normal decks, where the index equals DeckId - 1. Awake appends MonsterPartyMax empty
	/// parties, and UpdateMonsterParty replaces the whole list with freshly built ones.
	/// </summary>
	[SerializeField]
	private List<MonsterParty> monsterParty;
	/// <summary>
	/// Endless, attack and defence parties. Only the Update methods create these lists, so they
	/// stay null until UpdateMonsterParty has run, and the methods that loop over them need that
	/// call first.
	/// </summary>
	private List<MonsterParty> monsterPartyEndless;
	private List<MonsterParty> monsterPartyAtack;
	private List<MonsterParty> monsterPartyDefence;

	/// <summary>
	/// Icon textures by monster id. RefreshMonsterPrefab stores a texture here only for ids in
	/// monsterImageIds. UpdateMonsterData rebuilds monsterImageIds from the server list and evicts
	/// cache entries whose id is no longer owned.
	/// </summary>
	private Dictionary<int, Texture> cacheMonsterImage;
	private List<int> monsterImageIds;

	/// <summary>
	/// Shake user rows, filled by updateShakeUserData or setDebugShakeUserData and read back
	/// through GetShakeUser. Awake replaces the list with a new empty one.
	/// </summary>
	[SerializeField]
	private static List<MonsterShakeUserData> shakeUserList;
	/// <summary>
	/// Leader MonsterData keyed by the leader's uniqueID as a string. SetAllMonsterShakeUserDatas
	/// rebuilds it from scratch on every call.
	/// </summary>
	public static Dictionary<string, MonsterData> monsterDataMonsterShakeUserList;

	public static GameObject monsterIconPart {
		get { return monsterIconPart_; }
	}

	/// <summary>
	/// Reading while the index is 0 or below replaces it with the server's default deck number.
	/// That number bypasses the setter's 1..MonsterPartyMax clamp.
	/// </summary>
	public static int CurrentMonsterPartyIDX {
		get {
			if (currentMonsterPartyIDX <= 0)
			{
				// The setter never stores 0 or less, so this branch only runs while the field
				// still holds its initial -1. The server value is stored as-is, without the
				// setter's clamp.
				currentMonsterPartyIDX = masterDataManager.Instance.userMonster.monsterPartyDefaultNo;
			}
			return currentMonsterPartyIDX;
		}
		set {
			// Example: setting 0 stores 1, and setting 7 stores MonsterPartyMax, which is 5.
			// Values inside the range are stored unchanged.
			currentMonsterPartyIDX = value;
			if (currentMonsterPartyIDX < 1)
			{
				currentMonsterPartyIDX = 1;
			}
			else if (currentMonsterPartyIDX > MonsterPartyMax)
			{
				currentMonsterPartyIDX = MonsterPartyMax;
			}
		}
	}

	/// <summary>
	/// Returns the manager's live list, not a copy. Adding to it or removing from it changes the
	/// owned units directly, and no icons are built or destroyed.
	/// </summary>
	public static List<MonsterData> GetMonsterDataS()
	{
		return Singleton<MonsterManager>.Instance.monsterData;
	}

	/// <summary>
	/// Returns the live table. setMonsterManagerData clears and refills this same dictionary
	/// object, so a reference held by a caller sees the new contents.
	/// </summary>
	public static Dictionary<int, MonsterParameter> GetMonsterParameterS()
	{
		return Singleton<MonsterManager>.Instance.monsterParameter;
	}



	public static bool IsMonsterIconValid()
	{
		if (Singleton<MonsterManager>.Instance.monsterIcon != null)
		{
			return (true);
		}
		return (false);
	}

	/// <summary>
	/// Builds a throwaway MonsterData that only has monsterId set, then builds its icon. Other
	/// stats are left at their defaults.
	/// </summary>
	public static MonsterData CreateMonsterIcon(int monsterId, Transform parent, bool delCollider = true, bool zero = true, bool addFunc = true)
	{
		MonsterData md =  new MonsterData(){monsterId=monsterId};
		return (CreateMonsterIcon(md, parent, delCollider, zero, addFunc));
	}

	/// <summary>
	/// Fallback prefab for when no manager instance exists. It is loaded from Resources on first
	/// use and kept in this static field for later calls.
	/// </summary>
	private static GameObject m_PrefabMonsterIconParts = null;

	/// <summary>
	/// Copies the listed fields of md into a new MonsterData with its own icon instance under
	/// parent. md itself is not modified. With no manager instance, it falls back to a prefab
	/// loaded from Resources.
	/// </summary>
	public static MonsterData CreateMonsterIcon(MonsterData md, Transform parent, bool delCollider = true, bool zero = true, bool addFunc = true)
	{
		// Fields are copied one by one, so any MonsterData field not named here keeps its default
		// in the copy. State flags such as dimmedMonster and numberSelect are among those, which
		// is why callers set dimming again after copying.
		MonsterData newMonsterData = new MonsterData();
		newMonsterData.uniqueID            = md.uniqueID;
		newMonsterData.monsterId           = md.monsterId;
		newMonsterData.level               = md.level;
		newMonsterData.exp                 = md.exp;
		newMonsterData.hp                  = md.hp;
		newMonsterData.mp                  = md.mp;
		newMonsterData.attack              = md.attack;
		newMonsterData.skillType           = md.skillType;
		newMonsterData.autoSkillId         = md.autoSkillId;
		newMonsterData.autoSkillId2        = md.autoSkillId2;
		newMonsterData.puzzleSkillId       = md.puzzleSkillId;
		newMonsterData.skillId             = md.skillId;
		newMonsterData.skillLv             = md.skillLv;
		newMonsterData.lvMax               = md.lvMax;
		newMonsterData.isNikotama          = md.isNikotama;
		newMonsterData.isEvolutionFuture   = md.isEvolutionFuture;
		newMonsterData.autoSkillType       = md.autoSkillType;
		newMonsterData.actionSkillType     = md.actionSkillType;
		newMonsterData.healingSkillType    = md.healingSkillType;
		newMonsterData.isEncounted         = md.isEncounted;
		newMonsterData.encountedStatus     = md.encountedStatus;
		newMonsterData.price               = md.price;
		newMonsterData.plus                = md.plus;
		newMonsterData.numNeed             = md.numNeed;
		if (Singleton<MonsterManager>.Instance == null) /// コレクション用
		{
			if (m_PrefabMonsterIconParts == null)
			{
				m_PrefabMonsterIconParts = Resources.Load("MonsterUI/MonsterIconParts", typeof(GameObject)) as GameObject;
			}
			newMonsterData.MonsterPrefab = UnityEngine.Object.Instantiate(m_PrefabMonsterIconParts) as GameObject;
		}
		else
		{
			newMonsterData.MonsterPrefab = UnityEngine.Object.Instantiate(Singleton<MonsterManager>.Instance.monsterIcon) as GameObject;
		}
		// delCollider removes touch entirely. Otherwise the icon part is linked back to the copy,
		// and addFunc hooks the tap callback.
		newMonsterData.MonsterPrefab.transform.parent = parent;
		if (delCollider)
		{
			// Object.Destroy is deferred to the end of the frame, so the collider still exists for
			// the rest of this call.
			UnityEngine.Object.Destroy(newMonsterData.MonsterPrefab.collider);
		}
		else
		{
			// Links the icon's list component back to the new copy and its uniqueID. When
			// partMonster is null this step is skipped.
			GUIListPartMonster partMonster = newMonsterData.partMonster;
			if (partMonster != null)
			{
				partMonster.monster = newMonsterData;
				partMonster.uniqueID = newMonsterData.uniqueID;
			}
			if (addFunc)
			{
				// The handler is added without a null check on GetComponent, so when addFunc is
				// true the prefab must carry a GUICollider.
				GUICollider gUICollider = newMonsterData.MonsterPrefab.GetComponent<GUICollider>();
				gUICollider.onTouchEnded += delegate(Touch tag, Vector2 ADPosition, bool flag) {
					// The callback passes monsterDataInformation, the global selection, not the
					// unit that was tapped.
					if (flag && monsterIconTouchEnded != null && monsterDataInformation != null) {
						monsterIconTouchEnded(monsterDataInformation);
					}
				};
			}
		}
		// With zero, the icon sits at the parent's origin with unit scale. Otherwise it copies the
		// parent's own local position and rotation into its local values and keeps the prefab's
		// scale.
		if (zero)
		{
			newMonsterData.MonsterPrefab.transform.localPosition = Vector3.zero;
			// An all-zero quaternion is not a unit rotation. Quaternion.identity is (0,0,0,1).
			newMonsterData.MonsterPrefab.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
			newMonsterData.MonsterPrefab.transform.localScale    = Vector3.one;
		}
		else
		{
			newMonsterData.MonsterPrefab.transform.localPosition = parent.localPosition;
			newMonsterData.MonsterPrefab.transform.localRotation = parent.localRotation;
		}
		// This always loads the real icon texture by monster id. CreateMonsterIconA does so only
		// for encounter status 2.
		SetMonsterIconTexture(newMonsterData.MonsterPrefab.renderer.material, newMonsterData.monsterId);
		newMonsterData.MonsterPrefab.SetActive(true);
		return newMonsterData;
	}

	/// <summary>
	/// Same as CreateMonsterIcon, but instantiates the given prefab. Only encounter status 2 gets
	/// the real texture and a D4 name. Any other status is named with the 9999 placeholder and
	/// keeps the prefab texture.
	/// </summary>
	public static MonsterData CreateMonsterIconA(GameObject go, MonsterData md, Transform parent, bool delCollider = true, bool zero = true, bool addFunc = true)
	{
		MonsterData newMonsterData = new MonsterData();
		newMonsterData.uniqueID            = md.uniqueID;
		newMonsterData.monsterId           = md.monsterId;
		newMonsterData.level               = md.level;
		newMonsterData.exp                 = md.exp;
		newMonsterData.hp                  = md.hp;
		newMonsterData.mp                  = md.mp;
		newMonsterData.attack              = md.attack;
		newMonsterData.skillType           = md.skillType;
		newMonsterData.autoSkillId         = md.autoSkillId;
		newMonsterData.autoSkillId2        = md.autoSkillId2;
		newMonsterData.puzzleSkillId       = md.puzzleSkillId;
		newMonsterData.skillId             = md.skillId;
		newMonsterData.skillLv             = md.skillLv;
		newMonsterData.lvMax               = md.lvMax;
		newMonsterData.isNikotama          = md.isNikotama;
		newMonsterData.isEvolutionFuture   = md.isEvolutionFuture;
		newMonsterData.autoSkillType       = md.autoSkillType;
		newMonsterData.actionSkillType     = md.actionSkillType;
		newMonsterData.healingSkillType    = md.healingSkillType;
		newMonsterData.isEncounted         = md.isEncounted;
		newMonsterData.encountedStatus     = md.encountedStatus;
		newMonsterData.price               = md.price;
		newMonsterData.plus                = md.plus;
		// Unlike CreateMonsterIcon, numNeed is not copied and the prefab comes from the caller,
		// with no fallback when go is null.
		newMonsterData.MonsterPrefab = UnityEngine.Object.Instantiate(go) as GameObject;

		newMonsterData.MonsterPrefab.transform.parent = parent;
		if (delCollider)
		{
			UnityEngine.Object.Destroy(newMonsterData.MonsterPrefab.collider);
		}
		else
		{
			// Reads the GUIListPartMonsterA component directly instead of using the partMonster
			// property that CreateMonsterIcon uses.
			GUIListPartMonsterA partMonster = newMonsterData.MonsterPrefab.GetComponent<GUIListPartMonsterA>();
			if (partMonster != null)
			{
				partMonster.monster = newMonsterData;
				partMonster.uniqueID = newMonsterData.uniqueID;
			}
			if (addFunc)
			{
				GUICollider gUICollider = newMonsterData.MonsterPrefab.GetComponent<GUICollider>();
				gUICollider.onTouchEnded += delegate(Touch tag, Vector2 ADPosition, bool flag) {
					if (flag && monsterIconTouchEnded != null && monsterDataInformation != null) {
						monsterIconTouchEnded(monsterDataInformation);
					}
				};
			}
		}
		if (zero)
		{
			newMonsterData.MonsterPrefab.transform.localPosition = Vector3.zero;
			newMonsterData.MonsterPrefab.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
			newMonsterData.MonsterPrefab.transform.localScale    = Vector3.one;
		}
		else
		{
			newMonsterData.MonsterPrefab.transform.localPosition = parent.localPosition;
			newMonsterData.MonsterPrefab.transform.localRotation = parent.localRotation;
		}

		if (newMonsterData.isEncounted && newMonsterData.encountedStatus == 2) {
			SetMonsterIconTexture(newMonsterData.MonsterPrefab.renderer.material, newMonsterData.monsterId);
			// The name carries the zero-padded monster id, so monster 12 is named
			// A_MonsterIcon_0012.
			newMonsterData.MonsterPrefab.name = "A_MonsterIcon_" + (newMonsterData.monsterId).ToString("D4");
		}
		else {
			newMonsterData.MonsterPrefab.name = "A_MonsterIcon_9999";
		}
		return newMonsterData;
	}

	/// <summary>
	/// Keyed by the leader's uniqueID as a string. The first entry with a given key wins and later
	/// duplicates are skipped.
	/// </summary>
	public static void SetAllMonsterShakeUserDatas(List<MonsterShakeUserData> userList)
	{
		// The dictionary is replaced rather than cleared, so a reference taken before this call
		// keeps the old entries.
		monsterDataMonsterShakeUserList = new Dictionary<string, MonsterData>();

		foreach (MonsterShakeUserData msud in userList )
		{
			if ( !monsterDataMonsterShakeUserList.ContainsKey(msud.userLeader.uniqueID.ToString()))
			{
				monsterDataMonsterShakeUserList.Add(msud.userLeader.uniqueID.ToString(), msud.userLeader);

				// Builds an icon only when the leader has none yet, since RefreshMonsterPrefab
				// does nothing once MonsterPrefab is set. Skipped duplicates get no icon from this
				// call.
				RefreshMonsterPrefab( monsterDataMonsterShakeUserList[msud.userLeader.uniqueID.ToString()]);
			}
		}
	}

	/// <summary>
	/// Holder for the evolution-screen icons. It is static and created in Awake only when it is
	/// still null, then parented to the manager and placed at local z 10000.
	/// </summary>
	static GameObject goSelectionsBak = null;
	/// <summary>
	/// Destroys the icons parked under the selection holder. The textures are destroyed with them,
	/// so they must not be shared with live icons. Awake must have created goSelectionsBak before
	/// this runs.
	/// </summary>
	public static void DeleteSelectionsGO()
	{
		// Object.Destroy is deferred, so these children stay attached until the frame ends. Icons
		// created under the holder in the same frame sit beside them until then.
		foreach (Transform t in goSelectionsBak.transform)
		{
			if (t.gameObject != null)
			{
				if (t.gameObject.renderer.material.mainTexture != null)
				{
					// DestroyImmediate with allowDestroyingAssets true removes the texture object
					// at once instead of at frame end.
					UnityEngine.Object.DestroyImmediate(t.gameObject.renderer.material.mainTexture, true);
				}
				UnityEngine.Object.Destroy(t.gameObject);
			}
		}
	}

	/// <summary>
	/// Builds a unit with a temporary uniqueID and its own icon. Touch is kept and the icon part is
	/// linked, but no tap handler is added, because addFunc is false.
	/// </summary>
	public static MonsterData CreateDammyMonsterData(int MonsterId, int Level = 1)
	{
		MonsterParameter m = MonsterManager.GetMonsterParamByMID(MonsterId);

		MonsterData m_dammy = new MonsterData(){uniqueID = MonsterManager.GetTempUniqueID(), monsterId = MonsterId, level = Level};
		// With no parent and zero true, the icon lands at the world origin, since local values
		// equal world values when there is no parent.
		m_dammy = MonsterManager.CreateMonsterIcon( m_dammy, null, false, true, false );

		return m_dammy;
	}

	private static MonsterData CreateMD_FromMID(int mid, int need)
	{
		// Temporary evolution entries get a fake unique id and price 10. numNeed holds the
		// required count.
		MonsterData md =  new MonsterData() { uniqueID = GetTempUniqueID(), monsterId = mid, price = 10, numNeed = need};
		return (md);
	}

	/// <summary>
	/// Rebuilds every icon for the evolution screen from monsterDataSelection. This covers the
	/// base, its materials, the next form, the evolution tree and the final-evolution tree. All of
	/// them are parked inactive under goSelectionsBak, and the old ones are destroyed first.
	/// </summary>
	public static void SetAllEvolveDatas()
	{
		// Runs first, so the icons from the previous call are scheduled for removal before new
		// ones are made under the same holder.
		DeleteSelectionsGO();

		// m_mid is taken before monsterDataSelection is replaced by its copy further down.
		int m_mid   = monsterDataSelection.monsterId;
		int m_uid   = monsterDataSelection.uniqueID;
		int m_lv    = monsterDataSelection.level;
		int m_price = monsterDataSelection.price;
		int m_plus  = monsterDataSelection.plus;
		bool m_lvMax= monsterDataSelection.lvMax;
		// m.evolutionType is read later without a null test, so m_mid must exist in the parameter
		// table.
		MonsterParameter m = GetMonsterParamByMID( m_mid );

		// Both lists come from the same slot tests, so evoMids[i] pairs with evoNums[i].
		List <int> evoMids = GetEvolveMaterial_MIDS(m_mid);
		List <int> evoNums = GetEvolveMaterial_NUMS(m_mid);

		monsterDataSelections = new List<MonsterData>();

		monsterEvoFoodTmp = new List<MonsterData>();
		monsterEvoHasNum = new List<int>();

		// Example: slots 1 and 3 holding ids 101 and 205 that need 2 and 1 give two entries, 101
		// with numNeed 2 and 205 with numNeed 1.
		for(int i = 0; i < evoMids.Count; i++)
		{
			monsterDataSelections.Add(CreateMD_FromMID(evoMids[i], evoNums[i]));
		}

		/// EVO AFTER
		bool isAfterExist = false;
		// The table is indexed directly here, so an unknown id throws instead of returning null.
		MonsterParameter mEvo = Singleton<MonsterManager>.Instance.monsterParameter[m_mid];
		// Any positive evolutionAfterId counts as a next form. 0 or below means there is none.
		if (mEvo.evolutionAfterId > 0)
		{
			isAfterExist = true;
		}
		int m_afterMid = mEvo.evolutionAfterId;
		if( isAfterExist )
		{
			monsterDataSelectionAfter = CreateMD_FromMID(m_afterMid, 1);

		}
		else
		{
			monsterDataSelectionAfter = null;
		}

		// This replaces the global with a new copy, so the caller's original object is no longer
		// referenced here.
		monsterDataSelection = CreateMonsterIcon( monsterDataSelection, goSelectionsBak.transform, false, true, false );
		monsterDataSelection.MonsterPrefab.name = "Selection_"+ monsterDataSelection.monsterId;
		// Made inactive so nothing is visible until a caller enables it.
		monsterDataSelection.MonsterPrefab.SetActive(false);

		// Material icons are built only when the base is a final-evolution type. Otherwise the
		// entries are plain data with no prefab.
		if( m.evolutionType == monsterMasterData.MONSTER_EVOLUTION_TYPE.TYPE_FINAL_EVOLUTION )
		{
			for (int i = 0; i < monsterDataSelections.Count; i++)
			{
				// Each data-only entry is replaced by its icon copy. CreateMonsterIcon carries
				// numNeed across, so the required counts survive the swap.
				monsterDataSelections[i] = CreateMonsterIcon(monsterDataSelections[i], goSelectionsBak.transform, false, true, false);
				monsterDataSelections[i].MonsterPrefab.name = "Selection_S"+ monsterDataSelections[i].monsterId;
				monsterDataSelections[i].MonsterPrefab.SetActive(false);
			}
		}

		if(isAfterExist)
		{
			// Dimming is set after the copy, because CreateMonsterIcon does not carry
			// dimmedMonster over.
			monsterDataSelectionAfter = CreateMonsterIcon( monsterDataSelectionAfter, goSelectionsBak.transform, false, true, false );
			monsterDataSelectionAfter.MonsterPrefab.name = "Selection_S_After"+ monsterDataSelectionAfter.monsterId;
			monsterDataSelectionAfter.dimmedMonster = true;
			monsterDataSelectionAfter.MonsterPrefab.SetActive(false);
		}

		// TREE 進化ツリー
		bool isPostMatched = false;
		List < int > evoTree = GetEvolveTree_MIDS(m_mid);
		monsterDataSelectionTrees = new List<MonsterData>();
		// Forms after the current one are dimmed. The loop stops at the first final-evolution
		// form, and that form is still included.
		for(int i = 0; i < evoTree.Count; i++)
		{ 
			// Every tree entry gets a fresh temporary uniqueID from CreateMD_FromMID. This
			// includes the entry for the current form, so it is not the owned unit.
			MonsterData md = CreateMD_FromMID(evoTree[i], 1);
			md = CreateMonsterIcon( md, goSelectionsBak.transform, false, true, false );
			md.MonsterPrefab.name = "Selection_Tree"+ md.monsterId;
			if (isPostMatched)
			{
				md.dimmedMonster = true;
			}
			md.MonsterPrefab.SetActive(false);
			monsterDataSelectionTrees.Add(md);

			// Example: tree 10, 11, 12, base 11, and only 12 is final. 10 stays normal. 11 stays
			// normal and sets isPostMatched. 12 is dimmed, and the loop stops there. If the base
			// itself is final, the loop stops on it, because the break test runs before the match
			// test.
			if( Singleton<MonsterManager>.Instance.monsterParameter[evoTree[i]].evolutionType == monsterMasterData.MONSTER_EVOLUTION_TYPE.TYPE_FINAL_EVOLUTION )
			{
				break;
			}
			if (evoTree[i] == m_mid)
			{
				isPostMatched = true;
			}
		}

		// TREE 究極進化ツリー
		if (isAfterExist)
		{
			// Chain of up to three icons: the base, its first material if there is one, then the
			// next form. Only the next form is dimmed.
			monsterDataSelectionTreesFinal = new List<MonsterData>();
			MonsterData md;

			md = CreateMD_FromMID(m_mid, 1);
			md = CreateMonsterIcon( md, goSelectionsBak.transform, false, true, false );
			md.MonsterPrefab.name = "Selection_A"+ md.monsterId;
			md.MonsterPrefab.SetActive(false);
			monsterDataSelectionTreesFinal.Add(md);
			if (evoMids.Count > 0)
			{
				md = CreateMD_FromMID(evoMids[0], 1);
				md = CreateMonsterIcon( md, goSelectionsBak.transform, false, true, false );
				md.MonsterPrefab.name = "Selection_B"+ md.monsterId;
				md.MonsterPrefab.SetActive(false);
				monsterDataSelectionTreesFinal.Add(md);
			}

			md = CreateMD_FromMID(m_afterMid, 1);
			md = CreateMonsterIcon( md, goSelectionsBak.transform, false, true, false );
			md.MonsterPrefab.name = "Selection_C"+ md.monsterId;
			md.MonsterPrefab.SetActive(false);
			md.dimmedMonster = true;
			monsterDataSelectionTreesFinal.Add(md);
		}


		// Groups materials by monsterId, with counts kept in parallel lists. Every entry already
		// holds one per-material record, so the counts here count entries, not the numNeed values.
		for(int i = 0; i < monsterDataSelections.Count; i++)
		{
			// Example: materials 101, 101, 205 give monsterEvoFoodTmp [101, 205] with counts [2,
			// 1].
			bool isUpdate = false;
			for (int j = 0; j < monsterEvoFoodTmp.Count; j++)
			{
				if (monsterDataSelections[i].monsterId == monsterEvoFoodTmp[j].monsterId)
				{
					monsterEvoHasNum[j]++;
					isUpdate = true;
					break;
				}
			}
			if (!isUpdate)
			{
				// The first entry for an id is the one kept, so its numNeed and icon stand for all
				// duplicates of that id.
				monsterEvoFoodTmp.Add(monsterDataSelections[i]);
				monsterEvoHasNum.Add(1);
			}
		}
	}

	/// <summary>
	/// Lists material ids in slot order 1..5 and skips empty slots (0 or below). This stays
	/// index-aligned with GetEvolveMaterial_NUMS.
	/// </summary>
	public static List<int> GetEvolveMaterial_MIDS(int mid)
	{
		// Indexes the table directly, so an unknown mid throws KeyNotFoundException.
		MonsterParameter mp = Singleton<MonsterManager>.Instance.monsterParameter[mid];
		List <int> ret = new List<int>();
		if (mp.evolutionId1 > 0)
		{
			ret.Add(mp.evolutionId1);
		}
		if (mp.evolutionId2 > 0)
		{
			ret.Add(mp.evolutionId2);
		}
		if (mp.evolutionId3 > 0)
		{
			ret.Add(mp.evolutionId3);
		}
		if (mp.evolutionId4 > 0)
		{
			ret.Add(mp.evolutionId4);
		}
		if (mp.evolutionId5 > 0)
		{
			ret.Add(mp.evolutionId5);
		}
		return ret;
	}

	/// <summary>
	/// Uses the same id tests as GetEvolveMaterial_MIDS, so counts stay aligned with the ids. A
	/// count is added even when its value is 0.
	/// </summary>
	public static List<int> GetEvolveMaterial_NUMS(int mid)
	{
		MonsterParameter mp = Singleton<MonsterManager>.Instance.monsterParameter[mid];
		List <int> ret = new List<int>();
		if (mp.evolutionId1 > 0)
		{
			ret.Add(mp.evolutionNum1);
		}
		if (mp.evolutionId2 > 0)
		{
			ret.Add(mp.evolutionNum2);
		}
		if (mp.evolutionId3 > 0)
		{
			ret.Add(mp.evolutionNum3);
		}
		if (mp.evolutionId4 > 0)
		{
			ret.Add(mp.evolutionNum4);
		}
		if (mp.evolutionId5 > 0)
		{
			ret.Add(mp.evolutionNum5);
		}
		return ret;
	}

	/// <summary>
	/// Walks back to the root form, then forward through evolutionAfterId to the last form. A
	/// two-form cycle stops the backward walk. Longer cycles, or an id missing from the table,
	/// would loop or throw.
	/// </summary>
	public static List < int > GetEvolveTree_MIDS(int mid)
	{
		// BeforeまでたどってBaseを探す
		MonsterParameter mp = Singleton<MonsterManager>.Instance.monsterParameter[mid];
		// Example: 12 has earlier form 11, 11 has 10, and 10 has 0. The loop walks 12, then 11,
		// then 10, and stops with mp at 10.
		while (mp.evolutionBeforeId != 0)
		{
			MonsterParameter mp_before = Singleton<MonsterManager>.Instance.monsterParameter[mp.evolutionBeforeId];
			// The loop stops when the earlier form points straight back at the current one,
			// leaving mp at the current form.
			if (mp.id == mp_before.evolutionBeforeId)
			{
				break;
			}
			mp = mp_before;
		}
		// そこからAfterがなくなるまで取得する
		List < int > ret = new List<int>();
		// Both branches add the root. The do loop then appends each next form until one has
		// evolutionAfterId 0. Example: root 10 goes to 11, 11 to 12, and 12 to 0, giving [10, 11,
		// 12].
		if (mp.evolutionAfterId == 0)
		{
			ret.Add(mp.id);
		}
		else
		{
			ret.Add(mp.id);
			do
			{
				MonsterParameter mp_after = Singleton<MonsterManager>.Instance.monsterParameter[mp.evolutionAfterId];
				mp = mp_after;
				ret.Add(mp.id);
			} 
			while (mp.evolutionAfterId != 0);
		}
		return (ret);
	}

	public static int GetEvolveTreeNumber(int mid)
	{
		// FindIndex returns -1 when mid is not in the list. For the tree [10, 11, 12], mid 12
		// gives 2.
		List < int > ret = GetEvolveTree_MIDS(mid);
		// Position of mid in its own tree, 0-based.
		return (ret.FindIndex(delegate (int n) { return n == mid; }));
	}


	/// <summary>
	/// Returns the materials of the form just before mid, but only when that form is a
	/// final-evolution type. Returns null if mid is the root form or is not in the tree.
	/// </summary>
	public static List<int> GetFinalEvolveMaterials_MID(int mid)
	{
		// Example: tree [10, 11, 12] with mid 12 checks form 11. If 11 is a final-evolution type,
		// 11's material ids are returned in slot order.
		List < int > gt = GetEvolveTree_MIDS(mid);
		int tar =  gt.FindIndex(delegate (int n) { return n == mid; });
		if (tar == -1)
		{
			return null;
		}
		else if (tar == 0)
		{
			return null;
		}
		MonsterParameter zonmae_mp = GetMonsterParamByMID(gt[tar - 1]);
		if (zonmae_mp.evolutionType != monsterMasterData.MONSTER_EVOLUTION_TYPE.TYPE_FINAL_EVOLUTION)
		{
			return null;
		}
		// Same slot tests as GetEvolveMaterial_MIDS, applied to the previous form. Empty slots are
		// skipped, and no counts are returned.
		List <int> ret = new List<int>();
		if (zonmae_mp.evolutionId1 > 0)
		{
			ret.Add(zonmae_mp.evolutionId1);
		}
		if (zonmae_mp.evolutionId2 > 0)
		{
			ret.Add(zonmae_mp.evolutionId2);
		}
		if (zonmae_mp.evolutionId3 > 0)
		{
			ret.Add(zonmae_mp.evolutionId3);
		}
		if (zonmae_mp.evolutionId4 > 0)
		{
			ret.Add(zonmae_mp.evolutionId4);
		}
		if (zonmae_mp.evolutionId5 > 0)
		{
			ret.Add(zonmae_mp.evolutionId5);
		}
		return ret;
	}


	public static List<MonsterData> GetHasMonsterListByID(int mid)
	{
		// Returns the owned units with this monster id in list order, or an empty list when there
		// are none. Entries are the live objects.
		List<MonsterData> ret = new List<MonsterData>();

		for (int i = 0; i < Singleton<MonsterManager>.Instance.monsterData.Count; i++)
		{
			if ((Singleton<MonsterManager>.Instance.monsterData[i].monsterId) == mid)
			{
				ret.Add(Singleton<MonsterManager>.Instance.monsterData[i]);
			}
		}
		return (ret);
	}

	/// <summary>
	/// A unit counts as in use if it is in any party type or is marked favourite. An unknown
	/// uniqueID always returns false.
	/// </summary>
	public static bool IsMonsterUsed(int uid)
	{
		bool ret = false;
		userMonsterData um = GetUserMonsterDataByUnique(uid);

		if (um == null)
		{
			return false;
		}
		// Every test runs even after a match. Only the work differs, because the result cannot
		// change back to false.
		if (IsPartyMember(uid))
		{
			ret = true;
		}
		if (IsPartyMemberAtack(uid))
		{
			ret = true;
		}
		if (IsPartyMemberDefence(uid))
		{
			ret = true;
		}
		if( IsPartyMemberEndless(uid))
		{
			ret = true;
		}
		if (um.IsFavoriteFlag == 1)
		{
			ret = true;
		}
		return ret;
	}

	public static void SetAllMonsterDataStateFlagDimmNoSelected()
	{
		// Only adds dimming. Units with numberSelect 0 or below are dimmed, while selected units
		// keep whatever dimmedMonster value they already had.
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null)
			{
				if (d.numberSelect <= 0)
				{
					d.dimmedMonster = true;
				}
			}
		}
	}

	public static void SetAllMonsterDataStateFlagDimmNoSelected_2()
	{
		// Unlike the first variant, selected units are undimmed explicitly, so afterwards
		// dimmedMonster depends only on numberSelect.
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null)
			{
				if (d.numberSelect <= 0)
				{
					d.dimmedMonster = true;
				}
				else
				{
					d.dimmedMonster = false;
				}
			}
		}
	}

	public static void SetAllMonsterDataStateFlagDimmNoSelectedWithDisIcon()
	{
		// Same rule as SetAllMonsterDataStateFlagDimmNoSelected, but each unselected unit also
		// gets nikotamaDisable.
		foreach (MonsterData monsterData in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (monsterData != null)
			{
				if (monsterData.numberSelect <= 0)
				{
					monsterData.nikotamaDisable = true;
					monsterData.dimmedMonster = true;
				}
			}
		}
	}

	public static void SetAllMonsterDataStateFlagDimmSameSkill(int skillId)
	{
		// Dims and disables every unit whose skillId equals skillId. There is no base check, so
		// the base is included if it shares the skill.
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null)
			{
				if (d.skillId == skillId)
				{
					d.nikotamaDisable = true;                
					d.dimmedMonster = true;
				}
			}
		}
	}

	public static void SetAllMonsterDataStateFlagDimmSameSkill_DimmNikotama(int skillId)
	{
		// Dims same-skill units and every nikotama unit, but sets no nikotamaDisable, unlike
		// SetAllMonsterDataStateFlagDimmSameSkill.
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null)
			{
				if (d.skillId == skillId || d.isNikotama)
				{
					d.dimmedMonster = true;
				}
			}
		}
	}

	public static void SetAllMonsterDataStateFlagDimmNotSelected()
	{
		// numberSelect below 1 matches the same units as the "0 or below" test in DimmNoSelected,
		// so the two methods dim the same units.
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null)
			{
				if (d.numberSelect < 1)
				{
					d.dimmedMonster = true;
				}
			}
		}
	}

	public static void SetAllMonsterDataStateFlagActiveSameSkill(MonsterData trgMD)
	{
		// Undims a unit only when CheckData allows a rank-up of monsterDataComposition with that
		// single unit and the unit shares trgMD's skill. Other units keep their state.
		// monsterDataComposition must be set.
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null)
			{
				int consumePoint;
				// A one-element array is built for each unit, so the rank-up check runs once per
				// owned unit.
				int[] selects = new int[1]{ d.uniqueID };
				bool enableFlag = CheckData.CheckActionSkillRankUp( monsterDataComposition.uniqueID, selects, out consumePoint );
				if (enableFlag)
				{
					if( d.skillId == trgMD.skillId )
					{
						d.dimmedMonster = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// The remaining plus is the target's plus plus that of every selected unit. Below 99, every
	/// unit with plus is undimmed. Units are never dimmed here.
	/// </summary>
	public static void SetAllMonsterDataStateFlagActivePLUS(MonsterData trgMD)
	{

		// Example: target plus 40 with selections of plus 30 and 20 gives 90, so every unit with
		// plus is undimmed. Selecting one more unit with plus 10 makes 100, and nothing is
		// undimmed.
		int plus = trgMD.plus;

		List<MonsterData> ms = GetSelectMonsterList();
		for (int i = 0; i < ms.Count; i++)
		{
			plus += ms[i].plus;
		}

		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null)
			{
				if( plus < 99)
				{
					if (d.plus > 0)
					{
						d.dimmedMonster = false;
					}
				}
			}
		}
	}

	public static bool HaveNonSelectPLUS (MonsterData trgMD)
	{
		// True when the target is below plus 99 and some other unit with plus has numberSelect -1.
		// It looks only at trgMD.plus, not at the selection sum that
		// SetAllMonsterDataStateFlagActivePLUS adds up.
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null)
			{
				if( trgMD.plus < 99)
				{
					// numberSelect -1 is the cleared, unselected state.
					if (d.plus > 0 && d.numberSelect == -1 && d.uniqueID != trgMD.uniqueID)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	public static void SetAllMonsterDataStateFlagConfirmationMaterial()
	{
		// Refreshes race on every unit first. The flag and check passes read d.race, not the
		// parameter table.
		Singleton<MonsterManager>.Instance.monsterData.ForEach(x => x.race = GetMonsterParamByMID(x.monsterId).race);

		// Only sets the flag. No unit is dimmed here, and units of other races keep their flags.
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null && d.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE)
			{
				d.confirmationMaterialMonster = true;
			}
		}
		// The flash mode is a static on GUIListPartMonster and is set once after the loop.
		GUIListPartMonster.iconFlashMode = GUIListPartMonster.IconFlashMode.Confirmation;
	}

	public static bool CheckAllMonsterDataStateFlagConfirmationMaterial()
	{
		Singleton<MonsterManager>.Instance.monsterData.ForEach(x => x.race = GetMonsterParamByMID(x.monsterId).race);
		// GetMonsterList with sort true also runs SortMonsterData, which rewrites sortTemp0 and
		// the icon display flags on each listed unit. The list follows curSelectBehaviour, the
		// behaviour of the last GetMonsterList call.
		List<MonsterData> mds = GetMonsterList(curSelectBehaviour, true);
		foreach (MonsterData d in mds)
		{
			if (d != null && d.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE)
			{
				return (true);
			}
		}
		return (false);
	}

	public static void SetAllMonsterDataStateFlagConfirmationAndEvolutionMaterial()
	{
		// ForEach has no null test, so the unit list must not contain nulls.
		Singleton<MonsterManager>.Instance.monsterData.ForEach(x => SetMonsterDataStateFlagConfirmationAndEvolutionMaterial(x));

		GUIListPartMonster.iconFlashMode = GUIListPartMonster.IconFlashMode.Party;
	}

	public static void SetMonsterDataStateFlagConfirmationAndEvolutionMaterial(MonsterData monsterData)
	{
		// Writes race back onto the unit. SortRare and the race checks later read this stored
		// value.
		monsterData.race = GetMonsterParamByMID(monsterData.monsterId).race;
		if (monsterData.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION)
		{
			// Among evolution-race units, the gray attribute gets the tribe flag and any other
			// attribute gets the plain evolution flag. Races other than the three listed get no
			// material flag.
			if (GetMonsterParamByMID(monsterData.monsterId).attr == (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GRAY)
			{
				monsterData.tribeEvolutionMaterialMonster = true;
			}
			else
			{
				monsterData.evolutionMaterialMonster = true;
			}
		}
		else if (monsterData.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE)
		{
			monsterData.confirmationMaterialMonster = true;
		}
		else if (monsterData.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL)
		{
			monsterData.skillMaterialMonster = true;
		}
	}

	// SB 錬成禁止
	public static void SetAllMonsterDataStateFlagInConfirmationAndInEvolutionMaterial()
	{
		Singleton<MonsterManager>.Instance.monsterData.ForEach(x => x.race = GetMonsterParamByMID(x.monsterId).race);

		// Same race classification as SetMonsterDataStateFlagConfirmationAndEvolutionMaterial, but
		// each matched unit is also dimmed.
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null)
			{
				if (d.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION)
				{
					if (GetMonsterParamByMID(d.monsterId).attr == (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GRAY)
					{
						d.tribeEvolutionMaterialMonster = true;
					}
					else
					{
						d.evolutionMaterialMonster = true;
					}
					d.dimmedMonster = true;
				}
				else if (d.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE)
				{
					d.confirmationMaterialMonster = true;
					d.dimmedMonster = true;
				}
				else if (d.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL)
				{
					d.skillMaterialMonster = true;
					d.dimmedMonster = true;
				}
			}
		}
		GUIListPartMonster.iconFlashMode = GUIListPartMonster.IconFlashMode.Party;
	}

	public static bool CheckAllMonsterDataStateFlagEvolutionMaterial()
	{
		Singleton<MonsterManager>.Instance.monsterData.ForEach(x => x.race = GetMonsterParamByMID(x.monsterId).race);

		List<MonsterData> mds = GetMonsterList(curSelectBehaviour, true);
		foreach (MonsterData d in mds)
		{
			if (d != null)
			{
				if (d.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION)
				{
					return (true);
				}
			}
		}
		return (false);
	}

	public static void SetAllMonsterDataStateFlagInParty()
	{
		int leaderMonsterId = masterDataManager.Instance.userDataInfo.LeaderUserMonsterId;
		// Covers all normal decks. A unit that sits in several decks is simply flagged again.
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterParty)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData ig in mp.monsterData)
					{
						if (ig != null)
						{
							// The leader is left out, so it is neither dimmed nor marked.
							if( ig.uniqueID != leaderMonsterId )
							{
								ig.dimmedMonster = true;
								ig.partyMonster = true;
							}
						}
					}
				}
			}
		}
	}

	public static void SetAllMonsterDataStateFlagInPartyIncludeLeader()
	{
		for (int i = 0, isize = Singleton<MonsterManager>.Instance.monsterParty.Count; i < isize; ++i)
		{
			MonsterParty mp = Singleton<MonsterManager>.Instance.monsterParty[i];
			if (mp != null)
			{
				SetMonsterDataStateFlagInPartyIncludeLeader(mp);
			}
		}
	}

	/// <summary>
	/// Dims and marks every non-null member of one party, leader included. The blank MonsterData
	/// objects that UpdateMonsterParty puts in unsent decks are not null, so they are marked too.
	/// </summary>
	public static void SetMonsterDataStateFlagInPartyIncludeLeader(MonsterParty monsterParty)
	{
		if (monsterParty.monsterData != null)
		{
			for (int i = 0, isize = monsterParty.monsterData.Count; i < isize; ++i)
			{
				MonsterData ig = monsterParty.monsterData[i];
				if (ig != null)
				{
					ig.dimmedMonster = true;
					ig.partyMonster = true;
				}
			}
		}
	}

	/// <summary>
	/// True when any normal-party member appears in the list for the last select behaviour. Members
	/// are compared by uniqueID.
	/// </summary>
	public static bool CheckAllMonsterDataStateFlagParty()
	{
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterParty)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d1 in mp.monsterData)
					{
						if (d1 != null)
						{
							// The list is rebuilt for every party member, which can be slow with
							// large collections.
							List<MonsterData> mds = GetMonsterList(curSelectBehaviour, true);
							foreach (MonsterData d in mds)
							{
								if (d.uniqueID == d1.uniqueID)
								{
									return (true);
								}
							}
						}
					}
				}
			}
		}
		return (false);
	}

	public static void SetAllMonsterDataStateFlagParty()
	{
		// Marks normal-party members without dimming them.
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterParty)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d in mp.monsterData)
					{
						if (d != null)
						{
							d.partyMonster = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Endless version of SetAllMonsterDataStateFlagInParty. The leader is left out in the same
	/// way.
	/// </summary>
	public static void SetAllMonsterDataStateFlagInPartyEndless()
	{
		int leaderMonsterId = masterDataManager.Instance.userDataInfo.LeaderUserMonsterId;
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterPartyEndless)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData ig in mp.monsterData)
					{
						if (ig != null)
						{
							if( ig.uniqueID != leaderMonsterId )
							{
								ig.dimmedMonster = true;
								ig.partyEndlessMonster = true;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Endless version that also dims and marks the leader.
	/// </summary>
	public static void SetAllMonsterDataStateFlagInPartyIncludeLeaderEndless()
	{
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterPartyEndless)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData ig in mp.monsterData)
					{
						if (ig != null)
						{
							ig.dimmedMonster = true;
							ig.partyEndlessMonster = true;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Endless version of CheckAllMonsterDataStateFlagParty, matching by uniqueID against the list
	/// of the last behaviour.
	/// </summary>
	public static bool CheckAllMonsterDataStateFlagPartyEndless()
	{
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterPartyEndless)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d1 in mp.monsterData)
					{
						if (d1 != null)
						{
							List<MonsterData> mds = GetMonsterList(curSelectBehaviour, true);
							foreach (MonsterData d in mds)
							{
								if (d.uniqueID == d1.uniqueID)
								{
									return (true);
								}
							}
						}
					}
				}
			}
		}
		return (false);
	}

	/// <summary>
	/// Marks Endless members without dimming them.
	/// </summary>
	public static void SetAllMonsterDataStateFlagPartyEndless()
	{
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterPartyEndless)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d in mp.monsterData)
					{
						if (d != null)
						{
							d.partyEndlessMonster = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Dims and marks attack-party members. Unlike the normal-party variant, the leader gets no
	/// exemption.
	/// </summary>
	public static void SetAllMonsterDataStateFlagInPartyAtack()
	{
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterPartyAtack)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d in mp.monsterData)
					{
						if (d != null)
						{
							d.dimmedMonster = true;
							d.partyAtackMonster = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Same loop as SetAllMonsterDataStateFlagInPartyAtack, but it sets partyColossMonster instead
	/// of partyAtackMonster.
	/// </summary>
	public static void SetAllMonsterDataStateFlagInPartyAtack__Coloss()
	{
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterPartyAtack)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d in mp.monsterData)
					{
						if (d != null)
						{
							d.dimmedMonster = true;
							d.partyColossMonster = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Attack version of the party check. It needs UpdateMonsterPartyAtack to have built the list
	/// first.
	/// </summary>
	public static bool CheckAllMonsterDataStateFlagPartyAtack()
	{
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterPartyAtack)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d1 in mp.monsterData)
					{
						if (d1 != null)
						{
							List<MonsterData> mds = GetMonsterList(curSelectBehaviour, true);
							foreach (MonsterData d in mds)
							{
								if (d.uniqueID == d1.uniqueID)
								{
									return (true);
								}
							}
						}
					}
				}
			}
		}
		return (false);
	}

	/// <summary>
	/// Marks attack members without dimming them.
	/// </summary>
	public static void SetAllMonsterDataStateFlagPartyAtack()
	{
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterPartyAtack)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d in mp.monsterData)
					{
						if (d != null)
						{
							d.partyAtackMonster = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets only the colosseum flag on attack members, with no dimming.
	/// </summary>
	public static void SetAllMonsterDataStateFlagPartyAtack__Coloss()
	{
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterPartyAtack)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d in mp.monsterData)
					{
						if (d != null)
						{
							d.partyColossMonster = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Dims and marks defence-party members, leader included.
	/// </summary>
	public static void SetAllMonsterDataStateFlagInPartyDefence()
	{
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterPartyDefence)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d in mp.monsterData)
					{
						if (d != null)
						{
							d.dimmedMonster = true;
							d.partyDefenceMonster = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Defence members get the colosseum flag instead of the defence flag, and they are dimmed.
	/// </summary>
	public static void SetAllMonsterDataStateFlagInPartyDefence__Coloss()
	{
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterPartyDefence)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d in mp.monsterData)
					{
						if (d != null)
						{
							d.dimmedMonster = true;
							d.partyColossMonster = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Defence version of the party check, matching by uniqueID against the list of the last
	/// behaviour.
	/// </summary>
	public static bool CheckAllMonsterDataStateFlagPartyDefence()
	{
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterPartyDefence)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d1 in mp.monsterData)
					{
						if (d1 != null)
						{
							List<MonsterData> mds = GetMonsterList(curSelectBehaviour, true);
							foreach (MonsterData d in mds)
							{
								if (d.uniqueID == d1.uniqueID)
								{
									return (true);
								}
							}
						}
					}
				}
			}
		}
		return (false);
	}

	/// <summary>
	/// Marks defence members without dimming them.
	/// </summary>
	public static void SetAllMonsterDataStateFlagPartyDefence()
	{
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterPartyDefence)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d in mp.monsterData)
					{
						if (d != null)
						{
							d.partyDefenceMonster = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets only the colosseum flag on defence members.
	/// </summary>
	public static void SetAllMonsterDataStateFlagPartyDefence__Coloss()
	{
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterPartyDefence)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d in mp.monsterData)
					{
						if (d != null)
						{
							d.partyColossMonster = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Scans every normal party by uniqueID. Null parties, null member lists and null slots are
	/// skipped.
	/// </summary>
	public static bool IsPartyMember(int uid)
	{
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterParty)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d in mp.monsterData)
					{
						if (d != null)
						{
							if (d.uniqueID == uid)
							{
								return (true);
							}
						}
					}
				}
			}
		}
		return (false);
	}

	/// <summary>
	/// Same scan over the attack parties. It needs UpdateMonsterPartyAtack to have run, because the
	/// list is null before that.
	/// </summary>
	public static bool IsPartyMemberAtack(int uid)
	{
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterPartyAtack)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d in mp.monsterData)
					{
						if (d != null)
						{
							if (d.uniqueID == uid)
							{
								return (true);
							}
						}
					}
				}
			}
		}
		return (false);
	}

	/// <summary>
	/// Same scan over the defence parties. It has the same requirement on
	/// UpdateMonsterPartyDefence.
	/// </summary>
	public static bool IsPartyMemberDefence(int uid)
	{
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterPartyDefence)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d in mp.monsterData)
					{
						if (d != null)
						{
							if (d.uniqueID == uid)
							{
								return (true);
							}
						}
					}
				}
			}
		}
		return (false);
	}

	/// <summary>
	/// Same scan over the Endless parties. It has the same requirement on
	/// UpdateMonsterPartyEndless.
	/// </summary>
	public static bool IsPartyMemberEndless(int uid)
	{
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterPartyEndless)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d in mp.monsterData)
					{
						if (d != null)
						{
							if (d.uniqueID == uid)
							{
								return (true);
							}
						}
					}
				}
			}
		}
		return (false);
	}

	/// <summary>
	/// True when the leader is in the list for the last select behaviour. For example, after
	/// EnhanceMaterial it is false, because that selector leaves the leader out.
	/// </summary>
	public static bool CheckAllMonsterDataStateFlagLeader()
	{
		int leaderMonsterId = masterDataManager.Instance.userDataInfo.LeaderUserMonsterId;

		List<MonsterData> mds = GetMonsterList(curSelectBehaviour, true);
		foreach (MonsterData d in mds)
		{
			if (d.uniqueID == leaderMonsterId)
			{
				return (true);
			}
		}
		return (false);
	}

	/// <summary>
	/// pnum is a 0-based index into the normal decks. Values at or above the deck count do nothing.
	/// Every non-null slot is marked and dimmed, including blank objects.
	/// </summary>
	public static void SetAllMonsterDataStateFlagMyParty(int pnum)
	{
		if (GetMonsterParty() != null)
		{
			if (GetMonsterParty().Count > pnum)
			{
				if (GetMonsterParty()[pnum] != null)
				{
					if (GetMonsterParty()[pnum].monsterData != null)
					{
						foreach (MonsterData d in GetMonsterParty()[pnum].monsterData)
						{
							if (d != null)
							{
								d.partyMonster = true;
								d.dimmedMonster = true;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// True when the deck has at least one non-null slot. Blank MonsterData objects in decks the
	/// server did not send count as members.
	/// </summary>
	public static bool CheckAllMonsterDataStateFlagMyParty(int pnum)
	{
		if (GetMonsterParty() != null)
		{
			if (GetMonsterParty().Count > pnum)
			{
				if (GetMonsterParty()[pnum] != null)
				{
					if (GetMonsterParty()[pnum].monsterData != null)
					{
						foreach (MonsterData d in GetMonsterParty()[pnum].monsterData)
						{
							if (d != null)
							{
								return (true);
							}
						}
					}
				}
			}
		}
		return (false);
	}

	/// <summary>
	/// Numbers non-null members 1, 2, 3 in slot order. A deck with slots [A, null, B] gives A
	/// number 1 and B number 2, and numNumberSelect ends at 2.
	/// </summary>
	public static void SetAllMonsterDataStateFlagMyPartyNumSelect(int pnum)
	{
		int num = 1;
		if (GetMonsterParty() != null)
		{
			if (GetMonsterParty().Count > pnum)
			{
				if (GetMonsterParty()[pnum] != null)
				{
					if (GetMonsterParty()[pnum].monsterData != null)
					{
						foreach (MonsterData d in GetMonsterParty()[pnum].monsterData)
						{
							if (d != null)
							{
								d.numberSelect = num;
								num++;
							}
						}
					}
				}
			}
		}
		// Ends as the number of non-null members that were numbered, or 0 when the party is
		// missing.
		numNumberSelect = (num - 1);
	}

	/// <summary>
	/// Attack-deck members get the attack and colosseum flags together, plus dimming.
	/// </summary>
	public static void SetAllMonsterDataStateFlagMyPartyAtack(int pnum)
	{
		if (GetMonsterPartyAtack() != null)
		{
			if (GetMonsterPartyAtack().Count > pnum)
			{
				if (GetMonsterPartyAtack()[pnum] != null)
				{
					if (GetMonsterPartyAtack()[pnum].monsterData != null)
					{
						foreach (MonsterData d in GetMonsterPartyAtack()[pnum].monsterData)
						{
							if (d != null)
							{
								d.partyAtackMonster = true;
								d.partyColossMonster = true;
								d.dimmedMonster = true;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// True when the attack deck at pnum has any non-null slot.
	/// </summary>
	public static bool CheckAllMonsterDataStateFlagMyPartyAtack(int pnum)
	{
		if (GetMonsterPartyAtack() != null)
		{
			if (GetMonsterPartyAtack().Count > pnum)
			{
				if (GetMonsterPartyAtack()[pnum] != null)
				{
					if (GetMonsterPartyAtack()[pnum].monsterData != null)
					{
						foreach (MonsterData d in GetMonsterPartyAtack()[pnum].monsterData)
						{
							if (d != null)
							{
								return (true);
							}
						}
					}
				}
			}
		}
		return (false);
	}

	/// <summary>
	/// Same numbering as SetAllMonsterDataStateFlagMyPartyNumSelect, applied to an attack deck.
	/// </summary>
	public static void SetAllMonsterDataStateFlagMyPartyAtackNumSelect(int pnum)
	{
		int num = 1;
		if (GetMonsterPartyAtack() != null)
		{
			if (GetMonsterPartyAtack().Count > pnum)
			{
				if (GetMonsterPartyAtack()[pnum] != null)
				{
					if (GetMonsterPartyAtack()[pnum].monsterData != null)
					{
						foreach (MonsterData d in GetMonsterPartyAtack()[pnum].monsterData)
						{
							if (d != null)
							{
								d.numberSelect = num;
								num++;
							}
						}
					}
				}
			}
		}
		numNumberSelect = (num - 1); 
	}

	/// <summary>
	/// Defence-deck members get the defence and colosseum flags together, plus dimming.
	/// </summary>
	public static void SetAllMonsterDataStateFlagMyPartyDefence(int pnum)
	{
		if (GetMonsterPartyDefence() != null)
		{
			if (GetMonsterPartyDefence().Count > pnum)
			{
				if (GetMonsterPartyDefence()[pnum] != null)
				{
					if (GetMonsterPartyDefence()[pnum].monsterData != null)
					{
						foreach (MonsterData d in GetMonsterPartyDefence()[pnum].monsterData)
						{
							if (d != null)
							{
								d.partyDefenceMonster = true;
								d.partyColossMonster = true;
								d.dimmedMonster = true;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// True when the defence deck at pnum has any non-null slot.
	/// </summary>
	public static bool CheckAllMonsterDataStateFlagMyPartyDefence(int pnum)
	{
		if (GetMonsterPartyDefence() != null)
		{
			if (GetMonsterPartyDefence().Count > pnum)
			{
				if (GetMonsterPartyDefence()[pnum] != null)
				{
					if (GetMonsterPartyDefence()[pnum].monsterData != null)
					{
						foreach (MonsterData d in GetMonsterPartyDefence()[pnum].monsterData)
						{
							if (d != null)
							{
								return (true);
							}
						}
					}
				}
			}
		}
		return (false);
	}

	/// <summary>
	/// Same numbering as the normal-deck version, applied to a defence deck.
	/// </summary>
	public static void SetAllMonsterDataStateFlagMyPartyDefenceNumSelect(int pnum)
	{
		int num = 1;
		if (GetMonsterPartyDefence() != null)
		{
			if (GetMonsterPartyDefence().Count > pnum)
			{
				if (GetMonsterPartyDefence()[pnum] != null)
				{
					if (GetMonsterPartyDefence()[pnum].monsterData != null)
					{
						foreach (MonsterData d in GetMonsterPartyDefence()[pnum].monsterData)
						{
							if (d != null)
							{
								d.numberSelect = num;
								num++;
							}
						}
					}
				}
			}
		}
		numNumberSelect = (num - 1); 
	}

	/// <summary>
	/// Dims every nikotama unit and sets nikotamaDisable on it. Other units keep their state.
	/// </summary>
	public static void SetAllMonsterDataStateFlagInNikotama()
	{
		foreach (MonsterData monsterData in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (monsterData != null)
			{
				if (monsterData.isNikotama)
				{
					monsterData.nikotamaDisable = true;                
					monsterData.dimmedMonster = true;
				}
			}
		}
	}

	/// <summary>
	/// Locks and dims only the leader. Every other unit is left unchanged.
	/// </summary>
	public static void SetAllMonsterDataStateFlagInLock()
	{
		int leaderMonsterId = masterDataManager.Instance.userDataInfo.LeaderUserMonsterId;
		foreach (MonsterData monsterData in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (monsterData != null)
			{
				SetMonsterDataStateFlagInLock(monsterData, leaderMonsterId);
			}
		}
	}

	public static void SetMonsterDataStateFlagInLock(MonsterData monsterData, int leaderUserMonsterId)
	{
		if (monsterData.uniqueID == leaderUserMonsterId)
		{
			monsterData.dimmedMonster = true;
			monsterData.lockMonster = true;
		}
	}

	/// <summary>
	/// Marks the leader locked but leaves its dim state alone.
	/// </summary>
	public static void SetAllMonsterDataStateFlagInLockWithoutDimm()
	{
		int leaderMonsterId = masterDataManager.Instance.userDataInfo.LeaderUserMonsterId;
		foreach (MonsterData monsterData in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (monsterData != null)
			{
				if (monsterData.uniqueID == leaderMonsterId)
				{
					monsterData.lockMonster = true;
				}
			}
		}
	}

	/// <summary>
	/// int.MaxValue means no cost cap.
	/// </summary>
	private static int maxCost_ = 0x7fffffff;
	public static int maxCost
	{
		get { return maxCost_; }
		set { maxCost_ = value; }
	}

	/// <summary>
	/// Refreshes each unit's cost from the parameter table, then dims the units above mCost. Units
	/// at or below the cap keep whatever dim state they had.
	/// </summary>
	public static void SetAllMonsterDataStateMaxCostInLock(int mCost)
	{
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null)
			{
				d.cost = GetMonsterParamByMID(d.monsterId).cost;
				if (d.cost > mCost)
				{
					d.dimmedMonster = true;
				}
			}
		}
	}

	/// <summary>
	/// Example: with mCost 20, a unit costing 25 with numberSelect -1 is dimmed. The same unit with
	/// numberSelect 2 stays as it was.
	/// </summary>
	public static void SetAllMonsterDataStateMaxCostInLockWithOutSelect(int mCost)
	{
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null)
			{
				d.cost = GetMonsterParamByMID(d.monsterId).cost;
				if (d.cost > mCost)
				{
					// Only unselected units (numberSelect below 0) get dimmed. Selected ones stay
					// usable.
					if (d.numberSelect < 0)
					{
						d.dimmedMonster = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Example: PartyCostMax 100 with selections costing 30 and 45 gives 25. Costs come from the
	/// parameter table, not from the units' stored cost.
	/// </summary>
	public static int GetAllMonsterDataStateRemainCost()
	{     
		int i = 0;                
		int allCost = 0;
		int remainCost = 0;

		List<MonsterData> ms = GetSelectMonsterList();
		for(i = 0; i < ms.Count; i++)
		{
			allCost += (GetMonsterParamByMID(ms[i].monsterId).cost);
		}

		// Can go negative when the selection costs more than PartyCostMax.
		remainCost = (masterDataManager.Instance.userDataInfo.PartyCostMax - allCost);

		return (remainCost);
	}

	public static void SetAllMonsterDataStateFlagInEvolve()
	{
		foreach (MonsterData monsterData in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (monsterData != null)
			{
				// Result 0 is dimmed and marked intend. Any nonzero result undims the unit, and 2
				// also marks it evolvable.
				int evflag = CheckEvolutionMaterial(monsterData.uniqueID);
				if (evflag != 0)
				{
					monsterData.dimmedMonster = false;
					if (evflag == 2)
					{
						monsterData.evolutionMonster = true;
						// Marking a unit evolvable here clears every party mark, so evolvable
						// members stop showing as party members.
						monsterData.partyMonster = false;
						monsterData.partyEndlessMonster = false;
						monsterData.partyAtackMonster = false;
						monsterData.partyDefenceMonster = false;
						monsterData.partyColossMonster = false;
					}
				}
				else
				{
					monsterData.dimmedMonster = true;
					monsterData.intendMonster = true;
				}
			}
		}
		GUIListPartMonster.iconFlashMode = GUIListPartMonster.IconFlashMode.CanEvolve;
	}

	/// <summary>
	/// Same as SetAllMonsterDataStateFlagInEvolve, but evolvable units keep their party flags and
	/// the flash mode is not changed.
	/// </summary>
	public static void SetAllMonsterDataStateFlagInEvolveWithKeepParty()
	{
		foreach (MonsterData monsterData in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (monsterData != null)
			{
				int evflag = CheckEvolutionMaterial(monsterData.uniqueID);
				if (evflag != 0)
				{
					monsterData.dimmedMonster = false;
					if (evflag == 2)
					{
						monsterData.evolutionMonster = true;
					}
				}
				else
				{
					monsterData.dimmedMonster = true;
					monsterData.intendMonster = true;
				}
			}
		}
	}

	public static void SetAllMonsterDataStateFlagCanEvolve()
	{
		foreach (MonsterData monsterData in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (monsterData != null)
			{
				SetMonsterDataStateFlagCanEvolve(monsterData);
			}
		}
	}

	/// <summary>
	/// Only undims and marks. A result of 0 leaves the unit's flags as they were, unlike the In
	/// variants, which dim it and mark it intend.
	/// </summary>
	public static void SetMonsterDataStateFlagCanEvolve(MonsterData monsterData)
	{
		int evflag = CheckEvolutionMaterial(monsterData.uniqueID);
		if (evflag != 0)
		{
			monsterData.dimmedMonster = false;
			if (evflag == 2)
			{
				monsterData.evolutionMonster = true;
			}
		}
	}

	/// <summary>
	/// A check result of 1 leaves the unit dimmed here, while the other evolve variants undim it.
	/// </summary>
	public static void SetAllMonsterDataStateFlagCanEvolve2()
	{
		foreach (MonsterData monsterData in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (monsterData != null)
			{
				// Units are dimmed by default and undimmed only when the check returns 2.
				monsterData.dimmedMonster = true;
				int evflag = CheckEvolutionMaterial(monsterData.uniqueID);
				if (evflag != 0)
				{
					if (evflag == 2)
					{
						monsterData.evolutionMonster = true;
						monsterData.dimmedMonster = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns true at the first listed unit whose evolution check returns 2.
	/// </summary>
	public static bool CheckAllMonsterDataStateFlagCanEvolve()
	{
		List<MonsterData> mds = GetMonsterList(curSelectBehaviour, true);
		foreach (MonsterData monsterData in mds)
		{
			if (monsterData != null)
			{
				int evflag = CheckEvolutionMaterial(monsterData.uniqueID);
				if (evflag != 0)
				{
					if (evflag == 2)
					{
						return (true);
					}
				}
			}
		}
		return (false);
	}

	/// <summary>
	/// True when any listed unit's check returns 0, the result that the In variants mark as intend.
	/// </summary>
	public static bool CheckAllMonsterDataStateFlagIntend()
	{
		List<MonsterData> mds = GetMonsterList(curSelectBehaviour, true);
		foreach (MonsterData monsterData in mds)
		{
			if (monsterData != null)
			{
				int evflag = CheckEvolutionMaterial(monsterData.uniqueID);
				if (evflag == 0)
				{
					return (true);
				}
			}
		}
		return (false);
	}

	public static void SetAllMonsterDataStateFlagInFavorite()
	{
		foreach (MonsterData monsterData in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (monsterData != null)
			{
				// A unit with no user record throws here.
				userMonsterData um = GetUserMonsterDataByUnique(monsterData.uniqueID);
				if (um.IsFavoriteFlag == 1)
				{
					monsterData.dimmedMonster = true;
					monsterData.favoriteMonster = true;
				}
			}
		}
	}

	/// <summary>
	/// Marks favourites without dimming them. Like the In variant, it needs a user record for every
	/// unit.
	/// </summary>
	public static void SetAllMonsterDataStateFlagFavorite()
	{
		foreach (MonsterData monsterData in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (monsterData != null)
			{
				userMonsterData um = GetUserMonsterDataByUnique(monsterData.uniqueID);
				if (um.IsFavoriteFlag == 1)
				{
					monsterData.favoriteMonster = true;
				}
			}
		}
	}

	// SB 売却禁止
	public static void SetAllMonsterDataStateFlagInSell()
	{
		Singleton<MonsterManager>.Instance.monsterData.ForEach(x => x.race = GetMonsterParamByMID(x.monsterId).race);

		// Dims and marks sell-race units only.
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null)
			{
				if (d.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SALE)
				{
					d.dimmedMonster = true;	
					d.sellMonster = true;					
				}
			}
		}
	}

	public static void SetAllMonsterDataStateFlagSell()
	{
		Singleton<MonsterManager>.Instance.monsterData.ForEach(x => SetMonsterDataStateFlagSell(x));
	}

	/// <summary>
	/// Marks a sell-race unit without dimming it. Units of other races keep their flags.
	/// </summary>
	public static void SetMonsterDataStateFlagSell(MonsterData monsterData)
	{
		monsterData.race = GetMonsterParamByMID(monsterData.monsterId).race;
		if (monsterData.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SALE)
		{
			monsterData.sellMonster = true;
		}
	}

	/// <summary>
	/// True when any listed unit has the sell race. The race is refreshed first because the loop
	/// reads d.race.
	/// </summary>
	public static bool CheckAllMonsterDataStateFlagSell()
	{
		Singleton<MonsterManager>.Instance.monsterData.ForEach(x => x.race = GetMonsterParamByMID(x.monsterId).race);

		List<MonsterData> mds = GetMonsterList(curSelectBehaviour, true);
		foreach (MonsterData d in mds)
		{
			if (d != null)
			{
				if (d.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SALE)
				{
					return (true);
				}
			}
		}
		return (false);
	}

	// SB +経験値用
	public static void SetAllMonsterDataStateFlagInMAT_PLUS()
	{
		// Dims and marks units of the limit race.
		Singleton<MonsterManager>.Instance.monsterData.ForEach(x => x.race = GetMonsterParamByMID(x.monsterId).race);

		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null)
			{
				if (d.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_LIMIT)
				{
					d.dimmedMonster = true;	
					d.mplusMonster = true;
				}
			}
		}
	}

	public static void SetAllMonsterDataStateFlagMAT_PLUS()
	{
		Singleton<MonsterManager>.Instance.monsterData.ForEach(x => SetMonsterDataStateFlagMAT_PLUS(x));
	}

	public static void SetMonsterDataStateFlagMAT_PLUS(MonsterData monsterData)
	{
		monsterData.race = GetMonsterParamByMID(monsterData.monsterId).race;
		if (monsterData.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_LIMIT)
		{
			monsterData.mplusMonster = true;
		}
	}

	/// <summary>
	/// Logs each listed unit's race while scanning, and returns true at the first limit-race unit.
	/// </summary>
	public static bool CheckAllMonsterDataStateFlagMAT_PLUS()
	{
		Singleton<MonsterManager>.Instance.monsterData.ForEach(x => x.race = GetMonsterParamByMID(x.monsterId).race);

		List<MonsterData> mds = GetMonsterList(curSelectBehaviour, true);
		foreach (MonsterData d in mds)
		{
			if (d != null)
			{
				Debug.Log("race "+d.race+"yahhaaa" + (int)monsterMasterData.MONSTER_TRIBE.TRIBE_LIMIT);
				if (d.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_LIMIT)
				{
					return (true);
				}
			}
		}
		return (false);
	}

	/// <summary>
	/// Skill-race units are dimmed and get skillMaterialMonster.
	/// </summary>
	public static void SetAllMonsterDataStateFlagInSkill_1()
	{
		Singleton<MonsterManager>.Instance.monsterData.ForEach(x => x.race = GetMonsterParamByMID(x.monsterId).race);

		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null)
			{
				if (d.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL)
				{
					d.skillMaterialMonster = true;
					d.dimmedMonster = true;
				}
			}
		}
	}

	/// <summary>
	/// Skill-rate units reuse confirmationMaterialMonster, the same flag that the enhance race
	/// gets, and are dimmed.
	/// </summary>
	public static void SetAllMonsterDataStateFlagInSkill_2()
	{
		Singleton<MonsterManager>.Instance.monsterData.ForEach(x => x.race = GetMonsterParamByMID(x.monsterId).race);

		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null)
			{
				if (d.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL_RATE)
				{
					d.confirmationMaterialMonster = true;
					d.dimmedMonster = true;
				}
			}
		}
	}

	public static void SetAllMonsterDataStateFlagSkill_1()
	{
		Singleton<MonsterManager>.Instance.monsterData.ForEach(x => SetMonsterDataStateFlagSkill_1(x));
	}

	public static void SetMonsterDataStateFlagSkill_1(MonsterData monsterData)
	{
		monsterData.race = GetMonsterParamByMID(monsterData.monsterId).race;
		if (monsterData.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL)
		{
			monsterData.skillMaterialMonster = true;
		}
	}

	public static void SetAllMonsterDataStateFlagSkill_2()
	{
		Singleton<MonsterManager>.Instance.monsterData.ForEach(x => SetMonsterDataStateFlagSkill_2(x));
	}

	public static void SetMonsterDataStateFlagSkill_2(MonsterData monsterData)
	{
		monsterData.race = GetMonsterParamByMID(monsterData.monsterId).race;
		if (monsterData.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL_RATE)
		{
			monsterData.confirmationMaterialMonster = true;
		}
	}

	// SB 進化上限
	public static void SetAllMonsterDataStateFlagInEvolveMax()
	{
		// A unit counts as evolve max when its type is TYPE_NONE and it has an earlier form. Such
		// units are marked and dimmed.
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null)
			{
				MonsterParameter m = GetMonsterParamByMID (d.monsterId);
				// MonsterLab.NET.MONSTER_EVOLUTION_TYPE
				if (m.evolutionType == monsterMasterData.MONSTER_EVOLUTION_TYPE.TYPE_NONE)
				{
					if (m.evolutionBeforeId != 0)
					{
						d.evolveMax = true;
						d.dimmedMonster = true;
					}
				}
			}
		}
	}

	public static void SetAllMonsterDataStateFlagEvolveMax()
	{
		foreach (MonsterData monsterData in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (monsterData != null)
			{
				SetMonsterDataStateFlagEvolveMax(monsterData);
			}
		}
	}

	/// <summary>
	/// Same test as SetAllMonsterDataStateFlagInEvolveMax, but without dimming.
	/// </summary>
	public static void SetMonsterDataStateFlagEvolveMax(MonsterData monsterData)
	{
		MonsterParameter monsterParam = GetMonsterParamByMID(monsterData.monsterId);
		if (monsterParam.evolutionType == monsterMasterData.MONSTER_EVOLUTION_TYPE.TYPE_NONE)
		{
			if (monsterParam.evolutionBeforeId != 0)
			{
				monsterData.evolveMax = true;
			}
		}
	}

	// SB 錬成上限
	public static void SetAllMonsterDataStateFlagInNonEvolve()
	{
		// Units of TYPE_NONE with evolutionBeforeId 0 are dimmed, with no flag set.
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null)
			{
				MonsterParameter m = GetMonsterParamByMID (d.monsterId);
				if (m.evolutionType == monsterMasterData.MONSTER_EVOLUTION_TYPE.TYPE_NONE)
				{
					if (m.evolutionBeforeId == 0)
					{
						d.dimmedMonster = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// True when any listed unit passes the evolve-max test.
	/// </summary>
	public static bool CheckAllMonsterDataStateFlagEvolveMax()
	{
		List<MonsterData> mds = GetMonsterList(curSelectBehaviour, true);
		foreach (MonsterData d in mds)
		{
			if (d != null)
			{
				MonsterParameter m = GetMonsterParamByMID(d.monsterId);
				if (m.evolutionType == monsterMasterData.MONSTER_EVOLUTION_TYPE.TYPE_NONE)
				{
					if (m.evolutionBeforeId != 0)
					{
						return (true);
					}
				}
			}
		}
		return (false);
	}

	// SB 強化上限
	public static void SetAllMonsterDataStateFlagInEnhanceMax()
	{
		// Every unit needs a user record here, since um is read without a null test.
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null)
			{
				bool atFullCenter = CheckData.CheckActionSkillRankMax(d.uniqueID);
				userMonsterData um = GetUserMonsterDataByUnique(d.uniqueID);
				// Enhance max needs a real level cap, a full skill rank, a level at the cap and
				// plus 99. Only this dimming variant checks the plus condition.
				if (um.LevelMax > 1 && atFullCenter && um.LevelMax <= d.level && d.plus >= 99)
				{
					d.enhanceMax = true;
					d.dimmedMonster = true;
				}
			}
		}
	}

	public static void SetAllMonsterDataStateFlagEnhanceMax()
	{
		foreach (MonsterData md in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (md != null)
			{
				SetMonsterDataStateFlagEnhanceMax(md);
			}
		}
	}

	/// <summary>
	/// Leaves out the plus 99 condition, so a unit at its level cap with full skill rank is marked
	/// even when its plus is below 99.
	/// </summary>
	public static void SetMonsterDataStateFlagEnhanceMax(MonsterData monsterData)
	{
		bool atFullCenter = CheckData.CheckActionSkillRankMax(monsterData.uniqueID);
		userMonsterData um = GetUserMonsterDataByUnique(monsterData.uniqueID);
		if (um.LevelMax > 1 && atFullCenter && um.LevelMax <= monsterData.level)
		{
			monsterData.enhanceMax = true;
		}
	}

	/// <summary>
	/// Uses the same three-part test as SetMonsterDataStateFlagEnhanceMax, with no plus condition.
	/// </summary>
	public static bool CheckAllMonsterDataStateFlagEnhanceMax()
	{
		List<MonsterData> mds = GetMonsterList(curSelectBehaviour, true);
		foreach (MonsterData d in mds)
		{
			if (d != null)
			{
				bool atFullCenter = CheckData.CheckActionSkillRankMax(d.uniqueID);
				userMonsterData um = GetUserMonsterDataByUnique(d.uniqueID);
				if (um.LevelMax > 1 && atFullCenter && um.LevelMax <= d.level)
				{
					return (true);
				}
			}
		}
		return (false);
	}

	/// <summary>
	/// Only applies once the target is at its level cap and its skill rank is not full. In that
	/// case it dims units that are neither the same skill nor useful plus material. Returns early
	/// work-free when the target is not at its cap.
	/// </summary>
	public static void SetAllMonsterDataStateFlagEnhanceDimmMaxBySameSkill(MonsterData trgMD)
	{
		userMonsterData um = GetUserMonsterDataByUnique(trgMD.uniqueID);
		foreach (MonsterData monsterData in Singleton<MonsterManager>.Instance.monsterData)
		{            
			// The level test depends only on trgMD, so it gives the same result for every unit.
			// The target itself is never dimmed.
			if (monsterData != null && trgMD.level >= um.LevelMax && trgMD.uniqueID != monsterData.uniqueID)
			{
				// スキルMAXを見るかどうか
				bool atFullCenter = CheckData.CheckActionSkillRankMax(trgMD.uniqueID);

				if (!atFullCenter)
				{
					if (monsterData.skillId == trgMD.skillId)
					{
						continue;
					}
					// Example: with target plus 50, a unit with plus 3 stays undimmed. With target
					// plus 99, the same unit is dimmed unless it shares the target's skill.
					if (trgMD.plus < 99 && monsterData.plus > 0)
					{
						continue;
					}
					monsterData.dimmedMonster = true;
				}
			}
		}
	}

	/// <summary>
	/// Applies the race, evolve, leader, max and same-skill flags in one pass. Later steps override
	/// earlier ones: the leader is dimmed even after being undimmed for evolution. trgMD must have
	/// a user record.
	/// </summary>
	public static void SetAllMonsterDataStateFlagSetting(int leaderUserMonsterId, int sid, MonsterData trgMD)
	{
		// Returns without changes when the unit list is null.
		if (Singleton<MonsterManager>.Instance.monsterData != null)
		{
			bool enableFlag = false;
			// With sid -1 the rank-max check is skipped and enableFlag stays false.
			if( sid != -1 )
			{
				if (monsterDataComposition != null)
				{
					enableFlag = CheckData.CheckActionSkillRankMax(monsterDataComposition.uniqueID);
				}
			}

			userMonsterData um = GetUserMonsterDataByUnique(trgMD.uniqueID);
			for (int i = 0; i < Singleton<MonsterManager>.Instance.monsterData.Count; i++)
			{
				MonsterData monsterData = Singleton<MonsterManager>.Instance.monsterData[i];
				MonsterParameter m = GetMonsterParamByMID (monsterData.monsterId);
				monsterData.race = m.race;
				// Same race classification as the single-unit material method, extended with the
				// sale, skill-rate and limit races.
				if (monsterData.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION)
				{
					if (m.attr == (int)monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GRAY)
					{
						monsterData.tribeEvolutionMaterialMonster = true;
					}
					else
					{
						monsterData.evolutionMaterialMonster = true;
					}
				}
				else if (monsterData.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE)
				{
					monsterData.confirmationMaterialMonster = true;
				}
				else if (monsterData.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SALE) {
					monsterData.sellMonster = true;
				} 
				else if (monsterData.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL)
				{
					monsterData.skillMaterialMonster = true;
				}
				else if (monsterData.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL_RATE)
				{
					monsterData.confirmationMaterialMonster = true;
				}
				if (monsterData.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_LIMIT)
				{
					monsterData.mplusMonster = true;
				}

				// SB
				int evflag = CheckEvolutionMaterial(monsterData.uniqueID);
				// A nonzero result undims the unit. Unlike the In variants, a result of 0 neither
				// dims it nor marks it intend.
				if (evflag != 0)
				{
					monsterData.dimmedMonster = false;
					if (evflag == 2)
					{
						monsterData.evolutionMonster = true;
					}
				}

				// SB
				if (monsterData.uniqueID == leaderUserMonsterId)
				{
					monsterData.dimmedMonster = true;
					monsterData.lockMonster = true;
				}
				if (m.evolutionType == monsterMasterData.MONSTER_EVOLUTION_TYPE.TYPE_NONE)
				{
					if (m.evolutionBeforeId != 0)
					{
						monsterData.evolveMax = true;
					}
				}
				// Enhance max here also leaves out the plus condition, matching
				// SetMonsterDataStateFlagEnhanceMax.
				bool atFullCenter = CheckData.CheckActionSkillRankMax(monsterData.uniqueID);
				userMonsterData um0 = GetUserMonsterDataByUnique(monsterData.uniqueID);
				if (um0.LevelMax > 1 && atFullCenter && um0.LevelMax <= monsterData.level)
				{
					monsterData.enhanceMax = true;
				}

				// monsterDataComposition is dereferenced without a check, so it must be set.
				if (monsterData.skillId == sid && monsterData.uniqueID!=monsterDataComposition.uniqueID )
				{
					if( enableFlag )
					{
						monsterData.trgSkillEvolve = false;
					}
					else
					{
						monsterData.trgSkillEvolve = true;
					}
				}
				else
				{
					monsterData.trgSkillEvolve = false;
				}
				if (monsterData != null && trgMD.level >= um.LevelMax && trgMD.uniqueID != monsterData.uniqueID )
				{
					// スキルの方を見る
					bool atFullCenter0 = CheckData.CheckActionSkillRankMax(trgMD.uniqueID);

					if (!atFullCenter0)
					{
						if (monsterData.skillId == trgMD.skillId)
						{
							// continue skips only the dimming. Every flag above has already been
							// set for this unit.
							continue;
						}
						if (trgMD.plus < 99 && monsterData.plus > 0)
						{
							continue;
						}
						monsterData.dimmedMonster = true;
					}
				}


			}
		}
	}

	public static MonsterData GetLeaderMonster()
	{
		// Returns null when the leader's uniqueID is not among the owned units.
		MonsterData ret = null;
		int leaderMonsterId = masterDataManager.Instance.userDataInfo.LeaderUserMonsterId;
		foreach (MonsterData monsterData in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (monsterData != null)
			{
				if (monsterData.uniqueID == leaderMonsterId)
				{
					ret = monsterData;
					break;
				}
			}
		}
		return (ret);
	}

	private void Awake()
	{
		// Missing references are only logged. Instantiate with a null monsterIcon throws a few
		// steps below.
		if (monsterIcon == null)
		{
			Debug.LogError("MonsterManager monsterIcon is null!");
		}
		if (removeIcon_ == null)
		{
			Debug.LogError("MonsterManager removeIcon_ is null!");
		}

		monsterIconPart_ = UnityEngine.Object.Instantiate(monsterIcon) as GameObject;
		monsterIconPart_.SetActive(false);

		if (monsterData == null)
		{
			monsterData = new List<MonsterData>();
		}
		if (monsterParameter == null)
		{
			monsterParameter = new Dictionary<int, MonsterParameter>();
		}
		// Appends to the serialized list without clearing it, so parties set in the inspector stay
		// ahead of these. UpdateMonsterParty later replaces the whole list.
		for (int i = 0; i < MonsterPartyMax; i++)
		{
			monsterParty.Add(new MonsterParty());
			monsterParty[i].monsterData = new List<MonsterData>();
		}
		// The static shake list is recreated on each Awake.
		shakeUserList = new List<MonsterShakeUserData>();

		cacheMonsterImage = new Dictionary<int, Texture>();
		monsterImageIds = new List<int>();

		// Created only once per run, because the field is static and tested for null.
		if (goSelectionsBak == null)
		{
			goSelectionsBak = new GameObject();
			goSelectionsBak.name = "SELECTIONS_BAK";
			goSelectionsBak.transform.parent = this.transform;
			goSelectionsBak.transform.localPosition = new Vector3(0.0f, 0.0f, 10000.0f);
		}
	}

	/// <summary>
	/// Builds icons for units that lack one. Units that already have an icon are left as they are.
	/// </summary>
	private void RefreshMonsterDataPrefab()
	{
		foreach (MonsterData monsterData in this.monsterData)
		{
			RefreshMonsterPrefab(monsterData);
		}
	}

	/// <summary>
	/// Does nothing when the unit already has an icon. To show a new monsterId, MonsterPrefab must
	/// be cleared first, as ReplaceUserMonster does.
	/// </summary>
	public static void RefreshMonsterPrefab(MonsterData monster)
	{
		if (monster.MonsterPrefab == null)
		{
			monster.MonsterPrefab = UnityEngine.Object.Instantiate(Singleton<MonsterManager>.Instance.monsterIcon) as GameObject;
			GUIListPartMonster partMonster = monster.partMonster;
			if (partMonster != null)
			{
				partMonster.monster = monster;
				partMonster.uniqueID = monster.uniqueID;
				if (monster.isNikotama)
				{
					partMonster.nikotamaMonster = true;
				}
			}
			// Example: uniqueID 42 gives the name MonsterIcon_000042.
			monster.MonsterPrefab.name = "MonsterIcon_" + monster.uniqueID.ToString("d6");

			monster.MonsterPrefab.transform.parent = Singleton<MonsterManager>.Instance.transform;
			// Parked under the manager at local z -100000, the same spot HideIcon uses.
			monster.MonsterPrefab.transform.localPosition = new Vector3(0f, 0f, -100000f);

			GUICollider collider = monster.MonsterPrefab.GetComponent<GUICollider>();
			if (collider != null)
			{
				// Same tap handler as in CreateMonsterIcon, but it is only added when the prefab
				// has a GUICollider.
				collider.onTouchEnded += delegate(Touch tag, Vector2 ADPosition, bool flag) {
					if (flag && monsterIconTouchEnded != null && monsterDataInformation != null)
					{
						monsterIconTouchEnded(monsterDataInformation);
					}
				};
			}

			monster.MonsterPrefab.SetActive(true);

			MonsterParameter m = GetMonsterParamByMID(monster.monsterId);

			Texture texture = null;
			string path = string.Empty;

			// Units not yet encountered get the icon from Resources with the 9999 name.
			// Encountered units load by their D4-padded id.
			if (monster.isEncounted)
			{
				path = "Images/MonsterIcons/MonsterIcon_" + (monster.monsterId).ToString("D4");

				// The cache is used only for ids in monsterImageIds, the monster ids from the
				// server list. Any other id loads a fresh texture on every call.
				if (Singleton<MonsterManager>.Instance.monsterImageIds.Contains(monster.monsterId))
				{
					if (!Singleton<MonsterManager>.Instance.cacheMonsterImage.ContainsKey(monster.monsterId))
					{
						Singleton<MonsterManager>.Instance.cacheMonsterImage[monster.monsterId] = AssetManager.LoadTexture(path, 1, 1, TextureFormat.RGBA4444, false, false);
					}
					texture = Singleton<MonsterManager>.Instance.cacheMonsterImage[monster.monsterId];
				}
				else
				{
					texture = AssetManager.LoadTexture(path, 1, 1, TextureFormat.RGBA4444, false, false);
				}
			}
			else
			{
				path = "LocalRes/Images/MonsterIcons/MonsterIcon_9999";
				texture = Resources.Load(path, typeof(Texture)) as Texture;
			}

			// If loading fails, the prefab keeps its own texture.
			if (texture != null)
			{
				Material mat = monster.MonsterPrefab.renderer.material;
				if (mat != null)
				{
					mat.mainTexture = texture;
				}
			}
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public static void HideIcon()
	{
		// Does nothing when the instance or its unit list is missing.
		if (Singleton<MonsterManager>.Instance != null && Singleton<MonsterManager>.Instance.monsterData != null)
		{
			foreach (MonsterData monsterData in Singleton<MonsterManager>.Instance.monsterData)
			{
				GameObject monsterPrefab = monsterData.MonsterPrefab;
				if (monsterPrefab != null)
				{
					// Moves each icon back under the manager, resets its transform to the parking
					// spot, and deactivates it.
					monsterPrefab.transform.parent = Singleton<MonsterManager>.Instance.transform;
					monsterPrefab.transform.localPosition = new Vector3(0.0f, 0.0f, -100000.0f);
					monsterPrefab.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					monsterPrefab.transform.localRotation = Quaternion.identity;
					monsterPrefab.SetActive(false);
				}
			}
		}
	}

	public static void ClearMonsterDataStateFlag()
	{
		// Resets every flag the SetAll methods write, plus numberSelect to -1 and numNumberSelect
		// to 0. There is no null test, so the list must be free of nulls.
		foreach (MonsterData monsterData in Singleton<MonsterManager>.Instance.monsterData)
		{
			monsterData.dimmedMonster = false;
			monsterData.inuseMonster = false;
			monsterData.inPartyMonster = false;
			monsterData.partyMonster = false;
			monsterData.partyEndlessMonster = false;
			monsterData.partyAtackMonster = false;
			monsterData.partyColossMonster = false;
			monsterData.partyDefenceMonster = false;
			monsterData.evolutionMonster = false;
			monsterData.intendMonster = false;
			monsterData.evolutionMaterialMonster = false;
			monsterData.skillMaterialMonster = false;
			monsterData.tribeEvolutionMaterialMonster = false;
			monsterData.confirmationMaterialMonster = false;
			monsterData.lockMonster = false;
			monsterData.evolveMax = false;
			monsterData.enhanceMax= false;
			monsterData.sellMonster = false;
			monsterData.mplusMonster = false;
			monsterData.favoriteMonster = false;
			monsterData.newMonster = false;
			monsterData.sameSkill = false;
			monsterData.trgSkillEvolve = false;
			monsterData.recoverSkill = false;
			monsterData.nikotamaDisable = false;
			monsterData.numberSelect = -1;
			if (monsterData.partMonster != null)
			{
				monsterData.partMonster.AllHideInfoWithoutNikotama();
			}
		}
		numNumberSelect = 0;

		GUIListPartMonster.iconFlashMode = GUIListPartMonster.IconFlashMode.Party;
	}

	/// <summary>
	/// Leaves numberSelect, numNumberSelect, evolveMax, enhanceMax, sameSkill, trgSkillEvolve and
	/// recoverSkill untouched, unlike ClearMonsterDataStateFlag.
	/// </summary>
	public static void ClearMonsterDataStateFlagWithoutNumberSelect()
	{
		foreach (MonsterData monsterData in Singleton<MonsterManager>.Instance.monsterData)
		{
			monsterData.dimmedMonster = false;
			monsterData.inuseMonster = false;
			monsterData.inPartyMonster = false;
			monsterData.partyMonster = false;
			monsterData.partyEndlessMonster = false;
			monsterData.partyAtackMonster = false;
			monsterData.partyColossMonster = false;
			monsterData.partyDefenceMonster = false;
			monsterData.evolutionMonster = false;
			monsterData.intendMonster = false;
			monsterData.evolutionMaterialMonster = false;
			monsterData.skillMaterialMonster = false;
			monsterData.tribeEvolutionMaterialMonster = false;
			monsterData.confirmationMaterialMonster = false;
			monsterData.lockMonster = false;
			monsterData.sellMonster = false;
			monsterData.mplusMonster = false;
			monsterData.favoriteMonster = false;
			monsterData.newMonster = false;
			monsterData.nikotamaDisable = false;
			if (monsterData.partMonster != null)
			{
				monsterData.partMonster.AllHideInfoWithoutNikotama();
			}
		}

		GUIListPartMonster.iconFlashMode = GUIListPartMonster.IconFlashMode.Party;
	}

	public static void ClearMonsterDataNumberSelect()
	{
		// Resets only selection numbers and leaves the display flags alone.
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			d.numberSelect = -1;
		}
		numNumberSelect = 0;
	}

	/// <summary>
	/// Numbers undimmed units from 1 and stops at MonsterSellMaxKyouka. numNumberSelect counts the
	/// whole list, dimmed units included, and is capped at the same limit.
	/// </summary>
	public static int SetAllMonsterDataNumberSelect(List<MonsterData> mds)
	{
		int num = 1;
		foreach (MonsterData d in mds)
		{
			if (!d.dimmedMonster)
			{
				// Example: units [A, B dimmed, C] give A number 1 and C number 2. numNumberSelect
				// ends at 3, because B is counted too.
				d.numberSelect = num;
				if (num >= MonsterSellMaxKyouka)
				{
					break;
				}
				num++;
			}
		}
		numNumberSelect = mds.Count;
		if (numNumberSelect > MonsterSellMaxKyouka)
		{
			numNumberSelect = MonsterSellMaxKyouka;
		}
		return (numNumberSelect);
	}

	/// <summary>
	/// Returns the first unit with this uniqueID, or null. It logs nothing, unlike
	/// GetMonsterDataByUniqueID.
	/// </summary>
	public static MonsterData GetMonsterData(int uID)
	{
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d.uniqueID == uID)
			{
				return (d);
			}
		}
		return null;
	}

	public static List<MonsterData> GetSelectMonsterList()
	{
		List<MonsterData> ret = new List<MonsterData>();
		// GetMonsterList also stores All as curSelectBehaviour and clears sameSkill and
		// recoverSkill on every unit. CheckAll methods called after this therefore see the All
		// list.
		List<MonsterData> mds = GetMonsterList(MonsterSelectBehaviour.All);
		foreach (MonsterData d in mds)
		{
			if (d.numberSelect > 0)
			{
				ret.Add(d);
			}
		}
		// Ordered by selection number.
		ret.Sort((x,y) => x.numberSelect - y.numberSelect);
		return (ret);
	}

	/// <summary>
	/// Numbers at most MonsterSellMax units: the loop breaks once num passes the limit. Null
	/// entries are skipped and use no number.
	/// </summary>
	public static void SetSelectMonsterList(List<MonsterData> monsters)
	{
		int num = 1;
		foreach (MonsterData d in monsters)
		{
			if (d != null)
			{
				d.numberSelect = num;
				// Each numbered unit is also undimmed. With MonsterSellMax 10, units beyond the
				// tenth non-null entry keep their old numberSelect.
				d.dimmedMonster = false;
				num++;
				if (num > MonsterSellMax)
				{
					break;
				}
			}
		}
	}

	public static int GetSelectMonsterPrice(List<MonsterData> monsters)
	{
		// Sums each unit's stored price. Code 17 in SortMonsterData is where this class refreshes
		// price from level.
		int allPrice = 0;
		foreach (MonsterData d in monsters)
		{
			allPrice += d.price;
		}
		return (allPrice);
	}

	/// <summary>
	/// Marks units that share skill sid with the base as skill-evolve targets, except when the
	/// base's skill rank is already full. The base itself is never marked. monsterDataComposition
	/// must be set.
	/// </summary>
	public static void SetAllSameSkill(int sid)
	{
		List<MonsterData> monsters = GetMonsterDataS();

		bool enableFlag = false;
		if( sid != -1 ) 
		{
			if (monsterDataComposition != null)
			{
				enableFlag = CheckData.CheckActionSkillRankMax(monsterDataComposition.uniqueID);
			}
		}
		// Example: sid 7 with the base's rank not full marks every other unit with skillId 7. The
		// flag is cleared on every remaining unit.
		for (int i = 0; i < monsters.Count; i++)
		{
			if (monsters[i].skillId == sid && monsters[i].uniqueID != monsterDataComposition.uniqueID)
			{
				if( enableFlag )
				{
					monsters[i].trgSkillEvolve = false;
				}
				else
				{
					monsters[i].trgSkillEvolve = true;
				}
			}
			else
			{
				monsters[i].trgSkillEvolve = false;
			}
		}
	}

	/// <summary>
	/// monsterDataComposition is only read when a unit's skillId equals sid. With the -1 that
	/// GetMonsterList passes, a null base is reached only if some unit has skillId -1.
	/// </summary>
	public static void SetAllSameSkillForSort(int sid)
	{
		List<MonsterData> monsters = GetMonsterDataS();
		for (int i = 0; i < monsters.Count; i++)
		{
			if (monsters[i].skillId == sid && monsters[i].uniqueID != monsterDataComposition.uniqueID)
			{
				monsters[i].sameSkill = true;
			}
			else
			{
				monsters[i].sameSkill = false;
			}
		}
	}

	public static void ClearAllHealSkillForSort()
	{
		List<MonsterData> monsters = GetMonsterDataS();
		for (int i = 0; i < monsters.Count; i++)
		{
			monsters[i].recoverSkill = false;
		}
	}

	/// <summary>
	/// healingSkillType 1 or above counts as a recovery skill. Only the given list is touched.
	/// </summary>
	public static void SetAllHealSkillForSort(List<MonsterData> mds)
	{
		for (int i = 0; i < mds.Count; i++)
		{
			if(mds[i].healingSkillType >= 1)
			{
				mds[i].recoverSkill = true;
			}
			else
			{
				mds[i].recoverSkill = false;
			}
		}
	}

	/// <summary>
	/// True if some other unit shares the base's skill while the base's skill rank is not full. The
	/// loop reads monsterDataComposition even after the null check, so it must be set.
	/// </summary>
	public static bool CheckAllSameSkill()
	{
		List<MonsterData> monsters = GetMonsterDataS();

		bool enableFlag = false;
		if (monsterDataComposition != null)
		{
			enableFlag = CheckData.CheckActionSkillRankMax(monsterDataComposition.uniqueID);
		}
		// Once enableFlag is true, every match is skipped and the result is false.
		for (int i = 0; i < monsters.Count; i++)
		{
			if (monsters[i].skillId == monsterDataComposition.skillId && monsters[i].uniqueID != monsterDataComposition.uniqueID)
			{
				if (enableFlag)
				{
					continue;
				}
				else
				{
					return (true);
				}
			}
			else
			{
				continue;
			}
		}
		return (false);
	}

	/// <summary>
	/// Ascending by sortTemp0. CalcNeedmonster fills sortTemp0 with feed exp before it sorts, which
	/// replaces the keys the select methods set.
	/// </summary>
	private static int CompareAccount_exp(MonsterData x, MonsterData y)
	{
		if (x.sortTemp0 > y.sortTemp0)
		{
			return (1);
		}
		if (x.sortTemp0 < y.sortTemp0)
		{
			return (-1);
		}
		return (0);
	}


	/// <summary>
	/// Picks enhance material to cover left_exp. If every candidate together cannot reach left_exp,
	/// the input list is returned unchanged. Otherwise the candidates are sorted by feed exp
	/// ascending. The forward scan finds the shortest prefix that reaches left_exp, and the
	/// backward scan drops the cheapest items that are not needed. Example: exps 10, 20, 50 with
	/// left_exp 60. Forward stops at index 2 (sum 80), so y is 3. Backward adds 50 and then 20,
	/// reaching 70 at index 1, so x is 1. The result keeps the 20 and 50 items, in their original
	/// order.
	/// </summary>
	public static List<MonsterData> CalcNeedmonster(List<MonsterData> mds, int left_exp, int baseAttr)
	{
		int i;
		int j;
		int sum_all = 0;

		List<MonsterData> sort_mds = new List<MonsterData>();
		List<MonsterData> ret_mds = new List<MonsterData>();

		for (i = 0; i < mds.Count; i++)
		{
			// Feed exp is stored in sortTemp0 of the caller's own units, overwriting their earlier
			// sort keys.
			mds[i].sortTemp0 = MonsterManager.GetEnhanceExp(mds[i].monsterId, mds[i].level, baseAttr);
			sum_all += mds[i].sortTemp0;
		}
		// 積みレベル全部で足りない時
		if (left_exp >= sum_all)
		{
			// Equality also returns the whole list: left_exp exactly equal to the total is treated
			// as not enough.
			return (mds);
		}

		// 並びかえた、はじめに取得する
		for (i = 0; i < mds.Count; i++)
		{
			sort_mds.Add(mds[i]);
		}
		// List.Sort is not stable, so units with equal exp can come out in any order.
		sort_mds.Sort(CompareAccount_exp);

		int tmp_sum = 0;
		int x = 0, y = 0;
		for( i = 0; i < sort_mds.Count; ++i )
		{
			tmp_sum += sort_mds[i].sortTemp0;

			if( tmp_sum >= left_exp )
			{
				break;
			}
		}

		// y is one past the last index the forward scan needed. If the scan never reached
		// left_exp, i equals Count here and y is Count + 1.
		y = (i+1);
		tmp_sum= 0;
		for( i = (y-1); i >= 0; --i )
		{
			tmp_sum += sort_mds[i].sortTemp0;

			if( tmp_sum >= left_exp )
			{
				break;
			}
		}
		// If the backward scan never reaches left_exp, x ends at -1. The membership loop below
		// then starts at index -1.
		x = i;

		for (j = 0; j < mds.Count; j++)
		{
			for (i = x; i < y; ++i )
			{
				if( mds[j].uniqueID == sort_mds[i].uniqueID )
				{
					break;
				}
			}
			// i stops below y only when the uniqueID matched, which keeps the result in the
			// caller's original order.
			if (i < y)
			{
				ret_mds.Add(mds[j]);
			}
		}
		return (ret_mds);
	}

	public static bool IsCompositionLevelMax()
	{
		bool ret = false;
		// Returns false when no base is set, rather than failing like IsTrgLevelMax does.
		if (monsterDataComposition == null)
		{
			return (false);
		}
		int left_exp;
		int need_exp;
		userMonsterData tum = MonsterManager.GetUserMonsterDataByUnique(monsterDataComposition.uniqueID);
		MonsterParameter tmp = MonsterManager.GetMonsterParamByMID(monsterDataComposition.monsterId);
		int evoattr = tmp.attr;

		// Exp needed to reach the cap minus current exp. The value is 0 or less when the unit is
		// already at max.
		need_exp = MonsterManager.GetLvExp(monsterDataComposition.monsterId, tum.LevelMax);
		left_exp = need_exp - tum.Exp;

		if (left_exp > 0)
		{
			return(false);
		}
		return (true);
	}


	public static bool IsSelectMax()
	{
		// Example: with MonsterSellMaxKyouka 30, thirty numbered units give true.
		List<MonsterData> ms = GetSelectMonsterList();
		int selectNum = ms.Count;
		if (selectNum >= MonsterSellMaxKyouka)
		{
			return (true);
		}
		return (false);
	}

	public static bool IsSelectLevelMax()
	{
		bool ret = false;
		// Needs monsterDataComposition and its user record. Unlike IsCompositionLevelMax, it has
		// no null test.
		userMonsterData tum = MonsterManager.GetUserMonsterDataByUnique(MonsterManager.monsterDataComposition.uniqueID);
		MonsterParameter tmp = MonsterManager.GetMonsterParamByMID(MonsterManager.monsterDataComposition.monsterId);
		int evoattr = tmp.attr;

		int need_exp = MonsterManager.GetLvExp(MonsterManager.monsterDataComposition.monsterId, tum.LevelMax);
		int left_exp = need_exp - tum.Exp;

		int all_exp = 0;

		List<MonsterData> ms = GetSelectMonsterList();
		for (int i = 0; i < ms.Count; i++)
		{
			// Total feed exp of the selection, measured against the base's attribute.
			all_exp += MonsterManager.GetEnhanceExp(ms[i].monsterId, ms[i].level, evoattr);
		}

		// Example: 500 exp left, with selections feeding 200 and 350, gives 550, so the result is
		// true. A base already at its cap has 0 or less left and returns true even with nothing
		// selected.
		if (all_exp >= left_exp)
		{
			ret = true;
		}
		else
		{
			ret = false;
		}
		return (ret);
	}

	public static bool IsSelectIncludeSameSkill()
	{
		// A selected unit counts only if CheckData allows a rank-up with it alone and it shares
		// the base's skill.
		List<MonsterData> ms = GetSelectMonsterList();
		for (int i = 0; i < ms.Count; i++)
		{
			int consumePoint;
			int[] selects = new int[1]{ ms[i].uniqueID };
			bool enableFlag = CheckData.CheckActionSkillRankUp( monsterDataComposition.uniqueID, selects, out consumePoint );
			if (enableFlag)
			{
				if( ms[i].skillId == monsterDataComposition.skillId )
				{
					return (true);
				}
			}
		}
		return (false);
	}

	public static bool IsSelectIncludeNikotama()
	{
		List<MonsterData> ms = GetSelectMonsterList();
		for (int i = 0; i < ms.Count; i++)
		{
			if (ms[i].isNikotama)
			{
				return (true);
			}
		}
		return (false);
	}

	// イベント用素材選択回数
	public static bool IsNoSelectAllDimm()
	{
		// True when every unit with numberSelect -1 is dimmed. Numbered units are ignored, and an
		// empty list gives true.
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (d != null)
			{
				if (d.numberSelect == -1)
				{
					if (d.dimmedMonster == false)
					{
						return (false);
					}
				}
			}
		}
		return (true);
	}

	public static bool IsSelectPlusMax()
	{
		// Example: base plus 80 with selections of plus 10 and 9 reaches 99 and returns true.
		int plus = monsterDataComposition.plus;
		List<MonsterData> ms = GetSelectMonsterList();
		for (int i = 0; i < ms.Count; i++)
		{
			plus += ms[i].plus;
		}

		// 99 is the plus cap used throughout this class.
		if (plus >= 99)
		{
			return (true);
		}
		return (false);
	}

	public static bool IsTrgPlusMax()
	{
		// Checks the base alone and ignores the selections.
		int plus = monsterDataComposition.plus;
		if (plus >= 99)
		{
			return (true);
		}
		return (false);
	}

	public static bool IsTrgLevelMax()
	{
		bool ret = false;
		// Same formula as IsCompositionLevelMax, but without its null guard.
		userMonsterData tum = MonsterManager.GetUserMonsterDataByUnique(MonsterManager.monsterDataComposition.uniqueID);
		MonsterParameter tmp = MonsterManager.GetMonsterParamByMID(MonsterManager.monsterDataComposition.monsterId);
		int evoattr = tmp.attr;

		int need_exp = MonsterManager.GetLvExp(MonsterManager.monsterDataComposition.monsterId, tum.LevelMax);
		int left_exp = need_exp - tum.Exp;

		if (left_exp <= 0)
		{
			ret = true;
		}
		else
		{
			ret = false;
		}

		return (ret);
	}

	/// <summary>
	/// Numbers the enhance materials chosen by CalcNeedmonster from 1 up to MonsterSellMaxKyouka
	/// and puts them first. The other candidates are appended unnumbered after them. Requires
	/// monsterDataComposition to be set.
	/// </summary>
	public static List<MonsterData> ArrangeEnhanceMaterial(List<MonsterData> mds)
	{
		List<MonsterData> mds_selectable = new List<MonsterData>();
		List<MonsterData> mds_selectset = new List<MonsterData>();

		// Fills mds_selectable from mds using the enhance-race filter. Each kept unit gets
		// sortTemp0 8000 until CalcNeedmonster overwrites it.
		SelectEnhanceMaterial(mds_selectable, mds);

		// 必要Exp計算
		userMonsterData tum = MonsterManager.GetUserMonsterDataByUnique(MonsterManager.monsterDataComposition.uniqueID);
		MonsterParameter tmp = MonsterManager.GetMonsterParamByMID(MonsterManager.monsterDataComposition.monsterId);
		int evoattr = tmp.attr;

		int need_exp = MonsterManager.GetLvExp(MonsterManager.monsterDataComposition.monsterId, tum.LevelMax);
		int left_exp = need_exp - tum.Exp;

		// CalcNeedmonster returns its picks in candidate order, and that order carries into the
		// numbering below.
		mds_selectset = CalcNeedmonster(mds_selectable, left_exp, evoattr);

		int j;
		int num;
		int i;
		// Equal counts mean CalcNeedmonster returned the whole candidate list, so all candidates
		// are numbered.
		if (mds_selectset.Count == mds_selectable.Count)
		{
			num = 1;
			for (i = 0; i < mds_selectable.Count; i++)
			{
				if (!mds_selectable[i].dimmedMonster)
				{
					mds_selectable[i].numberSelect = num;
					// Numbering stops once num reaches the cap. numNumberSelect is still clamped
					// separately from the list count below.
					if (num == MonsterManager.MonsterSellMaxKyouka)
					{
						break;
					}
					num++;
				}
			}
			// This counts every candidate, dimmed ones included, so numNumberSelect can exceed the
			// number of items that actually got a number.
			MonsterManager.numNumberSelect = mds_selectable.Count;
			if (MonsterManager.numNumberSelect > MonsterManager.MonsterSellMaxKyouka)
			{
				MonsterManager.numNumberSelect = MonsterManager.MonsterSellMaxKyouka;
			}
			return (mds_selectable);
		}
		else
		{
			// Example: candidates [A, B, C, D] with picks [B, D] give B number 1 and D number 2,
			// and the result is [B, D, A, C].
			num = 1;
			for (i = 0; i < mds_selectset.Count; i++)
			{
				if (!mds_selectset[i].dimmedMonster)
				{
					mds_selectset[i].numberSelect = num;
					if (num == MonsterManager.MonsterSellMaxKyouka)
					{
						break;
					}
					num++;
				}
			}

			MonsterManager.numNumberSelect = mds_selectset.Count;
			if (MonsterManager.numNumberSelect > MonsterManager.MonsterSellMaxKyouka)
			{
				MonsterManager.numNumberSelect = MonsterManager.MonsterSellMaxKyouka;
			}
			for (j = 0; j < mds_selectable.Count; j++)
			{
				for (i = 0; i < mds_selectset.Count; i++)
				{
					if (mds_selectable[j].uniqueID == mds_selectset[i].uniqueID)
					{
						break;
					}
				}
				// i only reaches Count when no uniqueID matched, so only candidates that were not
				// selected get appended.
				if (i == mds_selectset.Count)
				{
					mds_selectset.Add(mds_selectable[j]);
				}
			}

			return (mds_selectset);
		}
	}

	/// <summary>
	/// Same flow as ArrangeEnhanceMaterial, but the candidates come from SelectEnhanceRare1to2.
	/// </summary>
	public static List<MonsterData> ArrangeEnhanceRare1to2(List<MonsterData> mds)
	{
		List<MonsterData> mds_selectable = new List<MonsterData>();
		List<MonsterData> mds_selectset = new List<MonsterData>();

		// Only the candidate filter differs. The exp calculation, numbering and ordering below
		// follow ArrangeEnhanceMaterial step for step.
		SelectEnhanceRare1to2(mds_selectable, mds);

		// 必要Exp計算
		userMonsterData tum = MonsterManager.GetUserMonsterDataByUnique(MonsterManager.monsterDataComposition.uniqueID);
		MonsterParameter tmp = MonsterManager.GetMonsterParamByMID(MonsterManager.monsterDataComposition.monsterId);
		int evoattr = tmp.attr;

		int need_exp = MonsterManager.GetLvExp(MonsterManager.monsterDataComposition.monsterId, tum.LevelMax);
		int left_exp = need_exp - tum.Exp;

		mds_selectset = CalcNeedmonster(mds_selectable, left_exp, evoattr);

		int j;
		int num;
		int i;
		if (mds_selectset.Count == mds_selectable.Count)
		{
			num = 1;
			for (i = 0; i < mds_selectable.Count; i++)
			{
				if (!mds_selectable[i].dimmedMonster)
				{
					mds_selectable[i].numberSelect = num;
					if (num == MonsterManager.MonsterSellMaxKyouka)
					{
						break;
					}
					num++;
				}
			}
			MonsterManager.numNumberSelect = mds_selectable.Count;
			if (MonsterManager.numNumberSelect > MonsterManager.MonsterSellMaxKyouka)
			{
				MonsterManager.numNumberSelect = MonsterManager.MonsterSellMaxKyouka;
			}
			return (mds_selectable);
		}
		else
		{
			num = 1;
			for (i = 0; i < mds_selectset.Count; i++)
			{
				if (!mds_selectset[i].dimmedMonster)
				{
					mds_selectset[i].numberSelect = num;
					if (num == MonsterManager.MonsterSellMaxKyouka)
					{
						break;
					}
					num++;
				}
			}

			MonsterManager.numNumberSelect = mds_selectset.Count;
			if (MonsterManager.numNumberSelect > MonsterManager.MonsterSellMaxKyouka)
			{
				MonsterManager.numNumberSelect = MonsterManager.MonsterSellMaxKyouka;
			}
			for (j = 0; j < mds_selectable.Count; j++)
			{				
				for (i = 0; i < mds_selectset.Count; i++)
				{
					if (mds_selectable[j].uniqueID == mds_selectset[i].uniqueID)
					{
						break;
					}
				}
				if (i == mds_selectset.Count)
				{
					mds_selectset.Add(mds_selectable[j]);
				}
			}

			return (mds_selectset);
		}
	}

	/// <summary>
	/// Collects material-race monsters into mdo. It leaves out the composition base, the leader,
	/// and any member of a normal party. If monsterDataComposition is null, nothing is added.
	/// </summary>
	private static void SelectEnhanceMaterial(List<MonsterData> mdo, List<MonsterData> mdi)
	{
		// Collects the uniqueID of every non-null normal-party member first, so each candidate
		// test is a scan of this list.
		List<int> partyIds = new List<int>();
		//パーティ
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterParty)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d1 in mp.monsterData)
					{
						if (d1 != null)
						{
							partyIds.Add(d1.uniqueID);
						}
					}
				}
			}
		}
		int leaderUserMonsterId = masterDataManager.Instance.userDataInfo.LeaderUserMonsterId;

		foreach (MonsterData d in mdi)
		{
			if (d != null && monsterDataComposition != null)
			{
				if (d.uniqueID != monsterDataComposition.uniqueID)
				{
					MonsterParameter mParam = GetMonsterParamByMID(d.monsterId);
					// 素材だけ
					if (mParam.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE)
					{
						// LeaderMonsterと同じMonsterかどうか
						if (d.uniqueID != leaderUserMonsterId)
						{
							bool isNotMatched = true;
							//パーティと同じMonsterかどうか
							for (int i = 0; i < partyIds.Count; i++)
							{
								if (partyIds[i] == d.uniqueID)
								{
									isNotMatched = false;
									break;
								}
							}
							if (isNotMatched)
							{
								// 8000 sets a neutral sort key so these items sit together after
								// any keys that are set lower.
								d.sortTemp0 = 8000;
								mdo.Add(d);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Collects rarity 1 and 2 monsters that are not nikotama, not a material race, and do not
	/// share the base's skill. The base, the leader and normal party members are excluded.
	/// </summary>
	private static void SelectEnhanceRare1to2(List<MonsterData> mdo, List<MonsterData> mdi)
	{
		List<int> partyIds = new List<int>();
		// パーティ
		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterParty)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData d1 in mp.monsterData)
					{
						if (d1 != null)
						{
							partyIds.Add(d1.uniqueID);
						}
					}
				}
			}
		}
		int leaderUserMonsterId = masterDataManager.Instance.userDataInfo.LeaderUserMonsterId;

		foreach (MonsterData d in mdi)
		{
			if (d != null && monsterDataComposition != null)
			{
				if (d.uniqueID != monsterDataComposition.uniqueID)
				{
					MonsterParameter mParam = GetMonsterParamByMID(d.monsterId);

					// Rarity must be one of the two lowest enum values. The race filter then drops
					// the evolution, skill and enhance races but keeps the sale, skill-rate and
					// limit races.
					if (mParam.rarity == (int)monsterMasterData.MONSTER_RARITY.TYPE_RARE1 ||
						mParam.rarity == (int)monsterMasterData.MONSTER_RARITY.TYPE_RARE2)
					{
						if (d.isNikotama == false 
							&& mParam.race != (int)monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION 
							&& mParam.race != (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL 
							&& mParam.race != (int)monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE
							&& d.skillId != monsterDataComposition.skillId)
						{                            
							if (d.uniqueID != leaderUserMonsterId)
							{
								bool isNotMatched = true;
								for (int i = 0; i < partyIds.Count; i++)
								{
									if (partyIds[i] == d.uniqueID)
									{
										isNotMatched = false;
										break;
									}
								}

								if (isNotMatched)
								{
									d.sortTemp0 = 8000;
									mdo.Add(d);
								}
							}
						}
					}

				}
			}
		}
	}

	/// <summary>
	/// -1 means no enhance base is remembered. LoadEnhanceBase resets it to -1 when the remembered
	/// monster is gone.
	/// </summary>
	private static int cdfEB_uniqueID = -1;

	// エンハンス選択の時の前提を作る
	public static void LoadEnhanceBase()
	{
		// Looks the remembered uniqueID up in the current unit list, so the base follows whichever
		// object holds that id now.
		MonsterData md = null;
		// The loop does not break, so if uniqueIDs were duplicated the last match would win.
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData) {
			if (d != null && d.uniqueID == cdfEB_uniqueID) {
				md = d;
			}
		}
		if (md != null) {
			monsterDataComposition = md;
			monsterDataSelection = md;
		} else {
			// Clears both shared selections and forgets the id when the unit is no longer owned.
			monsterDataComposition = null;
			monsterDataSelection = null;
			cdfEB_uniqueID = -1;
		}
	}

	public static void SetEnhanceBase(MonsterData md)
	{
		// Sets both shared selections to the same object and remembers its uniqueID for
		// LoadEnhanceBase. md must not be null.
		monsterDataComposition = md;
		monsterDataSelection = md;
		cdfEB_uniqueID = md.uniqueID;
	}

	/// <summary>
	/// Starts at All, so CheckAll methods called before any GetMonsterList call use the full unit
	/// list.
	/// </summary>
	private static MonsterSelectBehaviour curSelectBehaviour = MonsterSelectBehaviour.All;

	/// <summary>
	/// Filter value for the MonsterID behaviour. Set it before calling GetMonsterList with that
	/// behaviour.
	/// </summary>
	public static int getMonsterListMonsterID = 0;
	/// <summary>
	/// Builds a new list for the given behaviour and stores bh in curSelectBehaviour. The CheckAll*
	/// methods later reuse that stored value. Every call also clears the sameSkill and recoverSkill
	/// flags on all units as a side effect.
	/// </summary>
	public static List<MonsterData> GetMonsterList(MonsterSelectBehaviour bh, bool sort = false)
	{
		// 現在のSelect振る舞いを保管しておく
		curSelectBehaviour = bh;
		// 事前処理
		SetAllSameSkillForSort(-1);
		ClearAllHealSkillForSort();

		List<MonsterData> mds = new List<MonsterData>();
		switch (bh)
		{
		// EnhanceAll lists every unit except the base, with no race, party or leader filter.
		case MonsterSelectBehaviour.EnhanceAll:
			foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
			{
				// With no composition base set, EnhanceAll returns an empty list.
				if (d != null && monsterDataComposition != null && d.uniqueID != monsterDataComposition.uniqueID)
				{
					d.sortTemp0 = 8000;
					mds.Add(d);
				}
			}
			break;
		// These two reuse the enhance selectors, which apply their own exclusions and sortTemp0.
		case MonsterSelectBehaviour.EnhanceMaterial:
			SelectEnhanceMaterial(mds, Singleton<MonsterManager>.Instance.monsterData );
			break;
		case MonsterSelectBehaviour.EnhanceRare1to2:
			SelectEnhanceRare1to2(mds, Singleton<MonsterManager>.Instance.monsterData);
			break;
		// Lists units whose monsterId equals getMonsterListMonsterID.
		case MonsterSelectBehaviour.MonsterID:
			foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
			{
				if (d != null && d.monsterId == getMonsterListMonsterID)
				{
					d.sortTemp0 = 8000;
					mds.Add(d);
				}
			}
			break;

		case MonsterSelectBehaviour.Evolution:
			foreach (MonsterData monsterData in Singleton<MonsterManager>.Instance.monsterData)
			{
				if (monsterData != null)
				{
					if (monsterData.isEvolutionFuture)
					{
						monsterData.sortTemp0 = 8000;
						mds.Add(monsterData);
					}
					else
					{
						// Evolution-future units are always listed. Other units are listed unless
						// their race is one of the material, sell or none races. Indexing the
						// dictionary directly throws if the monster id is missing.
						switch (Singleton<MonsterManager>.Instance.monsterParameter[monsterData.monsterId].race)
						{
						case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION:
						case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE:
						case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SALE:
						case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL:
						case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_NONE:
							break;
						default:
							monsterData.sortTemp0 = 8000;
							mds.Add(monsterData);
							break;
						}
					}
				}
			}
			break;
		case MonsterSelectBehaviour.All:
		default:
			foreach (MonsterData monsterData in Singleton<MonsterManager>.Instance.monsterData)
			{
				// The All branch has no null check, so the unit list must not contain nulls here.
				monsterData.sortTemp0 = 8000;
				mds.Add(monsterData);
			}
			break;
		}

		// Sorting uses the static sortBehaviour, not a parameter of this method.
		if (sort)
		{
			SortMonsterData(mds, sortBehaviour);
		}
		return (mds);
	}

	/// <summary>
	/// Writes num into sortTemp0 of every member of the given parties. The SetParty calls in
	/// SortParty run from the highest key to the lowest, so a unit in several party types ends with
	/// the key of the last call, 0, for the type currently on screen.
	/// </summary>
	private static void SetParty(List< MonsterParty > pmS, int num)
	{
		foreach (MonsterParty mp in pmS)
		{
			if (mp != null)
			{
				if (mp.monsterData != null)
				{
					foreach (MonsterData md in mp.monsterData)
					{
						if( md != null)
						{
							md.sortTemp0 = num;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Ranks units by party membership for the current party screen type. 0 means the party on
	/// screen and 3 means Endless (or Defence on the Endless screen). Units in no party keep
	/// whatever sortTemp0 they already had, which is 8000 when the list came from GetMonsterList.
	/// </summary>
	private static void SortParty(List<MonsterData> mds)
	{
		List< MonsterParty > pmP = GetMonsterParty();
		List< MonsterParty > pmA = GetMonsterPartyAtack();
		List< MonsterParty > pmD = GetMonsterPartyDefence();
		List< MonsterParty > pmE = GetMonsterPartyEndless();
		// An unknown PartyType leaves sortTemp0 as it is and still sorts.
		switch (GUIScreenPartyBase.PartyType)
		{
		// Example on NORMAL: a unit in both an attack deck and a normal deck ends with key 0,
		// since the normal call runs last.
		case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
			SetParty(pmE, 3);
			SetParty(pmD, 2);
			SetParty(pmA, 1);
			SetParty(pmP, 0);
			break;
		case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
			SetParty(pmE, 3);
			SetParty(pmP, 2);
			SetParty(pmD, 1);
			SetParty(pmA, 0);
			break;
		case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
			SetParty(pmE, 3);
			SetParty(pmP, 2);
			SetParty(pmA, 1);
			SetParty(pmD, 0);
			break;
		case GUIScreenPartyBase.PARTY_TYPE.ENDLESS:
			SetParty(pmD, 3);
			SetParty(pmA, 2);
			SetParty(pmP, 1);
			SetParty(pmE, 0);
			break;
		}
		mds.Sort(CompareAccount_StoL_ATR_MID);
	}

	/// <summary>
	/// Compares sortTemp0 first, then attr, then monsterId. Every level follows the Sort_StoL
	/// direction.
	/// </summary>
	private static int CompareAccount_StoL_ATR_MID(MonsterData x, MonsterData y)
	{
		if (GUISortBehaviourButton.Sort_StoL)
		{
			if (x.sortTemp0 > y.sortTemp0)
			{
				return (1);
			}
			if (x.sortTemp0 < y.sortTemp0)
			{
				return (-1);
			}
			return (CompareAccount_ATR_MID(x, y));
		}
		else
		{
			if (x.sortTemp0 < y.sortTemp0)
			{
				return (1);
			}
			if (x.sortTemp0 > y.sortTemp0)
			{
				return (-1);
			}
			return (CompareAccount_ATR_MID(x, y));
		}
	}

	/// <summary>
	/// Both parameters must exist. GetMonsterParamByMID returns null for an unknown id, which would
	/// throw here.
	/// </summary>
	private static int CompareAccount_ATR_MID(MonsterData x, MonsterData y)
	{
		MonsterParameter mx = GetMonsterParamByMID(x.monsterId);
		MonsterParameter my = GetMonsterParamByMID(y.monsterId);
		if (GUISortBehaviourButton.Sort_StoL)
		{
			if (mx.attr > my.attr)
			{
				return (1);
			}
			if (mx.attr < my.attr)
			{
				return (-1);
			}
			return (CompareAccount_MID(x, y));
		}
		else
		{
			if (mx.attr < my.attr)
			{
				return (1);
			}
			if (mx.attr > my.attr)
			{
				return (-1);
			}
			return (CompareAccount_MID(x, y));
		}
	}

	/// <summary>
	/// Last tie-breaker. Units with the same monsterId compare equal, so their relative order is
	/// left to List.Sort.
	/// </summary>
	private static int CompareAccount_MID(MonsterData x, MonsterData y)
	{
		if (GUISortBehaviourButton.Sort_StoL)
		{
			if (x.monsterId > y.monsterId)
			{
				return (1);
			}
			if (x.monsterId < y.monsterId)
			{
				return (-1);
			}
			return (0);
		}
		else
		{
			if (x.monsterId < y.monsterId)
			{
				return (1);
			}
			if (x.monsterId > y.monsterId)
			{
				return (-1);
			}
			return (0);
		}
	}

	/// <summary>
	/// Favourites get key 0 and others 1, so favourites come first in ascending order and last in
	/// descending order. It reads favoriteMonster, so that flag must already be set.
	/// </summary>
	private static void SortFavorite(List<MonsterData> mds)
	{
		foreach (MonsterData d in mds)
		{
			if (d.favoriteMonster)
			{
				d.sortTemp0 = 0;
			}
			else
			{
				d.sortTemp0 = 1;
			}
		}
		mds.Sort(CompareAccount_StoL_ATR_MID);
	}

	/// <summary>
	/// Keys 0 to 3 put the evolution, enhance, sale and skill races ahead of all other units, which
	/// get 8000, in ascending order. Code 4 skips the later race grouping, so this order is final.
	/// </summary>
	private static void SortMaterial(List<MonsterData> mds)
	{
		foreach (MonsterData d in mds)
		{
			MonsterParameter m = GetMonsterParamByMID (d.monsterId);
			switch (m.race)
			{
			case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION:
				d.sortTemp0 = 0;
				break;
			case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE:
				d.sortTemp0 = 1;
				break;
			case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SALE:
				d.sortTemp0 = 2;
				break;
			case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL:
				d.sortTemp0 = 3;
				break;
			default:
				d.sortTemp0 = 8000;
				break;
			}
		}
		mds.Sort(CompareAccount_StoL_ATR_MID);
	}

	/// <summary>
	/// nikotama units get key 0 and others get 1. Ties then fall to attribute and id.
	/// </summary>
	private static void SortNikotama(List<MonsterData> mds)
	{
		foreach (MonsterData d in mds)
		{
			if (d.isNikotama)
			{
				d.sortTemp0 = 0;
			}
			else
			{
				d.sortTemp0 = 1;
			}
		}
		mds.Sort(CompareAccount_StoL_ATR_MID);
	}

	/// <summary>
	/// Enhance-race units get 0 and all others get 8000. The empty if branch falls through to the
	/// 8000 assignment.
	/// </summary>
	private static void SortEnhance(List<MonsterData> mds)
	{
		foreach (MonsterData d in mds)
		{                        
			MonsterParameter m = GetMonsterParamByMID (d.monsterId);
			int race = m.race;
			if (race != (int)monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE)
			{
			}
			else
			{                        
				d.sortTemp0 = 0;
				continue;
			}
			d.sortTemp0 = 8000;
			continue;
		}
		mds.Sort(CompareAccount_StoL_ATR_MID);
	}

	/// <summary>
	/// Sell-race units get 0. Code 7 skips the later race grouping, so this order is final.
	/// </summary>
	private static void SortSell(List<MonsterData> mds)
	{
		foreach (MonsterData d in mds)
		{
			MonsterParameter m = GetMonsterParamByMID (d.monsterId);
			int race = m.race;
			if (race != (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SALE)
			{
			}
			else
			{
				d.sortTemp0 = 0;
				continue;
			}
			if (GUISortBehaviourButton.Sort_StoL)
			{                
				d.sortTemp0 = 8000;
			}
			else
			{
				// Non-sell units get -8000 when the order is descending, so under the reversed
				// comparison they still come after the sell units at 0.
				d.sortTemp0 = -8000;
			}
			continue;
		}
		mds.Sort(CompareAccount_StoL_ATR_MID);
	}

	/// <summary>
	/// Uses the same ±8000 keys as SortSell, so units flagged evolutionMonster lead in both
	/// directions. The flag must already be set by one of the evolve flag methods.
	/// </summary>
	private static void SortCanEvolve(List<MonsterData> mds)
	{
		foreach (MonsterData d in mds)
		{
			if (d.evolutionMonster)
			{
				d.sortTemp0 = 0;
			}
			else
			{
				if (GUISortBehaviourButton.Sort_StoL)
				{                    
					d.sortTemp0 = 8000;
				}
				else
				{
					d.sortTemp0 = -8000;
				}
			}
		}
		mds.Sort(CompareAccount_StoL_ATR_MID);
	}

	/// <summary>
	/// Puts units that share the base's action skill first. Requires monsterDataComposition.
	/// </summary>
	private static void SortSkillEnhance(List<MonsterData> mds)
	{
		int my_sid = monsterDataComposition.skillId;
		// Also sets sameSkill on matching units other than the base. The base is keyed 0 here but
		// is not flagged.
		SetAllSameSkillForSort(my_sid);        
		foreach (MonsterData d in mds)
		{
			if (d.skillId == my_sid)
			{
				d.sortTemp0 = 0;
			}
			else
			{
				d.sortTemp0 = 1;
			} 
		}
		mds.Sort(CompareAccount_StoL_ATR_MID);
	}

	/// <summary>
	/// skillType is refreshed from master data before sorting, and every unit needs a user record.
	/// </summary>
	private static void SortSkill(List<MonsterData> mds)
	{
		foreach (MonsterData d in mds)
		{
			userMonsterData um = GetUserMonsterDataByUnique(d.uniqueID);
			actionSkillMasterData actionSkillMasterData = masterDataManager.Instance.getActionSkillMasterData(um.ActionSkillId);
			if (actionSkillMasterData == null)
			{
				// An unknown action skill gets the large label 8000000 so it sorts after every
				// real label in ascending order.
				d.skillType = 8000000;
			}
			else
			{
				d.skillType = actionSkillMasterData.Label;
			}
		}
		mds.Sort(CompareAccount_Skill);
	}

	/// <summary>
	/// Compares skillType label, then ActionSkillCategory, ActionSkillRank, skillId, attr and
	/// monsterId. Every unit must have a user record, because umx and umy are dereferenced.
	/// </summary>
	private static int CompareAccount_Skill(MonsterData x, MonsterData y)
	{
		userMonsterData umx = GetUserMonsterDataByUnique(x.uniqueID);
		userMonsterData umy = GetUserMonsterDataByUnique(y.uniqueID);
		if (GUISortBehaviourButton.Sort_StoL)
		{
			if (x.skillType > y.skillType)
			{
				return (1);
			}
			if (x.skillType < y.skillType)
			{
				return (-1);
			}
			if (umx.ActionSkillCategory > umy.ActionSkillCategory)
			{
				return (1);
			}
			if (umx.ActionSkillCategory < umy.ActionSkillCategory)
			{
				return (-1);
			}
			if (umx.ActionSkillRank > umy.ActionSkillRank)
			{
				return (1);
			}
			if (umx.ActionSkillRank < umy.ActionSkillRank)
			{
				return (-1);
			}
			if (x.skillId > y.skillId)
			{
				return (1);
			}
			if (x.skillId < y.skillId)
			{
				return (-1);
			}
			return (CompareAccount_ATR_MID(x, y));
		}
		else
		{
			if (x.skillType < y.skillType)
			{
				return (1);
			}
			if (x.skillType > y.skillType)
			{
				return (-1);
			}
			if (umx.ActionSkillCategory < umy.ActionSkillCategory)
			{
				return (1);
			}
			if (umx.ActionSkillCategory > umy.ActionSkillCategory)
			{
				return (-1);
			}
			if (umx.ActionSkillRank < umy.ActionSkillRank)
			{
				return (1);
			}
			if (umx.ActionSkillRank > umy.ActionSkillRank)
			{
				return (-1);
			}
			if (x.skillId < y.skillId)
			{
				return (1);
			}
			if (x.skillId > y.skillId)
			{
				return (-1);
			}
			return (CompareAccount_ATR_MID(x, y));
		}
	}

	/// <summary>
	/// Evolution-material units get sortTemp0 1 and everything else gets 0. d.race is read as it
	/// is, so it must already have been filled in by an earlier pass.
	/// </summary>
	private static void SortRare(List<MonsterData> mds)
	{
		foreach (MonsterData d in mds)
		{
			// rarity is stored on the unit for the comparer that follows.
			d.rarity = GetMonsterParamByMID(d.monsterId).rarity;

			if (d.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION)
			{
				d.sortTemp0 = 1;
			}
			else
			{
				d.sortTemp0 = 0;
			}
		}
		mds.Sort(CompareAccount_RARE_ATR_MID);
	}

	/// <summary>
	/// sortTemp0 comes first, so evolution-race units (1) follow the rest (0) in ascending order.
	/// Ties fall to rarity, then attribute, then id.
	/// </summary>
	private static int CompareAccount_RARE_ATR_MID(MonsterData x, MonsterData y)
	{
		if (GUISortBehaviourButton.Sort_StoL)
		{
			if (x.sortTemp0 > y.sortTemp0)
			{
				return (1);
			}
			if (x.sortTemp0 < y.sortTemp0)
			{
				return (-1);
			}
			if (x.rarity > y.rarity)
			{
				return (1);
			}
			if (x.rarity < y.rarity)
			{
				return (-1);
			}
			return (CompareAccount_ATR_MID(x, y));
		}
		else
		{
			if (x.sortTemp0 < y.sortTemp0)
			{
				return (1);
			}
			if (x.sortTemp0 > y.sortTemp0)
			{
				return (-1);
			}
			if (x.rarity < y.rarity)
			{
				return (1);
			}
			if (x.rarity > y.rarity)
			{
				return (-1);
			}
			return (CompareAccount_ATR_MID(x, y));
		}
	}

	/// <summary>
	/// plus values of 0 or below get ±8000, so units without plus come last in either direction.
	/// Positive plus values are sorted by their own value.
	/// </summary>
	private static void SortPlus(List<MonsterData> mds)
	{
		foreach (MonsterData d in mds)
		{
			if (d.plus <= 0)
			{
				if (GUISortBehaviourButton.Sort_StoL)
				{
					d.sortTemp0 = 8000;
				}
				else
				{
					d.sortTemp0 = -8000;
				}
			}
			else
			{
				// Example, ascending: plus values 5, 20 and 0 sort as 5, 20, then the 0 unit keyed
				// 8000.
				d.sortTemp0 = d.plus;
			}
		}
		mds.Sort(CompareAccount_StoL_ATR_MID);
	}

	/// <summary>
	/// Sorts by behaviour code 0–18 in the Sort_StoL direction. The int-difference comparers assume
	/// values small enough that the subtraction cannot overflow.
	/// </summary>
	public static void SortMonsterData(List<MonsterData> md, int sortBehaviour)
	{
		// The direction is read once here. The helper sorts read Sort_StoL again for themselves.
		bool s2l = GUISortBehaviourButton.Sort_StoL;
		if (sortBehaviour == 0)
		{
			SortParty(md);
		}
		else if (sortBehaviour == 1)
		{
			SortFavorite(md);
		}
		else if (sortBehaviour == 2)
		{
			// attr is stored on each unit before sorting, so the comparer reads no table.
			md.ForEach(x => x.attr = GetMonsterParamByMID(x.monsterId).attr);
			if (s2l)
			{
				md.Sort((x, y) => ((x.attr != y.attr) ? (x.attr - y.attr) : (x.monsterId - y.monsterId)));
			}
			else
			{
				md.Sort((x, y) => ((x.attr != y.attr) ? (y.attr - x.attr) : (y.monsterId - x.monsterId)));
			}
		}
		else if (sortBehaviour == 3)
		{
			md.ForEach(x => x.race = GetMonsterParamByMID(x.monsterId).race);
			if (s2l)
			{
				md.Sort((x, y) => ((x.race != y.race) ? (x.race - y.race) : (x.monsterId - y.monsterId)));
			}
			else
			{
				md.Sort((x, y) => ((x.race != y.race) ? (y.race - x.race) : (y.monsterId - x.monsterId)));
			}
		}
		else if (sortBehaviour == 4)
		{
			SortMaterial(md);
		}
		else if (sortBehaviour == 5) {
			SortNikotama(md);
		}
		else if (sortBehaviour == 6)
		{
			SortEnhance(md);
		}
		else if (sortBehaviour == 7)
		{
			SortSell(md);
		}
		else if (sortBehaviour == 8)
		{
			SortCanEvolve(md);
		}
		else if (sortBehaviour == 9)
		{
			if (s2l)
			{
				// Code 9 sorts by uniqueID. Equal uniqueIDs fall back to monsterId.
				md.Sort((x, y) => ((x.uniqueID != y.uniqueID) ? (x.uniqueID - y.uniqueID) : (x.monsterId - y.monsterId)));
			}
			else
			{
				md.Sort((x, y) => ((x.uniqueID != y.uniqueID) ? (y.uniqueID - x.uniqueID) : (y.monsterId - x.monsterId)));
			}
		}
		else if (sortBehaviour == 10)
		{
			SortSkill(md);
		}
		else if (sortBehaviour == 11)
		{
			if (s2l)
			{
				md.Sort((x, y) => ((x.level != y.level) ? (x.level - y.level) : (x.monsterId - y.monsterId)));
			}
			else
			{
				// Only the primary key is reversed in descending order. Ties on level still run by
				// ascending monsterId.
				md.Sort((x, y) => ((x.level != y.level) ? (y.level - x.level) : (x.monsterId - y.monsterId)));
			}
		}
		else if (sortBehaviour == 12)
		{
			// cost is refreshed from the table, as in the max-cost methods.
			md.ForEach(x => x.cost = GetMonsterParamByMID(x.monsterId).cost);
			if (s2l)
			{
				md.Sort((x, y) => ((x.cost != y.cost) ? (x.cost - y.cost) : (x.monsterId - y.monsterId)));
			}
			else
			{
				md.Sort((x, y) => ((x.cost != y.cost) ? (y.cost - x.cost) : (x.monsterId - y.monsterId)));
			}
		}
		else if (sortBehaviour == 13)
		{
			SortRare(md);
		}
		else if (sortBehaviour == 14)
		{
			// hp, attack, mp and price are recomputed from monsterId and level here, overwriting
			// the values ReplaceUserMonster stored.
			md.ForEach(x => x.hp = GetHPBy(x.monsterId, x.level));
			if (s2l)
			{
				md.Sort((x, y) => ((x.hp != y.hp) ? (x.hp - y.hp) : (x.monsterId - y.monsterId)));
			}
			else
			{
				// As with level and cost, the descending HP, attack, MP and price sorts reverse
				// only the main key. Ties keep ascending monsterId.
				md.Sort((x, y) => ((x.hp != y.hp) ? (y.hp - x.hp) : (x.monsterId - y.monsterId)));
			}
		}
		else if (sortBehaviour == 15)
		{
			md.ForEach(x => x.attack = GetAttackBy(x.monsterId, x.level));
			if (s2l)
			{
				md.Sort((x, y) => ((x.attack != y.attack) ? (x.attack - y.attack) : (x.monsterId - y.monsterId)));
			}
			else
			{
				md.Sort((x, y) => ((x.attack != y.attack) ? (y.attack - x.attack) : (x.monsterId - y.monsterId)));
			}
		}
		else if (sortBehaviour == 16)
		{
			md.ForEach(x => x.mp = GetMPBy(x.monsterId, x.level));
			if (s2l)
			{
				md.Sort((x, y) => ((x.mp != y.mp) ? (x.mp - y.mp) : (x.monsterId - y.monsterId)));
			}
			else
			{
				md.Sort((x, y) => ((x.mp != y.mp) ? (y.mp - x.mp) : (x.monsterId - y.monsterId)));
			}
		}
		else if (sortBehaviour == 17)
		{
			md.ForEach(x => x.price = GetMonsterPrice(x.monsterId, x.level));
			if (s2l)
			{
				md.Sort((x, y) => ((x.price != y.price) ? (x.price - y.price) : (x.monsterId - y.monsterId)));
			}
			else
			{
				md.Sort((x, y) => ((x.price != y.price) ? (y.price - x.price) : (x.monsterId - y.monsterId)));
			}
		}
		else if (sortBehaviour == 18)
		{
			SortPlus(md);
		}

		// Material, enhance and sell sorts (4, 6, 7) keep their own order. Every other sort is
		// then grouped by race as a stable partition. The order is normal units, evolution
		// material, material, sell, skill material, skill confirmation, then plus material. Each
		// group keeps the order from the sort above.
		if (sortBehaviour == 4 || sortBehaviour == 6 || sortBehaviour == 7)
		{
		}
		else
		{
			List<MonsterData> md0 = new List<MonsterData>();
			List<MonsterData> md1 = new List<MonsterData>();
			List<MonsterData> md2 = new List<MonsterData>();
			List<MonsterData> md3 = new List<MonsterData>();
			List<MonsterData> md4 = new List<MonsterData>();
			List<MonsterData> md5 = new List<MonsterData>();
			List<MonsterData> md6 = new List<MonsterData>();

			// Every unit also gets its icon display flags for this sort code, whatever its race.
			for( int i = 0; i < md.Count; ++i ) {
				MonsterParameter m = GetMonsterParamByMID( md[i].monsterId );
				// 進化キャラ
				switch (m.race)
				{
				case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION:
					SetIconMonsterData (md [i], sortBehaviour, true);
					md1.Add (md [i]);
					break;
				case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE:
					SetIconMonsterData (md [i], sortBehaviour, true);
					md2.Add (md [i]);
					break;
				case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SALE:
					SetIconMonsterData (md [i], sortBehaviour, true);
					md3.Add (md [i]);
					break;
				case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL:
					SetIconMonsterData (md [i], sortBehaviour, true);
					md4.Add (md [i]);
					break;
				case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL_RATE:
					SetIconMonsterData (md [i], sortBehaviour, true);
					md5.Add (md [i]);
					break;
				case (int)monsterMasterData.MONSTER_TRIBE.TRIBE_LIMIT:
					SetIconMonsterData (md [i], sortBehaviour, true);
					md6.Add (md [i]);
					break;					
				default:
					SetIconMonsterData (md [i], sortBehaviour, true);
					md0.Add (md [i]);
					break;
				}

			}

			md.Clear ();
			md.AddRange (md0);
			md.AddRange (md1);
			md.AddRange (md2);
			md.AddRange (md3);
			md.AddRange (md4);

			md.AddRange (md5);
			md.AddRange (md6);
		}
	}

	/// <summary>
	/// Chooses which stat the icon shows for a sort code. Level-like sorts show LEVELMAX once the
	/// level reaches the user record's LevelMax. Every unit with a partMonster needs a user record.
	/// recoverSkill is always reset to false.
	/// </summary>
	public static void IconSetMonsterData(List<MonsterData> md, int sortBehaviour, bool showPlus = true)
	{
		md.ForEach(delegate(MonsterData x)
			{
				if (x.partMonster != null)
				{
					bool showLEVEL = false;
					bool showLEVELMAX = false;
					bool showATTACK = false;
					bool showSKILL = false;
					bool showMP = false;
					bool showPRICE = false;
					bool showHP = false;
					bool showRARITY = false;
					bool showCOST = false;
					bool showRACE = false;
					bool showRECOVER = false;
					bool showPLUS = showPlus;
					// The user record is fetched before the switch, but only the level cases read
					// it.
					userMonsterData tum = MonsterManager.GetUserMonsterDataByUnique(x.uniqueID);
					switch (sortBehaviour)
					{
					// Codes 0, 1, 2, 4 to 9, 11 and 18 show level or LEVELMAX. Codes 3, 10 and 12
					// to 17 show race, skill, cost, rarity, HP, attack, MP and price. An unknown
					// code shows only plus.
					case 0:
						if (x.level >= tum.LevelMax) {
							showLEVELMAX = true;
						} else {
							showLEVEL = true;
						}
						break;
					case 1:
						if (x.level >= tum.LevelMax) {
							showLEVELMAX = true;
						} else {
							showLEVEL = true;
						}
						break;
					case 2:
						if (x.level >= tum.LevelMax) {
							showLEVELMAX = true;
						} else {
							showLEVEL = true;
						}
						break;
					case 3:
						showRACE = true;
						break;
					case 4:
						if (x.level >= tum.LevelMax) {
							showLEVELMAX = true;
						} else {
							showLEVEL = true;
						}
						break;
					case 5:
						if (x.level >= tum.LevelMax) {
							showLEVELMAX = true;
						} else {
							showLEVEL = true;
						}
						break;
					case 6:
						if (x.level >= tum.LevelMax) {
							showLEVELMAX = true;
						} else {
							showLEVEL = true;
						}
						break;
					case 7:
						if (x.level >= tum.LevelMax) {
							showLEVELMAX = true;
						} else {
							showLEVEL = true;
						}
						break;
					case 8:
						if (x.level >= tum.LevelMax) {
							showLEVELMAX = true;
						} else {
							showLEVEL = true;
						}
						break;
					case 9:
						if (x.level >= tum.LevelMax) {
							showLEVELMAX = true;
						} else {
							showLEVEL = true;
						}
						break;
					case 10:
						showSKILL = true;
						break;
					case 11:
						if (x.level >= tum.LevelMax) {
							showLEVELMAX = true;
						} else {
							showLEVEL = true;
						}
						break;
					case 12:
						showCOST = true;
						break;
					case 13:
						showRARITY = true;
						break;
					case 14:
						showHP = true;
						break;
					case 15:
						showATTACK = true;
						break;
					case 16:
						showMP = true;
						break;
					case 17:
						showPRICE = true;
						break;
					case 18:
						if (x.level >= tum.LevelMax) {
							showLEVELMAX = true;
						} else {
							showLEVEL = true;
						}
						break;
					}
					x.partMonster.showLEVEL = showLEVEL;
					x.partMonster.showLEVELMAX = showLEVELMAX;
					x.partMonster.showATTACK = showATTACK;
					x.partMonster.showSKILL = showSKILL;
					x.partMonster.showMP = showMP;
					x.partMonster.showPRICE = showPRICE;
					x.partMonster.showHP = showHP;
					x.partMonster.showRARITY = showRARITY;
					x.partMonster.showCOST = showCOST;
					x.partMonster.showRACE = showRACE;
					x.partMonster.showPLUS = showPLUS;
					x.recoverSkill = showRECOVER;
				}
			}
		);
	}

	/// <summary>
	/// Single-unit version of IconSetMonsterData, using the same mapping from sort code to flags.
	/// </summary>
	public static void SetIconMonsterData(MonsterData md, int sortBehaviour, bool showPlus = true)
	{
		// Units without partMonster are skipped without any message.
		if (md.partMonster != null)
		{
			bool showLEVEL = false;
			bool showLEVELMAX = false;
			bool showATTACK = false;
			bool showSKILL = false;
			bool showMP = false;
			bool showPRICE = false;
			bool showHP = false;
			bool showRARITY = false;
			bool showCOST = false;
			bool showRACE = false;
			bool showRECOVER = false;
			bool showPLUS = showPlus;
			userMonsterData tum = MonsterManager.GetUserMonsterDataByUnique(md.uniqueID);
			switch (sortBehaviour)
			{
			case 0:
				if (md.level >= tum.LevelMax) {
					showLEVELMAX = true;
				} else {
					showLEVEL = true;
				}
				break;
			case 1:
				if (md.level >= tum.LevelMax) {
					showLEVELMAX = true;
				} else {
					showLEVEL = true;
				}
				break;
			case 2:
				if (md.level >= tum.LevelMax) {
					showLEVELMAX = true;
				} else {
					showLEVEL = true;
				}
				break;
			case 3:
				showRACE = true;
				break;
			case 4:
				if (md.level >= tum.LevelMax) {
					showLEVELMAX = true;
				} else {
					showLEVEL = true;
				}
				break;
			case 5:
				if (md.level >= tum.LevelMax) {
					showLEVELMAX = true;
				} else {
					showLEVEL = true;
				}
				break;
			case 6:
				if (md.level >= tum.LevelMax) {
					showLEVELMAX = true;
				} else {
					showLEVEL = true;
				}
				break;
			case 7:
				if (md.level >= tum.LevelMax) {
					showLEVELMAX = true;
				} else {
					showLEVEL = true;
				}
				break;
			case 8:
				if (md.level >= tum.LevelMax) {
					showLEVELMAX = true;
				} else {
					showLEVEL = true;
				}
				break;
			case 9:
				if (md.level >= tum.LevelMax) {
					showLEVELMAX = true;
				} else {
					showLEVEL = true;
				}
				break;
			case 10:
				showSKILL = true;
				break;
			case 11:
				if (md.level >= tum.LevelMax) {
					showLEVELMAX = true;
				} else {
					showLEVEL = true;
				}
				break;
			case 12:
				showCOST = true;
				break;
			case 13:
				showRARITY = true;
				break;
			case 14:
				showHP = true;
				break;
			case 15:
				showATTACK = true;
				break;
			case 16:
				showMP = true;
				break;
			case 17:
				showPRICE = true;
				break;
			case 18:
				if (md.level >= tum.LevelMax) {
					showLEVELMAX = true;
				} else {
					showLEVEL = true;
				}
				break;
			}
			md.partMonster.showLEVEL = showLEVEL;
			md.partMonster.showLEVELMAX = showLEVELMAX;
			md.partMonster.showATTACK = showATTACK;
			md.partMonster.showSKILL = showSKILL;
			md.partMonster.showMP = showMP;
			md.partMonster.showPRICE = showPRICE;
			md.partMonster.showHP = showHP;
			md.partMonster.showRARITY = showRARITY;
			md.partMonster.showCOST = showCOST;
			md.partMonster.showRACE = showRACE;
			md.partMonster.showPLUS = showPLUS;
			md.recoverSkill = showRECOVER;
		}
	}

	public static int GetMonsterCount()
	{
		return Singleton<MonsterManager>.Instance.monsterData.Count;
	}

	/// <summary>
	/// Rebuilds the normal parties from server data. Decks the server does not send stay filled
	/// with five blank MonsterData placeholders. Listed decks get five null slots, filled only
	/// where the user monster id is above 0. DeckId is 1-based, and ids outside 1..MonsterPartyMax
	/// are ignored. It finishes by rebuilding the Endless, attack and defence parties.
	/// </summary>
	public static void UpdateMonsterParty()
	{
		Singleton<MonsterManager>.Instance.monsterParty = new List<MonsterParty>();
		for (int index0 = 0; index0 < MonsterPartyMax; index0++)
		{
			MonsterParty monsterParty = new MonsterParty();
			monsterParty.monsterData = new List<MonsterData>();
			for (int index1 = 0; index1 < MonsterPartyMemberMax; index1++)
			{
				monsterParty.monsterData.Add(new MonsterData());
			}
			Singleton<MonsterManager>.Instance.monsterParty.Add(monsterParty);
		}

		foreach( userMonsterPartyData umpd in masterDataManager.Instance.userMonster.monsterPartyDataList )
		{
			// Example: DeckId 3 fills index 2. DeckId 0 or 6 is skipped.
			int deckId = umpd.DeckId - 1;
			if (deckId >= 0 && deckId < MonsterPartyMax)
			{
				// The list is replaced with null slots, so empty slots in listed decks are null
				// rather than placeholder objects.
				Singleton<MonsterManager>.Instance.monsterParty[deckId].monsterData = new List<MonsterData>();
				for (int partyNum = 0; partyNum < MonsterPartyMemberMax; partyNum++)
				{
					Singleton<MonsterManager>.Instance.monsterParty[deckId].monsterData.Add(null);
				}

				if (umpd.UserMonsterId1 > 0)
				{
					// If the unit cannot be found, GetMonsterDataByUniqueID logs an error and the
					// slot stays null.
					Singleton<MonsterManager>.Instance.monsterParty[deckId].monsterData[0] = GetMonsterDataByUniqueID(umpd.UserMonsterId1);
				}
				if (umpd.UserMonsterId2 > 0)
				{
					Singleton<MonsterManager>.Instance.monsterParty[deckId].monsterData[1] = GetMonsterDataByUniqueID(umpd.UserMonsterId2);
				}
				if (umpd.UserMonsterId3 > 0)
				{
					Singleton<MonsterManager>.Instance.monsterParty[deckId].monsterData[2] = GetMonsterDataByUniqueID(umpd.UserMonsterId3);
				}
				if (umpd.UserMonsterId4 > 0)
				{
					Singleton<MonsterManager>.Instance.monsterParty[deckId].monsterData[3] = GetMonsterDataByUniqueID(umpd.UserMonsterId4);
				}
				if (umpd.UserMonsterId5 > 0)
				{
					Singleton<MonsterManager>.Instance.monsterParty[deckId].monsterData[4] = GetMonsterDataByUniqueID(umpd.UserMonsterId5);
				}
			}
		}

		// The three sub-party rebuilds read their own server records and run after the normal
		// decks.
		UpdateMonsterPartyEndless();
		UpdateMonsterPartyAtack();
		UpdateMonsterPartyDefence();
	}

	public static void UpdateMonsterPartyEndless()
	{
		// Same shape as the normal rebuild, with MonsterPartyEndlessMax decks. A repeated DeckId
		// in the list replaces the earlier deck.
		List< userMonsterPartyData > userPartys = masterDataManager.Instance.userMonster.monsterEndlessPartyDataList;

		Singleton<MonsterManager>.Instance.monsterPartyEndless = new List<MonsterParty>();
		for (int index0 = 0; index0 < MonsterPartyEndlessMax; index0++)
		{
			MonsterParty monsterParty = new MonsterParty();
			monsterParty.monsterData = new List<MonsterData>();
			for (int index1 = 0; index1 < MonsterPartyMemberMax; index1++)
			{
				monsterParty.monsterData.Add(new MonsterData());
			}
			Singleton<MonsterManager>.Instance.monsterPartyEndless.Add(monsterParty);
		}		

		foreach( userMonsterPartyData umpd in userPartys )
		{
			int deckId = umpd.DeckId - 1;
			if (deckId >= 0 && deckId < MonsterPartyEndlessMax)
			{
				Singleton<MonsterManager>.Instance.monsterPartyEndless[deckId].monsterData = new List<MonsterData>();
				for (int partyNum = 0; partyNum < MonsterPartyMemberMax; partyNum++)
				{
					Singleton<MonsterManager>.Instance.monsterPartyEndless[deckId].monsterData.Add(null);
				}

				if (umpd.UserMonsterId1 > 0)
				{
					Singleton<MonsterManager>.Instance.monsterPartyEndless[deckId].monsterData[0] = GetMonsterDataByUniqueID(umpd.UserMonsterId1);
				}
				if (umpd.UserMonsterId2 > 0)
				{
					Singleton<MonsterManager>.Instance.monsterPartyEndless[deckId].monsterData[1] = GetMonsterDataByUniqueID(umpd.UserMonsterId2);
				}
				if (umpd.UserMonsterId3 > 0)
				{
					Singleton<MonsterManager>.Instance.monsterPartyEndless[deckId].monsterData[2] = GetMonsterDataByUniqueID(umpd.UserMonsterId3);
				}
				if (umpd.UserMonsterId4 > 0)
				{
					Singleton<MonsterManager>.Instance.monsterPartyEndless[deckId].monsterData[3] = GetMonsterDataByUniqueID(umpd.UserMonsterId4);
				}
				if (umpd.UserMonsterId5 > 0)
				{
					Singleton<MonsterManager>.Instance.monsterPartyEndless[deckId].monsterData[4] = GetMonsterDataByUniqueID(umpd.UserMonsterId5);
				}
			}
		}
	}

	/// <summary>
	/// The attack party comes from one server record. deckId is forced to 0, so the record's DeckId
	/// is ignored.
	/// </summary>
	public static void UpdateMonsterPartyAtack()
	{
		List< userMonsterPartyData > userPartys = new List<userMonsterPartyData>();
		// The single record is wrapped in a list so the same loop shape as the deck rebuilds can
		// be reused.
		userPartys.Add (masterDataManager.Instance.userMonster.monsterColosseumLeagueAttackPartyData);

		Singleton<MonsterManager>.Instance.monsterPartyAtack = new List<MonsterParty>();
		for (int index0 = 0; index0 < MonsterPartyAtackMax; index0++)
		{
			MonsterParty monsterParty = new MonsterParty();
			monsterParty.monsterData = new List<MonsterData>();
			for (int index1 = 0; index1 < MonsterPartyMemberMax; index1++)
			{
				monsterParty.monsterData.Add(new MonsterData());
			}
			Singleton<MonsterManager>.Instance.monsterPartyAtack.Add(monsterParty);
		}		

		foreach( userMonsterPartyData umpd in userPartys )
		{
			int deckId = umpd.DeckId - 1;
			deckId = 0;
			if (deckId >= 0 && deckId < MonsterPartyAtackMax)
			{
				Singleton<MonsterManager>.Instance.monsterPartyAtack[deckId].monsterData = new List<MonsterData>();
				for (int partyNum = 0; partyNum < MonsterPartyMemberMax; partyNum++)
				{
					Singleton<MonsterManager>.Instance.monsterPartyAtack[deckId].monsterData.Add(null);
				}

				if (umpd.UserMonsterId1 > 0)
				{
					Singleton<MonsterManager>.Instance.monsterPartyAtack[deckId].monsterData[0] = GetMonsterDataByUniqueID(umpd.UserMonsterId1);
				}
				if (umpd.UserMonsterId2 > 0)
				{
					Singleton<MonsterManager>.Instance.monsterPartyAtack[deckId].monsterData[1] = GetMonsterDataByUniqueID(umpd.UserMonsterId2);
				}
				if (umpd.UserMonsterId3 > 0)
				{
					Singleton<MonsterManager>.Instance.monsterPartyAtack[deckId].monsterData[2] = GetMonsterDataByUniqueID(umpd.UserMonsterId3);
				}
				if (umpd.UserMonsterId4 > 0)
				{
					Singleton<MonsterManager>.Instance.monsterPartyAtack[deckId].monsterData[3] = GetMonsterDataByUniqueID(umpd.UserMonsterId4);
				}
				if (umpd.UserMonsterId5 > 0)
				{
					Singleton<MonsterManager>.Instance.monsterPartyAtack[deckId].monsterData[4] = GetMonsterDataByUniqueID(umpd.UserMonsterId5);
				}
			}
		}
	}

	/// <summary>
	/// Same as the attack party, using the single defence record, with deckId forced to 0.
	/// </summary>
	public static void UpdateMonsterPartyDefence()
	{
		List< userMonsterPartyData > userPartys = new List<userMonsterPartyData>();
		userPartys.Add (masterDataManager.Instance.userMonster.monsterColosseumLeagueDefensePartyData);

		Singleton<MonsterManager>.Instance.monsterPartyDefence = new List<MonsterParty>();
		for (int index0 = 0; index0 < MonsterPartyDefenceMax; index0++)
		{
			MonsterParty monsterParty = new MonsterParty();
			monsterParty.monsterData = new List<MonsterData>();
			for (int index1 = 0; index1 < MonsterPartyMemberMax; index1++)
			{
				monsterParty.monsterData.Add(new MonsterData());
			}
			Singleton<MonsterManager>.Instance.monsterPartyDefence.Add(monsterParty);
		}		

		foreach( userMonsterPartyData umpd in userPartys )
		{
			int deckId = umpd.DeckId - 1;
			deckId = 0;
			if (deckId >= 0 && deckId < MonsterPartyDefenceMax)
			{
				Singleton<MonsterManager>.Instance.monsterPartyDefence[deckId].monsterData = new List<MonsterData>();
				for (int partyNum = 0; partyNum < MonsterPartyMemberMax; partyNum++)
				{
					Singleton<MonsterManager>.Instance.monsterPartyDefence[deckId].monsterData.Add(null);
				}

				if (umpd.UserMonsterId1 > 0)
				{
					Singleton<MonsterManager>.Instance.monsterPartyDefence[deckId].monsterData[0] = GetMonsterDataByUniqueID(umpd.UserMonsterId1);
				}
				if (umpd.UserMonsterId2 > 0)
				{
					Singleton<MonsterManager>.Instance.monsterPartyDefence[deckId].monsterData[1] = GetMonsterDataByUniqueID(umpd.UserMonsterId2);
				}
				if (umpd.UserMonsterId3 > 0)
				{
					Singleton<MonsterManager>.Instance.monsterPartyDefence[deckId].monsterData[2] = GetMonsterDataByUniqueID(umpd.UserMonsterId3);
				}
				if (umpd.UserMonsterId4 > 0)
				{
					Singleton<MonsterManager>.Instance.monsterPartyDefence[deckId].monsterData[3] = GetMonsterDataByUniqueID(umpd.UserMonsterId4);
				}
				if (umpd.UserMonsterId5 > 0)
				{
					Singleton<MonsterManager>.Instance.monsterPartyDefence[deckId].monsterData[4] = GetMonsterDataByUniqueID(umpd.UserMonsterId5);
				}
			}
		}
	}

	/// <summary>
	/// One entry per normal deck, in deck order, taken from each party's totalCost.
	/// </summary>
	public static List<int> GetMonsterPartyCostS()
	{
		List<int> ret = new List<int>();
		List<MonsterParty> mps = Singleton<MonsterManager>.Instance.monsterParty;
		for (int i = 0; i < mps.Count; i++)
		{
			int totCost = mps[i].totalCost;
			ret.Add(totCost);
		}
		return (ret);
	}

	public static List<int> GetMonsterPartyMaxCostS()
	{
		List<int> ret = new List<int>();
		List<MonsterParty> mps = Singleton<MonsterManager>.Instance.monsterParty;
		for (int i = 0; i < mps.Count; i++)
		{
			int totCost = mps[i].maxCost;
			ret.Add(totCost);
		}
		return (ret);
	}

	public static List<MonsterParty> GetMonsterParty()
	{
		return (Singleton<MonsterManager>.Instance.monsterParty);
	}

	public static List<MonsterParty> GetMonsterPartyEndless()
	{
		return (Singleton<MonsterManager>.Instance.monsterPartyEndless);
	}

	public static List<MonsterParty> GetMonsterPartyAtack()
	{
		return (Singleton<MonsterManager>.Instance.monsterPartyAtack);
	}

	public static List<MonsterParty> GetMonsterPartyDefence()
	{
		return (Singleton<MonsterManager>.Instance.monsterPartyDefence);
	}


	/// <summary>
	/// CurrentMonsterPartyIDX is 1-based and its setter clamps it to 1..MonsterPartyMax, hence the
	/// -1.
	/// </summary>
	public static MonsterParty GetCurrentMonsterParty()
	{
		return (Singleton<MonsterManager>.Instance.monsterParty[MonsterManager.CurrentMonsterPartyIDX - 1]);
	}

	/// <summary>
	/// Attack and defence keep one deck each, so these return index 0.
	/// </summary>
	public static MonsterParty GetCurrentMonsterPartyAtack()
	{
		return (Singleton<MonsterManager>.Instance.monsterPartyAtack[0]);
	}

	public static MonsterParty GetCurrentMonsterPartyDefence()
	{
		return (Singleton<MonsterManager>.Instance.monsterPartyDefence[0]);
	}

	public static int GetCurrentMonsterPartyTotalCost()
	{
		// Sums table costs over non-null slots. The stored cost field is not read.
		int totalCost = 0;
		MonsterParty mp = GetCurrentMonsterParty();
		List<MonsterData> mds = mp.monsterData;
		for (int i = 0; i < mds.Count; i++)
		{
			if (mds[i] != null)
			{
				totalCost += MonsterManager.GetMonsterParamByMID(mds[i].monsterId).cost;
			}
		}
		return (totalCost);
	}

	/// <summary>
	/// HP is computed from monsterId and level, not read from the stored hp.
	/// </summary>
	public static int GetCurrentMonsterPartyTotalHP()
	{
		int totalHP = 0;
		MonsterParty mp = GetCurrentMonsterParty();
		List<MonsterData> mds = mp.monsterData;
		for (int i = 0; i < mds.Count; i++)
		{
			if (mds[i] != null)
			{
				totalHP += MonsterManager.GetHPBy(mds[i].monsterId, mds[i].level);
			}
		}
		return (totalHP);
	}

	public static int GetCurrentMonsterPartyTotalAttack()
	{
		int totalAttack = 0;
		MonsterParty mp = GetCurrentMonsterParty();
		List<MonsterData> mds = mp.monsterData;
		for (int i = 0; i < mds.Count; i++)
		{
			if (mds[i] != null)
			{
				totalAttack += MonsterManager.GetAttackBy(mds[i].monsterId, mds[i].level);
			}
		}
		return (totalAttack);
	}

	/// <summary>
	/// Units found in no normal party, in list order. A MonsterData object that sits in two slots
	/// or in two parties is counted once. It throws if a party's monsterData list is null.
	/// </summary>
	public static List<MonsterData> NotPartyMonsters()
	{
		Dictionary<MonsterData, bool> partyMonsters = new Dictionary<MonsterData, bool>();

		foreach (MonsterParty mp in Singleton<MonsterManager>.Instance.monsterParty)
		{
			foreach (MonsterData md in mp.monsterData)
			{
				if (md != null)
				{
					partyMonsters[md] = true;
				}
			}                
		}

		List<MonsterData> notPartyMonsters = new List<MonsterData>();
		foreach (MonsterData md in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (!partyMonsters.ContainsKey(md))
			{
				notPartyMonsters.Add(md);
			}
		}                

		return (notPartyMonsters);
	}

	/// <summary>
	/// Takes the first MonsterPartyMemberMax units that are not in a normal party. This is list
	/// order, not a ranking.
	/// </summary>
	public static List<MonsterData> AutoSelectParty()
	{
		List<MonsterData> notPartyMonsters = NotPartyMonsters();
		List<MonsterData> autoSelectMonsters = new List<MonsterData>();

		int nPartyMonsterCount = 0;
		foreach(MonsterData md in notPartyMonsters)
		{
			autoSelectMonsters.Add(md);
			// Example: with 8 free units it returns the first 5. With 3 it returns all 3.
			if(++nPartyMonsterCount >= MonsterManager.MonsterPartyMemberMax)
			{
				break;
			}
		}

		return autoSelectMonsters;
	}

	/// <summary>
	/// Counter for GetUniqueID. The first call returns 1.
	/// </summary>
	private static int unique = 0;
	/// <summary>
	/// Temporary ids start above 10000000 so they stay apart from the small ids GetUniqueID hands
	/// out. Neither counter is ever reset.
	/// </summary>
	private static int unique2 = 10000000;
	public static int GetUniqueID()
	{
		unique++;
		return (unique);
	}

	/// <summary>
	/// The first call returns 10000001.
	/// </summary>
	public static int GetTempUniqueID()
	{
		unique2++;
		return (unique2);
	}

	/// <summary>
	/// Same scan as GetMonsterDataByUnique, but it logs an error when nothing matches. The party
	/// rebuilds call this, so ids missing from the unit list show up in the log.
	/// </summary>
	public static MonsterData GetMonsterDataByUniqueID(int uid)
	{
		for (int i = 0; i < Singleton<MonsterManager>.Instance.monsterData.Count; i++)
		{
			if ((Singleton<MonsterManager>.Instance.monsterData[i].uniqueID) == uid)
			{
				return (Singleton<MonsterManager>.Instance.monsterData[i]);
			}
		}
		Debug.LogError("MonsterManager SERIOUS ERROR_1212!!");
		return (null);
	}

	public static void RemoveMonsterDatas(List<MonsterData> mds)
	{
		foreach (MonsterData md in mds)
		{
			RemoveMonsterData(md);
		}
	}

	public static void RemoveMonsterData(MonsterData md)
	{
		// The icon is destroyed before the unit leaves the list. Parties may still hold the object
		// until they are rebuilt.
		md.DestroyMonsterPrefab();
		Singleton<MonsterManager>.Instance.monsterData.Remove(md);
	}

	public static int GetMonsterIDMax()
	{
		return (Singleton<MonsterManager>.Instance.monsterParameter.Count);
	}

	/// <summary>
	/// Appends the units as given, then builds icons for those that have none.
	/// </summary>
	public static void AddMonsterData(List<MonsterData> mds)
	{
		for (int i = 0; i < mds.Count; i++)
		{
			Singleton<MonsterManager>.Instance.monsterData.Add(mds[i]);
		}

		Singleton<MonsterManager>.Instance.RefreshMonsterDataPrefab();
	}

	/// <summary>
	/// Syncs local units to the server's user monster list. First it drops units whose uniqueID the
	/// server no longer has, then it adds new units or updates existing ones. Finally it evicts
	/// cached icons for monster ids nobody owns any more. Duplicate uniqueIDs in either collection
	/// make Dictionary.Add throw.
	/// </summary>
	public static void UpdateMonsterData()
	{
		var user = new Dictionary<int, userMonsterData>();
		// Reset before the loop, so while units are added below, the cache test in
		// RefreshMonsterPrefab sees only the current server ids.
		Singleton<MonsterManager>.Instance.monsterImageIds = new List<int>();

		foreach (var user_monster in masterDataManager.Instance.userMonster.monsterDataList)
		{
			// monsterDataList is a dictionary. Each record's UserMonsterId becomes the key of this
			// local lookup.
			user.Add(user_monster.Value.UserMonsterId, user_monster.Value);
			Singleton<MonsterManager>.Instance.monsterImageIds.Add(user_monster.Value.MonsterId);
		}

		var remove = new List<MonsterData>();
		foreach (var monster in Singleton<MonsterManager>.Instance.monsterData)
		{
			if (!user.ContainsKey(monster.uniqueID))
			{
				remove.Add(monster);
			}
		}
		// Removal runs before monster_dict is built, so the lookup holds only kept units.
		RemoveMonsterDatas(remove);

		var monster_dict = new Dictionary<int, MonsterData>();
		foreach (var monster in Singleton<MonsterManager>.Instance.monsterData)
		{
			monster_dict.Add(monster.uniqueID, monster);
		}
		foreach (var user_monster in masterDataManager.Instance.userMonster.monsterDataList)
		{
			if (!monster_dict.ContainsKey(user_monster.Value.UserMonsterId))
			{
				AddUserMonster(user_monster.Value);
			}
			else
			{
				// Existing units are updated in place, so the party references to them stay valid.
				ReplaceUserMonster(monster_dict[user_monster.Value.UserMonsterId], user_monster.Value);
			}
		}

		// Keys are collected first, because a dictionary cannot be changed while it is being
		// enumerated.
		var remove_monster_image_ids = new List<int>();
		foreach (var id in Singleton<MonsterManager>.Instance.cacheMonsterImage.Keys)
		{
			if (!Singleton<MonsterManager>.Instance.monsterImageIds.Contains(id))
			{
				remove_monster_image_ids.Add(id);
			}
		}
		foreach (var id in remove_monster_image_ids)
		{
			Singleton<MonsterManager>.Instance.cacheMonsterImage.Remove(id);
		}
	}

	/// <summary>
	/// Copies the server record onto md. The icon is rebuilt only when monsterId changes.
	/// AddUserMonster's -1 seed makes this always happen for a new unit. Returns md.
	/// </summary>
	public static MonsterData ReplaceUserMonster(MonsterData md, userMonsterData um)
	{
		md.uniqueID = um.UserMonsterId;
		md.level = um.Level;
		md.exp = um.Exp;
		md.hp = um.Hp;
		md.mp = um.Magic;
		md.attack = um.Attack;
		// plus is set here and again at the end, after any icon rebuild.
		md.plus = um.LevelLimitPlus;
		actionSkillMasterData actionSkillMasterData = masterDataManager.Instance.getActionSkillMasterData(um.ActionSkillId);
		if (actionSkillMasterData == null)
		{
			// Same 8000000 label that SortSkill uses for an unknown action skill.
			md.skillType = 8000000;
		}
		else
		{
			md.skillType = actionSkillMasterData.Label;
		}

		// recover is filled from Magic, the same value as mp.
		md.recover = um.Magic;
		md.autoSkillId = um.AutoSkillId;
		md.autoSkillId2 = um.AutoSkillId2;
		md.puzzleSkillId = um.PuzzleSkillId;
		md.skillId = um.ActionSkillId;
		// skillPoint is reset to 0 on every sync.
		md.skillPoint = 0;
		md.skillLv = um.ActionSkillLevel;
		md.lvMax = um.IsLevelMax;
		md.isNikotama = um.IsNikotamaMonster;
		md.isEvolutionFuture = um.IsEvolutionFuture;
		md.autoSkillType = um.AutoSkillType;
		md.actionSkillType = um.ActionSkillType;
		md.healingSkillType = um.HealingSkillType;

		if (md.monsterId != um.MonsterId)
		{
			md.monsterId = um.MonsterId;
			// The old icon is destroyed and the field cleared, so RefreshMonsterPrefab builds a
			// new icon with the new id's texture.
			md.DestroyMonsterPrefab();
			md.MonsterPrefab = null;
			RefreshMonsterPrefab(md);
		}

		
		// SB
		md.plus = um.LevelLimitPlus;

		return (md);
	}

	private static void AddUserMonster(userMonsterData um)
	{
		MonsterData md = new MonsterData();
		md.monsterId = -1;

		// The unit is appended after its icon has been built.
		Singleton<MonsterManager>.Instance.monsterData.Add(ReplaceUserMonster(md, um));
	}

	/// <summary>
	/// Returns null for an unknown uniqueID. Many flag and sort methods dereference the result
	/// without checking it.
	/// </summary>
	public static userMonsterData GetUserMonsterDataByUnique(int uniqueID)
	{
		if (masterDataManager.Instance.userMonster.monsterDataList.ContainsKey(uniqueID))
		{
			return (masterDataManager.Instance.userMonster.monsterDataList[uniqueID]);
		}
		return (null);
	}

	/// <summary>
	/// Returns null, with a warning, for an unknown monster id. Most callers read fields straight
	/// off the result.
	/// </summary>
	public static MonsterParameter GetMonsterParamByMID(int mid)
	{
		if (!(Singleton<MonsterManager>.Instance.monsterParameter.ContainsKey(mid)))
		{
			Debug.LogWarning("MonsterManager SERIOUS ERROR_1313!!  Not Found Monster ID = " + mid);
			return (null);
		}
		return (Singleton<MonsterManager>.Instance.monsterParameter[mid]);
	}

	public static MonsterData GetMonsterDataByUnique(int uid)
	{
		for (int i = 0; i < Singleton<MonsterManager>.Instance.monsterData.Count; i++)
		{
			if ((Singleton<MonsterManager>.Instance.monsterData[i].uniqueID) == uid)
			{
				return (Singleton<MonsterManager>.Instance.monsterData[i]);
			}
		}
		return (null);
	}

	/// <summary>
	/// Thin wrappers over CalcMonster. SortMonsterData and the party totals call them with a
	/// monster id and level.
	/// </summary>
	public static int GetAttackBy(int mid, int lev)
	{
		// MonsterLab
		return CalcMonster.CalcAttack(mid, lev);
	}

	/// <summary>
	/// Always 0 and does not look at its arguments.
	/// </summary>
	public static int GetRecoverBy(int mid, int lev)
	{
		return 0;
	}

	public static int GetHPBy(int mid, int lev)
	{
		// MonsterLab
		return CalcMonster.CalcHp(mid, lev);
	}

	public static int GetMPBy(int mid, int lev)
	{
		// MonsterLab
		return CalcMonster.CalcMagic(mid, lev);
	}

	/// <summary>
	/// The argument order differs from GetEnhanceExp: selfId is the base monster, whose attribute
	/// is the baseAttr, and mid is the material.
	/// </summary>
	public static int GetEnhanceExp_EX(int selfId, int lev, int mid)
	{
		int exp = MonsterManager.GetEnhanceExp(mid, lev, GetMonsterParamByMID(selfId).attr);
		return (exp);
	}

	public static int GetLvExp(int mid, int lev)
	{
		// MonsterLab
		return CalcMonster.CalcExp(mid, lev);
	}

	public static bool GetLvMax(int mid, int lev)
	{
		// MonsterLab
		return CalcMonster.IsLevelMax(mid, lev);
	}

	/// <summary>
	/// baseAttr is the receiving unit's attribute. Callers in this class pass the base's attr.
	/// </summary>
	public static int GetEnhanceExp(int mid, int lev, int baseAttr)
	{
		// MonsterLab
		monsterMasterData data = masterDataManager.Instance.getMonsterMasterData(mid);
		return CalcMonster.CalcExpForFeed(data, lev, baseAttr);
	}

	public static int GetEnhancePrice(int mid, int lev)
	{
		// MonsterLab
		return CalcMonster.CalcGoldForFeed(mid, lev);
	}

	public static int GetEvolutionPrice(int mid, int lev)
	{
		// MonsterLab
		return CalcMonster.CalcGoldForEvolution(mid, lev);
	}

	public static int GetFusionPrice(int mid, int lev, int partnerMid, int partnerLv)
	{
		// MonsterLab
		return CalcMonster.CalcGoldForFusion(mid, lev, partnerMid, partnerLv);
	}

	public static int GetMonsterPrice(int mid, int lev)
	{
		// MonsterLab
		return CalcMonster.CalcGoldForSell(mid, lev);
	}

	/// <summary>
	/// Returns an empty string when the skill id is not in master data.
	/// </summary>
	public static string GetAutoSkillName(int skillId)
	{
		autoSkillMasterData m = masterDataManager.Instance.getAutoSkillMasterData(skillId);
		if (m != null)
		{
			return (m.SkillName);
		}
		return (string.Empty);
	}

	/// <summary>
	/// isNGUI picks NGUI or TextMesh colour markup for keywords. An unknown id returns a fixed
	/// fallback text.
	/// </summary>
	public static string GetAutoSkillExplain(int skillId, bool isNGUI = false)
	{
		autoSkillMasterData m = masterDataManager.Instance.getAutoSkillMasterData(skillId);
		if (m != null)
		{
			if (isNGUI) {
				return (Misc.AdjustKeywardColorForNgui (m.SkillDiscription, "FF0000"));
			} else {
				return (Misc.AdjustKeywardColorForTextMesh (m.SkillDiscription, "FF0000"));
			}
		}
		return ("スキルなし");
	}

	public static string GetAutoSkillShortExplain(int skillId, bool isNGUI = false)
	{
		autoSkillMasterData m = masterDataManager.Instance.getAutoSkillMasterData(skillId);
		if (m != null)
		{
			if (isNGUI) {
				return (Misc.AdjustKeywardColorForNgui (m.ShortDiscription, "FF0000"));
			} else {
				return (Misc.AdjustKeywardColorForTextMesh (m.ShortDiscription, "FF0000"));
			}
		}
		return ("スキルなし");
	}

	public static string GetActionSkillName(int skillId)
	{
		actionSkillMasterData m = masterDataManager.Instance.getActionSkillMasterData(skillId);
		if (m != null)
		{
			return (m.SkillName);
		}
		return (string.Empty);
	}

	public static string GetActionSkillExplain(int skillId, bool isNGUI = false)
	{
		actionSkillMasterData m = masterDataManager.Instance.getActionSkillMasterData(skillId);
		if (m != null)
		{
			if (isNGUI) {
				return (Misc.AdjustKeywardColorForNgui(m.SkillDiscription, "FF0000"));
			} else {
				return (Misc.AdjustKeywardColorForTextMesh(m.SkillDiscription, "FF0000"));
			}
		}
		return ("スキルなし");
	}

	public static string GetActionSkillShortExplain(int skillId, bool isNGUI = false)
	{
		actionSkillMasterData m = masterDataManager.Instance.getActionSkillMasterData(skillId);
		if (m != null)
		{
			if (isNGUI) {
				return (Misc.AdjustKeywardColorForNgui(m.ShortDiscription, "FF0000"));
			} else {
				return (Misc.AdjustKeywardColorForTextMesh(m.ShortDiscription, "FF0000"));
			}
		}
		return ("スキルなし");
	}

	/// <summary>
	/// Puzzle skills use a different fallback text from the auto and action skill lookups.
	/// </summary>
	public static string GetPuzzleSkillName(int skillId)
	{
		puzzleSkillMasterData m = masterDataManager.Instance.getPuzzleSkillMasterData(skillId);
		if (m != null)
		{
			return (m.SkillName);
		}
		return (string.Empty);
	}

	public static string GetPuzzleSkillExplain(int skillId, bool isNGUI = false)
	{
		puzzleSkillMasterData m = masterDataManager.Instance.getPuzzleSkillMasterData(skillId);
		if (m != null)
		{
			if (isNGUI) {
				return (Misc.AdjustKeywardColorForNgui(m.SkillDescription, "FF0000"));
			} else {
				return (Misc.AdjustKeywardColorForTextMesh(m.SkillDescription, "FF0000"));
			}
		}
		return ("アビリティなし");
	}

	public static string GetPuzzleSkillShortExplain(int skillId, bool isNGUI = false)
	{
		puzzleSkillMasterData m = masterDataManager.Instance.getPuzzleSkillMasterData(skillId);
		if (m != null)
		{
			if (isNGUI) {
				return (Misc.AdjustKeywardColorForNgui(m.ShortDescription, "FF0000"));
			} else {
				return (Misc.AdjustKeywardColorForTextMesh(m.ShortDescription, "FF0000"));
			}
		}
		return ("アビリティなし");
	}

	/// <summary>
	/// Leader skills read the auto-skill master data.
	/// </summary>
	public static string GetLeaderSkillName(int skillId)
	{
		return (GetAutoSkillName(skillId));
	}

	public static string GetLeaderSkillExplain(int skillId)
	{
		return (GetAutoSkillExplain(skillId));
	}





	/// <summary>
	/// Plain skill names come from the action skill data.
	/// </summary>
	public static string GetSkillName(int skillId)
	{
		return (GetActionSkillName(skillId));
	}

	public static string GetSkillExplain(int skillId)
	{
		return (GetActionSkillExplain(skillId));
	}



	/// <summary>
	/// The box counts as full when it has no room for even one more unit.
	/// </summary>
	public static bool CheckMonsterUnitMax()
	{
		return (!CheckMonsterUnitFreeSpace(1));
	}

	/// <summary>
	/// Free space means CheckData reports no error for adding num units.
	/// </summary>
	public static bool CheckMonsterUnitFreeSpace(int num)
	{
		CheckDataErrorItem err = CheckData.CheckMonsterLimitFree(num);
		return (err == null);
	}

	/// <summary>
	/// Passes through to CheckData. This class tests the result for 0 and for 2.
	/// </summary>
	public static int CheckEvolutionMaterial(int uid)
	{
		return (CheckData.CheckEvolutionMaterial(uid));
	}

	public static int CheckNikotamaPartnerMonster(int uid)
	{
		return (CheckData.CheckNikotamaPartnerMonster(uid));
	}

	/// <summary>
	/// Rebuilds the parameter table from master data before the unit sync, because
	/// UpdateMonsterData and party building look up parameters by monsterId. HideIcon then parks
	/// every icon off screen.
	/// </summary>
	public void setMonsterManagerData()
	{
		// Cleared rather than replaced, so a reference taken from GetMonsterParameterS stays the
		// same object.
		monsterParameter.Clear();

		Dictionary<int, monsterMasterData> list = masterDataManager.Instance.monsterMasterDataList;
		foreach(KeyValuePair<int, monsterMasterData> entry in list) {
			// Add throws if two master entries share a MonsterId.
			monsterParameter.Add(entry.Value.MonsterId, new MonsterParameter(entry.Value.MonsterId));
		}

		UpdateMonsterData();
		UpdateMonsterParty();

		HideIcon();
	}

	/// <summary>
	/// Returns the live list, not a copy.
	/// </summary>
	public static List<MonsterShakeUserData> GetShakeUser()
	{
		return (shakeUserList);
	}

	public void updateShakeUserData ()
	{
		shakeUserList.Clear ();

		Debug.Log("USERDATA============="+masterDataManager.Instance.shakeData.shakeMonsterUserListItems.Length);
		// Each leader gets the row index as uniqueID. Stats are derived from the index: attack =
		// index*100, hp = index*50, exp = index.
		for (int index0 = 0; index0 < masterDataManager.Instance.shakeData.shakeMonsterUserListItems.Length; ++index0) {
			MonsterData testLeader = new MonsterData ();
			testLeader.attack = index0 * 100;
			testLeader.hp = index0 * 50;
			testLeader.exp = index0;
			testLeader.uniqueID = index0;
			testLeader.monsterId = masterDataManager.Instance.shakeData.shakeMonsterUserListItems [index0].LeaderMonsterId;
			MonsterShakeUserData temp = new MonsterShakeUserData ();
			// The row's UserId goes on the wrapper, while the leader's uniqueID is the row index.
			// SetAllMonsterShakeUserDatas therefore keys by row.
			temp.uniqueID = masterDataManager.Instance.shakeData.shakeMonsterUserListItems [index0].UserId;
			temp.userLeader = testLeader;
			temp.userName = masterDataManager.Instance.shakeData.shakeMonsterUserListItems [index0].UserName;
			shakeUserList.Add (temp);
		}
	}

	/// <summary>
	/// Fills ten fixed rows: monster ids 1 to 10, userLv equal to index times 10, and names built
	/// from the index.
	/// </summary>
	public void setDebugShakeUserData()
	{
	        shakeUserList.Clear ();
	        for (int index0 = 0; 10 > index0; ++index0) {
		        MonsterData testLeader = new MonsterData ();
		        testLeader.attack = index0 * 100;
		        testLeader.hp = index0 * 50;
		        testLeader.exp = index0;
		        testLeader.uniqueID = index0;
		        testLeader.monsterId = index0 + 1;
		        MonsterShakeUserData temp = new MonsterShakeUserData ();
		        temp.uniqueID = index0;
		        temp.userLeader = testLeader;
		        temp.userName = "userName" + index0.ToString ();
		        temp.userLv = index0 * 10;
		        shakeUserList.Add (temp);
	        }
	}

	/// <summary>
	/// Gives the same count as GetHasMonsterListByID(mid).Count, logging each match.
	/// </summary>
	public static int GetMonsterCountByID(int mid)
	{
		int count = 0;
		for (int i = 0; i < Singleton<MonsterManager>.Instance.monsterData.Count; i++)
		{
			if((Singleton<MonsterManager>.Instance.monsterData[i].monsterId) == mid)
			{
				Debug.Log ("CHECK : "+Singleton<MonsterManager>.Instance.monsterData[i].monsterId + " / " + mid);
				count += 1;
			}
		}
		return (count);
	}

	public static Texture SetMonsterIconTexture(Material ToMat, int FromMid)
	{
		// Pads the id to four digits, so id 7 loads MonsterIcon_0007. This matches the D4 names
		// used elsewhere.
		string tPath = string.Format("Images/MonsterIcons/MonsterIcon_{0:0000}", FromMid);

		Texture ret = AssetManager.LoadTexture (tPath, 1, 1, TextureFormat.RGBA4444, false, false);
		// The texture is returned even when no material is given.
		if (null != ret && null != ToMat)
		{
			ToMat.mainTexture = ret;
		}
		return (ret);
	}

	/// <summary>
	/// Same loading as SetMonsterIconTexture, but from the quest monster image folder.
	/// </summary>
	public static Texture SetMonsterTexture(Material ToMat, int FromMid)
	{
		string tPath = string.Format("Images/QuestMonster/monster_{0:0000}", FromMid);

		Texture ret = AssetManager.LoadTexture (tPath, 1, 1, TextureFormat.RGBA4444, false, false);
		if (null != ret && null != ToMat)
		{
			ToMat.mainTexture = ret;
		}
		return (ret);
	}

	/// <summary>
	/// Chooses sort code 7 (sell first) when any owned unit has the sell race, and 17 (price)
	/// otherwise.
	/// </summary>
	public static int SellSortBehavior()
	{
		foreach (MonsterData d in Singleton<MonsterManager>.Instance.monsterData)
		{
			// Stops at the first sell-race unit. An empty unit list gives 17.
			MonsterParameter m = GetMonsterParamByMID (d.monsterId);
			// 売却対象
			if (m.race == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SALE)
			{
				return (7);
			}
		}
		return (17);
	}

}
