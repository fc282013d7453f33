/*
 * Checks the player's walk along the Our_Tiles waypoints, touch and keyboard steering, turn
 * effects and evasion, stun, slow, knock-back and curse, strikes and skills, the shield, contact
 * damage, death and revival, damage texts and the ad bonus. Each test sets scripts, PlayerPrefs or
 * Input directly, advances time with Run or Hold, and reads fields, animator flags and counted
 * clones.
 */
using UnityEngine;
using Xunit;

public class Player_Tests : Scene_Test
{
	Vector3 Player_Position { get { return Scene.Player_Obj_Group.transform.position; } }

	[Fact]
	public void The_Player_Starts_On_Its_Stage_Waypoint_And_Runs_Toward_Its_Neighbour()
	{
		Scene.Player_Obj_Group.transform.position = new Vector3(4, 1, 0);
		Run(Frame_Time);

		// Wherever the group starts, the first frame puts it on tile 10, with tiles 11 and 9 as
		// its neighbours.
		Assert.Equal(Scene.Our_Tiles[10].transform.position, Player_Position);
		Assert.Same(Scene.Our_Tiles[11], Player_Move.Path_Advance);
		Assert.Same(Scene.Our_Tiles[9], Player_Move.Path_Backward);

		Hold(1, 0.5f);
		float Right_X = Player_Position.x;
		Assert.InRange(Right_X, 0.2f, 1.2f);
		// Only x changes; y stays on the tile row at -2.5.
		Assert.Equal(-2.5f, Player_Position.y, 3);

		Hold(-1, 1.5f);
		Assert.True(Player_Position.x < Right_X);
	}

	[Fact]
	public void Only_A_Hard_Turn_At_Full_Speed_Spawns_The_Effect_And_Opens_Evasion_For_The_Detection_Time()
	{
		Player_Move.Accel_LeftAni = Player_Move.Accel_RightAni = Engine.Prefab("Turn");
		Hold(1, 0.1f);
		Hold(-1, Frame_Time);
		// A turn after only 0.1 seconds of running right is too early for the effect or the
		// evasion.
		Assert.Equal(0, Count("Turn(Clone)"));
		Assert.False(Player_Hpbar_Script.Detection_bool);

		Hold(-1, 0.8f);
		Hold(1, Frame_Time);
		Assert.Equal(1, Count("Turn(Clone)"));
		Assert.True(Player_Hpbar_Script.Detection_bool);

		Run(0.4f);
		Assert.True(Player_Hpbar_Script.Detection_bool);
		Run(0.12f);
		// Evasion lasts past 0.4 seconds but ends before 0.52.
		Assert.False(Player_Hpbar_Script.Detection_bool);
	}

