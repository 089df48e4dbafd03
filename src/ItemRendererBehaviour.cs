/*
 * Shows one item as a small 3D preview under this object, with camera and light on only while an
 * item is displayed. RenderItem instantiates the item's mesh, fits it by its bounds and parents it
 * to a pivot node. Update eases the pivot's scale and Rotate spins it. Clear hides everything and
 * puts curID back to -1.
 */
using UnityEngine;

public class ItemRendererBehaviour : MonoBehaviour {
    public Camera camera;
    public Light light;

    public GameObject item { get; private set; }
    public int curID { get; private set; }

    /// <summary>
    /// Pivot holding the item; scale and rotation are animated here so the item's own fitted
    /// transform stays untouched.
    /// </summary>
    GameObject itemNode;

    void Awake() {

        item = null;
        curID = -1;

        itemNode = new GameObject("item node");
        itemNode.transform.parent = transform;
        itemNode.transform.localPosition = Vector3.zero;
        itemNode.transform.localRotation = Quaternion.identity;
        itemNode.transform.localScale = Vector3.one;

        if (camera != null) camera.gameObject.SetActive(false);
        if (light != null) light.gameObject.SetActive(false);
    }

    public void RenderItem(int id) {
        // The same id returns early, so repeated calls don't rebuild the item.
        if (curID == id) return;

        if (item != null) {
            DestroyImmediate(item);
            item = null;
            curID = -1;
        }

        ItemInfo item_info = Global.itemManager.GetItemInfo(id);
        if (item_info == null) return;

        GameObject item_mesh = ResourceLoader.Instance.Load<GameObject>(ResourceLoader.ASSETBUNDLE.AT_ITEMS, item_info.mesh);
        if (item_mesh == null) return;

        GameObject item_obj = (GameObject)Instantiate(item_mesh);
        if (item_obj == null) return;


        float scale = 1;
        Renderer r = item_obj.GetComponentInChildren<Renderer>();
        if (r != null) {

            // Bounds diagonal; dividing 0.35 by it fits any mesh to about that diagonal, e.g. a
            // diagonal of 0.7 gives scale 0.5.
            float size = Mathf.Sqrt(
                r.bounds.size.x * r.bounds.size.x +
                r.bounds.size.y * r.bounds.size.y +
                r.bounds.size.z * r.bounds.size.z);

            scale = 0.35f / size;
        }


        // The pivot is reset first so the item's placement below is applied against an unrotated,
        // unscaled parent.
        itemNode.transform.localPosition = Vector3.zero;
        itemNode.transform.localRotation = Quaternion.identity;
        itemNode.transform.localScale = Vector3.one;

        item_obj.transform.parent = itemNode.transform;
        item_obj.transform.position = transform.position + transform.TransformDirection(item_mesh.transform.localPosition);
        item_obj.transform.rotation = transform.rotation * item_mesh.transform.localRotation;
        item_obj.transform.localScale = new Vector3(scale, scale, scale);

        // Starts smaller and yawed by 30 degrees; Update grows the scale back to one.
        itemNode.transform.localScale = Vector3.one * 0.85f;
        itemNode.transform.localRotation = Quaternion.Euler(0, 30, 0);


        item = item_obj;
        curID = id;

        if (camera != null) camera.gameObject.SetActive(true);
        if (light != null) light.gameObject.SetActive(true);
    }

    public void Clear() {
        if (item != null) {
            Destroy(item);
            item = null;
        }

        if (camera != null) camera.gameObject.SetActive(false);
        if (light != null) light.gameObject.SetActive(false);

        curID = -1;
    }

    void Update() {
        // Unscaled time keeps the ease running even when timeScale is zero.
        itemNode.transform.localScale = Vector3.Lerp(itemNode.transform.localScale, Vector3.one, Time.unscaledDeltaTime * 8f);
    }

    void LateUpdate() {

    }


    public void Rotate(float hor, float ver, float rol) {
        if (item == null) return;

        // Left-multiplying applies the input around world axes rather than the pivot's own axes.
        Quaternion q = Quaternion.Euler(ver, hor, rol) * itemNode.transform.rotation;
        itemNode.transform.rotation = q;
    }
}
