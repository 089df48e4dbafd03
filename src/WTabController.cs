/*
 * Makes a row of WToggles act as tabs: at most one is on. selected is the index of the tab that is
 * on, -1 for none; setting it (or turning a tab on) switches the other tabs off and fires
 * onValueChanged, only when the selection really changes.
 */
using UnityEngine;

public class WTabController : MonoBehaviour
{
	public WToggle[] tabs;
	public TabEvent onValueChanged = new TabEvent();

	int mSelected = -1;

	public int selected
	{
		get { return mSelected; }
		set
		{
			if (value == mSelected) return;

			mSelected = value;
			for (int i = 0; i < tabs.Length; ++i)
			{
				if (tabs[i] != null) tabs[i].isOn = (i == value);
			}
			onValueChanged.Invoke(mSelected);
		}
	}

	void Awake()
	{
		for (int i = 0; i < tabs.Length; ++i)
		{
			int index = i;
			if (tabs[i] == null) continue;
			if (tabs[i].isOn && mSelected < 0) mSelected = i;
			tabs[i].onValueChanged.AddListener((bool on) =>
			{
				if (on) selected = index;
				else if (index == mSelected) selected = -1;
			});
		}
	}
}
