/*
 * Checks stage-level flow on the shared scene: the victory popup, combat text, moving bridges,
 * floor traps and the smog trap's timed hazards. Trap builds a trap object inside its own group at
 * a given x on y -2.5, with an area of 0.3 and a trap script of the chosen type. Each test sets up
 * objects, steps the engine and asserts on positions, tile links, health and clone counts.
 */
using UnityEngine;
using Xunit;

public class Stage_Flow_Tests : Scene_Test
{
	WayPoint_Trap_Script Trap(_Trap Type, float X)
	{
		GameObject Group = Stage.Obj("Trap_Group", X, -2.5f);
		GameObject Go = Stage.Obj("Trap", X, -2.5f, Group.transform);
		Stage.Area(Go, 0.3f);
		WayPoint_Trap_Script Trap_Script = Go.AddComponent<WayPoint_Trap_Script>();
		Trap_Script.Enum_Trap = Type;
		return Trap_Script;
	}

	[Fact]
	public void Only_A_Won_Stage_Shows_The_Victory_Popup_And_A_Boss_Below_Zero_Wins_It()
	{
		// Finishing before any win leaves the victory popup hidden.
		Run(0.1f);
		Scene.PlayManager.Game_Finish_Method();
		Assert.False(Scene.PlayManager.Victory_Popup.activeSelf);

		// Health below zero is expected to win within 0.1 s: the victory popup shows, the restart
		// popup stays hidden, health is raised to 0 and the die flag is set.
		Boss.Health_CurrentVal = -1;
		Run(0.1f);
		Assert.True(Scene.PlayManager.Game_Victory);
		Assert.True(Scene.PlayManager.Victory_Popup.activeSelf);
		Assert.False(Scene.PlayManager.Restart_Popup.activeSelf);
		Assert.Equal(0, Boss.Health_CurrentVal);
		Assert.True(Boss.Boss_Ani.GetBool("Boss_Die"));
	}

	[Fact]
	public void A_Combat_Text_Stands_Over_Its_Unit_Then_Goes()
	{
		Hold_Boss();
		Run(Frame_Time);
		Boss.Damage_Text_Value = "9";
		Boss.Effect_Text_Create("Damage");
		GameObject Text = Assert.Single(Engine.FindAll("Text(Clone)"));
		// The text is parented to the canvas. After 0.1 s it sits at the frozen boss's screen
		// point, reached through viewport coordinates, and it is gone by 1.1 s.
		Assert.Same(Scene.Canvas_Obj.transform, Text.transform.parent);

		Run(0.1f);
		Vector3 Over_Boss = Camera.main.ViewportToScreenPoint(Camera.main.WorldToViewportPoint(Scene.Boss_Colider.transform.position));
		Assert.Equal(Over_Boss.x, Text.transform.position.x, 1);
		Assert.Equal(Over_Boss.y, Text.transform.position.y, 1);
		Assert.Equal("9", Text.GetComponent<UnityEngine.UI.Text>().text);

		Run(1f);
		Assert.True(Text == null);
	}

	[Fact]
	public void A_Moving_Bridge_Links_The_Tile_It_Touches_Carries_The_Player_And_Unlinks_When_It_Leaves()
	{
		// The bridge starts at its near dock (5.5, -2.5), with the far dock at y 1.5, speed 1 and
		// a 2 s drive time. Advance_Path names tile 20, which is expected to link forward to the
		// bridge.
		GameObject Bridge = Stage.Obj("Bridge", 5.5f, -2.5f);
		Stage.Area(Bridge, 0.5f);
		Bridge.AddComponent<WayPoint_Serve_Script>();
		Entire_Etc_Move Move = Bridge.AddComponent<Entire_Etc_Move>();
		Move.Path_Advance = Stage.Obj("Near_Dock", 5.5f, -2.5f);
		Move.Path_Backward = Stage.Obj("Far_Dock", 5.5f, 1.5f);
		Move.StageBoss_Speed = 1f;
		Move.StageBoss_DriTime = 2f;
		Move.Advance_Path = Move.Advance_Path2 = "Our_ObjPath_20";
		WayPoint_Serve_Script Tile = Scene.Our_Tiles[20].GetComponent<WayPoint_Serve_Script>();
		Run(0.1f);
		Assert.Same(Bridge, Tile.Path_Advance);

		// With the player on tile 20, the bridge has risen above y -2 after 2.5 s with the player
		// at its height, and tile 20's link is cleared.
		Scene.Player_Obj_Group.transform.position = Scene.Our_Tiles[20].transform.position;
		Run(2.5f);
		float Out_Y = Bridge.transform.position.y;
		Assert.True(Out_Y > -2f);
		Assert.Equal(Out_Y, Scene.Player_Obj_Group.transform.position.y, 1);
		Assert.True(Tile.Path_Advance == null);

		Run(2f);
		// Two seconds later the bridge is lower than at its peak, and the player still rides at
		// its height.
		Assert.True(Bridge.transform.position.y < Out_Y);
		Assert.Equal(Bridge.transform.position.y, Scene.Player_Obj_Group.transform.position.y, 1);
	}

