using UnityEngine;

/// <summary>
/// A path tile (or a bridge that carries the player) and its neighbours; the player standing on it
/// takes them as its own, so a link that a bridge or a trap changes takes effect.
/// </summary>
public class WayPoint_Serve_Script : MonoBehaviour
{
    public GameObject Path_Advance;
    public GameObject Path_Backward;

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Entire_Player_Move Entire_Player_Move = other.gameObject.GetComponent<Entire_Player_Move>();
            Entire_Player_Move.Path_Advance = Path_Advance;
            Entire_Player_Move.Path_Backward = Path_Backward;
        }
    }
}
