/*
 * Serializable holder for one GameObject reference, editable in Unity's Inspector when used as a
 * field.
 */
using UnityEngine;

[System.Serializable]
public class ChangeCharacter
{
    public GameObject Model;
   
}
