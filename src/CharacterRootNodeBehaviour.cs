/*
 * Looks up the owning CharacterBehaviour on this object or a parent at Start; character stays null
 * until then.
 */
using UnityEngine;

public class CharacterRootNodeBehaviour : MonoBehaviour  {

    [HideInInspector]
    public CharacterBehaviour character { get; private set; }

    void Start()
    {
        character = GetComponentInParent<CharacterBehaviour>();
    }
}
