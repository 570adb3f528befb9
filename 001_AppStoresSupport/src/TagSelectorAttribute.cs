using UnityEngine;

/// <summary>
/// Marks a string field or string array as holding tag names, so the editor offers the project's
/// tags to pick from.
/// </summary>
public class TagSelectorAttribute : PropertyAttribute
{
}
