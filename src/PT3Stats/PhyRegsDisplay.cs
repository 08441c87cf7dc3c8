using System;
using System.Text;
using System.Windows.Forms;

namespace PT3Stats
{
	/// <summary>
	/// Shows the PHY registers of both ports of the last sample, one line a port.
	/// </summary>
	public class PhyRegsDisplay : Label
	{
		public PhyRegsDisplay()
		{
			this.Font = new System.Drawing.Font("Courier New", 9F);
		}

		public void SetRegsValue(PT3Statistics s)
		{
			StringBuilder sb = new StringBuilder();
			for(int port = 0; port < 2; port++)
			{
				sb.Append(port == 0 ? "Port A:" : "Port B:");
				for(int i = 0; i < PT3StatisticsV1.N_PHY_REGS; i++)
				{
					sb.Append(" " + s.statsV1.PhyRegs[port, i].ToString("X4"));
				}
				sb.Append(Environment.NewLine);
			}
			this.Text = sb.ToString();
		}
	}
}
