/*
 * Tweens a mask mesh's colour and alpha: on enable it starts opaque white and fades out over three
 * seconds, and the static Instance lets other code run further fades.
 */
using UnityEngine;

public class CameraMaskManager : MonoBehaviour
{
    public GameObject mask;
    private static CameraMaskManager instance = null;
    public static CameraMaskManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Found lazily on first access and cached; returns null if none is in the scene.
                instance = (CameraMaskManager)FindObjectOfType(typeof(CameraMaskManager));
            }
            return instance;
        }
    }
    private void OnEnable()
    {
       DeactiveMask();
    }

    void DeactiveMask()
    {
        mask.GetComponent<MeshRenderer>().material.color = new Color(1,1,1,1);
        LeanTween.alpha(mask,0f,3f);
    }

    public void Edit(Color runCol,float toAlpha,float time)
    {
        // Cancelling first stops an earlier fade from overwriting the new colour.
        LeanTween.cancel(mask);
        mask.GetComponent<MeshRenderer>().material.color = runCol;
        LeanTween.alpha(mask,toAlpha,time).setIgnoreTimeScale(true);
    }

    public void EditCol(Color toCol,float time)
    {
        LeanTween.cancel(mask);
        LeanTween.color(mask,toCol,time).setIgnoreTimeScale(true);
    }
}
