/*
 * Watches a sample stream for bandwidth and CRC-error threshold crossings and writes a timestamped
 * line to a TextBox for each crossing. setThresholds and setThresholdsEnable configure four
 * watches. Update compares each sample with the previous one and with the thresholds, and addText
 * appends on the TextBox's own thread. While paused, no line is written and the above flags stay
 * unchanged.
 */
using System;

public class StatsObjectLog : StatsObject
{
    protected System.Windows.Forms.TextBox textbox;
    private byte firstUpdate;
    private PT3StatisticsV1 lastStat;
    
    /// <summary>
    /// Limits in percent, compared with the current bandwidth percent and the CRC percentage for
    /// the interval. A value equal to its limit counts as below.
    /// </summary>
    private double rxBWThr;
    private double txBWThr;
    private double rxCRCThr;
    private double txCRCThr;

    /// <summary>
    /// Non-zero enables a watch. All start disabled, so nothing is logged until setThresholdsEnable
    /// is called.
    /// </summary>
    private byte rxBWThrEn;
    private byte txBWThrEn;
    private byte rxCRCThrEn;
    private byte txCRCThrEn;

    // Whether each watched value (RX BW, TX BW, RX CRC, TX CRC) was above its threshold.
    private bool[] above = new bool[4];
    
    protected byte paused = 0;
    protected byte doReset = 0;
    protected byte doZero;

    private StatsObjectLog() { }

    public StatsObjectLog(System.Windows.Forms.TextBox textbox)
    {
        this.textbox = textbox;
        this.rxBWThrEn = 0;
        this.txBWThrEn = 0;
        this.rxCRCThrEn = 0;
        this.txCRCThrEn = 0;
        this.firstUpdate = 1;
    }

    public void setThresholds(double rxBWThr, double txBWThr, double rxCRCThr, double txCRCThr)
    {
        this.rxBWThr = rxBWThr;
        this.txBWThr = txBWThr;
        this.rxCRCThr = rxCRCThr;
        this.txCRCThr = txCRCThr;
    }

    public void setThresholdsEnable(byte rxBWThrEn, byte txBWThrEn, byte rxCRCThrEn, byte txCRCThrEn)
    {
        this.rxBWThrEn = rxBWThrEn;
        this.txBWThrEn = txBWThrEn;
        this.rxCRCThrEn = rxCRCThrEn;
        this.txCRCThrEn = txCRCThrEn;
    }

    /// <summary>
    /// The first sample, or the first after Reset or Zero, is only the baseline. After it, a line
    /// with the time is written when a watched value goes above its enabled threshold and when it
    /// comes back below. CRC errors are a percentage of the frames since the previous sample.
    /// </summary>
    public virtual void Update(PT3Statistics stats)
    {
        if (stats.version == 1)
        {
            PT3StatisticsV1 stat = stats.statsV1;
            // Reset and Zero behave the same here: both only take a new baseline at the next
            // sample and leave the above flags unchanged.
            if (firstUpdate != 0 || doReset != 0 || doZero != 0)
            {
                firstUpdate = 0;
                doReset = 0;
                doZero = 0;
                lastStat = new PT3StatisticsV1(stat);
                return;
            }
            PT3StatisticsV1 delta = new PT3StatisticsV1(stat);
            delta.Substract(lastStat);
            lastStat.CopyFrom(stat);

            string[] names = { "RX bandwidth", "TX bandwidth", "RX CRC errors", "TX CRC errors" };
            double[] thresholds = { rxBWThr, txBWThr, rxCRCThr, txCRCThr };
            byte[] enables = { rxBWThrEn, txBWThrEn, rxCRCThrEn, txCRCThrEn };
            double[] values = new double[4];
            // ports[0] feeds the RX entries and ports[1] the TX ones. Bandwidth comes from the
            // sample itself and CRC from the delta. With no frames in the interval, the CRC value
            // is 0 instead of a division by zero. Example: 15 CRC errors out of 1500 frames gives
            // 1.
            for (int p = 0; p < 2; p++)
            {
                values[p] = stat.ports[p].bwPercent;
                double total = (double)delta.ports[p].totalValid + (double)delta.ports[p].totalInvalid;
                values[p + 2] = (total > 0) ? delta.ports[p].crcError / total * 100 : 0;
            }
            for (int i = 0; i < 4; i++)
            {
                // Disabling clears the state, so re-enabling while over the limit logs an above
                // line at the next sample.
                if (enables[i] == 0)
                {
                    above[i] = false;
                    continue;
                }
                bool isAbove = values[i] > thresholds[i];
                // Only changes are logged. While paused, the above flags are left alone, so a
                // crossing that still holds after Resume is reported at the next sample.
                if (isAbove != above[i] && paused == 0)
                {
                    above[i] = isAbove;
                    string s = DateTime.Now.ToString("HH:mm:ss") + " " + names[i] + (isAbove ? " above " : " back below ") +
                        thresholds[i].ToString("0.##") + " %: " + values[i].ToString("0.##") + " %" + Environment.NewLine;
                    if (textbox.InvokeRequired)
                    {
                        textbox.Invoke(new AddTextDelegate(addText), new object[] { s });
                    }
                    else
                    {
                        addText(s);
                    }
                }
            }
        }
    }

    public virtual void Pause()
    {
        this.paused = 1;
    }

    public virtual void Resume()
    {
        this.paused = 0;
    }

    public virtual void Reset()
    {
        this.doReset = 1;
    }

    public virtual void Zero()
    {
        this.doZero = 1;
    }

    /// <summary>
    /// Runs on the TextBox's thread and appends nothing while paused.
    /// </summary>
    protected void addText(string s)
    {
        if (this.paused == 0)
        {
            this.textbox.AppendText(s);
        }
    }

    protected delegate void AddTextDelegate(string s); 
}
