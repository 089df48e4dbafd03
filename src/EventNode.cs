/*
 * A serializable event graph node holds its type and target, generic parameters whose meaning
 * depends on the node type, up to three following node ids, and an editor position.
 */
using UnityEngine;
using System;

[Serializable]
public class EventNode {

	public string id;
	public bool isRunning;			// 実行中か
	public string description;		// 説明

	public bool enabled = true; 	// 有効かどうか
	public EventNodeType nodeType = EventNodeType.Activate; // ノードの種類

	public EventTargetObjectType targetObjectType; //操作したり参照したりする対象
	public int intParam1 = 0;		// 汎用int
	public int intParam2 = 0;
	public bool boolParam =false;	// 汎用bool
	public bool boolParam2 =false;
	public float floatParam = 0; 	// 汎用float
	public string stringParam1 = string.Empty;	// 汎用文字列
	public string stringParam2 = string.Empty;
	public Vector3 vector3Param = Vector3.zero; // 汎用Vector3
	public GameObject objectParam;  // 汎用オブジェクト

	/// <summary>
	/// Starts with three null slots, each for a following node's id.
	/// </summary>
	public string[] nextNode = new string[3] ;		// 次に遷移する先のnodeId

	// エディタ用
	public Vector2 pos = Vector2.zero;	// 座標

}
