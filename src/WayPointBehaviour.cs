/*
 * Holds a patrol node's floor, index, sub-range and links. On Start, each node writes itself into
 * its successor's preWayPoint, so backward links exist only after every node in the chain has run
 * Start.
 */
using UnityEngine;

public class WayPointBehaviour : MonoBehaviour
{
	public int Floor;         // 층 번호
	public int Index;         // 인덱스 번호
	
	//SubWayPoint를 위한 변수들 추가, 증가값인 것들은 큰쪽이 _End
	public int StartWayPointIndex;
	public int EndWayPointIndex;
	
	public WayPointBehaviour nextWayPoint;     // 다음 waypoit
	public WayPointBehaviour preWayPoint;
	
	public ZoneTriggerBehaviour zoneTrigger;
	public DoorBehaviour door;

	public bool isWatchingZone;
	public bool isBranch;
	public float delayTimeAfterArrived;
	
	// 다음 waypoint의 이전 waypoint를 채워넣음
	public void SetPreWayPoint()
	{
		if(nextWayPoint)
			nextWayPoint.preWayPoint = this;
	}
	
	public void Start()
	{
		SetPreWayPoint();
	}
}
