/*
 * Drives boss skill shots, clouds and effects on the shared stage and checks what they do to the
 * player, the boss and the objects they spawn. The constructor freezes the boss, steps one frame
 * and sets the dodge chance to zero. After that, hits land unless a test raises it. Shot spawns
 * the hazard prefab standing still at speed 1. Creator and Impact build on Shot by adding a burst
 * or impact type and the prefab it creates, and Follower supplies effect prefabs with a half-unit
 * offset. Each test steps the engine with Run and then asserts on the outcome.
 */
using UnityEngine;
using Xunit;

public class Skill_Tests : Scene_Test
{
	public Skill_Tests()
	{
		// The boss is frozen before the first frame is stepped, so no position checked in these
		// tests depends on boss movement.
		Hold_Boss();
		Run(Frame_Time);
		// Dodge_Chance is static and is read through the type, so it is set again for each test
		// instead of keeping a value a previous test raised.
		Player_Hpbar_Script.Dodge_Chance = 0;
	}

	/// <summary>
	/// Read fresh on each access, so a shot spawned here starts out overlapping the player's
	/// collider.
	/// </summary>
	Vector3 At_Player { get { return Scene.Player_Colider.transform.position; } }

	/// <summary>
	/// Every shot defaults to the Stop move type and speed 1, so it stays where it spawned unless a
	/// test picks another move type.
	/// </summary>
	Boss_SkillPrefab_Script Shot(Vector3 Position, _Skill_Move Move = _Skill_Move.Stop)
	{
		Boss_SkillPrefab_Script Skill = Spawn(Scene.Hazard_Prefab, Position).GetComponent<Boss_SkillPrefab_Script>();
		Skill.Skill_MoveType = Move;
		Skill.Skill_Speed = 1f;
		return Skill;
	}

	/// <summary>
	/// Created may be null, as the draining test passes, when the burst type needs no prefab.
	/// </summary>
	Boss_SkillPrefab_Script Creator(_Skill_Create Type, Vector3 Position, GameObject Created)
	{
		Boss_SkillPrefab_Script Skill = Shot(Position);
		Skill.SKill_CreateType = Type;
		Skill.Create_Prefab = Created;
		return Skill;
	}

	/// <summary>The player stands still, but its input is not zero, so hits go past the shield.</summary>
	void Still_But_Moving()
	{
		// With both scripts off, the player neither moves nor strikes back while the shots are
		// checked.
		Player_Move.enabled = false;
		Attack.enabled = false;
		// For the rest of the test, hits are expected to lower health rather than the barrier, as
		// the first test's second half asserts.
		Entire_Player_Move.Tocuh_KeyIn = 1;
	}

	/// <summary>
	/// The effects test expects a follower to sit at its target's position plus this half-unit
	/// offset rotated by the target's rotation.
	/// </summary>
	static GameObject Follower(string Name)
	{
		GameObject Prefab = Engine.Prefab(Name);
		Prefab.AddComponent<Boss_SkillEffect_Script>().Move_Vector3 = new Vector3(0, 0.5f, 0);
		return Prefab;
	}

	[Fact]
	public void A_Shot_On_The_Still_Player_Hits_The_Shield_And_On_A_Moving_One_Health_Through_Defence()
	{
		// The player stands still, so the hit comes off the 100 barrier and health stays at 500.
		// On Hard the damage must lie between 34 and 46.
		Boss_SkillPrefab_Script First = Shot(At_Player);
		Run(0.06f);
		Assert.InRange(First.Skill_Damage, 36 - 2, 48 - 2);
		Assert.Equal(100 - First.Skill_Damage, Player.Barrier_CurrentVal);
		Assert.Equal(500, Player.Health_CurrentVal);
		// Unity's overloaded == reports a destroyed object as null, so this checks that the shot
		// was removed on hit.
		Assert.True(First == null);

		Still_But_Moving();
		Boss_SkillPrefab_Script Second = Shot(At_Player);
		Run(0.06f);
		// Through defence the range becomes (int)(36/1.3)-2 = 25 up to (int)(48/1.3)-2 = 34. The
		// barrier keeps the value from the first hit.
		Assert.InRange(Second.Skill_Damage, (int)(36 / 1.3f) - 2, (int)(48 / 1.3f) - 2);
		Assert.Equal(500 - Second.Skill_Damage, Player.Health_CurrentVal);
		Assert.Equal(100 - First.Skill_Damage, Player.Barrier_CurrentVal);
	}

