/*
 * Gives a built entity three interactions, each offered only in author mode. Manipulate hands it
 * to the placement helper as a move. Edit opens the edit panel only when the looked-at
 * interactable has IEditable components. Delete destroys it and saves. InitializeInteractions must
 * run before Manipulate because it caches the PlacedEntity passed on.
 */
using UnityEngine;

public class InteractableBuildable : Interactable
{
    PlacedEntity placedEntity;
    IEditable[] editables;

    public void Manipulate()
    {
        PlayerManager.EntityPlacementHelper.PlaceEntity(placedEntity, true);
    }
    
    public void Edit()
    {
        editables = InteractablesSystem.CurrentlyLookedAtInteractable.GetComponents<IEditable>();
        if (editables != null && editables.Length > 0)
            UIManager.Instance.OpenPanel(UI_Panels.EditBuiltEntityPanel);
    }

    public void Delete()
    {
        SaveManager.DestroyAndSave(gameObject);
    }

    public override void InitializeInteractions()
    {
        Mode = InteractablesSystem.InteractableMode.Build;
        Interaction1 = new Interaction("Manipulate", InteractionIconName.Manipulate, Manipulate, BuildCheck);
        placedEntity = GetComponent<PlacedEntity>();
        Interaction2 = new Interaction("Edit",  InteractionIconName.Edit, Edit, BuildCheck);
        interaction3 = new Interaction("Delete", InteractionIconName.Delete, Delete, BuildCheck);
    }

    bool BuildCheck()
    {
        return GameManager.IsAuthorMode;
    }
}
