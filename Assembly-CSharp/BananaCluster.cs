/*
 * Deactivate destroys every child object and leaves the cluster itself.
 */
using UnityEngine;

public class BananaCluster : MonoBehaviour {

	//Deactivates Banana Cluster
	public void Deactivate ()
	{
		foreach(Transform child in transform)
		{
			Destroy (child.gameObject);
		}
	}

}
