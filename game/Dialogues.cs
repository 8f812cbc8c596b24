/*
 * Plays a dialogue by instantiating the Resources prefab of that name. It only does so if the name
 * is in dialogueNames, DialogUI.ended is true and no pause is running, and it then refuses further
 * dialogues for two seconds.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
public class Dialogues : MonoBehaviour {
	
	private static readonly string[] dialogueNames = {
		"FreeRoam", "Intro", "SkipIntro",
		"Bill1", "Bill2", "Bill3", "Bill4", "Bill5",
		"NoReport",
		"Marcus1", "Marcus2", "Marcus3", "Marcus4", "Marcus5", "Marcus6",
		"Arrest"
	};
	
	private GameObject dialogue;
	
	private bool pause;
	
	public IEnumerator playDialogue(string dialogueName) {
		if (System.Array.IndexOf(dialogueNames, dialogueName) >= 0
		&& DialogUI.ended == true
		&& !pause) {
			Instantiate(Resources.Load(dialogueName));
			// Set before waiting, so calls during the two seconds are refused until Pause clears
			// it.
			pause = true;
			yield return StartCoroutine(Pause());
		}
	}

	IEnumerator Start () {
		yield return new WaitForSeconds(2);
		pause = false;
	}


	public IEnumerator Pause () {
		yield return new WaitForSeconds(2);
		pause = false;
	}
}
