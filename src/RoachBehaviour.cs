/*
 * Moves the object randomly across the flat surface it rests on. Start picks one of six
 * axis-aligned normals and fixes the position along that axis. A once-per-second check runs the
 * movement and stomp coroutines only while the object is rendered and the player is in the given
 * zone. A stomp plays a sound, then returns the roach to center after three seconds.
 */
using System.Collections;
using UnityEngine;



public class RoachBehaviour:MonoBehaviour
{


	

	
	static readonly Vector3[] normalDirs = { Vector3.up, -Vector3.up, Vector3.forward, -Vector3.forward, Vector3.right, -Vector3.right };
	public LayerMask layerMask = -1;
	const float speed = 0.7f;
	public ZoneTriggerBehaviour zone;
	Renderer renderer_;
	int normal;
	bool awaked;
	public string killSound;
	public bool deadable;
	Vector3 center = Vector3.zero;



	void Awake()
	{
		renderer_ = GetComponent<Renderer>();
		center = transform.position;
	}



	void Start()
	{
		//上向きに近い法線方向からレイを飛ばして、当たった面の法線を取る感じ。
		for (int i = 0; i < normalDirs.Length; i++)
		{
			// Only directions whose dot product with the object's up vector is at least 0.9 are
			// tried; if none hits, normal stays 0 (world up).
			if (Vector3.Dot(normalDirs[i], transform.up) < 0.9f) continue;
			RaycastHit hit;
			// The ray starts 0.1 above the pivot and reaches 0.2 down, so only a surface within
			// 0.1 of the pivot counts.
			if (Physics.Raycast(transform.position + normalDirs[i] * 0.1f, -normalDirs[i], out hit, 0.2f, (int)layerMask))
			{
				normal = i;
				center = hit.point + normalDirs[normal] * 0.01f;
				break;
			}
		}
		//法線を向かせる。
		transform.rotation = Quaternion.LookRotation(transform.forward, normalDirs[normal]);

		InvokeRepeating("InvokeUpdateVisible", 0.1f, 1.0f);
	}

	void InvokeUpdateVisible()
	{
		if (GameManager.isLoadingComplete == false) return;

		if (gameObject.activeInHierarchy == false)
		{
			awaked = false;
			return;
		}

		var visible = renderer_.enabled && (zone == null || zone == GameManager.instance.player.zoneTrigger);

		// Coroutines start or stop only when visibility changes, so repeated ticks never start
		// duplicates.
		if (awaked != visible)
		{
			if (visible)
			{
				StartCoroutine("CoroutineUpdateAI");
				if (deadable) StartCoroutine("CoroutineCheckDead");
			}
			else
			{
				StopAllCoroutines();
			}
			awaked = visible;
		}
	}

	IEnumerator CoroutineUpdateAI()
	{
		yield return null;

		float time = 0.0f;
		while (true)
		{
			time = Mathf.Max(time - Time.deltaTime, 0.0f);
			if (time < Mathf.Epsilon)
			{
				//気まぐれで左右回転する。
				if(GameManager.instance.player.lighter.isOn && GameManager.instance.player.lighter.brightness > 0.5f)
				{}//明るいと戸惑う
				else
				{
					var wait = Random.Range(0.0f, 2.0f);
					if (wait > 0.1f) yield return new WaitForSeconds(wait);
				}
				this.transform.Rotate(Vector3.up, Random.Range(-45.0f, 45.0f), Space.Self);
				time = Random.Range(0.1f, 0.5f);
			}

			//壁にぶつかっていたら跳ね返す。
			RaycastHit hit;
			// The ray starts just behind the roach and reaches one frame's travel plus a small
			// margin.
			if (Physics.Raycast(transform.position - transform.forward * 0.01f, transform.forward, out hit, Time.deltaTime * speed + 0.02f, (int)layerMask))
			{
				// Mirrors forward about the hit normal (f - 2n(f·n)) and keeps the surface normal
				// as up.
				transform.rotation = Quaternion.LookRotation(transform.forward - 2.0f * hit.normal * Vector3.Dot(transform.forward, hit.normal), normalDirs[normal]);
			}

			var pos = transform.position + transform.forward * Time.deltaTime * speed;
			// Fixes the coordinate along the surface normal to center, so the roach stays on its
			// plane.
			switch (normal)
			{
				case 0:
				case 1:
					pos.y = center.y;
					break;
				case 2:
				case 3:
					pos.z = center.z;
					break;
				case 4:
				case 5:
					pos.x = center.x;
					break;
			}
			transform.position = pos;

			yield return null;
		}
	}

	IEnumerator CoroutineCheckDead()
	{
		yield return null;

		while (true)
		{
			//プレイヤーが近づいて死体処理反応
			if (GameManager.instance.player.isMoving)
			{
				// Squared distance below 0.01 means within 0.1 units.
				if ((GameManager.instance.player.transform.position - transform.position).sqrMagnitude < 0.1f * 0.1f)
				{
					awaked = false;
					// With awaked false, the restarted check later starts both coroutines again;
					// the break ends this one.
					CancelInvoke("InvokeUpdateVisible");
					StopCoroutine("CoroutineUpdateAI");
					if (killSound != null && killSound.Length != 0) Global.soundManager.PlayAudioBypass(killSound, string.Empty);
					yield return new WaitForSeconds(3);
					transform.position = center;	//もともといた場所に戻る
					InvokeRepeating("InvokeUpdateVisible", 0.1f, 1.0f);
					break;
				}
			}
			yield return null;
		}
	}
}
