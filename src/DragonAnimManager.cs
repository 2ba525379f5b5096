/*
 * Shakes the object along local x between 0.5 and 0, each move taking time seconds, starting in
 * Start and looping until StopManager halts it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DragonAnimManager : MonoBehaviour
{
    private Coroutine manager;
    private Vector3 pos = Vector3.zero;
    public  float move = 0.05f;
    public float time = 0.1f;
    private void Start()
    {
        RunManager();
    }

    void RunManager()
    {
        manager = StartCoroutine(Manager());
    }

    void StopManager()
    {
        if(manager != null)
        {
            StopCoroutine(manager);
            // Cancelling the tweens keeps a running move from finishing after the loop stops.
            LeanTween.cancel(gameObject);
        }
    }

    IEnumerator Manager()
    {
        while(true)
        {
            LeanTween.moveLocalX(gameObject,0.5f,time);
            yield return new WaitForSeconds(time);
             LeanTween.moveLocalX(gameObject,0f,time);
            yield return new WaitForSeconds(time);
        }
    }
}
