using System.IO;
using System.Collections.Generic;

/// <summary>
/// One seat of a troop.
/// </summary>
public class TroopSeatData
{
    public int tSeatId;
    public HeroPro mHeroPro;
    public int tLv;
    public int tBattleEffect;
}

/// <summary>
/// Troops by seat id: the player's own and the one of the player last inspected (with that player's head).
/// </summary>
public class TroopBattleManager
{
    public Dictionary<int, TroopSeatData> mTroopSeatDataList = new Dictionary<int, TroopSeatData>();
    public ICard mEnemyImg;
    public Dictionary<int, TroopSeatData> mEnemyTroopSeatDataList = new Dictionary<int, TroopSeatData>();

    /* total battle power of one side */
    public int GetSumBattleEffect(bool isSelf)
    {
        int sum = 0;
        foreach (TroopSeatData seat in (isSelf ? mTroopSeatDataList : mEnemyTroopSeatDataList).Values)
        {
            sum += seat.tBattleEffect;
        }
        return sum;
    }

    /// <summary>
    /// The inspected player: head hero id, then a count and (seat id, hero id, level, battle power) per seat.
    /// The seats replace the previous player's.
    /// </summary>
    public void InitEnemyTroop(BinaryReader br)
    {
        DownLoadDataManger downLoadDataManager = Singleton<UserDataManager>.Instance.downLoadDataManager;
        int headHeroProId = br.ReadInt32();
        mEnemyImg = downLoadDataManager.GetHeroPro(headHeroProId);
        if (mEnemyImg == null)
        {
            Debuger.LogError("InitEnemyTroop head heroPro not found, heroProId = " + headHeroProId);
        }

        mEnemyTroopSeatDataList.Clear();
        int dataLength = br.ReadInt32();
        for (int i = 0; i < dataLength; i++)
        {
            TroopSeatData seat = new TroopSeatData();
            seat.tSeatId = br.ReadInt32();
            seat.mHeroPro = downLoadDataManager.GetHeroPro(br.ReadInt32());
            seat.tLv = br.ReadInt32();
            seat.tBattleEffect = br.ReadInt32();
            mEnemyTroopSeatDataList[seat.tSeatId] = seat;
        }
    }
}
