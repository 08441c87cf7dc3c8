/*
 * Draws a chart of one port's traffic history at four time resolutions. The constructor builds
 * four StatsObjectGraphScale instances with ratios 1, 6, 60 and 360 over the same base interval
 * and tick count. Update feeds each version-1 sample to all of them and then redraws on the
 * chart's own thread. doRefresh binds only the scale chosen by setScale, picks percentage or rate
 * lists by showPercent, and fixes the X axis to a sliding window that ends at the newest point.
 * setSerie and setSeries only toggle which series are visible, and Pause freezes drawing while the
 * scales keep recording.
 */
using System;
using System.Collections.Generic;

public class StatsObjectGraph : StatsObject
{
    /// <summary>
    /// Values are single bits, so several series can be combined into one mask for setSeries;
    /// setSerie maps each bit to one chart series name.
    /// </summary>
    public enum SerieType
    {
        lessThan64 = 1,
        between64And1518 = 2,
        moreThan1518 = 4,
        collision = 8,
        crcError = 16,
        jabber = 32,
        totalValid = 64,
        totalInvalid = 128,
        bwPercent = 256
    }

    /// <summary>
    /// Non-zero makes doRefresh bind the percentage lists and zero binds the rate lists. It is read
    /// on every refresh, so a change shows at the next sample.
    /// </summary>
    public byte showPercent;

    protected System.Windows.Forms.DataVisualization.Charting.Chart chart;
    protected int port;
    protected ulong interval;
    protected uint nTicks;

    private StatsObjectGraphScale[] scales;
    private int selectedScale;

    protected byte paused = 0;
    protected byte doReset = 0;
    protected byte doZero;

    private StatsObjectGraph() { }

    public StatsObjectGraph(System.Windows.Forms.DataVisualization.Charting.Chart chart, int port)
    {
        this.chart = chart;
        this.port = port;
        this.interval = 10000;
        this.nTicks = 10;
        this.selectedScale = 0;
        this.showPercent = 0;

        // Position matters because setScale picks a scale by index: index 0 is the finest (one
        // point per sample) and index 3 the coarsest (one point per 360 samples).
        this.scales = new StatsObjectGraphScale[4];

        this.scales[0] = new StatsObjectGraphScale(port, 1, (int)this.interval, (int)this.nTicks);
        this.scales[1] = new StatsObjectGraphScale(port, 6, (int)this.interval, (int)this.nTicks);
        this.scales[2] = new StatsObjectGraphScale(port, 60, (int)this.interval, (int)this.nTicks);
        this.scales[3] = new StatsObjectGraphScale(port, 360, (int)this.interval, (int)this.nTicks);
    }

    /// <summary>
    /// Samples of any other version are ignored, so neither the scales nor the chart change.
    /// </summary>
    public virtual void Update(PT3Statistics stats)
    {
        if (stats.version == 1)
        {
            // Every scale is updated on every sample, even while paused or not selected, so
            // switching scale at once shows history that has already been built.
            foreach (StatsObjectGraphScale scale in scales)
            {
                scale.Update(stats);
            }
            // Chart properties must be set on the thread that owns the control. Invoke blocks this
            // caller until doRefresh has run there.
            if (this.chart.InvokeRequired)
            {
                this.chart.Invoke(new refreshDelegate(this.doRefresh), new object[0]);
            }
            else
            {
                this.doRefresh();
            }
        }
    }

