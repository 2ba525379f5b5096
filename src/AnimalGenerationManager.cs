/*
 * Spawns randomly chosen animal prefabs from a pool at a fixed point whenever GameManager raises
 * its play event. Each spawn copies the point's position and rotation, adds a random roll around z
 * and parents the object under a container. It then waits an interval that drifts randomly within
 * bounds set by the initial value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimalGenerationManager : MonoBehaviour
{
    public GameObject generationObject_c;
    public GameObject generationPoint_c;
    public GameObject[] prefabs;
    public GameObject parentGeneration;
    public float speedGeneration = 1f;
    /// <summary>
    /// Interval captured in Awake; the clamp limits in the spawn loop are derived from it.
    /// </summary>
    private float startSpeed;

    private void Awake()
    {
        startSpeed = speedGeneration;
    }

    private void OnEnable()
    {
        GameManager.play += RunGeneration;
    }

    private void OnDisable()
    {
        GameManager.play -= RunGeneration;
    }

    private void RunGeneration()
    {
        // Every play event starts another spawn loop alongside any already running.
        StartCoroutine(GenerationManager());
    }

    IEnumerator MainManager()
    {
        Vector3 angle = generationObject_c.transform.localEulerAngles;

        while(true)
        {
            float time = UnityEngine.Random.Range(0.05f,0.2f);
            angle.y = -65f;
            LeanTween.rotateLocal(generationObject_c,angle,time);
            yield return new WaitForSeconds(time);
            angle.y = 65f;
            LeanTween.rotateLocal(generationObject_c,angle,time);
            yield return new WaitForSeconds(time);
        }
    }

    IEnumerator GenerationManager()
    {

        while(true)
        {
            GameObject newObj = PoolManager.Instance.CreateObj(SelectObject().name);
            newObj.transform.position = generationPoint_c.transform.position;
            newObj.transform.parent = parentGeneration.transform;
            Vector3 angle = generationPoint_c.transform.eulerAngles;
            // Integer Range excludes its max, so the roll is 0 to 179 degrees.
            angle.z +=  UnityEngine.Random.Range(0, 180);
            newObj.transform.eulerAngles = angle;
            yield return new WaitForSeconds(speedGeneration);

            // Random walk: an interval of 1.0 becomes something from 0.75 to 1.25, kept between half and
            // one and a half times the starting interval.
            speedGeneration = Mathf.Clamp(UnityEngine.Random.Range(speedGeneration - 0.25f, speedGeneration + 0.25f), startSpeed * 0.5f, startSpeed * 1.5f);
        }
    }

    GameObject SelectObject()
    {
        // Integer Range excludes the upper bound, so any index is valid; an empty array throws
        // here.
        int index = UnityEngine.Random.Range(0,prefabs.Length);
        return prefabs[index];
    }

}
