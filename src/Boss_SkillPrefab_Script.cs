/*
 * Drives one boss attack projectile. Start reads the inspector enum settings and scales damage by
 * PlayManager.Stage_Level. It then builds the Skill_AddApply delegate from movement,
 * position-destroy and spawn handlers, and starts timed InvokeRepeating and coroutine jobs. Update
 * removes the object outside the DeadLimit box and runs that delegate each frame. OnTriggerEnter
 * uses the Tag_On string chosen in Start to decide whether contact damages the player or an
 * Etc_Tag object, ticks damage while the player stays inside, counts hits down, or heals an enemy.
 * Destroy_Method and Destory_Time spawn SkillDestory_Prefab and cancel pending Invokes before
 * removal.
 */
using UnityEngine;
using System.Collections;

public class Boss_SkillPrefab_Script : MonoBehaviour
{

	public _Skill_Target Skill_TargetType;
	public _Skill_Move Skill_MoveType;
	public _Skill_Speed Skill_SpeedType;
	public _Skill_Destory Skill_DestroyType;
	/// <summary>
	/// Selects the active branch in OnTriggerEnter and OnTriggerExit. Start sets it from
	/// Skill_DestroyType to "Base", "None", "Player_Crash", "Stay" or "Prefab_Crash", and the
	/// Boss14_4 create type then overwrites it with "Boss". "None" matches no branch, so those
	/// projectiles ignore contacts.
	/// </summary>
	private string Tag_On;
	public _Skill_Create SKill_CreateType;
	public _Skill_ImpactLink SKill_ImpactType;
	/// <summary>
	/// Indexed with Random.Range(0, 3), so it needs at least three entries; a null entry skips that
	/// hit effect.
	/// </summary>
	public GameObject[] PlayerHit_Healt_Prfeab;
	public GameObject PlayerHit_Barrier_Prefab;
	public GameObject SkillDestory_Prefab;
	/// <summary>
	/// The player object being damaged. It is set on each contact, or in Start to the
	/// Player_Colider child for Boss9_6 so Stay_Damage_Method can run without contact.
	/// </summary>
	private GameObject Tagged_Obj;
	private float Random_Damage;
	/// <summary>
	/// Offset for the barrier-hit effect, rotated by the projectile's localRotation so it follows
	/// the projectile's own axes.
	/// </summary>
	private Vector3 Barrier_HitImpact_Move = new Vector3(0, 0.2f, 0);
	public Vector3 Player_HitImpact_Move;
	/// <summary>
	/// Half-size of the allowed box around the world origin: with (10, 6) the projectile is removed
	/// once |x| &gt; 10 or |y| &gt; 6.
	/// </summary>
	public Vector2 DeadLimit;
	private float deadHeight_x;
	private float deadHeight_y;
	public int Skill_Damage;
	public float Skill_Speed;
	[HideInInspector]
	public Transform Target_Trans;
	[HideInInspector]
	public Transform Boss_GameObj;
	private Vector3 Skill_MoveVector3;
	/// <summary>
	/// Speed target for the Accelation and Resistance modes.
	/// </summary>
	private float Skill_Speed_Copy;
	/// <summary>
	/// Step per speed tick, 1% of the inspector Skill_Speed.
	/// </summary>
	private float Skill_Speed_Plus;
	public float Skill_LimitSpeed_Value;
	public float Skill_Rotation_Value;
	public float Skill_Guided_Value;
	public float Skill_DestoryTime_Value;
	public int Skill_DestoryHp_Value;
	public float Skill_Impact_Value;
	public GameObject Create_Prefab;
	public Vector3 Create_Prefab_Vector3;
	/// <summary>
	/// Last object spawned from Create_Prefab; multi-copy patterns reassign it per copy, so only
	/// the final copy stays referenced.
	/// </summary>
	private GameObject Create_Prefab_Instantiate;
	public Animator Boss_Skill_Ani;
	/// <summary>
	/// Base Skill_Guided_Value; Chan_Bool records which of the two alternating values
	/// Move_Guided_Serve set last.
	/// </summary>
	private float Chan_Val;
	private bool Chan_Bool;
	public AudioClip Boss_Skill_Init_Sound;

	public delegate void SkillEvent();
	/// <summary>
	/// Per-frame work list run by Update. Handlers run in subscription order, and Start adds
	/// movement first, so movement precedes Destory_Position and Boss6_3_Method.
	/// </summary>
	public event SkillEvent Skill_AddApply;

