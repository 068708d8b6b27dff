using Game.Core;

namespace Game.Manager
{
    public class PurchasingManager : Singleton<PurchasingManager>
    {
    }
}
