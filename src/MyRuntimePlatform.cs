using UnityEngine;

/// <summary>
///  构建游戏对应的平台类型
/// </summary>
public enum MyRuntimePlatform
{
    RuntimePlatformBase,
    RuntimePlatformIos,
    RuntimePlatformAndroid,
    RuntimePlatformAndroidYzzg,
    RuntimePlatformAndroidZgxc,
    RuntimePlatformAndroidZgxcTgjq,
    RuntimePlatformAndroidZgfy,
    /// <summary>
    /// RuntimePlatformMax is 7, one past the last platform; add entries above it.
    /// </summary>
    RuntimePlatformMax
}
