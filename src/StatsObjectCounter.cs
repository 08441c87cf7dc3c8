/*
 * Turns one field of each statistics sample into text for a Windows Forms label, chosen by a
 * CounterType and a 1-based port. Per-port totals are shown as the difference between the sample
 * and a baseline in lastStats that only Reset or Zero moves. Rate and percent types move that
 * baseline to every sample, so they describe the last update interval. Dropped, hardware-dropped,
 * link-time and PoE types read the sample directly. Pause, Resume, Reset and Zero only set flags
 * that Update and setValue read, and label writes go through Invoke when Update runs off the
 * label's thread.
 */
using System;
using System.Windows.Forms;

public class StatsObjectCounter : StatsObject
{
    /// <summary>
    /// Members fall into the groups that every switch in Update repeats: per-port totals, rates and
    /// percents, then link, dropped and PoE values. A new member needs a case in each switch:
    /// without one in the first switch a pending reset is never cleared, and without one in the
    /// display switch the label never gets a value.
    /// </summary>
    public enum CounterType
    {
        lessThan64Total,
        betwen64And1518Total,
        moreThan1518Total,
        collisionTotal,
        crcErrorTotal,
        jabberTotal,
        bytesTotal,
        totalValidTotal,
        totalInvalidTotal,

        lessThan64Rate,
        betwen64And1518Rate,
        moreThan1518Rate,
        collisionRate,
        crcErrorRate,
        jabberRate,
        bytesRate,
        totalValidRate,
        totalInvalidRate,

        lessThan64Percent,
        betwen64And1518Percent,
        moreThan1518Percent,
        collisionPercent,
        crcErrorPercent,
        jabberPercent,
        totalValidPercent,
        totalInvalidPercent,
        bwPercent,

        droppedTotal,
        linkUp,
        linkDown,

        hwDropped,

        POEVoltage1,
        POECurrent1,
        POEPower1,
        POEVoltage2,
        POECurrent2,
        POEPower2
    }

    /// <summary>
    /// Lets Update hand the text to setValue on the label's thread through Control.Invoke.
    /// </summary>
    protected delegate void SetStringDelegate(string s);

    protected Label label;
    protected CounterType type;
    protected int port;
    /// <summary>
    /// Baseline passed to Substract for each new sample; rate and percent types replace it on every
    /// update, total types only on Reset or Zero.
    /// </summary>
    protected PT3StatisticsV1 lastStats;

    /// <summary>
    /// Byte flags used as booleans: paused blocks label writes in setValue, while doReset and
    /// doZero are requests that the next version 1 Update acts on.
    /// </summary>
    protected byte paused;
    protected byte doReset;
    protected byte doZero;

    /// <summary>
    /// Hidden so that every counter is built with a label, a port and a type.
    /// </summary>
    private StatsObjectCounter() { }

    public StatsObjectCounter(Label label, int port, CounterType t)
    {
        paused = 0;

        type = t;
        this.port = port;
        this.label = label;

        // Starting with a pending reset makes the first sample set the baseline: rate, percent and
        // link types show nothing until the second sample, while totals display from the first.
        doReset = 1;
        lastStats = new PT3StatisticsV1();
    }