	[Fact]
	public void Afterimage_Takes_Off_Damage_Down_To_A_Floor_Of_One()
	{
		// An Afterimage of 100 is larger than any damage in the expected range, so each hit is
		// expected to cost exactly 1: barrier 100 to 99, then health 500 to 499.
		Player_Hpbar_Script.Afterimage = 100;
		Shot(At_Player);
		Run(0.06f);
		Assert.Equal(99, Player.Barrier_CurrentVal);

		Still_But_Moving();
		Shot(At_Player);
		Run(0.06f);
		Assert.Equal(499, Player.Health_CurrentVal);
	}

	[Fact]
	public void A_Dodge_Or_The_Evasion_Window_Misses_And_Autogenous_Heals()
	{
		// Health starts at 400, so the +10 heal shows as a change below the starting 500.
		Player.Health_CurrentVal = 400;
		// With a chance of 101 the shot is expected to miss: no barrier loss, the shot survives,
		// health gains 10, the miss counter becomes 1 and a text reads Miss with +10.
		Player_Hpbar_Script.Dodge_Chance = 101;
		Boss_SkillPrefab_Script Missed = Shot(At_Player);
		Run(0.06f);
		Assert.Equal(410, Player.Health_CurrentVal);
		Assert.Equal(100, Player.Barrier_CurrentVal);
		Assert.True(Missed != null);
		Assert.Equal(1, PlayerPrefs.GetInt("KillBoss2_Fight_4"));
		Assert.Contains(Engine.FindAll("Text(Clone)"), Text => Text.GetComponent<UnityEngine.UI.Text>().text == "Miss\n+10");

		Player_Hpbar_Script.Dodge_Chance = 0;
		// Dodging is off here, but Detection_bool is expected to make the shot miss as well.
		// Health reaches 420 and the counter reaches 2, which shows the counter adds up.
		Player_Hpbar_Script.Detection_bool = true;
		Shot(At_Player);
		Run(0.06f);
		Assert.Equal(420, Player.Health_CurrentVal);
		Assert.Equal(2, PlayerPrefs.GetInt("KillBoss2_Fight_4"));
	}

	[Fact]
	public void Difficulty_Scales_Skill_Damage()
	{
		// Each shot spawns at (-5, 1), away from the player, so the damage is read from the shot
		// without any hit. One frame is enough for it to hold 20, 32 or 40.
		foreach ((string Level, int Damage) in new[] { ("Easy", 20), ("Normal", 32), ("Hard", 40) }) {
			PlayManager.Stage_Level = Level;
			Boss_SkillPrefab_Script Far = Shot(new Vector3(-5f, 1f, 0));
			Run(Frame_Time);
			Assert.Equal(Damage, Far.Skill_Damage);
		}
	}

	[Fact]
	public void A_Cloud_Hurts_Every_Fifth_Of_A_Second_While_The_Player_Stays_In_It()
	{
		Still_But_Moving();
		// The cloud is the third smog prefab, held still on the player. Over 0.7 s, three ticks of
		// 4 are expected, so 500 - 12 = 488.
		Boss_SkillPrefab_Script Cloud = Spawn(Scene.Smog_Trap.Map_Create_Prefab[2], At_Player).GetComponent<Boss_SkillPrefab_Script>();
		Cloud.Skill_MoveType = _Skill_Move.Stop;
		Run(0.7f);
		Assert.Equal(500 - 3 * 4, Player.Health_CurrentVal);

		// Once the cloud moves away, health stays at 488 for 0.6 s and the cloud itself is not
		// removed.
		Cloud.transform.position = new Vector3(-5f, 1f, 0);
		Run(0.6f);
		Assert.Equal(500 - 3 * 4, Player.Health_CurrentVal);
		Assert.True(Cloud != null);
	}

