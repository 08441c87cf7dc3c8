/*
 * Handles the editor dialog's control events. The OK button copies the controls into the native
 * counter config through updateConfig before the dialog closes. The IPv4 and IPv6 tri-state
 * checkboxes decide which address text box is editable. The size dropdown enables the size box
 * only when a comparison is chosen. Starting from both address boxes disabled, as the Config
 * setter leaves them, an address box stays editable only while its own checkbox is Checked and the
 * other one is not.
 */
using System;
using System.Windows.Forms;

namespace PT3Stats
{
    public partial class CounterV2Editor : Form
    {
        /* Event handler for "OK" button */
        private void okBtn_Click(object sender, EventArgs e)
        {
            // updateConfig runs before Close so the config is filled in while the controls still
            // hold the user's values. Because okBtn's DialogResult is OK, the caller can read
            // Config once ShowDialog returns.
            this.updateConfig();
            Close();
        }
        /* Event handler for tri-state checkbox */
        private void cb_CheckStateChanged(object sender, EventArgs e)
        {
            // All nine tri-state boxes share this handler, but only ipv4CB and ipv6CB change
            // anything. The others match neither if below.
            CheckBox cb = (CheckBox)sender;

            if (cb == ipv4CB)
            {
                switch (cb.CheckState)
                {
                    case CheckState.Unchecked:
                        // Leaving IPv4 can make IPv6 the only Checked family. For example, with
                        // both Checked and both boxes disabled, unchecking IPv4 enables ipv6TB and
                        // keeps ipv4TB disabled.
                        if (ipv6CB.CheckState == CheckState.Checked)
                        {
                            ipv6TB.Enabled = true;
                        }
                        ipv4TB.Enabled = false;
                        break;
                    case CheckState.Checked:
                        // When both families are Checked, neither box is editable. updateConfig
                        // then writes all-zero bytes for both addresses and masks.
                        if (ipv6CB.CheckState == CheckState.Checked)
                        {
                            ipv4TB.Enabled = false;
                            ipv6TB.Enabled = false;
                        }
                        else
                        {
                            ipv4TB.Enabled = true;
                        }
                        break;
                    case CheckState.Indeterminate:
                        // Indeterminate is handled exactly like Unchecked.
                        if (ipv6CB.CheckState == CheckState.Checked)
                        {
                            ipv6TB.Enabled = true;
                        }
                        ipv4TB.Enabled = false;
                        break;
                }
            }
            // This mirrors the IPv4 branch with the roles of the two families swapped.
            if (cb == ipv6CB)
            {
                switch (cb.CheckState)
                {
                    case CheckState.Unchecked:
                        if (ipv4CB.CheckState == CheckState.Checked)
                        {
                            ipv4TB.Enabled = true;
                        }
                        ipv6TB.Enabled = false;
                        break;
                    case CheckState.Checked:
                        if (ipv4CB.CheckState == CheckState.Checked)
                        {
                            ipv4TB.Enabled = false;
                            ipv6TB.Enabled = false;
                        }
                        else
                        {
                            ipv6TB.Enabled = true;
                        }
                        break;
                    case CheckState.Indeterminate:
                        if (ipv4CB.CheckState == CheckState.Checked)
                        {
                            ipv4TB.Enabled = true;
                        }
                        ipv6TB.Enabled = false;
                        break;
                }
            }
        }
        /* Events handler for "Size check" dropdown list */
        private void sizeCBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected. That case falls to default and leaves
            // sizeTB as it was.
            int selIdx = ((ComboBox)sender).SelectedIndex;
            
            switch (selIdx)
            {
                // These indexes follow the item order set in InitializeComponent, which is also
                // the value updateConfig stores in sizeMode.
                case 0: //- don't care
                    sizeTB.Enabled = false;
                    break;
                case 1: //- greater than
                case 2: //- less than
                case 3: //- equal
                    sizeTB.Enabled = true;
                    break;
                default:
                    break;
            }
        }
    }
}
