// A stand-in for the advertising part, which is not in this code: it keeps only the flag for the
// bonus that a watched advertisement grants. Nothing here turns it on; only a test's own call does.
using UnityEngine;

public class Main_UnityAds : MonoBehaviour
{
	static public bool UnityAds_Effect;
}
