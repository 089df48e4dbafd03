/*
 * The in-game interface on the UI canvas (GameManager.UI): the HUD parts, panels and prompts the
 * game code reaches through GameManager, the item icons matched by name, and the death screen with
 * the kind of message it shows. IsActivePanel tells whether a modal panel (inventory, tutorial,
 * QTE or death screen) is open, which stops the player moving. A Menu input that no open panel
 * took opens the inventory on its main menu while the game plays (loaded, no cut scene, no point
 * camera view).
 */
using UnityEngine;
using UnityEngine.UI;

public class GameInterface : MonoBehaviour
{
	public enum e_DyingMessageType
	{
		None,
		Common,
		EunMiChase,
		BlackGhost,
	}

	public TimeAttackAlarmBehaviour timeAttack;
	public InventoryBehaviour inventory;
	public UITutorial tutorial;
	public QteEventBehaviour qtePanel;
	public MonologueMessageBarBehaviour monologueMessageBar;
	public InGameCaptionBehaviour inGameCaption;
	public BloodyRectBehaviour bloodyRect;
	public VirtualPadBehaviour virtualPad;
	public LetterBoxBehaviour letterbox;
	public InteractiveIconBehaviour interactiveIcon;

	/// <summary>
	/// Matched to ItemInfo.icon by sprite name.
	/// </summary>
	public Sprite[] itemIcons;

	public GameObject diePanel;
	public Text dieDescription;
	public Text dieMagicPenCount;
	/// <summary>
	/// The death screen reads it and sets it back to None, so a death with no special cause shows
	/// the common message.
	/// </summary>
	[HideInInspector]
	public e_DyingMessageType dyingMessageType = e_DyingMessageType.Common;

	public bool IsActivePanel
	{
		get
		{
			return IsActive(inventory) || (tutorial != null && IsActive(tutorial.panel)) || IsActive(qtePanel) || IsActive(diePanel);
		}
	}

	static bool IsActive(Component component)
	{
		return component != null && component.gameObject.activeInHierarchy;
	}

	static bool IsActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	void OnInputEvent(InputEventMessage msg)
	{
		GameManager game = GameManager.instance;
		if (msg.type != InputEventType.Menu || IsActivePanel || !GameManager.isLoadingComplete || game.isCinemaState || game.isCinemaPlaying || game.pointCamera.isStarted)
			return;
		msg.proceed = true;
		inventory.gameObject.SetActive(true);
	}
}
