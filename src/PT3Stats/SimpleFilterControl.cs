using System;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;
using static PT3Features;

namespace PT3Stats
{
	public partial class SimpleFilterControl: UserControl
	{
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
	}
}
