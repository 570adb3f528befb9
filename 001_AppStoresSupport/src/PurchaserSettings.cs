using UnityEngine;

/// <summary>
/// The terms of the purchase prompt that SceneUnlockPaymentPanel shows.
/// </summary>
[CreateAssetMenu(fileName = "PurchaserSettings", menuName = "New Setting File/PurchaserSettings", order = 1)]
public class PurchaserSettings : ScriptableObject
{
    public string PPTitleTerm;
    public string PPBodyTerm;
}
