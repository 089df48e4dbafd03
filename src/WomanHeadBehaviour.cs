/*
 * The woman's-head ghost that may wait behind a door the player opens. DoorBehaviour.OnTouched calls
 * OnPlayerOpenTheDoor after opening: if this object is active, the cool-down
 * (Global.playerInfo.womanHeadCooltime, saved with the game) has run out and a roll under
 * appearRate passes, the head is shown on the far side of the door from the player, facing the
 * player, with appearSound; the encounter is recorded and the head hides again after showTime. The
 * cool-down then starts again from coolTime and counts down while the head is hidden.
 */
using UnityEngine;
using System.Collections;

public class WomanHeadBehaviour : MonoBehaviour
{
	public GameObject head;
	public float coolTime = 10.0f;
	[Range(0.0f, 1.0f)]
	public float appearRate = 0.3f;
	public float distance = 1.0f;
	public float showTime = 2.0f;
	public string appearSound = string.Empty;

	public bool isAppeared { get; private set; }

	void Awake()
	{
		if (head != null)
			head.SetActive(false);
	}

	void OnDisable()
	{
		isAppeared = false;
		if (head != null)
			head.SetActive(false);
	}

	void Update()
	{
		if (!isAppeared && Global.playerInfo.womanHeadCooltime > 0.0f)
			Global.playerInfo.womanHeadCooltime = Mathf.Max(0.0f, Global.playerInfo.womanHeadCooltime - Time.deltaTime);
	}

	public void OnPlayerOpenTheDoor(DoorBehaviour door)
	{
		if (!isActiveAndEnabled || isAppeared || door == null)
			return;
		if (Global.playerInfo.womanHeadCooltime > 0.0f)
			return;
		if (Random.value >= appearRate)
			return;

		Vector3 playerPosition = GameManager.instance.player.transform.position;
		Vector3 doorPosition = door.transform.position;
		Vector3 forward = door.transform.forward;
		float side = Vector3.Dot(forward, playerPosition - doorPosition) > 0.0f ? -1.0f : 1.0f;

		transform.position = doorPosition + forward * (side * distance);
		Vector3 look = playerPosition - transform.position;
		look.y = 0.0f;
		if (look.sqrMagnitude > 0.0001f)
			transform.rotation = Quaternion.LookRotation(look);

		StartCoroutine(CoroutineAppear());
	}

	IEnumerator CoroutineAppear()
	{
		isAppeared = true;
		if (head != null)
			head.SetActive(true);
		if (!string.IsNullOrEmpty(appearSound))
			Global.soundManager.PlayAudioSFX(appearSound, name, transform.position);
		Global.playerInfo.EncounterGhost(GhostType.Ghost_WomanHead);

		yield return new WaitForSeconds(showTime);

		if (head != null)
			head.SetActive(false);
		Global.playerInfo.womanHeadCooltime = coolTime;
		isAppeared = false;
	}
}
