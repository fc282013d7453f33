using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part of one stage: the saved values a player would have, and the objects and
/// prefabs laid out as the scene would hold them. Art and sound are blank placeholders.
/// </summary>
public class Stage
{
	public GameObject Canvas_Obj;
	public PlayManager PlayManager;
	public WayPoint_Top_Script Path_Obj_Group;
	public GameObject[] Our_Tiles = new GameObject[21];
	public GameObject[] Ene_Tiles = new GameObject[25];
	public GameObject Player_Obj_Group;
	public GameObject Player_Colider;
	public GameObject Boss_Obj_Group;
	public GameObject Boss_Colider;
	public WayPoint_Trap_Script Smog_Trap;

	public GameObject HpBar_Prefab;
	public GameObject Text_Prefab;
	public GameObject Effect_Prefab;
	public GameObject Hazard_Prefab;

	public static void Saved_Values()
	{
		PlayerPrefs.SetString("KillBoss2_Sword_ItemName", "Wp_1");
		PlayerPrefs.SetInt("KillBoss2_Sword_AtkPower", 20);
		PlayerPrefs.SetInt("KillBoss2_Value_AtkPower", 5);
		PlayerPrefs.SetInt("KillBoss2_Sword_AtkSpeed", 50);
		PlayerPrefs.SetInt("KillBoss2_Value_AtkSpeed", 20);
		PlayerPrefs.SetInt("KillBoss2_Armor_Fitness", 400);
		PlayerPrefs.SetInt("KillBoss2_Value_Fitness", 100);
		PlayerPrefs.SetInt("KillBoss2_Armor_Defense", 20);
		PlayerPrefs.SetInt("KillBoss2_Value_Defense", 10);
		PlayerPrefs.SetInt("KillBoss2_Shield_Shield", 80);
		PlayerPrefs.SetInt("KillBoss2_Value_Shield", 20);
		PlayerPrefs.SetInt("KillBoss2_Shield_Repair", 3);
		PlayerPrefs.SetInt("KillBoss2_Value_Repair", 2);
		PlayerPrefs.SetInt("KillBoss2_Value_Movement", 180);
		PlayerPrefs.SetInt("Detection Value", 5);
		PlayerPrefs.SetInt("Life and death Value", 10);
		PlayerPrefs.SetInt("Afterimage Value", 2);
		PlayerPrefs.SetInt("Evade Value", 10);
		PlayerPrefs.SetInt("Autogenous Value", 2);
		PlayerPrefs.SetInt("Understanding Value", 10);
		PlayerPrefs.SetInt("Penetration Value", 15);
		PlayerPrefs.SetInt("Fatal blow Value", 150);
	}

	public static GameObject Obj(string Name, float X, float Y, Transform Parent = null)
	{
		GameObject Go = new GameObject(Name);
		Go.transform.position = new Vector3(X, Y, 0);
		Go.transform.SetParent(Parent);
		return Go;
	}

	public static Collider Area(GameObject Go, float Radius)
	{
		Collider Part = Go.AddComponent<Collider>();
		Part.radius = Radius;
		return Part;
	}

	public static T Ui<T>(string Name, Transform Parent) where T : Component
	{
		return Obj(Name, 0, 0, Parent).AddComponent<T>();
	}

	public static GameObject[] Three(GameObject Go)
	{
		return new GameObject[] { Go, Go, Go };
	}

