/*
 * Holds snapshots of device counters in two layouts: V1 keeps two ports of frame-size, error and
 * byte counters plus PoE and PHY data, and V2 keeps sixteen plain counters. PT3Statistics tags a
 * snapshot with its version and forwards every call to the matching layout. Each class offers a
 * copy constructor, an in-place CopyFrom, and Substract. Substract turns a cumulative snapshot
 * into a difference by subtracting another snapshot field by field. When the other value is
 * larger, the field is clamped to 0 rather than wrapping around as UInt64 subtraction would.
 */
using System;

/// <summary>
/// Counters for one port.
/// </summary>
public class PT3Stat
{
    public UInt64 lessThan64;
    public UInt64 betwen64And1518;
    public UInt64 moreThan1518;
    public UInt64 collision;
    public UInt64 crcError;
    public UInt64 jabber;
    public UInt64 bytes;
    public Single bwPercent;
    public UInt64 totalValid;
    public UInt64 totalInvalid;
    public UInt64 hwDropped;

    /// <summary>
    /// s must not be null, or the first field read throws NullReferenceException.
    /// </summary>
    public PT3Stat(PT3Stat s)
    {
        this.lessThan64 = s.lessThan64;
        this.betwen64And1518 = s.betwen64And1518;
        this.moreThan1518 = s.moreThan1518;
        this.collision = s.collision;
        this.crcError = s.crcError;
        this.jabber = s.jabber;
        this.bytes = s.bytes;
        this.bwPercent = s.bwPercent;
        this.totalValid = s.totalValid;
        this.totalInvalid = s.totalInvalid;
        this.hwDropped = s.hwDropped;
    }
    public PT3Stat()
    {
        this.lessThan64 = 0;
        this.betwen64And1518 = 0;
        this.moreThan1518 = 0;
        this.collision = 0;
        this.crcError = 0;
        this.jabber = 0;
        this.bytes = 0;
        this.bwPercent = 0;
        this.totalValid = 0;
        this.totalInvalid = 0;
        this.hwDropped = 0;
    }
    public void CopyFrom(PT3Stat s)
    {
        this.lessThan64 = s.lessThan64;
        this.betwen64And1518 = s.betwen64And1518;
        this.moreThan1518 = s.moreThan1518;
        this.collision = s.collision;
        this.crcError = s.crcError;
        this.jabber = s.jabber;
        this.bytes = s.bytes;
        this.bwPercent = s.bwPercent;
        this.totalValid = s.totalValid;
        this.totalInvalid = s.totalInvalid;
        this.hwDropped = s.hwDropped;
    }
    /// <summary>
    /// The clamp is applied per field. For example, lessThan64 = 10 minus 25 gives 0, not 2^64 -
    /// 15, and the other fields are still subtracted normally.
    /// </summary>
    public void Substract(PT3Stat s)
    {
        if (lessThan64 >= s.lessThan64)
        {
            lessThan64 -= s.lessThan64;
        }
        else
        {
            lessThan64 = 0;
        }

        if (betwen64And1518 >= s.betwen64And1518)
        {
            betwen64And1518 -= s.betwen64And1518;
        }
        else
        {
            betwen64And1518 = 0;
        }

        if (moreThan1518 >= s.moreThan1518)
        {
            moreThan1518 -= s.moreThan1518;
        }
        else
        {
            moreThan1518 = 0;
        }

        if (collision >= s.collision)
        {
            collision -= s.collision;
        }
        else
        {
            collision = 0;
        }

        if (crcError >= s.crcError)
        {
            crcError -= s.crcError;
        }
        else
        {
            crcError = 0;
        }

        if (jabber >= s.jabber)
        {
            jabber -= s.jabber;
        }
        else
        {
            jabber = 0;
        }

        if (bytes >= s.bytes)
        {
            bytes -= s.bytes;
        }
        else
        {
            bytes = 0;
        }

        if (totalValid >= s.totalValid)
        {
            totalValid -= s.totalValid;
        }
        else
        {
            totalValid = 0;
        }

        if (totalInvalid >= s.totalInvalid)
        {
            totalInvalid -= s.totalInvalid;
        }
        else
        {
            totalInvalid = 0;
        }

        if (hwDropped >= s.hwDropped)
        {
            hwDropped -= s.hwDropped;
        }
        else
        {
            hwDropped = 0;
        }

        // bwPercent is a rate, not a running total, so it keeps this (newer) sample's value
        // instead of a difference.
    }
}
public class PT3StatisticsV1
{
    /// <summary>
    /// The arrays are sized from these static values at construction, and the CopyFrom loops use
    /// the same values as bounds, so they must match the array lengths. The four index values
    /// select slots within POEMeasures.
    /// </summary>
    public static int POEMeasuresCount = 4;
    public static int POEVoltage1Index = 0;
    public static int POECurrent1Index = 1;
    public static int POEVoltage2Index = 2;
    public static int POECurrent2Index = 3;
    public static int N_PHY_REGS = 5;
    public PT3Stat[] ports;
    public UInt64 date;
    public UInt64 droppedCount;
    public UInt64 linkUp;
    public UInt64 linkDown;
    public byte status;
    public UInt32 features;
    public double[] POEMeasures;
    public UInt16[,] PhyRegs;

