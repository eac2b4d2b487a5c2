
/// <summary>
/// 竞技场兑换所需消息
/// </summary>
public class ArenaExchangeMsg {
    /// <summary>
    /// Null when the server sent a gem id that is missing from the gem config.
    /// </summary>
    public GemPro mGemPro;
}