	void Start()
	{
		// Uses the legacy audio shortcut, so an AudioSource must be on this object whenever a clip
		// is assigned.
		if (Boss_Skill_Init_Sound != null) {
			audio.PlayOneShot (Boss_Skill_Init_Sound);
		}
		// Clears any handlers added before Start, so the list holds only what the switches below
		// add.
		Skill_AddApply = null;
		deadHeight_x = DeadLimit.x;
		deadHeight_y = DeadLimit.y;
		// Scales the inspector damage once per projectile: 100 becomes 50 on Easy, 80 on Normal,
		// and stays 100 on Hard or any other level. The cast truncates, so 15 on Easy gives 7.
		if (PlayManager.Stage_Level == "Easy") {
			Skill_Damage = (int)(Skill_Damage * 0.5F);
		} else if (PlayManager.Stage_Level == "Normal") {
			Skill_Damage = (int)(Skill_Damage * 0.8F);
		} else if (PlayManager.Stage_Level == "Hard") {
		}
		// Target_Trans is looked up here only for Player targets, or replaced for Boss14_4 below.
		// Guided movement, Destory_Position, impacts and Boss9_6 all read it.
		if (Skill_TargetType == _Skill_Target.Player) {
			Target_Trans = GameObject.Find ("Player_Obj_Group").GetComponent<Transform> ();
		} else if (Skill_TargetType == _Skill_Target.None) {
		}
		if (Skill_MoveType == _Skill_Move.Base) {
			Skill_AddApply += Move_Base;
		} else if (Skill_MoveType == _Skill_Move.Diagonal) {
			// (-1, -1) normalized is about (-0.707, -0.707), so the projectile moves down-left in
			// its local space at Skill_Speed.
			Skill_MoveVector3 = new Vector3 (-1, -1, 0).normalized;
			Skill_AddApply += Move_Diagonal;
		} else if (Skill_MoveType == _Skill_Move.Rotation) {
			// Only the z angle is used; Move_Rotation keeps turning toward this offset.
			Skill_MoveVector3 = new Vector3 (0, 0, Skill_Rotation_Value);
			Skill_AddApply += Move_Rotation;
		} else if (Skill_MoveType == _Skill_Move.Guided) {
			Skill_MoveVector3 = Vector3.down;
			Skill_AddApply += Move_Guided;
			// From 1 s on, every 0.2 s Move_Guided_Serve toggles Skill_Guided_Value between
			// Chan_Val × 1.3 and Chan_Val, e.g. 2 → 2.6 → 2.
			Chan_Val = Skill_Guided_Value;
			Chan_Bool = false;
			InvokeRepeating ("Move_Guided_Serve", 1, 0.2F);
		} else if (Skill_MoveType == _Skill_Move.Stop) {
		}
		if (Skill_SpeedType == _Skill_Speed.Normal) {
		} else if (Skill_SpeedType == _Skill_Speed.Accelation) {
			// Acceleration starts at 1% of the set speed and adds another 1% per Speed_Accel tick.
			// For example, 5 starts at 0.05 and reaches 5 after 99 increments.
			Skill_Speed_Copy = Skill_Speed;
			Skill_Speed_Plus = Skill_Speed * 0.01F;
			Skill_Speed *= 0.01F;
			InvokeRepeating ("Speed_Accel", 0.1F, 0.01F);
		} else if (Skill_SpeedType == _Skill_Speed.Resistance) {
			// Resistance starts at full speed and loses 1% per tick down to Skill_LimitSpeed_Value
			// times the speed. For example, 10 with limit 0.3 falls in 0.1 steps to 3 after 70
			// ticks; a limit above 1 snaps speed up to the target on the first tick.
			Skill_Speed_Copy = Skill_Speed * Skill_LimitSpeed_Value;
			Skill_Speed_Plus = Skill_Speed * 0.01F;
			InvokeRepeating ("Speed_Resis", 0F, 0.01F);
		}
		// Timed types start a Destory_Time countdown here, Position removes itself on arrival
		// through the per-frame list, and the crash types wait for hits.
		if (Skill_DestroyType == _Skill_Destory.Base) {
			Tag_On = "Base";
		} else if (Skill_DestroyType == _Skill_Destory.Nothing_Time) {
			Tag_On = "None";
			StartCoroutine(Destory_Time(Skill_DestoryTime_Value));
		} else if (Skill_DestroyType == _Skill_Destory.Base_Time) {
			Tag_On = "Base";
			StartCoroutine(Destory_Time(Skill_DestoryTime_Value));
		} else if (Skill_DestroyType == _Skill_Destory.Position) {
			Tag_On = "None";
			Skill_AddApply += Destory_Position;
		} else if (Skill_DestroyType == _Skill_Destory.Player_Crash) {
			Tag_On = "Player_Crash";
		} else if (Skill_DestroyType == _Skill_Destory.Stay) {
			Tag_On = "Stay";
			StartCoroutine(Destory_Time(Skill_DestoryTime_Value));
		} else if (Skill_DestroyType == _Skill_Destory.Player_Crash_Time) {
			Tag_On = "Player_Crash";
			StartCoroutine(Destory_Time(Skill_DestoryTime_Value));
		} else if (Skill_DestroyType == _Skill_Destory.Prefab_Crash_Time) {
			Tag_On = "Prefab_Crash";
			StartCoroutine(Destory_Time(Skill_DestoryTime_Value));
		}
		// This block runs after the destroy block, so Boss14_4 can overwrite the Tag_On and
		// Target_Trans chosen above.
		if (SKill_CreateType == _Skill_Create.None) {
		} else if (SKill_CreateType == _Skill_Create.Base) {
		} else if (SKill_CreateType == _Skill_Create.Boss6_3) {
			StartCoroutine(Ieum_Boss6_3(1.2F));
			Skill_AddApply += Boss6_3_Method;
		} else if (SKill_CreateType == _Skill_Create.Boss6_5) {
			InvokeRepeating ("Boss6_5_Method", 0.05F, 0.1F);
		} else if (SKill_CreateType == _Skill_Create.Boss7_2) {
			// Boss7_2 rolls its own lifetime of 3 to 6 seconds and fires its radial burst 0.1 s
			// before removal.
			Skill_DestoryTime_Value = Random.Range (3f, 6f);
			StartCoroutine(Ieum_Boss7_2(Skill_DestoryTime_Value - 0.1f));
			StartCoroutine (Destory_Time (Skill_DestoryTime_Value));
		} else if (SKill_CreateType == _Skill_Create.Boss9_6) {
			// Relies on Target_Trans from the Player lookup above. From 1 s on, every 3 s the boss
			// heals 5 and the player takes Stay_Damage_Method damage, with no trigger contact
			// needed.
			Tagged_Obj = Target_Trans.FindChild ("Player_Colider").gameObject;
			Boss_GameObj.GetComponent<Enemy_Hpbar_Script> ().Potion_Text_Value = "5";
			InvokeRepeating ("Boss9_6_Method", 1F, 3F);
			InvokeRepeating ("Stay_Damage_Method", 1F, 3F);
		} else if (SKill_CreateType == _Skill_Create.Boss11_4) {
			StartCoroutine (Ieum_Boss11_4 (Skill_DestoryTime_Value - 0.1f));
		} else if (SKill_CreateType == _Skill_Create.Boss14_2) {
			// Same burst and removal as Boss7_2, but timed from the inspector
			// Skill_DestoryTime_Value.
			StartCoroutine(Ieum_Boss7_2(Skill_DestoryTime_Value - 0.1f));
			StartCoroutine (Destory_Time (Skill_DestoryTime_Value));
		} else if (SKill_CreateType == _Skill_Create.Boss14_4) {
			// Retargets at the boss collider and switches the trigger branch to healing.
			// Move_Guided reads Target_Trans every frame, so a Guided projectile homes on the boss
			// instead of the player.
			Tag_On = "Boss";
			Target_Trans = GameObject.Find ("Boss_Colider").GetComponent<Transform> ();
		} else if (SKill_CreateType == _Skill_Create.Boss15_4) {
			StartCoroutine (Ieum_Boss15_4 (Skill_DestoryTime_Value - 0.1f));
		}
	}

