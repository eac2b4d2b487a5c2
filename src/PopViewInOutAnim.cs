/// <summary>
/// Direction a pop-up slides in or out.
/// </summary>
public enum PopViewInOutAnim
{
    UpToDown,
    DownToUp
}
