/*
 * Touching the player while collectable calls Collect, which plays the blip, counts the banana
 * with Manager and widens its trigger; collected bananas then glide and shrink toward the
 * BananaCollector and are destroyed on touching it.
 */
using UnityEngine;

public class Banana : MonoBehaviour 
{	
	//Begins
	private void Start () 
	{
		Transform banana = transform.FindChild("banana");
		banana.animation["idle"].time = Random.Range(0.0f, 1.0f);

		moveSpeed = BananaCollector.GetSpeed();
		smallScale = new Vector3(0.1f, 0.1f, 0.1f);
	}

	//Updates
	private void LateUpdate()
	{
		if(collected)
		{
			// Lerping by deltaTime times speed closes a share of the gap each frame, about 16% at
			// speed 10 and 60 fps.
			transform.position = Vector3.Lerp(transform.position, BananaCollector.GetPos(), (Time.deltaTime * moveSpeed));
			transform.localScale = Vector3.Lerp(transform.localScale, smallScale, (Time.deltaTime * moveSpeed));
		}
	}

	//Passivelly Detects Collision
	private void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player" && collectable)
		{
			Collect();
		}
		if(other.gameObject.name == "BananaCollector")
		{
			Destroy(gameObject);
		}
	}
	
	//Activelly Called by Manager Upon Collision
	public void Collect()
	{
		collected = true;
		if(Manager.instance.blipSound != null)
		{
			Manager.instance.blipSound.Play();
		}
		Manager.instance.CollectBanana();

		(gameObject.collider as SphereCollider).radius = 3f;
	}

	//Variables
	private float moveSpeed;
	private bool collected;
	private Vector3 smallScale;
	public bool collectable = true;
}
