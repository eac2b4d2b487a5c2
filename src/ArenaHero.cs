
/// <summary>
/// Holds one hero shown for an arena player: its config, level, star level and seat id.
/// </summary>
public class ArenaHero
{
    public HeroPro mHeroPro;
    public int mHeroLv;
    public int mStarLv;
    public int mSeatId;
}
