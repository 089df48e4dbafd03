/*
 * Caches this object's Animation component at start, then plays the clip named by an event
 * message's string parameter.
 */
using UnityEngine;

public class CinemaObjectAnimation : MonoBehaviour
{
    Animation _animation;

    // Use this for initialization
    void Start()
    {
        _animation = GetComponent<Animation>();
    }

    public void Start_Cinema_Animation(EventTriggerMessage message)
    {
        _animation.Play(message.strParam);
    }
}
