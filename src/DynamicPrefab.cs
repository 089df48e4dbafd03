/*
 * Keeps a bundle type and prefab name as an asset, so the prefab is loaded from its bundle only
 * when asked for.
 */
using UnityEngine;

public class DynamicPrefab : ScriptableObject 
{
	public ResourceLoader.ASSETBUNDLE	m_eBundleType;
	public string 						m_PrefabName;
	
	public void SetPrefab(ResourceLoader.ASSETBUNDLE kBundleType, string kPrefabName)
	{
		m_eBundleType 	= kBundleType;
		m_PrefabName 	= kPrefabName;
	}
	
	public GameObject LoadDynamicPrefab()
	{
		// A null or empty name returns null without calling the loader.
		if (string.IsNullOrEmpty(m_PrefabName)) return null;
		
		return ResourceLoader.Instance.Load<GameObject>(m_eBundleType, m_PrefabName);
	}
}
