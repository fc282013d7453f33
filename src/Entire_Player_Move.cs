/*
 * Moves a player object back and forth between two waypoint objects using horizontal axis or touch
 * input, with acceleration, turn penalties and timed trap effects. Each frame, Update recomputes
 * unit directions toward the forward and backward waypoints and translates along one of them.
 * Speed is the product of a saved movement stat, an acceleration value that Accel_Method steps on
 * a fixed timer, and TrapMove_Speed. The slow, stun and knockback coroutines overwrite
 * TrapMove_Speed and check each other's coroutine handles so that whichever ends last restores the
 * right value. A sharp reversal at high acceleration spawns an effect and raises a shared
 * detection flag that Miss_DelayTime clears after a saved delay.
 */
using UnityEngine;
using System.Collections;


public class Entire_Player_Move : MonoBehaviour {

    /// <summary>
    /// Start_WayPont overwrites these for any matching stage. When a waypoint is null, its
    /// direction becomes zero and input toward it moves nothing.
    /// </summary>
    public GameObject Path_Advance;
    public GameObject Path_Backward;

    /// <summary>
    /// Unit vectors from the current position toward each waypoint, refreshed every frame before
    /// input is read.
    /// </summary>
    private Vector3 RightMove_Vector3;
    private Vector3 LeftMove_Vector3;

    /// <summary>
    /// Static, so every instance shares one value. It ends up from -1 to 1 from the axis, or
    /// exactly -1, 0 or 1 from touch.
    /// </summary>
    public static float Tocuh_KeyIn;
    /// <summary>
    /// Screen.width is an int, so the halving truncates before the float conversion; for example,
    /// 1081 gives 540.
    /// </summary>
    private float HalfWidth;

    private float LoadMove_Speed;
    [HideInInspector]
    public float TrapMove_Speed;

    /// <summary>
    /// The level time before which Accel_Method will not step again. Steps come at most once per
    /// Accel_Rate seconds, and by Accel_Plus each.
    /// </summary>
    private float Accel_Time;
    private float Accel_Rate = 0.01f;
    private float Accel_Plus = 0.05f;
    private float Accel_Limit;
    /// <summary>
    /// Kept from -0.5 to 1. Negative values make the player drift briefly opposite to the pressed
    /// direction.
    /// </summary>
    private float Accel_Val;

    /// <summary>
    /// These record that a direction has been used since the last reset; both being true signals a
    /// turn.
    /// </summary>
    private bool Left_Bool;
    private bool Right_Bool;

    public GameObject Player_Colider;
    public GameObject Accel_RightAni;
    /// <summary>
    /// Spawn offsets for the turn effect, rotated by the collider's local rotation before they are
    /// added to the position.
    /// </summary>
    private Vector3 Accel_RightVector3 = new Vector3(-0.3f, 0.1f, 0);
    public GameObject Accel_LeftAni;
    private Vector3 Accel_LeftVector3 = new Vector3(0.3f, 0.1f, 0);

    public _Stage Enum_Stage;

    /// <summary>
    /// Seconds the detection flag stays raised after a hard turn; 0 means the flag is never raised.
    /// </summary>
    private float Detection_Index;


    /// <summary>
    /// These hold the curse target and its accumulating rotation, shared between Curse_DelayTime
    /// and Invoke_Curse.
    /// </summary>
    private GameObject Temp_GameObj;
    private Vector3 Temp_Vector3;
    private Quaternion Temp_Quaternion;
    private Coroutine Slow_Coroutine;
    private Coroutine Stun_Coroutine;
    private Coroutine Curse_Coroutine;
    private Coroutine Miss_Coroutine;
    /// <summary>
    /// These hold the effect prefabs while a stun has nulled the live fields.
    /// </summary>
    private GameObject Temp_Accel_LeftAni;
    private GameObject Temp_Accel_RightAni;

    //-Animation State
    public Animator Player_Ani;


    //-Player Sprite LookAt
    public SpriteRenderer Left_SpriteRenderer;
    public SpriteRenderer Right_SpriteRenderer;



