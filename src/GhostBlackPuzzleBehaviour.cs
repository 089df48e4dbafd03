/*
 * Collects reports of destroyed ghosts and kills the player with the black-ghost dying message
 * once the number of reports equals the size of BlackGhostList.
 */
using System.Collections.Generic;
using UnityEngine;

public class GhostBlackPuzzleBehaviour : MonoBehaviour
{
    public GameObject EunMi_Lie;
    public GameObject AsthmaSpray;
    public List<GhostBlackGhostBehaviour> BlackGhostList = new List<GhostBlackGhostBehaviour>();

    private List<GhostBlackGhostBehaviour> DestroyedBlackGhost = new List<GhostBlackGhostBehaviour>();

    public void GhostBlackDestoryed(GhostBlackGhostBehaviour _object)
    {
        if (_object != null)
        {
            DestroyedBlackGhost.Add(_object);
        }

        // Only counts are compared, not which ghosts they are: a ghost reported twice counts
        // twice, and with an empty list a call passing null already matches at zero.
        if (DestroyedBlackGhost.Count == BlackGhostList.Count)
        {
            GameManager.instance.UI.dyingMessageType = GameInterface.e_DyingMessageType.BlackGhost;
            GameManager.instance.player.DieSuddenly();
        }
    }
}
