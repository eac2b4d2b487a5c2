/*
 * Keeps the player's system mail in three groups: table mails tied to downloaded mail rows, GM
 * mails with server text, and GM custom-reward mails whose rows are built from the packet. Init
 * methods rebuild each group from server packets. SystemMailOpen marks a mail open and asks the
 * server to claim or remove it. The server's reply is handled by SystemMailGetReward,
 * SystemGmRemove or SystemCustomRewardMailRemove, which drop the mail and record its key in
 * mSystemMailGetRewardMsg. Unread counts and badge strings are derived from the three groups and
 * from the general mail manager.
 */
using System;
using System.Text;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class SystemMail
{
    /// <summary>
    /// For table mails this is the table row id; for custom-reward mails it equals tTime.
    /// </summary>
    public int tSystemMailProId = 0;
    /// <summary>
    /// 1 once opened; SystemMailOpen sets it before sending.
    /// </summary>
    public int tIsOpen = 0;
    public RuleRewardPro mRuleRewardPro;
    public int tValue = 0;
    public SystemMailPro mSystemMailPro;
    /// <summary>
    /// Identifies GM and custom-reward mails in open and remove packets.
    /// </summary>
    public int tTime = 0;
    public bool mIsGm = false;
    public string tDescFromServer = string.Empty;
	public bool mIsCustomReward = false;

    /// <summary>
    /// Row 101 formats its text with tValue. GM mails then replace the text with the server's
    /// description when it is non-empty, otherwise with the row's unformatted text.
    /// </summary>
    public string GetDesc()
    {
        string desc = mSystemMailPro.tDesc;
        if (tSystemMailProId == 101)
        {
            desc = string.Format(desc, tValue);
        }
        if (mIsGm)
        {
            if (string.Empty != tDescFromServer)
            {
                desc = tDescFromServer;
            }
            else
            {
                desc = mSystemMailPro.tDesc;
            }
        }
        return desc;
    }

    public List<RewardGoodPro> GetRewardGoodProList()
    {
        // Row 101 takes its rewards from the rule-reward row, or an empty list when none was
        // attached; other mails use the mail row's list.
        if (tSystemMailProId == 101)
        {
            List<RewardGoodPro> rewardPros = new List<RewardGoodPro>();
            if (mRuleRewardPro != null)
            {
                return mRuleRewardPro.mRewardGoodProList;
            }
            return rewardPros;
        }
        return mSystemMailPro.mRewardGoodProList;
    }
}

public class SystemMailGetRewardMsg
{
    public int mDeleteMailId = 0;
}

public class SystemMailManager
{
    public Dictionary<int, SystemMail> mSystemMailList = new Dictionary<int, SystemMail>();
    public SystemMailGetRewardMsg mSystemMailGetRewardMsg = new SystemMailGetRewardMsg();
    public List<SystemMail> mGmSystemMailList = new List<SystemMail>();
    public List<SystemMail> mGmRewardList = new List<SystemMail>();

    /// <summary>
    /// These mails get mIsCustomReward, which routes them to the custom-reward remove opcode in
    /// SystemMailOpen.
    /// </summary>
    public void InitGmRewardList(BinaryReader br)
    {
        mGmRewardList.Clear();
        int sysCount = br.ReadInt32();
        for (int i = 0; i < sysCount; i++)
        {
            SystemMailPro systemMailPro = new SystemMailPro();
            SystemMail systemMail = new SystemMail();
            systemMailPro.tId = br.ReadInt32();
            // The mail's time doubles as its row id and later as its key in the shared mail table.
            systemMail.tTime = systemMailPro.tId;
            systemMail.tIsOpen = br.ReadInt32();
            systemMailPro.tTitle = Singleton<PacketManager>.Instance.GetString(br);
            systemMailPro.tDesc = Singleton<PacketManager>.Instance.GetString(br);
            systemMail.mIsGm = true;
			systemMail.mIsCustomReward = true;


            int rewardNum = br.ReadInt32();
            for (int j = 0; j < rewardNum; ++j)
            {
                /* 对应奖励表类型 */
                TableType tableType = (TableType)br.ReadInt32();

                /* ID */
                int tableId = br.ReadInt32();

                /* 个数 */
                int num = br.ReadInt32();

                /* 星级 */
                int starLv = br.ReadInt32();

                /* 创建奖励数据 */
                RewardGoodPro rewardGoodsPro = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(tableType, tableId, num, true);
                // Rewards the table cannot create are logged and skipped; all four ints were
                // already read, so the next reward still starts in the right place.
                if (null == rewardGoodsPro)
                {
                    Debug.LogError("InitGmRewardList rewardGoodsPro not found");
                    continue;
                }
                rewardGoodsPro.tStarLv = starLv;
                systemMailPro.mRewardGoodProList.Add(rewardGoodsPro);
            }

            systemMail.tSystemMailProId = systemMail.tTime;
            systemMail.mSystemMailPro = systemMailPro;
            // Stores the built row in the downloaded mail table under the time, replacing any row
            // already under that key.
            Singleton<UserDataManager>.Instance.downLoadDataManager.mSystemMailProList[systemMail.tTime] = systemMailPro;
            mGmRewardList.Add(systemMail);
        }
    }

