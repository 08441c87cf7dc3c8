using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PT3Stats
{
    public partial class CounterV2Editor : Form
    {
        public static sbyte masking_char = (sbyte)'*';

        /// <summary>
        /// Owns a native counter config from Module1.@new; it is released only through
        /// ReleaseResources() when the form is disposed.
        /// </summary>
        unsafe public CounterV2Editor()
        {
            try
            {
                InitializeComponent();
                TopMost = true;

                /* Allocate and initialize a native << counter config >> structure. */
                CounterV2* mem = (CounterV2*)Module1.@new((uint)sizeof(CounterV2));
                try
                {
                    // If CounterV2Ctor throws, conf was never assigned, so the raw block is deleted
                    // here to avoid leaking it.
                    this.conf = (mem != null) ? Module1.CounterV2Ctor(mem) : null;
                }
                catch
                {
                    Module1.delete(mem);
                    throw;
                }
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }
        /// <summary>
        /// Tri-states keep their CheckState (Unchecked must not, Checked must, Indeterminate don't
        /// care). An address is taken only from the box cb_CheckStateChanged leaves editable; a
        /// text that does not parse leaves the address empty, which matches any, and a size that
        /// does not parse is 0.
        /// </summary>
        unsafe void updateConfig()
        {
            conf->ipv4 = (int)ipv4CB.CheckState;
            conf->ipv6 = (int)ipv6CB.CheckState;
            conf->bcast = (int)bcastCB.CheckState;
            conf->ucast = (int)ucastCB.CheckState;
            conf->mcast = (int)mcastCB.CheckState;
            conf->icmp = (int)icmpCB.CheckState;
            conf->udp = (int)udpCB.CheckState;
            conf->tcp = (int)tcpCB.CheckState;
            conf->crcOk = (int)crcCB.CheckState;
            IPAddress ip = null, mask = null;
            byte[] a4 = new byte[4], m4 = new byte[4], a6 = new byte[16], m6 = new byte[16];
            if (ipv4TB.Enabled && Module1.parseIPv4(ipv4TB.Text, ref ip, ref mask, (char)masking_char) == 0)
            {
                a4 = ip.GetAddressBytes();
                m4 = mask.GetAddressBytes();
            }
            if (ipv6TB.Enabled && Module1.parseIPv6(ipv6TB.Text, ref ip, ref mask, (char)masking_char) == 0)
            {
                a6 = ip.GetAddressBytes();
                m6 = mask.GetAddressBytes();
            }
            Marshal.Copy(a4, 0, (IntPtr)conf->ipv4Addr, 4);
            Marshal.Copy(m4, 0, (IntPtr)conf->ipv4Mask, 4);
            Marshal.Copy(a6, 0, (IntPtr)conf->ipv6Addr, 16);
            Marshal.Copy(m6, 0, (IntPtr)conf->ipv6Mask, 16);
            // sizeCBox's item order is the rule's: 0 don't care, 1 greater, 2 less, 3 equal.
            conf->sizeMode = sizeCBox.SelectedIndex;
            uint.TryParse(sizeTB.Text, out conf->size);
            conf->ports = (port1CB.Checked ? 1u : 0u) | (port2CB.Checked ? 2u : 0u);
            conf->bytes = modeCBox.SelectedIndex;
        }
        /// <summary>
        /// The rule: set before ShowDialog to show it, read after OK.
        /// </summary>
        public unsafe CounterV2 Config
        {
            get
            {
                return *conf;
            }
            set
            {
                *conf = value;
                // The designer leaves both address boxes editable; the check states below
                // enable the one that applies.
                ipv4TB.Enabled = ipv6TB.Enabled = false;
                ipv4CB.CheckState = (CheckState)value.ipv4;
                ipv6CB.CheckState = (CheckState)value.ipv6;
                bcastCB.CheckState = (CheckState)value.bcast;
                ucastCB.CheckState = (CheckState)value.ucast;
                mcastCB.CheckState = (CheckState)value.mcast;
                icmpCB.CheckState = (CheckState)value.icmp;
                udpCB.CheckState = (CheckState)value.udp;
                tcpCB.CheckState = (CheckState)value.tcp;
                crcCB.CheckState = (CheckState)value.crcOk;
                byte[] a4 = new byte[4], m4 = new byte[4], a6 = new byte[16], m6 = new byte[16];
                Marshal.Copy((IntPtr)conf->ipv4Addr, a4, 0, 4);
                Marshal.Copy((IntPtr)conf->ipv4Mask, m4, 0, 4);
                Marshal.Copy((IntPtr)conf->ipv6Addr, a6, 0, 16);
                Marshal.Copy((IntPtr)conf->ipv6Mask, m6, 0, 16);
                string text = null;
                Module1.generateMaskedString(new IPAddress(a4), new IPAddress(m4), (char)masking_char, ref text);
                ipv4TB.Text = text;
                Module1.generateMaskedString(new IPAddress(a6), new IPAddress(m6), (char)masking_char, ref text);
                ipv6TB.Text = text;
                sizeCBox.SelectedIndex = value.sizeMode;
                sizeTB.Text = value.size.ToString();
                port1CB.Checked = (value.ports & 1u) != 0;
                port2CB.Checked = (value.ports & 2u) != 0;
                modeCBox.SelectedIndex = value.bytes;
            }
        }
        unsafe void ReleaseResources()
        {
            if (components != null)
                components.Dispose();
            // conf is null only if @new failed, and delete (free) accepts null.
            Module1.delete(conf);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
