using UnityEngine;

[System.Serializable]
public class Utensil : MonoBehaviour
{

	public AudioClip eatSound;	//sound of food item being eaten
	public string utensilString = "";	//this Utensil's "tag" or "name" (case "" here)
	private WinFailConditions myWinFail;	//effective death
	private bool hasHitFloor = false;
	
	private GameObject myPlayer;	//find the player object using its "tag"

	// Use this for initialization
	void Start ()
	{
		Global.Item (utensilString, 1);		//start with 1 food item of this type
		myPlayer = GameObject.FindWithTag ("Player");				//Find my player
		myWinFail = GameObject.FindWithTag ("Player").GetComponent<WinFailConditions>(); 	//Find my WinFailConditions component
	}
	
	void OnCollisionEnter (Collision other)
	{
		// gameHasEnded stops a second lose sequence when another utensil lands later.
		if (other.collider.gameObject.tag == "Floor" && hasHitFloor == false  && !(myWinFail.gameHasEnded))
		{
			Debug.Log(gameObject.name + " landed on the floor.");
			StartCoroutine(myWinFail.YouLose(utensilString));
		}
	}
	
	// Collider Method; called when collider created out of object is in something
	void OnTriggerEnter (Collider other)
	{
		// Eating only counts from level 2 on.
		if (other.gameObject.tag == "Eat" && Global.level >= 2)
		{
			myPlayer.GetComponent<Player>().Eat(eatSound);	//play the eating sound
			Debug.Log ("You ate " + utensilString);
			
			// Removed before CheckNextLevel so the check sees this item gone.
			Global.Item (utensilString, -1);		//subtract 1 food item from my pile (add -1)

			if (Global.CheckNextLevel() == true)
			{
				GameObject.FindWithTag("Music").GetComponent<Music>().PlayMusic();
			}
			
			// Destroying the utensil stops it from triggering again.
			Destroy (gameObject);	//destroy this food object
		}
	}
}
