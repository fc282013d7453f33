/*
 * Tracks the player's health and a rechargeable barrier, drawing both as filled UI images and
 * spawning floating combat text, sounds, tints and camera-shake flags when hits land. Start reads
 * maxima and bonus stats from PlayerPrefs, builds a barrier bar on the canvas, and subscribes
 * Our_MaxHp_Damage_Apply to the Damage_Apply event. Update raises that event every frame to redraw
 * the bars, clamp values and handle barrier break and death. The contact and over-time damage
 * methods here lower Health_CurrentVal, set Damage_Text_Value, then call Effect_Text_Create for
 * the feedback. Death unsubscribes the handler, and Player_Revival and Barrier_Repair_Method
 * rebuild the bar and restart the once-per-second barrier recovery.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine.UI;

public class Player_Hpbar_Script : MonoBehaviour 
{
	public GameObject		Canvas_Parent_Obj;
	public GameObject 		Barrier_Prefab;
	private GameObject 		Barrier_Prefab_Instantiate;
	private GameObject		Barrier_Prefab_Child_Instantiate;
	public Image			BarrierBar_Controll;
	private float 			Barrier_MaxValue_Load;
	private float 			Barrier_MaxValue_ControllType;
	/// <summary>
	/// Barrier points restored each second by Barrier_Recovery_Method; Start keeps it at least 1.
	/// </summary>
	private int				Barrier_Recovery;
	[HideInInspector]public int 			Barrier_CurrentVal;
	[HideInInspector]public bool			Barrier_Bool;
	
	public Image 			HealthBar_Controll;
	public Image 			HealthBar_Controll_Shadow;
	private float 			Health_MaxValue_ControllType;
	[HideInInspector]public float 				Health_MaxVal;
	[HideInInspector]public int 				Health_CurrentVal;
	/// <summary>
	/// Target fill for the delayed shadow health bar, held as a 0..1 fraction rather than hit
	/// points.
	/// </summary>
	[HideInInspector]public float 				Health_CurrentVal_Shadow;
	
	public Text				Health_Text;
	private Vector3 		Barrier_Prefab_Vector3 = new Vector3(0f, -0.5f, 0);

		
	public GameObject 		Shield_Obj;
	public GameObject 		Barrier_Obj;
	public Animator 		Player_Barrier_ani;
	
	/// <summary>
	/// Up to ten sprites tinted on hits by Unit_ImpactColor; empty slots are skipped.
	/// </summary>
	public GameObject[] 	Unit_Obj = new GameObject[10];
	
	
	public GameObject		Damage_Text_Prefab;
	public GameObject		Potion_Text_Prefab;
	public GameObject		Barrier_Text_Prefab;
	public GameObject		Miss_Text_Prefab;
	private GameObject		Text_Instantiate;

	[HideInInspector]public string			Damage_Text_Value;
	[HideInInspector]public string			Potion_Text_Value;

	private Vector3 		Fixed_Unit;
	
	[HideInInspector] public int Damage_Number;
	[HideInInspector] public int Damage_Amount;
	[HideInInspector] public int Barrier_Amount;
	
	
	/// <summary>
	/// Static fields have one value for every instance; Life_and_Death_AddDamge switches between 0
	/// and Life_and_Death_AddDamge_Val as Life_and_Death_Method checks health each frame.
	/// </summary>
	static public int Life_and_Death_AddDamge;
	private int Life_and_Death_AddDamge_Val;
	static public float Player_Defense;
	static public int Afterimage;
	static public int Dodge_Chance;
	static public bool Detection_bool;
	static public int Autogenous_Index;
	static public int Understanding_Index;
	
	[HideInInspector]public GameObject Extra_Damage_Prefab_Instantiate;
	[HideInInspector]public int			Extra_Damage;

	public GameObject Death_Blood_Prefab;
	private Vector3 Death_Blood_Vector3 = new Vector3(0f, 0.3f, 0.19f);
	public Animator Player_Hit_Ani;
	public Animator Player_Ani;

	
	public AudioClip		Player_Damge_Sound;
	public AudioClip		Player_Defense_Sound;
	public AudioClip		Player_Potion_Sound;
	public AudioClip		Player_Miss_Sound;
	public AudioClip		Player_Defense_Destoy_Sound;


	
	void Start(){

		// SetParent keeps world scale by default, so the canvas scale would leak into the bar;
		// resetting localScale to 1 undoes that.
		Barrier_Prefab_Instantiate = Instantiate(Barrier_Prefab, transform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
		Barrier_Prefab_Instantiate.transform.SetParent(Canvas_Parent_Obj.transform);
		Barrier_Prefab_Instantiate.GetComponent<RectTransform>().transform.localScale = new Vector3(1, 1, 1);
		
		Unit_MiniBar();
		
		// Each maximum is a base stat plus a bonus stat; GetInt returns 0 for a missing key.
		Barrier_MaxValue_Load	=	PlayerPrefs.GetInt ("KillBoss2_Shield_Shield") 	+	PlayerPrefs.GetInt ("KillBoss2_Value_Shield");
		Health_MaxVal			=	PlayerPrefs.GetInt ("KillBoss2_Armor_Fitness") 	+	PlayerPrefs.GetInt ("KillBoss2_Value_Fitness");
		
		if(Main_UnityAds.UnityAds_Effect == true) {
			Health_MaxVal		=	(int)(Health_MaxVal * 1.2f);
		}
		
		Barrier_CurrentVal		=	(int)Barrier_MaxValue_Load;
		Health_CurrentVal 		= 	(int)Health_MaxVal;
		Health_Text.text 	=	Health_CurrentVal.ToString() + "/" + Health_MaxVal.ToString();
		Barrier_Bool	=	true;
		
		
		// Reciprocals let fill be computed as current * (1 / max): with max 250 and current 100
		// the bar fills to 0.4.
		Barrier_MaxValue_ControllType	=	1.00f / Barrier_MaxValue_Load;
		Health_MaxValue_ControllType	=	1.00f / Health_MaxVal;
		
		// Half the summed repair stats, truncated: a sum of 5 gives 2 per second, and a sum of 1
		// gives 0, which is raised to 1.
		Barrier_Recovery	=	(int)((PlayerPrefs.GetInt ("KillBoss2_Shield_Repair") + PlayerPrefs.GetInt ("KillBoss2_Value_Repair")) * 0.5f);
		if(Barrier_Recovery < 1) {
			Barrier_Recovery	=	1;
		}
		
		InvokeRepeating("Barrier_Recovery_Method", 	1, 1);
		
		

		// Clearing the event drops any earlier subscribers, so Our_MaxHp_Damage_Apply is the only
		// handler after Start.
		Damage_Apply 								=	null; 
		Damage_Apply += Our_MaxHp_Damage_Apply;

		Player_Barrier_ani.SetBool("Barrier_Break", false);
		
		Fixed_Unit	=	new Vector3(0, -0.15f, 0);
		

		Damage_Number	=	0;
		Damage_Amount	=	0;
		Barrier_Amount	=	0;
		
		// Low-health bonus is attack stats times the skill value times 0.0101: attack 200 and
		// value 10 give 20.2, stored as 20, or 24 with the 1.2 multiplier.
		Life_and_Death_AddDamge_Val	=	(int)((PlayerPrefs.GetInt ("KillBoss2_Sword_AtkPower") 	+	PlayerPrefs.GetInt ("KillBoss2_Value_AtkPower")) * PlayerPrefs.GetInt ("Life and death Value") * 0.0101f);
		if(Main_UnityAds.UnityAds_Effect == true) {
			Life_and_Death_AddDamge_Val	=	(int)(Life_and_Death_AddDamge_Val * 1.2f);
		}
		
		// Simplifies to 1 / (0.01 * defence + 1): defence 0 gives 1 and defence 100 gives 0.5, so
		// more defence lowers this factor.
		Player_Defense	=	1f	-	(1f	-	1f	/	(0.01f * (PlayerPrefs.GetInt ("KillBoss2_Armor_Defense") + PlayerPrefs.GetInt ("KillBoss2_Value_Defense")) 	+	1f));
		
		Afterimage	=	PlayerPrefs.GetInt ("Afterimage Value");
		Dodge_Chance	=	PlayerPrefs.GetInt ("Evade Value");
		
		Detection_bool	=	false;
		
		// A percentage of max health: 500 max health with a value of 10 gives 50.
		Autogenous_Index	=	(int)(Health_MaxVal * PlayerPrefs.GetInt ("Autogenous Value") * 0.01f);
		
		Understanding_Index	=	PlayerPrefs.GetInt ("Understanding Value");

	}
	
	void Update()
	{
		// After a break the bar reference is null and its UI object is gone, so tracking stops;
		// otherwise the point 0.5 units below the player, turned by its rotation, goes through
		// viewport space to screen space.
		if(BarrierBar_Controll != null) {
			Barrier_Prefab_Instantiate.transform.position = Camera.main.ViewportToScreenPoint(Camera.main.WorldToViewportPoint(this.transform.position + this.transform.localRotation * Barrier_Prefab_Vector3));
			Barrier_Prefab_Instantiate.transform.rotation = this.transform.localRotation;
		}
		
		// Pins this object each frame to the rotated offset (0, -0.15, 0) in its parent's space,
		// overriding any other change to its local position.
		this.transform.localPosition = this.transform.localRotation*Fixed_Unit;
		
		
		
		// Once the death branch removes Our_MaxHp_Damage_Apply, no bar updates run until
		// Player_Revival re-adds it.
		if(Damage_Apply != null) {
			Damage_Apply();
		}
	}
	
	
	public delegate void DamageEvent();
	public event DamageEvent Damage_Apply;
	
	
	/// <summary>
	/// Finds the fill image named HpBar_Controll among the direct children of the freshly spawned
	/// barrier UI.
	/// </summary>
	void Unit_MiniBar() {
		Barrier_Prefab_Child_Instantiate	=	Barrier_Prefab_Instantiate.transform.FindChild("HpBar_Controll").gameObject;
		BarrierBar_Controll	=	Barrier_Prefab_Child_Instantiate.GetComponent<Image>();
	}
	
	
	
	/// <summary>
	/// Runs every frame through Damage_Apply: redraws both bars, detects the barrier or health
	/// dropping below zero, and applies the low-health damage bonus.
	/// </summary>
	void Our_MaxHp_Damage_Apply() {
		
		
		if(BarrierBar_Controll != null) {
			BarrierBar_Controll.fillAmount = Barrier_CurrentVal * Barrier_MaxValue_ControllType;
			
			
			if(Entire_Player_Move.Tocuh_KeyIn == 0 && Barrier_Bool == true) {
				Barrier_Obj.SetActive(true);
			} else {
				Barrier_Obj.SetActive(false);
			}
			
			// Strictly below zero, so a barrier at exactly 0 stays up. Nulling BarrierBar_Controll
			// disables the barrier branch here, in Update and in recovery, so this block runs once
			// per break.
			if (Barrier_CurrentVal < 0) {
				Barrier_CurrentVal 	=	0;
	
				BarrierBar_Controll 	=	null;
				Barrier_Bool			=	false;
				
				CancelInvoke("Barrier_Recovery_Method");
				
				Player_Barrier_ani.SetBool("Barrier_Break", true);
				Player_Ani.SetBool("Player_Sheild_Destory", true);
				
				audio.PlayOneShot(Player_Defense_Destoy_Sound);
				
				StartCoroutine(Shield_Destroy_Time());
				
				Destroy(Barrier_Prefab_Instantiate);
				
			}
			
		}
		
		
		// The bonus is decided from health before it is clamped this frame.
		Life_and_Death_Method();
		HealthBar_Controll.fillAmount = Health_CurrentVal	*	Health_MaxValue_ControllType;
		
		if (Health_CurrentVal > Health_MaxVal) {
			Health_CurrentVal 	=	(int)Health_MaxVal;
		} 
		
		// Runs when health drops below zero; exactly 0 does not enter it. Removing the handler at
		// the end keeps this branch from repeating every frame.
		if (Health_CurrentVal < 0) {
			Health_CurrentVal 		=	0;
			Barrier_Obj.SetActive(false);
			Barrier_Bool			=	false;
			
			if(Barrier_Prefab_Instantiate != null) {
				Destroy(Barrier_Prefab_Instantiate);
			}
			
			Player_Ani.SetBool("Player_Death", true);
			
			Instantiate(Death_Blood_Prefab, transform.position + (transform.localRotation * Death_Blood_Vector3), Quaternion.identity);

			// Looks the manager up by object name each time, so the scene needs a GameObject
			// called PlayManager carrying that component.
			PlayManager		playManager	=	GameObject.Find("PlayManager").GetComponent<PlayManager>();
			playManager.Game_Restart_Popup();
			
			Damage_Apply -= Our_MaxHp_Damage_Apply;
		}
		
		Health_Text.text	=	Health_CurrentVal.ToString() + "/" + Health_MaxVal.ToString();
	}
	
	IEnumerator Shield_Destroy_Time() {
		yield return new WaitForSeconds(0.5f);
		
		Shield_Obj.SetActive(false);
	}
	
	/// <summary>
	/// Restores the player after death: rebuilds the barrier UI, reloads maxima from PlayerPrefs,
	/// refills both values, re-enables movement, attacks and the collider, and resubscribes the
	/// frame handler.
	/// </summary>
	public void Player_Revival() {
		Player_Ani.SetBool("Player_Death", false);
		Player_Ani.SetBool("Player_Revival", true);

		Barrier_Prefab_Instantiate = Instantiate(Barrier_Prefab, transform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
		Barrier_Prefab_Instantiate.transform.parent = Canvas_Parent_Obj.transform;
		Barrier_Prefab_Instantiate.GetComponent<RectTransform>().transform.localScale = new Vector3(1, 1, 1);
		
		Unit_MiniBar();
		
		
		Barrier_MaxValue_Load	=	PlayerPrefs.GetInt ("KillBoss2_Shield_Shield") 	+	PlayerPrefs.GetInt ("KillBoss2_Value_Shield");
		Health_MaxVal			=	PlayerPrefs.GetInt ("KillBoss2_Armor_Fitness") 	+	PlayerPrefs.GetInt ("KillBoss2_Value_Fitness");
		
		Barrier_CurrentVal		=	(int)Barrier_MaxValue_Load;
		Health_CurrentVal 		= 	1;
		Health_CurrentVal 		= 	(int)Health_MaxVal;
		Health_Text.text 	=	Health_CurrentVal.ToString() + "/" + Health_MaxVal.ToString();
		Barrier_Bool	=	true;
		Shield_Obj.SetActive(true);

		
		Barrier_MaxValue_ControllType	=	1.00f / Barrier_MaxValue_Load;
		Health_MaxValue_ControllType	=	1.00f / Health_MaxVal;
		
		
		// Cancelling first keeps a single recovery timer; this one starts at once instead of after
		// a second.
		CancelInvoke("Barrier_Recovery_Method");
		InvokeRepeating("Barrier_Recovery_Method", 	0, 1);
		
		transform.parent.gameObject.GetComponent<Entire_Player_Move>().enabled	=	true;
		gameObject.GetComponent<Player_AttackTable_Script>().enabled		=	true;
		gameObject.GetComponent<CapsuleCollider>().enabled		=	true;
		// Expects the handler to be unsubscribed, as it is after death; if it is still subscribed
		// it is added twice and runs twice per frame.
		Damage_Apply += Our_MaxHp_Damage_Apply;

	}
	
	/// <summary>
	/// Adds Barrier_Recovery and caps the result at the maximum: max 40, current 39 and recovery 2
	/// give 41, clamped to 40. Does nothing while the bar is null after a break.
	/// </summary>
	void Barrier_Recovery_Method() {
		if(BarrierBar_Controll != null) {
			Barrier_CurrentVal	+=	Barrier_Recovery;
			
			if(Barrier_CurrentVal > Barrier_MaxValue_Load) {
				Barrier_CurrentVal	=	(int)Barrier_MaxValue_Load;
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the barrier after a break or over an intact one, refilling it to the maximum last
	/// loaded.
	/// </summary>
	public void	Barrier_Repair_Method() {
		
		if(Barrier_Prefab_Instantiate != null) {
			Destroy(Barrier_Prefab_Instantiate);
		}
	
		Barrier_Prefab_Instantiate = Instantiate(Barrier_Prefab, transform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
		Barrier_Prefab_Instantiate.transform.parent = Canvas_Parent_Obj.transform;
		Barrier_Prefab_Instantiate.GetComponent<RectTransform>().transform.localScale = new Vector3(1, 1, 1);
		
		Barrier_Prefab_Child_Instantiate	=	Barrier_Prefab_Instantiate.transform.FindChild("HpBar_Controll").gameObject;
		BarrierBar_Controll	=	Barrier_Prefab_Child_Instantiate.GetComponent<Image>();
		
		Barrier_CurrentVal		=	(int)Barrier_MaxValue_Load;
		Barrier_Bool	=	true;
		Player_Barrier_ani.SetBool("Barrier_Repair", true);
		// Cancel first, as revival does, so a repair without a break never stacks a second timer.
		CancelInvoke("Barrier_Recovery_Method");
		InvokeRepeating("Barrier_Recovery_Method", 	1, 1);
		
		Shield_Obj.SetActive(true);
	}
	
	/// <summary>
	/// Damage and Barrier parse Damage_Text_Value, so it must hold an integer string before the
	/// call or int.Parse throws. The shared setup after the branches works on whichever instance
	/// the chosen branch made.
	/// </summary>
	public void	Effect_Text_Create(string Text_Type) {
		if(Text_Type == "Damage") {
			Damage_Number++;
			Damage_Amount	+=	int.Parse(Damage_Text_Value);
			Text_Instantiate = Instantiate (Damage_Text_Prefab, transform.position + new Vector3(-100f, 0, 0), Quaternion.Euler (0, 0, 0)) as GameObject;
			Text_Instantiate.GetComponent<Text>().text	=	Damage_Text_Value;
			
			Unit_ImpactColor("Red");
			
			// Random.Range with ints excludes the upper bound, giving 0, 1 or 2; all three flags
			// are cleared first so a single shake is set.
			int		RandNumber	=	UnityEngine.Random.Range(0, 3);
			
			
			Player_Hit_Ani.SetBool("Camera_Shake_1", false);
			Player_Hit_Ani.SetBool("Camera_Shake_2", false);
			Player_Hit_Ani.SetBool("Camera_Shake_3", false);

			
			if(RandNumber == 0) {
				Player_Hit_Ani.SetBool("Camera_Shake_1", true);
			} else if(RandNumber == 1) {
				Player_Hit_Ani.SetBool("Camera_Shake_2", true);
			} else if(RandNumber == 2) {
				Player_Hit_Ani.SetBool("Camera_Shake_3", true);
			} 
			
			// Damage sets only the target here; the visible shadow fill lags behind and drains
			// toward it.
			Health_CurrentVal_Shadow	=	Health_CurrentVal * Health_MaxValue_ControllType;
			
			// After 0.5 s the shadow bar drains 0.001 per 0.02 s, about 0.05 of the bar per
			// second, until it drops below health; a drain under way goes on to the new target.
			if(!IsInvoking("HealthBar_Delay_Method")) {
				InvokeRepeating("HealthBar_Delay_Method", 0.5f, 0.02f);
			}
			
			audio.PlayOneShot(Player_Damge_Sound);
		} else if(Text_Type == "Barrier") {
			Barrier_Amount	+=	int.Parse(Damage_Text_Value);
			Text_Instantiate = Instantiate (Barrier_Text_Prefab, transform.position + new Vector3(-100f, 0, 0), Quaternion.Euler (0, 0, 0)) as GameObject;
			Text_Instantiate.GetComponent<Text>().text	=	"Defend";
			
			Unit_ImpactColor("Blue");
			
			audio.PlayOneShot(Player_Defense_Sound);
		} else if(Text_Type == "Potion") {
			Text_Instantiate = Instantiate (Potion_Text_Prefab, transform.position + new Vector3(-100f, 0, 0), Quaternion.Euler (0, 0, 0)) as GameObject;
			Text_Instantiate.GetComponent<Text>().text	=	Potion_Text_Value;
			
			Unit_ImpactColor("Blue");
		
			// A potion snaps the shadow bar straight to current health instead of draining it.
			HealthBar_Controll_Shadow.fillAmount		=	Health_CurrentVal_Shadow	=	Health_CurrentVal * Health_MaxValue_ControllType;


			
			audio.PlayOneShot(Player_Potion_Sound);
		}else if(Text_Type == "Miss") {
			Text_Instantiate = Instantiate (Miss_Text_Prefab, transform.position + new Vector3(-100f, 0, 0), Quaternion.Euler (0, 0, 0)) as GameObject;
			if(Autogenous_Index <= 0) {
				Text_Instantiate.GetComponent<Text>().text	=	"Miss";
			} else if(Autogenous_Index > 0) {
				Text_Instantiate.GetComponent<Text>().text	=	"Miss" + "\n" + "+" + Autogenous_Index.ToString();
			}
			Unit_ImpactColor("Blue");

			HealthBar_Controll_Shadow.fillAmount		=	Health_CurrentVal_Shadow	=	Health_CurrentVal * Health_MaxValue_ControllType;
			
			// Adds one to a persistent miss count each time.
			PlayerPrefs.SetInt ("KillBoss2_Fight_4",	PlayerPrefs.GetInt ("KillBoss2_Fight_4")	+	1);
			
			audio.PlayOneShot(Player_Miss_Sound);
		}
		
		
		Text_Instantiate.transform.SetParent(Canvas_Parent_Obj.transform);
		Text_Instantiate.GetComponent<Text>().transform.localScale	=	new Vector3(1f, 1f, 0);
		Text_Instantiate.GetComponent<Effect_Text_Script>().Create_Tran = transform;		
	}
	
	
	
	/// <summary>
	/// Handles Red, Blue and White, and ignores other strings. Red and Blue each schedule a reset
	/// to white after 0.08 s or 0.2 s; overlapping hits start separate resets, and the first to
	/// finish whitens the sprites.
	/// </summary>
	void Unit_ImpactColor(string Temp_String) {
		if(Temp_String	==	"Red") {
			// The loop expects Unit_Obj to have at least ten slots.
			for(int i=0; i < 10; i++) {
				if(Unit_Obj[i] != null) {
					Unit_Obj[i].GetComponent<SpriteRenderer>().color	= hexColor(229, 153, 153, 255);
				}
			}

			StartCoroutine(DelayTime(0.08f));
		} else if(Temp_String	==	"Blue") {
			for(int i=0; i < 10; i++) {
				if(Unit_Obj[i] != null) {
					Unit_Obj[i].GetComponent<SpriteRenderer>().color	= hexColor(197, 255, 64, 255);
				}
			}
			
			StartCoroutine(DelayTime(0.2f));			
		} else if(Temp_String	==	"White") {
			for(int i=0; i < 10; i++) {
				if(Unit_Obj[i] != null) {
					Unit_Obj[i].GetComponent<SpriteRenderer>().color	= Color.white;
				}
			}
		
		}
	}
	
	
	IEnumerator DelayTime(float Temp_Float)  
	{  
		yield return new WaitForSeconds(Temp_Float);  
		Unit_ImpactColor("White");  
	}  
	
	
	
	/// <summary>
	/// Fill is lowered before the check, so each call drains at least one step and never raises the
	/// fill.
	/// </summary>
	void HealthBar_Delay_Method() {
		HealthBar_Controll_Shadow.fillAmount		-=	0.001f;
		
		if(HealthBar_Controll_Shadow.fillAmount < Health_CurrentVal_Shadow) {
			CancelInvoke("HealthBar_Delay_Method");
		}
	
	}
	
	
	
	/// <summary>
	/// The bonus applies at or below half health: with max 500, a value of 250 gets it and 251 does
	/// not.
	/// </summary>
	void Life_and_Death_Method() {
		if (Health_CurrentVal >	Health_MaxVal * 0.5f) {
			Life_and_Death_AddDamge	=	0;
		} else if(Health_CurrentVal <= Health_MaxVal * 0.5f) {
			Life_and_Death_AddDamge	=	Life_and_Death_AddDamge_Val;
		}
		
		
		
	}
	
	
	/// <summary>
	/// Converts 0–255 channels to the 0–1 range, so 229 becomes about 0.898; the Vector4 converts
	/// implicitly to Color where it is assigned.
	/// </summary>
	Vector4 hexColor(float r, float g, float b, float a) {
		return new Vector4(r/255f, g/255f, b/255f, a/255f);
	}  
	
	
	
	/// <summary>
	/// Contact with an Enemy_Tag collider starts repeated damage after 0.01 s, then every 0.1 s.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "Enemy_Tag"){
			InvokeRepeating ("Boss_Touch_Damage", 0.01f, 0.1f);
		}
	}
	
	void OnTriggerExit (Collider other) {
		if(other.gameObject.tag == "Enemy_Tag"){
			// CancelInvoke by name stops every pending repeat, so leaving one enemy collider ends
			// contact damage from all of them.
			CancelInvoke ("Boss_Touch_Damage");
		}
	}
	
	/// <summary>
	/// Takes 15% of max health per tick, truncated: max 500 loses 75 a tick and drops below zero on
	/// the seventh, about 0.6 s into contact. The barrier is not consulted.
	/// </summary>
	void Boss_Touch_Damage() {
		Health_CurrentVal	-=	(int)(Health_MaxVal * 0.15f);
		
		Damage_Text_Value	=	((int)(Health_MaxVal * 0.15f)).ToString();
		
		Effect_Text_Create("Damage");
	}
	
	

	/// <summary>
	/// Extra_Damage must be set first. Ticks come every 0.5 s from 0.5 s until the coroutine
	/// cancels them after Temp_float seconds, so 2 s gives about four ticks. Overlapping calls
	/// share one invoke name, so the first deadline ends both.
	/// </summary>
	public void Continue_Method(float Temp_float){
		InvokeRepeating ("Continue_Damage", 0.5f, 0.5f);
		StartCoroutine (Continue_DelayTime(Temp_float));
	}
	
	
	void Continue_Damage() {
		Health_CurrentVal	-=	Extra_Damage;

		Damage_Text_Value	=	Extra_Damage.ToString();
		
		Effect_Text_Create("Damage");
	}
	
	IEnumerator Continue_DelayTime(float Temp_float)
	{
		yield return new WaitForSeconds(Temp_float);
		CancelInvoke("Continue_Damage");

	}
	
}
