/*
 * Spawns a microbe every 3–4 s starting from Start, using a random prefab and a random start/end
 * pair, and counts each microbe removal, forwarding each one to OnMicrobeControllerDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Clean_MicrobePosition
{
	public GameObject postionStart;
	public GameObject postionEnd;
}

public class Clean_MicrobeController : MonoBehaviour {

	public delegate void actionOnMicrobeControllerShow();
	public actionOnMicrobeControllerShow	OnMicrobeControllerDestroy;

	public List<Clean_MicrobePosition> 	list_MicrobePosition;
	public List<Clean_Microbe> 			list_MicrobePrefabs;

	bool isGenerationPause		= false;
	int microbeDestroyCount		= 0;

	public int MicrobeDestroyCount
	{
		get{return microbeDestroyCount;}
	}

	public bool IsGenerationPause
	{
		get{return isGenerationPause;}
		set{isGenerationPause = value;}
	}

	void GenerationMicrobe()
	{
		// The next tick is scheduled before the pause check, so pausing only skips spawns and
		// resuming takes effect at the next tick.
		Generation();
		if(isGenerationPause)
		{
			return;
		}
		
		Clean_Microbe microbe	      	= Instantiate (list_MicrobePrefabs[Random.Range(0, list_MicrobePrefabs.Count)]);
		microbe.OnMikrobeDestroy 		= OnMikrobeDestroy;
		Clean_MicrobePosition position 	= list_MicrobePosition[Random.Range(0, list_MicrobePosition.Count)];
		microbe.Show(position.postionStart.transform.position, position.postionEnd.transform.position);
	}

	void OnMikrobeDestroy()
	{
		// Escaped and tapped microbes are counted alike.
		microbeDestroyCount++;
		
		if(OnMicrobeControllerDestroy != null)
		{
			OnMicrobeControllerDestroy();
		}
	}

	void Generation()
	{
		Invoke("GenerationMicrobe", Random.Range(3.0f, 4.0f));
	}

	void Start () {
		Generation();
	}
	
	void Update () {
		
	}
}
