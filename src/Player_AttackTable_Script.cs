/*
 * Reads the equipped weapon and stats from PlayerPrefs at Start and picks sword, spear or ax
 * settings. It then fires on a timer whenever Entire_Player_Move.Tocuh_KeyIn is non-zero. Each
 * shot first spawns an afterimage. After 0.14 s a coroutine plays a sound and spawns the attack
 * prefab. That prefab's Player_AttackPrefab_Script gets damage built from base damage plus shared
 * static bonuses, possibly multiplied on a critical roll. Ax attacks also get a target and guided
 * steering. Two public skill methods spawn skill prefabs whose damage comes from their argument.
 */
using UnityEngine;
using System.Collections;

public class Player_AttackTable_Script : MonoBehaviour
{
	public 		_WeaponType 		_Attack_Type;
	
 	public		GameObject			Attack_Position;
	
 	/// <summary>
 	/// Slot 0 is used for sword, 1 for spear and 2 for ax, as are the slots of
 	/// AttackSpirit_Prfefab.
 	/// </summary>
 	public		GameObject[]		Afterimage_Prefab 		= new GameObject[3];
	private		GameObject			AfterImage_Copy;
 	
 	public		GameObject[]		AttackSpirit_Prfefab 	= new GameObject[3];
	private		GameObject 			AttackSpirit_Copy;
	private		GameObject			AttackSpirit_Instantiate;
	
	/// <summary>
	/// Level time at which the next attack may fire. It starts at 0, so the first Update fires at
	/// once.
	/// </summary>
	private		float 				Attack_Rate_Time;
	private		int					Attack_Damage;			
	private		float				Attack_Rate_Val;
	private		Vector3				Attack_Distance;
	/// <summary>
	/// Z rotation added to each spawn: 5 for sword, 180 for ax, and re-rolled per shot for spear.
	/// </summary>
	private		int					Weapon_EngleVal;	
 
	private		int					Critical_Chance;
	private		float				Critical_Index;
 
	public		GameObject			Attack_of_beginner;
	public		GameObject			Attack_of_beginner_Serve;
	public 		GameObject			Shadow_in_the_heavens;
	
	private		Quaternion			Weapon_Dir_Qua 			= Quaternion.identity;
	
	private		Vector3				Skill_Vector3;
	private		GameObject			Skill_Instantiate;
	
	public 		AudioClip			Player_Attack_Empty_Sound;
	public 		AudioClip			Player_Attack_Sword_Sound;
	public 		AudioClip			Player_Attack_Spear_Sound;
	public 		AudioClip			Player_Attack_Ax_Sound;
	
