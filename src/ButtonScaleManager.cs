/*
 * Pulses the object's scale between two sizes forever, using unscaled time so it keeps running
 * while the game is paused via timeScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtonScaleManager : MonoBehaviour
{

    public Vector3 minScale = new Vector3();
    public Vector3 maxScale = new Vector3();
    public float time0 = 0.5f;
    public float time1 = 0.5f;

    private void OnEnable()
    {
        StartCoroutine(Manager());
    }

    IEnumerator Manager()
    {
        while(true)
        {
            LeanTween.scale(gameObject,minScale,time0).setIgnoreTimeScale(true);
            yield return StartCoroutine(WaitForRealSeconds(time0));
            LeanTween.scale(gameObject,maxScale,time1).setIgnoreTimeScale(true);
            yield return StartCoroutine(WaitForRealSeconds(time1));
        }
        
    }

    /// <summary>
    /// WaitForSeconds follows Time.timeScale; polling realtimeSinceStartup each frame makes the
    /// wait match the tweens that ignore time scale.
    /// </summary>
    IEnumerator WaitForRealSeconds(float delay)
     {
         float start = Time.realtimeSinceStartup;
     
         while (Time.realtimeSinceStartup < start + delay)
         {
             yield return null;
         }
     }
}
