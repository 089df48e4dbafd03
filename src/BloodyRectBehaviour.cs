/*
 * Shows more blood overlay images as the player's HP falls. Each image has its own HP threshold,
 * and all images are turned off while both game cameras are disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BloodyRectBehaviour : MonoBehaviour {
	public Image[] images;

	void Awake () {
		for(int i = 0;i < images.Length;++i){
			images [i].gameObject.SetActive (false);
		}
	}

	void Update () {
        if (GameManager.isLoadingComplete == false)
            return;

        // Only the Image components are disabled here, so each overlay's active state is kept
        // until cameras return.
        if (GameManager.instance.mainCamera.camera.enabled == false && 
            GameManager.instance.pointCamera.camera.enabled == false){

            for(int i=0;i<images.Length;++i){
                images[i].enabled = false;
            }

            return;
        }

		// HP is split into one more band than there are images. With maxHP 100 and three images,
		// unit is 25, and images appear below 75.1, 50.1 and 25.1 HP.
		float unit = Global.playerInfo.maxHP / (float)(images.Length + 1);
		for(int i=0;i<images.Length;++i){
			images [i].gameObject.SetActive (Global.playerInfo.curHP < Global.playerInfo.maxHP - unit * (i + 1) + 0.1f);
			images [i].enabled = true;
		}
	}

	public void OnDamaged(){
	}
}
