/*
 * Shrinks a flashlight cone mesh when something is close in front of it and grows it back when the
 * way is clear. A coroutine sphere-casts forward each frame and eases the local scale toward a
 * size tied to the hit distance, or back to (1, 1, 1.5). OnEnable restarts the coroutine and
 * OnDisable stops it. SetActiveLight toggles every Light under the parent along with this mesh.
 */
using UnityEngine;
using System.Collections;

public class FlashLightSizeController : MonoBehaviour {

	Transform RootLight;
	Light[] FlashPointLight;
	MeshRenderer FlashMesh;
	/// <summary>
	/// Resting scale that the coroutine returns to when the cast hits nothing.
	/// </summary>
	Vector3 CurrentScale = Vector3.zero;
	// Use this for initialization
	void Start () {
		CurrentScale = new Vector3(1.0f, 1.0f, 1.5f);
		transform.localScale = CurrentScale;
		InitFlashLight();
	}

	void InitFlashLight()
	{
		RootLight		= transform.parent; 
		FlashPointLight	= RootLight.GetComponentsInChildren<Light>();
		FlashMesh		= GetComponent<MeshRenderer>();
	}

	public void SetActiveLight(bool a_Active)
	{
		if(FlashPointLight.Length > 0) {
			for(int i = 0 ; i < FlashPointLight.Length ; ++i) {
				if(FlashPointLight[i].enabled != a_Active)
					FlashPointLight[i].enabled = a_Active;
			}
		}

		if(FlashMesh)
		{
			if(FlashMesh.enabled != a_Active)
				FlashMesh.enabled = a_Active;
		}
	}

	public void OnEnable()
	{
		CurrentScale = new Vector3(1.0f, 1.0f, 1.5f);
		transform.localScale = CurrentScale;
		StartCoroutine("StartCast");
	}

	public void OnDisable()
	{
		StopCoroutine("StartCast");
	}

	/// <summary>
	/// A hit at distance 0.8 targets (0.8, 0.8, 0.8); a hit at 1.7 targets (1, 1, 1.5). Each frame
	/// moves fixedDeltaTime*5 of the remaining gap, which is 10% when fixedDeltaTime is 0.02.
	/// </summary>
	IEnumerator StartCast()
	{
		float Distance = 2.0f;
		float FristValue = 0.0f;
		float SecondValue = 0.0f;
		// OnEnable runs before Start, so the references set by InitFlashLight may not exist yet
		// when this starts.
		if(RootLight == null)
			RootLight = transform.parent;
		FlashPointLight = RootLight.GetComponentsInChildren<Light>();

		if(FlashMesh == null)
			FlashMesh = GetComponent<MeshRenderer>();

        CharacterController childOB = null;
		while(true)
		{
			RaycastHit hit;
			if(Physics.SphereCast(transform.position, 0.5f, transform.forward, out hit, Distance))
			{
                if (hit.collider != null) {
                    FristValue = Mathf.Clamp(hit.distance, 0.0f, 1.0f);
                    SecondValue = Mathf.Clamp(hit.distance, 0.0f, 1.5f);
                    if (hit.collider.transform.parent != null && 
                        hit.collider.transform.parent.name != null &&
                        hit.collider.transform.parent.name.Length > 0 &&
                        hit.collider.transform.parent.name.Equals("Actors")) {
                        // A hit on the holder's own character only delays one frame; the scaling
                        // below still runs afterward.
                        childOB = transform.GetComponentInParent<CharacterController>();
                        if (childOB && childOB.name.Equals(hit.collider.name)) {
                            yield return null;
                        }
                    }

                    // Hits on colliders whose names contain "handrail" leave the scale unchanged
                    // for that frame.
                    if (hit.collider.name != null && hit.collider.name.Length > 0 &&
                        !hit.collider.name.Contains("handrail"))
                        transform.localScale = Vector3.LerpUnclamped(transform.localScale, new Vector3(FristValue, FristValue, SecondValue), Time.fixedDeltaTime * 5f);
                }
			}
			else 
			{
				transform.localScale = Vector3.LerpUnclamped(transform.localScale, CurrentScale, Time.fixedDeltaTime * 5f);
			}
			yield return null;
		}
	}
}