	/// <summary>
	/// The player's tiles Our_ObjPath_0..20 run along y = -2.5 and the boss's Ene_ObjPath_0..24
	/// along y = 2.5, each linked to its neighbours; Stage_2 starts the player on tile 10.
	/// </summary>
	public Stage()
	{
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		Canvas_Obj = new GameObject("Canvas");

		Effect_Prefab = Engine.Prefab("Effect");
		Effect_Prefab.AddComponent<Player_AttackEffect_Script>().Attack_Rate_Val = 0.3f;
		Text_Prefab = Engine.Prefab("Text");
		Text_Prefab.AddComponent<Text>();
		Text_Prefab.AddComponent<Effect_Text_Script>();
		HpBar_Prefab = Engine.Prefab("HpBar");
		Ui<Image>("HpBar_Controll", HpBar_Prefab.transform);

		GameObject Manager = new GameObject("PlayManager");
		PlayManager = Manager.AddComponent<PlayManager>();
		Manager.AddComponent<PlayEtc_Pot_Com_Ski_Script>();
		PlayManager.Victory_Popup = Obj("Victory_Popup", 0, 0, Canvas_Obj.transform);
		PlayManager.Restart_Popup = Obj("Restart_Popup", 0, 0, Canvas_Obj.transform);
		PlayManager.Victory_Popup.SetActive(false);
		PlayManager.Restart_Popup.SetActive(false);

		Path_Obj_Group = new GameObject("Path_Obj_Group").AddComponent<WayPoint_Top_Script>();
		Path_Obj_Group.Move_Tile_Num = Our_Tiles;
		Lay_Tiles(Our_Tiles, "Our_ObjPath_", -2.5f, 0.5f);
		Lay_Tiles(Ene_Tiles, "Ene_ObjPath_", 2.5f, 0.4f);

		Player_Obj_Group = Obj("Player_Obj_Group", 0, -2.5f);
		Player_Obj_Group.tag = "Player";
		Area(Player_Obj_Group, 0.1f);
		Player_Colider = Obj("Player_Colider", 0, -2.5f, Player_Obj_Group.transform);
		Player_Colider.tag = "Player_Tag";
		Player_Colider.AddComponent<CapsuleCollider>().radius = 0.3f;
		Player_Colider.AddComponent<AudioSource>();

		Boss_Obj_Group = Obj("Boss_Obj_Group", 0, 2.5f);
		Boss_Obj_Group.tag = "Enemy_Line";
		Area(Boss_Obj_Group, 0.5f);
		Boss_Colider = Obj("Boss_Colider", 0, 2.5f, Boss_Obj_Group.transform);
		Boss_Colider.tag = "Enemy_Tag";
		Area(Boss_Colider, 0.6f);
		Boss_Colider.AddComponent<AudioSource>();

		Entire_Player_Move Move = Player_Obj_Group.AddComponent<Entire_Player_Move>();
		Move.Enum_Stage = _Stage.Stage_2;
		Move.Player_Colider = Player_Colider;
		Move.Player_Ani = Player_Obj_Group.AddComponent<Animator>();
		Move.Left_SpriteRenderer = Player_Obj_Group.AddComponent<SpriteRenderer>();
		Move.Right_SpriteRenderer = Player_Obj_Group.AddComponent<SpriteRenderer>();
		Move.Accel_RightAni = Move.Accel_LeftAni = Effect_Prefab;

		Player_Hpbar_Script Hpbar = Player_Colider.AddComponent<Player_Hpbar_Script>();
		Hpbar.Canvas_Parent_Obj = Canvas_Obj;
		Hpbar.Barrier_Prefab = HpBar_Prefab;
		Hpbar.HealthBar_Controll = Ui<Image>("Player_HpBar", Canvas_Obj.transform);
		Hpbar.HealthBar_Controll_Shadow = Ui<Image>("Player_HpBar_Shadow", Canvas_Obj.transform);
		Hpbar.Health_Text = Ui<Text>("Player_HpText", Canvas_Obj.transform);
		Hpbar.Shield_Obj = Obj("Shield", 0, -2.5f, Player_Colider.transform);
		Hpbar.Barrier_Obj = Obj("Barrier", 0, -2.5f, Player_Colider.transform);
		Hpbar.Player_Barrier_ani = Hpbar.Barrier_Obj.AddComponent<Animator>();
		Hpbar.Player_Hit_Ani = Player_Colider.AddComponent<Animator>();
		Hpbar.Player_Ani = Move.Player_Ani;
		Hpbar.Unit_Obj[0] = Player_Obj_Group;
		Hpbar.Damage_Text_Prefab = Hpbar.Potion_Text_Prefab = Hpbar.Barrier_Text_Prefab = Hpbar.Miss_Text_Prefab = Text_Prefab;
		Hpbar.Death_Blood_Prefab = Effect_Prefab;

		Player_AttackTable_Script Attack = Player_Colider.AddComponent<Player_AttackTable_Script>();
		Attack.Attack_Position = Obj("Attack_Position", 0, -2.2f, Player_Colider.transform);
		Attack.Afterimage_Prefab = Three(Effect_Prefab);
		Attack.AttackSpirit_Prfefab = new GameObject[] { Strike(_PlayerAttack_Type.Sword), Strike(_PlayerAttack_Type.Spear), Strike(_PlayerAttack_Type.Ax) };
		Attack.Attack_of_beginner = Strike(_PlayerAttack_Type.Spear);
		Attack.Attack_of_beginner_Serve = Effect_Prefab;
		Attack.Shadow_in_the_heavens = Strike(_PlayerAttack_Type.Skill_No6);

		Entire_AutoLook Hero_Look = Player_Colider.AddComponent<Entire_AutoLook>();
		Hero_Look.Enum_Look = _Look.Trace;
		Hero_Look.Enum_Unit = _Unit.Hero;
		Hero_Look.Target_Pos = Boss_Colider.transform;

		Entire_Enemy_Move Boss_Move = Boss_Obj_Group.AddComponent<Entire_Enemy_Move>();
		Boss_Move.Enum_Stage = _Stage.Stage_2;
		Boss_Move.Enum_Unit = _Unit.Boss;
		Boss_Move.StageBoss_Speed = 1f;
		Boss_Move.StageBoss_DriTime = 2f;
		Boss_Move.Boss_MaxSpeed = 1.5f;
		Boss_Move.Boss_Ani = Boss_Obj_Group.AddComponent<Animator>();

		Enemy_Hpbar_Script Boss_Hpbar = Enemy(Boss_Colider, _Unit.Boss, 1200);
		Boss_Hpbar.HpBar_UI_Controll = Ui<Image>("Boss_HpBar", Canvas_Obj.transform);
		Boss_Hpbar.HpBar_UI_Controll_Shadow = Ui<Image>("Boss_HpBar_Shadow", Canvas_Obj.transform);
		Boss_Hpbar.Health_Text = Ui<Text>("Boss_HpText", Canvas_Obj.transform);
		Boss_Hpbar.Unit_Obj[0] = Boss_Obj_Group;
		Boss_Obj_Group.AddComponent<SpriteRenderer>();
		Boss_Hpbar.HpBar_Distance = 0.8f;
		Boss_Hpbar.Boss_Ani = Boss_Move.Boss_Ani;

		Entire_AutoLook Boss_Look = Boss_Colider.AddComponent<Entire_AutoLook>();
		Boss_Look.Enum_Look = _Look.Trace;
		Boss_Look.Enum_Unit = _Unit.Boss;
		Boss_Look.Target_Pos = Player_Colider.transform;

		// Two shots that burst on the player, and a cloud that hurts while the player stays in it.
		Hazard_Prefab = Hazard("Smog_Hazard", 40, 1f);
		Boss_SkillPrefab_Script Cloud = Hazard("Smog_Cloud", 4, 1.5f).GetComponent<Boss_SkillPrefab_Script>();
		Cloud.Skill_DestroyType = _Skill_Destory.Stay;
		Cloud.Skill_DestoryTime_Value = 30f;
		Smog_Trap = Obj("Smog_Trap", 5f, 0).AddComponent<WayPoint_Trap_Script>();
		Smog_Trap.Enum_Trap = _Trap.Smog;
		Smog_Trap.Map_Create_Prefab = new GameObject[] { Hazard_Prefab, Hazard_Prefab, Cloud.gameObject };
	}

