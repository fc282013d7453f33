using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Lays out the example's stage on an emptied engine, with the menu's saved values on Hard and the
/// smog trap off; a test fails when the engine logged an exception.
/// </summary>
public abstract class Scene_Test : IDisposable
{
	protected const float Frame_Time = 0.02f;
	protected Stage Scene;
	protected Entire_Player_Move Player_Move;
	protected Player_Hpbar_Script Player;
	protected Player_AttackTable_Script Attack;
	protected Enemy_Hpbar_Script Boss;

	protected Scene_Test()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Stage.Saved_Values();
		PlayManager.Stage_Level = "Hard";
		Main_UnityAds.UnityAds_Effect = false;
		Scene = new Stage();
		Scene.Smog_Trap.gameObject.SetActive(false);
		Player_Move = Scene.Player_Obj_Group.GetComponent<Entire_Player_Move>();
		Player = Scene.Player_Colider.GetComponent<Player_Hpbar_Script>();
		Attack = Scene.Player_Colider.GetComponent<Player_AttackTable_Script>();
		Boss = Scene.Boss_Colider.GetComponent<Enemy_Hpbar_Script>();
	}

	protected static void Run(float Seconds)
	{
		for (int i = 0; i < Math.Round(Seconds / Frame_Time); i++) {
			Engine.Step(Frame_Time);
		}
	}

	protected static void Hold(float Axis, float Seconds)
	{
		Input.SetAxis("Horizontal", Axis);
		Run(Seconds);
		Input.SetAxis("Horizontal", 0);
	}

	protected static GameObject Spawn(GameObject Prefab, Vector3 Position, float Angle = 0)
	{
		return (GameObject)UnityEngine.Object.Instantiate(Prefab, Position, Quaternion.Euler(0, 0, Angle));
	}

	protected static int Count(string Name)
	{
		return Engine.FindAll(Name).Count;
	}

	/// <summary>The boss stands still, so that only what a test does moves it.</summary>
	protected void Hold_Boss()
	{
		Scene.Boss_Obj_Group.GetComponent<Entire_Enemy_Move>().enabled = false;
	}

	public virtual void Dispose()
	{
		Assert.Empty(Engine.Exceptions);
	}
}
