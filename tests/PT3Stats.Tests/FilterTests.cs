/*
 * Tests the two filter editors. FilterControl shows 16 pattern bytes both as hex and as text and
 * edits them key by key. SimpleFilterControl holds IP, MAC and port fields, each with its own
 * enable box. Two tests type into an online form, save, then start a second form and check that
 * the settings come back. The others build a control on its own, or call Module1's IP parsers, and
 * check parsing, masking and caret movement. Get and Call reach private members through
 * reflection, so a renamed field or handler fails only at run time.
 */
using System;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PT3Stats;
using Xunit;

public unsafe class FilterTests
{
    /// <summary>
    /// Covers public and non-public instance members, so the helpers reach designer controls and
    /// private handlers alike.
    /// </summary>
    const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

    static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, Any).GetValue(o);

    static void Call(object o, string method, params object[] args) => o.GetType().GetMethod(method, Any).Invoke(o, args);

    // Starts the program and pumps its messages until it is online with the tap.
    static Form1 Start()
    {
        Form1 form = new Form1();
        form.Show();
        // Waits up to ten seconds for isOnline to leave 0, pumping messages in 10 ms steps; the
        // form is returned even if it never goes online.
        for (DateTime end = DateTime.Now.AddSeconds(10); Get<int>(form, "isOnline") == 0 && DateTime.Now < end; Thread.Sleep(10))
            Application.DoEvents();
        return form;
    }

    /// <summary>
    /// Places the caret, then feeds each character straight to the box's KeyPress handler, so each
    /// key lands where the previous one left the caret.
    /// </summary>
    static void Type(FilterControl ctrl, string box, int sel, string keys)
    {
        TextBox tb = Get<TextBox>(ctrl, box);
        tb.SelectionStart = sel;
        foreach (char c in keys)
            Call(ctrl, box + "_KeyPress", tb, new KeyPressEventArgs(c));
    }

    [Fact]
    public void FilterTypedInHexAndAsTextIsSavedAndShownAfterARestart()
    {
        Tap.Open();
        using (Form1 form = Start())
        {
            FilterControl ctrl = Get<FilterControl>(form, "filterCtrl");
            // Four hex digits at caret 0 set bytes 0 and 1 to c0 a8. The text box has one
            // character per byte, so caret 4 puts G, E and T into bytes 4 to 6, and bytes never
            // typed stay masked.
            Type(ctrl, "HexBox", 0, "c0a8");
            Type(ctrl, "ClearBox", 4, "GET");
            Get<CheckBox>(form, "enableFiltersCheckBox").Checked = true;
            Call(form, "setFiltersButton_Click", null, EventArgs.Empty);
            Call(form, "saveFiltersButton_Click", null, EventArgs.Empty);
        }
        // A fresh form has to find the enable box and both views as saved, with nothing set on it.
        using (Form1 form = Start())
        {
            FilterControl ctrl = Get<FilterControl>(form, "filterCtrl");
            Assert.True(Get<CheckBox>(form, "enableFiltersCheckBox").Checked);
            // The unprintable bytes c0 and a8 show as dots in the text view, and masked bytes as
            // asterisks in both views.
            Assert.Equal("c0 a8 ** ** 47 45 54 ** ** ** ** ** ** ** ** **", Get<TextBox>(ctrl, "HexBox").Text);
            Assert.Equal("..**GET*********", Get<TextBox>(ctrl, "ClearBox").Text);
        }
    }

    [Fact]
    public void SimpleFilterIsSavedAndShownAfterARestart()
    {
        string[] boxes = { "dstIpTB", "srcIpTB", "srcMacTB", "dstPortTB" };
        string[] texts = { "192.168.*.*", "10.0.0.1", "00:1b:**:**:0a:ff", "8080" };
        Tap.Open();
        using (Form1 form = Start())
        {
            SimpleFilterControl ctrl = Get<SimpleFilterControl>(form, "simpleFilterCtrl");
            for (int i = 0; i < boxes.Length; i++)
            {
                Get<TextBox>(ctrl, boxes[i]).Text = texts[i];
                // Each text box's enable box has the same name with CB in place of TB.
                Get<CheckBox>(ctrl, boxes[i].Replace("TB", "CB")).Checked = true;
            }
            Get<ComboBox>(ctrl, "ipModeCB").SelectedIndex = 1;
            Get<CheckBox>(form, "enableSimpleFiltersCB").Checked = true;
            Call(form, "saveSimpleFiltersBT_Click", null, EventArgs.Empty);
        }
        using (Form1 form = Start())
        {
            SimpleFilterControl ctrl = Get<SimpleFilterControl>(form, "simpleFilterCtrl");
            Assert.True(Get<CheckBox>(form, "enableSimpleFiltersCB").Checked);
            foreach (string box in boxes)
                Assert.True(Get<CheckBox>(ctrl, box.Replace("TB", "CB")).Checked);
            // The untouched destination MAC must stay off, and the three mode lists must come back
            // as set: only the IP mode was moved, to index 1.
            Assert.False(Get<CheckBox>(ctrl, "dstMacCB").Checked);
            Assert.Equal(texts, Array.ConvertAll(boxes, b => Get<TextBox>(ctrl, b).Text));
            Assert.Equal(new[] { 0, 1, 0 }, Array.ConvertAll(new[] { "macModeCB", "ipModeCB", "portModeCB" }, b => Get<ComboBox>(ctrl, b).SelectedIndex));
        }
    }

    // An enabled IP that does not parse leaves the whole filter as it was (the MAC typed with it
    // too); a disabled one does not stop the rest.
    [Theory]
    [InlineData(false, "192.168.*.*", true, "192.168.*.*")]
    [InlineData(true, "2001:db8:****:0:0:0:0:1", true, "2001:0db8:****:0000:0000:0000:0000:0001")]
    [InlineData(false, "192.168.1.300", true, null)]
    [InlineData(true, "10.0.0.1", true, null)]
    [InlineData(false, "192.168.1.300", false, "*.*.*.*")]
    public void UpdateFilterReadsTheBoxesUnlessAnEnabledIpDoesNotParse(bool v6, string ip, bool enabled, string shown)
    {
        using (SimpleFilterControl ctrl = new SimpleFilterControl())
        {
            Get<ComboBox>(ctrl, "ipVersionCB").SelectedIndex = v6 ? 1 : 0;
            Get<CheckBox>(ctrl, "dstIpCB").Checked = enabled;
            Get<TextBox>(ctrl, "dstIpTB").Text = ip;
            Get<TextBox>(ctrl, "srcMacTB").Text = "aa:**:01:**:**:ff";
            // updateFilter returns 0 when it takes the boxes and -1 when it refuses. An enabled IP
            // that fails to parse, including an IPv4 string in IPv6 mode, makes it refuse.
            Assert.Equal(shown == null ? -1 : 0, ctrl.updateFilter());
            // updateControls redraws from what is stored. After a refusal both the IP and the MAC
            // box show all wildcards. A disabled, unparsable IP comes back as a full wildcard
            // while the MAC is still taken.
            ctrl.updateControls();
            // IPv6 comes back with every group at four digits, so 2001:db8:... is shown as
            // 2001:0db8:...:0001.
            Assert.Equal(shown ?? (v6 ? "****:****:****:****:****:****:****:****" : "*.*.*.*"), Get<TextBox>(ctrl, "dstIpTB").Text);
            Assert.Equal(shown == null ? "**:**:**:**:**:**" : "aa:**:01:**:**:ff", Get<TextBox>(ctrl, "srcMacTB").Text);
        }
    }

    [Theory]
    [InlineData(false, "192.168.*.*", "192.168.*.*")]
    [InlineData(false, "", "*.*.*.*")]
    [InlineData(false, "192.168.1.300", null)]
    [InlineData(false, "::1", null)]
    [InlineData(true, "fe80::1", "fe80:0000:0000:0000:0000:0000:0000:0001")]
    [InlineData(true, "ab**::cd**", "ab**:0000:0000:0000:0000:0000:0000:cd**")]
    [InlineData(true, "", "****:****:****:****:****:****:****:****")]
    [InlineData(true, "1:2:3:4:5:6:7:8:9", null)]
    [InlineData(true, "12345::", null)]
    [InlineData(true, "1.2.3.4", null)]
    public void ParsedIpsGiveBackTheirMaskedStringAndParseToTheSame(bool v6, string input, string shown)
    {
        IPAddress ip = null, mask = null, ip2 = null, mask2 = null;
        // Parses with '*' as the wildcard digit; 0 is success and -1 refusal. Refused inputs
        // include an octet of 300, an IPv6 string in IPv4 mode, nine groups, a five-digit group,
        // and a dotted IPv4 in IPv6 mode.
        int res = v6 ? Module1.parseIPv6(input, ref ip, ref mask, '*') : Module1.parseIPv4(input, ref ip, ref mask, '*');
        Assert.Equal(shown == null ? -1 : 0, res);
        if (shown == null)
            return;
        string output = null;
        // The masked string is written in full form: :: expands to zero groups, and an empty input
        // becomes all wildcards.
        Assert.Equal(0, Module1.generateMaskedString(ip, mask, '*', ref output));
        Assert.Equal(shown, output);
        // Parsing the generated text again must give an equal address and mask, so the round trip
        // loses nothing.
        Assert.Equal(0, v6 ? Module1.parseIPv6(output, ref ip2, ref mask2, '*') : Module1.parseIPv4(output, ref ip2, ref mask2, '*'));
        Assert.Equal(new[] { ip, mask }, new[] { ip2, mask2 });
    }

    // From the pattern "ABCDEFGHIJKLMNOP" (41 42 43 ...), one key in one box at the caret.
    [Theory]
    [InlineData("HexBox", 1, 'f', Keys.None, "4f 42 43", "OBC", 3)]
    [InlineData("HexBox", 2, 'f', Keys.None, "41 f2 43", "A.C", 4)]
    [InlineData("HexBox", 0, 'g', Keys.None, "41 42 43", "ABC", 0)]
    [InlineData("HexBox", 47, 'f', Keys.None, "41 42 43", "ABC", 47)]
    [InlineData("HexBox", 4, ' ', Keys.Delete, "41 ** 43", "A*C", 6)]
    [InlineData("HexBox", 2, ' ', Keys.Delete, "41 ** 43", "A*C", 3)]
    [InlineData("HexBox", 3, ' ', Keys.Back, "** 42 43", "*BC", 0)]
    [InlineData("HexBox", 5, ' ', Keys.Back, "41 ** 43", "A*C", 3)]
    [InlineData("ClearBox", 1, 'z', Keys.None, "41 7a 43", "AzC", 2)]
    [InlineData("ClearBox", 16, 'z', Keys.None, "41 42 43", "ABC", 16)]
    [InlineData("ClearBox", 1, ' ', Keys.Delete, "41 ** 43", "A*C", 2)]
    [InlineData("ClearBox", 1, ' ', Keys.Back, "** 42 43", "*BC", 0)]
    public void FilterControlKeysEditBothViews(string box, int sel, char c, Keys key, string hex, string text, int caret)
    {
        using (FilterControl ctrl = new FilterControl())
        {
            // Bytes 0 to 15 are set to A to P with mask 0xFFFF, so the views start as 41 42 43 ...
            // and ABC....
            PT3Features.Filters f = new PT3Features.Filters();
            for (int i = 0; i < 16; i++)
                f.data[i] = (byte)('A' + i);
            f.mask = 0xFFFF;
            ctrl.setFilter(&f);
            TextBox tb = Get<TextBox>(ctrl, box);
            tb.SelectionStart = sel;
            // Keys.None stands for a typed character sent through KeyPress; Delete and Back go
            // through KeyDown.
            if (key == Keys.None)
                Call(ctrl, box + "_KeyPress", tb, new KeyPressEventArgs(c));
            else
                Call(ctrl, box + "_KeyDown", tb, new KeyEventArgs(key));
            // Each byte takes three hex characters. Caret 1 is byte 0's low digit, so 'f' makes 4f
            // and the caret jumps past the space to 3. Caret 2 reaches byte 1's high digit, so 'f'
            // makes f2 and the caret moves to 4. A non-hex key, or a caret at the end (47),
            // changes nothing.
            Assert.Equal(hex, Get<TextBox>(ctrl, "HexBox").Text.Substring(0, 8));
            // Delete masks byte 1 from caret 4 (caret to 6) or caret 2 (caret to 3). Back from
            // caret 3 masks byte 0 (caret to 0), and from caret 5 masks byte 1 (caret to 3). In
            // the text box each position is one byte, and 'z' at caret 1 writes 7a.
            Assert.Equal(text, Get<TextBox>(ctrl, "ClearBox").Text.Substring(0, 3));
            Assert.Equal(caret, tb.SelectionStart);
        }
    }
}
