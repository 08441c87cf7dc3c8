using System;

internal partial class Module1 {
    /// <summary>
    /// Fills the CRC-32 table (reflected, polynomial 0xEDB88320) that CRC32Update reads.
    /// </summary>
    internal static unsafe void adz(CRC32Generator* c) {
        throw new NotImplementedException("issue 8: firmware update");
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