    void Start() {
        // The saved value is in hundredths. For example, 150 gives 1.5, and anything from 240 up
        // is capped at 2.4. A missing key reads as 0, and the player then cannot move under input.
        LoadMove_Speed = PlayerPrefs.GetInt("KillBoss2_Value_Movement") * 0.01f;
        if (LoadMove_Speed >= 2.4f) {
            LoadMove_Speed = 2.4f;
        }
        // Stored in tenths of a second; for example, 15 gives a 1.5 s detection window.
        Detection_Index = PlayerPrefs.GetInt("Detection Value") * 0.1f;
        HalfWidth = Screen.width / 2;
        Accel_Time = 0;
        TrapMove_Speed = 1;
        Start_WayPont();
    }


    void Update() {
        // Directions are recomputed first so this frame's movement aims from where the player is
        // now.
        Path_Advance_Cacul();
        Path_Backward_Cacul();

        // The axis value is read first, and a touch below overrides it.
        Tocuh_KeyIn = Input.GetAxis("Horizontal");
        if (Input.touchCount > 0) {
            // Only the first touch counts. A touch exactly on HalfWidth, or a Canceled phase,
            // leaves the axis value in place.
            if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary) {
                Vector3 Temp_Touch = Input.GetTouch(0).position;
                if (Temp_Touch.x < HalfWidth) {
                    Tocuh_KeyIn = -1;
                }
                if (Temp_Touch.x > HalfWidth) {
                    Tocuh_KeyIn = 1;
                }
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                Tocuh_KeyIn = 0;
            }
        }


