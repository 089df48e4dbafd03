/*
 * Ends the touch quick-time events. Each touch QTE (the button-mashing panel, the item drop
 * targets) is a child panel of this object and reports its outcome once decided through
 * complete_qte, with the swipe direction when a swipe decided it. The first report closes every
 * open panel and keeps the result and swipe; later reports of the same QTE (the mashing panel
 * reports every frame once decided) find no open panel and are ignored.
 */
using UnityEngine;

public class QteManager : Singleton<QteManager>
{
	public enum qte_swipe
	{
		swipe_none,
		swipe_left,
		swipe_right,
		swipe_up,
		swipe_down,
	}

	/// <summary> The outcome of the last touch QTE that ended. </summary>
	public bool result { get; private set; }

	public qte_swipe swipe { get; private set; }

	public void complete_qte(bool success, qte_swipe swipe)
	{
		bool running = false;
		foreach (Transform panel in transform)
		{
			if (panel.gameObject.activeSelf)
			{
				running = true;
				panel.gameObject.SetActive(false);
			}
		}
		if (!running)
			return;

		result = success;
		this.swipe = swipe;
		Utils.WDLogger.Log("Touch QTE " + (success ? "succeeded" : "failed") + " (" + swipe + ")");
	}
}