    public PT3StatisticsV1()
    {
        this.POEMeasures = new double[POEMeasuresCount];
        this.PhyRegs = new UInt16[2, N_PHY_REGS];
        // There are always exactly two ports, and the copy and subtract loops iterate over
        // ports.Length.
        this.ports = new PT3Stat[2];
        this.ports[0] = new PT3Stat();
        this.ports[1] = new PT3Stat();
        this.droppedCount = 0;
        this.status = 0;
        this.features = 0;
    }
    /// <summary>
    /// This copies the PHY registers, date, ports, droppedCount, status and features. POEMeasures
    /// starts as zeros here.
    /// </summary>
    public PT3StatisticsV1(PT3StatisticsV1 s)
    {
        this.POEMeasures = new double[POEMeasuresCount];
        this.ports = new PT3Stat[2];
        this.PhyRegs = new UInt16[2, N_PHY_REGS];

        for (int i = 0; i < N_PHY_REGS; i++)
        {
            this.PhyRegs[0, i] = s.PhyRegs[0, i];
            this.PhyRegs[1, i] = s.PhyRegs[1, i];
        }
        this.date = s.date;
        for (int pIdx = 0; pIdx < this.ports.Length; pIdx++)
        {
            this.ports[pIdx] = new PT3Stat(s.ports[pIdx]);
        }
        this.droppedCount = s.droppedCount;
        this.status = s.status;
        this.features = s.features;
    }
    /// <summary>
    /// Values are copied into this instance's existing arrays and PT3Stat objects, so no array is
    /// shared with s. s's arrays must be at least as long as the loop bounds.
    /// </summary>
    public void CopyFrom(PT3StatisticsV1 s)
    {
        this.date = s.date;
        for (int measIdx = 0; measIdx < POEMeasuresCount; measIdx++)
        {
            POEMeasures[measIdx] = s.POEMeasures[measIdx];
        }
        for (int regIdx = 0; regIdx < N_PHY_REGS; regIdx++)
        {
            PhyRegs[0, regIdx] = s.PhyRegs[0, regIdx];
            PhyRegs[1, regIdx] = s.PhyRegs[1, regIdx];
        }
        for (int pIdx = 0; pIdx < this.ports.Length; pIdx++)
        {
            this.ports[pIdx].CopyFrom(s.ports[pIdx]);
        }
        this.droppedCount = s.droppedCount;
        this.linkUp = s.linkUp;
        this.linkDown = s.linkDown;
        this.status = s.status;
        this.features = s.features;
    }
    /// <summary>
    /// date becomes the difference between the two dates, clamped at 0. status and features are
    /// overwritten with s's values instead of being differenced. linkUp, linkDown, POEMeasures and
    /// PhyRegs are left unchanged.
    /// </summary>
    public void Substract(PT3StatisticsV1 s)
    {
        if (date >= s.date)
        {
            date -= s.date;
        }
        else
        {
            date = 0;
        }
        for (int pIdx = 0; pIdx < this.ports.Length; pIdx++)
        {
            this.ports[pIdx].Substract(s.ports[pIdx]);
        }

        if (droppedCount >= s.droppedCount)
        {
            droppedCount -= s.droppedCount;
        }
        else
        {
            droppedCount = 0;
        }

        status = s.status;
        features = s.features;
    }
}
public class PT3StatisticsV2
{
    public UInt64[] counters;
    public UInt64 droppedCount;

