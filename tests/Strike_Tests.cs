/*
 * Spawns player strikes on the frozen boss and on test objects to check damage through defence,
 * combat text, the combo and the cancelling of enemy shots. The constructor sets the "Penetration
 * Value" pref to 0 after the base constructor's DeleteAll, freezes the boss and steps one frame.
 * Strike spawns a strike prefab of the chosen type with damage 100 by default, and Below_Boss is a
 * point 1.2 units under the boss collider.
 */
using UnityEngine;
using Xunit;

public class Strike_Tests : Scene_Test
{
	public Strike_Tests()
	{
		PlayerPrefs.SetInt("Penetration Value", 0);
		Hold_Boss();
		Run(Frame_Time);
	}

	Player_AttackPrefab_Script Strike(_PlayerAttack_Type Type, Vector3 Position, int Damage = 100)
	{
		Player_AttackPrefab_Script Strike_Script = Spawn(Scene.Strike(Type), Position).GetComponent<Player_AttackPrefab_Script>();
		Strike_Script.Attack_Damage = Damage;
		return Strike_Script;
	}

	Vector3 Below_Boss { get { return Scene.Boss_Colider.transform.position + new Vector3(0, -1.2f, 0); } }

	[Fact]
	public void A_Strike_On_The_Boss_Applies_Defence_Damage_Text_Combo_And_A_Hit_Effect_And_A_Sword_Ends()
	{
		// An index of -1 keeps defence in: 100 × (1/1.3) truncates to 76, so the boss goes from
		// 1200 to 1124. The sword is used up, one hit effect appears, the combo reaches 1 and the
		// critical counter stays at 0.
		Player_Hpbar_Script.Understanding_Index = -1;
		Strike(_PlayerAttack_Type.Sword, Below_Boss);
		Run(0.2f);

		Assert.Equal(1200 - (int)(100 * (1f / 1.3f)), Boss.Health_CurrentVal);
		Assert.Equal("76", Boss.Damage_Text_Value);
		Assert.Equal("76", Assert.Single(Engine.FindAll("Text(Clone)")).GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(1, PlayEtc_Pot_Com_Ski_Script.Combo_Number);
		Assert.Equal(1, Count("Effect(Clone)"));
		Assert.Equal(0, Count("Strike_Sword(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("KillBoss2_Fight_3"));
	}

	[Fact]
	public void A_Spear_Through_Two_Enemies_Takes_Each_Ones_Defence_Alone()
	{
		Player_Hpbar_Script.Understanding_Index = -1;
		Vector3 Between = Below_Boss + new Vector3(0, 0.5f, 0);
		// With a 200-health guard in the spear's path, each target is expected to lose 76, each
		// defence applied to the base 100 alone.
		GameObject Guard = Stage.Obj("Guard", Between.x, Between.y, Stage.Obj("Guard_Group", Between.x, Between.y).transform);
		Guard.tag = "Enemy_Tag";
		Stage.Area(Guard, 0.2f);
		Enemy_Hpbar_Script Guard_Hp = Scene.Enemy(Guard, _Unit.Monster, 200);
		Run(Frame_Time);
		Strike(_PlayerAttack_Type.Spear, Below_Boss);
		Run(0.3f);

		Assert.Equal(200 - 76, Guard_Hp.Health_CurrentVal);
		Assert.Equal(1200 - 76, Boss.Health_CurrentVal);
	}

	[Fact]
	public void Understanding_Skips_Defence_A_Big_Strike_Counts_The_Critical_And_A_Spear_Passes_Through()
	{
		// An index of 101 is expected to skip defence, so the full 100 comes off. Big_Text makes
		// the text read CRITICAL over 100, the counter reaches 1 and the spear survives.
		Player_Hpbar_Script.Understanding_Index = 101;
		Strike(_PlayerAttack_Type.Spear, Below_Boss).Big_Text = true;
		Run(0.2f);

		Assert.Equal(1100, Boss.Health_CurrentVal);
		Assert.Equal("CRITICAL\n100", Assert.Single(Engine.FindAll("Text(Clone)")).GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(1, PlayerPrefs.GetInt("KillBoss2_Fight_3"));
		Assert.Equal(1, Count("Strike_Spear(Clone)"));
	}

	[Fact]
	public void Strikes_Cancel_Common_Shots_Only_Skill_No6_Cancels_Uncommon_Ones_And_A_Miss_Leaves_The_Play_Box()
	{
		GameObject Common = Stage.Obj("Common_Shot", -4f, -1f);
		Common.tag = "Enemy_Common_Offset";
		Stage.Area(Common, 0.2f);
		GameObject Uncommon = Stage.Obj("Uncommon_Shot", 4f, -1f);
		Uncommon.tag = "Enemy_Uncommon_Offset";
		Stage.Area(Uncommon, 0.2f);

		// A sword cancels the common shot but not the uncommon one, and both strikes leave a hit
		// effect. Only Skill_No6 removes the uncommon shot. Strikes that hit nothing are gone
		// within 1 s more.
		Strike(_PlayerAttack_Type.Sword, new Vector3(-4f, -2f, 0));
		Strike(_PlayerAttack_Type.Sword, new Vector3(4f, -2f, 0));
		Run(0.2f);
		Assert.True(Common == null);
		Assert.Equal(2, Count("Effect(Clone)"));
		Assert.Single(Engine.FindAll("Strike_Sword(Clone)"));
		Assert.True(Uncommon != null);

		Strike(_PlayerAttack_Type.Skill_No6, new Vector3(4f, -2f, 0));
		Run(0.2f);
		Assert.True(Uncommon == null);
		Assert.Single(Engine.FindAll("Strike_Skill_No6(Clone)"));

		Run(1f);
		Assert.Equal(0, Count("Strike_Sword(Clone)"));
		Assert.Equal(0, Count("Strike_Skill_No6(Clone)"));
	}

	[Fact]
	public void Hits_Count_Up_The_Combo_And_Every_Ten_Add_One_Damage_To_A_Strike()
	{
		// Ten spears stacked 0.1 apart under the boss each hit once, giving combo 10 and 1 added
		// damage. The player's own sword from Hold is expected to deal 25 plus that 1.
		for (int i = 0; i < 10; i++) {
			Strike(_PlayerAttack_Type.Spear, Below_Boss + new Vector3(0, -0.1f * i, 0));
		}
		Run(0.3f);
		Assert.Equal(10, PlayEtc_Pot_Com_Ski_Script.Combo_Number);
		Assert.Equal(1, PlayEtc_Pot_Com_Ski_Script.Combo_AddDamage);

		Hold(1, 0.6f);
		Assert.Equal(25 + 1, Assert.Single(Engine.FindAll("Strike_Sword(Clone)")).GetComponent<Player_AttackPrefab_Script>().Attack_Damage);
	}
}
