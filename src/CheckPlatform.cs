/*
 * Maps the running platform to a short name; BloomManager compares against these strings.
 */
using UnityEngine;

public class CheckPlatform : MonoBehaviour
{

    public static string GetPlatformName()
    {
        return GetPlatformForAssetBundles(Application.platform);
    }

    static string GetPlatformForAssetBundles(RuntimePlatform platform)
    {
        switch (platform)
        {
            case RuntimePlatform.Android:
                return "Android";
            case RuntimePlatform.IPhonePlayer:
                return "iOS";
            // All Windows Store player architectures share the desktop player's name.
            case RuntimePlatform.WSAPlayerX86:
            case RuntimePlatform.WSAPlayerX64:
            case RuntimePlatform.WSAPlayerARM:
            case RuntimePlatform.WindowsPlayer:
                return "Windows";
            case RuntimePlatform.OSXPlayer:
                return "OSX";
            case RuntimePlatform.tvOS:
                return "tvOS";
            // Any unlisted platform, including the editor, yields null, so string comparisons
            // against it simply fail.
            default:
                return null;
        }

        
    }
}
