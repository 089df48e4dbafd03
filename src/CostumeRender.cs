/*
 * Sits on a character's model and holds the costume the character is wearing now (null: its own
 * clothes). Companions read it to choose their locomotion animation, and the costume pose
 * controller to choose its idle poses.
 */
using UnityEngine;

public class CostumeRender : MonoBehaviour
{
	public CostumeData mCurrentCostumeData = null;
}