	[Fact]
	public void A_Crash_Shot_Knocks_The_Player_Back_And_Player_Strikes_Wear_Down_A_Shot_That_Bursts_Into_A_Fan()
	{
		// The first contact sets TrapMove_Speed to -2 without touching the barrier. After 0.3 s
		// away the speed is back to 1. With Skill_DestoryHp_Value at 2, the second contact
		// destroys the shot while pushing again.
		Boss_SkillPrefab_Script Crash = Shot(At_Player);
		Crash.Skill_TargetType = _Skill_Target.Player;
		Crash.Skill_DestroyType = _Skill_Destory.Player_Crash;
		Crash.Skill_DestoryHp_Value = 2;
		Run(0.06f);
		Assert.Equal(-2f, Player_Move.TrapMove_Speed);
		Assert.Equal(100, Player.Barrier_CurrentVal);
		Crash.transform.position = new Vector3(-5f, 1f, 0);
		Run(0.3f);
		Assert.Equal(1f, Player_Move.TrapMove_Speed);
		Crash.transform.position = At_Player;
		Run(0.06f);
		Assert.True(Crash == null);
		Assert.Equal(-2f, Player_Move.TrapMove_Speed);

		// The 10 s timer and Skill_DestoryHp_Value of 2 leave sword strikes as the only way to end
		// the wall within the test. The first strike is used up and bursts 5 shards while the wall
		// stays. The second destroys the wall and adds 6 more, 11 in all.
		Boss_SkillPrefab_Script Wall = Creator(_Skill_Create.Boss16_2, new Vector3(-4f, 0, 0), Engine.Prefab("Shard"));
		Wall.Skill_DestroyType = _Skill_Destory.Prefab_Crash_Time;
		Wall.Skill_DestoryTime_Value = 10f;
		Wall.Skill_DestoryHp_Value = 2;
		Run(Frame_Time);
		GameObject Blade = Spawn(Scene.Strike(_PlayerAttack_Type.Sword), new Vector3(-4f, -1.5f, 0));
		Run(0.1f);
		Assert.True(Blade == null);
		Assert.Equal(5, Count("Shard(Clone)"));
		Assert.True(Wall != null);

		Spawn(Scene.Strike(_PlayerAttack_Type.Sword), new Vector3(-4f, -1.5f, 0));
		Run(0.1f);
		Assert.True(Wall == null);
		Assert.Equal(11, Count("Shard(Clone)"));
	}

	[Fact]
	public void A_Healing_Shot_Heals_The_Boss_On_Contact()
	{
		// At 1000 the boss has room to gain. A Boss14_4 shot on the boss collider is expected to
		// add 40, set the potion text to "40" and remove itself.
		Boss.Health_CurrentVal = 1000;
		Boss_SkillPrefab_Script Heal = Shot(Scene.Boss_Colider.transform.position);
		Heal.SKill_CreateType = _Skill_Create.Boss14_4;
		Run(0.06f);
		Assert.Equal(1040, Boss.Health_CurrentVal);
		Assert.Equal("40", Boss.Potion_Text_Value);
		Assert.True(Heal == null);
	}

	[Fact]
	public void Each_Move_Type_Steers_The_Shot()
	{
		// Each shot runs for 1 s at speed 1. Base falls one unit straight down, from y 2 to y 1,
		// and its x does not change.
		Boss_SkillPrefab_Script Straight = Shot(new Vector3(-5f, 2f, 0), _Skill_Move.Base);
		Boss_SkillPrefab_Script Diagonal = Shot(new Vector3(5f, 2f, 0), _Skill_Move.Diagonal);
		Boss_SkillPrefab_Script Turning = Shot(new Vector3(-3f, 1f, 0), _Skill_Move.Rotation);
		Turning.Skill_Rotation_Value = 90f;
		Boss_SkillPrefab_Script Guided = Shot(new Vector3(3f, 1f, 0), _Skill_Move.Guided);
		Guided.Skill_TargetType = _Skill_Target.Player;
		Guided.Skill_Guided_Value = 3f;
		Boss_SkillPrefab_Script Still = Shot(Vector3.zero);
		Run(1f);

		Assert.Equal(-5f, Straight.transform.position.x, 3);
		Assert.Equal(1f, Straight.transform.position.y, 1);
		// Diagonal travels one unit at 45 degrees, about 0.707 on each axis, down and to the left.
		Assert.Equal(5f - 0.707f, Diagonal.transform.position.x, 1);
		Assert.Equal(2f - 0.707f, Diagonal.transform.position.y, 1);
		// At a Skill_Rotation_Value of 90, the turning shot is expected to end up between 30 and
		// 150 degrees.
		Assert.InRange(Turning.transform.rotation.eulerAngles.z, 30f, 150f);
		Vector3 To_Player = Scene.Player_Obj_Group.transform.position - Guided.transform.position;
		// Guided with value 3 should point its local down axis within 10 degrees of the player
		// group.
		Assert.True(Vector3.Angle(Guided.transform.rotation * Vector3.down, To_Player) < 10f);
		Assert.Equal(Vector3.zero, Still.transform.position);
	}

