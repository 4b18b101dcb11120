// The SDK's lock objects that the Menu builder places: a lock button (a UI Button) and a lock
// object, both shown while the account is not premium and following AlvitroHelper.AuthEvent.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        public static void MenuLocks()
        {
            var lockButton = Obj<AlvitroLockButton>("AlvitroLockButton");
            lockButton.lockButton = Obj<Button>("LockButton", lockButton.gameObject);
            var lockObject = Obj<AlvitroLockGameObject>("AlvitroLockGameObject");
            lockObject.lockGameObject = Obj("Lock", lockObject.gameObject);
        }
    }
}
