/*
 * On touching the player, spawns bananaCount Banana prefabs at the pack, 0.08 s apart, each
 * collected at once, then destroys itself.
 */
using UnityEngine;
using System.Collections;

public class BananaPack : MonoBehaviour 
{
	//Initializations
	private void Start()
	{
		moveSpeed = BananaCollector.GetSpeed();
		gameObject.name = "Banana(Clone)";
		banana = Resources.Load("Banana");
	}

	private void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			StartCoroutine(Collect());
		}
	}

	private IEnumerator Collect()
	{
		// With the default 10, ten bananas spawn and the count ends at -1.
		while(bananaCount-- > 0)
		{
			GameObject newBanana = (GameObject) Instantiate(banana, transform.position, ((GameObject) banana).transform.rotation);
			newBanana.GetComponent<Banana>().Collect();
			yield return new WaitForSeconds(0.08f);
		}
		Destroy (gameObject);
	}

	//Declaring Variables
	Object banana;
	float moveSpeed;
	public int bananaCount = 10;
}