	[Fact]
	public void Speed_Types_Build_Up_From_A_Hundredth_Or_Slow_Down_To_The_Limit()
	{
		Boss_SkillPrefab_Script Faster = Shot(new Vector3(-5f, 1f, 0));
		Faster.Skill_SpeedType = _Skill_Speed.Accelation;
		Faster.Skill_Speed = 5f;
		Boss_SkillPrefab_Script Slower = Shot(new Vector3(5f, 1f, 0));
		Slower.Skill_SpeedType = _Skill_Speed.Resistance;
		Slower.Skill_Speed = 5f;
		Slower.Skill_LimitSpeed_Value = 0.4f;
		Run(Frame_Time);
		// Accelation starts from a hundredth of the set speed, so 5 becomes 0.05 after the first
		// frame and is back at 5 within 3 s.
		Assert.Equal(0.05f, Faster.Skill_Speed, 3);

		Run(3f);
		Assert.Equal(5f, Faster.Skill_Speed, 3);
		// Resistance with a limit of 0.4 is expected to settle at 2, which equals 5 × 0.4.
		Assert.Equal(2f, Slower.Skill_Speed, 3);
	}

	[Fact]
	public void Destroy_Types_Time_Out_Reach_Their_Target_Or_Leave_The_Field_Without_Hitting()
	{
		// Nothing_Time sits on the player for 0.5 s without hurting it. The Position shot starts
		// 0.2 above the player group and is removed on arrival, leaving one Mark exactly at the
		// group's position. The shot at y 6.5 is removed as out of the field.
		Boss_SkillPrefab_Script Harmless = Shot(At_Player);
		Harmless.Skill_DestroyType = _Skill_Destory.Nothing_Time;
		Harmless.Skill_DestoryTime_Value = 0.5f;
		Boss_SkillPrefab_Script Seeker = Shot(Scene.Player_Obj_Group.transform.position + new Vector3(0, 0.2f, 0));
		Seeker.Skill_TargetType = _Skill_Target.Player;
		Seeker.Skill_DestroyType = _Skill_Destory.Position;
		Seeker.Create_Prefab = Engine.Prefab("Mark");
		Boss_SkillPrefab_Script Outside = Shot(new Vector3(0, 6.5f, 0));
		Run(0.1f);

		Assert.Equal(500, Player.Health_CurrentVal);
		Assert.Equal(100, Player.Barrier_CurrentVal);
		Assert.True(Seeker == null);
		Assert.Equal(Scene.Player_Obj_Group.transform.position, Assert.Single(Engine.FindAll("Mark(Clone)")).transform.position);
		Assert.True(Outside == null);
		Assert.True(Harmless != null);

		// After 0.6 s in total the 0.5 s timer has run out.
		Run(0.5f);
		Assert.True(Harmless == null);
	}

