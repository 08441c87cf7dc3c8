/*
 * Turns a stream of cumulative per-port statistics samples into aligned history lists at one
 * resolution. Update keeps a baseline sample and averages bandwidth percent over ratio samples.
 * Every ratio-th sample appends one point to each list: the sample date, the averaged bandwidth,
 * and the frame categories both as a share of all frames and as a rate, all from the change since
 * the previous point. The oldest points are dropped once the lists span more than nTicks + 1
 * points of time. Reset only raises a flag, and the clearing happens inside the next Update on the
 * caller's thread.
 */
using System.Collections.Generic;

public class StatsObjectGraphScale: StatsObject
{
    /// <summary>
    /// Every list here and below gets one entry per emitted point and loses its oldest entry
    /// together with the others, so index i in any list matches dateHistory[i].
    /// </summary>
    public List<float> BWHistory;
    public List<double> lessThan64History;
    public List<double> between64And1518History;
    public List<double> moreThan1518History;
    public List<double> collisionHistory;
    public List<double> crcHistory;
    public List<double> jabberHistory;
    public List<double> validHistory;
    public List<double> invalidHistory;
    /// <summary>
    /// Rate lists: each entry is a delta count divided by the delta date over 1000.
    /// </summary>
    public List<ulong> bytesN;
    public List<ulong> lessThan64HistoryN;
    public List<ulong> between64And1518HistoryN;
    public List<ulong> moreThan1518HistoryN;
    public List<ulong> collisionHistoryN;
    public List<ulong> crcHistoryN;
    public List<ulong> jabberHistoryN;
    public List<ulong> validHistoryN;
    public List<ulong> invalidHistoryN;
    /// <summary>
    /// Absolute date of the sample that closed each point, used both as the X values and to decide
    /// trimming.
    /// </summary>
    public List<ulong> dateHistory;

    /// <summary>
    /// Number of samples folded into one point; with 1, every sample after the baseline emits a
    /// point.
    /// </summary>
    public int ratio;

    public ulong baseInterval;
    public uint nTicks;

    private int port;
    /// <summary>
    /// Sample at which the current point started. Deltas are taken against it, and it is
    /// overwritten after each emitted point.
    /// </summary>
    private PT3StatisticsV1 lastStat;
    /// <summary>
    /// Running sum of bwPercent / ratio over the current point's samples, which is their mean once
    /// ratio samples are in.
    /// </summary>
    private double accBW;
    private byte firstUpdate;
    /// <summary>
    /// Counts samples in the current point; when it reaches ratio - 1, the next sample closes the
    /// point.
    /// </summary>
    private int accCounter;

    protected byte paused = 0;
    protected byte doReset = 0;
    protected byte doZero;

    public StatsObjectGraphScale(int port, int ratio, int baseInterval, int nTicks)
    {
        this.port = port;
        this.ratio = ratio;
        this.baseInterval = (ulong)baseInterval;
        this.nTicks = (uint)nTicks;

        this.accCounter = 0;

        BWHistory = new List<float>();
        dateHistory = new List<ulong>();
        lessThan64History = new List<double>();
        between64And1518History = new List<double>();
        moreThan1518History = new List<double>();
        collisionHistory = new List<double>();
        crcHistory = new List<double>();
        jabberHistory = new List<double>();
        validHistory = new List<double>();
        invalidHistory = new List<double>();

        bytesN = new List<ulong>();
        lessThan64HistoryN = new List<ulong>();
        between64And1518HistoryN = new List<ulong>();
        moreThan1518HistoryN = new List<ulong>();
        collisionHistoryN = new List<ulong>();
        crcHistoryN = new List<ulong>();
        jabberHistoryN = new List<ulong>();
        validHistoryN = new List<ulong>();
        invalidHistoryN = new List<ulong>();

        this.firstUpdate = 1;
    }

