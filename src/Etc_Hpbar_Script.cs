/*
 * A simpler health bar for other objects. Start builds the floating bar and converts defense to a
 * multiplier. Each Update moves the bar and fires Damage_Apply, whose handler redraws the fill and
 * destroys this object once health goes negative. Effect_Text_Create spawns damage or critical
 * text and flashes the sprites red.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Etc_Hpbar_Script : MonoBehaviour {

	public GameObject Canvas_Parent_Obj;

	public GameObject HpBar_Prefab;

	GameObject HpBar_Prefab_Instantiate;
	GameObject HpBar_Prefab_Child_Instantiate;
	Vector3 HpBar_Prefab_Vector3;
	[HideInInspector]
	public Image HpBar_Prefab_Controll;
	float Health_MaxValue_ControllType;
	[HideInInspector]
	public int Health_CurrentVal;

	public GameObject Damage_Text_Prefab;
	public GameObject Big_Text_Prefab;
	GameObject Text_Instantiate;
	[HideInInspector]
	public string Text_Value;

	public GameObject[] Unit_Obj = new GameObject[10];

	public float HpBar_Distance;
	public float Health_MaxVal;
	public float Enemy_Defense;

	public delegate void DamageEvent();
	public event DamageEvent Damage_Apply;

	void Start () 
	{
		HpBar_Prefab_Instantiate = Instantiate(HpBar_Prefab, transform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
		// Assigning parent keeps the world transform, so local scale is reset to 1 next.
		HpBar_Prefab_Instantiate.transform.parent = Canvas_Parent_Obj.transform;
		HpBar_Prefab_Instantiate.GetComponent<RectTransform>().transform.localScale = new Vector3(1 , 1 , 1);
		Unit_MiniBar();
		HpBar_Prefab_Vector3 = new Vector3(0 , HpBar_Distance , 0);
		Health_CurrentVal = (int)Health_MaxVal;
		Health_MaxValue_ControllType = 1f/Health_MaxVal;
		// No difficulty scaling here: the result is 1/(0.01×defense+1), e.g. defense 25 gives 0.8.
		Enemy_Defense = 1f-(1.0f-(1.0f/((0.01f*Enemy_Defense)+1)));

		// Clearing before subscribing leaves exactly one handler.
		Damage_Apply = null;
		Damage_Apply += Ene_MaxHp_Damage_Apply;
	}

	void Update () 
	{
		if (HpBar_Prefab_Controll != null) 
		{
			HpBar_Prefab_Instantiate.transform.position = Camera.main.ViewportToScreenPoint(Camera.main.WorldToViewportPoint(transform.position + transform.localRotation * HpBar_Prefab_Vector3));
			HpBar_Prefab_Instantiate.transform.rotation = transform.localRotation;
		}
		// Fires every frame after Start; health written through the public field appears on the
		// next redraw.
		Damage_Apply();
    }

	void Unit_MiniBar()
	{
		HpBar_Prefab_Child_Instantiate = HpBar_Prefab_Instantiate.transform.FindChild("HpBar_Controll").gameObject;
		HpBar_Prefab_Controll =  HpBar_Prefab_Child_Instantiate.GetComponent<Image>();
	}

	void Ene_MaxHp_Damage_Apply()
	{
		// No death effects or win check here; only the bar and this object are destroyed.
		if (Health_CurrentVal<0) 
		{
			Health_CurrentVal = 0;
			Destroy(HpBar_Prefab_Instantiate);
			Destroy(this.gameObject);
		}

		// Fill = current/max via the reciprocal; 30 of 120 health gives 0.25.
		HpBar_Prefab_Controll.fillAmount = Health_CurrentVal * Health_MaxValue_ControllType;
	}

	/// <summary>
	/// Only Damage and Big are handled; set Text_Value first. The red tint comes last, after the
	/// text is placed.
	/// </summary>
	public void Effect_Text_Create(string Text_Type)
	{
		if (Text_Type == "Damage") 
		{
			Text_Instantiate = Instantiate(Damage_Text_Prefab, transform.position + new Vector3( -100, 0, 0 ), Quaternion.Euler(0, 0, 0)) as GameObject;
			Text_Instantiate.GetComponent<Text>().text = Text_Value;
		}
		else if (Text_Type == "Big") 
		{
			Text_Instantiate = Instantiate(Big_Text_Prefab, transform.position + new Vector3( -100, 0, 0 ), Quaternion.Euler(0, 0, 0)) as GameObject;
			Text_Instantiate.GetComponent<Text>().text = "CRITICAL\n" + Text_Value;
		}
		Text_Instantiate.transform.parent = Canvas_Parent_Obj.transform;
		Text_Instantiate.GetComponent<Text>().transform.localScale = new Vector3(1 , 1 , 0);
		Text_Instantiate.GetComponent<Effect_Text_Script>().Create_Tran = transform;
		Unit_ImpactColor("Red");
	}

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
			// DelayTime restores white after 0.05 s.
			StartCoroutine(DelayTime(0.05f));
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

	Vector4 hexColor(float r,float g,float b,float a)
	{
		// r is a float, so r/255 divides as floats; 229 maps to about 0.898.
		return new Vector4(r/255 , g/255 , b/255 , a/255);
	}

}//class Etc_Hpbar_Script