	void Lay_Tiles(GameObject[] Tiles, string Name, float Y, float Spacing)
	{
		for (int i = 0; i < Tiles.Length; i++) {
			Tiles[i] = Obj(Name + i, (i - Tiles.Length / 2) * Spacing, Y, Path_Obj_Group.transform);
			Area(Tiles[i], 0.1f);
			Tiles[i].AddComponent<WayPoint_Serve_Script>();
		}
		for (int i = 0; i < Tiles.Length; i++) {
			WayPoint_Serve_Script Serve = Tiles[i].GetComponent<WayPoint_Serve_Script>();
			Serve.Path_Advance = i + 1 < Tiles.Length ? Tiles[i + 1] : null;
			Serve.Path_Backward = i > 0 ? Tiles[i - 1] : null;
		}
	}

	public Enemy_Hpbar_Script Enemy(GameObject Go, _Unit Unit, float Health)
	{
		Enemy_Hpbar_Script Hpbar = Go.AddComponent<Enemy_Hpbar_Script>();
		Hpbar.Enum_Unit = Unit;
		Hpbar.Canvas_Parent_Obj = Canvas_Obj;
		Hpbar.HpBar_Prefab = HpBar_Prefab;
		Hpbar.Damage_Text_Prefab = Hpbar.Big_Text_Prefab = Hpbar.Potion_Text_Prefab = Text_Prefab;
		Hpbar.Health_MaxVal = Health;
		Hpbar.Enemy_Defense = 30;
		return Hpbar;
	}

	public GameObject Hazard(string Name, int Damage, float Radius)
	{
		GameObject Go = Engine.Prefab(Name);
		Area(Go, Radius);
		Boss_SkillPrefab_Script Skill = Go.AddComponent<Boss_SkillPrefab_Script>();
		Skill.Skill_Damage = Damage;
		Skill.DeadLimit = new Vector2(12f, 6f);
		Skill.PlayerHit_Healt_Prfeab = Three(Effect_Prefab);
		Skill.PlayerHit_Barrier_Prefab = Skill.SkillDestory_Prefab = Effect_Prefab;
		return Go;
	}

	public GameObject Strike(_PlayerAttack_Type Type)
	{
		GameObject Go = Engine.Prefab("Strike_" + Type);
		Go.tag = "Player_Weapon";
		Area(Go, 0.2f);
		Player_AttackPrefab_Script Strike_Script = Go.AddComponent<Player_AttackPrefab_Script>();
		Strike_Script.PlayerAttack_Type = Type;
		Strike_Script.Attack_Speed = 8;
		Strike_Script.Attack_Hp = 1;
		Strike_Script.Offset_Prefab = Effect_Prefab;
		Strike_Script.BossHit_Prefab = Three(Effect_Prefab);
		return Go;
	}
}
