/*
 * Loops forever once started. Each of the two assigned objects in turn rises 50 units along local
 * Y over half a second, drops back over the next half second, and then waits two seconds before
 * the other object moves.
 */
using UnityEngine;
using System.Collections;

public class AnimManager : MonoBehaviour
{
	public GameObject elem_0;
	public GameObject elem_1;
	
	void Start()
	{
		StartCoroutine(Manager());
	}
	
	IEnumerator Manager()
	{
		float posY = 0;
		while (true)
		{
			posY = elem_0.transform.localPosition.y;
			LeanTween.moveLocalY(elem_0, posY + 50, 0.5f).setEase(LeanTweenType.easeOutQuad);
			yield return new WaitForSeconds(0.5f);
			LeanTween.moveLocalY(elem_0, posY, 0.5f).setEase(LeanTweenType.easeInQuad);
			
			// The return tween uses 0.5 s of this 2 s wait, so elem_0 is back at posY before the
			// next pass reads its position again.
			yield return new WaitForSeconds(2);
			posY = elem_1.transform.localPosition.y;
			LeanTween.moveLocalY(elem_1, posY + 50, 0.5f).setEase(LeanTweenType.easeOutQuad);
			yield return new WaitForSeconds(0.5f);
			LeanTween.moveLocalY(elem_1, posY, 0.5f).setEase(LeanTweenType.easeInQuad);
			yield return new WaitForSeconds(2);
		}
	}
}