    public void GmSystemMailInit(BinaryReader br)
    {
        mGmSystemMailList.Clear();
        int sysCount = br.ReadInt32();
        for (int i = 0; i < sysCount; i++)
        {
            int time = br.ReadInt32();
            SystemMail systemMail = new SystemMail();

            systemMail.tTime = time;
            systemMail.tSystemMailProId = br.ReadInt32();
            systemMail.tDescFromServer = Singleton<PacketManager>.Instance.GetString(br);
            systemMail.tIsOpen = br.ReadInt32();
            systemMail.mIsGm = true;
            // GM mails whose row id is not in the mail table are logged and left out of the list.
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mSystemMailProList.ContainsKey(systemMail.tSystemMailProId))
            {
                systemMail.mSystemMailPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mSystemMailProList[systemMail.tSystemMailProId];
                mGmSystemMailList.Add(systemMail);
            }
            else
            {
                Debug.LogError("GmSystemMail pro not found, proId = " + systemMail.tSystemMailProId + " time = " + time);
            }
        }
    }

    public bool SystemMailOpen(SystemMail p)
    {
        // Table mails send 1601 with the row id. GM mails send tTime, using 1609 for
        // custom-reward mails and 1604 otherwise, even when their row id is also a table mail's.
        // Returns false without sending when the mail is already open.
        if (!p.mIsGm && mSystemMailList.ContainsKey(p.tSystemMailProId))
        {
            if (p.tIsOpen == 1)
            {
                return false;
            }
            p.tIsOpen = 1;
            Singleton<SendPacket>.Instance.SendPacketData(new object[] { (short)Opcodes.SYSTEM_MAIL_GET_REWARD, p.mSystemMailPro.tId });
            return true;
        }
        else
        {
            if (p.tIsOpen == 1)
            {
                return false;
            }
            p.tIsOpen = 1;
			if (p.mIsCustomReward) 
			{
				Singleton<SendPacket>.Instance.SendPacketData(new object[] { (short)Opcodes.SYSTEM_CUSTOM_REWARD_MAIL_REMOVE, p.tTime });
			}
			else
			{
				Singleton<SendPacket>.Instance.SendPacketData(new object[] { (short)Opcodes.SYSTEM_GM_REMOVE, p.tTime });
			}
            return true;
        }
    }

    /// <summary>
    /// Counts unopened mails in all three groups, leaving out mails whose row is flagged to show
    /// under activities. Those are counted by GetActivityUnOpen instead, which looks only at table
    /// mails.
    /// </summary>
    int GetSystemMailUnOpen()
    {
        int num = 0;
        Dictionary<int, SystemMail>.ValueCollection values = mSystemMailList.Values;
        foreach (SystemMail tValue in values)
        {
            if (tValue.mSystemMailPro.tIsNeedShowActivities)
            {
                continue;
            }
            if (tValue.tIsOpen == 0)
            {
                num++;
            }
        }

        foreach (SystemMail tValue in mGmSystemMailList)
        {
            if (tValue.mSystemMailPro.tIsNeedShowActivities)
            {
                continue;
            }
            if (tValue.tIsOpen == 0)
            {
                num++;
            }
        }

        foreach (SystemMail tValue in mGmRewardList)
        {
            if (tValue.mSystemMailPro.tIsNeedShowActivities)
            {
                continue;
            }
            if (tValue.tIsOpen == 0)
            {
                num++;
            }
        }

        return num;
    }

    /* 获取活动未开启数量 */
    public int GetActivityUnOpen()
    {
        // Only table mails are checked here.
        int num = 0;
        Dictionary<int, SystemMail>.ValueCollection values = mSystemMailList.Values;
        foreach (SystemMail tValue in values)
        {
            if (tValue.mSystemMailPro.tIsNeedShowActivities)
            {
                if (tValue.tIsOpen == 0)
                {
                    num++;
                }
            }

        }

        return num;
    }

    public string GetSystemMailUnOpenStr()
    {
        // Zero becomes empty text so no badge number is shown.
        int num = GetSystemMailUnOpen();
        if (num == 0)
        {
            return string.Empty;
        }
        else
        {
            return num.ToString();
        }
    }

    /* 获得活动未开启 */
    public string GetActivityUnOpenStr()
    {
        int num = this.GetActivityUnOpen();
        if (num == 0)
        {
            return string.Empty;
        }
        else
        {
            return num.ToString();
        }
    }

    int GetGeneralMailUnOpenNum()
    {
        int num = 0;
        // Counts unopened mails from the general mail manager's list.
        List<MailData> mMailDataList = Singleton<UserDataManager>.Instance.mMailDataManager.mMailDataList;
        foreach (MailData mailData in mMailDataList)
        {
            if (mailData.tIsOpen == 0)
            {
                num++;
            }
        }
        return num;
    }

    public string GetGeneralMailUnOpenNumStr()
    {
        int num = GetGeneralMailUnOpenNum();
        if (num == 0)
        {
            return string.Empty;
        }
        else
        {
            return num.ToString();
        }
    }

    public string GetMainUnOpenStr(MailShowTypeEnum mailType)
    {
        // Per-type counts come from the general mail manager.
        int num = Singleton<UserDataManager>.Instance.mMailDataManager.GetMailUnOpenNum(mailType);
        if (num == 0)
        {
            return string.Empty;
        }
        else
        {
            return num.ToString();
        }
    }

    public int GetAllMailUnOpenNum()
    {
        // Sum of the system and general unread counts; mails counted by GetActivityUnOpen are not
        // included.
        return GetSystemMailUnOpen() + GetGeneralMailUnOpenNum();
    }

    public string GetAllMailUnOpenNumStr()
    {
        int num = GetSystemMailUnOpen() + GetGeneralMailUnOpenNum();
        if (num == 0)
        {
            return string.Empty;
        }
        else
        {
            return num.ToString();
        }
    }

    public void SystemMailChangePro(BinaryReader br)
    {
        int sysMailChangeCount = br.ReadInt32();
        for (int i = 0; i < sysMailChangeCount; i++)
        {
            // The description is read before the lookup, so unknown ids still leave the reader at
            // the next entry. A known row's text is replaced for every mail sharing that row.
            int systemMailProId = br.ReadInt32();
            string desc = Singleton<PacketManager>.Instance.GetString(br);
            SystemMailPro systemMailPro = null;
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mSystemMailProList.ContainsKey(systemMailProId))
            {
                systemMailPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mSystemMailProList[systemMailProId];
            }
            else
            {
                continue;
            }
            systemMailPro.tDesc = desc;
        }
    }

    public void SystemMailInit(BinaryReader br)
    {
        Dictionary<int, SystemMailPro> mSystemProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mSystemMailProList;
        mSystemMailList.Clear();
        int sysCount = br.ReadInt32();

        for (int i = 0; i < sysCount; i++)
        {
            SystemMail systemMail = new SystemMail();
            systemMail.tSystemMailProId = br.ReadInt32();
            systemMail.tIsOpen = br.ReadInt32();
            int ruleRewardProId = br.ReadInt32();
            systemMail.tValue = br.ReadInt32();

            // Row 101 needs its rule-reward row; without it the mail is logged and skipped.
            if (systemMail.tSystemMailProId == 101)
            {
                if (Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList.ContainsKey(ruleRewardProId))
                {
                    systemMail.mRuleRewardPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mRuleRewardProList[ruleRewardProId];
                }
                else
                {
                    Debug.LogError("SystemMailInit RuleRewardPro not found, ruleRewardId = " + ruleRewardProId);
                    continue;
                }
            }

            if (mSystemProList.ContainsKey(systemMail.tSystemMailProId))
            {
                systemMail.mSystemMailPro = mSystemProList[systemMail.tSystemMailProId];
                // Keyed by row id, so a second mail with the same row id replaces the first.
                mSystemMailList[systemMail.tSystemMailProId] = systemMail;
            }
            else
            {
                Debuger.LogError("SystemMailInit systemPro not found systemId = " + systemMail.tSystemMailProId);
            }
        }
    }

    public void SystemMailGetReward(BinaryReader br)
    {
        int systemMailProId = br.ReadInt32();

        if (!mSystemMailList.ContainsKey(systemMailProId))
        {
            Debuger.LogError("SystemMailGetReward SystemMail not found, systemMailProId = " + systemMailProId);
            return;
        }
        // The removed id is left in mDeleteMailId for the screen to use; GM and custom-reward
        // removals put the mail's time in the same field.
        mSystemMailList.Remove(systemMailProId);
        mSystemMailGetRewardMsg.mDeleteMailId = systemMailProId;
    }

    public void SystemCustomRewardMailRemove(BinaryReader br)
    {
        int time = br.ReadInt32();
        // Matches on time, the same value SystemMailOpen sent; only the first match is removed.
        SystemMail systemMail = mGmRewardList.Find(o => { return o.tTime == time; });
        if (null == systemMail)
        {
            Debug.LogError("SystemGmRemove not found, time = " + time);
            return;
        }

        mGmRewardList.Remove(systemMail);
        mSystemMailGetRewardMsg.mDeleteMailId = time;
    }

    public void SystemGmRemove(BinaryReader br)
    {
        int time = br.ReadInt32();
        // Same time-based lookup as the custom-reward removal, over the GM mail list.
        SystemMail systemMail = mGmSystemMailList.Find(o => { return o.tTime == time; });
        if (null == systemMail)
        {
            Debug.LogError("SystemGmRemove not found, time = " + time);
            return;
        }

        mGmSystemMailList.Remove(systemMail);
        mSystemMailGetRewardMsg.mDeleteMailId = time;
    }

    /// <summary>
    /// Higher row id first; equal ids compare as 0.
    /// </summary>
    public int SortById(SystemMail s1, SystemMail s2)
    {
        if (s1.mSystemMailPro.tId > s2.mSystemMailPro.tId)
        {
            return -1;
        }
        return s1.mSystemMailPro.tId < s2.mSystemMailPro.tId ? 1 : 0;
    }

    /// <summary>
    /// Later time first; equal times compare as 0.
    /// </summary>
    public int SortByTime(SystemMail s1, SystemMail s2)
    {
        if (s1.tTime > s2.tTime)
        {
            return -1;
        }
        return s1.tTime < s2.tTime ? 1 : 0;
    }

    public List<SystemMail> GetSystemMailList()
    {
        List<SystemMail> systemMailList = new List<SystemMail>();
        foreach (var value in mSystemMailList.Values)
        {
            systemMailList.Add(value);
        }

        // Table mails are sorted by descending row id. GM and custom-reward mails are merged and
        // sorted newest first, and the table mails follow after them.
        systemMailList.Sort(SortById);

        List<SystemMail> allMailList = new List<SystemMail>();
        foreach (var value in mGmSystemMailList)
        {
            allMailList.Add(value);
        }

        foreach (var value in mGmRewardList)
        {
            allMailList.Add(value);
        }

        allMailList.Sort(SortByTime);

        foreach (var value in systemMailList)
        {
            allMailList.Add(value);
        }

        return allMailList;
    }
}
