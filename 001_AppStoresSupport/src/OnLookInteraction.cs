/*
 * Pairs a look callback with a check; Interactable runs InteractionMethod on look enter or exit
 * only when IsActive returns true.
 */
using System;
using UnityEngine;

public class OnLookInteraction {
    public delegate bool CheckMethod();

    public Action InteractionMethod;
    public CheckMethod IsActive;

    public OnLookInteraction(Action method, CheckMethod checkMethod) {
        InteractionMethod = method;
        IsActive = checkMethod;
    }
}
