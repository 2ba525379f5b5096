using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Contoller : MonoBehaviour
{
    public GameObject cam;

    private void Start()
    {
        StartCoroutine(Manager());
    }

    IEnumerator Manager()
    {
        while(true)
        {
            // Runs once per frame while the button or touch is held.
            if(Input.GetMouseButton(0))
            {
                Ray ray = cam.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                Vector3 rot = gameObject.transform.position;
                RaycastHit hit;
                if(Physics.Raycast(ray,out hit))
                {
                    // Only x follows the hit, doubled: a hit at 1.5 puts the object at 3. Without
                    // a hit the object stays put.
                    rot.x = hit.point.x * 2f;
                   transform.position = rot;
                }
            }
            yield return null;
        }
    }
}
