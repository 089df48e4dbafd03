/*
 * Draws a costume reward button and equips that costume when clicked. collectionReward encodes
 * both character and costume, which OnEnable uses to fill the image and text. With NoImageButton,
 * the costume image is loaded and later unloaded on disable, and the select images follow the lock
 * state. Align can shift the button left when its text is too wide. OnClick splits the code and
 * also sets a collection rank chosen by character.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIConstumeLinkButton : MonoBehaviour
{
    public CollectionReward collectionReward;
    public RawImage uiRawImage;
    public GameObject uiImageUnlock;
    public GameObject uiImageLock;
    public GameObject uiImageSelect;
    public GameObject uiImageUnSelect;
    public Text uiTextCharacterName;
    public Text uiTextCostumeName;
    public bool alignRight;

    private bool isLock = true;

    public bool NoImageButton = true;

    void Awake()
    {
        Global.Create();
    }
	void OnEnable()
    {
        // The enum value is used directly as the costume ID.
        CostumeData data = Global.costumeDataManager.GetCostumeData((int)collectionReward);

        if (NoImageButton)
        {
            uiRawImage.texture = ResourceLoader.Instance.Load<Texture>(ResourceLoader.ASSETBUNDLE.AT_COSTUME_IMAGE, data.Icon);
            uiTextCharacterName.text = string.Empty;
            // Both names go into one text as two lines and the character text is cleared, so
            // Align's width check depends mainly on the costume text.
            uiTextCostumeName.text = Global.stringManager.GetString(string.Format("CHARACTER_{0}", data.Character)) + "\r\n" + data.Name;
        }
        else
        {
            uiTextCostumeName.text = data.Name;
        }

        if (alignRight)
        {
            StartCoroutine("Align");
        }
    }

    void OnDisable()
    {
        if (alignRight)
        {
            StopCoroutine("Align");
        }

        if (uiRawImage.texture)
        {
            // Unloads the costume image bundle as well as the texture, since OnEnable loaded it
            // from that bundle.
            ResourceLoader.Instance.UnloadAssetBundle(ResourceLoader.ASSETBUNDLE.AT_COSTUME_IMAGE, null);
            Resources.UnloadAsset(uiRawImage.texture);
        }
    }

    IEnumerator Align()
    {
        // 한번 Text를 바꿔 준후에 체크해 주어야 한다.
        yield return null;

        if (NoImageButton)
        {
            RectTransform rt = GetComponent<RectTransform>();

            Vector2 position = rt.anchoredPosition;        
            float width = Mathf.Max(uiTextCostumeName.preferredWidth, uiTextCharacterName.preferredWidth);

            // Text wider than its box moves the button left by the overflow, e.g. a 200-wide box
            // with 260 preferred width sets x to -60. This replaces the old x rather than adding
            // to it.
            if (uiTextCostumeName.rectTransform.sizeDelta.x < width )
            {
                position.x = uiTextCostumeName.rectTransform.sizeDelta.x - width;
            }
            rt.anchoredPosition = position;
        }
    }

    public void IsOpen(bool state)
    {
        // isLock is the inverse of the open state.
        isLock = !state;

        if (state)
        {
            uiImageUnlock.SetActive(true);
            uiImageLock.SetActive(false);

            if (NoImageButton)
            {
                uiImageSelect.SetActive(true);
                uiImageUnSelect.SetActive(false);
            }
        }
        else
        {
            uiImageUnlock.SetActive(false);
            uiImageLock.SetActive(true);

            if (NoImageButton)
            {
                uiImageSelect.SetActive(false);
                uiImageUnSelect.SetActive(true);
            }
        }
    }

    public void OnClick()
    {
        // The reward code holds the character in its hundreds and the serial in its last two
        // digits, e.g. 203 means character 2, serial 3.
        int character = ((int)collectionReward / 100);
        int serialNo = ((int)collectionReward % 100);

        Singleton<AccountManager>.Instance.SetCostume(character, (int)collectionReward);

        int rank = 0;

        // Characters 1, 2 and 3 map to ranks 8, 6 and 4; any other character gets 0.
        switch (character)
        {
            case 1:
                rank = 8;
                break;
            case 2:
                rank = 6;
                break;
            case 3:
                rank = 4;
                break;
        }

        Singleton<AccountManager>.Instance.CollectionRank.CollectionRank(rank);
    }
}
