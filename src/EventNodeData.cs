/*
 * Pairs a node with the index of the node to run next.
 */
using UnityEngine;

public class EventNodeData
{
	public EventNode node; 
	public int nextNodeIndex; // 次に実行する先のNodeIndex
}
