using UnityEngine;

/// <summary>
/// An general interface your objects should conform to if you want them to respond to
/// InteractableSystem. Via this interface, you let InteractableSystem know how to handle the
/// object and which actions to sue the player with if the user looks at this object. To add more
/// interactions, modify Interaction class and InteractableSystem to handle it
/// </summary>
public interface IInteractable {

    /// <summary>
    /// Exactly three interaction slots; adding a fourth means changing this interface and every
    /// implementer.
    /// </summary>
    Interaction GetInteraction1 { get; }
    Interaction GetInteraction2 { get; }
    Interaction GetInteraction3 { get; }

    void OnLookEnter();
    void OnLookExit();

    void InitializeInteractions();
}
