/*
 * Drifts a set of cloud sprites sideways every frame and wraps each one to the opposite edge of
 * the camera view once it has fully left it. Start gives each cloud a random speed within
 * speedRange. One sign from UsefulFeatures.GetSign is drawn once and shared by all the clouds, so
 * they all drift the same way.
 */
using UnityEngine;
using System.Collections.Generic;
using SmoothMoves;

public class Beach_CloudController : MonoBehaviour
{
	public List<SmoothMoves.Sprite> list_Clouds;
	public Vector2 speedRange = new Vector2(1,2);

	/// <summary>
	/// Per-cloud speeds that Start fills, one for each entry of list_Clouds; Move reads them by the
	/// same index.
	/// </summary>
	List<float> list_Speed = new List<float>();

	void Move()
	{
		for (int i = 0; i< list_Clouds.Count;++i)
		{
			list_Clouds[i].transform.position = new Vector3(list_Clouds[i].transform.position.x + list_Speed[i] * Time.deltaTime,
			                                                list_Clouds[i].transform.position.y,list_Clouds[i].transform.position.z);

			//Moving from left to right
			if (list_Speed[i] > 0)
			{
				// Wraps once the cloud's left edge passes the right edge of the view. For example,
				// with a view width of 1024 and a cloud width of 200, the cloud wraps past x 612
				// to x -612, just out of sight on the left.
				if (list_Clouds[i].transform.position.x - list_Clouds[i].size.x / 2 > UsefulFeatures.CameraSize.x / 2)
				{
					list_Clouds[i].transform.position = new Vector3(-UsefulFeatures.CameraSize.x / 2 - list_Clouds[i].size.x/2,
					                                                list_Clouds[i].transform.position.y,list_Clouds[i].transform.position.z);
				}
			}
			else
			//Moving from right to left
			if (list_Speed[i] < 0)
			{
				if (list_Clouds[i].transform.position.x + list_Clouds[i].size.x / 2 < -UsefulFeatures.CameraSize.x / 2)
				{
					list_Clouds[i].transform.position = new Vector3(UsefulFeatures.CameraSize.x / 2 + list_Clouds[i].size.x/2,
					                                                list_Clouds[i].transform.position.y,list_Clouds[i].transform.position.z);
				}
			}
		}
	}

	void Start()
	{
		int sign = UsefulFeatures.GetSign();

		for (int i = 0; i< list_Clouds.Count;++i)
		{
			float speed = Random.Range(speedRange.x,speedRange.y) * sign;
			list_Speed.Add(speed);
		}
	}

	void Update()
	{
		Move();
	}
}
