/*
 * Checks how the graph scale and the log turn successive PT3Statistics samples into plotted points
 * and threshold lines. Two tests drive a PT3I2CStatsProvider over an opened tap whose traffic
 * lines set the counters, and sleep between Update calls so that real time passes. The others feed
 * hand-built samples with chosen dates straight into Update. The first sample, and the first after
 * Reset, is only a baseline, so counts and rates come from differences between samples.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class GraphLogTests
{
    // A hand-built sample: the counters of one port (1 or 2) at a date in ms.
    static PT3Statistics Sample(ulong date, int port, ulong valid, ulong crc, float bw = 0, ulong bytes = 0)
    {
        // Frames in the 64-1518 range are valid plus crc, and totalInvalid equals crc. A sample
        // with valid 90 and crc 10 therefore carries 100 frames, of which 10 % are CRC errors.
        PT3Statistics s = new PT3Statistics();
        s.statsV1.date = date;
        PT3Stat p = s.statsV1.ports[port - 1];
        p.totalValid = valid;
        p.betwen64And1518 = valid + crc;
        p.crcError = crc;
        p.totalInvalid = crc;
        p.bwPercent = bw;
        p.bytes = bytes;
        return s;
    }

    // A provider on the tap stand-in, as Form1 sets it up when the tap goes online.
    static unsafe PT3I2CStatsProvider Provider(params string[] traffic)
    {
        // setStatsDevice gets the version and features objects that Tap builds on the opened
        // device, before anything is registered or updated.
        PT3Device* dev = Tap.Open(traffic);
        PT3I2CStatsProvider sp = new PT3I2CStatsProvider();
        sp.setStatsDevice(Tap.Version(dev), Tap.Features(dev));
        return sp;
    }

    [Fact]
    public void GraphScaleKeepsAPointOfTheTapsTrafficForEachSample()
    {
        PT3I2CStatsProvider sp = Provider("1 1000 64 ipv4 udp", "1 50 512 crc");
        // Port 1 with a ratio of 1, so each Update after the first yields a point: three Updates
        // give two points, and the second point is checked against the traffic lines.
        StatsObjectGraphScale scale = new StatsObjectGraphScale(1, 1, 10000, 10);
        sp.Register(scale);
        for (int i = 0; i < 3; i++)
        {
            sp.Update();
            Thread.Sleep(300);
        }
        Assert.Equal(2, scale.dateHistory.Count);
        // The 300 ms sleep between Updates shows up as a date gap of at least 300 ms.
        Assert.True(scale.dateHistory[1] - scale.dateHistory[0] >= 300);
        // 50 CRC errors of 1050 frames a second; 1000 valid frames a second.
        Assert.InRange(scale.crcHistory[1], 4.3, 5.2);
        Assert.InRange(scale.validHistoryN[1], 950UL, 1050UL);
        // (1000 * 84 + 50 * 532) * 8 bits of 1 Gb/s.
        Assert.InRange(scale.BWHistory[1], 0.088f, 0.089f);
    }

    [Fact]
    public void LogWritesALineWhenTheTapsCrcLevelCrossesTheThreshold()
    {
        // Port 2 is logged as TX: 20 CRC frames of 220 give about 9.1 %, above the threshold of 5
        // set below.
        PT3I2CStatsProvider sp = Provider("2 200 1518 ipv4 tcp", "2 20 300 crc");
        using (TextBox box = new TextBox())
        {
            StatsObjectLog log = new StatsObjectLog(box);
            sp.RegisterLog(log);
            // Only the fourth value, the TX CRC level, is set and enabled, so no other value can
            // add a line.
            log.setThresholds(0, 0, 0, 5);
            log.setThresholdsEnable(0, 0, 0, 1);
            sp.Update();
            Thread.Sleep(300);
            // The first Update is a baseline; only the second, 300 ms later, can produce the
            // single line.
            sp.Update();
            string[] lines = box.Text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Single(lines);
            // The line starts with an hh:mm:ss time; the percentage may come out as 8, 9 or 10,
            // with or without decimals.
            Assert.Matches(@"^\d\d:\d\d:\d\d TX CRC errors above 5 %: (8|9|10)(\.\d+)? %$", lines[0]);
            // Raising the threshold to 50 while the level stays near 9 % makes the next Update log
            // the crossing back down, with the new threshold in its text.
            log.setThresholds(0, 0, 0, 50);
            Thread.Sleep(300);
            sp.Update();
            Assert.Contains("TX CRC errors back below 50 %", box.Text);
        }
    }

    [Fact]
    public void LogCountsCrcSinceThePreviousSampleAndSkipsBaselinesPausesAndDisabledValues()
    {
        using (TextBox box = new TextBox())
        {
            StatsObjectLog log = new StatsObjectLog(box);
            // The baseline sample below exceeds several of these thresholds yet writes nothing.
            log.setThresholds(50, 0, 50, 4);
            log.setThresholdsEnable(1, 0, 1, 1);
            log.Update(Sample(0, 1, 900, 100, 90));          // baseline: RX at 10 % CRC, 90 % bandwidth
            Assert.Equal("", box.Text);
            log.Update(Sample(1000, 2, 90, 10, 20));         // TX 10 % CRC > 4; TX bandwidth 20 % > 0 but not enabled
            // Substring(9) drops the eight-character time and its space. The 10 % is 10 CRC frames
            // of the 100 counted on port 2 since the baseline, whose port 2 counters are zero.
            Assert.Equal("TX CRC errors above 4 %: 10 %" + Environment.NewLine, box.Text.Substring(9));
            box.Clear();
            log.Update(Sample(2000, 2, 190, 10));            // 0 of 100 new frames: back below (5 % overall)
            Assert.Contains("TX CRC errors back below 4 %: 0 %", box.Text);
            box.Clear();
            log.Pause();
            log.Update(Sample(3000, 2, 280, 20));            // 10 % while paused: nothing
            Assert.Equal("", box.Text);
            log.Resume();
            // After Resume, Reset makes the 4000 sample a baseline, so the 10 % in it is not
            // reported.
            log.Reset();
            log.Update(Sample(4000, 2, 370, 30));            // baseline after Reset: nothing
            Assert.Equal("", box.Text);
            // Zero likewise makes the next sample a baseline, so the jump from 30 to 130 CRC
            // errors is not logged.
            log.Zero();
            log.Update(Sample(5000, 2, 370, 130));           // baseline after Zero: nothing
            Assert.Equal("", box.Text);
            // From 500 to 600 frames with 10 more CRC errors gives 10 %, above 4 again after the
            // earlier back-below line.
            log.Update(Sample(6000, 2, 460, 140));           // 10 % again after the pause and baselines
            Assert.Contains("TX CRC errors above 4 %: 10 %", box.Text);
        }
    }

    [Fact]
    public void GraphScaleEmitsEveryRatioSamplesWithTheMeanBandwidthAndRates()
    {
        // Port 2 with ratio 6: six samples after the baseline make one point, dated at the last of
        // them.
        StatsObjectGraphScale scale = new StatsObjectGraphScale(2, 6, 10000, 10);
        int[] counts = new int[13];
        for (int i = 0; i < 13; i++)
        {
            // Each step adds 100 valid frames, 25 CRC errors, 50000 bytes and 10 bandwidth points
            // at 1 s intervals.
            scale.Update(Sample((ulong)i * 1000, 2, (ulong)i * 100, (ulong)i * 25, 10 * i, (ulong)i * 50000));
            counts[i] = scale.dateHistory.Count;
        }
        // The first sample is the baseline; samples 2-7 make the first point, 8-13 the second.
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 2 }, counts);
        Assert.Equal(new ulong[] { 6000, 12000 }, scale.dateHistory);
        Assert.Equal(35f, scale.BWHistory[0], 3);                 // mean of 10..60
        Assert.Equal(95f, scale.BWHistory[1], 3);                 // mean of 70..120
        Assert.Equal(20.0, scale.crcHistory[0], 6);               // 150 of 750 frames
        Assert.Equal(50000UL, scale.bytesN[0]);                   // 300000 bytes in 6 s
        // 600 valid frames over the 6 s from 6000 to 12000 give 100 a second.
        Assert.Equal(100UL, scale.validHistoryN[1]);
    }

    [Fact]
    public void GraphScaleTrimsAllListsToItsWindowAndClearsOnReset()
    {
        StatsObjectGraphScale scale = new StatsObjectGraphScale(1, 1, 10000, 10);
        // Fourteen samples 10 s apart on port 1; the one at 0 is the baseline, which leaves 13
        // points from 10000 to 130000.
        for (ulong d = 0; d <= 130000; d += 10000)
            scale.Update(Sample(d, 1, d, 0, 1, d));
        // The window is (10 + 1) * 1 * 10000: points 20000..130000 stay, 10000 goes.
        Assert.Equal(20000UL, scale.dateHistory[0]);
        // The newest point, 130000, minus the 110000 window leaves 20000 to 130000, which is
        // twelve points.
        Assert.Equal(12, scale.dateHistory.Count);
        int[] lengths = { scale.BWHistory.Count, scale.lessThan64History.Count, scale.between64And1518History.Count,
            scale.moreThan1518History.Count, scale.collisionHistory.Count, scale.crcHistory.Count, scale.jabberHistory.Count,
            scale.validHistory.Count, scale.invalidHistory.Count, scale.bytesN.Count, scale.lessThan64HistoryN.Count,
            scale.between64And1518HistoryN.Count, scale.moreThan1518HistoryN.Count, scale.collisionHistoryN.Count,
            scale.crcHistoryN.Count, scale.jabberHistoryN.Count, scale.validHistoryN.Count, scale.invalidHistoryN.Count };
        // Every raw and N history list is trimmed in step with dateHistory, so one index refers to
        // the same point in all of them.
        Assert.All(lengths, n => Assert.Equal(12, n));
        scale.Reset();
        // Reset clears the lists and makes this sample a baseline, so they are still empty after
        // it; only the next sample adds a point.
        scale.Update(Sample(140000, 1, 140000, 0, 1, 140000));
        Assert.Empty(scale.dateHistory);
        Assert.Empty(scale.bytesN);
        scale.Update(Sample(141000, 1, 141000, 0, 1, 141000));
        Assert.Equal(new ulong[] { 141000 }, scale.dateHistory);
    }
}