    /// <summary>
    /// Any non-zero value of checked enables the series. Afterwards the Y maximum goes back to
    /// automatic and is rescaled, so the axis fits only the series that are still visible.
    /// </summary>
    public void setSerie(SerieType type, byte @checked)
    {
        switch (type)
        {
            case SerieType.bwPercent:
                chart.Series["Bandwidth Usage"].Enabled = @checked != 0;
                break;
            case SerieType.lessThan64:
                chart.Series["Size < 64"].Enabled = @checked != 0;
                break;
            case SerieType.between64And1518:
                chart.Series["64 < Size < 1518"].Enabled = @checked != 0;
                break;
            case SerieType.moreThan1518:
                chart.Series["Size > 1518"].Enabled = @checked != 0;
                break;
            case SerieType.collision:
                chart.Series["Collisions"].Enabled = @checked != 0;
                break;
            case SerieType.crcError:
                chart.Series["CRC Errors"].Enabled = @checked != 0;
                break;
            case SerieType.jabber:
                chart.Series["Jabbers"].Enabled = @checked != 0;
                break;
            case SerieType.totalValid:
                chart.Series["Valid Packets"].Enabled = @checked != 0;
                break;
            case SerieType.totalInvalid:
                chart.Series["Invalid Packets"].Enabled = @checked != 0;
                break;
        }
        chart.ChartAreas["ChartArea1"].AxisY.Maximum = Double.NaN;
        chart.ChartAreas["ChartArea1"].RecalculateAxesScale();
    }

    public void setSeries(SerieType val)
    {
        // All 32 bits are tested, so one call sets every series on or off. Bits with no matching
        // case only cause an axis rescale. Example: val 9 (lessThan64 | collision) enables Size <
        // 64 and Collisions and disables the other seven.
        for (int i = 0; i < 32; i++)
        {
            int bit = (1 << i);
            byte bit_val = ((bit & (int)val) == 0) ? (byte)0 : (byte)1;
            this.setSerie((SerieType)bit, bit_val);

        }
    }

    /// <summary>
    /// The index is not range-checked; it must be 0 to 3 because doRefresh uses it directly to
    /// index scales.
    /// </summary>
    public void setScale(int index)
    {
        this.selectedScale = index;
    }

    /// <summary>
    /// The scales clear their lists at their next Update, not during this call.
    /// </summary>
    public virtual void Reset()
    {
        this.doReset = 1;
        for (int i = 0; i < scales.Length; i++)
        {
            scales[i].Reset();
        }
    }

    /// <summary>
    /// This only stops redrawing; Update still feeds every scale.
    /// </summary>
    public virtual void Pause()
    {
        this.paused = 1;
    }

    public virtual void Resume()
    {
        this.paused = 0;
    }

    public virtual void Zero()
    {
        this.doZero = 1;
    }

