/*
 * Reads a device's statistics block through Module1 into the shared stats object inherited from
 * StatsProvider, then pushes it to the registered display and log objects. setStatsDevice must
 * supply the device pointers first; until then Update returns at once. Each Update decodes fixed
 * byte offsets of a 272-byte block into the version 1 fields. On devices with the V2 capability it
 * follows with a version 2 sample for the displays only.
 */
using System.Windows.Forms;

public class PT3I2CStatsProvider : StatsProvider
{
    /// <summary>
    /// Nonzero makes Update copy the PHY register words; zero stores 0 in every PhyRegs slot.
    /// </summary>
    public byte showDebug;

    unsafe private PT3Version *devVersion;
    unsafe private PT3Features *devFeatures;

    public PT3I2CStatsProvider()
    {
        showDebug = 0;
    }

    /// <summary>
    /// Stores the raw pointers without copying the structures, so they must stay valid for as long
    /// as Update can run.
    /// </summary>
    unsafe public void setStatsDevice(PT3Version *devVersion, PT3Features *devFeatures)
    {
        this.devVersion = devVersion;
        this.devFeatures = devFeatures;
    }

    /// <summary>
    /// Reads one sample from the tap's statistics block (layout in stubs/pt3dev/pt3dev.h) into
    /// stats and signals the displays, then the logs, then the V2 counters' sample. PHY registers
    /// are read only while showDebug is set.
    /// </summary>
    unsafe public override void Update()
    {
        if (devVersion == null)
        {
            return;
        }
        // The two 88-byte port blocks start at offset 96, so the block ends at 96 + 2 * 88 = 272.
        byte* block = stackalloc byte[272];
        // A nonzero result from the transfer ends Update without signalling anyone, so every
        // display and log keeps the previous sample.
        if (Module1.PT3DeviceTransfer(devVersion->device, 0UL, null, 0, block, 272) != 0)
        {
            return;
        }
        PT3StatisticsV1 s = stats.statsV1;
        stats.version = 1;
        s.date = *(ulong*)block;
        s.droppedCount = *(ulong*)(block + 8);
        s.linkUp = *(ulong*)(block + 16);
        s.linkDown = *(ulong*)(block + 24);
        uint features;
        Module1.PT3FeaturesGetEnabled(devFeatures, &features);
        s.features = features;
        // features comes from devFeatures through Module1, not from the block; status is the
        // single byte at offset 36.
        s.status = *(block + 36);
        for (int i = 0; i < PT3StatisticsV1.POEMeasuresCount; i++)
        {
            s.POEMeasures[i] = *(double*)(block + 40 + 8 * i);
        }
        for (int i = 0; i < PT3StatisticsV1.N_PHY_REGS; i++)
        {
            // The two PHY register rows start at offsets 72 and 82, at two bytes per register.
            s.PhyRegs[0, i] = (showDebug != 0) ? *(ushort*)(block + 72 + 2 * i) : (ushort)0;
            s.PhyRegs[1, i] = (showDebug != 0) ? *(ushort*)(block + 82 + 2 * i) : (ushort)0;
        }
        for (int p = 0; p < 2; p++)
        {
            // Each port block holds ten ulong counters, then bwPercent as a float in the eleventh
            // 8-byte slot.
            ulong* c = (ulong*)(block + 96 + 88 * p);
            PT3Stat port = s.ports[p];
            port.lessThan64 = c[0];
            port.betwen64And1518 = c[1];
            port.moreThan1518 = c[2];
            port.collision = c[3];
            port.crcError = c[4];
            port.jabber = c[5];
            port.bytes = c[6];
            port.totalValid = c[7];
            port.totalInvalid = c[8];
            port.hwDropped = c[9];
            port.bwPercent = *(float*)(c + 10);
        }
        SignalRegistered();
        SignalRegisteredLogs();
        // Taps with the V2 capability also count by the CounterV2Control rules: a version 2
        // sample for the displays only.
        uint caps;
        Module1.PT3FeaturesGetCapabilities(devFeatures, &caps);
        if ((caps & 1u) != 0)
        {
            // Seventeen slots: values[0] to values[15] become the V2 counters and values[16] the
            // dropped count.
            ulong* values = stackalloc ulong[17];
            PT3Version.CounterV2Native counters;
            counters.counters = values;
            counters.rules = PT3Stats.CounterV2Control.rules;
            if (Module1.PT3VersionGetCounters(devVersion, counters) == 0)
            {
                stats.version = 2;
                for (int i = 0; i < 16; i++)
                {
                    stats.statsV2.counters[i] = values[i];
                }
                stats.statsV2.droppedCount = values[16];
                SignalRegistered();
                // Puts version back to 1 after the displays' V2 pass, so stats again reads as the
                // V1 sample just decoded.
                stats.version = 1;
            }
        }
    }
}
