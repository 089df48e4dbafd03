/*
 * One companion's data table (an asset of the companion bundle that Companion.AddCompanion loads):
 * how it follows the player (m_Type: along waypoints, chasing, waiting), where it starts, its
 * reactions and the common reactions it shares with the others, its waypoints and walking speed,
 * and the areas it may chase the player in.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NS_Companion
{
	public class CompanionData : ScriptableObject
	{
		public CompanionType m_Type;
		public Vector3 m_StartPos;
		public Quaternion m_StartRotation = Quaternion.identity;
		public List<ReactionData> m_Reaction = new List<ReactionData>();
		public CommonReactionData m_CommonReaction;
		public List<Vector3> m_Waypoints = new List<Vector3>();
		public float m_MoveSpeed;
		public List<ChaseableArea> m_ChaseableArea = new List<ChaseableArea>();
	}
}
