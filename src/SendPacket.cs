/*
 * Turns each request into a byte packet and passes it to GameServer.Send. Every request method
 * builds an object[] whose first element is the opcode as a short, followed by its arguments in
 * the order the server reads them. SendPacketData serializes that array with ToBytes, and
 * WriteFields walks it recursively, choosing the encoding from each element's runtime type.
 * Replies are not returned here: GameServer queues them and hands them to its receiver only when
 * Deliver is called.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// Requests to the server: one method per request, each writing {(short)opcode, args...} and handing it to the server.
/// </summary>
public class SendPacket
{
    /// <summary>
    /// Little-endian: short is Int16, int and enums Int32, bool Int32 0/1, a string an Int16 byte count and its
    /// UTF-8 bytes (null is sent as empty). A nested object[] is written field by field in place (list bodies).
    /// </summary>
    public static byte[] ToBytes(object[] data)
    {
        using (MemoryStream ms = new MemoryStream())
        using (BinaryWriter bw = new BinaryWriter(ms))
        {
            WriteFields(bw, data);
            // Flush makes sure everything written has reached the stream before ToArray copies it
            // out.
            bw.Flush();
            return ms.ToArray();
        }
    }

    static void WriteFields(BinaryWriter bw, object[] data)
    {
        foreach (object field in data)
        {
            // Null is tested first and treated as a string, because a null field matches none of
            // the type tests below and would reach the else branch, where field.GetType() would
            // throw. A null goes out as a zero length with no bytes, and "ab" is written as 02 00
            // 61 62.
            if (field == null || field is string)
            {
                byte[] bytes = Encoding.UTF8.GetBytes((string)field ?? string.Empty);
                bw.Write((short)bytes.Length);
                bw.Write(bytes);
            }
            else if (field is short)
            {
                bw.Write((short)field);
            }
            else if (field is int)
            {
                bw.Write((int)field);
            }
            else if (field is bool)
            {
                // This goes through the int overload, so a bool takes four bytes (01 00 00 00 for
                // true), not the single byte that BinaryWriter.Write(bool) would give.
                bw.Write((bool)field ? 1 : 0);
            }
            else if (field is Enum)
            {
                // Convert.ToInt32 accepts any enum underlying type but throws OverflowException
                // when the value does not fit in an Int32.
                bw.Write(Convert.ToInt32(field));
            }
            else if (field is object[])
            {
                // No length or marker is written for the nested array, so the caller must send any
                // count itself, as HERO_UP_STAR_2 does.
                WriteFields(bw, (object[])field);
            }
            else
            {
                // Any other type, such as long, float or byte, stops the whole packet: the
                // exception leaves ToBytes, so nothing is sent.
                throw new ArgumentException("SendPacket: unsupported field type " + field.GetType().Name);
            }
        }
    }

    public void SendPacketData(object[] data)
    {
        // Each call sends one packet. GameServer.Send reads the first two bytes back as the opcode
        // to choose a queued answer, so the opcode must stay the first field.
        GameServer.Send(ToBytes(data));
    }

    /* guild */
    public void LEAGUE_USER_TROOP(int userId)
    {
        // For example, userId 5 gives six bytes: the opcode short, then 05 00 00 00.
        SendPacketData(new object[] { (short)Opcodes.LEAGUE_USER_TROOP, userId });
    }

    public void LEAGUE_SET_CHANGE(string notice, LeagueEnterConditionEnum enterCondition, int lvLimit)
    {
        // A null notice goes out as an empty string, and enterCondition is written as an Int32 by
        // the enum branch.
        SendPacketData(new object[] { (short)Opcodes.LEAGUE_SET_CHANGE, notice, enterCondition, lvLimit });
    }

    public void LEAGUE_KICK(int userId)
    {
        SendPacketData(new object[] { (short)Opcodes.LEAGUE_KICK, userId });
    }

    public void LEAGUE_POSITION_UP(int userId)
    {
        SendPacketData(new object[] { (short)Opcodes.LEAGUE_POSITION_UP, userId });
    }

    public void LEAGUE_POSITION_DOWN(int userId)
    {
        SendPacketData(new object[] { (short)Opcodes.LEAGUE_POSITION_DOWN, userId });
    }

    /* rankings */
    public void SORT_INTO()
    {
        SendPacketData(new object[] { (short)Opcodes.SORT_INTO });
    }

    public void SORT_PAY_SUM()
    {
        SendPacketData(new object[] { (short)Opcodes.SORT_PAY_SUM });
    }

    public void SORT_GOLD_USE()
    {
        SendPacketData(new object[] { (short)Opcodes.SORT_GOLD_USE });
    }

    /* player, shop */
    public void USER_ENERGY_RECOVER()
    {
        SendPacketData(new object[] { (short)Opcodes.USER_ENERGY_RECOVER });
    }

    public void ONLINE_REWARD_GET_NEW()
    {
        SendPacketData(new object[] { (short)Opcodes.ONLINE_REWARD_GET_NEW });
    }

    public void MONTH_CARD_GET_REWARD()
    {
        SendPacketData(new object[] { (short)Opcodes.MONTH_CARD_GET_REWARD });
    }

    public void DAILY_GOODS_DISCOUNT_BUY()
    {
        SendPacketData(new object[] { (short)Opcodes.DAILY_GOODS_DISCOUNT_BUY });
    }

    public void BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum shopType, int num)
    {
        SendPacketData(new object[] { (short)Opcodes.BUY_ACTION_TRACT_CLICK, shopType, num });
    }

    /// <summary>
    /// The shards spent: a count, then item id and count per entry (each card is a bag ItemData).
    /// </summary>
    public void HERO_UP_STAR_2(int heroId, List<RewardGoodPro> costList)
    {
        // Each entry takes two slots, item id then count, laid out flat so they follow the count
        // directly in the packet. With an empty list the count is 0 and nothing follows it.
        object[] costs = new object[costList.Count * 2];
        for (int i = 0; i < costList.Count; i++)
        {
            // Every mCard must be an ItemData; any other card makes the cast throw, and no packet
            // is sent.
            costs[i * 2] = ((ItemData)costList[i].mCard).GetId();
            costs[i * 2 + 1] = costList[i].mRewardNum;
        }
        // With two entries the fields go out as opcode, heroId, 2, id1, num1, id2, num2.
        SendPacketData(new object[] { (short)Opcodes.HERO_UP_STAR_2, heroId, costList.Count, costs });
    }

    /* fair arena */
    public void FAIR_ARENA_TODAY_RANK_GET()
    {
        SendPacketData(new object[] { (short)Opcodes.FAIR_ARENA_TODAY_RANK_GET });
    }

    public void FAIR_ARENA_TODAY_GET_RANK_REWARD()
    {
        SendPacketData(new object[] { (short)Opcodes.FAIR_ARENA_TODAY_GET_RANK_REWARD });
    }

    public void FAIR_ARENA_GET_HALL_RANK(int page)
    {
        SendPacketData(new object[] { (short)Opcodes.FAIR_ARENA_GET_HALL_RANK, page });
    }

    public void FAIR_ARENA_OPEN_BATTLE_REPORT()
    {
        SendPacketData(new object[] { (short)Opcodes.FAIR_ARENA_OPEN_BATTLE_REPORT });
    }

    public void FAIR_ARENA_BUY_LIFE()
    {
        SendPacketData(new object[] { (short)Opcodes.FAIR_ARENA_BUY_LIFE });
    }

    public void FAIR_ARENA_MATCH()
    {
        SendPacketData(new object[] { (short)Opcodes.FAIR_ARENA_MATCH });
    }

    public void FAIR_ARENA_MATCH_CANCEL()
    {
        SendPacketData(new object[] { (short)Opcodes.FAIR_ARENA_MATCH_CANCEL });
    }

    public void FAIR_ARENA_START_BATTLE()
    {
        SendPacketData(new object[] { (short)Opcodes.FAIR_ARENA_START_BATTLE });
    }

    public void FAIR_ARENA_TROOP_TRUST()
    {
        SendPacketData(new object[] { (short)Opcodes.FAIR_ARENA_TROOP_TRUST });
    }

    /* heroNameProId 0 takes the hero off the seat */
    public void FAIL_ARENA_TROOP_UP_DOWN(int heroSeatId, int heroNameProId)
    {
        SendPacketData(new object[] { (short)Opcodes.FAIL_ARENA_TROOP_UP_DOWN, heroSeatId, heroNameProId });
    }

    /* skillSeatId 1|2; skillHeroNameProId 0 clears the slot */
    public void FAIL_ARENA_TROOP_SKILL_CHANGE(int heroSeatId, int skillHeroNameProId, int skillSeatId)
    {
        SendPacketData(new object[] { (short)Opcodes.FAIL_ARENA_TROOP_SKILL_CHANGE, heroSeatId, skillHeroNameProId, skillSeatId });
    }

    public void FAIR_ARENA_SHOP_BUY(int shopId)
    {
        SendPacketData(new object[] { (short)Opcodes.FAIR_ARENA_SHOP_BUY, shopId });
    }
}
