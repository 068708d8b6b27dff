using UnityEngine;

namespace BasicScript
{
    public static class ClientConfig
    {
        /// <summary>
        /// Follows the platform the host reports; desktops and the editor play with the mouse.
        /// </summary>
        public static PlatformType PLATFORM
        {
            get
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                    return PlatformType.IOS;
                if (Application.platform == RuntimePlatform.Android)
                    return PlatformType.ANDROID;
                return PlatformType.Standalone;
            }
        }
    }
}