    public PT3StatisticsV2()
    {
        // The count of 16 is fixed here and repeated in every loop of this class.
        counters = new UInt64[16];
    }
    public PT3StatisticsV2(PT3StatisticsV2 s)
    {
        counters = new UInt64[16];

        for (int i = 0; i < 16; i ++)
        {
            counters[i] = s.counters[i];
        }
        this.droppedCount = s.droppedCount;
    }
    public void CopyFrom(PT3StatisticsV2 s)
    {
        for (int i = 0; i < 16; i ++)
        {
            counters[i] = s.counters[i];
        }
        this.droppedCount = s.droppedCount;
    }
    public void Substract(PT3StatisticsV2 s)
    {
        for (int i = 0; i < 16; i ++)
        {
            if (counters[i] >= s.counters[i])
            {
                counters[i] -= s.counters[i];
            }
            else
            {
                counters[i] = 0;
            }
        }
        if (droppedCount >= s.droppedCount)
        {
            droppedCount -= s.droppedCount;
        }
        else
        {
            droppedCount = 0;
        }
    }
}
/// <summary>
/// version selects which of statsV1 or statsV2 holds meaningful data.
/// </summary>
public class PT3Statistics
{
    /// <summary>
    /// The default constructor allocates both layouts, so CopyFrom works for either version
    /// afterwards.
    /// </summary>
    public PT3Statistics()
    {
        this.version = 1;
        this.statsV1 = new PT3StatisticsV1();
        this.statsV2 = new PT3StatisticsV2();
    }

    /// <summary>
    /// Only the layout matching s.version is allocated, and the other stays null. If the version is
    /// neither 1 nor 2, both stay null.
    /// </summary>
    public PT3Statistics(PT3Statistics s)
    {
        int rev = s.version;

        this.version = rev;
        if (1 == rev)
        {
            this.statsV1 = new PT3StatisticsV1(s.statsV1);
        }
        else if (2 == rev)
        {
            this.statsV2 = new PT3StatisticsV2(s.statsV2);
        }
    }
    /// <summary>
    /// This adopts s.version and copies into the existing sub-object of that version, which must
    /// already be allocated.
    /// </summary>
    public void CopyFrom(PT3Statistics s)
    {
        int rev = s.version;

        this.version = rev;
        if (1 == rev)
        {
            this.statsV1.CopyFrom(s.statsV1);
        }
        else if (2 == rev)
        {
            this.statsV2.CopyFrom(s.statsV2);
        }
    }
    /// <summary>
    /// If the versions differ, or the version is neither 1 nor 2, nothing is subtracted and this
    /// snapshot keeps its values.
    /// </summary>
    public void Substract(PT3Statistics s)
    {
        int rev = this.version;

        if (rev == s.version)
        {
            if (1 == rev)
            {
                this.statsV1.Substract(s.statsV1);
            }
            else if (2 == rev)
            {
                this.statsV2.Substract(s.statsV2);
            }
        }
    }
    public int version;
    public PT3StatisticsV1 statsV1;
    public PT3StatisticsV2 statsV2;
}
