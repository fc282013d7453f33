/*
 * Swaps an enemy's sprites as its health falls through evenly spaced thresholds and spawns a hit
 * effect at a random diagonal offset.
 */
using UnityEngine;

public class Enemy_Sprite_Script : MonoBehaviour {

	public SpriteRenderer[] Enemy_Sprite;
	public Sprite[] Sprite_Group;
	public float[] Health_Limit_Group;
	int Sprite_num;

	public Enemy_Hpbar_Script Enemy_Hpbar_Script;

	public GameObject EtcHit_Prefab;
	public float EtcHit_Distance;
	Vector3 EtcHit_Vector3;

	void Start () 
	{
		Sprite_num = 0;
		Health_Limit_Group = new float[Sprite_Group.Length];
		for (int i = 0; i < Sprite_Group.Length; i++) 
		{
			// N sprites give thresholds max×(N−i)/(N+1); for 3 sprites and 400 health: 300, 200,
			// 100.
			Health_Limit_Group[i] = Enemy_Hpbar_Script.Health_MaxVal * (Sprite_Group.Length-i)/(Sprite_Group.Length+1);
		}
	}

	public void EneSprite_Change()
	{
		if (EtcHit_Prefab != null) 
		{
			float EtcHit_Vector = Random.Range(EtcHit_Distance * -1 , EtcHit_Distance + 0.1f);
			EtcHit_Vector3 = new	Vector3(EtcHit_Vector , EtcHit_Vector , 0);
			Instantiate(EtcHit_Prefab, transform.position + transform.localRotation * EtcHit_Vector3, transform.rotation);
		}

		if (Sprite_Group.Length != 0) 
		{
			// Starts past thresholds already crossed; each one above current health advances
			// Sprite_num, so the last crossed sprite wins.
			for (int i = 0 + Sprite_num; i < Sprite_Group.Length; i++) 
			{
				if (Enemy_Hpbar_Script.Health_CurrentVal < Health_Limit_Group[i]) 
				{
					Sprite_num++;
					for (int a = 0; a < Enemy_Sprite.Length; a++) 
					{
						Enemy_Sprite[a].sprite = Sprite_Group[i];
					}	
				}

			}
		}
	}
}//class
