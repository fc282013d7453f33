using UnityEngine;

/// <summary>
/// The combo: every strike that hits counts one, and every ten hits add one to each strike's damage.
/// </summary>
public class PlayEtc_Pot_Com_Ski_Script : MonoBehaviour
{
	static public int Combo_Number;
	static public int Combo_AddDamage;

	void Start()
	{
		Combo_Number = 0;
		Combo_AddDamage = 0;
	}

	void Update()
	{
		Combo_AddDamage = Combo_Number / 10;
	}
}