	void Update()
	{
		// Destroy is deferred to the end of the frame, so the per-frame handlers below still run
		// once on a culled projectile.
		if ((transform.position.x > deadHeight_x) || (transform.position.x < -deadHeight_x) || (transform.position.y > deadHeight_y) || (transform.position.y < -deadHeight_y)) {
			Destroy (gameObject);
		}
		if (Skill_AddApply != null) {
			Skill_AddApply ();
		}
	}

	void Move_Base()
	{
		// Translate works in local space by default, so "down" follows the projectile's current
		// rotation.
		gameObject.transform.Translate (Vector3.down * Skill_Speed * Time.deltaTime);
	}

	void Move_Diagonal()
	{
		gameObject.transform.Translate (Skill_MoveVector3 * Skill_Speed * Time.deltaTime);
	}

	/// <summary>
	/// Moves along local down, then each frame slerps a deltaTime fraction toward the current
	/// rotation turned by Skill_Rotation_Value about z. Because that goal always stays ahead, the
	/// heading keeps turning and the path curves.
	/// </summary>
	void Move_Rotation()
	{
		gameObject.transform.Translate (Vector3.down * Skill_Speed * Time.deltaTime);
		Quaternion Add_Move_Qua = Quaternion.identity;
		Add_Move_Qua.eulerAngles = Skill_MoveVector3;
		gameObject.transform.rotation = Quaternion.Slerp (gameObject.transform.rotation, Add_Move_Qua * gameObject.transform.localRotation, Time.deltaTime * 1f);
	}

