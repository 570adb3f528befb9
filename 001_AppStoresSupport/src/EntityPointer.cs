/*
 * Lets a child part refer back to its owning PlacedEntity, which assigns it during initialization;
 * subclasses may override both members.
 */
using UnityEngine;

public class EntityPointer : MonoBehaviour
{
    protected PlacedEntity _entityToInterAct = default;
    public virtual PlacedEntity EntityToInterAct
    {
        get
        {
            return _entityToInterAct;
        }
    }

    public virtual void SetEntityToInterAct(PlacedEntity entityToSet)
    {
        _entityToInterAct = entityToSet;
    }
}
