/*
 * Three states numbered 0 to 2; HasNot, being 0, is the default value.
 */
using UnityEngine;

public enum MonthCardStatusEnum
{
    MonthCardStatusEnumHasNot,
    MonthCardStatusEnumCanGetReward,
    MonthCardStatusEnumHasGetReward
}
