/*
 * Values are set explicitly from 1 to 5, so the default value 0 names no member.
 */
using UnityEngine;

public enum NumPriceProTypeEnum
{
    NumPriceProTypeEnumTeamBattleAtkNum = 1,   //可攻击次数
    NumPriceProTypeEnumMuscle = 2,   //可重置体力
    NumPriceProTypeEnumFate = 3,     //可重置次数
    NumPriceProTypeEnumPracticeBuyRefreshNum = 4,   //演武刷新次数
    NumPriceProTypeEnumFairArenaNum = 5,  //比武挑战次数

}
