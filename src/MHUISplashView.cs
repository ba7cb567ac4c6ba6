/*
 * Waits two seconds after Start, then loads the scene named MovieScene.
 */
using UnityEngine;
using System.Collections;

public class MHUISplashView : MonoBehaviour
{
	
	void Start() 
	{
		StartCoroutine(load());
	}
	
	public IEnumerator load()
	{
		yield return new WaitForSeconds(2.0f);
        Application.LoadLevel("MovieScene");
	}
}
