/*
 * Gives an enemy a health bar that follows it on screen, scales its defense by difficulty and
 * plays hit feedback. Start builds the bar under the canvas and turns defense into a damage
 * multiplier. Every Update then moves the bar and fires Damage_Apply, whose handler clamps
 * Health_CurrentVal, handles death and redraws the fills. Outside code sets the public health and
 * text fields, then calls Effect_Text_Create to spawn floating text, tint the sprites and drain a
 * shadow bar.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class Enemy_Hpbar_Script : MonoBehaviour {

	/// <summary>
	/// Chooses the death branch: Boss ends the game with a victory, Monster and Etc_Ene destroy the
	/// parent object, and any other value only clamps and redraws.
	/// </summary>
	public _Unit Enum_Unit;

	public GameObject Canvas_Parent_Obj;

	public GameObject HpBar_Prefab;

	GameObject HpBar_Prefab_Instantiate;
	GameObject HpBar_Prefab_Child_Instantiate;
	[HideInInspector]
	public Vector3 HpBar_Prefab_DisVector3;
	[HideInInspector]
	public Image HpBar_Prefab_Controll;
	/// <summary>
	/// Optional second fill image; when left empty, Unit_MiniBar points it at the floating bar, so
	/// both fill assignments hit one image.
	/// </summary>
	public Image HpBar_UI_Controll;
	/// <summary>
	/// Being set also stands for Health_Text being present, since the label is written only inside
	/// this check.
	/// </summary>
	public Image HpBar_UI_Controll_Shadow;
	public Text Health_Text;
	/// <summary>
	/// Reciprocal of max health, so fill = current × this; for max 200 it is 0.005, and 150 health
	/// fills 0.75.
	/// </summary>
	float Health_MaxValue_ControllType;
	[HideInInspector]
	public int Health_CurrentVal;
	float Health_CurrentVal_Shadow;

	public GameObject Damage_Text_Prefab;
	public GameObject Big_Text_Prefab;
	public GameObject Potion_Text_Prefab;
	GameObject Text_Instantiate;
	[HideInInspector]
	public string Damage_Text_Value;
	[HideInInspector]
	public string Potion_Text_Value;


	/// <summary>
	/// The tint loops read indexes 0 to 9 and skip empty slots.
	/// </summary>
	public GameObject[] Unit_Obj = new GameObject[10];

	public float HpBar_Distance;
	public float Health_MaxVal;
	/// <summary>
	/// Entered as a rating; Start replaces it with the multiplier 1/(0.01×rating+1).
	/// </summary>
	public float Enemy_Defense;
	public Text Enemy_Defense_Text;
	public Enemy_Sprite_Script Enemy_Sprite_Script;

	[HideInInspector]
	public bool Fied_Bool = false;
	public Vector3 Fixed_Unit;

	public GameObject Death_Blood_Prefab;
	public Vector3 Death_Blood_Vector3;
	public GameObject Death_Cloud_Prefab;
	public Vector3 Death_Cloud_Vector3;

	public Animator Boss_Ani;
	public Animator Boss_Shadow;

	public AudioClip Boss_Damge_Sound;
	public AudioClip Boss_Potion_Sound;
	

	public delegate void DamageEvent();
	public event DamageEvent Damage_Apply;

	/// <summary>
	/// The bar must exist before Unit_MiniBar looks up its child; a zero Health_MaxVal makes the
	/// reciprocal infinite.
	/// </summary>
	void Start()
	{
		HpBar_Prefab_Instantiate = Instantiate(HpBar_Prefab, transform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
		HpBar_Prefab_Instantiate.transform.SetParent(Canvas_Parent_Obj.transform);
		// SetParent keeps the world transform, which alters local scale, so the scale is reset to
		// 1.
		HpBar_Prefab_Instantiate.GetComponent<RectTransform>().transform.localScale = new Vector3(1 , 1 , 1);
		Unit_MiniBar();
		HpBar_Prefab_DisVector3 = new Vector3(0 , HpBar_Distance , 0);
		Health_CurrentVal = (int)Health_MaxVal;

		if (HpBar_UI_Controll_Shadow != null) 
		{
			Health_Text.text = Health_CurrentVal.ToString();
		}

		Health_MaxValue_ControllType = 1f/Health_MaxVal;

		// Hard and any other level leave the rating unchanged; Easy and Normal scale it and
		// truncate to a whole number, e.g. 50 becomes 20 on Easy.
		if (PlayManager.Stage_Level == "Easy") 
		{
			Enemy_Defense = (int)(Enemy_Defense * 0.4f);			
		}
		else if(PlayManager.Stage_Level == "Normal") 
		{
			Enemy_Defense = (int)(Enemy_Defense * 0.7f);
		}
		else if (PlayManager.Stage_Level == "Hard") 
		{

		}

		// The label shows the scaled rating, so it has to be written before the rating is replaced
		// with the multiplier below.
		if (Enemy_Defense_Text != null) 
		{
			Enemy_Defense_Text.text = Enemy_Defense.ToString();
		}
		// The outer 1 − (1 − x) cancels, leaving 1/(0.01×rating+1): rating 20 gives about 0.833,
		// 100 gives 0.5, 0 gives 1.
		Enemy_Defense = 1f-(1.0f-(1.0f/((0.01f*Enemy_Defense)+1)));

		// Clearing first drops any earlier subscribers, so the handler is attached exactly once.
		Damage_Apply = null;
		Damage_Apply += Ene_MaxHp_Damage_Apply;
		Fied_Bool = true;
	}

	void Update () 
	{
		if (HpBar_Prefab_Controll != null) 
		{
			// World point above the unit, offset by HpBar_Distance along its rotation, converted
			// through viewport to screen pixels.
			HpBar_Prefab_Instantiate.transform.position = Camera.main.ViewportToScreenPoint(Camera.main.WorldToViewportPoint(transform.position + transform.localRotation * HpBar_Prefab_DisVector3));
			HpBar_Prefab_Instantiate.transform.rotation = transform.localRotation;
		}

		if (Fied_Bool) 
		{
			transform.localPosition = transform.localRotation * (Fixed_Unit);
		}

		// Damage_Apply is non-null only after Start; health written from outside shows on the next
		// frame.
		Damage_Apply();
    }

	void Unit_MiniBar()
	{
		HpBar_Prefab_Child_Instantiate = HpBar_Prefab_Instantiate.transform.FindChild("HpBar_Controll").gameObject;		
		HpBar_Prefab_Controll =  HpBar_Prefab_Child_Instantiate.GetComponent<Image>();

		if (HpBar_UI_Controll == null) 
		{
			HpBar_UI_Controll = HpBar_Prefab_Controll;
		}
	}

	void Ene_MaxHp_Damage_Apply()
	{
		// Death fires only once health goes negative; resetting it to 0 keeps this branch from
		// running again on later frames.
		if (Health_CurrentVal<0) 
		{
			Health_CurrentVal = 0;
			if (Enum_Unit == _Unit.Boss) 
			{
				PlayManager PlayManager_Temp = GameObject.Find("PlayManager").GetComponent<PlayManager>();
				PlayManager_Temp.Game_Victory = true;
				PlayManager_Temp.Game_Finish_Method();

				Destroy(HpBar_Prefab_Instantiate);
				if (Boss_Ani != null) 
				{
					Boss_Ani.SetBool("Boss_Die" , true);
				}
				if (Death_Blood_Prefab != null) 
				{
					Instantiate(Death_Blood_Prefab, transform.position + transform.localRotation * Death_Blood_Vector3, Quaternion.identity);
				}
				if (Death_Cloud_Prefab != null) 
				{
					Instantiate(Death_Cloud_Prefab, transform.position + transform.localRotation *  Death_Cloud_Vector3, Quaternion.identity);
				}
				if (Boss_Shadow != null) 
				{
					Boss_Shadow.enabled = true;
				}
			}
			else if(Enum_Unit == _Unit.Monster || Enum_Unit == _Unit.Etc_Ene) 
			{
				if (Boss_Ani != null) 
				{
					Boss_Ani.SetBool("Boss_Die" , true);
				}
				if (Death_Blood_Prefab != null) 
				{
					Instantiate(Death_Blood_Prefab, transform.position + transform.localRotation * Death_Blood_Vector3, Quaternion.identity);
				}
				if (Death_Cloud_Prefab != null) 
				{
					Instantiate(Death_Cloud_Prefab, transform.position + transform.localRotation *  Death_Cloud_Vector3, Quaternion.identity);
				}
				if (Boss_Shadow != null) 
				{
					Boss_Shadow.enabled = true;
				}

				Destroy(HpBar_Prefab_Instantiate);
				// Destroying the parent takes this object and its children with it at the end of
				// the frame.
				Destroy(this.transform.parent.gameObject);
			}
		}
		if (Health_CurrentVal>Health_MaxVal) 
		{
			Health_CurrentVal = (int)Health_MaxVal;
		}

		if (HpBar_UI_Controll_Shadow != null) 
		{
			Health_Text.text = Health_CurrentVal.ToString();			
		}

		// Both images get the same fraction.
		HpBar_UI_Controll.fillAmount = HpBar_Prefab_Controll.fillAmount = Health_CurrentVal * Health_MaxValue_ControllType;		
	}

	/// <summary>
	/// Text_Type is Damage, Big or Potion; set Health_CurrentVal and the text value first, since
	/// the shadow target and label read them here.
	/// </summary>
	public void Effect_Text_Create(string Text_Type)
	{
		if (Text_Type == "Damage") 
		{
			Text_Instantiate = Instantiate(Damage_Text_Prefab, transform.position + new Vector3( -100, 0, 0 ), Quaternion.Euler(0, 0, 0)) as GameObject;
			Text_Instantiate.GetComponent<Text>().text = Damage_Text_Value;
			Unit_ImpactColor("Red");

			if (HpBar_UI_Controll_Shadow != null) 
			{
				// The shadow bar's target is the new fill; after 1.5 s it shrinks by 0.001 every
				// 0.02 s, about 0.05 per second, until it drops below that target. A drain under
				// way goes on to the new target.
				Health_CurrentVal_Shadow = Health_CurrentVal * Health_MaxValue_ControllType;
				if (!IsInvoking("HealthBar_Delay_Method")) 
				{
					InvokeRepeating("HealthBar_Delay_Method" , 1.5f , 0.02f);
				}
			}

			if (Boss_Damge_Sound != null) 
			{
				audio.PlayOneShot(Boss_Damge_Sound);
			}
		}
		else if (Text_Type == "Big") 
		{
			Text_Instantiate = Instantiate(Big_Text_Prefab, transform.position + new Vector3( -100, 0, 0 ), Quaternion.Euler(0, 0, 0)) as GameObject;
			Text_Instantiate.GetComponent<Text>().text = "CRITICAL\n" + Damage_Text_Value;
			Unit_ImpactColor("Red");

			if (HpBar_UI_Controll_Shadow != null) 
			{
				Health_CurrentVal_Shadow = Health_CurrentVal * Health_MaxValue_ControllType;
				if (!IsInvoking("HealthBar_Delay_Method")) 
				{
					InvokeRepeating("HealthBar_Delay_Method" , 1.5f , 0.02f);
				}
			}

			if (Boss_Damge_Sound != null) 
			{
				audio.PlayOneShot(Boss_Damge_Sound);
			}
		}
		else if (Text_Type == "Potion") 
		{
			Text_Instantiate = Instantiate(Potion_Text_Prefab, transform.position + new Vector3( -100, 0, 0 ), Quaternion.Euler(0, 0, 0)) as GameObject;
			Text_Instantiate.GetComponent<Text>().text = Potion_Text_Value;

			Unit_ImpactColor("Blue");
			if (HpBar_UI_Controll_Shadow != null) 
			{
				// Healing raises the shadow bar at once instead of draining it.
				HpBar_UI_Controll_Shadow.fillAmount = Health_CurrentVal_Shadow = Health_CurrentVal * Health_MaxValue_ControllType;
			}

			if (Boss_Potion_Sound != null) 
			{
				audio.PlayOneShot(Boss_Potion_Sound);
			}
		}

		Text_Instantiate.transform.SetParent(Canvas_Parent_Obj.transform);
		Text_Instantiate.GetComponent<Text>().transform.localScale = new Vector3(1 , 1 , 0);
		Text_Instantiate.GetComponent<Effect_Text_Script>().Create_Tran = transform;

		if (Enemy_Sprite_Script != null) 
		{
			Enemy_Sprite_Script.EneSprite_Change();
		}
	}

	/// <summary>
	/// Red and Blue tint every set Unit_Obj and schedule a return to white after 0.05 s or 0.2 s;
	/// each hit starts its own reset coroutine.
	/// </summary>
	void Unit_ImpactColor(string Temp_String)
	{
		if (Temp_String == "Red") 
		{
			for (int i = 0; i < 10; i++) 
			{
				if (Unit_Obj[i] != null) 
				{
					Unit_Obj[i].GetComponent<SpriteRenderer>().color = hexColor(229f , 153f , 153f , 255f);
				}
			}
			StartCoroutine(DelayTime(0.05f));
		}
		else if (Temp_String == "Blue") 
		{
			for (int i = 0; i < 10; i++) 
			{
				if (Unit_Obj[i] != null) 
				{
					Unit_Obj[i].GetComponent<SpriteRenderer>().color = hexColor(197f , 255f , 64f , 255f);
				}
			}
			StartCoroutine(DelayTime(0.2f));
		}
		if (Temp_String == "White") 
		{
			for (int i = 0; i < 10; i++) 
			{
				if (Unit_Obj[i] != null) 
				{
					Unit_Obj[i].GetComponent<SpriteRenderer>().color = Color.white;
				}
			}
		}
	}
	IEnumerator DelayTime(float Temp_Float)
	{
		yield return new WaitForSeconds(Temp_Float);
		Unit_ImpactColor("White");
	}

	void HealthBar_Delay_Method()
	{
		// At 0.001 per 0.02 s tick, a 0.5 gap takes 500 ticks, about 10 s.
		HpBar_UI_Controll_Shadow.fillAmount -= 0.001f;

		if (HpBar_UI_Controll_Shadow.fillAmount < Health_CurrentVal_Shadow) 
		{
			CancelInvoke("HealthBar_Delay_Method");
		}
	}

	/// <summary>
	/// Maps 0–255 channels to 0–1; the Vector4 converts implicitly to Color, e.g. 229 becomes about
	/// 0.898.
	/// </summary>
	Vector4 hexColor(float r,float g,float b,float a)
	{
		return new Vector4(r/255f , g/255f , b/255f , a/255f);
	}

}//class Enemy_Hpbar_Script