	void Start()
	{		
		Attack_Damage 			= PlayerPrefs.GetInt("KillBoss2_Sword_AtkPower") + PlayerPrefs.GetInt("KillBoss2_Value_AtkPower");
		
		if(Main_UnityAds.UnityAds_Effect == true)
		{
			// A 20% boost truncated to int; for example 57 becomes 68 (68.4).
			Attack_Damage			= (int)(Attack_Damage * 1.2f);
		}
		
		// Interval in seconds is AtkSpeed × (1 − bonus percent) × 0.01. For example, 80 with a
		// bonus of 25 gives 80 × 0.75 × 0.01 = 0.6 s.
		Attack_Rate_Val 		= PlayerPrefs.GetInt("KillBoss2_Sword_AtkSpeed") * (1- (PlayerPrefs.GetInt("KillBoss2_Value_AtkSpeed") * 0.01f)) * 0.01f;
		
		Critical_Chance			= PlayerPrefs.GetInt("Penetration Value");
		// Converts a percent to a multiplier, for example 150 to 1.5.
		Critical_Index			= PlayerPrefs.GetInt("Fatal blow Value") * 0.01f;

		Skill_Vector3			= new Vector3 (-0.45f, 0.5f, 0.0f);

		
		// Drops the first three characters of the stored item name and parses the rest as the
		// weapon number. int.Parse throws if the remainder is not an integer.
		int		_Weapon_Type_int 	= int.Parse(PlayerPrefs.GetString("KillBoss2_Sword_ItemName").Substring(3));
		
		// A number that matches none of the three sets keeps the _Attack_Type value set in the
		// inspector.
		if(_Weapon_Type_int == 1	||		_Weapon_Type_int == 2	||		_Weapon_Type_int == 3	||
		   _Weapon_Type_int == 8	||		_Weapon_Type_int == 10	||		_Weapon_Type_int == 14	||
		   _Weapon_Type_int == 15	||		_Weapon_Type_int == 21	||		_Weapon_Type_int == 22	||
		   _Weapon_Type_int == 23	||		_Weapon_Type_int == 24	||		_Weapon_Type_int == 26	||
		   _Weapon_Type_int == 30	||		_Weapon_Type_int == 35	||		_Weapon_Type_int == 37	||
		   _Weapon_Type_int == 38	||		_Weapon_Type_int == 41	||		_Weapon_Type_int == 45	||
		   _Weapon_Type_int == 51	||		_Weapon_Type_int == 55)
		{
			_Attack_Type 	= _WeaponType.Type_Sword;
		}
 		else if(_Weapon_Type_int == 6	||		_Weapon_Type_int == 7	||		_Weapon_Type_int == 11	||
				_Weapon_Type_int == 13	||		_Weapon_Type_int == 18	||		_Weapon_Type_int == 19	||
				_Weapon_Type_int == 20	||		_Weapon_Type_int == 28	||		_Weapon_Type_int == 33	||
				_Weapon_Type_int == 34	||		_Weapon_Type_int == 40	||		_Weapon_Type_int == 43	||
				_Weapon_Type_int == 44	||		_Weapon_Type_int == 46	||		_Weapon_Type_int == 50	||
				_Weapon_Type_int == 52	||		_Weapon_Type_int == 54)
		{
			_Attack_Type 	= _WeaponType.Type_Spear;
		}
		else if(_Weapon_Type_int == 4	||		_Weapon_Type_int == 5	||		_Weapon_Type_int == 9	||
				_Weapon_Type_int == 12	||		_Weapon_Type_int == 16	||		_Weapon_Type_int == 17	||
				_Weapon_Type_int == 25	||		_Weapon_Type_int == 27	||		_Weapon_Type_int == 29	||
				_Weapon_Type_int == 31	||		_Weapon_Type_int == 32	||		_Weapon_Type_int == 36	||
				_Weapon_Type_int == 39	||		_Weapon_Type_int == 42	||		_Weapon_Type_int == 47	||
				_Weapon_Type_int == 48 	||		_Weapon_Type_int == 49 	||		_Weapon_Type_int == 53 )
		{
 			_Attack_Type 	= _WeaponType.Type_Ax;
		}

		if(_Attack_Type == _WeaponType.Type_Sword)
		{
			Attack_Distance 		= new Vector3(0.0f, 0.2f, 0.0f);
 
			AfterImage_Copy 		= Afterimage_Prefab[0];
			AttackSpirit_Copy		= AttackSpirit_Prfefab[0];
			Weapon_EngleVal 		= 5;
			Weapon_Dir_Qua.eulerAngles = new Vector3(0, 0, Weapon_EngleVal);

			// Copies the chosen clip into one field so Player_AttackSpirit_Method can play it
			// without checking the weapon type.
			Player_Attack_Empty_Sound = Player_Attack_Sword_Sound;
		}
		else if(_Attack_Type == _WeaponType.Type_Spear)
		{
			Attack_Distance 		= new Vector3(-0.2f, 0.8f, 0.0f);	

			AfterImage_Copy 		= Afterimage_Prefab[1];
			AttackSpirit_Copy		= AttackSpirit_Prfefab[1];
	
			Player_Attack_Empty_Sound = Player_Attack_Spear_Sound;
		}
		else if(_Attack_Type == _WeaponType.Type_Ax)
		{
			Attack_Distance 		= new Vector3(0.0f, 0.0f, 0.0f);
			
			AfterImage_Copy 		= Afterimage_Prefab[2];
			AttackSpirit_Copy		= AttackSpirit_Prfefab[2];
			Weapon_EngleVal 		= 180;
			Weapon_Dir_Qua.eulerAngles  = new Vector3(0, 0, Weapon_EngleVal);

			Player_Attack_Empty_Sound = Player_Attack_Ax_Sound;
		}			
		
	}
		
	void Update()
	{		
		if(Attack_Rate_Time < Time.timeSinceLevelLoad)
		{	
			// Reschedules from the current time, so a late frame delays later shots instead of
			// making them bunch up. The timer runs even without touch input, because that check
			// happens inside Player_Afterimage_Method.
			Attack_Rate_Time	= Time.timeSinceLevelLoad + Attack_Rate_Val;	

			Player_Afterimage_Method();	
		}
	}
	
