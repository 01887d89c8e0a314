using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class Restaurant : MonoBehaviour
{

	public string restaurantString = "";	//name of this restaurant (case "" here)
	private WinFailConditions myWinFail;	//access "WinFailConditions.cs" component name
	private GameObject myPlayer;	//find the player object using its "tag"
	private GameObject myEat;	//find the food to consume using its "tag"
	public Animation myMouth;	//Animation on food mouth object
	private bool bitten = false;
	private Collider[] colliders = new Collider[0];
	private bool disabledColliders = false;

	// Use this for initialization
	void Start ()
	{
		Global.Item (restaurantString, 1);		//start with 1 food item of this type
		myPlayer = GameObject.FindWithTag ("Player");				//Find my player
		myEat = GameObject.FindWithTag ("Eat");			//Find my food to consume
		myWinFail = GameObject.FindWithTag ("Player").GetComponent<WinFailConditions>(); 	//Find my WinFailConditions component
	}
	
	// Update is called once per frame
	void Update ()
	{
		EatRestaurant();
	}

	void EatRestaurant()		//assign this method to the food's "Update" method
	{
		if (Global.ending == true)
		{
			// Colliders are destroyed only once, on the first ending frame, so the shrinking food
			// no longer collides.
			if (disabledColliders == false)
			{
				colliders = GetComponentsInChildren<Collider>() as Collider[];	//Create array with children collider objects
				foreach (var coll in colliders)	//Execute with each collider found as child to this object's collider
				{
					Destroy (coll);
				}
				disabledColliders = true;
			}

			// Shrinks 0.05 per second and clamps to 0.01..1, so from scale 1 the bite comes at
			// 0.02 after about 19.6 s and the end at 0.01 after about 19.8 s.
			Vector3 scale = transform.localScale;
			scale.x -= Time.deltaTime * 0.05f; 		//Shrink X scale
			scale.y -= Time.deltaTime * 0.05f; 		//Shrink Y scale
			scale.z -= Time.deltaTime * 0.05f; 		//Shrink Z scale
			scale.x = Mathf.Clamp(scale.x, 0.01f, 1f); //obliterate glitch that causes resizing to return
			scale.y = Mathf.Clamp(scale.y, 0.01f, 1f); //obliterate glitch that causes resizing to return
			scale.z = Mathf.Clamp(scale.z, 0.01f, 1f); //obliterate glitch that causes resizing to return
			transform.localScale = scale;
			transform.Rotate (new Vector3 (-2f, 2f, 0f) * Time.deltaTime, Space.World);
			Camera.main.fieldOfView = Camera.main.fieldOfView + 5 * Time.deltaTime;
			Camera.main.transform.position = Camera.main.transform.position + Random.onUnitSphere * 0.01f;
			if (bitten == false)
			{
				if (transform.localScale.x <= 0.02f)
				{
					myMouth.Play("bite");
					bitten = true;
				}
			}
			// The threshold sits just above the 0.01 clamp floor, so the scale can always reach
			// it.
			if (transform.localScale.x <= 0.0101f) 	//make certain food disappears before player is destroyed
			{
				Debug.Log("You ate " + restaurantString);
				
				Global.Item (restaurantString, -1);		//subtract 1 food item from my pile (add -1)
				
				// Whole seconds since WinFailConditions started.
				Global.timeTaken = Mathf.Round(Time.time - myWinFail.startTime); 
				
				// The scene loads after this frame, so the Destroy below still runs.
				SceneManager.LoadScene("win");
				
				Destroy (gameObject);	//destroy this food object
			}
		}
	}
}
