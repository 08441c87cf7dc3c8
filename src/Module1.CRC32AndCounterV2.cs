using System;

internal partial class Module1 {
    /// <summary>
    /// Fills the CRC-32 table (reflected, polynomial 0xEDB88320) that CRC32Update reads.
    /// </summary>
    internal static unsafe void adz(CRC32Generator* c) {
        uint index = 0;
        do {
            uint crc = index;
            int bit = 8;
            do {
                crc = ((crc & 1U) != 0U) ? (crc >> 1) ^ 0xEDB88320U : crc >> 1;
                bit--;
            } while (bit > 0);
            *(int*)((nint)(index * 4) + (nint)c) = (int)crc;
            index++;
        } while (index < 256U);
    }
    /// <summary>
    /// CounterV2's constructor.
    /// </summary>
    internal static unsafe PT3Stats.CounterV2* adv(PT3Stats.CounterV2* c) {
        *c = default(PT3Stats.CounterV2);
        c->ipv4 = c->ipv6 = c->bcast = c->ucast = c->mcast = c->icmp = c->udp = c->tcp = c->crcOk = 2;    // don't care
        c->ports = 3u;      // both ports; packets
        return c;
    }
}
