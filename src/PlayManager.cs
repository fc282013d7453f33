using UnityEngine;

/// <summary>
/// Found by the name "PlayManager": keeps the difficulty and ends the stage with its popups.
/// </summary>
public class PlayManager : MonoBehaviour
{
	// "Easy", "Normal" or "Hard", set before the stage starts.
	static public string Stage_Level;

	[HideInInspector] public bool Game_Victory;

	public GameObject Victory_Popup;
	public GameObject Restart_Popup;

	public void Game_Finish_Method()
	{
		if(Game_Victory == true)
		{
			Victory_Popup.SetActive(true);
		}
	}

	/// <summary>
	/// The player has died: stops what Player_Revival turns back on, and offers the restart.
	/// </summary>
	public void Game_Restart_Popup()
	{
		GameObject Player_Obj = GameObject.Find("Player_Obj_Group");
		GameObject Player_Colider = Player_Obj.transform.FindChild("Player_Colider").gameObject;

		Player_Obj.GetComponent<Entire_Player_Move>().enabled = false;
		Player_Colider.GetComponent<Player_AttackTable_Script>().enabled = false;
		Player_Colider.GetComponent<CapsuleCollider>().enabled = false;

		Restart_Popup.SetActive(true);
	}
}
