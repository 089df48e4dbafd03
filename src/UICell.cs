/*
 * Base for list cells: subclasses turn an untyped data object into their own display.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class UICell : MonoBehaviour 
{
	private List<UICell>	mChildCells;
    public List<UICell> ChildCells
    {
        get { return mChildCells; }
        set { mChildCells = value; }
    }

    public abstract void SetData(object data);
}
