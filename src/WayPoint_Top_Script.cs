using UnityEngine;

/// <summary>
/// Sits on "Path_Obj_Group" and holds the path tiles by number, as the scene lays them out.
/// </summary>
public class WayPoint_Top_Script : MonoBehaviour
{
    public GameObject[] Move_Tile_Num;
}