    /// <summary>
    /// Called once per sample; the steps run in a fixed order: pending reset, pending zero,
    /// display, then the baseline update for interval types.
    /// </summary>
    public virtual void Update(PT3Statistics stats)
    {
        // The label shows "-" for a zero-length interval, an interval with no frames, or a type
        // with no case below; a version other than 1 leaves the label as it is.
        string str = "-";

        if (stats.version == 1)
        {
            PT3StatisticsV1 stat = stats.statsV1;

            // Total types take a new PT3StatisticsV1 as baseline and go on to display in this same
            // call. Rate, percent and link types copy this sample as baseline and return without
            // touching the label, because a difference between a sample and itself spans no time.
            if (doReset != 0)
            {
                switch (type)
                {
                    case CounterType.lessThan64Total:
                    case CounterType.betwen64And1518Total:
                    case CounterType.moreThan1518Total:
                    case CounterType.collisionTotal:
                    case CounterType.crcErrorTotal:
                    case CounterType.jabberTotal:
                    case CounterType.bytesTotal:
                    case CounterType.totalValidTotal:
                    case CounterType.totalInvalidTotal:

                    case CounterType.droppedTotal:
                    case CounterType.hwDropped:

                    case CounterType.POEVoltage1:
                    case CounterType.POECurrent1:
                    case CounterType.POEPower1:
                    case CounterType.POEVoltage2:
                    case CounterType.POECurrent2:
                    case CounterType.POEPower2:
                        doReset = 0;
                        lastStats = new PT3StatisticsV1();
                        break;

                    case CounterType.lessThan64Rate:
                    case CounterType.betwen64And1518Rate:
                    case CounterType.moreThan1518Rate:
                    case CounterType.collisionRate:
                    case CounterType.crcErrorRate:
                    case CounterType.jabberRate:
                    case CounterType.bytesRate:
                    case CounterType.totalValidRate:
                    case CounterType.totalInvalidRate:

                    case CounterType.lessThan64Percent:
                    case CounterType.betwen64And1518Percent:
                    case CounterType.moreThan1518Percent:
                    case CounterType.collisionPercent:
                    case CounterType.crcErrorPercent:
                    case CounterType.jabberPercent:
                    case CounterType.totalValidPercent:
                    case CounterType.totalInvalidPercent:
                    case CounterType.bwPercent:

                    case CounterType.linkUp:
                    case CounterType.linkDown:
                        doReset = 0;
                        lastStats.CopyFrom(stat);
                        return;
                }
            }

            switch (type)
            {
                case CounterType.lessThan64Total:
                case CounterType.betwen64And1518Total:
                case CounterType.moreThan1518Total:
                case CounterType.collisionTotal:
                case CounterType.crcErrorTotal:
                case CounterType.jabberTotal:
                case CounterType.bytesTotal:
                case CounterType.totalValidTotal:
                case CounterType.totalInvalidTotal:

                case CounterType.droppedTotal:
                case CounterType.hwDropped:

                case CounterType.POEVoltage1:
                case CounterType.POECurrent1:
                case CounterType.POEPower1:
                case CounterType.POEVoltage2:
                case CounterType.POECurrent2:
                case CounterType.POEPower2:
                    // A pending Zero makes this sample the baseline before the difference is
                    // taken, so per-port totals count from this sample onward, starting in this
                    // very call.
                    if (doZero != 0)
                    {
                        doZero = 0;
                        lastStats.CopyFrom(stat);
                    }
                    break;

                case CounterType.lessThan64Rate:
                case CounterType.betwen64And1518Rate:
                case CounterType.moreThan1518Rate:
                case CounterType.collisionRate:
                case CounterType.crcErrorRate:
                case CounterType.jabberRate:
                case CounterType.bytesRate:
                case CounterType.totalValidRate:
                case CounterType.totalInvalidRate:

                case CounterType.lessThan64Percent:
                case CounterType.betwen64And1518Percent:
                case CounterType.moreThan1518Percent:
                case CounterType.collisionPercent:
                case CounterType.crcErrorPercent:
                case CounterType.jabberPercent:
                case CounterType.totalValidPercent:
                case CounterType.totalInvalidPercent:
                case CounterType.bwPercent:

                case CounterType.linkUp:
                case CounterType.linkDown:
                    break;
            }


            // Only per-port totals, rates, percents and bwPercent read delta; the dropped,
            // hwDropped, link and PoE types read stat instead.
            PT3StatisticsV1 delta = new PT3StatisticsV1(stat);
            delta.Substract(lastStats);

                switch (type)
                {
                    // Totals use "#,0": no decimals and the current culture's group separator, so
                    // 1234567 shows as 1,234,567 where the separator is a comma.
                    case CounterType.lessThan64Total:
                        {
                            // port is 1-based: port 1 reads ports[0] and port 2 reads ports[1].
                            UInt64 n = delta.ports[port - 1].lessThan64;
                            str = n.ToString("#,0");
                        }
                        break;

                    case CounterType.betwen64And1518Total:
                        {
                            UInt64 n = delta.ports[port - 1].betwen64And1518;
                            str = n.ToString("#,0");
                        }
                        break;

                    case CounterType.moreThan1518Total:
                        {
                            UInt64 n = delta.ports[port - 1].moreThan1518;
                            str = n.ToString("#,0");
                        }
                        break;

                    case CounterType.collisionTotal:
                        {
                            UInt64 n = delta.ports[port - 1].collision;
                            str = n.ToString("#,0");
                        }
                        break;

                    case CounterType.crcErrorTotal:
                        {
                            UInt64 n = delta.ports[port - 1].crcError;
                            str = n.ToString("#,0");
                        }
                        break;

                    case CounterType.jabberTotal:
                        {
                            UInt64 n = delta.ports[port - 1].jabber;
                            str = n.ToString("#,0");
                        }
                        break;

                    case CounterType.bytesTotal:
                        {
                            UInt64 n = delta.ports[port - 1].bytes;
                            str = n.ToString("#,0");
                        }
                        break;

                    case CounterType.totalValidTotal:
                        {
                            UInt64 n = delta.ports[port - 1].totalValid;
                            str = n.ToString("#,0");
                        }
                        break;

                    case CounterType.totalInvalidTotal:
                        {
                            UInt64 n = delta.ports[port - 1].totalInvalid;
                            str = n.ToString("#,0");
                        }
                        break;


                    case CounterType.lessThan64Rate:
                        {
                            // delta.date is the time between the baseline and this sample in the
                            // device's date units, and the rate divides the count by that time
                            // over 1000. Example: 5,000 frames with a delta.date of 2,000 give
                            // 5000 / 2.0 = 2,500. A zero interval, as when two samples carry the
                            // same date, gives "-" instead of a division by zero.
                            UInt64 ticks = delta.date;

                            if (ticks == 0)
                            {
                                str = "-";
                            }
                            else
                            {
                                // A ulong divided by a double gives a double, and "#,0" rounds it
                                // to a whole number, so 1.6 shows as 2.
                                double n = delta.ports[port - 1].lessThan64 / (ticks / 1000.0);

                                str = n.ToString("#,0");
                            }
                        }
                        break;

                    case CounterType.betwen64And1518Rate:
                        {
                            UInt64 ticks = delta.date;

                            if (ticks == 0)
                            {
                                str = "-";
                            }
                            else
                            {
                                double n = delta.ports[port - 1].betwen64And1518 / (ticks / 1000.0);

                                str = n.ToString("#,0");
                            }
                        }
                        break;

                    case CounterType.moreThan1518Rate:
                        {
                            UInt64 ticks = delta.date;

                            if (ticks == 0)
                            {
                                str = "-";
                            }
                            else
                            {
                                double n = delta.ports[port - 1].moreThan1518 / (ticks / 1000.0);
                                str = n.ToString("#,0");
                            }
                        }
                        break;

                    case CounterType.collisionRate:
                        {
                            UInt64 ticks = delta.date;

                            if (ticks == 0)
                            {
                                str = "-";
                            }
                            else
                            {
                                double n = delta.ports[port - 1].collision / (ticks / 1000.0);
                                str = n.ToString("#,0");
                            }
                        }
                        break;

                    case CounterType.crcErrorRate:
                        {
                            UInt64 ticks = delta.date;

                            if (ticks == 0)
                            {
                                str = "-";
                            }
                            else
                            {
                                double n = delta.ports[port - 1].crcError / (ticks / 1000.0);
                                str = n.ToString("#,0");
                            }
                        }
                        break;

                    case CounterType.jabberRate:
                        {
                            UInt64 ticks = delta.date;

                            if (ticks == 0)
                            {
                                str = "-";
                            }
                            else
                            {
                                double n = delta.ports[port - 1].jabber / (ticks / 1000.0);
                                str = n.ToString("#,0");
                            }
                        }
                        break;

                    case CounterType.bytesRate:
                        {
                            UInt64 ticks = delta.date;

                            if (ticks == 0)
                            {
                                str = "-";
                            }
                            else
                            {
                                // The same formula on the byte counter: 3,000,000 bytes over a
                                // delta.date of 1,500 give 3000000 / 1.5 = 2,000,000.
                                double n = delta.ports[port - 1].bytes / (ticks / 1000.0);
                                str = n.ToString("#,0");
                            }
                        }
                        break;

                    case CounterType.totalValidRate:
                        {
                            UInt64 ticks = delta.date;

                            if (ticks == 0)
                            {
                                str = "-";
                            }
                            else
                            {
                                double n = delta.ports[port - 1].totalValid / (ticks / 1000.0);
                                str = n.ToString("#,0");
                            }
                        }
                        break;

                    case CounterType.totalInvalidRate:
                        {
                            UInt64 ticks = delta.date;

                            if (ticks == 0)
                            {
                                str = "-";
                            }
                            else
                            {
                                double n = delta.ports[port - 1].totalInvalid / (ticks / 1000.0);
                                str = n.ToString("#,0");
                            }
                        }
                        break;


                    case CounterType.lessThan64Percent:
                        {
                            PT3Stat portStats = delta.ports[port-1];

                            // Percentages divide by all frames of the interval, valid plus
                            // invalid. Each counter is cast to double before the addition, so two
                            // large ulong counts cannot wrap around.
                            double total = (double)portStats.totalInvalid + (double)portStats.totalValid;

                            if (total > 0)
                            {
                                // Example: 30 small frames among 1,200 frames give 30 / 1200 * 100
                                // = 2.5, shown as 2.5; "0.##" keeps at most two decimals, so 1 of
                                // 3 shows as 33.33.
                                double percent = (portStats.lessThan64 / total) * 100;
                                str = percent.ToString("0.##");
                            }
                            else
                            {
                            }
                        }
                        break;

                    case CounterType.betwen64And1518Percent:
                        {
                            PT3Stat portStats = delta.ports[port-1];

                            double total = (double)portStats.totalInvalid + (double)portStats.totalValid;

                            if (total > 0)
                            {
                                double percent = (portStats.betwen64And1518 / total) * 100;
                                str = percent.ToString("0.##");
                            }
                            else
                            {
                            }
                        }
                        break;

                    case CounterType.moreThan1518Percent:
                        {
                            PT3Stat portStats = delta.ports[port-1];

                            double total = (double)portStats.totalInvalid + (double)portStats.totalValid;

                            if (total > 0)
                            {
                                double percent = (portStats.moreThan1518 / total) * 100;
                                str = percent.ToString("0.##");
                            }
                            else
                            {
                            }
                        }
                        break;

                    case CounterType.collisionPercent:
                        {
                            PT3Stat portStats = delta.ports[port-1];

                            double total = (double)portStats.totalInvalid + (double)portStats.totalValid;

                            if (total > 0)
                            {
                                double percent = (portStats.collision / total) * 100;
                                str = percent.ToString("0.##");
                            }
                            else
                            {
                            }
                        }
                        break;

                    case CounterType.crcErrorPercent:
                        {
                            PT3Stat portStats = delta.ports[port-1];

                            double total = (double)portStats.totalInvalid + (double)portStats.totalValid;

                            if (total > 0)
                            {
                                double percent = (portStats.crcError / total) * 100;
                                str = percent.ToString("0.##");
                            }
                            else
                            {
                            }
                        }
                        break;

                    case CounterType.jabberPercent:
                        {
                            PT3Stat portStats = delta.ports[port-1];

                            double total = (double)portStats.totalInvalid + (double)portStats.totalValid;

                            if (total > 0)
                            {
                                double percent = (portStats.jabber / total) * 100;
                                str = percent.ToString("0.##");
                            }
                            else
                            {
                            }
                        }
                        break;

                    case CounterType.totalValidPercent:
                        {
                            PT3Stat portStats = delta.ports[port-1];

                            // valid is already a double here, so totalInvalid + valid is a
                            // floating-point addition, just as with the casts above.
                            double valid = portStats.totalValid;
                            double total = portStats.totalInvalid + valid;

                            if (total > 0)
                            {
                                double percent = (valid / total) * 100;
                                str = percent.ToString("0.##");
                            }
                            else
                            {
                            }
                        }
                        break;

                    case CounterType.totalInvalidPercent:
                        {
                            PT3Stat portStats = delta.ports[port-1];

                            // For the same interval the valid and invalid percents add up to 100,
                            // apart from display rounding.
                            double invalid = portStats.totalInvalid;
                            double total = portStats.totalValid + invalid;

                            if (total > 0)
                            {
                                double percent = (invalid / total) * 100;
                                str = percent.ToString("0.##");
                            }
                            else
                            {
                            }
                        }
                        break;


                    case CounterType.bwPercent:
                        {
                            // Substract keeps the newer sample's bwPercent, so this is the current
                            // bandwidth.
                            float bwp = delta.ports[port - 1].bwPercent;
                            str = bwp.ToString("0.##");
                        }
                        break;


                    case CounterType.droppedTotal:
                        {
                            // Reads the device's running count from stat, not delta, so the Zero
                            // and Reset baselines have no effect on what this shows.
                            UInt64 n = stat.droppedCount;
                            str = n.ToString("#,0");
                        }
                        break;


                    case CounterType.linkUp:
                        {
                            // Integer division by 50000000 truncates linkUp to whole seconds for
                            // the h:mm:ss display, and hours are not wrapped. Example: linkUp
                            // 200,000,000,000 gives n = 4,000, then s = 40, m = 66 and then 6, and
                            // h = 1, shown as 1:06:40.
                            UInt64 n = stat.linkUp / 50000000;

                            UInt64 s = n % 60;
                            UInt64 m = n / 60;
                            UInt64 h = m / 60;
                            m %= 60;

                            str = h.ToString() + ":" + m.ToString("00") + ":" + s.ToString("00");
                        }
                        break;

                    case CounterType.linkDown:
                        {
                            // linkDown uses floating division by the same divisor and keeps up to
                            // three decimals: 75,000,000 shows as 1.5s.
                            double n = stat.linkDown / 50000000.0;

                            str = n.ToString("0.###") + "s";
                        }
                        break;


                    case CounterType.hwDropped:
                        {
                            // Adds the hardware drop counters of both ports from stat, so the
                            // counter's own port is ignored and no baseline applies.
                            UInt64 v = stat.ports[1].hwDropped + stat.ports[0].hwDropped;
                            str = v.ToString("#,0");
                        }
                        break;


                    case CounterType.POEVoltage1:
                        {
                            // PoE values come straight from the sample through the index constants
                            // of PT3StatisticsV1, with at most three decimals and a unit suffix.
                            double v = stat.POEMeasures[PT3StatisticsV1.POEVoltage1Index];

                            str = v.ToString("0.###") + "V";
                        }
                        break;

                    case CounterType.POECurrent1:
                        {
                            double v = stat.POEMeasures[PT3StatisticsV1.POECurrent1Index];

                            str = v.ToString("0.###") + "A";
                        }
                        break;

                    case CounterType.POEPower1:
                        {
                            double I = stat.POEMeasures[PT3StatisticsV1.POECurrent1Index];
                            // Power is the product of the same channel's voltage and current: 48 V
                            // at 0.25 A gives 12, shown as 12W.
                            double P = stat.POEMeasures[PT3StatisticsV1.POEVoltage1Index] * I;

                            str = P.ToString("0.###") + "W";
                        }
                        break;

                    case CounterType.POEVoltage2:
                        {
                            double v = stat.POEMeasures[PT3StatisticsV1.POEVoltage2Index];

                            str = v.ToString("0.###") + "V";
                        }
                        break;

                    case CounterType.POECurrent2:
                        {
                            double v = stat.POEMeasures[PT3StatisticsV1.POECurrent2Index];

                            str = v.ToString("0.###") + "A";
                        }
                        break;

                    case CounterType.POEPower2:
                        {
                            double I = stat.POEMeasures[PT3StatisticsV1.POECurrent2Index];
                            double P = stat.POEMeasures[PT3StatisticsV1.POEVoltage2Index] * I;

                            str = P.ToString("0.###") + "W";
                        }
                        break;
                }


            // Rate and percent types make this sample the next baseline, so their following delta
            // spans one update interval; a pending Zero is dropped because the baseline moves
            // anyway.
            switch (type)
            {
                case CounterType.lessThan64Rate:
                case CounterType.betwen64And1518Rate:
                case CounterType.moreThan1518Rate:
                case CounterType.collisionRate:
                case CounterType.crcErrorRate:
                case CounterType.jabberRate:
                case CounterType.bytesRate:
                case CounterType.totalValidRate:
                case CounterType.totalInvalidRate:

                case CounterType.lessThan64Percent:
                case CounterType.betwen64And1518Percent:
                case CounterType.moreThan1518Percent:
                case CounterType.collisionPercent:
                case CounterType.crcErrorPercent:
                case CounterType.jabberPercent:
                case CounterType.totalValidPercent:
                case CounterType.totalInvalidPercent:
                case CounterType.bwPercent:
                    doZero = 0;
                    lastStats.CopyFrom(stat);
                    break;

                case CounterType.lessThan64Total:
                case CounterType.betwen64And1518Total:
                case CounterType.moreThan1518Total:
                case CounterType.collisionTotal:
                case CounterType.crcErrorTotal:
                case CounterType.jabberTotal:
                case CounterType.bytesTotal:
                case CounterType.totalValidTotal:
                case CounterType.totalInvalidTotal:

                case CounterType.droppedTotal:

                case CounterType.hwDropped:

                case CounterType.POEVoltage1:
                case CounterType.POECurrent1:
                case CounterType.POEPower1:
                case CounterType.POEVoltage2:
                case CounterType.POECurrent2:
                case CounterType.POEPower2:
                    if (doZero != 0)
                    {
                        doZero = 0;
                        lastStats.CopyFrom(stat);
                    }
                    break;
            }

            // Update may run on a thread other than the label's; Invoke runs setValue on the
            // label's thread and waits for it to finish before Update returns.
            if (label.InvokeRequired)
            {
                SetStringDelegate fd = new SetStringDelegate(setValue);
                label.Invoke(fd, new object[] { str });
            }
            else
            {
                setValue(str);
            }
        }
    }