	[Fact]
	public void Burst_Types_Spawn_Their_Ring_Cross_Trail_Or_Minion_Before_They_Go()
	{
		// Ring and Trail keep their default destroy settings. Cross has a 1 s timer, and the
		// Boss11_4 summoner has a 0.5 s timer.
		Boss_SkillPrefab_Script Ring = Creator(_Skill_Create.Boss7_2, new Vector3(-5f, 1f, 0), Engine.Prefab("Ring_Shard"));
		Boss_SkillPrefab_Script Cross = Creator(_Skill_Create.Boss15_4, new Vector3(5f, 1f, 0), Engine.Prefab("Cross_Shard"));
		Cross.Skill_DestroyType = _Skill_Destory.Nothing_Time;
		Cross.Skill_DestoryTime_Value = 1f;
		Creator(_Skill_Create.Boss6_5, new Vector3(-5f, -1f, 0), Engine.Prefab("Trail_Shard"));
		GameObject Minion = Engine.Prefab("Minion");
		// The child is named Boss_Colider because the test looks it up by that name once the
		// minion is summoned.
		Stage.Obj("Boss_Colider", 0, 0, Minion.transform).AddComponent<Entire_AutoLook>();
		Creator(_Skill_Create.Boss11_4, new Vector3(5f, -1f, 0), Minion).Skill_DestoryTime_Value = 0.5f;

		Run(0.5f);
		// By 0.5 s the trail has dropped 4 or 5 shards. One minion has been summoned, and its
		// auto-look is expected to target the player collider.
		Assert.InRange(Count("Trail_Shard(Clone)"), 4, 5);
		GameObject Summoned = Assert.Single(Engine.FindAll("Minion(Clone)"));
		Assert.Same(Scene.Player_Colider.transform, Summoned.transform.FindChild("Boss_Colider").GetComponent<Entire_AutoLook>().Target_Pos);

		Run(0.6f);
		// At 1.1 s the cross has left 4 shards and is gone. At 6.6 s the ring has released 12 and
		// is gone.
		Assert.Equal(4, Count("Cross_Shard(Clone)"));
		Assert.True(Cross == null);

		Run(5.5f);
		Assert.Equal(12, Count("Ring_Shard(Clone)"));
		Assert.True(Ring == null);
	}

	[Fact]
	public void A_Draining_Shot_Heals_The_Boss_And_Burns_The_Player_And_A_Pair_Ends_Together()
	{
		Boss.Health_CurrentVal = 1000;
		// The Boss9_6 drain targets the player, with the boss collider as Boss_GameObj. After 1.1
		// s the boss is expected to have gained 5 and the barrier to have lost 40.
		Boss_SkillPrefab_Script Drain = Creator(_Skill_Create.Boss9_6, new Vector3(-5f, 1f, 0), null);
		Drain.Skill_TargetType = _Skill_Target.Player;
		Drain.Boss_GameObj = Scene.Boss_Colider.transform;
		GameObject Faller = Scene.Hazard("Faller", 0, 0.1f);
		Faller.GetComponent<Boss_SkillPrefab_Script>().Skill_Speed = 1f;
		// Boss6_3 is paired with a Faller hazard. By 1.4 s the pair shot and every Faller clone
		// are gone.
		Boss_SkillPrefab_Script Pair = Creator(_Skill_Create.Boss6_3, new Vector3(5f, 1f, 0), Faller);

		Run(1.1f);
		Assert.Equal(1005, Boss.Health_CurrentVal);
		Assert.Equal(100 - 40, Player.Barrier_CurrentVal);

		Run(0.3f);
		Assert.True(Pair == null);
		Assert.Equal(0, Count("Faller(Clone)"));
	}

