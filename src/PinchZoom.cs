/*
 * Zooms a horizontally scrolling rect with two fingers. It acts on a frame where a touch has moved
 * and neither has just begun, compares the current finger distance with the distance between their
 * previous positions, and steps the scale by 0.07 between 0.4 and 1. The first such frame turns
 * off horizontal scrolling and moves the pivot to the point under the fingers. Once the touch
 * count is no longer two, scrolling comes back.
 */
using UnityEngine;
using UnityEngine.UI;

public class PinchZoom : MonoBehaviour
{
    public RectTransform rectTransform;
    public ScrollRect scrollRect;
    public bool anchorCheck = false;
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.touchCount == 2)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                if (Input.GetTouch(0).phase != TouchPhase.Began && Input.GetTouch(1).phase != TouchPhase.Began)
                {
                    // 각 터치의 이전 위치를 구한다.
                    Touch newTouch1 = Input.GetTouch(0);
                    Touch newTouch2 = Input.GetTouch(1);
                    Vector2 newTouch1PrevPos = newTouch1.position - newTouch1.deltaPosition;
                    Vector2 newTouch2PrevPos = newTouch2.position - newTouch2.deltaPosition;
                    
                    // 각 터치 위치간 이전 거리를 구한다.
                    float prevTouchDeltaMag = (newTouch1PrevPos - newTouch2PrevPos).magnitude;

                    // 각 터치 위치간 현재 거리를 구한다.
                    float touchDeltaMag = (newTouch1.position - newTouch2.position).magnitude;

                    float distance = touchDeltaMag - prevTouchDeltaMag;
                    Vector2 anchor = (newTouch1.position + newTouch2.position) / 2f;

                    if (!anchorCheck)
                    {
                        scrollRect.horizontal = false;

                        //1280의 길이를 1로 봤을 때 기준 지점
                        float m_basis = anchor.x / Screen.width;
                        Vector2 pos = rectTransform.anchoredPosition;
                        float m_pivot = (rectTransform.pivot.x * rectTransform.sizeDelta.x + 1280 * m_basis - pos.x) / rectTransform.sizeDelta.x;
                        
                        rectTransform.pivot = new Vector2(Mathf.Min(m_pivot , 1), 1);
                        rectTransform.anchoredPosition = new Vector2(1280 * m_basis, 0);
                        anchorCheck = true;
                    }

                    // 스케일 조정
                    Vector3 scale = rectTransform.localScale;
                    if (distance > 0)
                    {
                        // Growing stops at full size: 0.95 + 0.07 gives 1.02, which is clamped to
                        // 1.
                        scale.x = Mathf.Min(scale.x + 0.07f, 1);
                        scale.y = Mathf.Min(scale.y + 0.07f, 1);
                    }
                    else if (distance < 0)
                    {
                        scale.x = Mathf.Max(scale.x - 0.07f, 0.4f);
                        scale.y = Mathf.Max(scale.y - 0.07f, 0.4f);
                    }
                    rectTransform.localScale = scale;
                }
            }
        }
        else if(anchorCheck)
        {
            anchorCheck = false;
            scrollRect.horizontal = true;
        }
	}
}
