/*
 * When an actorObject is assigned, has the scene's NewEndingCredit create and animate the actor
 * for the sceneIndex entry, then always deactivates its own GameObject.
 */
using System;
using UnityEngine;
using Dba;

public class EndingCreditActorDummy : MonoBehaviour
{
    public int sceneIndex;
    public int actor;
    public GameObject actorObject;
    public int playAnimationIndex;

    private void Start()
    {
        if (actorObject != null)
        {
            NewEndingCredit instance = UnityEngine.Object.FindObjectOfType<NewEndingCredit>();
            instance.CreateActor(instance.sceneInfoList[sceneIndex]);
            instance.PlayActorAnimation(instance.sceneInfoList[sceneIndex]);
        }
        gameObject.SetActive(false);
    }
}
