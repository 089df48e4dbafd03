/*
 * Each frame, checks whether the player stands inside the front or the back volume. Inside one, it
 * sets the animator's CarriedBlend (0 for front, 1 for back) and shows the icon. It enables the
 * binding box and freezes the companion's controller only while the player faces the volume's
 * forward direction. Outside both volumes, the binding box and the icon are turned off.
 */
using UnityEngine;

public class SoyoungCarrierArea : MonoBehaviour 
{
	public Collider frontCollider;
	public Collider backCollider;
	public BoxCollider bindSoyoung;
	public GameObject icon;

	public float checkAngle = 0.995f;

	void Update () 
	{
		if ( GameManager.instance == null || GameManager.instance.player == null )
			return;

		if ( frontCollider.bounds.Contains( GameManager.instance.player.transform.position ) )
		{
			Check( frontCollider );
			GameManager.instance.player.animator.SetFloat( "CarriedBlend", 0.0f );
		}
		else if ( backCollider.bounds.Contains( GameManager.instance.player.transform.position ) )
		{
			Check( backCollider );
			GameManager.instance.player.animator.SetFloat( "CarriedBlend", 1.0f );
		}
		else 
		{
			if ( bindSoyoung.enabled && GameManager.instance.soYoung )
				GameManager.instance.soYoung.charController.enabled = true;
			bindSoyoung.enabled = false;
			icon.SetActive( false );
		}
	}

	void Check( Collider collider )
	{
		// Neither flattened vector is renormalised, so any pitch shrinks the dot product and makes
		// the 0.995 test stricter.
		Vector3 dir = collider.transform.forward;
		dir.y = 0;

		Vector3 dir1 = GameManager.instance.player.transform.forward;
		dir1.y = 0;
		
		float dot = Vector3.Dot( dir, dir1 );
		
		if ( dot > checkAngle )
		{
			bindSoyoung.enabled = true;
			GameManager.instance.soYoung.charController.enabled = false;
		}
		else
		{
			bindSoyoung.enabled = false;
			GameManager.instance.soYoung.charController.enabled = true;
		}
		
		icon.SetActive( true );
	}

	void OnDisable()
	{
		// Restores the companion's controller so disabling this area can't leave it frozen.
		if ( GameManager.instance && GameManager.instance.soYoung )
			GameManager.instance.soYoung.charController.enabled = true;
	}
}
