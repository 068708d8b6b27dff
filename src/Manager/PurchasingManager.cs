using Game.Core;
using Game.Main.View;
using Store;
using UnityEngine;

namespace Game.Manager
{
    /// <summary>
    /// "Unlock all" (floors 2 to 6) through the app store. Only a product the store reports owned
    /// unlocks; the store's answer at start-up, Buy and Restore are the only ways in.
    /// </summary>
    public class PurchasingManager : Singleton<PurchasingManager>
    {
        public const string UNLOCK_ALL = "unlock_all";

        public bool IsUnlock { get; private set; }

        public PurchasingManager()
        {
            IsUnlock = AppStore.Restore().Contains(UNLOCK_ALL);
        }

        public bool Buy()
        {
            if (!AppStore.Buy(UNLOCK_ALL))
            {
                Debug.Log("Purchase not completed: " + UNLOCK_ALL);
                return false;
            }
            Unlock();
            return true;
        }

        public bool Restore()
        {
            if (!AppStore.Restore().Contains(UNLOCK_ALL))
            {
                Debug.Log("Nothing to restore");
                return false;
            }
            Unlock();
            return true;
        }

        private void Unlock()
        {
            IsUnlock = true;
            Singleton<Scene>.Instance.UnlockScene();
        }
    }
}
