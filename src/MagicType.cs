using UnityEngine;

/// <summary>
/// Members start at 1, so the default value 0 names no kind.
/// </summary>
public enum MagicType
{
    MAGIC_ATTACK = 1, //攻击秘法等级
    MAGIC_DEFENSE = 2, //防御秘法等级
    MAGIC_EXP = 3, //秘法经验
}
