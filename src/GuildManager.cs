using UnityEngine;

/// <summary>
/// Guild panel root. A member row fills Detail and asks for the member's troop; the troop reply
/// opens Detail, whose OnEnable builds the hero heads and buttons.
/// </summary>
public class GuildManager : MonoBehaviour
{
    public static GuildManager instance;

    /// <summary>
    /// 成员详情
    /// </summary>
    public GuildMemberDetail Detail;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes opCode)
    {
        if (opCode == Opcodes.LEAGUE_USER_TROOP)
        {
            // Re-activated so an already open detail rebuilds for the new troop.
            Detail.gameObject.SetActive(false);
            Detail.gameObject.SetActive(true);
        }
    }
}
