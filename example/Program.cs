using System;
using UnityEngine;

/// <summary>
/// Runs one stage as the engine would: the menu's saved values and difficulty, the scene, then
/// frames with the player holding right and left in turn, printing what the scripts computed.
/// </summary>
public static class Program
{
	const float Frame_Time = 0.02f;
	const float Max_Time = 120f;

	public static void Main(string[] args)
	{
		Stage.Saved_Values();
		PlayManager.Stage_Level = args.Length > 0 ? args[0] : "Hard";
		Stage Scene = new Stage();
		Player_Hpbar_Script Player = Scene.Player_Colider.GetComponent<Player_Hpbar_Script>();
		Enemy_Hpbar_Script Boss = Scene.Boss_Colider.GetComponent<Enemy_Hpbar_Script>();
		Console.WriteLine("Stage_2 on " + PlayManager.Stage_Level);

		for (int Frame = 1; Frame * Frame_Time <= Max_Time; Frame++) {
			// Seven-second turns: right, a stop, left, a stop.
			float Turn = Frame * Frame_Time % 7f;
			Input.SetAxis("Horizontal", Turn < 2f ? 1 : Turn >= 3.5f && Turn < 5.5f ? -1 : 0);
			Engine.Step(Frame_Time);

			if (Frame % 50 == 0) {
				Console.WriteLine(string.Format("{0,5:F1}s  player {1}  shield {2}  boss {3}/{4}  combo {5}",
					Time.timeSinceLevelLoad, Player.Health_Text.text, Player.Barrier_CurrentVal,
					Boss.Health_CurrentVal, Boss.Health_MaxVal, PlayEtc_Pot_Com_Ski_Script.Combo_Number));
			}
			if (Scene.PlayManager.Victory_Popup.activeSelf || Scene.PlayManager.Restart_Popup.activeSelf) break;
		}

		Console.WriteLine(Scene.PlayManager.Victory_Popup.activeSelf ? "Victory popup shown"
			: Scene.PlayManager.Restart_Popup.activeSelf ? "Restart popup shown" : "No popup within " + Max_Time + "s");
		Console.WriteLine(Engine.Exceptions.Count + " exception(s) logged");
		foreach (Exception Logged in Engine.Exceptions) {
			Console.WriteLine(Logged);
		}
	}
}
