/*
 * Drives AGauge dials from statistics samples for one 1-based port. StatsObjectMeter holds the
 * gauge and the pause and reset flags, and writes values through setValue, which Update reaches
 * through Invoke when called off the gauge's thread; its own Update only writes debug output. The
 * three subclasses show the latest bandwidth percent, a time-weighted average of it since a
 * baseline, and the share of CRC errors among frames since a baseline. Reset sets a flag that the
 * two averaging meters apply on their next version 1 sample.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

public class StatsObjectMeter : StatsObject
{
    protected delegate void SetFloatDelegate(float f);

    protected AGauge meter;
    protected int port;


    protected byte paused;
    protected byte doReset;
    protected byte doZero;

    private StatsObjectMeter(){}

    public StatsObjectMeter(AGauge gauge, int port)
    {
        paused = 0;
        doReset = 0;

        meter = gauge;
        this.port = port;
    }


    public virtual void Update(PT3Statistics stats)
    {
        if (stats.version == 1)
        {
            PT3StatisticsV1 stat = stats.statsV1;
            // Debug.WriteLine calls are compiled only in builds with the DEBUG symbol; the gauge
            // is never moved here.
            Debug.WriteLine(stat);
            Debug.WriteLine(stat.date);
            Debug.WriteLine(stat.ports[0].bytes);
        }
    }

    public virtual void Pause()
    {
        paused = 1;
    }
    public virtual void Resume()
    {
        paused = 0;
    }

    public virtual void Reset()
    {
        doReset = 1;
    }

    public virtual void Zero()
    {
        doZero = 1;
    }

    /// <summary>
    /// A paused meter keeps its last value, while the averaging subclasses still accumulate.
    /// </summary>
    protected void setValue(float p)
    {
        if ((paused == 0))
        {
            meter.Value = p;
        }
    }
}

public class StatsObjectInstantBWMeter : StatsObjectMeter
{
    public StatsObjectInstantBWMeter(AGauge gauge, int port)
        : base(gauge, port)
    {
    }

    public override void Update(PT3Statistics stats)
    {
        if (stats.version == 1)
        {
            PT3StatisticsV1 stat = stats.statsV1;

            // Each sample's bwPercent is shown as it is, with no baseline, so Reset has no effect
            // here.
            float p = stat.ports[port - 1].bwPercent;

            if (meter.InvokeRequired)
            {
                SetFloatDelegate fd = new SetFloatDelegate(setValue);
                meter.Invoke(fd, new object[] { p });
            }
            else
            {
                setValue(p);
            }
        }
    }
}

public class StatsObjectAvBwMeter : StatsObjectMeter
{
    private byte firstUpdate;
    private UInt64 startDate;
    private float BWpercent;
    private UInt64 lastUpdateTime;

    public StatsObjectAvBwMeter(AGauge gauge, int port)
        : base(gauge, port)
    {
        firstUpdate = 1;
    }

    /// <summary>
    /// BWpercent is the time-weighted average of the instant bandwidth since startDate: each
    /// sample's bwPercent counts for the interval since lastUpdateTime.
    /// </summary>
    public override void Update(PT3Statistics stats)
    {
        if (stats.version == 1)
        {
            PT3StatisticsV1 stat = stats.statsV1;
            float bw = stat.ports[port - 1].bwPercent;

            // The first sample, and each sample after Reset, starts a new average equal to that
            // sample's bandwidth.
            if (firstUpdate != 0 || doReset != 0)
            {
                firstUpdate = 0;
                doReset = 0;
                startDate = stat.date;
                lastUpdateTime = stat.date;
                BWpercent = bw;
            }
            else if (stat.date > lastUpdateTime)
            {
                // Example: startDate 0, lastUpdateTime 10, an average of 20 and a new sample at 15
                // with bw 50 give (20 * 10 + 50 * 5) / 15 = 30. The date check above keeps the
                // ulong differences from wrapping and the divisor nonzero; a repeated or older
                // date leaves the average as it was.
                BWpercent = (BWpercent * (lastUpdateTime - startDate) + bw * (stat.date - lastUpdateTime)) / (stat.date - startDate);
                lastUpdateTime = stat.date;
            }

            float p = BWpercent;
            if (meter.InvokeRequired)
            {
                SetFloatDelegate fd = new SetFloatDelegate(setValue);
                meter.Invoke(fd, new object[] { p });
            }
            else
            {
                setValue(p);
            }
        }
    }
}

public class StatsObjectAvCRCMeter : StatsObjectMeter
{
    private UInt64 startCRC;
    private UInt64 startTot;
    private byte firstUpdate;

    public StatsObjectAvCRCMeter(AGauge gauge, int port)
        : base(gauge, port)
    {
        firstUpdate = 1;
    }

    /// <summary>
    /// Shows the CRC errors since the baseline as a percentage of all frames (valid plus invalid)
    /// since the baseline; 0 while no frame came.
    /// </summary>
    public override void Update(PT3Statistics stats)
    {
        if (stats.version == 1)
        {
            PT3Stat portStats = stats.statsV1.ports[port - 1];
            UInt64 tot = portStats.totalValid + portStats.totalInvalid;

            if (firstUpdate != 0 || doReset != 0)
            {
                firstUpdate = 0;
                doReset = 0;
                startCRC = portStats.crcError;
                startTot = tot;
            }

            float p = 0;
            // No frame since the baseline, or totals below it, leaves p at 0 and avoids a division
            // by zero.
            if (tot > startTot)
            {
                // Example: a baseline of 10 CRC errors in 1,000 frames and now 25 in 1,500 give 15
                // * 100.0 / 500 = 3.
                p = (float)((portStats.crcError - startCRC) * 100.0 / (tot - startTot));
            }
            if (meter.InvokeRequired)
            {
                SetFloatDelegate fd = new SetFloatDelegate(setValue);
                meter.Invoke(fd, new object[] { p });
            }
            else
            {
                setValue(p);
            }
        }
    }
}
