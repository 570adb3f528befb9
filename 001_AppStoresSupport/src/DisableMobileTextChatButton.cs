/*
 * Removes its GameObject at Awake in author mode, or when the session type's name matches Visitor.
 */
using UnityEngine;


public class DisableMobileTextChatButton : MonoBehaviour
{
    void Awake()
    {
        bool isVisitor = GameManager.SessionType.ToString() == SessionType.Visitor.ToString();
        if (GameManager.IsAuthorMode ||
            isVisitor)
        {
            Destroy(this.gameObject);
        }
    }
}