	/// <summary>
	/// Homes on Target_Trans by turning local down toward it, then moving along local down.
	/// </summary>
	void Move_Guided()
	{
		Vector3 Target_Dir_Vector3 = (Target_Trans.position - gameObject.transform.position).normalized;
		// Vector3.Angle gives an unsigned 0 to 180 degrees, measured from world down.
		float Angle = Vector3.Angle (Skill_MoveVector3, Target_Dir_Vector3);
		// A z angle of θ turns local down toward +x, so a target on the left is mirrored to 360 -
		// θ. For example, 40° to the right stays 40, and 40° to the left becomes 320.
		if (Target_Trans.position.x < gameObject.transform.position.x) {
			Angle = 360f - Angle;
		}
		Quaternion Add_Move_Qua = Quaternion.identity;
		Add_Move_Qua.eulerAngles = new Vector3 (0f, 0f, Angle);
		// A larger Skill_Guided_Value gives a larger slerp fraction per frame and a tighter turn.
		gameObject.transform.rotation = Quaternion.Slerp (gameObject.transform.rotation, Add_Move_Qua, Time.deltaTime * Skill_Guided_Value);
		gameObject.transform.Translate (Vector3.down * Skill_Speed * Time.deltaTime);
	}

	void Move_Guided_Serve()
	{
		if (Chan_Bool == false) {
			Skill_Guided_Value = Chan_Val * 1.3F;
			Chan_Bool = true;
		} else if (Chan_Bool == true) {
			Skill_Guided_Value = Chan_Val;
			Chan_Bool = false;
		}
	}

	void Speed_Accel()
	{
		// Adds one step while below the target and clamps a float overshoot back to
		// Skill_Speed_Copy; once equal, neither branch changes anything.
		if (Skill_Speed_Copy > Skill_Speed) {
			Skill_Speed += Skill_Speed_Plus;
		} else if (Skill_Speed_Copy < Skill_Speed) {
			Skill_Speed = Skill_Speed_Copy;
		}
	}

	void Speed_Resis()
	{
		// Mirror of Speed_Accel: removes one step while above the target and clamps an undershoot
		// back up.
		if (Skill_Speed_Copy < Skill_Speed) {
			Skill_Speed -= Skill_Speed_Plus;
		} else if (Skill_Speed_Copy > Skill_Speed) {
			Skill_Speed = Skill_Speed_Copy;
		}
	}

	/// <summary>
	/// Spawns one Create_Prefab after the delay; Boss6_3_Method then watches that instance.
	/// </summary>
	IEnumerator Ieum_Boss6_3(float Temp_Time)
	{
		yield return new WaitForSeconds(Temp_Time);
		Create_Prefab_Instantiate = Instantiate (Create_Prefab, transform.position + Create_Prefab_Vector3, Quaternion.identity) as GameObject;
	}

	void Boss6_3_Method()
	{
		// The spawned copy must carry this script. Once it drops below this projectile in y, both
		// are removed through Destroy_Method.
		if (Create_Prefab_Instantiate != null) {
			if (Create_Prefab_Instantiate.transform.position.y < transform.position.y) {
				Create_Prefab_Instantiate.GetComponent<Boss_SkillPrefab_Script> ().Destroy_Method ();
				Destroy_Method ();
			}
		}
	}

	void Boss6_5_Method()
	{
		// Called every 0.1 s from 0.05 s on, leaving a trail of copies with this projectile's
		// current heading.
		Quaternion Boss6_5Qua = transform.rotation;
		Create_Prefab_Instantiate = Instantiate (Create_Prefab, transform.position + Create_Prefab_Vector3, Boss6_5Qua) as GameObject;
	}

	IEnumerator Ieum_Boss7_2(float Temp_Time)
	{
		yield return new WaitForSeconds(Temp_Time);
		Quaternion Add_Move_Qua = Quaternion.identity;
		int Temp_i = 0;
		// Spawns twelve copies at 0, 30, ..., 330 degrees about z. The angle is set before Temp_i
		// advances, so 0 is included and 360 is not.
		while (Temp_i < 360) {
			Add_Move_Qua.eulerAngles = new Vector3 (0f, 0f, Temp_i);
			Temp_i += 30;
			Create_Prefab_Instantiate = Instantiate (Create_Prefab, transform.position + Create_Prefab_Vector3, Add_Move_Qua) as GameObject;
		}
	}

	void Boss9_6_Method()
	{
		// Heals the boss a fixed 5 per call and shows the potion text that Start set to "5".
		Boss_GameObj.GetComponent<Enemy_Hpbar_Script> ().Health_CurrentVal += 5;
		Boss_GameObj.GetComponent<Enemy_Hpbar_Script> ().Effect_Text_Create ("Potion");
	}

	IEnumerator Ieum_Boss11_4(float Temp_Time)
	{
		yield return new WaitForSeconds(Temp_Time);
		// Spawned without Create_Prefab_Vector3. The instance needs a Boss_Colider child with
		// Entire_AutoLook, which is pointed at the scene's Player_Colider.
		Create_Prefab_Instantiate = Instantiate (Create_Prefab, transform.position, Quaternion.identity) as GameObject;
		Create_Prefab_Instantiate.transform.FindChild ("Boss_Colider").GetComponent<Entire_AutoLook> ().Target_Pos = GameObject.Find ("Player_Colider").transform;
	}

