/*
 * Adds a transparent second pass of a skinned hair mesh. On Awake, or on any later call, it builds
 * a child object with a new SkinnedMeshRenderer that shares the hair's mesh, bones and root bone
 * but uses transparentShader with shadows off. Both renderers get the same _Cutoff value.
 * StartDissolve removes the clone and turns the component off.
 */
using UnityEngine;

public class HairTransparentRenderer : MonoBehaviour
{
	public Shader transparentShader;
	public float cutoff = 1f;
	GameObject trans_hair;
	bool isDissolve;
	
	void Awake()
	{
		UpdateHairTransparentRenderer();
	}
	
	public void UpdateHairTransparentRenderer()
	{
		// Destroying the previous clone first stops repeated calls from stacking several
		// transparent copies.
		if(trans_hair != null)
		{
			Destroy(trans_hair.GetComponent<SkinnedMeshRenderer>().sharedMaterial);
			Destroy(trans_hair);
			trans_hair = null;
		}
		SkinnedMeshRenderer hair_smr = GetComponent<SkinnedMeshRenderer>();
		// Without a skinned renderer on this object, no clone is made and the cutoff is left
		// unchanged.
		if(hair_smr == null) return;
		
		hair_smr.material.SetFloat("_Cutoff", cutoff);
		
		GameObject hair_clone = new GameObject(name+"(Transparent)");
		hair_clone.layer = gameObject.layer;
		hair_clone.tag = gameObject.tag;
		hair_clone.transform.SetParent(transform);
		hair_clone.transform.localPosition = transform.localPosition;
		hair_clone.transform.localEulerAngles = transform.localEulerAngles;
		hair_clone.transform.localScale = transform.localScale;
		trans_hair = hair_clone;
		
		SkinnedMeshRenderer clone_smr = (SkinnedMeshRenderer)hair_clone.AddComponent(typeof(SkinnedMeshRenderer));
		clone_smr.material = hair_smr.sharedMaterial;
		clone_smr.material.shader = transparentShader;
		clone_smr.sharedMesh = hair_smr.sharedMesh;
		clone_smr.rootBone = hair_smr.rootBone;
		clone_smr.bones = hair_smr.bones;
		clone_smr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		clone_smr.receiveShadows = false;
		clone_smr.useLightProbes = hair_smr.useLightProbes;
		clone_smr.reflectionProbeUsage = hair_smr.reflectionProbeUsage;
		clone_smr.quality = hair_smr.quality;
		
		clone_smr.material.SetFloat("_Cutoff", cutoff);
	}
	
	public void StartDissolve()
	{
		isDissolve = true;
		
		if(trans_hair != null)
			Destroy(trans_hair.GetComponent<SkinnedMeshRenderer>().sharedMaterial);
		DestroyObject(trans_hair);
		
		this.enabled = false;
	}
}
