/*
 * Scrolling inventory list that pools its row objects and keeps the selected row in view.
 * CreateItem reuses a pooled row or instantiates the prefab. RemoveItem and Release return rows to
 * the pool. UpdateListPosition starts a short animated scroll that Update advances.
 * InitListPosition instead waits about 0.1s, then jumps to a stored offset and corrects it so the
 * selected row is visible. The animated scroll and the delayed jump share mLerpT, and each entry
 * point resets it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class InventoryList : MonoBehaviour
{
	public ScrollRect scrollRect;
	public RectTransform listContent;
	public GameObject listItemPrefab;
	public VerticalLayoutGroup verticalLayoutGroup;

	/// <summary>
	/// Rows in display order, so a position in this list is the index the other methods take.
	/// </summary>
	private List<InventoryListItem> mActiveItems;
	/// <summary>
	/// Pool of hidden rows, reused from the front.
	/// </summary>
	private List<InventoryListItem> mDeactiveItems;

	private Vector2 mStartPosition;
	private Vector2 mEndPosition;
	private float mLerpT;

	public float m_MoveDuration = 10.0f;
	private bool m_IsMoving = false;

	public float listHeight = 810.0f;
	private bool mIsDelaySetPosition;
	private Vector2 mDelaySetPosition = Vector2.zero;
	private int mSelectIndex;

	/// <summary>
	/// The pools are created in the constructor so they exist before any Unity callback runs.
	/// </summary>
	public InventoryList()
	{
		mActiveItems = new List<InventoryListItem>();
		mDeactiveItems = new List<InventoryListItem>();
	}

	private void OnDisable()
	{
		mLerpT = 0.0f;
		m_IsMoving = false;
		mIsDelaySetPosition = false;
	}

	private void Update()
	{
		if (m_IsMoving)
		{
			// With m_MoveDuration at 10 the scroll takes about 0.1s. It runs to 1.1 because
			// Vector2.Lerp clamps, so the final frames settle exactly on the end position.
			mLerpT += Time.unscaledDeltaTime * m_MoveDuration;

			scrollRect.content.anchoredPosition = Vector2.Lerp(mStartPosition, mEndPosition, mLerpT);

			if (mLerpT >= 1.1f)
				m_IsMoving = false;
		}

		if (mIsDelaySetPosition)
		{
			mLerpT += Time.unscaledDeltaTime;

			// The jump is held back about 0.1s, presumably so the layout has placed the rows
			// first.
			if (mLerpT > 0.1f)
			{
				scrollRect.StopMovement();
				scrollRect.content.anchoredPosition = mDelaySetPosition;

				Vector2 currPos = mActiveItems[mSelectIndex].GetComponent<RectTransform>().anchoredPosition;
				currPos.y = Mathf.Abs(currPos.y);

				Vector2 currSize = mActiveItems[mSelectIndex].GetComponent<RectTransform>().sizeDelta;
				if (currPos.y < scrollRect.content.anchoredPosition.y)
				{
					Vector2 pos = scrollRect.content.anchoredPosition;
					pos.y = currPos.y;
					scrollRect.content.anchoredPosition = pos;
				}
				else if (currPos.y + currSize.y > scrollRect.content.anchoredPosition.y + listHeight)
				{
					Vector2 pos = scrollRect.content.anchoredPosition;
					pos.y = (currPos.y + currSize.y) - listHeight + (currSize.y / 2);
					scrollRect.content.anchoredPosition = pos;
				}

				mLerpT = 0.0f;
				mIsDelaySetPosition = false;
			}
		}
	}

	public void ResetPosition()
	{
		m_IsMoving = false;
		scrollRect.StopMovement();
		listContent.anchoredPosition = Vector2.zero;
	}

	public void CreateItem(InventoryListItemData data)
	{
		InventoryListItem listItem = null;

		if (mDeactiveItems.Count == 0)
		{
			GameObject itemObj = (GameObject)Instantiate(listItemPrefab);
			// A new row's index is the active count at creation time and never changes afterwards,
			// even if earlier rows are removed.
			itemObj.name = "listItem_" + mActiveItems.Count;
			listItem = itemObj.GetComponent<InventoryListItem>();
			listItem.index = mActiveItems.Count;
			mActiveItems.Add(listItem);
			listItem.transform.SetParent(listContent, false);
		}
		else
		{
			// Reuses the oldest pooled row; after Release this is the lowest creation index, so
			// rows return in their original order.
			listItem = mDeactiveItems[0];
			mDeactiveItems.RemoveAt(0);
			mActiveItems.Add(listItem);
			listItem.gameObject.SetActive(true);
		}

		listItem.DoStateTransition(GraphicStateTransition.SelectionState.Normal, true);
		listItem.SetData(data);
	}

	public void RemoveItem(int index)
	{
		if (IsValidItem(index) == false) return;

		InventoryListItem removeItem = mActiveItems[index];
		removeItem.Clear();
		removeItem.Off();
		removeItem.gameObject.SetActive(false);
		// Removing shifts the positions of later rows down by one.
		mActiveItems.RemoveAt(index);
		mDeactiveItems.Add(removeItem);
	}

	public InventoryListItem GetListItem(int index)
	{
		if (IsValidItem(index))
			return mActiveItems[index];
		else
			return null;
	}

	public void Release()
	{
		for (int i = 0; i < mActiveItems.Count; i++)
		{
			InventoryListItem invenListItem = mActiveItems[i];
			invenListItem.Clear();
			invenListItem.Off();
			invenListItem.gameObject.SetActive(false);
			mDeactiveItems.Add(invenListItem);
		}

		mActiveItems.Clear();

		// Sorting the pool by creation index makes the next CreateItem calls reuse the rows in
		// their first order.
		mDeactiveItems.Sort(
			delegate(InventoryListItem listItemA, InventoryListItem listItemB)
			{
				if (listItemA.index > listItemB.index)
					return 1;
				else if (listItemA.index < listItemB.index)
					return -1;
				else
					return 0;
			});

		ResetPosition();
	}

	public int GetItemCount()
	{
		return mActiveItems.Count;
	}

	public bool IsValidItem(int index)
	{
		if (index > -1 && index < mActiveItems.Count)
			return true;

		return false;
	}

	public void UpdateListPosition(int index)
	{
		if (IsValidItem(index) == false) return;

		scrollRect.StopMovement();
		mSelectIndex = index;

		InventoryListItem listItem = mActiveItems[index];
		Vector2 currPos = listItem.GetComponent<RectTransform>().anchoredPosition;
		currPos.y = Mathf.Abs(currPos.y);

		Vector2 currSize = listItem.GetComponent<RectTransform>().sizeDelta;

		// Row y is made positive, matching content y, which grows as the list scrolls down. A row
		// above the view is scrolled to the top edge.
		if (currPos.y < scrollRect.content.anchoredPosition.y)
		{
			mStartPosition = scrollRect.content.anchoredPosition;
			mEndPosition = scrollRect.content.anchoredPosition;
			mEndPosition.y = currPos.y;
			m_IsMoving = true;
			mLerpT = 0.0f;
		}
		else if (currPos.y + currSize.y > scrollRect.content.anchoredPosition.y + listHeight)
		{
			mStartPosition = scrollRect.content.anchoredPosition;
			mEndPosition = scrollRect.content.anchoredPosition;
			mEndPosition.y = (currPos.y + currSize.y) - listHeight + (currSize.y / 2);
			m_IsMoving = true;
			mLerpT = 0.0f;
		}
	}

	public void InitListPosition(int index, Vector2 targetPosition)
	{
		// Stops any animated scroll so it cannot advance the shared mLerpT while the delayed jump
		// counts down.
		m_IsMoving = false;

		if (IsValidItem(index) == false)
		{
			mIsDelaySetPosition = false;
			ResetPosition();
			return;
		}

		scrollRect.StopMovement();
		mLerpT = 0.0f;
		mSelectIndex = index;

		mIsDelaySetPosition = true;
		mDelaySetPosition = targetPosition;
	}

	public void SetSelectItem(int index)
	{
		if (IsValidItem(index) == false) return;

		mSelectIndex = index;

		for (int i = 0; i < mActiveItems.Count; i++)
		{
			if (i == index)
				mActiveItems[i].On();
			else
				mActiveItems[i].Off();
		}
	}
}
