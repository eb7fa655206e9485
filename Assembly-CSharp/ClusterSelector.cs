/*
 * Keeps one randomly chosen BananaCluster among its direct children and deactivates the rest; with
 * no clusters, nothing changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClusterSelector : MonoBehaviour {
	
	List<BananaCluster> clusters = new List<BananaCluster>(); 
	
	void Start () {
		foreach(Transform child in transform)
		{
			BananaCluster cluster = child.gameObject.GetComponent<BananaCluster>();
			
			if(cluster != null)
			{
				clusters.Add(cluster);	
			}
		}
		
		// Integer Random.Range excludes the upper bound, so any non-empty list gives a valid
		// index.
		int keptIndex = Random.Range(0, clusters.Count);
		for(int i = 0; i < clusters.Count; i++)
		{
			if(i != keptIndex)
			{
				clusters[i].Deactivate();	
			}
		}
	}
}
