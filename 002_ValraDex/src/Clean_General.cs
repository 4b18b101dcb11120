/*
 * Runs the teeth-cleaning round. Six teeth are set on fixed points and 4 or 5 of them are dirtied.
 * Food items go on random food points, and the player drags each food out until it falls while
 * also tapping away microbes. When no food is left and at least five microbes are gone, the tools
 * controller is shown. Whichever of OnFallDownObjectWithParam and OnMicrobeControllerDestroy sees
 * this last triggers it. After the paste step the brush comes back through AddToothBrush. Brush
 * moves scrub the tooth under the brush, and lifting the brush with every tooth clean recentres
 * the camera and ends the round.
 */
using System.Collections.Generic;
using UnityEngine;

public class Clean_General : Games_General {

	public Clean_ToolsController 	script_Clean_ToolsController;
	public Clean_MicrobeController 	script_Clean_MicrobeController;

	public SmoothMoves.Sprite gumSprite;

	public List<GameObject> list_PointTeethPos;
	public List<GameObject> list_PointFoodPos;

	/// <summary>
	/// Makes ShowToothTools act only on its first call, since both the food callback and the
	/// microbe callback can reach it.
	/// </summary>
	bool isShowToothTools = false;

	/// <summary>
	/// Gives 4 or 5 distinct teeth a dirt depth (int Random.Range excludes its upper bound). Each
	/// depth is 1–2 with a 66% chance, otherwise 3–5. There must be at least as many teeth as
	/// depths, because each pick removes its tooth from the working copy.
	/// </summary>
	void SetDirtyTeeth()
	{
		int dirtyTeethCount 			= Random.Range(4, 6);
		List<int> listDirtDepths = new List<int>();
		
		List<Teeth_General> listTeeth = new List<Teeth_General>(list_Teeths);
		for(int i = 0; i < dirtyTeethCount; i++)
		{
			if(Random.Range(0, 100) < 66)
			{
				listDirtDepths.Add(Random.Range(1, 3));
			}
			else
			{
				listDirtDepths.Add(Random.Range(3, 6));
			}
		}

		// Pairs the depths in order with random remaining teeth. For example, depths [2,4,1,1]
		// over six teeth dirty four different teeth and leave two clean.
		do
		{
			int teethIndex = Random.Range(0, listTeeth.Count);
			listTeeth[teethIndex].script_Teeth_Skin.DirtySet(listDirtDepths[0], false, 99f);
			listTeeth.RemoveAt(teethIndex);
			listDirtDepths.RemoveAt(0);
		}while(listDirtDepths.Count > 0);
	}

	/// <summary>
	/// Finds the point at exactly the tooth's x and y and copies that point's rotation, scale and
	/// parent onto the tooth, then fixes it as a non-jumping molar. The exact float match holds
	/// only when the tooth's position was copied from a point. A tooth with no matching point is
	/// left unchanged.
	/// </summary>
	void SetTeethSize(Teeth_General teeth)
	{
		for(int i = 0; i < list_PointTeethPos.Count; i++)
		{
			if(list_PointTeethPos[i].transform.position.x != teeth.transform.position.x
				|| list_PointTeethPos[i].transform.position.y != teeth.transform.position.y)
			{continue;}

			teeth.transform.eulerAngles			= list_PointTeethPos[i].transform.eulerAngles;
			teeth.transform.localScale			= list_PointTeethPos[i].transform.localScale;
			teeth.transform.parent				= list_PointTeethPos[i].transform.parent.transform;
			teeth.script_Teeth_Action.IsCanJump = false;
			teeth.script_Teeth_Skin.CurrentTeeth= Teeth_Skin_Teeth.TEETH_TYPE.molar;
			break;
		}
	}

	//=========================================================================
	// PROTECTED:

	protected override void GetTeethStartHidePos()
	{

		for(int i = 0; i < list_Teeths.Count; i++) 
		{
			// Hide position equals show position, so the teeth start in place instead of moving in
			// from a hidden spot.
			list_Teeths[i].HidePos = list_Teeths[i].ShowPos;
			list_Teeths[i].transform.position = list_Teeths[i].ShowPos;
			SetTeethSize(list_Teeths[i]);
		}

		SetDirtyTeeth();
	}

