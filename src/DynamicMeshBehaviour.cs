/*
 * Instantiates a prefab as a child of this object while the component is enabled and destroys that
 * copy when it is disabled. ReloadMesh does the work: it replaces any current copy, places it at
 * the set local position and rotation with unit scale, caches its Animator, and turns on light
 * probes and particle emission. mesh, animator and isMeshLoaded are always cleared together when
 * the copy is destroyed. Subclasses hook each stage through the virtual On methods, which run
 * after the base work.
 */
using UnityEngine;

public class DynamicMeshBehaviour : MonoBehaviour {
	
	public GameObject meshPrefab;
	public bool useLightProbe;
	public LightControllerBehaviour lightController;
	[HideInInspector]
	public bool changeTag;
	public Vector3 meshLocalRotation = Vector3.zero;
	public Vector3 meshLocalPosition = Vector3.zero;
	
    [HideInInspector]
    public GameObject mesh { get; protected set; }
    [HideInInspector]
    public Animator animator { get; protected set; }
    [HideInInspector]
    public bool isMeshLoaded { get; protected set; }
	
	void Awake() {
        mesh = null;
        animator = null;
        isMeshLoaded = false;
        OnAwake();
	}
	
	void OnEnable() {
		// The null check keeps a second enable from stacking copies; an instance passed in earlier
		// through ReloadMesh is kept.
		if(mesh == null && meshPrefab != null) {
			ReloadMesh(meshPrefab);
        }
        OnEnabled();
	}
	
	void OnDisable () {
		if(mesh != null) {
            Destroy(mesh);
            mesh = null;
            animator = null;
            isMeshLoaded = false;
		}
        OnDisabled();
	}
	
	public void ReloadMesh(GameObject meshObject) {
		if(mesh != null) {
			Destroy(mesh);
		    mesh = null;
            animator = null;
            isMeshLoaded = false;
		}

        if (meshObject != null) {
            mesh = Instantiate(meshObject) as GameObject;
            if(mesh != null) {
                if(changeTag)
                    mesh.tag = "Untagged";
                mesh.transform.parent = transform;
                mesh.transform.localPosition =  meshLocalPosition;
                mesh.transform.localRotation = Quaternion.Euler(meshLocalRotation);
                // Scale is reset so the copy takes on only this object's scale, whatever the
                // prefab's own root scale is.
                mesh.transform.localScale = Vector3.one;
                animator = mesh.GetComponent<Animator>();
                
                if(useLightProbe) {
                    // With no light controller, probes are always turned on; with one, only when
                    // its isTurnOnWithFlicking is true.
                    if(lightController == null || lightController.isTurnOnWithFlicking) {
                        Renderer[] meshes = mesh.GetComponentsInChildren<Renderer>();
                        for(int i=0;i<meshes.Length;i++){
                            meshes[i].useLightProbes = true;
                        }
                    }
                }
                ParticleSystem[] particles = mesh.GetComponentsInChildren<ParticleSystem>();
                for (int i = 0; i < particles.Length;i++ )
                {
                    particles[i].enableEmission = true;
                }
                
                isMeshLoaded = true;
            }
        }
        // This runs even when meshObject is null or instantiating it fails, so overrides should
        // check isMeshLoaded.
        OnReloadMesh();
	}
    public virtual void OnAwake() { }
    public virtual void OnEnabled() { }
    public virtual void OnDisabled() { }
    public virtual void OnReloadMesh() { }
}