	[Fact]
	public void A_Touch_On_Either_Half_Steers_Over_The_Keyboard_And_Its_End_Stops()
	{
		Input.SetAxis("Horizontal", 1);
		Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(100, 300) });
		Run(Frame_Time);
		// x = 100 is in the left half of the 1280-pixel screen, so the touch gives -1 although the
		// axis says +1.
		Assert.Equal(-1f, Entire_Player_Move.Tocuh_KeyIn);

		Input.SetAxis("Horizontal", -1);
		Input.SetTouches(new Touch { phase = TouchPhase.Stationary, position = new Vector2(1000, 300) });
		Run(Frame_Time);
		Assert.Equal(1f, Entire_Player_Move.Tocuh_KeyIn);

		Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(640, 300) });
		Run(Frame_Time);
		// 640 is exactly half the width and still counts as left.
		Assert.Equal(-1f, Entire_Player_Move.Tocuh_KeyIn);

		Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2(1000, 300) });
		Run(Frame_Time);
		// An ended touch stops steering even though the axis is still -1.
		Assert.Equal(0f, Entire_Player_Move.Tocuh_KeyIn);
	}

	[Fact]
	public void The_Player_Walks_Tile_By_Tile_And_Stops_Where_A_Link_Is_Missing()
	{
		Scene.Our_Tiles[13].GetComponent<WayPoint_Serve_Script>().Path_Advance = null;
		Hold(1, 4f);

		// With tile 13's forward link removed, the walk ends at tile 13, between x 1.25 and 1.55,
		// with no way forward.
		Assert.InRange(Player_Position.x, 1.25f, 1.55f);
		Assert.True(Player_Move.Path_Advance == null);
		Assert.Same(Scene.Our_Tiles[12], Player_Move.Path_Backward);
	}

	[Fact]
	public void A_Stun_Stops_Movement_Attacks_Aim_And_Shield_Until_It_Ends()
	{
		Entire_AutoLook Look = Scene.Player_Colider.GetComponent<Entire_AutoLook>();
		Run(Frame_Time);
		Player_Move.Stun_Method(1f);
		Player_Move.Slow_Method(0.2f);
		float Stun_X = Player_Position.x;

		Input.SetAxis("Horizontal", 1);
		Run(0.5f);
		// The 1-second stun holds the player in place with the axis at +1, and switches off
		// strikes, attack, aim and shield.
		Assert.Equal(Stun_X, Player_Position.x);
		Assert.Equal(0, Count("Strike_Sword(Clone)"));
		Assert.False(Attack.enabled);
		Assert.False(Look.enabled);
		Assert.False(Player.Barrier_Bool);

		Player_Move.Stun_Method(0.5f);
		// The second stun, begun halfway, also ends at 1 second. 0.6 seconds later movement, full
		// speed and the rest are back.
		Run(0.6f);
		Assert.Same(Scene.Effect_Prefab, Player_Move.Accel_RightAni);
		Assert.True(Player_Position.x > Stun_X);
		Assert.Equal(1f, Player_Move.TrapMove_Speed);
		Assert.True(Attack.enabled);
		Assert.True(Look.enabled);
		Assert.True(Player.Barrier_Bool);
	}

	[Fact]
	public void Slow_Knock_Back_And_Curse_Wear_Off()
	{
		Hold_Boss();
		Entire_AutoLook Look = Scene.Player_Colider.GetComponent<Entire_AutoLook>();
		Run(Frame_Time);

		Player_Move.Slow_Method(0.5f);
		Run(0.3f);
		Player_Move.Slow_Method(0.5f);
		Run(0.3f);
		// The second slow restarts the timer: the first would have ended at 0.5, yet at 0.6 speed
		// is still 0.2. At 0.9, past 0.3 + 0.5, it is 1 again.
		Assert.Equal(0.2f, Player_Move.TrapMove_Speed);
		Run(0.3f);
		Assert.Equal(1f, Player_Move.TrapMove_Speed);

		Player_Move.Elasticity_Method();
		// Knock-back sets speed to -2, and it wears off within 0.3 seconds.
		Assert.Equal(-2f, Player_Move.TrapMove_Speed);
		Run(0.3f);
		Assert.Equal(1f, Player_Move.TrapMove_Speed);

		Player_Move.Slow_Method(1f);
		Player_Move.Stun_Method(0.2f);
		Run(0.3f);
		Assert.Equal(0.2f, Player_Move.TrapMove_Speed);
		Player_Move.Elasticity_Method();
		Run(0.3f);
		// Neither the stun ending nor a knock-back during a slow replaces its 0.2. Speed returns
		// to 1 only once the 1-second slow has run out.
		Assert.Equal(0.2f, Player_Move.TrapMove_Speed);
		Run(0.5f);
		Assert.Equal(1f, Player_Move.TrapMove_Speed);

		Player_Move.Curse_Method(0.5f);
		Run(0.1f);
		float Turned = Scene.Player_Colider.transform.rotation.eulerAngles.z;
		Run(0.1f);
		// The curse turns the collider 5 degrees every 0.1 seconds. Adding 360 before % 360 keeps
		// the difference positive across the wrap.
		Assert.Equal(5f, (Scene.Player_Colider.transform.rotation.eulerAngles.z - Turned + 360f) % 360f, 1);
		Assert.False(Look.enabled);
		Run(0.4f);
		Assert.True(Look.enabled);
	}

	[Fact]
	public void A_Moving_Player_Strikes_Each_Interval_With_Its_Life_And_Death_And_Combo_Bonuses()
	{
		PlayerPrefs.SetInt("Penetration Value", 0);
		Hold_Boss();
		Run(Frame_Time);
		Player.Health_CurrentVal = 250;
		PlayEtc_Pot_Com_Ski_Script.Combo_Number = 20;

		Hold(1, 0.6f);
		GameObject Strike = Assert.Single(Engine.FindAll("Strike_Sword(Clone)"));
		// The strike deals 25 plus two bonuses of 2, with health at 250 of 500 and a combo of 20.
		// Penetration Value 0 leaves it unmultiplied.
		Assert.Equal(25 + 2 + 2, Strike.GetComponent<Player_AttackPrefab_Script>().Attack_Damage);
		Assert.Equal(1, Count("Effect(Clone)"));

		Hold(1, 0.4f);
		Assert.Equal(2, Count("Strike_Sword(Clone)"));

		Run(1f);
		// A second later, with no new strike, both strikes and the effect are gone.
		Assert.Equal(0, Count("Strike_Sword(Clone)"));
		Assert.Equal(0, Count("Effect(Clone)"));
	}

	[Fact]
	public void The_Item_Name_Picks_The_Axe_Which_Homes_And_A_Critical_Multiplies_The_Strike()
	{
		PlayerPrefs.SetString("KillBoss2_Sword_ItemName", "Wp_4");
		// Wp_4 selects the axe strike. Penetration Value 101 makes it critical: Big_Text, and
		// (int)(25 × 1.5) = 37.
		PlayerPrefs.SetInt("Penetration Value", 101);
		Hold_Boss();
		Hold(1, 0.2f);

		Player_AttackPrefab_Script Strike = Assert.Single(Engine.FindAll("Strike_Ax(Clone)")).GetComponent<Player_AttackPrefab_Script>();
		Assert.True(Strike.Big_Text);
		Assert.Equal((int)(25 * 1.5f), Strike.Attack_Damage);
		Assert.Same(Scene.Boss_Colider.transform, Strike.Target_Trans);

		Vector3 To_Boss = Scene.Boss_Colider.transform.position - Strike.transform.position;
		float Off_Course = Vector3.Angle(Strike.transform.rotation * Vector3.up, To_Boss);
		Run(0.06f);
		To_Boss = Scene.Boss_Colider.transform.position - Strike.transform.position;
		// In 0.06 seconds the axe turns more than 10 degrees toward the boss.
		Assert.True(Vector3.Angle(Strike.transform.rotation * Vector3.up, To_Boss) < Off_Course - 10f);
	}

	[Fact]
	public void The_Skills_Strike_With_Percent_And_Flat_Damage()
	{
		Run(Frame_Time);
		Attack.Attack_of_Beginner_Skill(250);
		Attack.Shadow_in_the_heavens_Skill(77);

		// The beginner skill deals a quarter of its 250, so 62.5 is cut to 62. The other skill
		// deals its 77 as given.
		Assert.Equal(62, Assert.Single(Engine.FindAll("Strike_Spear(Clone)")).GetComponent<Player_AttackPrefab_Script>().Attack_Damage);
		Assert.Equal(77, Assert.Single(Engine.FindAll("Strike_Skill_No6(Clone)")).GetComponent<Player_AttackPrefab_Script>().Attack_Damage);
		Assert.Equal(1, Count("Effect(Clone)"));
	}

	[Fact]
	public void The_Shield_Absorbs_Regenerates_Breaks_Below_Zero_And_Is_Repaired()
	{
		Run(Frame_Time);
		Assert.Equal(500, Player.Health_CurrentVal);
		Assert.Equal(100, Player.Barrier_CurrentVal);
		Assert.Equal("500/500", Player.Health_Text.text);

		Player.Barrier_CurrentVal = 50;
		Player.Health_CurrentVal = 400;
		Run(1f + Frame_Time);
		// One second of regeneration adds 2 to the shield. The bars read 52/100 and 400/500.
		Assert.Equal(52, Player.Barrier_CurrentVal);
		Assert.Equal(0.52f, Player.BarrierBar_Controll.fillAmount, 3);
		Assert.Equal(0.8f, Player.HealthBar_Controll.fillAmount, 3);
		Assert.Equal("400/500", Player.Health_Text.text);

		Player.Health_CurrentVal = 900;
		Player.Barrier_CurrentVal = -5;
		Run(Frame_Time);
		// Health is clamped to 500 and the negative shield to 0, which breaks it and removes its
		// bar.
		Assert.Equal(500, Player.Health_CurrentVal);
		Assert.Equal(0, Player.Barrier_CurrentVal);
		Assert.False(Player.Barrier_Bool);
		Assert.True(Player.BarrierBar_Controll == null);
		Assert.True(Player.Player_Barrier_ani.GetBool("Barrier_Break"));
		Run(1.5f);
		Assert.False(Player.Shield_Obj.activeSelf);
		Assert.Equal(0, Player.Barrier_CurrentVal);

		Player.Barrier_Repair_Method();
		Assert.Equal(100, Player.Barrier_CurrentVal);
		Assert.True(Player.Barrier_Bool);
		Assert.True(Player.Shield_Obj.activeSelf);
		Assert.True(Player.BarrierBar_Controll != null);

		Player.Barrier_Repair_Method();
		Player.Barrier_CurrentVal = 50;
		Run(1f + Frame_Time);
		// A second repair of an intact shield leaves regeneration at 2 a second, not doubled.
		Assert.Equal(52, Player.Barrier_CurrentVal);
	}

	[Fact]
	public void Touching_The_Boss_Drains_Fifteen_Percent_Every_Tenth_Of_A_Second_Until_It_Leaves()
	{
		Hold_Boss();
		Run(Frame_Time);
		Scene.Boss_Obj_Group.transform.position = Scene.Player_Colider.transform.position;
		Run(0.26f);
		// Contact costs 15 percent of 500, that is 75, each tenth of a second: three hits in 0.26
		// seconds leave 275.
		Assert.Equal(500 - 3 * 75, Player.Health_CurrentVal);
		Assert.Equal("75", Player.Damage_Text_Value);

		Scene.Boss_Obj_Group.transform.position = new Vector3(0, 2.5f, 0);
		Run(0.5f);
		// Away from the boss, health holds.
		Assert.Equal(500 - 3 * 75, Player.Health_CurrentVal);
	}

	[Fact]
	public void Death_Shows_The_Restart_Popup_And_Revival_Restores_The_Player()
	{
		Run(Frame_Time);
		Player.Health_CurrentVal = -10;
		Run(Frame_Time);
		Assert.Equal(0, Player.Health_CurrentVal);
		Assert.True(Scene.PlayManager.Restart_Popup.activeSelf);
		Assert.False(Player_Move.enabled);
		Assert.False(Attack.enabled);
		Assert.False(Scene.Player_Colider.GetComponent<CapsuleCollider>().enabled);
		Assert.True(Player.Player_Ani.GetBool("Player_Death"));

		Player.Player_Revival();
		Run(Frame_Time);
		Assert.Equal(500, Player.Health_CurrentVal);
		Assert.Equal(100, Player.Barrier_CurrentVal);
		Assert.True(Player_Move.enabled);
		Assert.True(Attack.enabled);
		Assert.True(Scene.Player_Colider.GetComponent<CapsuleCollider>().enabled);

		Scene.PlayManager.Restart_Popup.SetActive(false);
		Player.Health_CurrentVal = -1;
		Run(Frame_Time);
		// After revival, a second death opens the popup again.
		Assert.True(Scene.PlayManager.Restart_Popup.activeSelf);
	}

	[Fact]
	public void Damage_Texts_Count_Shake_The_Camera_One_Way_Burn_Over_Time_And_Misses_Are_Saved()
	{
		Run(Frame_Time);
		for (int i = 0; i < 8; i++) {
			Player.Health_CurrentVal -= 7;
			Player.Damage_Text_Value = "7";
			Player.Effect_Text_Create("Damage");
			Run(Frame_Time);
			int Shakes = 0;
			foreach (string Shake in new string[] { "Camera_Shake_1", "Camera_Shake_2", "Camera_Shake_3" }) {
				if (Player.Player_Hit_Ani.GetBool(Shake)) Shakes++;
			}
			// Each hit sets exactly one of the three shake flags.
			Assert.Equal(1, Shakes);
		}
		Assert.Equal(8, Player.Damage_Number);
		Assert.Equal(56, Player.Damage_Amount);

		Player.Extra_Damage = 10;
		Player.Continue_Method(1f);
		Run(1.5f);
		// The burn at 10 extra damage takes 20 more over the 1.5 seconds, leaving 424.
		Assert.Equal(500 - 56 - 20, Player.Health_CurrentVal);

		Player.Effect_Text_Create("Miss");
		Run(Frame_Time);
		Assert.Contains(Engine.FindAll("Text(Clone)"), Text => Text.GetComponent<UnityEngine.UI.Text>().text == "Miss\n+10");
		Assert.Equal(1, PlayerPrefs.GetInt("KillBoss2_Fight_4"));
	}

	[Fact]
	public void The_Ad_Bonus_Adds_A_Fifth_To_Health_And_Attack()
	{
		Main_UnityAds.UnityAds_Effect = true;
		PlayerPrefs.SetInt("Penetration Value", 0);
		Hold_Boss();
		Hold(1, 0.2f);

		// The ad bonus raises 500 health to 600 and the 25 strike to 30, a fifth each.
		Assert.Equal(600, Player.Health_CurrentVal);
		Assert.Equal(30, Assert.Single(Engine.FindAll("Strike_Sword(Clone)")).GetComponent<Player_AttackPrefab_Script>().Attack_Damage);
	}
}
