/*
 * Fills up to five album icon slots from a list. Open entries get a monster icon built by
 * MonsterManager under the slot's transform; other entries show the deactivated overlay.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShakeMonsterAlbumIconMonster : MonoBehaviour
{
	[SerializeField]
	private Transform[] MonsterIconTransform = new Transform[5];
	[SerializeField]
	private GameObject[] MonsterIconBlank = new GameObject[5];
	[SerializeField]
	private GameObject[] MonsterIconDeactivate = new GameObject[5];

	private void Start()
	{
	}

	private void Update()
	{
	}
	
	public void SetInfo( List<ShakeMonsterAlbumListItem> items )
	{
		// Only the first five items are used, and slots past items.Count are left as they are;
		// each serialized array needs an entry for every slot used.
		for(int i = 0; i < items.Count && i < 5; i++ )
		{
			if( items[i].Status == ShakeMonsterAlbumListItem.STATUS.OPEN )
			{
				MonsterIconDeactivate[i].SetActive( false );
				MonsterIconBlank[i].SetActive( false );
				
				MonsterData monsterData = new MonsterData();
				monsterData.monsterId = items[i].MonsterId;
				monsterData = MonsterManager.CreateMonsterIcon(
					monsterData,
					MonsterIconTransform[i],
					true,
					true,
					true
				);
				// Places the icon slightly in front at z -1 and resets its scale to 1 after
				// attaching it to the slot.
				monsterData.MonsterPrefab.transform.localPosition = new Vector3( 0f, 0f, -1f );
				monsterData.MonsterPrefab.transform.parent = MonsterIconTransform[i].transform;
				monsterData.MonsterPrefab.transform.localScale = new Vector3( 1f, 1f, 1f );
			}
			else
			{
				MonsterIconDeactivate[i].SetActive( true );
				// The blank overlay is hidden in both branches; only the deactivated overlay
				// differs.
				MonsterIconBlank[i].SetActive( false );
			}
		}
	}
	
}
