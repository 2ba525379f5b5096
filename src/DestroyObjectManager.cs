/*
 * Component with empty Start and Update; it does nothing at runtime.
 */
using UnityEngine;

public class DestroyObjectManager : MonoBehaviour
{

    private void Start() {
        
    }

    private void Update() {
        
    }
}
