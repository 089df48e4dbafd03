/*
 * Acts as a drop target for dragged item icons. A drop reports success to QteManager when the
 * dragged object's itemID equals correctID, and failure otherwise. Hovering tints receivingImage
 * with the success or fail colour, and leaving resets it to white.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class QteDropBehaviour :  MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
    public Image receivingImage;

    public Color successColor = Color.green;
    public Color failColor = Color.red;

    /// <summary>
    /// Defaults to 2 until set_correct_id changes it.
    /// </summary>
    public int correctID = 2;
    
    #region IDropHandler implementation
    public void OnDrop(PointerEventData data)
    {
        //compare icon info and then send result to qte manager
        if(correctID == get_item_id(data))
            Singleton<QteManager>.Instance.complete_qte(true, QteManager.qte_swipe.swipe_none);
        else
            Singleton<QteManager>.Instance.complete_qte(false, QteManager.qte_swipe.swipe_none);
    }


    #endregion
    #region IPointerEnterHandler implementation
    public void OnPointerEnter(PointerEventData data)
    {

        if (receivingImage == null)
            return;
        // The tint previews what a drop here would report. Hovering with nothing dragged also
        // reads -1.
        if (correctID == get_item_id(data))
            receivingImage.color = successColor;
        else
            receivingImage.color = failColor;
    }


    #endregion
    #region IPointerExitHandler implementation
    public void OnPointerExit(PointerEventData data)
    {
        if (receivingImage == null)
            return;
        // The reset always uses white, not either colour field.
        receivingImage.color = Color.white;
    }
    #endregion


    private Sprite GetDropSprite(PointerEventData data)
    {
        var originalObj = data.pointerDrag;
        if (originalObj == null)
            return null;
        var srcImage = originalObj.GetComponent<Image>();
        if (srcImage == null)
            return null;
        return srcImage.sprite;
    }
    
    
    private int get_item_id(PointerEventData data)
    {
        // Returns -1 when nothing is dragged or the dragged object has no QteDragBehaviour.
        var originalObj = data.pointerDrag;
        if (originalObj == null)
            return -1;
        var src = originalObj.GetComponent<QteDragBehaviour>();
        if (src == null)
            return -1;
        return src.itemID;
    }

    public void set_correct_id(int id)
    {
        this.correctID = id;
    }



}