	IEnumerator Ieum_Boss15_4(float Temp_Time)
	{
		yield return new WaitForSeconds(Temp_Time);
		// Four copies on the diagonals, 90 degrees apart, starting at 45.
		Create_Prefab_Instantiate = Instantiate (Create_Prefab, transform.position + Create_Prefab_Vector3, Quaternion.Euler (0f, 0f, 45f)) as GameObject;
		Create_Prefab_Instantiate = Instantiate (Create_Prefab, transform.position + Create_Prefab_Vector3, Quaternion.Euler (0f, 0f, 135f)) as GameObject;
		Create_Prefab_Instantiate = Instantiate (Create_Prefab, transform.position + Create_Prefab_Vector3, Quaternion.Euler (0f, 0f, 225f)) as GameObject;
		Create_Prefab_Instantiate = Instantiate (Create_Prefab, transform.position + Create_Prefab_Vector3, Quaternion.Euler (0f, 0f, 315f)) as GameObject;
	}

	/// <summary>
	/// Shared teardown: spawns the destroy effect, stops every InvokeRepeating job on this
	/// component, then destroys the object, which also ends its coroutines.
	/// </summary>
	public void Destroy_Method()
	{
		if (SkillDestory_Prefab != null) {
			Instantiate (SkillDestory_Prefab, transform.position, transform.rotation);
		}
		CancelInvoke ();
		Destroy (gameObject);
	}

	/// <summary>
	/// Same teardown as Destroy_Method, run after the given delay.
	/// </summary>
	IEnumerator Destory_Time(float Temp_Time)
	{
		yield return new WaitForSeconds(Temp_Time);
		if (SkillDestory_Prefab != null) {
			Instantiate (SkillDestory_Prefab, transform.position, transform.rotation);
		}
		CancelInvoke ();
		Destroy (gameObject);
	}

