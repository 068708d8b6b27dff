/*
 * The three platform kinds that ClientConfig.PLATFORM maps the host's platform onto.
 */
namespace BasicScript
{
    public enum PlatformType
    {
        IOS,
        ANDROID,
        Standalone
    }
}