	[Fact]
	public void Impact_Types_Stun_Slow_Burn_Darken_Or_Curse_The_Player()
	{
		Still_But_Moving();
		Entire_AutoLook Look = Scene.Player_Colider.GetComponent<Entire_AutoLook>();
		GameObject Dark = Engine.Prefab("Dark");

		// Each impact is given 0.06 s to land and 0.6 s to run its 0.5 value out. Stun turns
		// attacking off and sets speed to 0, and its mark follows the player collider and is
		// stored on the player.
		Impact(_Skill_ImpactLink.Stun, Follower("Stun_Mark"));
		Run(0.06f);
		Assert.False(Attack.enabled);
		Assert.Equal(0f, Player_Move.TrapMove_Speed);
		GameObject Mark = Assert.Single(Engine.FindAll("Stun_Mark(Clone)"));
		Assert.Same(Scene.Player_Colider.transform, Mark.GetComponent<Boss_SkillEffect_Script>().Target_Trans);
		Assert.Same(Mark, Player.Extra_Damage_Prefab_Instantiate);
		Run(0.6f);
		Assert.True(Mark == null);
		Assert.Equal(1f, Player_Move.TrapMove_Speed);
		// Attacking is switched off again, so the later impacts meet a player that does not
		// strike.
		Attack.enabled = false;

		Impact(_Skill_ImpactLink.Slow, Follower("Slow_Mark"));
		Run(0.06f);
		// A slow impact is expected to hold the move speed at 0.2.
		Assert.Equal(0.2f, Player_Move.TrapMove_Speed);

		// Continue stores the shot's damage as Extra_Damage and takes that amount once more during
		// the next 0.6 s.
		Boss_SkillPrefab_Script Burn = Impact(_Skill_ImpactLink.Continue, Follower("Burn_Mark"));
		Run(0.06f);
		Assert.Equal(Burn.Skill_Damage, Player.Extra_Damage);
		int After_Hit = Player.Health_CurrentVal;
		Run(0.6f);
		Assert.Equal(After_Hit - Burn.Skill_Damage, Player.Health_CurrentVal);

		// Dark spawns its effect at Create_Prefab_Vector3 (1, 1) rather than at the hit.
		Impact(_Skill_ImpactLink.Dark, Dark).Create_Prefab_Vector3 = new Vector3(1f, 1f, 0);
		Run(0.06f);
		Assert.Equal(new Vector3(1f, 1f, 0), Assert.Single(Engine.FindAll("Dark(Clone)")).transform.position);

		Impact(_Skill_ImpactLink.Curse, Follower("Curse_Mark"));
		Run(0.06f);
		// A curse turns the player's auto-look off until the impact time has passed.
		Assert.False(Look.enabled);
		Run(0.6f);
		Assert.True(Look.enabled);
	}

	/// <summary>
	/// Callers may still change fields before the next frame, as the Dark case does with its spawn
	/// position.
	/// </summary>
	Boss_SkillPrefab_Script Impact(_Skill_ImpactLink Type, GameObject Effect)
	{
		Boss_SkillPrefab_Script Skill = Shot(At_Player);
		Skill.Skill_TargetType = _Skill_Target.Player;
		Skill.SKill_ImpactType = Type;
		Skill.Skill_Impact_Value = 0.5f;
		Skill.Create_Prefab = Effect;
		return Skill;
	}

	[Fact]
	public void Effects_Follow_Their_Target_And_Expire()
	{
		// Lasting has no Sustainment_Time set and follows the boss collider. Brief follows the
		// player collider for 0.3 s, and Spark is a plain effect.
		Boss_SkillEffect_Script Lasting = Spawn(Follower("Mark"), Vector3.zero).GetComponent<Boss_SkillEffect_Script>();
		Lasting.Target_Trans = Scene.Boss_Colider.transform;
		Boss_SkillEffect_Script Brief = Spawn(Follower("Mark"), Vector3.zero).GetComponent<Boss_SkillEffect_Script>();
		Brief.Target_Trans = Scene.Player_Colider.transform;
		Brief.Sustainment_Time = 0.3f;
		GameObject Spark = Spawn(Scene.Effect_Prefab, Vector3.zero);
		Run(0.1f);

		Transform Target = Scene.Player_Colider.transform;
		Assert.Equal(Target.position + Target.rotation * new Vector3(0, 0.5f, 0), Brief.transform.position);
		Assert.Equal(Target.rotation, Brief.transform.rotation);

		// By 0.4 s Brief and Spark are gone, while Lasting still tracks the boss at its rotated
		// offset.
		Run(0.3f);
		Assert.True(Brief == null);
		Assert.True(Spark == null);
		Assert.True(Lasting != null);
		Assert.Equal(Scene.Boss_Colider.transform.position + Scene.Boss_Colider.transform.rotation * new Vector3(0, 0.5f, 0), Lasting.transform.position);
	}
}
