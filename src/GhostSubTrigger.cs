/*
 * Trigger volume under a GhostTrigger parent that sometimes makes a SungA character who enters it
 * hide or search. On entry it filters by chance and by the character's visibility and detection
 * state, sets IsEnterGhostTrigger, and turns off the nav agent. It then picks one of three
 * reactions from a random roll and from this object's name: clu, cld, cru or crd. Positions come
 * from the parent's PosObject markers and direction vectors, and SetPosAndRot moves and turns the
 * character.
 */
using System;
using UnityEngine;

public class GhostSubTrigger : MonoBehaviour {
	/// <summary>
	/// Parent GhostTrigger, set in Start and fetched again in OnTriggerEnter if it is still null.
	/// </summary>
	GhostTrigger ghostTrigger;

	/// <summary>
	/// SungABehaviour of the first SungA to enter or leave, cached and reused for every later
	/// entry.
	/// </summary>
	SungABehaviour ParentData;
	// Use this for initialization
	public void Start () {
		ghostTrigger = transform.parent.GetComponent<GhostTrigger>();
	}

	/// <summary>
	/// Places a marker at a_Pos: a cube when a_IsLeft is true and a capsule otherwise, each scaled
	/// to 0.15 of the primitive's default size.
	/// </summary>
	public void CreateIndicate(Vector3 a_Pos, bool a_IsLeft)
    {
        //개좀비 크기는 0.15임
        if (a_IsLeft)
        {
			GameObject Go = GameObject.CreatePrimitive(PrimitiveType.Cube);
			Go.transform.localScale = new Vector3(Go.transform.localScale.x * 0.15f, Go.transform.localScale.y * 0.15f, Go.transform.localScale.z * 0.15f);
			Go.transform.position = a_Pos;

			
		}
        else
        {
			GameObject Go = GameObject.CreatePrimitive(PrimitiveType.Capsule);
			Go.transform.localScale = new Vector3(Go.transform.localScale.x * 0.15f, Go.transform.localScale.y * 0.15f, Go.transform.localScale.z * 0.15f);
			Go.transform.position = a_Pos;

		}
	}

