/*
 * Three values by default numbering: Mission 0, OnlineReward 1, League 2.
 */
using UnityEngine;

public enum MissionEnum
{
    Mission,
    OnlineReward,
    League
}