	protected override List<Vector3> GetTeethStartShowPos()
	{
		// Replaces each base position with the matching point, so list_PointTeethPos needs at
		// least as many entries as the base list.
		List<Vector3> showPositions 				= base.GetTeethStartShowPos();

		for(int i = 0; i < showPositions.Count; i++)
		{
			showPositions[i]	= list_PointTeethPos[i].transform.position;
		}

		AddTeethToWatch();
		return showPositions;
	}

	protected override int GetTeethCount()
	{
		return 6;
	}

	protected override void OnInit()
	{
		delayGenerateTeethPos			= 0;
		isStartGameAfterFadeOut 		= false;

		// Lets each microbe removal check the same end-of-food condition that a fallen food
		// checks.
		script_Clean_MicrobeController.OnMicrobeControllerDestroy = OnMicrobeControllerDestroy;
	}

	protected override void CreateItems()
	{
		// Spawns 2–4 items. prefab_Item must be a Clean_Food, because the cast that hooks its
		// fall-down callback depends on it.
		int itemsCount = Random.Range(2, 5);
		for(int i = 0; i < itemsCount; i++)
		{
			Games_GeneralItem item		= Instantiate(prefab_Item);
			((Clean_Food)item).script_FallDownObject.OnFallDownObjectWithParam = OnFallDownObjectWithParam;
			this.list_Items.Add(item);
			this.script_TouchableObjectController.AddWatchObject(item.gameObject, item, true);
		}
	}

	protected override void ShowItems()
	{
		for(int i = 0; i < this.list_Items.Count; i++)
		{
			// Each item takes a random remaining point and that point is removed, so no two items
			// share a point. list_PointFoodPos needs as many points as there are items.
			int pointIndex = Random.Range(0, list_PointFoodPos.Count);
			this.list_Items[i].transform.position	= list_PointFoodPos[pointIndex].transform.position;
			this.list_Items[i].transform.localScale	= list_PointFoodPos[pointIndex].transform.localScale;
			this.list_Items[i].transform.parent		= list_PointFoodPos[pointIndex].transform.parent.transform;
			list_PointFoodPos.RemoveAt(pointIndex);
		}

		FoodShakeTimer();
	}

	void OnAddToothBrushComplete()
	{
		this.script_TouchableObjectController.IsWait			= false;
		this.script_Clean_MicrobeController.IsGenerationPause	= false;
	}

	/// <summary>
	/// Blocks touch input while the brush slides to (100, -100) and shrinks to 0.4 over 0.5 s.
	/// OnAddToothBrushComplete then lifts the wait and resumes the microbe spawning that
	/// ShowToothTools paused.
	/// </summary>
	public void AddToothBrush(Clean_ToothBrush toothBrush)
	{
		this.script_TouchableObjectController.IsWait	= true;
		this.script_TouchableObjectController.AddWatchObject(toothBrush.gameObject, toothBrush, touchType.touchTestBy_mesh, true);

		iTween.MoveTo(toothBrush.gameObject, iTween.Hash(	"time"				, 0.5f, 
														"x"					, 100,
														"y"					, -100,
														"easetype"			, iTween.EaseType.linear, 
														"oncompletetarget"	, gameObject, 
														"oncomplete"		, "OnAddToothBrushComplete"));

		iTween.ScaleTo(toothBrush.gameObject, iTween.Hash(	"time"			, 0.5f, 
																"x"				, 0.4f, 
																"y"				, 0.4f, 
																"easetype"		, iTween.EaseType.linear,
																"easytype"		, iTween.EaseType.linear));
	}

	void FoodShakeTimer()
	{
		Invoke("FoodShake", Random.Range(3.0f, 6.0f));
	}

	/// <summary>
	/// Fires every 3–6 s while any food is left. The timer is re-armed before the touch check, so a
	/// held food only skips this one shake; once the list is empty, no new timer is set.
	/// </summary>
	void FoodShake()
	{
		if(list_Items.Count == 0)
		{
			return;
		}

		FoodShakeTimer();

		for(int i = 0; i < list_Items.Count; i++)
		{
			if(((Clean_Food)list_Items[i]).IsTouch)
			{return;}
		}

		((Clean_Food)list_Items[Random.Range(0, list_Items.Count)]).Shake();
	}

	void ShowToothTools()
	{
		if(isShowToothTools)
		{
			return;
		}
		else
		{
			isShowToothTools = true;
		}
		
		script_Clean_ToolsController.ShowTools();
		script_Clean_MicrobeController.IsGenerationPause = true;
	}