	void Destory_Position()
	{
		// Fires within about 0.316 units of the target (squared distance 0.1), leaving
		// Create_Prefab at the target plus the offset.
		if ((Target_Trans.position - transform.position).sqrMagnitude < 0.1F) {
			Create_Prefab_Instantiate = Instantiate (Create_Prefab, Target_Trans.transform.position + Create_Prefab_Vector3, Quaternion.identity) as GameObject;
			Destroy_Method ();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Direct hit on the player for Base and Base_Time projectiles, starting with the dodge
		// roll.
		if ((other.gameObject.tag == "Player_Tag") && (Tag_On == "Base")) {
			Tagged_Obj = other.gameObject;
			// Integer Random.Range excludes the maximum, so the roll is 0 to 100. With
			// Dodge_Chance 20, rolls 20 to 100 hit (81 of 101); Detection_bool true turns every
			// roll into a miss.
			int Random_Chance = Random.Range (0, 101);
			if ((Player_Hpbar_Script.Dodge_Chance <= Random_Chance) && (Player_Hpbar_Script.Detection_bool == false)) {
				// Damage varies from 90% to 120% and is truncated, e.g. 80 × 1.1 = 88. The result
				// is written back to Skill_Damage, so the impact code below sees it.
				Random_Damage = Random.Range (0.9F, 1.2F);
				Random_Damage *= Skill_Damage;
				Skill_Damage = (int)Random_Damage;
				// The barrier takes the hit only while it has value and Tocuh_KeyIn is 0. Only
				// Afterimage is subtracted here, not Player_Defense, e.g. 88 - 10 = 78, floored at
				// 1.
				if ((Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Barrier_CurrentVal > 0) && (Entire_Player_Move.Tocuh_KeyIn == 0)) {
					Skill_Damage -= Player_Hpbar_Script.Afterimage;
					if (Skill_Damage <= 1) {
						Skill_Damage = 1;
					}
					Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Barrier_CurrentVal -= Skill_Damage;
					Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Damage_Text_Value = Skill_Damage.ToString ("N0");
					Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Effect_Text_Create ("Barrier");
					if (PlayerHit_Barrier_Prefab != null) {
						Instantiate (PlayerHit_Barrier_Prefab, transform.position + transform.localRotation * Barrier_HitImpact_Move, transform.rotation);
					}
				} else if ((Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Barrier_CurrentVal > 0) && (Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Barrier_Bool == false)) {
					// Stun applies only when the hit reaches health, and it goes through
					// Target_Trans.
					if (SKill_ImpactType == _Skill_ImpactLink.Stun) {
						Target_Trans.GetComponent<Entire_Player_Move> ().Stun_Method (Skill_Impact_Value);
						if (Create_Prefab != null) {
							Create_Prefab_Instantiate = Instantiate (Create_Prefab, Target_Trans.transform.position + Create_Prefab_Vector3, Target_Trans.transform.rotation) as GameObject;
							Create_Prefab_Instantiate.GetComponent<Boss_SkillEffect_Script> ().Target_Trans = Tagged_Obj.transform;
							Create_Prefab_Instantiate.GetComponent<Boss_SkillEffect_Script> ().Sustainment_Time = Skill_Impact_Value;
							Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Extra_Damage_Prefab_Instantiate = Create_Prefab_Instantiate;
						}
					}
					// Defense multiplies before Afterimage subtracts: 88 × 0.7 = 61.6 → 61, minus
					// 10 gives 51. Anything at or below 1 becomes 1.
					Skill_Damage = (int)(Skill_Damage * Player_Hpbar_Script.Player_Defense);
					Skill_Damage -= Player_Hpbar_Script.Afterimage;
					if (Skill_Damage <= 1) {
						Skill_Damage = 1;
					}
					Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Health_CurrentVal -= Skill_Damage;
					Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Damage_Text_Value = Skill_Damage.ToString ("N0");
					Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Effect_Text_Create ("Damage");
					// Picks one of the first three hit effects at random.
					int Random_VFX = Random.Range (0, 3);
					if (PlayerHit_Healt_Prfeab [Random_VFX] != null) {
						Instantiate (PlayerHit_Healt_Prfeab [Random_VFX], transform.position + transform.localRotation * Player_HitImpact_Move, transform.rotation);
					}
				} else {
					if (SKill_ImpactType == _Skill_ImpactLink.Stun) {
						Target_Trans.GetComponent<Entire_Player_Move> ().Stun_Method (Skill_Impact_Value);
						if (Create_Prefab != null) {
							Create_Prefab_Instantiate = Instantiate (Create_Prefab, Target_Trans.transform.position + Create_Prefab_Vector3, Target_Trans.transform.rotation) as GameObject;
							Create_Prefab_Instantiate.GetComponent<Boss_SkillEffect_Script> ().Target_Trans = Tagged_Obj.transform;
							Create_Prefab_Instantiate.GetComponent<Boss_SkillEffect_Script> ().Sustainment_Time = Skill_Impact_Value;
							Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Extra_Damage_Prefab_Instantiate = Create_Prefab_Instantiate;
						}
					}
					Skill_Damage = (int)(Skill_Damage * Player_Hpbar_Script.Player_Defense);
					Skill_Damage -= Player_Hpbar_Script.Afterimage;
					if (Skill_Damage <= 1) {
						Skill_Damage = 1;
					}
					Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Health_CurrentVal -= Skill_Damage;
					Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Damage_Text_Value = Skill_Damage.ToString ("N0");
					Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Effect_Text_Create ("Damage");
					int Random_VFX = Random.Range (0, 3);
					if (PlayerHit_Healt_Prfeab [Random_VFX] != null) {
						Instantiate (PlayerHit_Healt_Prfeab [Random_VFX], transform.position + transform.localRotation * Player_HitImpact_Move, transform.rotation);
					}
				}
				// Destroy is deferred, so the impact effects below still run for this hit on
				// either damage path.
				if (Skill_DestroyType != _Skill_Destory.Stay) {
					Destroy (gameObject);
				}
				// These impact types apply whether the barrier or health was hit. Each spawned
				// effect gets the player to follow and Skill_Impact_Value as its duration, and is
				// stored on the player.
				if (SKill_ImpactType == _Skill_ImpactLink.Slow) {
					Target_Trans.GetComponent<Entire_Player_Move>().Slow_Method(Skill_Impact_Value);
					if (Create_Prefab != null) {
						Create_Prefab_Instantiate = Instantiate (Create_Prefab, Target_Trans.transform.position + Create_Prefab_Vector3, Target_Trans.transform.rotation) as GameObject;
						Create_Prefab_Instantiate.GetComponent<Boss_SkillEffect_Script>().Target_Trans = Tagged_Obj.transform;
						Create_Prefab_Instantiate.GetComponent<Boss_SkillEffect_Script>().Sustainment_Time = Skill_Impact_Value;
						Tagged_Obj.GetComponent<Player_Hpbar_Script>().Extra_Damage_Prefab_Instantiate = Create_Prefab_Instantiate;
					}
				} else if (SKill_ImpactType == _Skill_ImpactLink.Continue) {
					// Continue passes the final damage, after defense, Afterimage and the floor,
					// as Extra_Damage.
					Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Extra_Damage = Skill_Damage;
					Tagged_Obj.GetComponent<Player_Hpbar_Script>().Continue_Method (Skill_Impact_Value);
					if (Create_Prefab != null) {
						Create_Prefab_Instantiate = Instantiate (Create_Prefab, Target_Trans.transform.position + Create_Prefab_Vector3, Target_Trans.transform.rotation) as GameObject;
						Create_Prefab_Instantiate.GetComponent<Boss_SkillEffect_Script>().Target_Trans = Tagged_Obj.transform;
						Create_Prefab_Instantiate.GetComponent<Boss_SkillEffect_Script>().Sustainment_Time = Skill_Impact_Value;
						Tagged_Obj.GetComponent<Player_Hpbar_Script>().Extra_Damage_Prefab_Instantiate = Create_Prefab_Instantiate;
					}
				} else if (SKill_ImpactType == _Skill_ImpactLink.Dark) {
					if (Create_Prefab != null) {
						// Create_Prefab_Vector3 is used here as a world position, not an offset
						// from the player.
						Create_Prefab_Instantiate = Instantiate (Create_Prefab, Create_Prefab_Vector3, Quaternion.identity) as GameObject;
					}
				} else if (SKill_ImpactType == _Skill_ImpactLink.Curse) {
					Target_Trans.GetComponent<Entire_Player_Move> ().Curse_Method (Skill_Impact_Value);
					if (Create_Prefab != null) {
						Create_Prefab_Instantiate = Instantiate (Create_Prefab, Target_Trans.transform.position, Target_Trans.transform.rotation) as GameObject;
						Create_Prefab_Instantiate.GetComponent<Boss_SkillEffect_Script> ().Target_Trans = Tagged_Obj.transform;
						Create_Prefab_Instantiate.GetComponent<Boss_SkillEffect_Script>().Sustainment_Time = Skill_Impact_Value;
						Tagged_Obj.GetComponent<Player_Hpbar_Script>().Extra_Damage_Prefab_Instantiate = Create_Prefab_Instantiate;
					}
				}
			} else if ((Player_Hpbar_Script.Dodge_Chance > Random_Chance) || (Player_Hpbar_Script.Detection_bool == true)) {
				// A positive Autogenous_Index heals the player by that amount on each dodge.
				if (Player_Hpbar_Script.Autogenous_Index > 0) {
					Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Health_CurrentVal += Player_Hpbar_Script.Autogenous_Index;
					Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Potion_Text_Value = Player_Hpbar_Script.Autogenous_Index.ToString ("N0");
					Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Effect_Text_Create ("Potion");
				}
				Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Effect_Text_Create ("Miss");
			}
		} else if ((other.gameObject.tag == "Player_Tag") && (Tag_On == "Stay")) {
			// Damage ticks start 0.1 s after entry and repeat every 0.2 s until OnTriggerExit
			// cancels them or the object is removed.
			if (Skill_DestroyType == _Skill_Destory.Stay) {
				Tagged_Obj = other.gameObject;
				InvokeRepeating ("Stay_Damage_Method", 0.1F, 0.2F);
			}
		} else if ((other.gameObject.tag == "Player_Tag") && (Tag_On == "Player_Crash")) {
			if ((Skill_DestroyType == _Skill_Destory.Player_Crash) || (Skill_DestroyType == _Skill_Destory.Player_Crash_Time)) {
				// Each player contact removes one hit point. With 3, the third contact calls
				// Destroy_Method, whose destroy is deferred, so the animation, effect and
				// Elasticity_Method below still run.
				Skill_DestoryHp_Value -= 1;
				if (Skill_DestoryHp_Value <= 0) {
					Destroy_Method ();
				}
				if (Boss_Skill_Ani != null) {
					Boss_Skill_Ani.SetBool ("Prefab_Hit", true);
				}
				if (SkillDestory_Prefab != null) {
					Instantiate (SkillDestory_Prefab, transform.position, transform.rotation);
				}
				Target_Trans.GetComponent<Entire_Player_Move> ().Elasticity_Method ();
			}
		} else if ((other.gameObject.tag == "Player_Weapon") && (Tag_On == "Prefab_Crash")) {
			// Each Player_Weapon contact consumes that weapon object and one hit point.
			if (Skill_DestroyType == _Skill_Destory.Prefab_Crash_Time) {
				Skill_DestoryHp_Value -= 1;
				Destroy (other.gameObject);
				if (SKill_CreateType == _Skill_Create.Boss16_2) {
					if (Boss_Skill_Ani != null) {
						Boss_Skill_Ani.SetBool ("Prefab_Hit", true);
					}
					// Spawns one extra copy at the current pose only while an earlier spawn is
					// still referenced.
					if (Create_Prefab_Instantiate != null) {
						Instantiate (Create_Prefab, transform.position, transform.rotation);
					}
					// Fans five copies from -50 to 50 degrees in 25° steps relative to the current
					// heading.
					Quaternion Add_Move_Qua = Quaternion.identity;
					Add_Move_Qua.eulerAngles = new Vector3 (0f, 0f, -50f);
					Create_Prefab_Instantiate = Instantiate (Create_Prefab, transform.position, transform.rotation * Add_Move_Qua) as GameObject;
					Add_Move_Qua.eulerAngles = new Vector3 (0f, 0f, -25f);
					Create_Prefab_Instantiate = Instantiate (Create_Prefab, transform.position, transform.rotation * Add_Move_Qua) as GameObject;
					Add_Move_Qua.eulerAngles = new Vector3 (0f, 0f, 0f);
					Create_Prefab_Instantiate = Instantiate (Create_Prefab, transform.position, transform.rotation * Add_Move_Qua) as GameObject;
					Add_Move_Qua.eulerAngles = new Vector3 (0f, 0f, 25f);
					Create_Prefab_Instantiate = Instantiate (Create_Prefab, transform.position, transform.rotation * Add_Move_Qua) as GameObject;
					Add_Move_Qua.eulerAngles = new Vector3 (0f, 0f, 50f);
					Create_Prefab_Instantiate = Instantiate (Create_Prefab, transform.position, transform.rotation * Add_Move_Qua) as GameObject;
					if ((Skill_DestoryHp_Value <= 0) && (SkillDestory_Prefab != null)) {
						Instantiate (SkillDestory_Prefab, transform.position, transform.rotation);
					}
				}
				if (Skill_DestoryHp_Value <= 0) {
					Destroy_Method ();
				}
			}
		} else if ((other.gameObject.tag == "Etc_Tag") && (Tag_On == "Base")) {
			// Etc_Tag targets take the rolled damage with no dodge, defense, barrier or
			// Afterimage, and the projectile is removed after one hit.
			Tagged_Obj = other.gameObject;
			Random_Damage = Random.Range (0.9F, 1.2F);
			Random_Damage *= Skill_Damage;
			Skill_Damage = (int)Random_Damage;
			Tagged_Obj.GetComponent<Etc_Hpbar_Script> ().Health_CurrentVal -= Skill_Damage;
			Tagged_Obj.GetComponent<Etc_Hpbar_Script> ().Text_Value = Skill_Damage.ToString ("N0");
			Tagged_Obj.GetComponent<Etc_Hpbar_Script> ().Effect_Text_Create ("Damage");
			int Random_VFX = Random.Range (0, 3);
			if (PlayerHit_Healt_Prfeab [Random_VFX] != null) {
				Instantiate (PlayerHit_Healt_Prfeab [Random_VFX], transform.position + transform.localRotation * Player_HitImpact_Move, transform.rotation);
			}
			Destroy (gameObject);
		} else if ((other.gameObject.tag == "Enemy_Tag") && (Tag_On == "Boss")) {
			Tagged_Obj = other.gameObject;
			// Heals the enemy by the difficulty-scaled damage, e.g. 100 on Normal heals 80.
			Tagged_Obj.GetComponent<Enemy_Hpbar_Script> ().Health_CurrentVal += Skill_Damage;
			Tagged_Obj.GetComponent<Enemy_Hpbar_Script> ().Potion_Text_Value = Skill_Damage.ToString ("N0");
			Tagged_Obj.GetComponent<Enemy_Hpbar_Script> ().Effect_Text_Create ("Potion");
			Destroy (gameObject);
		}
	}

	void OnTriggerExit(Collider other)
	{
		// Stops only the Stay tick when the player leaves; other Invoke jobs keep running.
		if ((other.gameObject.tag == "Player_Tag") && (Tag_On == "Stay")) {
			if (Skill_DestroyType == _Skill_Destory.Stay) {
				CancelInvoke ("Stay_Damage_Method");
			}
		}
	}

	/// <summary>
	/// Ticks the stored Skill_Damage with no random roll, dodge, defense or Afterimage, floored at
	/// 1. The barrier takes it while it has value and Tocuh_KeyIn is 0; otherwise health does.
	/// </summary>
	void Stay_Damage_Method()
	{
		if ((Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Barrier_CurrentVal > 0) && (Entire_Player_Move.Tocuh_KeyIn == 0)) {
			if (Skill_Damage <= 1) {
				Skill_Damage = 1;
			}
			Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Barrier_CurrentVal -= Skill_Damage;
			Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Damage_Text_Value = Skill_Damage.ToString ("N0");
			Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Effect_Text_Create ("Barrier");
			if (PlayerHit_Barrier_Prefab != null) {
				Instantiate (PlayerHit_Barrier_Prefab, transform.position + transform.localRotation * Barrier_HitImpact_Move, transform.rotation);
			}
		} else {
			if (Skill_Damage <= 1) {
				Skill_Damage = 1;
			}
			Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Health_CurrentVal -= Skill_Damage;
			Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Damage_Text_Value = Skill_Damage.ToString ("N0");
			Tagged_Obj.GetComponent<Player_Hpbar_Script> ().Effect_Text_Create ("Damage");
			int Random_VFX = Random.Range (0, 3);
			if (PlayerHit_Healt_Prfeab [Random_VFX] != null) {
				Instantiate (PlayerHit_Healt_Prfeab [Random_VFX], transform.position + transform.localRotation * Player_HitImpact_Move, transform.rotation);
			}
		}
	}
}
