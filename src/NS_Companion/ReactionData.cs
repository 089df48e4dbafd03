/*
 * Holds serializable reaction settings that pair a trigger condition with speech, sound, an
 * animation trigger and a result, plus an asset grouping a companion's exit, connect, sit and
 * touch reactions with an animator override.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace NS_Companion
{
//> ReactionData構成
	[Serializable]
	public class ReactionData
	{
		public bool m_Indispensable;								// 必ず実行する
		public bool m_Fold			= true;
		public ReactionConditionType	m_ConditionType;		// 条件タイプ
		public float				m_fElapseTime;				// 発動下限経過時間(秒)
		public float				m_TriggerRadius = 1.0f;		// 発動下限対象物距離(m)
		public Vector3				m_TriggerPos;				// 発動下限対象物座標
		public string				m_SpeechID;					// スピーチID
		public string				m_Sound;					// サウンド
		public uint					m_AnimationTrigger;			// アニメーショントリガー
		public ReactionResult		m_Result;					// 結果
	}

//> CommonReactionData定義データ
	[Serializable]
	public class CommonReactionData : ScriptableObject
	{
		public string		m_DataName;
		public AnimatorOverrideController	m_AnimatorController;
		public bool			m_Fold				= true;
		/// <summary>
		/// The field initializers give each new asset non-null single reactions, and the touch list
		/// starts out empty.
		/// </summary>
		public ReactionData	m_FinalReaction		= new ReactionData();	// 離脱リアクション
		public ReactionData m_ConnectReaction	= new ReactionData();	// 接続リアクション
		public ReactionData m_SitReaction		= new ReactionData();	// 接地リアクション
		public List<ReactionData> m_TouchReaction	= new List<ReactionData>();	// 接触リアクション
	}
}
