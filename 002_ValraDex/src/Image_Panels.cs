/*
 * Coordinates the top and side panels and the mirror sprite. CalculatioPanels sizes the side panel
 * and places the top panel just above the view. ShowPanels then tweens all three into place, using
 * the width and position that CalculatioPanels stored, so CalculatioPanels must run first.
 */
using UnityEngine;

public class Image_Panels : MonoBehaviour
{
	public Image_PanelTop script_Image_PanelTop;
	public Image_PanelSide script_Image_PanelSide;

	public SmoothMoves.Sprite spriteMirror;

	float sideWight;
	Vector2 topPanelPos;

	const float topMinBorder = 25.0f;

	public void CalculatioPanels()
	{
		Vector2 topPanelSize = script_Image_PanelTop.GetSize();
		Vector2 sidePanelSize = script_Image_PanelSide.GetSize();

		// Размер левого бордюра
		sideWight = UsefulFeatures.CameraSize.x - topPanelSize.x - topMinBorder * 2;
		// Keeps the smaller of the leftover width and the side sprite's width. For example, a
		// leftover of 150 with a 200-wide sprite gives 150.
		sideWight = !(sideWight >= sidePanelSize.x) ? sideWight : sidePanelSize.x;
		
		// Формулы расчета позиции TOP панели
		topPanelPos.x = -UsefulFeatures.CameraSize.x / 2 + sideWight + (UsefulFeatures.CameraSize.x - sideWight) / 2;
		topPanelPos.y = UsefulFeatures.CameraSize.y / 2 - topPanelSize.y / 2 - topMinBorder;
		// Placed above the top edge of the view so that CreatePanel can bring it down to
		// topPanelPos.y.
		script_Image_PanelTop.transform.position = new Vector3(topPanelPos.x, Camera.main.transform.position.y + UsefulFeatures.CameraSize.y / 2 + script_Image_PanelTop.spriteLeftBorder.size.y / 2, transform.position.z);
	}

	public void ShowPanels()
	{
		script_Image_PanelTop.CreatePanel(topPanelPos);
		script_Image_PanelSide.ShowPanel(sideWight);

		// Рассчет позиции зеркала
		spriteMirror.transform.position = new Vector3(Camera.main.transform.position.x + UsefulFeatures.CameraSize.x / 2 + spriteMirror.size.x / 2, spriteMirror.transform.position.y, spriteMirror.transform.position.z);
		// Starts just right of the view and tweens in until its right edge sits topMinBorder
		// inside the edge.
		iTween.MoveTo(spriteMirror.gameObject, iTween.Hash("time", 2.0f, "x", Camera.main.transform.position.x + UsefulFeatures.CameraSize.x / 2 - spriteMirror.size.x / 2 - topMinBorder, "easetype", iTween.EaseType.easeOutBack));
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
