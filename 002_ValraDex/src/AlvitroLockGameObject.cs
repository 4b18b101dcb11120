/*
 * Shows the assigned object while the account is not premium and hides it once premium, setting it
 * in Start and then following each AuthEvent until destroyed.
 */
using UnityEngine;

public class AlvitroLockGameObject : MonoBehaviour
{
    public GameObject lockGameObject;

    // Start is called before the first frame update
    void Start()
    {
        // 条件成立 会认为是付费版
        if (lockGameObject != null)
        {
            // The handler stays registered on the static event until OnDestroy removes it, so it
            // does not outlive this component.
            ValraDex.AlvitroHelper.AuthEvent += DealLock;

            if (ValraDex.AlvitroHelper.IsPremiumAccount)
            {
                lockGameObject.SetActive(false);
            }
            else
            {
                lockGameObject.SetActive(true);
            }
        }
    }

    private void DealLock(bool IsPremiumAccount)
    {
        if (lockGameObject != null)
        {
            if (IsPremiumAccount)
            {
                lockGameObject.SetActive(false);
            }
            else
            {
                lockGameObject.SetActive(true);
            }
        }
    }

    private void OnDestroy()
    {
        ValraDex.AlvitroHelper.AuthEvent -= DealLock;
    }
}
