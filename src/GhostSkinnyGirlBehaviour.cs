/*
 * Counts feedings, reports whether the count is still below the limit, saves and restores that
 * count as four bytes of level data, and starts a dissolve effect on a child.
 */
using UnityEngine;
using System;

public class GhostSkinnyGirlBehaviour : MonoBehaviour {

    private int eatingCount = 0;

    public int maxEatingCount = 3;

    public void AddEatingCount()
    {
        eatingCount++;
    }

    public void IsAppear(EventTriggerMessage message)
    {
        // With the default limit of 3, the result becomes 0 after the third AddEatingCount call.
        message.result = (eatingCount < maxEatingCount) ? 1 : 0;
    }

    private void Save(LevelInfoArgs args)
    {
        args.data = new byte[4];
        Buffer.BlockCopy(BitConverter.GetBytes(eatingCount), 0, args.data, 0, sizeof(int));
        args.proceed = true;
    }

    private void Load(LevelInfoArgs args)
    {
        // Reads back the four bytes written by Save, in the same platform byte order.
        eatingCount = BitConverter.ToInt32(args.data, 0);
        args.proceed = true;
    }

    public void PlayDissolveEffect()
    {
        DissolveEffectBehaviour behaviour = gameObject.GetComponentInChildren<DissolveEffectBehaviour>();
        if (behaviour != null)
            behaviour.StartEffect(3f);
    }
}
