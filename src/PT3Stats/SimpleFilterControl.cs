using System;
using System.Globalization;
using System.Net;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;
using static PT3Features;

namespace PT3Stats
{
	public partial class SimpleFilterControl: UserControl
	{
		unsafe public SimpleFilterControl()
		{
			InitializeComponent();
			filter = (SimpleFilter*)Module1.@new((uint)sizeof(SimpleFilter));
			*filter = new SimpleFilter();
		}

		[HandleProcessCorruptedStateExceptions]
		unsafe protected override void Dispose(bool disposing)
		{
			// Only an explicit Dispose frees the native filter; the finalizer path does not touch
			// it.
			if(disposing)
			{
				try
				{
					releaseResources();
				}
				finally
				{
					// Runs even if freeing the filter throws.
					base.Dispose(disposing);
				}
			}
			else
			{
				base.Dispose(disposing);
			}
		}

		unsafe void enableCB_CheckedChanged(object sender, EventArgs e)
		{
			// All six enable checkboxes share this handler, matched by reference.
			CheckBox cb = (CheckBox)sender;

			if(cb == dstMacCB)
			{
				if(cb.Checked)
				{
					filter->mask |= (uint)FilterMasks.DST_MAC;
				}
				else
				{
					filter->mask &= ~(uint)FilterMasks.DST_MAC;
				}
			}
			else if(cb == srcMacCB)
			{
				if(cb.Checked)
				{
					filter->mask |= (uint)FilterMasks.SRC_MAC;
				}
				else
				{
					filter->mask &= ~(uint)FilterMasks.SRC_MAC;
				}
			}
			else if(cb == dstIpCB)
			{
				if(cb.Checked)
				{
					filter->mask |= (uint)FilterMasks.DST_IP;
				}
				else
				{
					filter->mask &= ~(uint)FilterMasks.DST_IP;
				}
			}
			else if(cb == srcIpCB)
			{
				if(cb.Checked)
				{
					filter->mask |= (uint)FilterMasks.SRC_IP;
				}
				else
				{
					filter->mask &= ~(uint)FilterMasks.SRC_IP;
				}
			}
			else if(cb == dstPortCB)
			{
				if(cb.Checked)
				{
					filter->mask |= (uint)FilterMasks.DST_PORT;
				}
				else
				{
					filter->mask &= ~(uint)FilterMasks.DST_PORT;
				}
			}
			else if(cb == srcPortCB)
			{
				if(cb.Checked)
				{
					filter->mask |= (uint)FilterMasks.SRC_PORT;
				}
				else
				{
					filter->mask &= ~(uint)FilterMasks.SRC_PORT;
				}
			}

			// An And/Or box stays enabled only while both its source and destination bits are set.
			updateBoxes();
		}

		unsafe void ipVersionCB_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 is IPv4, matching the item order.
			if((sender as ComboBox).SelectedIndex == 0)
			{
				filter->mask &= ~(uint)FilterMasks.IPV6;
			}
			else
			{
				filter->mask |= (uint)FilterMasks.IPV6;
			}

			updateBoxes();
		}

		unsafe void modeCB_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The three And/Or boxes share this handler; each sets only its own flag, as updateBoxes
			// sets them one after the other from the flags.
			ComboBox cb = (ComboBox)sender;
			byte flag = (byte)(cb == macModeCB ? FilterFlags.MAC_OR : cb == ipModeCB ? FilterFlags.IP_OR : FilterFlags.PORT_OR);
			if(cb.SelectedIndex == 1)
			{
				filter->flags |= flag;
			}
			else
			{
				filter->flags &= (byte)~flag;
			}
		}

		/// <summary>
		/// The reverse of updateControls: reads the text boxes into filter, MACs as hex bytes with
		/// masking_char for a byte that matches anything, IPs through parseIPv4/parseIPv6 by the IP
		/// version, ports as numbers. Returns -1 and leaves filter as it was when an enabled IP does
		/// not parse.
		/// </summary>
		public unsafe int updateFilter()
		{
			IPAddress dstIp = null, dstMask = null, srcIp = null, srcMask = null;
			int dstRes, srcRes;
			if((filter->mask & (uint)FilterMasks.IPV6) != 0)
			{
				dstRes = Module1.parseIPv6(dstIpTB.Text, ref dstIp, ref dstMask, (char)masking_char);
				srcRes = Module1.parseIPv6(srcIpTB.Text, ref srcIp, ref srcMask, (char)masking_char);
			}
			else
			{
				dstRes = Module1.parseIPv4(dstIpTB.Text, ref dstIp, ref dstMask, (char)masking_char);
				srcRes = Module1.parseIPv4(srcIpTB.Text, ref srcIp, ref srcMask, (char)masking_char);
			}
			if((dstRes != 0 && (filter->mask & (uint)FilterMasks.DST_IP) != 0) || (srcRes != 0 && (filter->mask & (uint)FilterMasks.SRC_IP) != 0))
			{
				return -1;
			}

			for(int i = 0; i < 6; ++i)
			{
				filter->mask8[i] = 0;
			}

			// Group j of a MAC's text is byte 5 - j, as updateControls writes it; a group that is not
			// hex, such as the masking characters, leaves the byte unmatched.
			string[] dstMac = dstMacTB.Text.Split(':');
			string[] srcMac = srcMacTB.Text.Split(':');
			for(int i = 0; i < 6; ++i)
			{
				byte b;
				int j = 5 - i;
				filter->dstMAC[i] = 0;
				if(j < dstMac.Length && byte.TryParse(dstMac[j], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out b))
				{
					filter->dstMAC[i] = b;
					filter->mask8[i >> 3] |= (byte)(1 << (i & 7));
				}

				int shift = i + 6;
				filter->srcMAC[i] = 0;
				if(j < srcMac.Length && byte.TryParse(srcMac[j], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out b))
				{
					filter->srcMAC[i] = b;
					filter->mask8[shift >> 3] |= (byte)(1 << (shift & 7));
				}
			}

			// A byte is matched when its mask byte is 0xFF. A disabled IP that does not parse keeps
			// its bytes, unmatched.
			if(dstRes == 0)
			{
				byte[] ip = dstIp.GetAddressBytes(), mask = dstMask.GetAddressBytes();
				for(int i = 0; i < 16; ++i)
				{
					filter->dstIP[i] = i < ip.Length ? ip[i] : (byte)0;
					int shift = 12 + i;
					if(i < ip.Length && mask[i] == 0xFF)
					{
						filter->mask8[shift / 8] |= (byte)(1 << (shift % 8));
					}
				}
			}

			if(srcRes == 0)
			{
				byte[] ip = srcIp.GetAddressBytes(), mask = srcMask.GetAddressBytes();
				for(int i = 0; i < 16; ++i)
				{
					filter->srcIP[i] = i < ip.Length ? ip[i] : (byte)0;
					int shift = 28 + i;
					if(i < ip.Length && mask[i] == 0xFF)
					{
						filter->mask8[shift / 8] |= (byte)(1 << (shift % 8));
					}
				}
			}

			ushort port;
			ushort.TryParse(dstPortTB.Text, out port);
			filter->dstPort[0] = (byte)port;
			filter->dstPort[1] = (byte)(port >> 8);
			ushort.TryParse(srcPortTB.Text, out port);
			filter->srcPort[0] = (byte)port;
			filter->srcPort[1] = (byte)(port >> 8);
			return 0;
		}
	}
}
