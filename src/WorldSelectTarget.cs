/*
 * Spawns a name plate prefab at this object's position and rotation and parents it here. It then
 * hands the plate's WorldSelectTargetNamePlate component the target object, message name,
 * parameter string and the two name colour arrays set in the inspector.
 */
using UnityEngine;

public class WorldSelectTarget : MonoBehaviour {
	// WorldNamePlate!
	public GameObject	NamePlatePrefab; // WorldNamePlate
	private GameObject	SpawnedNamePlate;
	private WorldSelectTargetNamePlate NamePlate;
	
	[SerializeField]
	// 選択したらFunctionNameを送るGameObject
	private GameObject TargetGameObject;
	[SerializeField]
	// 選択したらGameObjectに送るメッセージ
	private string FunctionName;
	[SerializeField]
	// パラメータwstetParam用
	private string SendParam;

	[SerializeField]
	// ワールド名フォントの色
	private Color[] StageNameTopColor;
	[SerializeField]
	// ワールド名フォントの色
	private Color[] StageNameBotColor;

	private	bool	isAsyncInit;
	// Use this for initialization
	void Start () {
		isAsyncInit = false;
		SpawnedNamePlate = (GameObject)Instantiate(NamePlatePrefab, this.transform.position, this.transform.rotation);
		SpawnedNamePlate.transform.parent = this.transform;
		SpawnedNamePlate.SetActive(true);

		UpdateNamePlate();
	}

	void UpdateNamePlate()
	{
		if (SpawnedNamePlate != null)
		{
			NamePlate = SpawnedNamePlate.GetComponent<WorldSelectTargetNamePlate>();
			// The call runs before the new plate's own Start, which Unity defers until later. The
			// prefab must carry a WorldSelectTargetNamePlate, because GetComponent otherwise
			// returns null here.
			NamePlate.SetSendParam(TargetGameObject, FunctionName, SendParam, StageNameTopColor, StageNameBotColor);
			isAsyncInit = true;
		}
	}
}