	/// <summary>
	/// Removes and destroys the fallen food, then shows the tools only when no food is left and at
	/// least five microbes are gone. For example, with 3 microbes gone the last fallen food does
	/// nothing, and the fifth microbe later triggers the tools through OnMicrobeControllerDestroy.
	/// </summary>
	void OnFallDownObjectWithParam(FallDownObject fallenObject)
	{
		for(int i = 0; i < list_Items.Count; i++)
		{
			if(list_Items[i].gameObject == fallenObject.gameObject)
			{
				list_Items.RemoveAt(i);
				Destroy(fallenObject.gameObject);
				break;
			}
		}

		if(list_Items.Count > 0)
		{
			return;
		}

		if(script_Clean_MicrobeController.MicrobeDestroyCount < 5)
		{
			return;
		}

		ShowToothTools();
	}

	void StopCleanSound()
	{
		AudioController.Instance.FadeAudioByType(SOUND_TYPE.TOOTH_CLEAN, AudioController.FADE_TYPE.fadeOut, -1f, 0f);
	}

	void CheckTeeth(Clean_ToothBrush scriptBrush)
	{
		Teeth_General teeth = CheckTeethPosition(scriptBrush.spriteAditional.transform.position);

		if(teeth == null)
		{
			return;
		}

		scriptBrush.GenerateBubble();
		// Each scrub cancels the pending stop and schedules a new one, so the looping clean sound
		// keeps playing during brushing and fades 0.25 s after the last scrub.
		CancelInvoke("StopCleanSound");

		if(!AudioController.Instance.IsSoundPlayNow(SOUND_TYPE.TOOTH_CLEAN))
		{
			AudioController.Instance.PlaySoundEffect(true, SOUND_TYPE.TOOTH_CLEAN);
		}

		Invoke("StopCleanSound", 0.25f);

		// A clean tooth still gets bubbles and sound, but no dirt decrease.
		if(teeth.script_Teeth_Skin.CurrentDirtyDepth == 0)
		{return;}

		teeth.script_Teeth_Skin.DirtyDecrease(true, 0.4f);
	}

	void TeethHappy()
	{
		for(int i = 0; i < list_Teeths.Count; i++)
		{
			// Staggers the happy emotion by 0.1 s per tooth, so the sixth tooth starts after 0.5
			// s.
			list_Teeths[i].script_Teeth_Skin.SetEmotion(Teeth_Skin_Emotion.EMOTION_TYPE.happy_without_jump, i * 0.1f);
		}
	}

	void OnTeethCleanComplete()
	{
		TeethHappy();

		// A premium result finishes the game after 2 s; otherwise the Loading scene opens with the
		// menu as its target level.
		System.Action<bool> result = delegate(bool isPremium)
		{
			if(isPremium)
			{
				Invoke("GameComplete", 2.0f);
			}else{
				Loading_General.loadingLevel = GAMES_LEVEL.Menu;
				UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
			}
		};
		
		// Non-premium players go through Auth and the registered callback decides the outcome;
		// premium players get the result at once.
		if(!ValraDex.AlvitroHelper.IsPremiumAccount)
		{
			ValraDex.AlvitroHelper.RegisterAuthCallBack(result);
			ValraDex.AlvitroHelper.Auth();
		}else{
			result(true);
		}
	}

	protected override void OnTouchUpOutside()
	{
		OnTouchUp();
	}

	protected override void OnTouchDown()
	{
		CheckTeathTouchDown();

		if(this.script_TouchableObjectController.List_moving_objects.Count == 0)
		{return;}

		// The first moving object is treated as either food or the brush, and anything that is not
		// food goes through the brush cast.
		if(UsefulFeatures.IsObjectHasType(this.script_TouchableObjectController.List_moving_objects[0].SelfComponent.GetType(), typeof(Clean_Food)))
		{
			Clean_Food clean_Food 		= (Clean_Food)this.script_TouchableObjectController.List_moving_objects[0].SelfComponent;
			// While IsTouch is set, FoodShake skips its shake.
			clean_Food.IsTouch			= true;
		}
		else
		{
			Clean_ToothBrush clean_ToothBrush 		= (Clean_ToothBrush)this.script_TouchableObjectController.List_moving_objects[0].SelfComponent;
			clean_ToothBrush.OnTouchDown();
		}
	}

