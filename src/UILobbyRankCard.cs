/*
 * Shows one rank card either lit or dimmed, depending on whether the account has completed the
 * collection for that rank. The rank index comes from the GameObject's name in Awake, before
 * OnEnable asks the account manager about it. Enabling a completed card lights it and shows its
 * effect. Disabling always dims it again, so every enable starts from the dim state. Open only
 * re-enables the card animator and opens the link button, and leaves the colours alone.
 */
using UnityEngine;

public class UILobbyRankCard : MonoBehaviour
{
    //=============================================
    // UIVariable
    //=============================================

    private UILobbyRankCardVariable mVariable;

    //=============================================
    // Private
    //=============================================

    private int mRankIndex;

    //=============================================
    // Effect
    //=============================================
    private GameObject effect;
    public Vector3 effectPosition;
    public GameObject effectPrefab;


    //=============================================
    // UnityCallback
    //=============================================

    private void Awake()
    {
        mVariable = GetComponent<UILobbyRankCardVariable>();
        // The GameObject name must be a plain integer such as 3; any other name makes
        // Convert.ToInt32 throw here.
        mRankIndex = System.Convert.ToInt32(gameObject.name);
    }

    private void OnEnable()
    {
        if (Singleton<AccountManager>.Instance.CollectionRank.CheckCollectionComplete(mRankIndex))
        {
            On();
        }
    }
    private void OnDisable()
    {
        Off();
    }

    //=============================================
    // Public
    //=============================================

    public void On()
    {
        mVariable.V_Image_Rank.color = Color.white;
        mVariable.V_Image_Plus.color = Color.white;

        mVariable.V_Image_PTCard1.gameObject.SetActive(true);
        mVariable.V_UIConstumeLinkButton.IsOpen(true);

        OnEffect();
    }
    public void Off()
    {
        // Off also stops the animator and restores the card scale to one, so any animation in
        // progress is cut short.
        mVariable.V_Animator_Card.enabled = false;

        mVariable.V_Image_Rank.color = new Color(0.2f, 0.2f, 0.2f, 1.0f);
        mVariable.V_Image_Plus.color = new Color(0.2f, 0.2f, 0.2f, 1.0f);

        mVariable.V_Image_PTCard1.gameObject.SetActive(false);
        mVariable.V_UIConstumeLinkButton.IsOpen(false);

        mVariable.V_RectTransform_Card.localScale = Vector3.one;

        mVariable.V_RectTransform_Effect.gameObject.SetActive(false);

        if ( effect != null )
        {
            effect.SetActive(false);
        }
    }
    public void Open()
    {
        mVariable.V_Animator_Card.enabled = true;

        mVariable.V_UIConstumeLinkButton.IsOpen(true);
    }
    public void OnEffect()
    {
        // The effect is created once, as a child of this card at effectPosition, and is only
        // toggled after that; Off hides it rather than destroying it.
        if ( effect == null )
        {
            effect = CommonUtil.AddChildInstantiate(gameObject, effectPrefab);
            effect.transform.localPosition = effectPosition;
        }

        effect.SetActive(true);
    }
}
