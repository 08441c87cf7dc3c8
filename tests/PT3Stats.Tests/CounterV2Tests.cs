using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PT3Stats;
using Xunit;

public class CounterV2Tests
{
    const int MustNot = 0, Must = 1, DontCare = 2;     // the rule's tri-states (pt3dev.h)

    static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    static void Call(object o, string name, params object[] args)
    {
        o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
    }

    // Port 2's bytes, both ports' valid frames, port 1's valid frames, and none, read from the
    // tap's statistics block.
    static unsafe ulong[] Sample(PT3Device* dev)
    {
        byte* block = stackalloc byte[272];
        Assert.Equal(0, Module1.PT3DeviceTransfer(dev, 0UL, null, 0, block, 272));
        return new ulong[] { *(ulong*)(block + 232), *(ulong*)(block + 152) + *(ulong*)(block + 240), *(ulong*)(block + 152), 0 };
    }

    // OK with TCP in bytes mode: the TCP flow's bytes only (port 2, 200-byte frames). Cancel: the
    // rule stays "don't care" on both ports in packets, so every frame counts. An IPv4 address
    // counts the IPv4 flows sent from or to it: 10.0.0.1 is port 1's source, 10.0.0.9 no flow's.
    [Theory]
    [InlineData("tcp", true, 0)]
    [InlineData("tcp", false, 1)]
    [InlineData("10.0.0.1", true, 2)]
    [InlineData("10.0.0.9", true, 3)]
    public unsafe void EditedRuleCountsOnTheTapAfterOkOnly(string rule, bool ok, int i)
    {
        PT3Device* dev = Tap.Open("1 1000 100 ipv4 udp bcast", "2 500 200 ipv6 tcp");
        Thread.Sleep(300);
        PT3I2CStatsProvider provider = new PT3I2CStatsProvider();
        provider.setStatsDevice(Tap.Version(dev), Tap.Features(dev));
        using (CounterV2Control control = new CounterV2Control(0))
        using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
        {
            provider.Register(control);
            // The editor is modal: the timer sets TCP in bytes mode, or an IPv4 address, on it,
            // then clicks OK or Cancel.
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is CounterV2Editor editor)
                    {
                        timer.Stop();
                        if (rule == "tcp")
                        {
                            Field<CheckBox>(editor, "tcpCB").CheckState = CheckState.Checked;
                            Field<ComboBox>(editor, "modeCBox").SelectedIndex = 1;
                        }
                        else
                        {
                            Field<CheckBox>(editor, "ipv4CB").CheckState = CheckState.Checked;
                            Field<TextBox>(editor, "ipv4TB").Text = rule;
                        }
                        Field<Button>(editor, ok ? "okBtn" : "cancelBtn").PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
            Call(control, "editButton_Click", control, EventArgs.Empty);

            ulong[] before = Sample(dev);
            provider.Update();
            ulong[] after = Sample(dev);
            string text = Field<Label>(control, "valueLabel").Text;
            ulong value = ulong.Parse(text.Substring(text.IndexOf(':') + 2), NumberStyles.AllowThousands);
            Assert.InRange(value, before[i], after[i]);
            Assert.True(before[1] > 0);
            if (i == 0)
            {
                Assert.Equal(0UL, value % 200);
            }
        }
    }

    [Theory]
    [InlineData(0, 0, "", 0u)]
    [InlineData(1, 1, "1518", 1518u)]
    [InlineData(2, 3, "64", 64u)]
    [InlineData(0, 2, "abc", 0u)]
    public void UpdateConfigMapsTriStatesAndSize(int shift, int sizeIndex, string sizeText, uint size)
    {
        using (CounterV2Editor editor = new CounterV2Editor())
        {
            string[] names = { "ipv4CB", "ipv6CB", "bcastCB", "ucastCB", "mcastCB", "icmpCB", "udpCB", "tcpCB", "crcCB" };
            CheckState[] states = new CheckState[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                // Each box takes another state in each row, so a box read into the wrong field shows.
                states[i] = (CheckState)((i + shift) % 3);
                Field<CheckBox>(editor, names[i]).CheckState = states[i];
            }
            Field<ComboBox>(editor, "sizeCBox").SelectedIndex = sizeIndex;
            Field<TextBox>(editor, "sizeTB").Text = sizeText;
            Call(editor, "updateConfig");

            CounterV2 c = editor.Config;
            int[] rules = { c.ipv4, c.ipv6, c.bcast, c.ucast, c.mcast, c.icmp, c.udp, c.tcp, c.crcOk };
            for (int i = 0; i < names.Length; i++)
            {
                int expected = states[i] == CheckState.Checked ? Must : states[i] == CheckState.Unchecked ? MustNot : DontCare;
                Assert.Equal(expected, rules[i]);
            }
            Assert.Equal(sizeIndex, c.sizeMode);     // 0 don't care, 1 greater, 2 less, 3 equal
            Assert.Equal(size, c.size);
        }
    }

    [Theory]
    [InlineData("ipv4CB=Checked", true, false)]
    [InlineData("ipv6CB=Checked", false, true)]
    [InlineData("ipv4CB=Checked ipv6CB=Checked", false, false)]
    [InlineData("ipv4CB=Checked ipv6CB=Checked ipv6CB=Unchecked", true, false)]
    [InlineData("ipv6CB=Checked ipv4CB=Checked ipv4CB=Indeterminate", false, true)]
    [InlineData("ipv4CB=Checked ipv4CB=Unchecked", false, false)]
    public void OnlyTheAddressBoxOfTheOneCheckedVersionIsEditable(string steps, bool ipv4Editable, bool ipv6Editable)
    {
        using (CounterV2Editor editor = new CounterV2Editor())
        {
            editor.Config = editor.Config;      // shows the new rule: both versions "don't care"
            foreach (string step in steps.Split(' '))
            {
                string[] s = step.Split('=');
                Field<CheckBox>(editor, s[0]).CheckState = (CheckState)Enum.Parse(typeof(CheckState), s[1]);
            }
            Assert.Equal(ipv4Editable, Field<TextBox>(editor, "ipv4TB").Enabled);
            Assert.Equal(ipv6Editable, Field<TextBox>(editor, "ipv6TB").Enabled);
        }
    }
}
