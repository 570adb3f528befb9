using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Represents controller schemes that are specified in the project.
/// </summary>
[CreateAssetMenu(fileName = "InputSetting", menuName = "New Setting File/InputSettings", order = 1)]
public class InputSettings : ScriptableObject
{
	/// <summary>
	/// Schemes that lock and hide the cursor; all others show it.
	/// </summary>
	public List<ControllerScheme> SchemesThatHidesTheMouse;
}
