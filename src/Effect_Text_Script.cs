using UnityEngine;

/// <summary>
/// Floating combat text: stands over the unit it was made for, on the canvas, and is gone after a
/// short time.
/// </summary>
public class Effect_Text_Script : MonoBehaviour
{
	[HideInInspector] public Transform Create_Tran;
	private float Text_Rate_Time;
	private float Text_Rate_Val = 1.0f;

	void Start()
	{
		Text_Rate_Time = Time.timeSinceLevelLoad + Text_Rate_Val;
	}

	void Update()
	{
		// The text is made off-screen, so it is moved over its unit through the camera, as the
		// HP bars are.
		if(Create_Tran != null)
		{
			transform.position = Camera.main.ViewportToScreenPoint(Camera.main.WorldToViewportPoint(Create_Tran.position));
		}

		if(Text_Rate_Time < Time.timeSinceLevelLoad)
		{
			Destroy(this.gameObject);
		}
	}
}
