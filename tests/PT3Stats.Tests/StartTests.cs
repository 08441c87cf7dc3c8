/*
 * Opens Form1 and pumps its messages for three seconds. It then checks that the device list has at
 * least one entry with the first selected, and that the private isOnline field is 1. The assembly
 * attribute turns off parallel runs for every test class in the assembly.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using PT3Stats;
using Xunit;

// WinForms controls and the tap stand-in's state are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void Form1StartsAndFindsTheTap()
    {
        using (Form1 form = new Form1())
        {
            form.Show();
            DateTime end = DateTime.Now.AddSeconds(3);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            ComboBox devices = (ComboBox)typeof(Form1).GetField("devicesList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            int online = (int)typeof(Form1).GetField("isOnline", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Assert.True(devices.Items.Count >= 1);
            Assert.Equal(0, devices.SelectedIndex);
            Assert.Equal(1, online);
        }
    }
}
