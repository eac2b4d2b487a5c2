/// <summary>
/// Pop-up prefabs: the name with its first '_' as '/' is the path under Resources/PopView.
/// </summary>
public enum PopViewEnum
{
    Lobby_BuyEnsurePanel,
    Lobby_FairArenaEnterPanel,
    Lobby_FairArenaLineUpPanel,
    Lobby_FairArenaPanel,
    Lobby_FairArenaRankPanel,
    Lobby_FairArenaReportPanel,
    Lobby_FairArenaStorePanel,
    Lobby_FairRewardPanel,
    Lobby_HeroInfromation,
    Lobby_MutiFightingInPanel
}
