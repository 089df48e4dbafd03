/*
 * Animation event handler for an attack. Outside scenes whose name contains "Ceramic", it reports
 * two achievement progress values when Game Center is authenticated. In any scene it plays a hit
 * sound and damages the player within 1.1 units: 999 in "Ceramic" scenes and 30 elsewhere.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using static Plugins;

public class ReactionAnimEventListener : MonoBehaviour
{
    public void OnAttack()
    {
        Scene currScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();

        if (!currScene.name.Contains("Ceramic"))
        {
            if (GameCenter.IsAuthenticated())
            {
                GameCenter.ReportAchivement("ACHIEVEMENT_37", 10);       // 공격 호응
                GameCenter.ReportAchivement("ACHIEVEMENT_31", 1);        // 호응을 하다!
            }
        }
        // Compares squared lengths to skip the square root; the threshold is 1.21.
        if ((GameManager.instance.player.transform.position - this.transform.position).sqrMagnitude < 1.1f * 1.1f)
        {
            Global.soundManager.PlayAudioBypass("SFX_Char_Hit", string.Empty);
            if (currScene.name.Contains("Ceramic"))
            {
                GameManager.instance.player.TakeDamage(999, Vector3.zero);
            }
            else
            {
                GameManager.instance.player.TakeDamage(30.0f, Vector3.zero);
            }
        }
    }
}
