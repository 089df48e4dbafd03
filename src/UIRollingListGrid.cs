/*
 * Places active child rects in a single row or column of fixed-size cells separated by spacing. It
 * also sizes its own rect to fit a given number of cells. SetTotalCount sets only this object's
 * size, and UpdateLayout only moves and sizes the children.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRollingListGrid : MonoBehaviour
{
	//=============================================
	// Field
	//=============================================
	[SerializeField]
	protected GridLayoutGroup.Axis m_StartAxis = GridLayoutGroup.Axis.Horizontal;
	public GridLayoutGroup.Axis startAxis { get { return m_StartAxis; }  set { m_StartAxis = value; } }

	[SerializeField]
	protected Vector2 m_CellSize;
	public Vector2 cellSize { get { return m_CellSize; }  set { m_CellSize = value; } }

    [SerializeField]
    protected Vector2 m_Spacing = new Vector2(0, 0);
    public Vector2 spacing { get { return m_Spacing; }  set { m_Spacing = value; } }

	//=============================================
	// UnityCallback
	//=============================================

    private void Start () {
	
	}

    //=============================================
	// Public
	//=============================================


    public void SetTotalCount(int cnt)
    {
		Vector2 scope = Vector2.zero;

		if(m_StartAxis == GridLayoutGroup.Axis.Horizontal)
		{
			// n cells have n-1 gaps: 3 cells 100 wide with spacing 10 give 3*100 + 3*10 - 10 =
			// 320.
			scope.x = (cnt * m_CellSize.x) + (cnt * spacing.x) - spacing.x;
			scope.y = m_CellSize.y;
		}
		else
		{
			scope.y = (cnt * m_CellSize.y) + (cnt * spacing.y) - spacing.y;
			scope.x = m_CellSize.x;
		}

        (transform as RectTransform).sizeDelta = scope;
    }

    public void UpdateLayout()
    {
		int num = 0;

        for ( int i=0; i<transform.childCount; i++ )
        {
			RectTransform childRect = transform.GetChild(i) as RectTransform;

			// Children whose name contains "touch" are neither positioned nor counted.
			if (childRect != null && childRect.name.Contains("touch"))
				continue;			

			if ( childRect != null && childRect.gameObject.activeInHierarchy )
            {
                childRect.anchoredPosition = Vector2.zero;
				childRect.sizeDelta = m_CellSize;

				Vector3 pos = Vector3.zero;

				if(m_StartAxis == GridLayoutGroup.Axis.Horizontal)
				{
					// num counts only laid-out children, so inactive or skipped children leave no
					// gap.
					pos.x = (childRect.sizeDelta.x * num) + (spacing.x * num);
					childRect.anchoredPosition = pos;
				}
				else
				{
					// Vertical layout runs downward from zero: with cells 100 high and spacing 10,
					// the second cell sits at y = -110.
					pos.y -= (childRect.sizeDelta.y * num) + (spacing.y * num);
					childRect.anchoredPosition = pos;
				}

                num++;
            }
        }
    }
}
