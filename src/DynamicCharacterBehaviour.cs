/*
 * Lazily creates a child mesh from meshPrefab once loading is complete, then shows it only while
 * the current camera is on the same floor and within visibleDistance. Entering and leaving that
 * range is reported through virtual hooks. The Unity messages are implemented here and forward to
 * the On* virtuals, so subclasses override those hooks rather than the messages. Disabling the
 * object destroys the mesh, and the next Update after re-enabling rebuilds it.
 */
using UnityEngine;

public class DynamicCharacterBehaviour : MonoBehaviour {
    public GameObject   meshPrefab;
    public GameObject   mesh { get; protected set; }
    public bool         isEnter { get; protected set; }
    /// <summary>
    /// Forces the next Update to apply the visibility state even if it equals isEnter. ReloadMesh
    /// leaves isEnter true and has just called OnInvisible, so a camera already in range would
    /// otherwise never trigger OnVisible.
    /// </summary>
    bool                checkEnter;
    /// <summary>
    /// Compared as a squared 3D distance: the default of 10 becomes 100.
    /// </summary>
    public float        visibleDistance = 10.0f;

    #region Mono
        public void Awake() {
            mesh = null;
            isEnter = false;
            OnAwake();
        }
        public void OnEnable() {
            mesh = null;
            isEnter = false;
            OnEnabled();
        }
        public void OnDisable() {
            // OnInvisible runs before the mesh is destroyed, so subclasses can stop sounds or
            // effects tied to visibility.
            OnInvisible();
            if (mesh != null) {
                Destroy(mesh);
                mesh = null;
            }
            isEnter = false;
            OnDisabled();
        }
        protected void ReloadMesh(GameObject prefab) {
            if (prefab == null) return;
            
            if (mesh != null) {
                Destroy(mesh);
                mesh = null;
            }
            mesh = Instantiate(prefab) as GameObject;
            if (mesh == null) {
                // A null result disables the whole object, which runs OnDisable and its cleanup.
                Utils.WDLogger.LogError("Invalid mesh prefab", this.gameObject);
                gameObject.SetActive(false);
                return;
            }
            mesh.SetActive(true);
            mesh.transform.parent = transform;
            mesh.transform.localPosition = Vector3.zero;
            mesh.transform.localRotation = Quaternion.identity;
            mesh.transform.localScale = Vector3.one;
            OnReloadedMesh();
            isEnter = true;
            OnInvisible();	// Visible로 초기화되어있는게 일반적이므로..
        }
        void Update() {
            if (!GameManager.isLoadingComplete) return;
            // The frame that builds the mesh returns early. The visibility test runs on the
            // following frame, with checkEnter set.
            if (meshPrefab != null && mesh == null) {
                ReloadMesh(meshPrefab);
                checkEnter = true;
                return;
            }

            // This local shadows the property; this.isEnter holds the last applied state.
            bool isEnter = false;
            if (GameHelper.GetCurrentFloor(transform.position) == GameHelper.GetCurrentFloor(GameManager.currentCamera.transform.position))
            {
                if ((transform.position - GameManager.currentCamera.transform.position).sqrMagnitude < visibleDistance * visibleDistance) {
                    isEnter = true;
                }
            }

            if (isEnter != this.isEnter || checkEnter) {
                this.isEnter = isEnter;
                checkEnter = false;
                if (mesh != null)
                    mesh.SetActive(isEnter);
                if (isEnter)
                    OnVisible();
                else
                    OnInvisible();
            }
            OnUpdate();
        }
    #endregion

    #region 
        public virtual void OnAwake() {
        }
        public virtual void OnEnabled() {
        }
        public virtual void OnDisabled() {
        }
        public virtual void OnUpdate() {
        }
        public virtual void OnVisible() {
        }
        public virtual void OnInvisible() {
        }
        public virtual void OnReloadedMesh() {
        }
    #endregion
}