    /// <summary>
    /// Pause only blocks the label write in setValue while Update keeps computing and moving
    /// baselines. After Resume, rate and percent types show the last interval at once, and totals
    /// include what came in while paused.
    /// </summary>
    public virtual void Pause()
    {
        paused = 1;
    }
    public virtual void Resume()
    {
        paused = 0;
    }

    /// <summary>
    /// Only sets the flag; the next version 1 Update gives totals a fresh baseline and makes rate,
    /// percent and link types skip one display.
    /// </summary>
    public virtual void Reset()
    {
        doReset = 1;
    }

    /// <summary>
    /// Only sets the flag; the next version 1 Update makes that sample the baseline for totals,
    /// while rate and percent types clear it with no further effect because they rebase every call.
    /// </summary>
    public virtual void Zero()
    {
        doZero = 1;
    }


    /// <summary>
    /// Reached on the label's thread when called through Invoke; the paused check makes a paused
    /// counter keep its last text.
    /// </summary>
    protected void setValue(string s)
    {
        if (paused == 0)
        {
            label.Text = s;
        }
    }

    /// <summary>
    /// Returns 1 for the nine rate types, matching the rate group in Update's switches.
    /// </summary>
    protected byte isRateCounter()
    {
        switch (type)
        {
            case CounterType.lessThan64Rate:
            case CounterType.betwen64And1518Rate:
            case CounterType.moreThan1518Rate:
            case CounterType.collisionRate:
            case CounterType.crcErrorRate:
            case CounterType.jabberRate:
            case CounterType.bytesRate:
            case CounterType.totalValidRate:
            case CounterType.totalInvalidRate:
                return 1;
        }

        return 0;
    }

