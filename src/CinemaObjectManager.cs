/*
 * Fires the EventTrigger on the list object at a given index. Out-of-range indexes and objects
 * without an EventTrigger are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class CinemaObjectManager : MonoBehaviour {

    public List<GameObject> _lst_object;

    public void PlayCinemaObject(int index)
    {
        if (index < 0 || index >= _lst_object.Count)
            return;

        EventTrigger eventTrigger = _lst_object[index].GetComponent<EventTrigger>();
        if (eventTrigger)
            eventTrigger.Trigger();
    }
	
}
