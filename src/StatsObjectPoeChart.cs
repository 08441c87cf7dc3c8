/*
 * Keeps a rolling window of up to 60 PoE samples and draws them on a WinForms chart. Each sample
 * is a date plus a voltage and a current for each of two channels. Update appends a sample from
 * version 1 statistics, applying any pending reset first, then redraws on the chart's UI thread.
 * Pause, Resume and Reset only set byte flags, which Update and doRefresh read later, so a reset
 * takes effect at the next sample.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;
using System.Linq;


public class StatsObjectPoeChart : StatsObject
{
    protected delegate void refreshDelegate();

    /// <summary>
    /// The five history lists are parallel: index i in each belongs to the same sample, so they are
    /// added, trimmed and cleared together to keep their counts equal.
    /// </summary>
    private List<double> voltage1History;
    private List<double> current1History;

    private List<double> voltage2History;
    private List<double> current2History;

    private List<ulong> dateHistory;

    protected byte paused;
    protected byte doReset;
    protected byte doZero;
    protected Chart chart;
    protected int port;

    public StatsObjectPoeChart(Chart chart, int port)
    {
        this.paused = 0;
        this.doReset = 0;
        this.chart = chart;
        // Stored zero-based, so a port of 1 becomes 0.
        this.port = port - 1;
        this.dateHistory = new List<ulong>();
        this.voltage1History = new List<double>();
        this.current1History = new List<double>();

        this.voltage2History = new List<double>();
        this.current2History = new List<double>();
    }

    public virtual void Update(PT3Statistics stats)
    {
        // Statistics of any other version are ignored: nothing is stored and the chart is not
        // redrawn.
        if (stats.version == 1)
        {
            PT3StatisticsV1 myStats = stats.statsV1;
            // If necessary, reset the history
            if (doReset != 0)
            {
                doReset = 0;
                dateHistory.Clear();
                voltage1History.Clear();
                current1History.Clear();

                voltage2History.Clear();
                current2History.Clear();
            }

            // Update the voltage, current and date histories
            if (dateHistory.Count >= 60)
            {
                // Once 60 samples are held, the oldest is dropped from every list before
                // appending, so the count goes 60, 59, then back to 60.
                dateHistory.RemoveAt(0);
                voltage1History.RemoveAt(0);
                current1History.RemoveAt(0);

                voltage2History.RemoveAt(0);
                current2History.RemoveAt(0);
            }

            dateHistory.Add(myStats.date);
            voltage1History.Add(myStats.POEMeasures[PT3StatisticsV1.POEVoltage1Index]);
            current1History.Add(myStats.POEMeasures[PT3StatisticsV1.POECurrent1Index]);
            voltage2History.Add(myStats.POEMeasures[PT3StatisticsV1.POEVoltage2Index]);
            current2History.Add(myStats.POEMeasures[PT3StatisticsV1.POECurrent2Index]);

            // Refresh the graph
            if (chart.InvokeRequired)
            {
                // Chart controls must be used on the thread that created them, so calls from
                // another thread are marshalled with Invoke, which waits until the redraw
                // finishes.
                refreshDelegate del = new refreshDelegate(doRefresh);
                chart.Invoke(del);
            }
            else
            {
                doRefresh();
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
        this.doReset = 1;
    }

    public virtual void Zero()
    {
        this.doZero = 1;
    }

    protected void doRefresh()
    {
        // While paused, samples still accumulate but the chart keeps its last view, so the first
        // refresh after Resume shows the whole current window.
        if (paused == 0)
        {
            // Force the ChartArea to recalculate its Y axis scale
            chart.ChartAreas["ChartArea1"].AxisY.Maximum = Double.NaN;
            chart.ChartAreas["ChartArea1"].RecalculateAxesScale();

            // Update the chart
            chart.Series["Current 1"].Points.DataBindXY(dateHistory, new List<double>[] { current1History });
            chart.Series["Voltage 1"].Points.DataBindXY(dateHistory, new List<double>[] { voltage1History });
            chart.Series["Current 2"].Points.DataBindXY(dateHistory, new List<double>[] { current2History });
            chart.Series["Voltage 2"].Points.DataBindXY(dateHistory, new List<double>[] { voltage2History });

            // Guards ElementAt, which would throw on an empty history.
            if (dateHistory.Count > 0)
            {
                // Set fixed minimum and maximum for the X axis
                chart.ChartAreas["ChartArea1"].AxisX.Maximum = dateHistory.ElementAt(dateHistory.Count - 1);
                // The X range ends at the newest date and starts 60000 before it, so a newest date
                // of 120000 gives a range from 60000 to 120000.
                chart.ChartAreas["ChartArea1"].AxisX.Minimum = dateHistory.ElementAt(dateHistory.Count - 1) - 60000d;

                // Force the ChartArea to recalculate its Y axis scale
                chart.ChartAreas["ChartArea1"].AxisY.Maximum = Double.NaN;
                chart.ChartAreas["ChartArea1"].RecalculateAxesScale();
                // A Y range narrower than 0.1 gets 0.05 added to its maximum, so 12.0 to 12.04
                // becomes 12.0 to 12.09. The grid interval set below is a fifth of the final
                // range.
                if (chart.ChartAreas["ChartArea1"].AxisY.Maximum - chart.ChartAreas["ChartArea1"].AxisY.Minimum < 0.1)
                {
                    // This works around a known issue with fixed axis in MSChart
                    chart.ChartAreas["ChartArea1"].AxisY.Maximum = chart.ChartAreas["ChartArea1"].AxisY.Maximum + 0.05;
                }

                // Calculate and set the interval between each grid line
                chart.ChartAreas["ChartArea1"].AxisY.MajorGrid.Interval = (chart.ChartAreas["ChartArea1"].AxisY.Maximum - chart.ChartAreas["ChartArea1"].AxisY.Minimum) / 5;
            }
        }
    }
}
