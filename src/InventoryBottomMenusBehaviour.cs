/*
 * Lays out a row of button hints, each a label with an icon, and re-centres the row on its parent.
 * OnEnable assigns the icons from StentadImage. StartCharSetCo then sizes every label and icon to
 * its native size and chains each label's position off the one before it. It finishes by calling
 * SetDirection, which shows or hides the camera hint and shifts the row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class InventoryBottomMenusBehaviour : MonoBehaviour {

	public Text Textcamera;
	public Image spritecamera;

	public Text textmoveTap;
	public Image spritemoveTap;

	public Text textsubmit;
	public Image spritesubim;

	public Text textcancle;
	public Image spritecancle;

	public Text textMoveMenu;
	public Image spriteMoveMenu;

	public Sprite[] PS4Image;
	public Sprite[] StentadImage;

	public ARRAY_DIRECTION direction;

	public bool IsShowCameraIcon;


	private const float paddingX = 2f;
	private const float paddingY = 50f;
	private const float IntervalX = 50f;

	void OnEnable() {


		// StentadImage needs at least four sprites, in the order camera, tab switch, submit,
		// cancel.
		spritecamera.sprite = StentadImage[0];
		spritemoveTap.sprite = StentadImage[1];
		spritesubim.sprite = StentadImage[2];
		spritecancle.sprite = StentadImage[3];

		StartCoroutine(StartCharSetCo());
	}


	IEnumerator StartCharSetCo() {
		// Waits one frame before anything is measured.
		yield return null;

		Textcamera.SetNativeSize ();
		spritecamera.SetNativeSize ();
		textmoveTap.SetNativeSize ();
		spritemoveTap.SetNativeSize ();
		textsubmit.SetNativeSize ();
		spritesubim.SetNativeSize ();
		textcancle.SetNativeSize ();
		spritecancle.SetNativeSize ();
		Textcamera.gameObject.SetActive (true);
		spritecamera.gameObject.SetActive (true);

        if (direction == ARRAY_DIRECTION.DIRECTION_CENTERDOWN)
        {
            // Each label goes right of the previous one by that label's preferred width, plus the
            // icon width, plus IntervalX. For example, a camera label at x 0 with width 80 and a
            // 40-wide icon puts the tab label at 170.
            textmoveTap.transform.localPosition = Textcamera.transform.localPosition + new Vector3(LayoutUtility.GetPreferredWidth(Textcamera.rectTransform) + spritecamera.preferredWidth + IntervalX, 0f, 0f);
            textsubmit.transform.localPosition = textmoveTap.transform.localPosition + new Vector3(LayoutUtility.GetPreferredWidth(textmoveTap.rectTransform) + spritesubim.preferredWidth + IntervalX, 0f, 0f);
            textcancle.transform.localPosition = textsubmit.transform.localPosition + new Vector3(LayoutUtility.GetPreferredWidth(textsubmit.rectTransform) + spritecancle.preferredWidth + IntervalX, 0f, 0f);
        }
        else if(direction == ARRAY_DIRECTION.DIRECTION_RIGHTDOWN)
        {
            // Subtracting a negative y raises the cancel label by IntervalX, and the rest of the
            // row chains leftward from there.
            textcancle.transform.localPosition -= new Vector3(0f, -IntervalX, 0f);
            textsubmit.transform.localPosition = textcancle.transform.localPosition - new Vector3(LayoutUtility.GetPreferredWidth(textcancle.rectTransform) + spritecancle.preferredWidth + IntervalX, 0f, 0f);
            textmoveTap.transform.localPosition = textsubmit.transform.localPosition - new Vector3(LayoutUtility.GetPreferredWidth(textsubmit.rectTransform) + spritesubim.preferredWidth + IntervalX, 0f, 0f);
            Textcamera.transform.localPosition = textmoveTap.transform.localPosition - new Vector3(LayoutUtility.GetPreferredWidth(textmoveTap.rectTransform) + spritemoveTap.preferredWidth + IntervalX, 0f, 0f);
        }


        SetDirection();
	}

	void SetDirection() {
		float x = 0f;
		float px = 0f;
        
        if (IsShowCameraIcon)
        {
            Textcamera.gameObject.SetActive(true);
            spritecamera.gameObject.SetActive(true);
        }
        else
        {
            Textcamera.gameObject.SetActive(false);
            spritecamera.gameObject.SetActive(false);
        }

        // Only DIRECTION_CENTERDOWN re-centres the row; other directions keep its current position.
        switch (direction) {
		case ARRAY_DIRECTION.DIRECTION_CENTERDOWN:
			{
				
				// Midpoint of the first visible label and the cancel label. For example, with the
				// camera at -100 and cancel at 300, the midpoint is 100.
				x = (textcancle.transform.localPosition.x + (IsShowCameraIcon ? Textcamera.transform.localPosition.x : textmoveTap.transform.localPosition.x )) / 2f;

				// When the world x is exactly 0, px stays 0.
				if (transform.position.x > 0) {
					px = x * -1f;

				} else if (transform.position.x < 0) {
					px = x;

				}
					
				transform.localPosition = new Vector3 (px, transform.localPosition.y, 0f);
				break;
			}

		}
	}


}
