/// <summary>
/// Wraps a single ChatMsg in its own message object.
/// </summary>
public class AddOneMsg {
    public ChatMsg chatMsg;
}
