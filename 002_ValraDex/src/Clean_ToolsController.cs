/*
 * Drives the paste-then-brush step after the tools appear. The paste is tapped open, carried onto
 * the brush, applied and falls away, after which the brush is handed to Clean_General. Start takes
 * over the touch controller's down, up and move callbacks. tutorialNum tracks the step and picks
 * the hint that ShowHelp plays after 5 s without progress: entries 0 and 1 hint the paste, and
 * entry 2 hints the brush.
 */
using System.Collections.Generic;
using UnityEngine;

public class Clean_ToolsController : MonoBehaviour {

	public Clean_General			script_Clean_General;

	public SmoothMoves.Sprite 		spriteCover;
	
	public TouchableObjectController 	script_TouchableObjectController;

	public Clean_ToothBrush 		script_Clean_ToothBrush;
	public Clean_ToothPaste 		script_Clean_ToothPaste;

	protected delegate void actionHelpFun();

	protected List<actionHelpFun> list_ShowFunction		= new List<actionHelpFun>();
	int tutorialNum = 0;

	void HelpPasta()
	{
		script_Clean_ToothPaste.HelpStart();
	}

	void HelpBrush()
	{
		script_Clean_ToothBrush.HelpStart();
	}

	void HelpTimerStop()
	{
		CancelInvoke("ShowHelp");
		script_Clean_ToothPaste.HelpStop();
		script_Clean_ToothBrush.HelpStop();
	}

	/// <summary>
	/// Clears any showing hint and restarts the 5 s countdown.
	/// </summary>
	void HelpTimerReStart()
	{
		HelpTimerStop();
		Invoke("ShowHelp", 5);
	}

	void ShowHelp()
	{
		list_ShowFunction[tutorialNum]();
	}

	void OnCoverColorUpdate(float val)
	{
		spriteCover.SetColor(new Color(1, 1, 1, val));
	}

	/// <summary>
	/// Fades the cover out and gives the brush to Clean_General, which moves it into play.
	/// </summary>
	void ToolthComplete()
	{
		iTween.ValueTo(gameObject, iTween.Hash(	"time"				, 0.5f, 
														"from"				, 1.0f, 
														"to"				, 0.0f, 
														"easetype"			, iTween.EaseType.linear,
														"onupdate"			, "OnCoverColorUpdate"));

		script_Clean_General.AddToothBrush(script_Clean_ToothBrush);
	}

	/// <summary>
	/// Fades the cover in, slides both tools in, registers them for touch and starts the hint
	/// countdown.
	/// </summary>
	public void ShowTools()
	{
		iTween.ValueTo(gameObject, iTween.Hash(	"time"				, 0.5f, 
														"from"				, 0.0f, 
														"to"				, 1.0f, 
														"easetype"			, iTween.EaseType.linear,
														"onupdate"			, "OnCoverColorUpdate"));

		script_Clean_ToothBrush.Show();
		script_Clean_ToothPaste.Show();

		script_TouchableObjectController.AddWatchObject(script_Clean_ToothPaste.gameObject, script_Clean_ToothPaste, false);
		script_TouchableObjectController.AddWatchObject(script_Clean_ToothBrush.gameObject, script_Clean_ToothBrush, false);

		HelpTimerReStart();
	}

