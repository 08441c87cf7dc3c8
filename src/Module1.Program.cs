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
        throw new NotImplementedException("issue 7: V2 counters");
    }
}
