using UnityEngine;

/// <summary>
/// Scenery fades for each gym stage; each fade takes 0.5 s.
/// </summary>
public class Gym_GymController : MonoBehaviour
{
	public Gym_Color spriteGym1 = null;
	public Gym_Color spriteGym2 = null;
	public Gym_Color spriteGym3 = null;
	
	public Gym_Color spritePimple1 = null;
	public Gym_Color spritePimple2 = null;

	public void Scenario3()
	{
		//проявить спортзал 3
		spriteGym3.SetAlphaColor(0, 1, 0.5f);
	}


	public void Scenario2()
	{
		//скрыть пивной угол
		spritePimple2.SetAlphaColor(1, 0, 0.5f);
	}


	public void Scenario1()
	{
		//проявить спортзал 2
		//скрыть спортивный угол
		spriteGym2.SetAlphaColor(0, 1, 0.5f);
		spritePimple1.SetAlphaColor(1, 0, 0.5f);
		
		// далее из тег контроллера вызваем метод ShowItem bottle
	}
}
