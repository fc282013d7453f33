/*
 * Drives the boss, monster and obstacle health scripts, the boss's waypoint movement and the
 * hero's and boss's facing, all inside the scene the Scene_Test base prepares. Each test advances
 * time with Run and then checks fields and counted clones. The fill amounts below put the boss's
 * maximum health at 1200, and several checks lean on that figure.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Boss_Tests : Scene_Test
{
	/// <summary>
	/// Builds a Monster_Group object with a Monster child at the same spot and returns the health
	/// script Scene.Enemy attaches to the child. The second test shows that a dying monster takes
	/// its group with it.
	/// </summary>
	Enemy_Hpbar_Script Monster(float X, float Y)
	{
		GameObject Group = Stage.Obj("Monster_Group", X, Y);
		GameObject Body = Stage.Obj("Monster", X, Y, Group.transform);
		return Scene.Enemy(Body, _Unit.Monster, 100);
	}

	/// <summary>
	/// Projects a world point the way the stub camera does: 12.8 by 7.2 world units fill 1280 by
	/// 720 pixels, so a point 0.8 units higher lands 80 pixels higher.
	/// </summary>
	static Vector3 Screen_Point(Vector3 World)
	{
		return Camera.main.ViewportToScreenPoint(Camera.main.WorldToViewportPoint(World));
	}

	[Fact]
	public void The_Bar_Follows_The_Boss_Damage_Flashes_And_Drains_The_Shadow_And_A_Heal_Clamps()
	{
		Hold_Boss();
		Scene.Boss_Colider.GetComponent<Entire_AutoLook>().enabled = false;
		Run(Frame_Time);
		Scene.Boss_Obj_Group.transform.position = new Vector3(2f, 1f, 0);
		Run(Frame_Time);
		// Of all health bar clones, picks the one under the canvas in the upper half of the
		// 720-pixel screen. Assert.Single fails unless exactly one matches.
		Vector3 Bar = Assert.Single(Engine.FindAll("HpBar(Clone)"), Go => Go.transform.parent == Scene.Canvas_Obj.transform && Go.transform.position.y > 360).transform.position;
		// The bar should sit 0.8 world units above the boss collider one frame after the group
		// moved to (2, 1).
		Vector3 Expected = Screen_Point(Scene.Boss_Colider.transform.position + new Vector3(0, 0.8f, 0));
		Assert.Equal(Expected.x, Bar.x, 0);
		Assert.Equal(Expected.y, Bar.y, 0);

		Boss.Health_CurrentVal -= 600;
		Boss.Damage_Text_Value = "600";
		Boss.Effect_Text_Create("Damage");
		// The hit tints the sprite at once, before any frame runs, and 0.1 seconds later it is
		// white again.
		Assert.Equal(new Color(229f / 255f, 153f / 255f, 153f / 255f, 1f), Scene.Boss_Obj_Group.GetComponent<SpriteRenderer>().color);
		Run(0.1f);
		Assert.Equal(Color.white, Scene.Boss_Obj_Group.GetComponent<SpriteRenderer>().color);
		// Removing 600 of 1200 leaves half, so the main bar reads 0.5 after the frame while the
		// shadow bar still reads full.
		Assert.Equal(0.5f, Boss.HpBar_UI_Controll.fillAmount, 3);
		Assert.Equal("600", Boss.Health_Text.text);
		Assert.Equal(1f, Boss.HpBar_UI_Controll_Shadow.fillAmount);
		Run(2f);
		Assert.InRange(Boss.HpBar_UI_Controll_Shadow.fillAmount, 0.5f, 0.99f);

		Boss.Health_CurrentVal += 1000;
		Boss.Potion_Text_Value = "1000";
		Boss.Effect_Text_Create("Potion");
		Run(Frame_Time);
		// 600 + 1000 would be 1600; the heal stops at the maximum of 1200 and the bar stops at 1.
		Assert.Equal(1200, Boss.Health_CurrentVal);
		Assert.Equal(1f, Boss.HpBar_UI_Controll.fillAmount);
	}

	[Fact]
	public void Difficulty_Scales_Defence_And_A_Monster_Below_Zero_Destroys_Its_Group()
	{
		Run(Frame_Time);
		// Each monster gets a frame while its own level is set, so the two defences below come
		// from different levels.
		PlayManager.Stage_Level = "Easy";
		Enemy_Hpbar_Script Easy = Monster(-4f, 0);
		Run(Frame_Time);
		PlayManager.Stage_Level = "Normal";
		Enemy_Hpbar_Script Normal = Monster(-4f, 1f);
		Run(Frame_Time);

		// Defence is kept as a divisor: 1 / 1.21 is about 0.8264, compared to four decimal places.
		Assert.Equal(1f / 1.3f, Boss.Enemy_Defense, 4);
		Assert.Equal(1f / 1.12f, Easy.Enemy_Defense, 4);
		Assert.Equal(1f / 1.21f, Normal.Enemy_Defense, 4);

		Normal.Potion_Text_Value = "5";
		Normal.Effect_Text_Create("Potion");
		Assert.Same(Scene.Canvas_Obj.transform, Assert.Single(Engine.FindAll("Text(Clone)")).transform.parent);

		Easy.Health_CurrentVal = -1;
		Run(Frame_Time);
		// The script is compared with ==, which counts a destroyed object as null. Its group went
		// too, leaving one Monster_Group and one Monster, those of Normal.
		Assert.True(Easy == null);
		Assert.Equal(1, Count("Monster_Group"));
		Assert.Equal(1, Count("Monster"));
		Assert.False(Scene.PlayManager.Victory_Popup.activeSelf);
	}

	[Fact]
	public void Each_Health_Threshold_Swaps_The_Sprites_Once()
	{
		Enemy_Sprite_Script Sprites = Scene.Boss_Colider.AddComponent<Enemy_Sprite_Script>();
		SpriteRenderer Body = Scene.Boss_Obj_Group.GetComponent<SpriteRenderer>();
		Sprite[] Looks = { new Sprite(), new Sprite(), new Sprite() };
		Sprites.Enemy_Sprite = new SpriteRenderer[] { Body };
		Sprites.Sprite_Group = Looks;
		Sprites.Enemy_Hpbar_Script = Boss;
		Sprites.EtcHit_Prefab = Scene.Effect_Prefab;
		Boss.Enemy_Sprite_Script = Sprites;
		Run(Frame_Time);
		// The thresholds are 75, 50 and 25 percent of 1200.
		Assert.Equal(new float[] { 900, 600, 300 }, Sprites.Health_Limit_Group);

		Boss.Health_CurrentVal = 850;
		Boss.Effect_Text_Create("Damage");
		// 850 has passed only the 900 threshold, so the first look goes on and one Effect clone
		// appears.
		Assert.Same(Looks[0], Body.sprite);
		Assert.Equal(1, Count("Effect(Clone)"));

		Body.sprite = null;
		Boss.Health_CurrentVal = 800;
		Boss.Effect_Text_Create("Damage");
		// 800 is still past only the first threshold, which is used up, so the cleared sprite
		// stays null.
		Assert.Null(Body.sprite);

		Boss.Health_CurrentVal = 100;
		Boss.Effect_Text_Create("Damage");
		// 100 is past both remaining thresholds, and the last swap leaves the third look.
		Assert.Same(Looks[2], Body.sprite);
	}

	[Fact]
	public void An_Obstacle_Takes_Skill_Damage_Shows_It_And_Is_Destroyed_Below_Zero()
	{
		GameObject Rock = Stage.Obj("Rock", -4f, 1f);
		Rock.tag = "Etc_Tag";
		Stage.Area(Rock, 0.3f);
		Etc_Hpbar_Script Rock_Hp = Rock.AddComponent<Etc_Hpbar_Script>();
		Rock_Hp.Canvas_Parent_Obj = Scene.Canvas_Obj;
		Rock_Hp.HpBar_Prefab = Scene.HpBar_Prefab;
		Rock_Hp.Damage_Text_Prefab = Rock_Hp.Big_Text_Prefab = Scene.Text_Prefab;
		Rock_Hp.Health_MaxVal = 50;
		Run(Frame_Time);

		Boss_SkillPrefab_Script Shot = Spawn(Scene.Hazard_Prefab, Rock.transform.position).GetComponent<Boss_SkillPrefab_Script>();
		Run(0.1f);
		Assert.InRange(Shot.Skill_Damage, 36, 48);
		Assert.Equal(50 - Shot.Skill_Damage, Rock_Hp.Health_CurrentVal);
		Assert.Equal(Shot.Skill_Damage.ToString(), Assert.Single(Engine.FindAll("Text(Clone)")).GetComponent<Text>().text);
		Assert.Equal(Rock_Hp.Health_CurrentVal / 50f, Rock_Hp.HpBar_Prefab_Controll.fillAmount, 3);
		Assert.True(Shot == null);

		// Two hits deal at least 2 × 36 = 72, more than the rock's 50, so this second shot always
		// destroys it.
		Spawn(Scene.Hazard_Prefab, Rock.transform.position);
		Run(0.1f);
		Assert.True(Rock == null);
	}

	[Fact]
	public void The_Boss_Picks_Two_Distinct_Waypoints_Of_Its_Stage_And_A_Random_Direction_And_Speed_Each_Turn()
	{
		Entire_Enemy_Move Boss_Move = Scene.Boss_Obj_Group.GetComponent<Entire_Enemy_Move>();
		// Turned about Z, as a unit that faces its target is: it still heads for its waypoints.
		Scene.Boss_Obj_Group.transform.rotation = Quaternion.Euler(0, 0, 90);
		Run(Frame_Time);
		// Substring(12) drops the 12 characters of "Ene_ObjPath_" and keeps the waypoint number.
		int Advance = int.Parse(Boss_Move.Path_Advance.name.Substring(12));
		int Backward = int.Parse(Boss_Move.Path_Backward.name.Substring(12));
		Assert.InRange(Advance, 18, 24);
		Assert.InRange(Backward, 18, 24);
		Assert.NotEqual(Advance, Backward);

		Run(1.3f);
		for (int Turn = 0; Turn < 5; Turn++) {
			Assert.InRange(Boss_Move.Random_Speed, 0.9f, 1.5f);
			Assert.Equal(Boss_Move.Direction_Random != 0, Boss_Move.Boss_Ani.GetBool("Boss_MoveRun"));
			// Direction -1 heads for Path_Advance, 1 for Path_Backward, and 0 stands still. In
			// that last case the target is the boss's own spot and After is 0.
			Vector3 Toward = Boss_Move.Direction_Random == -1 ? Boss_Move.Path_Advance.transform.position
				: Boss_Move.Direction_Random == 1 ? Boss_Move.Path_Backward.transform.position : Scene.Boss_Obj_Group.transform.position;
			float Before = (Toward - Scene.Boss_Obj_Group.transform.position).magnitude;
			Run(1f);
			float After = (Toward - Scene.Boss_Obj_Group.transform.position).magnitude;
			// Passes if the boss has arrived, or if in one second it closed the distance by
			// Random_Speed units, within 0.05.
			Assert.True(After < 0.05f || System.Math.Abs(Before - After - Boss_Move.Random_Speed) < 0.05f);
			Run(1f);
		}
	}

	[Fact]
	public void A_Stage_With_A_Fixed_Waypoint_Places_The_Boss_On_It()
	{
		Entire_Enemy_Move Boss_Move = Scene.Boss_Obj_Group.GetComponent<Entire_Enemy_Move>();
		Boss_Move.Enum_Stage = _Stage.Stage_8;
		for (int i = 28; i <= 30; i++) {
			// Places waypoints 28, 29 and 30 at x = -1, 0 and 1, so landing on 29 means (0, 1.5).
			Stage.Obj("Ene_ObjPath_" + i, i - 29, 1.5f);
		}
		Run(Frame_Time);

		Assert.Equal(new Vector3(0, 1.5f, 0), Scene.Boss_Obj_Group.transform.position);
		Assert.Equal("Ene_ObjPath_30", Boss_Move.Path_Advance.name);
		Assert.Equal("Ene_ObjPath_28", Boss_Move.Path_Backward.name);
	}

	[Fact]
	public void The_Hero_And_The_Boss_Turn_To_Face_Each_Other_On_Either_Side()
	{
		Hold_Boss();
		foreach (float Boss_X in new float[] { 3f, -3f }) {
			Scene.Boss_Obj_Group.transform.position = new Vector3(Boss_X, 2f, 0);
			Run(3f);
			Transform Hero = Scene.Player_Colider.transform;
			Transform Enemy = Scene.Boss_Colider.transform;
			// The hero's up axis must point at the boss and the boss's down axis at the hero,
			// within 2 degrees, with the boss on either side.
			Assert.True(Vector3.Angle(Hero.rotation * Vector3.up, Enemy.position - Hero.position) < 2f);
			Assert.True(Vector3.Angle(Enemy.rotation * Vector3.down, Hero.position - Enemy.position) < 2f);
		}
	}
}
