/*
 * Bundles the firing trigger, generic parameters and a result code that stays ResultNone until set
 * to another Result constant.
 */
using UnityEngine;

public class EventTriggerMessage
{
	// 結果
	public const int ResultBreak= -2;	// 処理中断
	public const int ResultNone = -1;	// 結果なし
	public const int ResultOK = 0;	// 処理しました
	public const int ResultError = 1;	// エラー発生

	public EventTrigger trigger;	// トリガーを引いたEvnetTrigger
	public string strParam;
	public int intParam;
	public float floatParam;
	public Vector3 vector3Param = Vector3.zero;
	public bool boolParam;
	public int result = ResultNone;	// 結果

}
