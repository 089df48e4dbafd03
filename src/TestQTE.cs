/*
 * Makes a hidden Image act as a marker. After start_qte it follows the screen position of the
 * object named by qte_01, as seen from the cinema camera. Start registers this object as the
 * singleton instance and hides the image.
 */
using UnityEngine;
using UnityEngine.UI;
public class TestQTE : Singleton<TestQTE>
{
    GameObject target;

    string qte_01 = "Bip001 Hand R1";

    // Use this for initialization
    void Start()
    {
        instance = this;
        GetComponent<Image>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Does nothing until start_qte has found a target, or while the cinema camera is null.
        if (target && GameManager.instance.cinemaCamera != null)
        {
            Vector3 screenPos = GameManager.instance.cinemaCamera.WorldToScreenPoint(target.transform.position);



            this.transform.position = screenPos;
        }
    }



    public void start_qte()
    {
        target = GameObject.Find(qte_01);
        GetComponent<Image>().enabled = true;

    }

}
