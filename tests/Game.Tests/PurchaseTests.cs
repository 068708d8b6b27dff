/*
 * Drives the purchase flow through the UI of a booted game, each test in its own fresh save
 * folder. Every purchase first opens the purchase view from the map and passes the year gate
 * before the shop is reached. Ownership of the unlock-all product is store state shared across
 * tests, so each test that sets it clears it in a finally block. The tests check that unlocking
 * follows only what the store reports as owned, that it lifts the floor lock, and that it survives
 * a restart and a long-pressed reset.
 */
using Game.Core;
using Game.Manager;
using Store;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class PurchaseTests
    {
        /// <summary>
        /// Path prefix of the gate; joined with "Year" and "BtnOK" to reach its input field and
        /// confirm button.
        /// </summary>
        private const string Gate = "UI/PurchaseView/Gate/";

        /// <summary>
        /// FindPath yields null for a missing object and the result is dereferenced directly, so a
        /// floor must already be open when this is called.
        /// </summary>
        private static bool IsLockMaskShown()
        {
            GameObject mask = EngineHost.FindPath("UI/SceneView/LockMask");
            return mask.activeSelf;
        }

        /// <summary>
        /// The frame runs after opening and after buying let the view appear and the purchase
        /// result be applied before the caller asserts anything.
        /// </summary>
        private static void BuyFromTheMap(string year)
        {
            EngineHost.Click("UI/MapView/BtnPurchase");
            EngineHost.RunFrames(5);
            EngineHost.Type(Gate + "Year", year);
            EngineHost.Click(Gate + "BtnOK");
            EngineHost.Click("UI/PurchaseView/Shop/BtnBuy");
            EngineHost.RunFrames(5);
        }

        [Fact]
        public void OwnedUnlockAllOpensTheFloorsAndOutlivesRestartAndReset()
        {
            TestGame.InDataDir(dir =>
            {
                try
                {
                    TestGame.StartOnMap(dir);
                    TestGame.OpenFloor("BtnSceneB");
                    // On a fresh save floor B starts locked.
                    Assert.True(IsLockMaskShown());
                    EngineHost.Click("UI/SceneView/BtnBack");
                    EngineHost.RunFrames(30);

                    // The store answers unpaid until the account owns the product.
                    BuyFromTheMap("1980");
                    Assert.False(Singleton<SaveManager>.Instance.IsUnlock);
                    // The unpaid attempt leaves the purchase view open, so it is closed before
                    // trying again.
                    EngineHost.Click("UI/PurchaseView/BtnClose");
                    EngineHost.RunFrame();
                    AppStore.SetOwned(PurchasingManager.UNLOCK_ALL, true);
                    BuyFromTheMap("1980");
                    Assert.True(Singleton<SaveManager>.Instance.IsUnlock);
                    // A successful purchase removes the purchase view entirely.
                    Assert.Null(EngineHost.FindPath("UI/PurchaseView"));
                    TestGame.OpenFloor("BtnSceneB");
                    Assert.False(IsLockMaskShown());
                    // The storage box lock button is hidden as well once everything is unlocked.
                    Assert.False(EngineHost.FindPath("StorageBox/BtnLock").activeInHierarchy);

                    // Booting again on the same folder acts as a restart, so the unlock must be
                    // read back from the save.
                    TestGame.StartOnMap(dir);
                    // Reset is a long press: pointer down, 90 frames held, then pointer up; the
                    // unlock must outlast it.
                    EngineHost.Pointer("UI/MapView/BtnReset", EventTriggerType.PointerDown);
                    EngineHost.RunFrames(90);
                    EngineHost.Pointer("UI/MapView/BtnReset", EventTriggerType.PointerUp);
                    EngineHost.RunFrames(60);
                    TestGame.OpenFloor("BtnSceneB");
                    Assert.False(IsLockMaskShown());
                }
                finally
                {
                    // Cleared even when an assert fails, so later tests start with the product
                    // unowned.
                    AppStore.SetOwned(PurchasingManager.UNLOCK_ALL, false);
                }
            });
        }

        [Fact]
        public void GateLetsOnlyAnAdultYearThrough()
        {
            TestGame.InDataDir(dir =>
            {
                TestGame.StartOnMap(dir);
                EngineHost.Click("UI/MapView/BtnPurchase");
                EngineHost.RunFrames(5);
                int now = System.DateTime.Now.Year;
                // An empty entry, a non-numeric one, a year 17 years back and one 18 years back;
                // only index 3 may open the shop.
                string[] years = { "", "19x0", (now - 17).ToString(), (now - 18).ToString() };
                for (int i = 0; i < years.Length; i++)
                {
                    EngineHost.Type(Gate + "Year", years[i]);
                    EngineHost.Click(Gate + "BtnOK");
                    // A rejected year keeps the gate in place, so the next pass types into the
                    // same field.
                    Assert.Equal(i == 3, EngineHost.FindPath("UI/PurchaseView/Shop").activeSelf);
                }
            });
        }

        [Fact]
        public void RestoreUnlocksOnlyWhatTheStoreReportsOwned()
        {
            TestGame.InDataDir(dir =>
            {
                TestGame.StartOnMap(dir);
                PurchasingManager purchasing = Singleton<PurchasingManager>.Instance;
                // With nothing owned, Restore reports false and the save stays locked.
                Assert.False(purchasing.Restore());
                Assert.False(Singleton<SaveManager>.Instance.IsUnlock);
                try
                {
                    AppStore.SetOwned(PurchasingManager.UNLOCK_ALL, true);
                    Assert.True(purchasing.Restore());
                    Assert.True(Singleton<SaveManager>.Instance.IsUnlock);
                }
                finally
                {
                    AppStore.SetOwned(PurchasingManager.UNLOCK_ALL, false);
                }
            });
        }
    }
}