    /// <summary>
    /// While paused nothing is rebound, so the chart keeps its last picture.
    /// </summary>
    protected void doRefresh()
    {
        if (this.paused == 0)
        {
            chart.ChartAreas["ChartArea1"].AxisY.Maximum = Double.NaN;
            chart.ChartAreas["ChartArea1"].RecalculateAxesScale();
            // DataBindXY takes dateHistory as X and one list as Y. Both come from the same scale,
            // which keeps them the same length.
            if (this.showPercent != 0)
            {
                this.chart.Series["Bandwidth Usage"].Points.DataBindXY(scales[selectedScale].dateHistory, new List<float>[] { scales[selectedScale].BWHistory });
                this.chart.Series["Size < 64"].Points.DataBindXY(scales[selectedScale].dateHistory, new List<double>[] { scales[selectedScale].lessThan64History });
                this.chart.Series["64 < Size < 1518"].Points.DataBindXY(scales[selectedScale].dateHistory, new List<double>[] { scales[selectedScale].between64And1518History });
                this.chart.Series["Size > 1518"].Points.DataBindXY(scales[selectedScale].dateHistory, new List<double>[] { scales[selectedScale].moreThan1518History });
                this.chart.Series["Collisions"].Points.DataBindXY(scales[selectedScale].dateHistory, new List<double>[] { scales[selectedScale].collisionHistory });
                this.chart.Series["CRC Errors"].Points.DataBindXY(scales[selectedScale].dateHistory, new List<double>[] { scales[selectedScale].crcHistory });
                this.chart.Series["Jabbers"].Points.DataBindXY(scales[selectedScale].dateHistory, new List<double>[] { scales[selectedScale].jabberHistory });
                this.chart.Series["Valid Packets"].Points.DataBindXY(scales[selectedScale].dateHistory, new List<double>[] { scales[selectedScale].validHistory });
                this.chart.Series["Invalid Packets"].Points.DataBindXY(scales[selectedScale].dateHistory, new List<double>[] { scales[selectedScale].invalidHistory });
            }
            else
            {
                // In rate mode, Bandwidth Usage shows the bytesN rate instead of the averaged
                // bandwidth percentage.
                this.chart.Series["Bandwidth Usage"].Points.DataBindXY(scales[selectedScale].dateHistory, new List<ulong>[] { scales[selectedScale].bytesN });
                this.chart.Series["Size < 64"].Points.DataBindXY(scales[selectedScale].dateHistory, new List<ulong>[] { scales[selectedScale].lessThan64HistoryN });
                this.chart.Series["64 < Size < 1518"].Points.DataBindXY(scales[selectedScale].dateHistory, new List<ulong>[] { scales[selectedScale].between64And1518HistoryN });
                this.chart.Series["Size > 1518"].Points.DataBindXY(scales[selectedScale].dateHistory, new List<ulong>[] { scales[selectedScale].moreThan1518HistoryN });
                this.chart.Series["Collisions"].Points.DataBindXY(scales[selectedScale].dateHistory, new List<ulong>[] { scales[selectedScale].collisionHistoryN });
                this.chart.Series["CRC Errors"].Points.DataBindXY(scales[selectedScale].dateHistory, new List<ulong>[] { scales[selectedScale].crcHistoryN });
                this.chart.Series["Jabbers"].Points.DataBindXY(scales[selectedScale].dateHistory, new List<ulong>[] { scales[selectedScale].jabberHistoryN });
                this.chart.Series["Valid Packets"].Points.DataBindXY(scales[selectedScale].dateHistory, new List<ulong>[] { scales[selectedScale].validHistoryN });
                this.chart.Series["Invalid Packets"].Points.DataBindXY(scales[selectedScale].dateHistory, new List<ulong>[] { scales[selectedScale].invalidHistoryN });
            }

            // With no points yet, the axes keep their previous range.
            if (scales[selectedScale].dateHistory.Count > 0)
            {
                // One grid line per emitted point: for scale 1 (ratio 6, base interval 10000) the
                // interval is 60000.
                chart.ChartAreas["ChartArea1"].AxisX.MajorGrid.Interval = 
                    scales[selectedScale].ratio * (long)scales[selectedScale].baseInterval;

                Double max = scales[selectedScale].dateHistory[scales[selectedScale].dateHistory.Count - 1];
                // The window reaches nTicks points back from the newest date. Example: ratio 60,
                // base interval 10000 and nTicks 10 give a width of 6000000, so a newest date of
                // 9000000 gives a minimum of 3000000.
                Double min = scales[selectedScale].dateHistory[scales[selectedScale].dateHistory.Count - 1] - 
                    scales[selectedScale].ratio * (double)scales[selectedScale].baseInterval * scales[selectedScale].nTicks;

                chart.ChartAreas["ChartArea1"].AxisX.Maximum =  max;
                chart.ChartAreas["ChartArea1"].AxisX.Minimum = min;
                chart.ChartAreas["ChartArea1"].AxisY.Maximum = Double.NaN;
                chart.ChartAreas["ChartArea1"].RecalculateAxesScale();
                // When every bound value is zero, the automatic maximum comes out as 0. Pinning it
                // to 1 gives the Y axis a usable range.
                if (chart.ChartAreas["ChartArea1"].AxisY.Maximum == 0)
                {
                    chart.ChartAreas["ChartArea1"].AxisY.Maximum = 1;
                }
            }
        }
    }

    protected delegate void refreshDelegate();
}
