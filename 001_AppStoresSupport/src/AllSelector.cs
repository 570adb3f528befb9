/*
 * Makes this toggle a select-all control: each change sets every sibling toggle under the same
 * parent to its value, and its label is centred.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AllSelector : MonoBehaviour
{
    private Toggle toggle;

    void Awake()
    {
        toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(a => {
            foreach (Transform item in transform.parent)
            {
                if (item != transform)
                {
                    item.GetComponent<Toggle>().isOn = toggle.isOn;
                }
            }
        });
        GetComponentInChildren<TextMeshProUGUI>().alignment = TextAlignmentOptions.Center;
    }
}
