/*
 * Runs the losing sequence: YouLose flags the game as ended, shows the bill and a failure message
 * with a random taunt and the elapsed seconds, waits five seconds, resets global state and reloads
 * the world scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

[System.Serializable]
public class WinFailConditions : MonoBehaviour
{

 	public TextMesh endText;
	public Renderer bill;
	[HideInInspector] public float startTime;
	[HideInInspector] public bool gameHasEnded;
	string[] loseText = { 
						"YOU ARE\nAN IMBECILE.",
						"YOU HAVE FAILED\nWHERE INFANTS\nSUCCEEDED.",
						"YOU'RE A\nDISGUSTING PIG.",
						"HOW DO YOU\nMANAGE TO\nDRESS YOURSELF?" 
					 	};

	// Use this for initialization
	void Start ()
	{
		// Elapsed time is Time.time minus this, measured from when this component starts.
		startTime = Time.time;
	} 

	public IEnumerator YouLose (string myDropString)
	{
		gameHasEnded = true;
		bill.enabled = true;
		// Integer Random.Range excludes its upper bound, so the index stays inside loseText.
		endText.text = "YOU DROPPED\n" + myDropString + ".\n\n" + loseText[Random.Range(0,loseText.Length)]  + "\n\nIT TOOK\n" + Mathf.Round(Time.time - startTime) + "\nSECONDS.";
		yield return new WaitForSeconds(5f);
		Global.Reset ();
		
		SceneManager.LoadScene ("world");
	}
}
