/*
 * What CostumeManager keeps of one loaded costume so that it can be drawn after its bundle is
 * unloaded: for each SkinnedMeshRenderer of the costume prefab, its shared mesh and material, the
 * names of its bones and root bone (to be found again on the wearing character) and its local
 * bounds. LeeHeeMin's costumes are kept twice: from the prefab and from its "_NoBag" twin, whose
 * entry has haveBag set (GetRenderInfoNobag finds it by that flag). Clear drops the render data
 * but keeps costumeID and haveBag; costumeID is still read after it to unload the bundle.
 */
using System.Collections.Generic;
using UnityEngine;

public class CostumeRenderInfo
{
	public int costumeID;
	public bool haveBag;

	/// <summary> One entry per renderer, in the order of the prefab's renderers. </summary>
	public Mesh[] meshes;
	public Material[] materials;
	public List<string[]> bones;
	public string[] rootBones;
	public Bounds[] localBounds;

	public void Clear()
	{
		meshes = null;
		materials = null;
		bones = null;
		rootBones = null;
		localBounds = null;
	}
}
