/*
 * Tests the capture page of the main form against a simulated tap. Online opens the tap with the
 * given traffic lines, shows the form, pumps messages until the private isOnline field reads 1,
 * and switches to the capture tab. The capture tests then set private controls found by reflection
 * and click the start button, and check the written file or the form's state. The other tests call
 * private helpers and handlers directly on a form that is never shown. They check size formatting
 * and the link between the file type list and the file name's extension.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PT3Stats;
using Xunit;

public class CaptureTests
{
    /// <summary>
    /// Reads a private instance field by name. A misspelt name makes GetField return null, so the
    /// call throws instead of returning a value.
    /// </summary>
    static object Field(Form1 form, string name)
    {
        return typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    /// <summary>
    /// Runs the WinForms message loop in 10 ms steps until the condition holds or the time is up,
    /// so timers and handlers on this thread can fire. On timeout it returns quietly and leaves the
    /// caller's asserts to fail.
    /// </summary>
    static void Pump(Func<bool> until, double seconds)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (DateTime.Now < end && !until())
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    static unsafe Form1 Online(params string[] traffic)
    {
        Tap.Open(traffic);
        Form1 form = new Form1();
        form.Show();
        // Waits at most five seconds and asserts nothing; a form that never goes online shows up
        // in the later asserts.
        Pump(() => (int)Field(form, "isOnline") == 1, 5);
        ((TabControl)Field(form, "tabControl1")).SelectedTab = (TabPage)Field(form, "tabPage6");
        Application.DoEvents();
        return form;
    }

    [Fact]
    public void CapturesTheFlowsToAPcapFile()
    {
        using (Form1 form = Online("1 1000 100 ipv4 udp", "2 200 1518 ipv6 tcp mcast"))
        {
            string file = Path.Combine(Tap.StateFolder, "cap.pcap");
            ((TextBox)Field(form, "diskDumpFile")).Text = file;
            Button start = (Button)Field(form, "button10");
            Label written = (Label)Field(form, "writtenSize");
            // The stopwatch spans both clicks, so seconds is an upper bound on how long capture
            // ran; the lower bounds below take 0.4 s off it.
            Stopwatch time = Stopwatch.StartNew();
            start.PerformClick();
            Assert.Equal("Stop", start.Text);
            // A false condition just waits the full 1.5 s while the form keeps running, so the
            // written-size label gets refreshed.
            Pump(() => false, 1.5);
            Assert.EndsWith("KB", written.Text);
            start.PerformClick();
            double seconds = time.Elapsed.TotalSeconds;
            Assert.Equal("Start", start.Text);
            Assert.False((bool)Field(form, "isDiskDumpRunning"));

            byte[] pcap = File.ReadAllBytes(file);
            // pcap global header: the magic number at offset 0, and the link type at offset 20,
            // which must be 1 (Ethernet).
            Assert.Equal(0xA1B2C3D4u, BitConverter.ToUInt32(pcap, 0));
            Assert.Equal(1u, BitConverter.ToUInt32(pcap, 20));
            int small = 0, big = 0;
            // Walks the records after the 24-byte global header. Each record has a 16-byte header
            // whose captured length (offset 8) must equal the original length (offset 12), then
            // that many frame bytes, so a 100-byte frame moves off by 116.
            for (int off = 24; off < pcap.Length; )
            {
                int len = BitConverter.ToInt32(pcap, off + 8);
                Assert.Equal(len, BitConverter.ToInt32(pcap, off + 12));
                Assert.True(len == 100 || len == 1518, "frame of " + len + " bytes");
                small += len == 100 ? 1 : 0;
                big += len == 1518 ? 1 : 0;
                off += 16 + len;
                Assert.True(off <= pcap.Length);
            }
            // The test takes the second number of a traffic line as frames per second. A run
            // measured at 1.55 s must hold between 1150 and 1550 100-byte frames, and between 230
            // and 310 1518-byte ones.
            Assert.InRange(small, 1000 * (seconds - 0.4), 1000 * seconds);
            Assert.InRange(big, 200 * (seconds - 0.4), 200 * seconds);
        }
    }

    [Fact]
    public void StartWithoutAFileNameSaysSoAndStartsNothing()
    {
        using (Form1 form = Online("1 1000 100 ipv4 udp"))
        {
            string message = null;
            // The start click opens a modal form, so PerformClick returns only after this timer,
            // ticking inside that form's message loop, closes the first other open form and keeps
            // its caption.
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 300 };
            closer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms)
                    if (open != form)
                    {
                        message = open.Text;
                        open.Close();
                        closer.Stop();
                        return;
                    }
            };
            closer.Start();
            Button start = (Button)Field(form, "button10");
            start.PerformClick();
            closer.Dispose();
            Assert.NotNull(message);
            Assert.Equal("Start", start.Text);
            Assert.False((bool)Field(form, "isDiskDumpRunning"));
            // After the refused start, neither the running flag nor the form's disk-dump timer may
            // be on.
            Assert.False(((System.Windows.Forms.Timer)Field(form, "diskDumpTimer")).Enabled);
        }
    }

    [Fact]
    public void AFullRingWithStopIfFullGoesBackToIdle()
    {
        using (Form1 form = Online("1 2000 1500 ipv4 udp"))
        {
            string file = Path.Combine(Tap.StateFolder, "full.erf");
            ((TextBox)Field(form, "diskDumpFile")).Text = file;
            ((TextBox)Field(form, "maxFileSize")).Text = "1";
            ((TextBox)Field(form, "filesCount")).Text = "2";
            ((CheckBox)Field(form, "ddStopIfFull")).Checked = true;
            // With a size limit of 1, two files and stop-if-full checked, capture stops by itself
            // once both files are full. The first file keeps the given name, the second gets _1
            // before the extension, and no third is made. At 2000 frames of 1500 bytes a second
            // this happens well inside the five seconds waited.
            Button start = (Button)Field(form, "button10");
            start.PerformClick();
            Pump(() => start.Text == "Start", 5);
            Assert.Equal("Start", start.Text);
            Assert.False((bool)Field(form, "isDiskDumpRunning"));
            // Each file must be between 1,000,000 and 1,048,576 bytes, so either reading of one
            // megabyte passes.
            Assert.InRange(new FileInfo(file).Length, 1000000, 1 << 20);
            Assert.InRange(new FileInfo(Path.Combine(Tap.StateFolder, "full_1.erf")).Length, 1000000, 1 << 20);
            Assert.False(File.Exists(Path.Combine(Tap.StateFolder, "full_2.erf")));
        }
    }

    [Theory]
    [InlineData(0ul, "0 B")]
    [InlineData(1023ul, "1023 B")]
    [InlineData(1024ul, "1 KB")]
    [InlineData(1536ul, "1.5 KB")]
    [InlineData(536870912ul, "512 MB")]
    [InlineData(1099511627776ul, "1024 GB")]
    public void SizesAreShownIn1024Steps(ulong bytes, string text)
    {
        // Invariant culture makes 1.5 print with a point; the previous culture is put back after
        // the form is disposed.
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        using (Form1 form = new Form1())
        {
            MethodInfo m = typeof(Form1).GetMethod("getStringWithUnit", BindingFlags.NonPublic | BindingFlags.Instance);
            // Each step of 1024 moves up one unit: 1536 / 1024 = 1.5 KB, and 536870912 = 512 ×
            // 1024 × 1024 gives 512 MB. 1099511627776 = 1024^4 stays at 1024 GB, so GB is the
            // largest unit.
            Assert.Equal(text, m.Invoke(form, new object[] { bytes }));
        }
        Thread.CurrentThread.CurrentCulture = culture;
    }

    [Theory]
    [InlineData("/tmp/cap.pcap", 0, "/tmp/cap.pcapng")]
    [InlineData("cap.pcapng", 1, "cap.pcap")]
    [InlineData("cap.pcap", 2, "cap.erf")]
    [InlineData("cap", 2, "cap")]
    [InlineData(".pcap", 2, ".pcap")]
    public void TheFileTypeSetsTheExtension(string name, int type, string expected)
    {
        using (Form1 form = new Form1())
        {
            ComboBox fileType = (ComboBox)Field(form, "fileType");
            // The list is first set to another index (1 for targets 0 and 2, and 2 for target 1),
            // so setting the wanted one is a change and fires the form's handler.
            fileType.SelectedIndex = type == 1 ? 2 : 1;
            ((TextBox)Field(form, "diskDumpFile")).Text = name;
            // Index 0 gives .pcapng, 1 gives .pcap and 2 gives .erf. A name with no extension, or
            // one that is only an extension, is left as it is.
            fileType.SelectedIndex = type;
            Assert.Equal(expected, ((TextBox)Field(form, "diskDumpFile")).Text);
        }
    }

    [Theory]
    [InlineData("/tmp/cap.pcapng", 2, 0)]
    [InlineData("/tmp/cap.pcap", 0, 1)]
    [InlineData("/tmp/cap.erf", 0, 2)]
    [InlineData("/tmp/cap.PCAP", 2, 2)]
    public void TheChosenFileSetsTheType(string name, int from, int type)
    {
        using (Form1 form = new Form1())
        {
            ComboBox fileType = (ComboBox)Field(form, "fileType");
            fileType.SelectedIndex = from;
            SaveFileDialog dialog = (SaveFileDialog)Field(form, "captureSavefileDialog");
            dialog.FileName = name;
            // Calls the dialog's FileOk handler directly instead of showing the dialog. The
            // extension picks the type, an unrecognised one such as upper-case .PCAP leaves the
            // previous index, and the file name box takes the name unchanged.
            typeof(Form1).GetMethod("captureSavefileDialog_FileOk", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { dialog, new System.ComponentModel.CancelEventArgs() });
            Assert.Equal(type, fileType.SelectedIndex);
            Assert.Equal(name, ((TextBox)Field(form, "diskDumpFile")).Text);
        }
    }
}