	void Player_Afterimage_Method()
	{
		if(Entire_Player_Move.Tocuh_KeyIn != 0)
		{
			if(_Attack_Type == _WeaponType.Type_Spear)
			{
				// Random.Range(-10, 10) yields -10 to 9, so the spear angle ranges from -3 to 16
				// degrees.
				Weapon_EngleVal 	= Random.Range(-10, 10) + 7;
				Weapon_Dir_Qua.eulerAngles = new Vector3(0, 0, Weapon_EngleVal);			
			}
			
			// Spawn point is Attack_Position plus Attack_Distance rotated into this object's
			// orientation.
			Instantiate(AfterImage_Copy, Attack_Position.transform.position + transform.localRotation * Attack_Distance, transform.rotation * Weapon_Dir_Qua);
			
			// The delayed spawn reads position, rotation and Weapon_Dir_Qua when the delay ends,
			// not at the afterimage's moment.
			StartCoroutine(AttackPrefab_DelayTime(0.14f));
		}		
	}
	
	IEnumerator AttackPrefab_DelayTime(float Temp_Float)
	{
		yield return new WaitForSeconds(Temp_Float);	
		
		Player_AttackSpirit_Method();
	}
	
	
	void Player_AttackSpirit_Method()
	{
		// Plays through the AudioSource on this GameObject.
		audio.PlayOneShot(Player_Attack_Empty_Sound);
		
		AttackSpirit_Instantiate = Instantiate(AttackSpirit_Copy, Attack_Position.transform.position + transform.localRotation * Attack_Distance, transform.rotation * Weapon_Dir_Qua) as GameObject;

		if(_Attack_Type == _WeaponType.Type_Ax)
		{
			// The target comes from this object's Entire_AutoLook. Subscribing Ax_Guided makes the
			// prefab's own Update steer it every frame.
			AttackSpirit_Instantiate.GetComponent<Player_AttackPrefab_Script>().Target_Trans = gameObject.GetComponent<Entire_AutoLook>().Target_Pos;
			AttackSpirit_Instantiate.GetComponent<Player_AttackPrefab_Script>().Ax_AddApply += AttackSpirit_Instantiate.GetComponent<Player_AttackPrefab_Script>().Ax_Guided;
		}

		// The roll is 0 to 100 and a critical happens when it falls below Critical_Chance. For
		// example, chance 20 crits on 0–19, 20 of 101 outcomes; 0 never crits and values above 100
		// always do.
		int     Temp_Random_Int = Random.Range(0, 100+1);
	   
		if(Critical_Chance <= Temp_Random_Int)
		{
			// The static life and combo bonuses are read at spawn time, not when the hit lands.
			AttackSpirit_Instantiate.GetComponent<Player_AttackPrefab_Script>().Attack_Damage = 
			Attack_Damage + Player_Hpbar_Script.Life_and_Death_AddDamge + PlayEtc_Pot_Com_Ski_Script.Combo_AddDamage; 
		}
		else if(Critical_Chance > Temp_Random_Int)
		{
			AttackSpirit_Instantiate.GetComponent<Player_AttackPrefab_Script>().Big_Text = true;
			AttackSpirit_Instantiate.GetComponent<Player_AttackPrefab_Script>().Attack_Damage = 
			(int)((Attack_Damage + Player_Hpbar_Script.Life_and_Death_AddDamge + PlayEtc_Pot_Com_Ski_Script.Combo_AddDamage) * Critical_Index);
		}
	}
	
	public void Attack_of_Beginner_Skill(int Temp_int)
	{
		Skill_Instantiate = Instantiate(Attack_of_beginner, Attack_Position.transform.position + transform.localRotation * Skill_Vector3, transform.rotation) as GameObject;
		// Temp_int is a percent of Attack_Damage; for example 250 with damage 100 gives 250.
		// Static bonuses and critical rolls are not applied here.
		Skill_Instantiate.GetComponent<Player_AttackPrefab_Script>().Attack_Damage = (int)(Attack_Damage * (Temp_int * 0.01f));
		
		// A second prefab spawned at the same point; its damage is not set here.
		Instantiate(Attack_of_beginner_Serve, Attack_Position.transform.position + transform.localRotation * Skill_Vector3, transform.rotation);		
	}
	
	public void Shadow_in_the_heavens_Skill(int Temp_int)
	{
		Skill_Instantiate = Instantiate(Shadow_in_the_heavens, Attack_Position.transform.position + transform.localRotation * Skill_Vector3, transform.rotation) as GameObject;
		// Temp_int is used directly as the damage value.
		Skill_Instantiate.GetComponent<Player_AttackPrefab_Script>().Attack_Damage = Temp_int;
	}
	
}
