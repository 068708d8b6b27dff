using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Builds the boot scene that Unity's scene file would hold and starts the game; the Player and the tests call Start.
/// The UI root "UI" is a screen-space Canvas in pixels: kept at the screen centre with the screen's size, so a UI
/// object's world position is its screen position (origin bottom-left). Web requests go to web, a base address
/// (file:// or http://), by default the promotion server's stand-in (stubs/web/, copied to the output).
/// </summary>
public static class Boot
{
    public static void Start(string dataPath, SystemLanguage language = SystemLanguage.English,
        RuntimePlatform platform = RuntimePlatform.LinuxPlayer, int width = 1280, int height = 720, string web = null)
    {
        WWW.baseAddress = string.IsNullOrEmpty(web) ? new Uri(Path.Combine(AppContext.BaseDirectory, "web")).AbsoluteUri : web;
        // Numbers in saves are written with the current culture; keep it fixed.
        CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        EngineHost.persistentDataPath = dataPath;
        EngineHost.systemLanguage = language;
        EngineHost.platform = platform;
        EngineHost.SetDisplay(width, height);
        EngineHost.Reset();

        Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 3.6f;
        camera.transform.position = new Vector3(0, 0, -10);
        new GameObject("Light").AddComponent<Light>();
        new GameObject("UI", typeof(RectTransform), typeof(Canvas));
        new GameObject("EventSystem").AddComponent<EventSystem>();
        new GameObject("Client").AddComponent<Client>();
    }

    static readonly string[] Codes =
    {
        "da", "Danish", "nl", "Dutch", "en", "English", "fi", "Finnish", "fr", "French", "de", "German", "id", "Indonesian",
        "it", "Italian", "ja", "Japanese", "ko", "Korean", "pt", "Portuguese", "ru", "Russian", "es", "Spanish", "sv", "Swedish", "tr", "Turkish"
    };

    /// <summary>A LANG value such as de_DE.UTF-8 or zh_TW as a SystemLanguage: one the game's texts tell apart, else Unknown.</summary>
    public static SystemLanguage Language(string lang)
    {
        if (string.IsNullOrEmpty(lang) || lang == "C" || lang == "POSIX" || lang.StartsWith("C.")) return SystemLanguage.English;
        string[] p = lang.Split('.', '@')[0].Split('_', '-');
        string code = p[0].ToLowerInvariant(), region = p.Length > 1 ? p[1].ToUpperInvariant() : "";
        if (code == "zh")
            return region == "TW" || region == "HK" || region == "MO" || region == "HANT" ? SystemLanguage.ChineseTraditional
                : region == "" ? SystemLanguage.Chinese : SystemLanguage.ChineseSimplified;
        int i = Array.IndexOf(Codes, code);
        return i >= 0 && i % 2 == 0 ? Enum.Parse<SystemLanguage>(Codes[i + 1]) : SystemLanguage.Unknown;
    }

    /// <summary>android, ios or standalone (Linux); false for any other name.</summary>
    public static bool Platform(string name, out RuntimePlatform platform)
    {
        switch (name)
        {
            case "android": platform = RuntimePlatform.Android; return true;
            case "ios": platform = RuntimePlatform.IPhonePlayer; return true;
            default: platform = RuntimePlatform.LinuxPlayer; return name == "standalone";
        }
    }
}
