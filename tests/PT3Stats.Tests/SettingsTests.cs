/*
 * Checks that feature settings written to the tap's EEPROM come back after the device is closed
 * and opened. It also checks that Form1's feature check boxes write to the tap only while
 * updatingFeatsCheckboxes is clear. The first tests work on the device's PT3Features directly
 * through Module1 and PT3Flasher. The rest open Form1 against the tap, wait for it to go online,
 * and reach its private controls, fields and methods by reflection. Results are read as the tap's
 * enabled-features mask.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using PT3Stats;
using Xunit;

public unsafe class SettingsTests
{
    /// <summary>
    /// Single-bit masks for these features in the enabled mask, one bit per feature number.
    /// </summary>
    const uint Span = 1u << (int)PT3Features.Features.UWCONFIG_CHECKBOX;
    const uint AnyMix = 1u << (int)PT3Features.Features.UANYMIXCONFIG_CHECKBOX;
    const uint Stamp = 1u << (int)PT3Features.Features.TIMESTAMP_CHECKBOX;

    static uint Enabled(PT3Features* features)
    {
        uint mask;
        Module1.PT3FeaturesGetEnabled(features, &mask);
        return mask;
    }

    static void Reopen(PT3Device* dev)
    {
        // Used after in-memory changes, so that the asserts read what the open brings back.
        Module1.PT3DeviceClose(dev);
        Module1.PT3DeviceOpen(dev);
    }

    [Fact]
    public void SavedSettingsComeBackWhenTheTapIsOpenedAgain()
    {
        PT3Device* dev = Tap.Open();
        PT3Features* features = Tap.Features(dev);
        Module1.PT3FeaturesEnable(features, PT3Features.Features.UWCONFIG_CHECKBOX);
        Module1.PT3FeaturesEnable(features, PT3Features.Features.MEDIA_1000FD_CHECKBOX);
        Module1.PT3FeaturesEnable(features, PT3Features.Features.MEDIA_100HD_1_CHECKBOX);
        Module1.PT3FeaturesEnable(features, PT3Features.Features.PACKET_SLICING_CHECKBOX);
        // Timestamp mode 5 is written before the mask is taken, so saved includes the Stamp bit,
        // as the last assert checks.
        PT3Flasher.PT3UpdateFeatureEEPROM(features, 5);
        uint saved = Enabled(features);
        PT3Flasher.PT3ClearConfig(features);
        // ClearConfig comes first; the SaveConfig after it stores the current mask.
        PT3Flasher.PT3SaveConfig(features);
        // These two changes are made after saving and must be gone after Reopen.
        Module1.PT3FeaturesEnable(features, PT3Features.Features.USB_DUMP_CHECKBOX);
        Module1.PT3FeaturesDisable(features, PT3Features.Features.UWCONFIG_CHECKBOX);

        Reopen(dev);

        Assert.Equal(saved, Enabled(features));
        Assert.NotEqual(0u, saved & Stamp);
    }

    // The timestamp mode is its own EEPROM word: it wins over the bit of a saved mask, and a
    // cleared config no longer sets the mask.
    [Theory]
    [InlineData(5, Stamp)]
    [InlineData(0, 0u)]
    public void TimestampModeSetsItsFeatureAtTheOpen(int mode, uint expected)
    {
        PT3Device* dev = Tap.Open();
        PT3Features* features = Tap.Features(dev);
        // The other mode is written first, so the config is saved with the opposite Stamp bit:
        // mode 0 for the 5 case, and mode 5 for the 0 case.
        PT3Flasher.PT3UpdateFeatureEEPROM(features, 5 - mode);
        Module1.PT3FeaturesEnable(features, PT3Features.Features.KEEP_CRC32_CHECKBOX);
        PT3Flasher.PT3SaveConfig(features);
        PT3Flasher.PT3UpdateFeatureEEPROM(features, mode);
        // The mode written last sets or clears the bit at once, before any reopen.
        Assert.Equal(expected, Enabled(features) & Stamp);
        // With the config cleared, KEEP_CRC32, disabled here, stays off after the open, while
        // Stamp still follows the mode.
        PT3Flasher.PT3ClearConfig(features);
        Module1.PT3FeaturesDisable(features, PT3Features.Features.KEEP_CRC32_CHECKBOX);

        Reopen(dev);

        Assert.Equal(expected, Enabled(features) & Stamp);
        Assert.Equal(0u, Enabled(features) & (1u << (int)PT3Features.Features.KEEP_CRC32_CHECKBOX));
    }

    static object Field(Form1 form, string name)
    {
        // Reads a private instance field of Form1 by name; a wrong name leaves GetField null and
        // throws.
        return typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    // Form1 opens the same tap; features reaches it through the program's own object.
    static Form1 Online(out PT3Features* features)
    {
        features = Tap.Features(Tap.Open());
        Form1 form = new Form1();
        form.Show();
        // Messages are pumped for up to 5 s until isOnline turns 1; the assert fails the test if
        // it never does.
        DateTime end = DateTime.Now.AddSeconds(5);
        while ((int)Field(form, "isOnline") == 0 && DateTime.Now < end)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
        Assert.Equal(1, (int)Field(form, "isOnline"));
        return form;
    }

    static void Updating(Form1 form, int value)
    {
        typeof(Form1).GetField("updatingFeatsCheckboxes", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, value);
    }

    // While updatingFeatsCheckboxes is set a box is only being shown: nothing goes to the tap.
    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void FeatureBoxesWriteTheTapOnlyOutsideAnUpdate(int updating, bool written)
    {
        PT3Features* features;
        using (Form1 form = Online(out features))
        {
            uint bit = 1u << (int)PT3Features.Features.MEDIA_10FD_1_CHECKBOX;
            CheckBox box = (CheckBox)Field(form, "media_10fd_1");
            // The box is first unchecked under the flag, so the later check is a real change that
            // raises its event.
            Updating(form, 1);
            box.Checked = false;
            Updating(form, updating);
            // The feature is turned off on the tap, so a set bit afterwards can only come from the
            // box.
            Module1.PT3FeaturesDisable(features, PT3Features.Features.MEDIA_10FD_1_CHECKBOX);
            box.Checked = true;
            Assert.Equal(written ? bit : 0, Enabled(features) & bit);
            // Both write buttons turn on only when a box has changed the tap's features.
            Assert.Equal(written, ((Button)Field(form, "writeConfigToEEPROM")).Enabled);
            Assert.Equal(written, ((Button)Field(form, "writeConfigToEEPROM_2")).Enabled);
        }
    }

    // Span sets UWCONFIG; UANYMIXCONFIG is set exactly when loopback is off, whichever box changed
    // last. Shown again from the tap, span off disables port B and names port A "Inline".
    [Theory]
    [InlineData(true, false, Span | AnyMix)]
    [InlineData(false, true, 0u)]
    public void SpanAndLoopbackSetTheirFeatures(bool span, bool loopback, uint expected)
    {
        PT3Features* features;
        using (Form1 form = Online(out features))
        {
            CheckBox spanBox = (CheckBox)Field(form, "spanModeCheckbox");
            CheckBox loopBox = (CheckBox)Field(form, "loopbackCheckBox");
            // Each box is first set to the opposite value, so the assignments that follow are
            // changes whatever Form1 showed.
            spanBox.Checked = !span;
            loopBox.Checked = !loopback;
            spanBox.Checked = span;
            Assert.Equal(expected & Span, Enabled(features) & Span);
            // loopBox still holds !loopback here, so AnyMix follows that box: it is set when the
            // box is off.
            Assert.Equal(loopback ? AnyMix : 0, Enabled(features) & AnyMix);
            loopBox.Checked = loopback;
            // With both boxes final, span on with loopback off gives Span | AnyMix; span off with
            // loopback on gives neither.
            Assert.Equal(expected, Enabled(features) & (Span | AnyMix));

            CheckBox portB = (CheckBox)Field(form, "media_an_1");
            GroupBox portA = (GroupBox)Field(form, "mediaA_groupbox");
            // Under the flag, the boxes and port controls are scrambled without writing the tap,
            // so only the redraw can restore them.
            Updating(form, 1);
            spanBox.Checked = !span;
            loopBox.Checked = !loopback;
            portB.Enabled = !span;
            portA.Text = "";
            Updating(form, 0);
            // Invoked by reflection; it must set every control back from the tap's features.
            typeof(Form1).GetMethod("updateGUIForOnlineChange", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            Assert.Equal(span, spanBox.Checked);
            Assert.Equal(loopback, loopBox.Checked);
            Assert.Equal(span, portB.Enabled);
            Assert.Equal(span ? "Port A" : "Inline", portA.Text);
        }
    }
}
