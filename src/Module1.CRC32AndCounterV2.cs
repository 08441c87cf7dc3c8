using System;

internal partial class Module1 {
    /// <summary>
    /// Fills the CRC-32 table (reflected, polynomial 0xEDB88320) that CRC32Update reads.
    /// </summary>
    internal static unsafe void CRC32FillTable(CRC32Generator* c) {
        uint index = 0;
        do {
            uint crc = index;
            int bit = 8;
            do {
                crc = ((crc & 1U) != 0U) ? (crc >> 1) ^ 0xEDB88320U : crc >> 1;
                bit--;
            } while (bit > 0);
            c->table[index] = crc;
            index++;
        } while (index < 256U);
    }
    /// <summary>
    /// CounterV2's constructor.
    /// </summary>
    internal static unsafe PT3Stats.CounterV2* CounterV2Ctor(PT3Stats.CounterV2* c) {
        *c = default(PT3Stats.CounterV2);
        c->ipv4 = c->ipv6 = c->bcast = c->ucast = c->mcast = c->icmp = c->udp = c->tcp = c->crcOk =
            (int)System.Windows.Forms.CheckState.Indeterminate;
        c->ports = 3u;      // both ports; packets
        return c;
    }
}
