/*
 * Wires a skill button's pointer events to a CombatController found by name in the scene: on start
 * it adds pointer-down, enter and exit callbacks to the object's EventTrigger and picks two
 * controller actions by the object's name. Pressing or hovering over an interactable button runs
 * the chosen action or hover check, and leaving the button tells the controller the hover ended.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SkillButtonScript : MonoBehaviour
{
	private CombatController combatController;
	private OnPointerDelegate onPointerDelegate;
	private CombatAction combatAction;
	private CombatAction combatActionEnter;

	private delegate void CombatAction();

	private delegate void CombatActionEnter();

	// Start is called before the first frame update
	void Start()
	{
		EventTrigger eventTrigger = gameObject.GetComponent<EventTrigger>();
		eventTrigger.triggers.Add(createTrigger(EventTriggerType.PointerDown, OnPointerDownDelegate));

		eventTrigger.triggers.Add(createTrigger(EventTriggerType.PointerEnter, OnPointerEnterDelegate));

		eventTrigger.triggers.Add(createTrigger(EventTriggerType.PointerExit, OnPointerExitDelegate));

		combatController = GameObject.Find("CombatController").GetComponent<CombatController>();

		// The object's name selects the pair of actions; any name other than skill1 to skill4
		// leaves both unassigned.
		if (gameObject.name == "skill1")
		{
			combatAction = combatController.combatAction1;
			combatActionEnter = combatController.combatAction1HoverInteractableCheck;
		}
		else if (gameObject.name == "skill2")
		{
			combatAction = combatController.combatAction2;
			combatActionEnter = combatController.combatAction2HoverInteractableCheck;
		}
		else if (gameObject.name == "skill3")
		{
			combatAction = combatController.combatAction3;
			combatActionEnter = combatController.combatAction3HoverInteractableCheck;
		}
		else if (gameObject.name == "skill4")
		{
			combatAction = combatController.combatAction4;
			combatActionEnter = combatController.combatAction4HoverInteractableCheck;
		}
	}

	private EventTrigger.Entry createTrigger(EventTriggerType eType, OnPointerDelegate onPointerDelegate)
	{
		EventTrigger.Entry trigger = new EventTrigger.Entry();
		trigger.eventID = eType;
		// The lambda captures the passed handler and casts the event data to PointerEventData
		// before calling it.
		trigger.callback.AddListener((data) => { onPointerDelegate((PointerEventData)data); });

		return trigger;
	}

	private delegate void OnPointerDelegate(PointerEventData data);

	public void OnPointerDownDelegate(PointerEventData data)
    {
		// Presses on a non-interactable button are ignored.
		if (gameObject.GetComponent<Button>().IsInteractable())
        {
			combatAction();
		}
    }

	public void OnPointerEnterDelegate(PointerEventData data)
	{
		if (gameObject.GetComponent<Button>().IsInteractable())
		{
			combatActionEnter();
		}
	}

	public void OnPointerExitDelegate(PointerEventData data)
	{
		// There is no interactable check here, so the hover exit reaches the controller even when
		// the button is disabled.
		combatController.combatActionHoverExit();
	}
}
