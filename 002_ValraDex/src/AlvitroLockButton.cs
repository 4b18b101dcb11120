/*
 * Keeps a lock button visible only while the account is not premium, and lets the player tap it to
 * start an authorization request. Visibility is set once in Start from the current flag, and then
 * follows every AuthEvent until the component is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlvitroLockButton : MonoBehaviour
{
    public Button lockButton;

    // Start is called before the first frame update
    void Start()
    {
        // 条件成立 会认为是付费版
        if (lockButton != null)
        {
            // The handler is subscribed only when a button is assigned; the unsubscribe in
            // OnDestroy does nothing if it never was.
            ValraDex.AlvitroHelper.AuthEvent += DealLock;

            lockButton.onClick.AddListener(() => { LockOnClick(); });

            if (ValraDex.AlvitroHelper.IsPremiumAccount)
            {
                lockButton.gameObject.SetActive(false);
            }
            else
            {
                lockButton.gameObject.SetActive(true);
            }
        }
    }

    private void LockOnClick()
    {
        ValraDex.AlvitroHelper.Auth();
    }

    private void DealLock(bool IsPremiumAccount)
    {
        if (lockButton != null)
        {
            if (IsPremiumAccount)
            {
                lockButton.gameObject.SetActive(false);
            }
            else
            {
                lockButton.gameObject.SetActive(true);
            }
        }
    }

    private void OnDestroy()
    {
        ValraDex.AlvitroHelper.AuthEvent -= DealLock;
    }
}
