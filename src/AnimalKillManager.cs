/*
 * Gives a freshly enabled animal a one-second window in which touching a barrier-tagged trigger
 * plays its particles and hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimalKillManager : MonoBehaviour
{
    public GameObject animalObj;
    public GameObject particelSystem;
    private bool isBlock;
    private Coroutine timer;

    private void OnEnable()
    {
        isBlock = false;
        timer = StartCoroutine(Timer());
    }

    public void RunKill()
    {
        particelSystem.GetComponent<ParticleSystem>().Play();
        animalObj.SetActive(false);
    }

    IEnumerator Timer()
    {
        yield return new WaitForSeconds(1f);
        isBlock = true;
    }

    private void OnTriggerEnter(Collider col)
    {
        if(!isBlock)
        {
            if(timer != null)
            {
                StopCoroutine(timer);
            }
            if(col.gameObject.tag == "barrier")
            {
                RunKill();
            }
        }    
    }

}