	[Fact]
	public void The_Player_Walks_Off_A_Bridge_At_Its_Dock()
	{
		GameObject Bridge = Stage.Obj("Bridge", 5.5f, -2.5f);
		Stage.Area(Bridge, 0.2f);
		// Path_Backward points to tile 20, so holding left for 1.5 s is expected to walk the
		// player off, past x 4.5.
		Bridge.AddComponent<WayPoint_Serve_Script>().Path_Backward = Scene.Our_Tiles[20];
		Bridge.AddComponent<Entire_Etc_Move>().StageBoss_DriTime = 2f;
		Run(Frame_Time);
		Scene.Player_Obj_Group.transform.position = Bridge.transform.position;
		Hold(-1, 1.5f);

		Assert.True(Scene.Player_Obj_Group.transform.position.x < 4.5f);
	}

	[Fact]
	public void A_Slow_Trap_Holds_The_Player_At_Four_Tenths_While_Inside_And_A_Thorn_Pricks_For_Five()
	{
		// The player is expected to start inside the slow trap, at 0.4 speed. Holding right for
		// 1.5 s leaves it, back at 1, and crosses the thorn at 1.5, which takes 5 health. The slow
		// trap has spawned two puffs.
		Trap(_Trap.Slow, 0f).Trap_Prefab = Engine.Prefab("Slow_Puff");
		Trap(_Trap.Thorn, 1.5f);
		Run(0.1f);
		Assert.Equal(0.4f, Player_Move.TrapMove_Speed);

		Hold(1, 1.5f);
		Assert.Equal(1f, Player_Move.TrapMove_Speed);
		Assert.Equal(2, Count("Slow_Puff(Clone)"));
		Assert.Equal(495, Player.Health_CurrentVal);
		Assert.Equal("5", Player.Damage_Text_Value);
	}

	[Fact]
	public void A_Bridge_Trap_Loses_A_Point_Each_Time_The_Player_Leaves_It_And_At_Zero_Cuts_The_Path()
	{
		WayPoint_Trap_Script Bridge = Trap(_Trap.Bridge, -4f);
		Bridge.Trap_Name = "Stage_10";
		// The trap has 2 health, and each time its group moves onto the player and away it loses
		// one.
		Scene.Enemy(Bridge.gameObject, _Unit.Etc_Ene, 2);
		Transform Group = Bridge.transform.parent;
		Run(Frame_Time);
		for (int Crossing = 0; Crossing < 2; Crossing++) {
			Group.position = Scene.Player_Obj_Group.transform.position;
			Run(0.06f);
			Group.position = new Vector3(-4f, 1f, 0);
			Run(0.06f);
		}

		Assert.True(Bridge == null);
		// The array has 21 slots so that indices match tile numbers. The links among tiles 11 to
		// 13 are cut, while 11 still leads back to 10 and 13 forward to 14.
		WayPoint_Serve_Script[] Serve = new WayPoint_Serve_Script[21];
		for (int i = 10; i <= 14; i++) {
			Serve[i] = Scene.Our_Tiles[i].GetComponent<WayPoint_Serve_Script>();
		}
		Assert.True(Serve[11].Path_Advance == null && Serve[12].Path_Advance == null);
		Assert.True(Serve[12].Path_Backward == null && Serve[13].Path_Backward == null);
		Assert.Same(Scene.Our_Tiles[10], Serve[11].Path_Backward);
		Assert.Same(Scene.Our_Tiles[14], Serve[13].Path_Advance);

		// Holding right for 3 s is expected to stop the player between x 0.25 and 0.55.
		Hold(1, 3f);
		Assert.InRange(Scene.Player_Obj_Group.transform.position.x, 0.25f, 0.55f);
	}

	[Fact]
	public void The_Smog_Sends_A_Hazard_Every_Five_Seconds()
	{
		GameObject Puff = Scene.Hazard("Puff", 0, 0.1f);
		Puff.GetComponent<Boss_SkillPrefab_Script>().Skill_MoveType = _Skill_Move.Stop;
		// The first puff appears at x -3, turned 90 degrees, with a speed from 0.3 to 0.6. Puffs
		// then come at 5 s intervals: 1 at 4.9 s, 2 at 5.1 s, 3 at 10.1 s.
		Scene.Smog_Trap.Map_Create_Prefab = Stage.Three(Puff);
		Scene.Smog_Trap.gameObject.SetActive(true);
		Run(0.1f);
		Boss_SkillPrefab_Script First = Assert.Single(Engine.FindAll("Puff(Clone)")).GetComponent<Boss_SkillPrefab_Script>();
		Assert.Equal(5f - 8f, First.transform.position.x);
		Assert.Equal(90f, First.transform.rotation.eulerAngles.z, 3);
		Assert.InRange(First.Skill_Speed, 0.3f, 0.6f);

		Run(4.8f);
		Assert.Equal(1, Count("Puff(Clone)"));
		Run(0.2f);
		Assert.Equal(2, Count("Puff(Clone)"));
		Run(5f);
		Assert.Equal(3, Count("Puff(Clone)"));
	}
}