	protected override void OnTouchUp()
	{
		if(this.script_TouchableObjectController.List_untouched_objects.Count == 0)
		{return;}

		if(UsefulFeatures.IsObjectHasType(this.script_TouchableObjectController.List_untouched_objects[0].SelfComponent.GetType(), typeof(Clean_Food)))
		{
			Clean_Food clean_Food = (Clean_Food)this.script_TouchableObjectController.List_untouched_objects[0].SelfComponent;
			clean_Food.IsTouch		= false;
			// Food that was not pulled far enough snaps back to its start. Pulled food gets the
			// default z and falls, which ends in OnFallDownObjectWithParam.
			if(!clean_Food.IsExtract)
			{
				clean_Food.gameObject.transform.position				= script_TouchableObjectController.List_untouched_objects[0].PointStartPosition;
			}
			else
			{
				clean_Food.transform.position							= new Vector3(clean_Food.transform.position.x, clean_Food.transform.position.y, script_TouchableObjectController.defZorder);
				clean_Food.script_FallDownObject.FallDown(clean_Food.selfSprite.size);
				
				AudioController.Instance.PlaySoundEffect(SOUND_TYPE.BUCKET);
			}
		}
		else
		{
			Clean_ToothBrush toothBrush				= (Clean_ToothBrush)this.script_TouchableObjectController.List_untouched_objects[0].SelfComponent;
			toothBrush.OnTouchUp();

			// The round ends only once every tooth's dirt depth is zero.
			for(int i = 0;i < list_Teeths.Count; i++)
			{
				if(list_Teeths[i].script_Teeth_Skin.CurrentDirtyDepth > 0)
				{
					return;
				}
			}
			
			iTween.MoveTo(Camera.main.gameObject, iTween.Hash(	"speed"				, 100,
																"x"					, 0, 
																"y"					, 0, 
																"easetype"			, iTween.EaseType.easeInOutQuad,
																"oncompletetarget"	, gameObject, 
																"oncomplete"		, "OnTeethCleanComplete"));

			// Stops spawning, drops the brush and clears every watched object, so no further
			// touches arrive.
			script_Clean_MicrobeController.IsGenerationPause	= true;
			toothBrush.FallDown();
			this.script_TouchableObjectController.RemoveAllWatchObject();
		}
	}

	/// <summary>
	/// Limits a held, unpulled food to a vertical drag from its start, in the direction that the
	/// sign of its scale.y allows. With start y 200 and a positive scale.y: y 150 returns the
	/// start; y 250 gives (start x, 250, default z); y 301 is over 100 away, so the food is marked
	/// pulled and moves freely from then on.
	/// </summary>
	protected override Vector3 OnMoveObjectToPosition(Vector3 pos)
	{
		if(UsefulFeatures.IsObjectHasType(this.script_TouchableObjectController.List_moving_objects[0].SelfComponent.GetType(), typeof(Clean_Food)))
		{
			Vector3 vecPointStart	= this.script_TouchableObjectController.List_moving_objects[0].PointStartPosition;
			Clean_Food food		= (Clean_Food)this.script_TouchableObjectController.List_moving_objects[0].SelfComponent;
			
			if(food.IsExtract)
			{return pos;}

			if((pos.y < vecPointStart.y && food.transform.localScale.y > 0) 
				|| (pos.y > vecPointStart.y && food.transform.localScale.y < 0))
			{
				return vecPointStart;
			}
			
			if(Vector2.Distance(new Vector2(vecPointStart.x, vecPointStart.y), new Vector2(vecPointStart.x, pos.y)) > 100)
			{
				food.IsExtract = true;
				return pos;
			}

			return new Vector3(vecPointStart.x, pos.y, script_TouchableObjectController.defZorder);

		}

		return pos;
	}

	protected override void OnMoveObject()
	{
		if(UsefulFeatures.IsObjectHasType(this.script_TouchableObjectController.List_moving_objects[0].SelfComponent.GetType(), typeof(Clean_ToothBrush)))
		{
			Clean_ToothBrush toothBrush				= (Clean_ToothBrush)this.script_TouchableObjectController.List_moving_objects[0].SelfComponent;
			CheckTeeth(toothBrush);
		}
	}

	void OnMicrobeControllerDestroy()
	{
		if(list_Items.Count > 0)
		{
			return;
		}
		
		if(script_Clean_MicrobeController.MicrobeDestroyCount < 5)
		{
			return;
		}

		ShowToothTools();
	}

}