    /// <summary>
    /// Nine percent types, counting bwPercent, although its value is read directly and is not a
    /// ratio of two counters.
    /// </summary>
    protected byte isPercentCounter()
    {
        switch (type)
        {
            case CounterType.lessThan64Percent:
            case CounterType.betwen64And1518Percent:
            case CounterType.moreThan1518Percent:
            case CounterType.collisionPercent:
            case CounterType.crcErrorPercent:
            case CounterType.jabberPercent:
            case CounterType.totalValidPercent:
            case CounterType.totalInvalidPercent:
            case CounterType.bwPercent:
                return 1;
        }

        return 0;
    }

    /// <summary>
    /// Matches the group that Update gives a fresh baseline on Reset and rebases on Zero: nine
    /// per-port totals, droppedTotal, hwDropped and the six PoE types. linkUp and linkDown belong
    /// to none of the three helpers.
    /// </summary>
    protected byte isTotalCounter()
    {
        switch (type)
        {
            case CounterType.lessThan64Total:
            case CounterType.betwen64And1518Total:
            case CounterType.moreThan1518Total:
            case CounterType.collisionTotal:
            case CounterType.crcErrorTotal:
            case CounterType.jabberTotal:
            case CounterType.bytesTotal:
            case CounterType.totalValidTotal:
            case CounterType.totalInvalidTotal:

            case CounterType.droppedTotal:
            case CounterType.hwDropped:

            case CounterType.POEVoltage1:
            case CounterType.POECurrent1:
            case CounterType.POEPower1:
            case CounterType.POEVoltage2:
            case CounterType.POECurrent2:
            case CounterType.POEPower2:
                return 1;
        }

        return 0;
    }
}
