/*
 * Checks how PT3Statistics samples become label texts and gauge values. The first two tests use an
 * opened tap and real time: one through a PT3I2CStatsProvider with counters and meters registered
 * per port, one through Form1's PHY register display. The rest feed hand-built port 1 samples with
 * chosen dates into Substract, StatsObjectCounter and the two average meters, and check Pause,
 * Resume, Zero and Reset on them.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using PT3Stats;
using CT = StatsObjectCounter.CounterType;

public class StatisticsTests
{
    [Fact]
    public unsafe void ProviderFillsEachPortsLabelsAndGauges()
    {
        // Port 1: two flows of the same rate, one of jumbo frames with CRC errors; port 2: one flow.
        PT3Device* dev = Tap.Open("1 10000 100 ipv4", "1 10000 2000 crc", "2 50000 64 ucast", "poe 48 0.25 50 0.1");
        PT3I2CStatsProvider sp = new PT3I2CStatsProvider();
        sp.setStatsDevice(Tap.Version(dev), Tap.Features(dev));
        // Each type gets one label per port, stored at labels[port - 1, index].
        CT[] types = { CT.moreThan1518Total, CT.crcErrorTotal, CT.bytesTotal, CT.lessThan64Total, CT.betwen64And1518Rate,
                       CT.crcErrorPercent, CT.totalValidPercent, CT.bwPercent, CT.POEPower1, CT.POEPower2 };
        Label[,] labels = new Label[2, types.Length];
        for (int p = 0; p < 2; p++)
            for (int i = 0; i < types.Length; i++)
                sp.Register(new StatsObjectCounter(labels[p, i] = new Label(), p + 1, types[i]));
        AGauge crc1 = new AGauge(), bw2 = new AGauge(), avBw1 = new AGauge();
        sp.Register(new StatsObjectAvCRCMeter(crc1, 1));
        sp.Register(new StatsObjectAvBwMeter(avBw1, 1));
        sp.Register(new StatsObjectInstantBWMeter(bw2, 2));

        sp.Update();
        Thread.Sleep(500);
        sp.Update();

        // Labels carry thousands separators, which are removed before parsing.
        ulong jumbo = ulong.Parse(labels[0, 0].Text.Replace(",", ""));
        Assert.True(jumbo >= 5000);
        Assert.Equal(labels[0, 0].Text, labels[0, 1].Text);
        // Both port 1 flows run at the same rate, so 2000 + 100 bytes per jumbo frame gives the
        // byte total.
        Assert.Equal((jumbo * 2100).ToString("#,0"), labels[0, 2].Text);
        Assert.Equal("0", labels[0, 3].Text);
        Assert.InRange(double.Parse(labels[0, 4].Text.Replace(",", "")), 9800, 10200);
        // Half the port 1 frames carry CRC errors, so the CRC and valid percentages are both 50.
        Assert.Equal("50", labels[0, 5].Text);
        Assert.Equal("50", labels[0, 6].Text);
        // (10000 × 120 + 10000 × 2020) × 8 = 171,200,000 bits a second, which is 17.12 % of 1
        // Gb/s; each frame counts 20 bytes more than its line size.
        Assert.Equal("17.12", labels[0, 7].Text);
        // 12W and 5W are the products of the poe line's pairs, 48 × 0.25 and 50 × 0.1.
        Assert.Equal("12W", labels[0, 8].Text);
        Assert.Equal("5W", labels[0, 9].Text);
        Assert.Equal("0", labels[1, 0].Text);
        Assert.Equal("0", labels[1, 1].Text);
        Assert.Equal("0", labels[1, 3].Text);
        Assert.InRange(double.Parse(labels[1, 4].Text.Replace(",", "")), 49000, 51000);
        Assert.Equal("0", labels[1, 5].Text);
        Assert.Equal("100", labels[1, 6].Text);
        // 50000 × 84 × 8 = 33,600,000 bits a second, which is 3.36 %.
        Assert.Equal("3.36", labels[1, 7].Text);
        Assert.Equal(50f, crc1.Value);
        Assert.Equal(17.12f, avBw1.Value, 3);
        Assert.Equal(3.36f, bw2.Value, 3);
    }

    // Show PHY registers fills the Debug box from the tap each second; while paused it is left as it is.
    [Fact]
    public unsafe void PhyRegistersShowFromTheTapButHoldWhilePaused()
    {
        Tap.Open();
        using (Form1 form = new Form1())
        {
            form.Show();
            Func<string, object> field = name => typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Label regs = (Label)field("regsDisplay");
            Action<double> pump = seconds =>
            {
                for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(10))
                    Application.DoEvents();
            };
            // 2.5 s of message pumping gives the once-a-second refresh time to run.
            pump(2.5);
            Assert.StartsWith("Port A: 0000 0000 0000 0000 0000", regs.Text);
            ((Button)field("button4")).PerformClick();
            ((CheckBox)field("checkBox5")).Checked = true;
            // With checkBox5 checked after the click on button4, the text keeps its zeros through
            // another 2.5 s.
            pump(2.5);
            Assert.StartsWith("Port A: 0000 0000 0000 0000 0000", regs.Text);
            ((Button)field("button4")).PerformClick();
            // After the second click on button4, the text shows the register values read from the
            // tap.
            pump(2.5);
            Assert.StartsWith("Port A: 1140 796D 0141 0DD1 01E1", regs.Text);
        }
    }

    static PT3Statistics Sample(ulong date, ulong valid, ulong crc, float bw = 0)
    {
        PT3Statistics s = new PT3Statistics();
        PT3Stat p = s.statsV1.ports[0];
        s.statsV1.date = date;
        p.lessThan64 = valid;
        p.totalValid = valid;
        p.crcError = p.totalInvalid = crc;
        // lessThan64 equals valid and bytes is 64 per valid frame.
        p.bytes = valid * 64;
        p.bwPercent = bw;
        return s;
    }

    [Fact]
    public void SubstractClampsCountersThatWentBack()
    {
        PT3Statistics now = Sample(1000, 50, 7);
        now.statsV1.droppedCount = 3;
        PT3Statistics before = Sample(2000, 20, 9);
        before.statsV1.droppedCount = 5;
        // Fields that would go below zero become 0: date 1000 - 2000, crc 7 - 9 and dropped 3 - 5.
        // Valid 50 - 20 gives 30.
        now.Substract(before);
        PT3StatisticsV1 d = now.statsV1;
        Assert.Equal(0UL, d.date);
        Assert.Equal(30UL, d.ports[0].totalValid);
        Assert.Equal(30UL * 64, d.ports[0].bytes);
        Assert.Equal(0UL, d.ports[0].crcError);
        Assert.Equal(0UL, d.ports[0].totalInvalid);
        Assert.Equal(0UL, d.droppedCount);

        PT3Statistics v2 = new PT3Statistics { version = 2 };
        v2.statsV1.ports[0].totalValid = 10;
        // A version 2 sample is not subtracted, so totalValid stays 30.
        now.Substract(v2);
        Assert.Equal(30UL, now.statsV1.ports[0].totalValid);
    }

    [Theory]
    // kind, first label, after a second sample 2 s later, after Zero and the same sample again
    [InlineData(CT.totalValidTotal, "100", "300", "0")]
    [InlineData(CT.totalValidRate, "", "100", "-")]
    [InlineData(CT.crcErrorPercent, "", "20", "-")]
    public void CounterResetsZeroesAndDividesByItsInterval(CT type, string first, string second, string zeroed)
    {
        Label label = new Label();
        StatsObjectCounter c = new StatsObjectCounter(label, 1, type);
        // On the first sample a total shows its count, while a rate or percent shows an empty
        // text.
        c.Update(Sample(1000, 100, 0));
        Assert.Equal(first, label.Text);
        // Two seconds later, 200 more valid frames give 100 a second, and 50 CRC errors of 250
        // frames give 20 %.
        c.Update(Sample(3000, 300, 50));
        Assert.Equal(second, label.Text);
        c.Zero();
        // After Zero the same sample is the new start: the total reads 0, and with equal dates the
        // rate and percent show -.
        c.Update(Sample(3000, 300, 50));
        Assert.Equal(zeroed, label.Text);

        c.Pause();
        c.Update(Sample(4000, 500, 50));
        Assert.Equal(zeroed, label.Text);
        c.Resume();
        // After Reset the total shows the raw 600, while the rate and percent read - again.
        c.Reset();
        c.Update(Sample(5000, 600, 50));
        Assert.Equal(type == CT.totalValidTotal ? "600" : zeroed, label.Text);
    }

    [Fact]
    public void AverageMetersCountFromTheFirstSampleOrTheLastReset()
    {
        AGauge bwGauge = new AGauge(), crcGauge = new AGauge();
        StatsObjectAvBwMeter bw = new StatsObjectAvBwMeter(bwGauge, 1);
        StatsObjectAvCRCMeter crc = new StatsObjectAvCRCMeter(crcGauge, 1);
        Action<PT3Statistics> update = s => { bw.Update(s); crc.Update(s); };

        // The first sample sets the bandwidth gauge to its own value and the CRC gauge to 0.
        update(Sample(1000, 90, 10, 10));
        Assert.Equal(10f, bwGauge.Value);
        Assert.Equal(0f, crcGauge.Value);
        update(Sample(2000, 150, 50, 30));
        Assert.Equal(30f, bwGauge.Value);
        // Counted from the first sample, 40 CRC errors against 60 new valid frames give 40 of 100,
        // or 40 %.
        Assert.Equal(40f, crcGauge.Value);
        update(Sample(4000, 250, 50, 60));
        // Bandwidth is weighted by time after the first sample: 30 over 1 s, then 60 over 2 s,
        // gives (30 + 120) / 3 = 50.
        Assert.Equal(50f, bwGauge.Value);
        // From the first sample, 40 CRC errors of 200 frames give 20 %.
        Assert.Equal(20f, crcGauge.Value);

        bw.Pause();
        crc.Pause();
        update(Sample(5000, 250, 150, 90));
        Assert.Equal(50f, bwGauge.Value);
        Assert.Equal(20f, crcGauge.Value);
        bw.Resume();
        crc.Resume();

        bw.Reset();
        crc.Reset();
        // After Reset the 6000 sample is the new start: its bandwidth shows as it is and CRC as 0.
        // At 8000, 100 CRC errors with no new valid frames read 100 %.
        update(Sample(6000, 300, 150, 5));
        Assert.Equal(5f, bwGauge.Value);
        Assert.Equal(0f, crcGauge.Value);
        update(Sample(8000, 300, 250, 15));
        Assert.Equal(15f, bwGauge.Value);
        Assert.Equal(100f, crcGauge.Value);
    }
}
