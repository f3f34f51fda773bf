/*
 * Loads the scene given by Game_Save.Gs.nextScene asynchronously, holding activation until
 * progress reaches 0.9, where Unity's async load waits for activation, and then allowing the
 * switch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour {


	// Use this for initialization
	void Start () {
		StartCoroutine (LoadScene());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator LoadScene(){
		yield return null;
		Resources.UnloadUnusedAssets ();
		AsyncOperation oper = SceneManager.LoadSceneAsync (Game_Save.Gs.nextScene);

		oper.allowSceneActivation = false;

		while (!oper.isDone) {
			if (oper.progress >= 0.9f)
			{
				oper.allowSceneActivation = true;
			}

			yield return null;
		}
	}
}
