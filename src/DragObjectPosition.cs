/*
 * Finds the drag anchor whose screen projection is nearest to a screen point. The anchor is then
 * locked and returned on every later call until initialize clears it. The static instance is set
 * on Start.
 */
using UnityEngine;

public class DragObjectPosition : MonoBehaviour
{
	public static DragObjectPosition instance = null;

	public GameObject[] DragObjectMousePosition;

	public int ReturnIndex = int.MaxValue;

	void Start()
	{
		instance = this;
	}

	public void initialize()
	{
		ReturnIndex = int.MaxValue;
	}

	public Vector3 GetDragObjectPos(Vector3 _CurPos)
	{
		if(ReturnIndex != int.MaxValue)
		{
			// A locked index is returned without measuring again.
			return DragObjectMousePosition[ReturnIndex].transform.position;
		}
		
		float distanceFar = 0.0f;
		int   distanceFarIndex = int.MaxValue;
		
		for (int i = 0; i < DragObjectMousePosition.Length; ++i)
		{
			Vector3 DragObjectPos = GameManager.instance.pointCamera.camera.WorldToScreenPoint(DragObjectMousePosition[i].transform.position);
			
			// An index of int.MaxValue is used as the marker for no candidate yet.
			if (distanceFarIndex == int.MaxValue)
			{
				distanceFarIndex = i;
				// Squared screen distances are compared, which ranks the same as real distances
				// without a square root.
				distanceFar = (DragObjectPos - _CurPos).sqrMagnitude;
			}
			else
			{
				float newDistance = (DragObjectPos - _CurPos).sqrMagnitude;
				
				if (distanceFar > newDistance)
				{
					distanceFarIndex = i;
					distanceFar = newDistance;
					
				}
			}
		}
		
		// With an empty array, it returns the zero vector and leaves nothing locked.
		if (distanceFarIndex == int.MaxValue)
		{
			return new Vector3();
		}

		ReturnIndex = distanceFarIndex;

		return DragObjectMousePosition[distanceFarIndex].transform.position;
	}
}
