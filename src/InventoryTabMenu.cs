/*
 * Row of tabs moved by left/right or shoulder input; it highlights the selected tab, remembers the
 * previous one, and invokes selectCallback only for moves made by input.
 */
using UnityEngine;

using UnityEngine.UI;

public class InventoryTabMenu : MonoBehaviour
{
	public GraphicStateTransition[] tabs;
	
	private int m_SelectIndex;
	private int m_PrevSelectIndex;
	
	public TabEvent selectCallback;
	
	private bool m_IsLock = false;
	
	public string selectAudioName = "SFX_UI_Select";
	
	public int SelectIndex
	{
		get
		{
			return m_SelectIndex;
		}
		set
		{
			// The old index is recorded before the change, so listeners can read the tab being
			// left; setting the index from code repaints the tabs without invoking selectCallback.
			PrevSelectIndex = m_SelectIndex;
			m_SelectIndex = value;
			UpdateTab();
		}
	}

	public int PrevSelectIndex
	{
		get
		{
			return m_PrevSelectIndex;
		}
		set
		{
			m_PrevSelectIndex = value;
		}
	}
	
	public bool IsLock
	{
		get
		{
			return m_IsLock;
		}
		set
		{
			m_IsLock = value;
		}
	}

	#region Unity Methods
	
	void OnEnable()
	{
		for(int i=0; i<tabs.Length; ++i)
		{
			// On enable the tabs are repainted with the flag set to true; UpdateTab passes false.
			if(i == SelectIndex) tabs[i].DoStateTransition(GraphicStateTransition.SelectionState.Pressed, true);
			else tabs[i].DoStateTransition(GraphicStateTransition.SelectionState.Normal, true);
		}
	}
	
	private void UpdateTab()
	{
		for(int i=0; i<tabs.Length; ++i)
		{
			if(i == SelectIndex) tabs[i].DoStateTransition(GraphicStateTransition.SelectionState.Pressed, false);
			else tabs[i].DoStateTransition(GraphicStateTransition.SelectionState.Normal, false);
		}
	}
	
	void OnDisable()
	{
		// The lock is cleared on disable, so it never carries over to the next time the menu is
		// shown.
		m_IsLock = false;
	}
	
	#endregion

	#region Event Methods
	
	private void OnInputEvent(InputEventMessage msg)
	{
		switch(msg.type)
		{
			case InputEventType.Left:
			case InputEventType.ShoulderL1:
				MoveLeftTab();
			break;
				
			case InputEventType.Right:
			case InputEventType.ShoulderR1:
				MoveRightTab();
			break;
		}
	}

	private void MoveLeftTab()
	{
		if(m_IsLock) return;
		
		int index = SelectIndex - 1;
		// Moving stops at an inactive neighbour rather than skipping over it; at index 0 the move
		// is rejected.
		if(-1 < index && tabs[index].gameObject.activeSelf)
		{
			CommonUtil.SafePlayAudioUI(selectAudioName);
			
			SelectIndex = index;
			
			if(selectCallback != null) selectCallback.Invoke(SelectIndex);
		}
	}
	
	private void MoveRightTab()
	{
		if(m_IsLock) return;
		
		int index = SelectIndex + 1;
		if(index < tabs.Length && tabs[index].gameObject.activeSelf)
		{
			CommonUtil.SafePlayAudioUI(selectAudioName);
			
			SelectIndex = index;
			
			if(selectCallback != null) selectCallback.Invoke(SelectIndex);
		}
	}
	
	#endregion
}
