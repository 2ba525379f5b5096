/*
 * Turns bloom off on iPad and Windows, then back on for Windows when it is not a mobile platform;
 * elsewhere the component keeps its setting.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class BloomManager : MonoBehaviour
{


    private void OnEnable()
    {
        if(CheckPlatform.GetPlatformName() == "Windows" || SystemInfo.deviceModel.Contains("iPad"))
        {
            gameObject.GetComponent<BloomOptimized>().enabled = false;
        }

        if(CheckPlatform.GetPlatformName() == "Windows" && !Application.isMobilePlatform)
        {
            gameObject.GetComponent<BloomOptimized>().enabled = true;
        }
        
    }
}
