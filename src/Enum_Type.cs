// The kinds that the scripts choose by in the Inspector; the first of each is what a fresh object gets.

public enum _Look { None, Trace }

public enum _Unit { Hero, Boss, Monster, Etc_Ene }

public enum _Stage {
	Stage_0, Stage_1, Stage_2, Stage_3, Stage_4, Stage_5, Stage_6, Stage_7, Stage_8, Stage_9,
	Stage_10, Stage_11, Stage_12, Stage_13, Stage_14, Stage_15, Stage_16, Stage_17, Stage_18
}

public enum _Trap { Slow, Thorn, Bridge, Smog }

public enum _WeaponType { Type_Sword, Type_Spear, Type_Ax }

public enum _PlayerAttack_Type { Sword, Spear, Ax, Skill_No6 }

public enum _Skill_Target { None, Player }

public enum _Skill_Move { Base, Diagonal, Rotation, Guided, Stop }

public enum _Skill_Speed { Normal, Accelation, Resistance }

public enum _Skill_Destory { Base, Nothing_Time, Base_Time, Position, Player_Crash, Stay, Player_Crash_Time, Prefab_Crash_Time }

public enum _Skill_Create { None, Base, Boss6_3, Boss6_5, Boss7_2, Boss9_6, Boss11_4, Boss14_2, Boss14_4, Boss15_4, Boss16_2 }

public enum _Skill_ImpactLink { None, Stun, Slow, Continue, Dark, Curse }
