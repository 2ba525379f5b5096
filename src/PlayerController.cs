/*
 * Each frame, while the left mouse button is held, casts a ray from the camera through the cursor
 * and places the player at twice the hit's x, keeping its y and z.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the last instance to wake wins.
    /// </summary>
    public static PlayerController instance;
    public GameObject cam;
    // True on a frame where the held mouse moved the player, so DragonManager eases back otherwise.
    public bool isRight;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        StartCoroutine(Manager());
    }

    IEnumerator Manager()
    {
        while(true)
        {
            isRight = false;
            if(Input.GetMouseButton(0))
            {
                Ray ray = cam.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                Vector3 pos = gameObject.transform.position;
                RaycastHit hit;
                if(Physics.Raycast(ray,out hit))
                {
                    // Doubling: a hit at x 1.5 moves the player to x 3.
                    pos.x = hit.point.x * 2f;
                    isRight = true;
                   transform.position = pos;
                }
            }
            yield return null;
        }
    }
}
