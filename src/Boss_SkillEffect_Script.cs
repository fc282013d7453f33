/*
 * Keeps an effect object on a target, offset by Move_Vector3 in the target's own frame, and
 * destroys it after Sustainment_Time seconds unless that is zero.
 */
using UnityEngine;
using System.Collections;

public class Boss_SkillEffect_Script : MonoBehaviour 
{
	[HideInInspector] public Transform	Target_Trans;
	[HideInInspector] public float 		Sustainment_Time;
	public Vector3						Move_Vector3;
	
	
	void Start () {
		if(Sustainment_Time != 0) {
			StartCoroutine(SustainmentTime(Sustainment_Time));
		}
	}
	
	void Update () {
		// Rotating the offset by the target's rotation keeps it fixed relative to the way the
		// target faces.
		transform.position	=	Target_Trans.transform.position 	+	 Target_Trans.transform.rotation * Move_Vector3;
		transform.rotation	=	Target_Trans.transform.rotation;
	}

	
	
	IEnumerator SustainmentTime(float Temp_Float) {
		yield return new WaitForSeconds(Temp_Float);
		Destroy(gameObject);
	}
}
