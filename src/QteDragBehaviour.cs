/*
 * Lets an item icon be dragged. On drag start it makes a copy of its sprite under the nearest
 * parent Canvas, hides its own image and moves the copy with the pointer. On drag end it restores
 * the image and destroys the copy. set_item_info picks the sprite for an item and stores its ID,
 * which drop targets read to judge the answer.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

/// <summary>
/// The object's own Image supplies the sprite for the dragged copy and is hidden while dragging.
/// </summary>
[RequireComponent(typeof(UnityEngine.UI.Image))]
public class QteDragBehaviour : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// When true, the copy takes the plane and tilt of whatever UI element the pointer is over;
    /// when false, it stays in the canvas plane.
    /// </summary>
    public bool dragOnSurfaces = true;
    private GameObject m_DraggingIcon = null;
    private RectTransform m_DraggingPlane = null;


    /// <summary>
    /// Stays -1 until set_item_info finds a matching icon; drop targets compare it with their
    /// correct ID.
    /// </summary>
    public int itemID = -1;


    public void OnBeginDrag(PointerEventData eventData)
    {
        var canvas = gameObject.FindInParents<Canvas>();

        // Without a Canvas ancestor no copy is made and the own image stays shown. OnDrag and
        // OnEndDrag then do nothing, because the icon field stays null.
        if (canvas == null)
            return;

        // We have clicked something that can be dragged.
        // What we want to do is create an icon for this.
        m_DraggingIcon = new GameObject("icon");

        m_DraggingIcon.transform.SetParent(canvas.transform, false);
        // Last sibling draws on top of the canvas's other children.
        m_DraggingIcon.transform.SetAsLastSibling();

        var image = m_DraggingIcon.AddComponent<Image>();
        var canvasgroup = m_DraggingIcon.AddComponent<CanvasGroup>();

        // The drop target under the pointer, not the copy, must receive OnDrop and pointer-enter
        // events.
        canvasgroup.blocksRaycasts = false;
        // The icon will be under the cursor.
        // We want it to be ignored by the event system.
        image.sprite = GetComponent<Image>().sprite;
        // Sizes the copy to the sprite's own pixel size.
        image.SetNativeSize();

        if (dragOnSurfaces)
            //attach to current object
            m_DraggingPlane = transform as RectTransform;
        else
            //attach to ui
            m_DraggingPlane = canvas.transform as RectTransform;

        //disable current selected object
        GetComponent<Image>().enabled = false;
        SetDraggedPosition(eventData);
    }

    public void OnDrag(PointerEventData data)
    {
        if (m_DraggingIcon != null)
            SetDraggedPosition(data);
    }

    private void SetDraggedPosition(PointerEventData data)
    {
        // The pointer's element replaces the drag plane only when it has a RectTransform.
        if (dragOnSurfaces && data.pointerEnter != null && data.pointerEnter.transform as RectTransform != null)
            m_DraggingPlane = data.pointerEnter.transform as RectTransform;

        var rt = m_DraggingIcon.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        // If the pointer's ray misses the plane, the copy keeps its last position.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_DraggingPlane, data.position, data.pressEventCamera, out globalMousePos))
        {
            rt.position = globalMousePos;
            rt.rotation = m_DraggingPlane.rotation;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (m_DraggingIcon != null)
        {
            //enable selected object
            GetComponent<Image>().enabled = true;
            Destroy(m_DraggingIcon);
        }
    }

    // utility
    public void DestroyIcon()
    {
        // Unlike OnEndDrag, this removes the copy without showing the own image again, and the
        // field keeps pointing at the destroyed object.
        if (m_DraggingIcon != null)
        {
            Destroy(m_DraggingIcon);
        }
    }

    
    /// <summary>
    /// Finds the UI icon whose name equals the item's icon name, then sets itemID and the sprite
    /// from it. With no match, the ID and sprite stay as they were; with repeated names, the last
    /// match wins.
    /// </summary>
    public void set_item_info(int id)
    {
        ItemInfo info = Global.itemManager.GetItemInfo(id);
        //icon to sprite
        for (int i = 0; i < GameManager.instance.UI.itemIcons.Length; i++)
        {
            if(GameManager.instance.UI.itemIcons[i].name == info.icon)
            {
                itemID = id;
                GetComponent<Image>().sprite = GameManager.instance.UI.itemIcons[i];
                GetComponent<Image>().SetNativeSize();

            }
        }
    }




}