    public virtual void Update(PT3Statistics stats)
    {
        if (stats.version == 1)
        {
            PT3StatisticsV1 _stats = stats.statsV1;
            PT3StatisticsV1 _currStat;

            // A pending Reset empties all lists and forces a fresh baseline, so no delta spans the
            // reset.
            if (this.doReset != 0)
            {
                this.doReset = 0;
                this.firstUpdate = 1;
                dateHistory.Clear();
                BWHistory.Clear();
                lessThan64History.Clear();
                between64And1518History.Clear();
                moreThan1518History.Clear();
                collisionHistory.Clear();
                crcHistory.Clear();
                jabberHistory.Clear();
                validHistory.Clear();
                invalidHistory.Clear();

                bytesN.Clear();
                lessThan64HistoryN.Clear();
                between64And1518HistoryN.Clear();
                moreThan1518HistoryN.Clear();
                collisionHistoryN.Clear();
                crcHistoryN.Clear();
                jabberHistoryN.Clear();
                validHistoryN.Clear();
                invalidHistoryN.Clear();
                accCounter = 0;
            }

            // The first sample only becomes the baseline, because no point can be computed without
            // a previous sample.
            if (this.firstUpdate != 0)
            {
                this.firstUpdate = 0;

                this.lastStat = new PT3StatisticsV1(_stats);
                this.accBW = 0;
            }
            else
            {
                AccumulateBW(_stats);
                // Example with ratio 6: the next five samples only raise accCounter from 0 to 5,
                // and the sixth finds it at 5 and emits. accBW then holds the mean of six
                // bwPercent values.
                if (accCounter >= ratio - 1)
                {
                    _currStat = new PT3StatisticsV1(_stats);

                    // Substract against lastStat leaves the counts and date elapsed since the
                    // point started, while dateHistory still gets the absolute date from _stats.
                    _currStat.Substract(this.lastStat);

                    dateHistory.Add(_stats.date);
                    BWHistory.Add((float)accBW);
                    // Each category is a share of all frames in the interval. Example: 25 small
                    // frames out of 200 valid plus 50 invalid gives 10.
                    lessThan64History.Add((double)_currStat.ports[port - 1].lessThan64 /
                        (double)(_currStat.ports[port - 1].totalInvalid + _currStat.ports[port - 1].totalValid) * 100);
                    between64And1518History.Add((double)_currStat.ports[port - 1].betwen64And1518 /
                        (double)(_currStat.ports[port - 1].totalInvalid + _currStat.ports[port - 1].totalValid) * 100);
                    moreThan1518History.Add((double)_currStat.ports[port - 1].moreThan1518 /
                        (double)(_currStat.ports[port - 1].totalInvalid + _currStat.ports[port - 1].totalValid) * 100);
                    collisionHistory.Add((double)_currStat.ports[port - 1].collision /
                        (double)(_currStat.ports[port - 1].totalInvalid + _currStat.ports[port - 1].totalValid) * 100);
                    crcHistory.Add((double)_currStat.ports[port - 1].crcError /
                        (double)(_currStat.ports[port - 1].totalInvalid + _currStat.ports[port - 1].totalValid) * 100);
                    jabberHistory.Add((double)_currStat.ports[port - 1].jabber /
                        (double)(_currStat.ports[port - 1].totalInvalid + _currStat.ports[port - 1].totalValid) * 100);
                    validHistory.Add((double)_currStat.ports[port - 1].totalValid /
                        (double)(_currStat.ports[port - 1].totalInvalid + _currStat.ports[port - 1].totalValid) * 100);
                    invalidHistory.Add((double)_currStat.ports[port - 1].totalInvalid /
                        (double)(_currStat.ports[port - 1].totalValid + _currStat.ports[port - 1].totalInvalid) * 100);

                    // Here _currStat.date is the elapsed date, so 5000 bytes over an elapsed 10000
                    // gives 5000 / 10 = 500. The ulong cast drops any fraction.
                    bytesN.Add((ulong)(_currStat.ports[port - 1].bytes / (_currStat.date / 1000.0)));
                    lessThan64HistoryN.Add((ulong)(_currStat.ports[port - 1].lessThan64 / (_currStat.date / 1000.0)));
                    between64And1518HistoryN.Add((ulong)(_currStat.ports[port - 1].betwen64And1518 / (_currStat.date / 1000.0)));
                    moreThan1518HistoryN.Add((ulong)(_currStat.ports[port - 1].moreThan1518 / (_currStat.date / 1000.0)));
                    collisionHistoryN.Add((ulong)(_currStat.ports[port - 1].collision / (_currStat.date / 1000.0)));
                    crcHistoryN.Add((ulong)(_currStat.ports[port - 1].crcError / (_currStat.date / 1000.0)));
                    jabberHistoryN.Add((ulong)(_currStat.ports[port - 1].jabber / (_currStat.date / 1000.0)));
                    validHistoryN.Add((ulong)(_currStat.ports[port - 1].totalValid / (_currStat.date / 1000.0)));
                    invalidHistoryN.Add((ulong)(_currStat.ports[port - 1].totalInvalid / (_currStat.date / 1000.0)));

                    // Starts the next point: the counters are cleared and the baseline moves to
                    // this sample.
                    this.accCounter = 0;
                    this.accBW = 0;
                    this.lastStat.CopyFrom(_stats);

                    // Keeps the span within (nTicks + 1) points of time. Example: ratio 1, base
                    // interval 10000 and nTicks 10 give a limit of 110000. Each pass removes one
                    // entry from every list, so the lists stay the same length.
                    if (dateHistory[dateHistory.Count - 1] - dateHistory[0] > (ulong)((nTicks + 1) * ratio) * baseInterval)
                    {
                        do
                        {
                            dateHistory.RemoveAt(0);
                            BWHistory.RemoveAt(0);
                            lessThan64History.RemoveAt(0);
                            between64And1518History.RemoveAt(0);
                            moreThan1518History.RemoveAt(0);
                            collisionHistory.RemoveAt(0);
                            crcHistory.RemoveAt(0);
                            jabberHistory.RemoveAt(0);
                            validHistory.RemoveAt(0);
                            invalidHistory.RemoveAt(0);

                            bytesN.RemoveAt(0);
                            lessThan64HistoryN.RemoveAt(0);
                            between64And1518HistoryN.RemoveAt(0);
                            moreThan1518HistoryN.RemoveAt(0);
                            collisionHistoryN.RemoveAt(0);
                            crcHistoryN.RemoveAt(0);
                            jabberHistoryN.RemoveAt(0);
                            validHistoryN.RemoveAt(0);
                            invalidHistoryN.RemoveAt(0);
                        } while (dateHistory[dateHistory.Count - 1] - dateHistory[0] > (ulong)((nTicks + 1) * ratio) * baseInterval);
                    }
                }
                else
                {
                    accCounter++;
                }
            }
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
    /// Dividing by ratio before adding makes accBW an average once ratio samples are in. The port
    /// number is 1-based, hence port - 1.
    /// </summary>
    private void AccumulateBW(PT3StatisticsV1 stats)
    {
        accBW += stats.ports[port - 1].bwPercent / (double)ratio;
    }

    private void ResetAccumulatedBW()
    {
        accBW = 0;
    }
}
