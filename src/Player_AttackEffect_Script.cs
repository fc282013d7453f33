/*
 * Destroys its own GameObject once Attack_Rate_Val seconds of level time have passed since Start.
 */
using UnityEngine;

public class Player_AttackEffect_Script : MonoBehaviour
{	
	private float Attack_Rate_Time;		
	public  float Attack_Rate_Val;

	void Start()
	{				
		Attack_Rate_Time = Time.timeSinceLevelLoad + Attack_Rate_Val;	
	}
	
	void Update()
	{
		if(Attack_Rate_Time < Time.timeSinceLevelLoad)
		{
			Destroy(this.gameObject);
		}		
	}
}