	public void OnTriggerEnter(Collider other)
    {
        if (other.name.Equals("Player"))
        {
			return;
        }

		if (other.name.Equals("SungA"))
        {
			// Float Random.Range includes both ends, so a roll of 30 or less, about 29 percent of
			// the 1 to 100 span, lets the reaction continue.
			float fI = UnityEngine.Random.Range(1.0f, 100.0f);
			if (fI > 30f)
				return;
			if(ParentData == null)
            {
				ParentData = other.gameObject.GetComponent<SungABehaviour>();
            }
			// A reaction starts only while the character is unseen, not detected and not already
			// reacting; the flag set below blocks further triggers.
			if (ParentData.targetVisibility > Mathf.Epsilon)
				return;
			if (ParentData.IsTargetDetect)
				return;

			if (ParentData.IsEnterGhostTrigger)
				return;
			else
				ParentData.IsEnterGhostTrigger = true;

			// Integer Random.Range excludes its maximum, so iR is 1, 2 or 3 with equal odds.
			int iR = UnityEngine.Random.Range(1, 4);
			if (ghostTrigger == null)
			{
				ghostTrigger = transform.parent.GetComponent<GhostTrigger>();
			}
			// The nav agent is turned off before the character's transform is set directly.
			ParentData.GetNavMeshAgent().enabled = false;

			bool bisUU = true;
			// cru and crd reverse the direction of reaction 1, so the character goes from PosB
			// toward PosA instead.
			if(gameObject.name.Equals("cru") || gameObject.name.Equals("crd"))
            {
				bisUU = false;
			}

			// PosObject must hold at least ten entries, since indices up to 9 are read.
			Vector3 PosA = ghostTrigger.PosObject[1].transform.position;   //좌-상 
			Vector3 PosB = ghostTrigger.PosObject[4].transform.position;   //우-하

			Vector3 PosBToRight = PosB + (ghostTrigger.DirectionToRightActHide * 0.5f);
			Vector3 PosAToLeft = PosA + (ghostTrigger.DirectionToLeftActHide * 0.5f);

			Vector3 PosC = ghostTrigger.PosObject[6].transform.position;   //우-상
			Vector3 PosD = ghostTrigger.PosObject[8].transform.position;   //좌-하

			Vector3 PosDToRight = PosD + (ghostTrigger.DirectionToRightMiddleUp * 0.5f);
			Vector3 PosCToLeft = PosC + (ghostTrigger.DirectionToLeftMiddleUp * 0.5f);

			Vector3 PosE = ghostTrigger.PosObject[7].transform.position;   //우-상
			Vector3 PosF = ghostTrigger.PosObject[9].transform.position;   //좌-하

			Vector3 PosFToRight = PosF + (ghostTrigger.DirectionToRightMiddleDown * 0.5f);
			Vector3 PosEToLeft = PosE + (ghostTrigger.DirectionToLeftMiddleDown * 0.5f);

			// Reaction 1 places the character at one corner facing the other and hides it for 1 to
			// 4 seconds. Reaction 2 places it at a name-specific marker, facing half a unit along
			// a direction vector, for 3 to 5 seconds. Reaction 3 passes the positions to
			// PlaySearchAct.
			if (iR == 1)
			{
                if (bisUU)
                {
					SetPosAndRot(PosA, PosB);
				}
                else
                {
					SetPosAndRot(PosB, PosA);
				}
				ParentData.PlayActHide(true, UnityEngine.Random.Range(1.0f, 4.0f));
			}
			else if (iR == 2)
			{
                if (gameObject.name.Equals("clu"))
                {
					SetPosAndRot(PosF, PosFToRight);
					ParentData.PlayHide(true, true, UnityEngine.Random.Range(3.0f, 5.0f), ghostTrigger.PosObject[5].transform.position);
                }
				else if(gameObject.name.Equals("cld"))
                {
					SetPosAndRot(PosD, PosDToRight);
					ParentData.PlayHide(false, true, UnityEngine.Random.Range(3.0f, 5.0f), ghostTrigger.PosObject[3].transform.position);
				}
				else if(gameObject.name.Equals("cru"))
                {
					SetPosAndRot(PosE, PosEToLeft);
					ParentData.PlayHide(false, true, UnityEngine.Random.Range(3.0f, 5.0f), ghostTrigger.PosObject[2].transform.position);
				}
				else if(gameObject.name.Equals("crd"))
                {
					SetPosAndRot(PosC, PosCToLeft);
					ParentData.PlayHide(true, true, UnityEngine.Random.Range(3.0f, 5.0f), ghostTrigger.PosObject[0].transform.position);
				}


			}
			else if (iR == 3)
			{
                if (gameObject.name.Equals("clu"))
                {
					ParentData.PlaySearchAct("Search_Decision", "Search_Act_1_L", PosB, PosBToRight, ghostTrigger.PosObject[5].transform.position);
				}
				else if (gameObject.name.Equals("cld"))
				{
					ParentData.PlaySearchAct("Search_Decision", "Search_Act_1_R", PosB, PosBToRight, ghostTrigger.PosObject[3].transform.position);
				}
				else if (gameObject.name.Equals("cru"))
				{
					ParentData.PlaySearchAct("Search_Decision", "Search_Act_1_R", PosA, PosAToLeft, ghostTrigger.PosObject[2].transform.position);
				}
				else
				{
					// Any name other than clu, cld or cru ends up here, crd included.
					ParentData.PlaySearchAct("Search_Decision", "Search_Act_1_L", PosA, PosAToLeft, ghostTrigger.PosObject[0].transform.position);
				}

			}
        }
	}
	/// <summary>
	/// Leaving the volume only caches the SungABehaviour; no flag is cleared here.
	/// </summary>
	public void OnTriggerExit(Collider other)
	{
		if (other.tag.Equals("Player"))
			return;

		if (other.name.Equals("SungA"))
		{
			if (ParentData == null)
			{
				ParentData = other.gameObject.GetComponent<SungABehaviour>();
			}
		}
	}

	/// <summary>
	/// Moves the character to a_pos and turns it to look at the point a_Rot; it does nothing until
	/// ParentData has been cached.
	/// </summary>
	void SetPosAndRot(Vector3 a_pos, Vector3 a_Rot)
    {
        if (ParentData)
        {
			ParentData.gameObject.transform.position = new Vector3(a_pos.x, a_pos.y, a_pos.z);
			ParentData.gameObject.transform.LookAt(a_Rot);
		}
	}

}
