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
    RuntimePlatformAndroidPrivezo,
    /// <summary>
    /// RuntimePlatformMax is 8, one past the last platform; add entries above it.
    /// </summary>
    RuntimePlatformMax
}
