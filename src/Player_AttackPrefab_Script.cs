/*
 * Moves an attack object along its local up axis every frame and destroys it once it leaves a
 * fixed screen rectangle. Each frame it also calls any handler attached to Ax_AddApply;
 * Player_AttackTable_Script attaches Ax_Guided for ax attacks, which steers toward Target_Trans.
 * On trigger contact with an "Enemy_Tag" object it applies damage to that object's
 * Enemy_Hpbar_Script, shows text, bumps the shared combo counter and may spawn a hit effect.
 * Objects tagged "Enemy_Common_Offset" are destroyed and use up Attack_Hp. "Enemy_Uncommon_Offset"
 * objects are removed only by Skill_No6 attacks. Attack_Damage, Big_Text and Target_Trans are set
 * by the spawner right after Instantiate, before the first Update.
 */
using UnityEngine;

public class Player_AttackPrefab_Script : MonoBehaviour
{
	public delegate void AxEvent();
	public event AxEvent     Ax_AddApply;
	
	public				_PlayerAttack_Type    PlayerAttack_Type;
	
	private             GameObject			Target_Obj;
	public				int					Attack_Damage;
	public 				int 				Attack_Speed;
	public				int                 Attack_Hp;
	public				Vector3				Impact_Move;
	public				GameObject			Offset_Prefab;
	
	[HideInInspector]
	public            bool                Big_Text;
	[HideInInspector]
	public 				Transform	     Target_Trans;
	/// <summary>
	/// Half-width and half-height of the allowed area around the origin; for example a position
	/// with x = 6.5 gets the object destroyed.
	/// </summary>
	private 			float 				deadHeight_x = 6.4f;
	private 			float 				deadHeight_y = 3.6f;
	/// <summary>
	/// Indexed by Random.Range(0, 3), which yields 0, 1 or 2, so all three slots are used.
	/// </summary>
	public 				GameObject[]		BossHit_Prefab = new GameObject[3];
	
	/// <summary>
	/// Reference direction that Ax_Guided measures the target angle from.
	/// </summary>
	private				Vector3				Skill_MoveVector3 = Vector3.up;

	void Update()
	{
		// Translate works in local space here, so the object advances along its rotated up
		// direction.
		transform.Translate(Vector3.up * Attack_Speed * Time.deltaTime);
		
		if(transform.position.x > deadHeight_x || transform.position.x < -deadHeight_x ||
		   transform.position.y > deadHeight_y || transform.position.y < -deadHeight_y)
		{
			Destroy(gameObject);
		}

		if(Ax_AddApply != null)
		{
			Ax_AddApply();
		}
	}	
	
	public void Ax_Guided()
	{
		// Vector3.Angle is unsigned (0 to 180). For a target on the right the code flips it to 360
		// minus that angle. For example, a target straight to the right gives 90, which becomes
		// 270, turning local up toward +x.
		Vector3		_LookDir 	= (Target_Trans.position - gameObject.transform.position).normalized;
		float 		_LookVal 	= Vector3.Angle(Skill_MoveVector3, _LookDir);
						
		if(Target_Trans.position.x > gameObject.transform.position.x)
		{
			_LookVal = 360.0f - _LookVal;
		}

		Quaternion Dir_Qua = Quaternion.identity;
	   	Dir_Qua.eulerAngles = new Vector3(0, 0, _LookVal);		
		
		// Slerp with t = deltaTime * 5 covers only part of the remaining turn each frame, so the
		// path curves instead of snapping. Target_Trans must be assigned before this runs.
		gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, Dir_Qua, Time.deltaTime * 5.0f);
	}
	
	void OnTriggerEnter(Collider other)
	{	
		// 적
		if(other.gameObject.tag == "Enemy_Tag")
		{
			Target_Obj = other.gameObject;

			// The integer Random.Range excludes its maximum, so the roll is 0 to 100. When
			// Understanding_Index is below the roll, damage is scaled by defense. For example, 100
			// damage at defense 0.8 gives 80, with the cast truncating.
			int		_RandomVal = Random.Range(0, 100+1);
			// Each enemy's defense applies to this hit alone, so a strike that passes through keeps
			// its own damage.
			int		_HitDamage = Attack_Damage;

			if(Player_Hpbar_Script.Understanding_Index < _RandomVal)
			{
				_HitDamage = (int)(Attack_Damage * Target_Obj.GetComponent<Enemy_Hpbar_Script>().Enemy_Defense);
			}
			
			Target_Obj.GetComponent<Enemy_Hpbar_Script>().Health_CurrentVal -= _HitDamage;
			// "N0" formats with group separators and no decimals.
			Target_Obj.GetComponent<Enemy_Hpbar_Script>().Damage_Text_Value = _HitDamage.ToString("N0");
	   
			if(Big_Text == false)
			{				
				Target_Obj.GetComponent<Enemy_Hpbar_Script>().Effect_Text_Create("Damage");
			}
			else if(Big_Text == true)
			{
				Target_Obj.GetComponent<Enemy_Hpbar_Script>().Effect_Text_Create("Big");
				
				// Each enemy a Big_Text attack hits adds one to this stored counter.
				PlayerPrefs.SetInt("KillBoss2_Fight_3", PlayerPrefs.GetInt("KillBoss2_Fight_3") + 1);
			}
			
			PlayEtc_Pot_Com_Ski_Script.Combo_Number++;
		
			int Boss_Hit_Random = Random.Range(0, 3);
		
			// The hit effect spawns only when the enemy has no Enemy_Sprite_Script. It is offset
			// by Impact_Move rotated into this object's orientation.
			if(Target_Obj.GetComponent<Enemy_Hpbar_Script>().Enemy_Sprite_Script == null)
			{
				Instantiate(BossHit_Prefab[Boss_Hit_Random], transform.position + transform.localRotation * Impact_Move, transform.rotation);
			}

			// Non-sword attacks pass through and can damage several enemies.
			if(PlayerAttack_Type == _PlayerAttack_Type.Sword)
			{
				Destroy(gameObject);
			}
		}		
		// 적 오브젝트
		else if(other.gameObject.tag == "Enemy_Common_Offset")
		{		
			Target_Obj = other.gameObject;
			
			Instantiate(Offset_Prefab, Target_Obj.transform.position, Target_Obj.transform.rotation);			
			
			Destroy(Target_Obj);
			
			// Each offset object removed costs one Attack_Hp. For example, Attack_Hp 2 clears two
			// objects, and the second leaves an extra Offset_Prefab at this attack's own position.
			Attack_Hp--;
		
			if(Attack_Hp <= 0)
			{
				Instantiate(Offset_Prefab, transform.position, transform.rotation);
				Destroy(gameObject);
			}			
		}	
		// 적 오브젝트
		else if(other.gameObject.tag == "Enemy_Uncommon_Offset")
		{
			// Other attack types ignore these objects and lose no Attack_Hp.
			if(PlayerAttack_Type == _PlayerAttack_Type.Skill_No6)
			{
				Target_Obj = other.gameObject;
				
				Instantiate(Offset_Prefab, Target_Obj.transform.position, Target_Obj.transform.rotation);			
				
				Destroy(Target_Obj);
			}
		}	
	}
}
