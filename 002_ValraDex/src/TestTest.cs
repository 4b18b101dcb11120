/*
 * At Start, spawns eight Teeth_General instances in a row and gives each one a random look from a
 * single skin category. The categories cycle through suits, vegetables, flowers and animals, so
 * each category is used twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestTest : MonoBehaviour {
	public Teeth_General prefab_T;

	void SetSuits(Teeth_General script_Teeth_General){
		float scale = 0.2f;
		Vector3 pos = new Vector3(0, -185, -0.1f);
		
		// Integer Random.Range leaves out the top value, so the cast gets a value from 0 to 8.
		script_Teeth_General.script_Teeth_Skin.CurrentSuit = (Teeth_Skin_Suits.SUITS_TYPE)Random.Range(0, 9);
	}

	void SetVegetable(Teeth_General script_Teeth_General){
		float scale = 0.2f;
		Vector3 pos = new Vector3(0, -185, -0.1f);
		
		// Gives values 0 to 4, as the flower and animal setters also do.
		script_Teeth_General.script_Teeth_Skin.CurrentVegetable = (Teeth_Skin_Vegetables.VEGETABLES_TYPE)Random.Range(0, 5);
	}

	void SetFlower(Teeth_General script_Teeth_General){
		float scale = 0.2f;
		Vector3 pos = new Vector3(0, -185, -0.1f);
		
		script_Teeth_General.script_Teeth_Skin.CurrentFlowers = (Teeth_Skin_Flowers.FLOWERS_TYPE)Random.Range(0, 5);
	}

	void SetAnimal(Teeth_General script_Teeth_General){
		float scale = 0.2f;
		Vector3 pos = new Vector3(0, -185, -0.1f);
		
		script_Teeth_General.script_Teeth_Skin.CurrentAnimal = (Teeth_Skin_Animals.ANIMALS_TYPE)Random.Range(0, 5);
	}

	void GenTeeth(){
		List<SKIN_TYPE> kind = new List<SKIN_TYPE> ();
		kind.Add (SKIN_TYPE.SUITS);
		kind.Add (SKIN_TYPE.VEGETABLES);
		kind.Add (SKIN_TYPE.FLOWERS);
		kind.Add (SKIN_TYPE.ANIMALS);
		
		for(int i = 0 ; i < 8 ; i++){
			Teeth_General script_Teeth_General = Instantiate(prefab_T) as Teeth_General;
			
			script_Teeth_General.transform.localScale = Vector3.one * 0.075f;
			// Instances are spaced 120 apart starting at x = -400, and z = i puts each later one
			// further back. For example, i = 5 gives x = 200 and z = 5.
			script_Teeth_General.transform.position = new Vector3(-400 + 120 * i, -200, i);
			
			// For example, i = 5 gives 5 % 4 = 1, which picks the vegetables setter.
			switch (kind[i % kind.Count]) {
				case SKIN_TYPE.SUITS:
					SetSuits (script_Teeth_General);
					break;
				case SKIN_TYPE.VEGETABLES:
					SetVegetable (script_Teeth_General);
					break;
				case SKIN_TYPE.FLOWERS:
					SetFlower (script_Teeth_General);
					break;
				case SKIN_TYPE.ANIMALS:
					SetAnimal (script_Teeth_General);
					break;
				default:
					break;
			}

		}
	}

	// Use this for initialization
	void Start () {
		GenTeeth ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