	void OnTouchDown()
	{
		// A touched object that is not yet moving is either the brush, which only shakes, or the
		// paste. The paste opens once shown, is made movable, and advances tutorialNum.
		if(script_TouchableObjectController.List_touched_objects.Count != 0
		    && !script_TouchableObjectController.List_touched_objects[0].IsMoving)
		{
			if(UsefulFeatures.IsObjectHasType(script_TouchableObjectController.List_touched_objects[0].SelfComponent.GetType(), typeof(Clean_ToothBrush)))
			{
				((Clean_ToothBrush)script_TouchableObjectController.List_touched_objects[0].SelfComponent).Shake();
				return;
			}
			
			Clean_ToothPaste paste 		= (Clean_ToothPaste)script_TouchableObjectController.List_touched_objects[0].SelfComponent;
			if(!paste.IsShow)
			{
				return;
			}
			
			paste.OpenPaste();
			tutorialNum++;
			script_TouchableObjectController.List_touched_objects[0].IsMoving = true;
			HelpTimerReStart();
		}
		else
		{
			// Otherwise the held object is treated as the paste; picking it up before it is
			// applied advances the hint toward the brush.
			if(script_TouchableObjectController.List_moving_objects.Count == 0)
			{return;}
			
			Clean_Tools tool = (Clean_Tools)script_TouchableObjectController.List_moving_objects[0].SelfComponent;

			if(((Clean_ToothPaste)tool).IsSetPaste)
			{
				return;
			}

			tutorialNum++;
			tool.OnTouchDown();
			HelpTimerReStart();
		}
	}

	void OnTouchUp()
	{
		if(script_TouchableObjectController.List_untouched_objects.Count == 0)
		{
			return;
		}

		if(!script_TouchableObjectController.List_untouched_objects[0].IsMoving)
		{
			return;
		}

		Clean_ToothPaste paste = (Clean_ToothPaste)(script_TouchableObjectController.List_untouched_objects[0].SelfComponent);
		if(paste.IsSetPaste)
		{
			return;
		}

		// Releasing once IsPasteShow is set drops the paste and ends all touch watching. Releasing
		// before applying steps the hint back to the paste.
		if(paste.IsPasteShow)
		{
			paste.FallDown();
			script_TouchableObjectController.RemoveAllWatchObject();
		}else{
			tutorialNum--;
			paste.OnTouchUp();
			HelpTimerReStart();
		}
	}

	/// <summary>
	/// Once applied, the paste is pinned in place; once IsPasteShow is set, it moves freely. Before
	/// that, bringing its point onto the brush applies it, stops the hints and removes the brush
	/// from the touch list.
	/// </summary>
	Vector3 OnMoveObjectToPosition(Vector3 pos)
	{
		Clean_ToothPaste paste = (Clean_ToothPaste)(script_TouchableObjectController.List_moving_objects[0].SelfComponent);

		if(paste.IsSetPaste)
		{
			return paste.transform.position;
		}
		else if(paste.IsPasteShow)
		{
			return pos;
		}

		if(script_Clean_ToothBrush.CheckPaste(paste.pointGO.transform.position))
		{
			paste.SetPaste(script_Clean_ToothBrush.spriteAditional, script_Clean_ToothBrush.pastaTraectory);

			HelpTimerStop();
			script_TouchableObjectController.RemoveWatchObject(script_Clean_ToothBrush.gameObject);
			return paste.transform.position;
		}

		return pos;
	}

	void OnToothPastePastFallComplete()
	{
		ToolthComplete();
	}
	
	void OnToothPastePasteShowComplete()
	{
		// If the paste is still held, the release in OnTouchUp drops it instead.
		if(script_TouchableObjectController.List_moving_objects.Count != 0)
		{
			return;
		}
		
		script_Clean_ToothPaste.FallDown();
	}

	void Start () {

		script_TouchableObjectController.OnMoveObjectToPosition = OnMoveObjectToPosition;
		script_TouchableObjectController.OnTouchDown			= OnTouchDown;
		script_TouchableObjectController.OnTouchUp				= OnTouchUp;

		// Entries 0 and 1 both hint the paste, covering the open step and the carry step.
		list_ShowFunction.Add(HelpPasta);
		list_ShowFunction.Add(HelpPasta);
		list_ShowFunction.Add(HelpBrush);

		script_Clean_ToothPaste.OnToothPastePasteShowComplete = OnToothPastePasteShowComplete;
		script_Clean_ToothPaste.OnToothPastePastFallComplete  = OnToothPastePastFallComplete;
	}
	
	void Update () {
	}
}
