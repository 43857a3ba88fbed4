using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIColosseumShakeSelectPanel : GUISelectPanelParts
{
	public enum StartType
	{
		Top = 0,
		Center = 1,
		Bottom = 2
	}

	private float startPosY;

	private float lastHeight;

	private GameObject _TopBorder;

	private GameObject _BottomBorder;

	private float _ListHalfSize;

	[SerializeField]
	private StartType _StartPoint;

	public bool initLocation { get; set; }

	public GameObject TopBorder
	{
		set
		{
			_TopBorder = value;
		}
	}

	public GameObject BottomBorder
	{
		set
		{
			_BottomBorder = value;
		}
	}

	protected override void Awake()
	{
		base.Awake();
	}

	public void AllBuild(List<userFriendData> datas)
	{
		AllBuild((Action<GameObject, int>)null, datas);
	}

	/// <summary>
	/// Rows are laid out top to bottom at a pitch of collider height plus margin. The list is
	/// centred on the panel's origin.
	/// </summary>
	public void AllBuild(Action<GameObject, int> act, List<userFriendData> datas)
	{
		InitBuid();
		partsCount = datas.Count;
		if (selectCollider != null)
		{
			float num = selectCollider.height + verticalMargin;
			float num2 = (float)partsCount * num + verticalBorder * 2f;
			float num3 = num2 / 2f - verticalBorder - num / 2f;
			startPosY = num3 + num / 2f + verticalBorder;
			int num4 = 0;
			foreach (userFriendData data in datas)
			{
				GameObject gameObject = AddBuidPart(false);
				gameObject.name = data.UserName + " (" + num4 + ")";
				num4++;
				gameObject.transform.localPosition = new Vector3(0f, num3, -5f);
				if (act != null)
				{
					// The index passed to act is 1-based, because num4 was incremented first.
					act(gameObject, num4);
				}
				num3 -= num;
			}
			height = num2;
			listViewRect = boundingRect;
			// InitMinMaxLocation reads height and _ListHalfSize, so both must be set before it
			// runs.
			_ListHalfSize = num2 / 2f;
			InitMinMaxLocation();
			SetupPanelStartPosition();
			UpdateColliderArea();
		}
	}

	private void UpdateColliderArea()
	{
		BoxCollider component = GetComponent<BoxCollider>();
		if (component != null)
		{
			Vector3 size = component.size;
			// The collider height is the full list height plus a fixed 1000.
			size.y = _ListHalfSize * 2f + 1000f;
			component.size = size;
		}
	}

	/// <summary>
	/// Center leaves SelectLoc at 0.
	/// </summary>
	private void SetupPanelStartPosition()
	{
		float num = 0f;
		if (_StartPoint == StartType.Bottom)
		{
			num = maxLocate;
		}
		if (_StartPoint == StartType.Top)
		{
			num = minLocate;
		}
		SelectLoc = num;
	}

	/// <summary>
	/// Limits use the inner edges of the borders, or the screen half-heights if no BoxCollider is
	/// found.
	/// </summary>
	private void InitMinMaxLocation()
	{
		float num = 0f;
		float num2 = 0f;
		float num3 = 0f;
		BoxCollider boxCollider = null;
		if (_BottomBorder != null)
		{
			boxCollider = (_BottomBorder.collider as BoxCollider);
		}
		if (boxCollider != null)
		{
			num2 = _BottomBorder.transform.position.y + boxCollider.extents.y;
		}
		else
		{
			num2 = (float)Screen.height / 2f * -1f;
		}
		boxCollider = null;
		if (_TopBorder != null)
		{
			boxCollider = (_TopBorder.collider as BoxCollider);
		}
		if (boxCollider != null)
		{
			num3 = _TopBorder.transform.position.y - boxCollider.extents.y;
		}
		else
		{
			num3 = (float)Screen.height / 2f;
		}
		num = num3 - num2;
		// A list shorter than the gap gets min and max 0.01 apart, which blocks scrolling.
		if (height < num)
		{
			if (_StartPoint == StartType.Top)
			{
				minLocate = num2 - _ListHalfSize + num;
			}
			if (_StartPoint == StartType.Bottom)
			{
				minLocate = num3 + _ListHalfSize - num;
			}
			maxLocate = minLocate + 0.01f;
		}
		else
		{
			// The range equals the amount by which the list overflows the gap between the borders.
			minLocate = num2 - _ListHalfSize + num;
			maxLocate = num3 + _ListHalfSize - num;
		}
	}
}
