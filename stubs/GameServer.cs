// Stand-in for the game server and the connection to it: records every request, answers each with the
// packets the host queued for its opcode, and hands packets to the client's receiver only when the host
// calls Deliver (never inside Send).
using System;
using System.Collections.Generic;

public static class GameServer
{
    // Every packet the client sent, in order.
    public static List<byte[]> Requests = new List<byte[]>();

    // Raised for each request as it goes out (the host prints them).
    public static event Action<byte[]> OnRequest;

    static Action<byte[]> receiver;
    static readonly Dictionary<short, List<byte[][]>> answers = new Dictionary<short, List<byte[][]>>();
    static readonly List<byte[]> pending = new List<byte[]>();

    public static void Connect(Action<byte[]> receiver)
    {
        GameServer.receiver = receiver;
    }

    public static void Send(byte[] packet)
    {
        Requests.Add(packet);
        if (OnRequest != null) OnRequest(packet);
        if (packet == null || packet.Length < 2) return;
        short opcode = BitConverter.ToInt16(packet, 0);
        List<byte[][]> list;
        if (!answers.TryGetValue(opcode, out list) || list.Count == 0) return;
        // Answers are used in order; the last one keeps answering.
        byte[][] answer = list[0];
        if (list.Count > 1) list.RemoveAt(0);
        pending.AddRange(answer);
    }

    // Queues one answer (a list of packets) for requests of that opcode.
    public static void Answer(short opcode, params byte[][] packets)
    {
        List<byte[][]> list;
        if (!answers.TryGetValue(opcode, out list))
        {
            list = new List<byte[][]>();
            answers[opcode] = list;
        }
        list.Add(packets ?? new byte[0][]);
    }

    // Queues a packet the server sends unasked.
    public static void Push(byte[] packet)
    {
        pending.Add(packet);
    }

    // Hands every packet pending at the call to the receiver, in order; answers to requests sent while
    // they are handled wait for the next Deliver. Returns how many were handed over.
    public static int Deliver()
    {
        List<byte[]> batch = new List<byte[]>(pending);
        pending.Clear();
        foreach (byte[] packet in batch)
        {
            if (receiver != null) receiver(packet);
        }
        return batch.Count;
    }

    // Drops requests, answers, pending packets, the receiver and the OnRequest handlers.
    public static void Reset()
    {
        Requests.Clear();
        OnRequest = null;
        receiver = null;
        answers.Clear();
        pending.Clear();
    }
}