        // An alpha of 160/255 dims the sprite for the side the player is not facing.
        if (Tocuh_KeyIn > 0) {
            Right_Bool = true;
            Accel_Method("Run");
            Player_Ani.SetBool("Player_Base_Stop", false);
            Player_Ani.SetBool("Player_Base_Move", true);
            Left_SpriteRenderer.color = hexColor(255f, 255f, 255f, 160f);
            Right_SpriteRenderer.color = hexColor(255f, 255f, 255f, 255f);
            // Example: a stat of 1.5, Accel_Val 1 and TrapMove_Speed 1 move 1.5 units per second.
            // Right after a turn penalty (-0.5) the same line moves the player backward until
            // Accel_Val climbs above 0.
            transform.Translate(RightMove_Vector3 * LoadMove_Speed * Accel_Val * TrapMove_Speed * Time.deltaTime);
        }
        else if (Tocuh_KeyIn < 0) {
            Left_Bool = true;
            Accel_Method("Run");
            Player_Ani.SetBool("Player_Base_Stop", false);
            Player_Ani.SetBool("Player_Base_Move", true);
            Left_SpriteRenderer.color = hexColor(255f, 255f, 255f, 255f);
            Right_SpriteRenderer.color = hexColor(255f, 255f, 255f, 160f);
            transform.Translate(LeftMove_Vector3 * LoadMove_Speed * Accel_Val * TrapMove_Speed * Time.deltaTime);
        }
        else if (Tocuh_KeyIn == 0) {
            Accel_Method("Stop");
            Player_Ani.SetBool("Player_Base_Move", false);
            Player_Ani.SetBool("Player_Base_Stop", true);
            Left_SpriteRenderer.color = hexColor(255f, 255f, 255f, 160f);
            Right_SpriteRenderer.color = hexColor(255f, 255f, 255f, 160f);
            // The -0.3f equality holds because Accel_Method clamps to exactly that literal. From
            // 1, nine steps of -0.15 reach the floor.
            if (Right_Bool == true && Accel_Val != -0.3f) {
                transform.Translate(RightMove_Vector3 * 1.5f * Accel_Val * Time.deltaTime);
            }
            else if (Left_Bool == true && Accel_Val != -0.3f) {
                transform.Translate(LeftMove_Vector3 * 1.5f * Accel_Val * Time.deltaTime);
            }
        }
    }


    //---------------------------------------------------------------------------------------------------


    public void Start_WayPont() {
        // Each stage puts the player on waypoint N and aims at two neighbours; Stage_9 uses the
        // Ene_ set. If a named object is absent, Find returns null and the position line throws.
        // An unlisted stage leaves the position and waypoints unchanged.
        if (Enum_Stage == _Stage.Stage_0) {
            gameObject.transform.position = GameObject.Find("Our_ObjPath_11").transform.position;
            Path_Advance = GameObject.Find("Our_ObjPath_12");
            Path_Backward = GameObject.Find("Our_ObjPath_10");
        }
        if (Enum_Stage == _Stage.Stage_1) {
            gameObject.transform.position = GameObject.Find("Our_ObjPath_16").transform.position;
            Path_Advance = GameObject.Find("Our_ObjPath_17");
            Path_Backward = GameObject.Find("Our_ObjPath_18");
        }
        if (Enum_Stage == _Stage.Stage_2) {
            gameObject.transform.position = GameObject.Find("Our_ObjPath_10").transform.position;
            Path_Advance = GameObject.Find("Our_ObjPath_11");
            Path_Backward = GameObject.Find("Our_ObjPath_9");
        }
        if (Enum_Stage == _Stage.Stage_3) {
            gameObject.transform.position = GameObject.Find("Our_ObjPath_6").transform.position;
            Path_Advance = GameObject.Find("Our_ObjPath_7");
            Path_Backward = GameObject.Find("Our_ObjPath_5");
        }
        if (Enum_Stage == _Stage.Stage_4) {
            gameObject.transform.position = GameObject.Find("Our_ObjPath_10").transform.position;
            Path_Advance = GameObject.Find("Our_ObjPath_11");
            Path_Backward = GameObject.Find("Our_ObjPath_9");
        }
        if (Enum_Stage == _Stage.Stage_5) {
            gameObject.transform.position = GameObject.Find("Our_ObjPath_11").transform.position;
            Path_Advance = GameObject.Find("Our_ObjPath_12");
            Path_Backward = GameObject.Find("Our_ObjPath_10");
        }
        if (Enum_Stage == _Stage.Stage_6) {
            gameObject.transform.position = GameObject.Find("Our_ObjPath_15").transform.position;
            Path_Advance = GameObject.Find("Our_ObjPath_16");
            Path_Backward = GameObject.Find("Our_ObjPath_14");
        }
        if (Enum_Stage == _Stage.Stage_7) {
            gameObject.transform.position = GameObject.Find("Our_ObjPath_6").transform.position;
            Path_Advance = GameObject.Find("Our_ObjPath_7");
            Path_Backward = GameObject.Find("Our_ObjPath_5");
        }
        if (Enum_Stage == _Stage.Stage_8) {
            gameObject.transform.position = GameObject.Find("Our_ObjPath_9").transform.position;
            Path_Advance = GameObject.Find("Our_ObjPath_10");
            Path_Backward = GameObject.Find("Our_ObjPath_8");
        }
        if (Enum_Stage == _Stage.Stage_9) {
            gameObject.transform.position = GameObject.Find("Ene_ObjPath_15").transform.position;
            Path_Advance = GameObject.Find("Ene_ObjPath_16");
            Path_Backward = GameObject.Find("Ene_ObjPath_14");
        }
        if (Enum_Stage == _Stage.Stage_10) {
            gameObject.transform.position = GameObject.Find("Our_ObjPath_17").transform.position;
            Path_Advance = GameObject.Find("Our_ObjPath_18");
            Path_Backward = GameObject.Find("Our_ObjPath_16");
        }
        if (Enum_Stage == _Stage.Stage_11) {
            gameObject.transform.position = GameObject.Find("Our_ObjPath_13").transform.position;
            Path_Advance = GameObject.Find("Our_ObjPath_14");
            Path_Backward = GameObject.Find("Our_ObjPath_11");
        }
        if (Enum_Stage == _Stage.Stage_12) {
            gameObject.transform.position = GameObject.Find("Our_ObjPath_10").transform.position;
            Path_Advance = GameObject.Find("Our_ObjPath_11");
            Path_Backward = GameObject.Find("Our_ObjPath_9");
        }
        if (Enum_Stage == _Stage.Stage_13) {
            gameObject.transform.position = GameObject.Find("Our_ObjPath_8").transform.position;
            Path_Advance = GameObject.Find("Our_ObjPath_9");
            Path_Backward = GameObject.Find("Our_ObjPath_7");
        }
        if (Enum_Stage == _Stage.Stage_14) {
            gameObject.transform.position = GameObject.Find("Our_ObjPath_13").transform.position;
            Path_Advance = GameObject.Find("Our_ObjPath_14");
            Path_Backward = GameObject.Find("Our_ObjPath_12");
        }
        if (Enum_Stage == _Stage.Stage_15) {
            gameObject.transform.position = GameObject.Find("Our_ObjPath_7").transform.position;
            Path_Advance = GameObject.Find("Our_ObjPath_8");
            Path_Backward = GameObject.Find("Our_ObjPath_6");
        }
        if (Enum_Stage == _Stage.Stage_16) {
            gameObject.transform.position = GameObject.Find("Our_ObjPath_10").transform.position;
            Path_Advance = GameObject.Find("Our_ObjPath_11");
            Path_Backward = GameObject.Find("Our_ObjPath_9");
        }
        if (Enum_Stage == _Stage.Stage_17) {
            gameObject.transform.position = GameObject.Find("Our_ObjPath_23").transform.position;
            Path_Advance = GameObject.Find("Our_ObjPath_24");
            Path_Backward = GameObject.Find("Our_ObjPath_22");
        }
        if (Enum_Stage == _Stage.Stage_18) {
            gameObject.transform.position = GameObject.Find("Our_ObjPath_22").transform.position;
            Path_Advance = GameObject.Find("Our_ObjPath_23");
            Path_Backward = GameObject.Find("Our_ObjPath_21");
        }
    }



    /// <summary>
    /// Normalize returns the zero vector when the player sits exactly on the waypoint, so no NaN
    /// reaches Translate.
    /// </summary>
    public void Path_Advance_Cacul() {
        if (Path_Advance != null) {
            RightMove_Vector3 = Vector3.Normalize(Path_Advance.transform.position - transform.position);
        }
        else if (Path_Advance == null) {
            RightMove_Vector3 = Vector3.zero;
        }
    }


    public void Path_Backward_Cacul() {
        if (Path_Backward != null) {
            LeftMove_Vector3 = Vector3.Normalize(Path_Backward.transform.position - transform.position);
        }
        else if (Path_Backward == null) {
            LeftMove_Vector3 = Vector3.zero;
        }
    }


    /// <summary>
    /// Called once per frame from Update, but it steps only when the timer has passed. Below 100
    /// fps that is one step per frame; for example, at 60 fps, going from 0 to 1 takes 20 frames.
    /// </summary>
    private void Accel_Method(string Move_Type) {
        if (Accel_Time < Time.timeSinceLevelLoad) {
            Accel_Time = Time.timeSinceLevelLoad + Accel_Rate;
            // Both flags set means the player reversed direction. Above 0.2 the reversal costs a
            // penalty, above 0.8 it also spawns the effect, and at or below 0.2 it only clears the
            // flags.
            if (Right_Bool == true && Left_Bool == true) {
                if (Tocuh_KeyIn > 0 && Accel_Val > 0.2f) {
                    if (Accel_Val > 0.8f) {
                        // The prefab swaps with the sign of the world y, while the offset stays
                        // the one for this turn direction.
                        if (gameObject.transform.position.y <= 0) {
                            if (Accel_RightAni != null) {
                                Instantiate(Accel_RightAni, transform.position + Player_Colider.transform.localRotation * Accel_RightVector3, transform.rotation);
                            }
                        }
                        else if (gameObject.transform.position.y > 0) {
                            if (Accel_LeftAni != null) {
                                Instantiate(Accel_LeftAni, transform.position + Player_Colider.transform.localRotation * Accel_RightVector3, transform.rotation);
                            }
                        }
                        if (Detection_Index != 0) {
                            Player_Hpbar_Script.Detection_bool = true;
                        }
                        // A new hard turn restarts the timer, so an earlier one cannot cut its
                        // window short.
                        if (Miss_Coroutine != null) StopCoroutine(Miss_Coroutine);
                        Miss_Coroutine = StartCoroutine(Miss_DelayTime());
                    }
                    Right_Bool = false;
                    Left_Bool = false;
                    // Restarting from -0.5 means 14 steps before Accel_Val passes 0.2 again, so
                    // rapid back-and-forth stays penalised.
                    Accel_Val = -0.5f;
                }
                else if (Tocuh_KeyIn < 0 && Accel_Val > 0.2f) {
                    if (Accel_Val > 0.8f) {
                        if (gameObject.transform.position.y <= 0) {
                            if (Accel_LeftAni != null) {
                                Instantiate(Accel_LeftAni, transform.position + Player_Colider.transform.localRotation * Accel_LeftVector3, transform.rotation);
                            }
                        }
                        else if (gameObject.transform.position.y > 0) {
                            if (Accel_RightAni != null) {
                                Instantiate(Accel_RightAni, transform.position + Player_Colider.transform.localRotation * Accel_LeftVector3, transform.rotation);
                            }
                        }
                        if (Detection_Index != 0) {
                            Player_Hpbar_Script.Detection_bool = true;
                        }
                        if (Miss_Coroutine != null) StopCoroutine(Miss_Coroutine);
                        Miss_Coroutine = StartCoroutine(Miss_DelayTime());
                    }
                    Right_Bool = false;
                    Left_Bool = false;
                    Accel_Val = -0.5f;
                }
                else {
                    Right_Bool = false;
                    Left_Bool = false;
                }
            }

            // Once Accel_Val is exactly 1, the block still runs; the +0.05 overshoot is clamped
            // back to 1.
            if (Accel_Val <= 1) {
                if (Move_Type == "Run") {
                    Accel_Val += Accel_Plus;
                }
                else if (Move_Type == "Stop") {
                    // Decay is three times the climb, 0.15 per step.
                    Accel_Val -= Accel_Plus * 3;
                    // Clearing both flags here ends the coast in Update and keeps the next key
                    // press from counting as a turn.
                    if (Accel_Val < -0.3f) {
                        Accel_Val = -0.3f;
                        Right_Bool = false;
                        Left_Bool = false;
                    }

                }

                if (Accel_Val > 1) {
                    Accel_Val = 1;
                }
                else if (Accel_Val < -0.5f) {
                    Accel_Val = -0.5f;
                }
            }
        }
    }


    /// <summary>
    /// This clears the static flag on Player_Hpbar_Script, not an instance field. Accel_Method
    /// stops any earlier run before starting this one.
    /// </summary>
    IEnumerator Miss_DelayTime() {
        yield return new WaitForSeconds(Detection_Index);
        Player_Hpbar_Script.Detection_bool = false;
    }

    /// <summary>
    /// This sets only animator bools. Update rewrites them every frame, so they hold only while
    /// Update is not running.
    /// </summary>
    public void Tutorial_PlayerStop() {
        Player_Ani.SetBool("Player_Base_Move", false);
        Player_Ani.SetBool("Player_Base_Stop", true);
    }


    /// <summary>
    /// The Vector4 converts implicitly to Color. Channels are given as 0–255 and scaled to 0–1; for
    /// example, 160 becomes about 0.63.
    /// </summary>
    Vector4 hexColor(float r, float g, float b, float a) {
        return new Vector4(r / 255f, g / 255f, b / 255f, a / 255f);
    }


    //---------------------------------------------------------------------------------------------------


    public void Slow_Method(float Temp_float) {
        // A repeat call restarts the full duration rather than adding to it. The new coroutine
        // sets the speed again before its first yield.
        if (Slow_Coroutine != null) {
            TrapMove_Speed = 0.2f;
            StopCoroutine(Slow_Coroutine);
        }
        Slow_Coroutine = StartCoroutine(Slow_DelayTime(Temp_float));
    }

    /// <summary>
    /// This runs synchronously inside StartCoroutine up to the yield, so the speed changes
    /// immediately.
    /// </summary>
    IEnumerator Slow_DelayTime(float Temp_float) {
        // A stun that is still running keeps the player still.
        TrapMove_Speed = (Stun_Coroutine != null) ? 0 : 0.2f;
        yield return new WaitForSeconds(Temp_float);
        TrapMove_Speed = (Stun_Coroutine != null) ? 0 : 1;
        // Clearing the handle tells the stun and knockback restores that no slow is active.
        Slow_Coroutine = null;
    }


    public void Stun_Method(float Temp_float) {
        // Stopping a running stun skips its restore step, so the effect prefabs it held aside are
        // put back here and the new coroutine is the one that restores scripts and barrier.
        if (Stun_Coroutine != null) {
           TrapMove_Speed = 0;
            StopCoroutine(Stun_Coroutine);
            Accel_LeftAni = Temp_Accel_LeftAni;
            Accel_RightAni = Temp_Accel_RightAni;
        }
        Stun_Coroutine = StartCoroutine(Stun_DelayTime(Temp_float));
    }

    IEnumerator Stun_DelayTime(float Temp_float) {
        // Each lookup requires a child named "Player_Colider" with these components; otherwise the
        // later member access throws. The locals shadow the type names, so Barrier_Bool below is
        // set on this instance.
        Player_AttackTable_Script Player_AttackTable_Script = gameObject.transform.FindChild("Player_Colider").gameObject.GetComponent<Player_AttackTable_Script>();
        Entire_AutoLook Entire_AutoLook = gameObject.transform.FindChild("Player_Colider").gameObject.GetComponent<Entire_AutoLook>();
        Player_Hpbar_Script Player_Hpbar_Script = gameObject.transform.FindChild("Player_Colider").gameObject.GetComponent<Player_Hpbar_Script>();

        Player_Ani.SetBool("Player_Base_Stop", false);
        Player_Ani.SetBool("Player_Base_Move", false);
        Player_Ani.SetBool("Player_Stun_Start", true);
        TrapMove_Speed = 0;
        Player_AttackTable_Script.enabled = false;
        Entire_AutoLook.enabled = false;
        Player_Hpbar_Script.Barrier_Bool = false;
        // With the live prefab fields null, the null checks in Accel_Method skip the turn effects
        // during a stun.
        Temp_Accel_LeftAni = Accel_LeftAni;
        Accel_LeftAni = null;
        Temp_Accel_RightAni = Accel_RightAni;
        Accel_RightAni = null;
        yield return new WaitForSeconds(Temp_float);
        Accel_LeftAni = Temp_Accel_LeftAni;
        Accel_RightAni = Temp_Accel_RightAni;
        Player_Ani.SetBool("Player_Stun_End", true);
        // A slow that is still running keeps its 0.2 instead of the stun restoring full speed.
        TrapMove_Speed = (Slow_Coroutine != null) ? 0.2f : 1;
        Player_AttackTable_Script.enabled = true;
        Entire_AutoLook.enabled = true;
        // The barrier is set to true on exit regardless of its value before the stun.
        Player_Hpbar_Script.Barrier_Bool = true;
        Stun_Coroutine = null;
    }



    /// <summary>
    /// A repeat call restarts the timer. The stopped coroutine skips its re-enable, but the new one
    /// re-enables Entire_AutoLook when it ends.
    /// </summary>
    public void Curse_Method(float Temp_float) {
        if (Curse_Coroutine != null) {
            StopCoroutine(Curse_Coroutine);
        }
        Curse_Coroutine = StartCoroutine(Curse_DelayTime(Temp_float));
    }

    IEnumerator Curse_DelayTime(float Temp_float) {
        // These are stored in fields because Invoke_Curse takes no arguments.
        Temp_GameObj = gameObject.transform.FindChild("Player_Colider").gameObject;
        Entire_AutoLook Entire_AutoLook = Temp_GameObj.GetComponent<Entire_AutoLook>();
        Entire_AutoLook.enabled = false;

        Temp_Vector3 = new Vector3(0, 0, 1);
        Temp_Quaternion = Temp_GameObj.transform.rotation;
        // CancelInvoke with no name cancels every pending invoke on this component, which here
        // means a previous curse spin.
        CancelInvoke();
        // Each call adds one degree of z rotation to the captured rotation, keeping its x and y.
        InvokeRepeating("Invoke_Curse", 0f, 0.01f);
        yield return new WaitForSeconds(Temp_float);
        CancelInvoke("Invoke_Curse");
        Entire_AutoLook.enabled = true;
        Curse_Coroutine = null;
    }

    void Invoke_Curse() {
        // This works only because Temp_Quaternion is a field. The modified copy is written back
        // through the property setter.
        Temp_Quaternion.eulerAngles += Temp_Vector3;
        Temp_GameObj.transform.rotation = Temp_Quaternion;
    }


    /// <summary>
    /// No handle is kept, so overlapping knockbacks each restore the speed when their own 0.2 s
    /// ends.
    /// </summary>
    public void Elasticity_Method() {
        StartCoroutine(Elasticity_DelayTime());
    }

    IEnumerator Elasticity_DelayTime() {
        // The negative multiplier pushes the player opposite to the held direction at double
        // speed, scaled by Accel_Val as it climbs back from 0. The coast branch in Update ignores
        // TrapMove_Speed, so with no input there is no push.
        TrapMove_Speed = -2;
        Accel_Val = 0;
        yield return new WaitForSeconds(0.2f);
        // Stun takes priority over slow, and slow over normal speed.
        TrapMove_Speed = (Stun_Coroutine != null) ? 0 : (Slow_Coroutine != null) ? 0.2f : 1;
    }


}
