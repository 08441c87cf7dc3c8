using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static PT3Features;
using System.Net;
using System.Text;

namespace PT3Stats
{
	unsafe partial class SimpleFilterControl
	{
		private TextBox dstMacTB;
		private TextBox srcMacTB;
		private CheckBox srcMacCB;
		private CheckBox dstMacCB;
		private ComboBox macModeCB;
		private DBLayoutPanel tableLayoutPanel1;
		private Label label2;
		private Label label1;
		private Label label3;
		private TextBox dstIpTB;
		private CheckBox dstIpCB;
		private Label label4;
		private TextBox srcIpTB;
		private CheckBox srcIpCB;
		private CheckBox srcPortCB;
		private CheckBox dstPortCB;
		private TextBox srcPortTB;
		private TextBox dstPortTB;
		private Label label5;
		private Label label6;
		private ComboBox ipVersionCB;
		private ComboBox ipModeCB;
		private ComboBox portModeCB;
		internal SimpleFilter* filter;
		private System.ComponentModel.Container components;
		public static sbyte masking_char = (sbyte)'*';

		public void updateBoxes()
		{
			if((filter->mask & (uint)FilterMasks.DST_MAC) != 0)
			{
				dstMacCB.Checked = true;
				dstMacTB.Enabled = true;
			}
			else
			{
				dstMacCB.Checked = false;
				dstMacTB.Enabled = false;
			}

			if((filter->mask & (uint)FilterMasks.SRC_MAC) != 0)
			{
				srcMacCB.Checked = true;
				srcMacTB.Enabled = true;
			}
			else
			{
				srcMacCB.Checked = false;
				srcMacTB.Enabled = false;
			}

			if((filter->mask & (uint)FilterMasks.DST_IP) != 0)
			{
				dstIpCB.Checked = true;
				dstIpTB.Enabled = true;
			}
			else
			{
				dstIpCB.Checked = false;
				dstIpTB.Enabled = false;
			}

			if((filter->mask & (uint)FilterMasks.SRC_IP) != 0)
			{
				srcIpCB.Checked = true;
				srcIpTB.Enabled = true;
			}
			else
			{
				srcIpCB.Checked = false;
				srcIpTB.Enabled = false;
			}

			if((filter->mask & (uint)FilterMasks.DST_PORT) != 0)
			{
				dstPortCB.Checked = true;
				dstPortTB.Enabled = true;
			}
			else
			{
				dstPortCB.Checked = false;
				dstPortTB.Enabled = false;
			}

			if((filter->mask & (uint)FilterMasks.SRC_PORT) != 0)
			{
				srcPortCB.Checked = true;
				srcPortTB.Enabled = true;
			}
			else
			{
				srcPortCB.Checked = false;
				srcPortTB.Enabled = false;
			}

			if((filter->flags & (byte)FilterFlags.MAC_OR) != 0)
			{
				macModeCB.SelectedIndex = 1;
			}
			else
			{
				macModeCB.SelectedIndex = 0;
			}

			if((filter->flags & (byte)FilterFlags.IP_OR) != 0)
			{
				ipModeCB.SelectedIndex = 1;
			}
			else
			{
				ipModeCB.SelectedIndex = 0;
			}

			if((filter->flags & (byte)FilterFlags.PORT_OR) != 0)
			{
				portModeCB.SelectedIndex = 1;
			}
			else
			{
				portModeCB.SelectedIndex = 0;
			}

			if((filter->mask & (uint)FilterMasks.DST_MAC) != 0 && (filter->mask & (uint)FilterMasks.SRC_MAC) != 0)
			{
				macModeCB.Enabled = true;
			}
			else
			{
				macModeCB.Enabled = false;
			}

			if((filter->mask & (uint)FilterMasks.DST_IP) != 0 && (filter->mask & (uint)FilterMasks.SRC_IP) != 0)
			{
				ipModeCB.Enabled = true;
			}
			else
			{
				ipModeCB.Enabled = false;
			}

			if((filter->mask & (uint)FilterMasks.DST_PORT) != 0 && (filter->mask & (uint)FilterMasks.SRC_PORT) != 0)
			{
				portModeCB.Enabled = true;
			}
			else
			{
				portModeCB.Enabled = false;
			}
		}

		public void updateControls()
		{
			updateBoxes();

			byte[] srcIp, srcMask, dstIp, dstMask;
			if((filter->mask & (uint)FilterMasks.IPV6) != 0)
			{
				ipVersionCB.SelectedIndex = 1;
				srcIp = new byte[16];
				dstIp = new byte[16];
				srcMask = new byte[16];
				dstMask = new byte[16];
			}
			else
			{
				ipVersionCB.SelectedIndex = 0;
				srcIp = new byte[4];
				dstIp = new byte[4];
				srcMask = new byte[4];
				dstMask = new byte[4];
			}

			for(int i = 0; i < srcIp.Length; ++i)
			{
				dstIp[i] = filter->dstIP[i];
				srcIp[i] = filter->srcIP[i];
				int shift = 12 + i;
				if((filter->mask8[shift / 8] & (1 << (shift % 8))) != 0)
				{
					dstMask[i] = 0xFF;
				}

				shift = 28 + i;
				if((filter->mask8[shift / 8] & (1 << (shift % 8))) != 0)
				{
					srcMask[i] = 0xFF;
				}
			}

			string maskedString = null;
			Module1.generateMaskedString(new IPAddress(dstIp), new IPAddress(dstMask), (char)masking_char, ref maskedString);

			dstIpTB.Text = maskedString;

			Module1.generateMaskedString(new IPAddress(srcIp), new IPAddress(srcMask), (char)masking_char, ref maskedString);

			srcIpTB.Text = maskedString;

			StringBuilder sb = new StringBuilder("");
			for(int i = 5; i >= 0; --i)
			{
				if((filter->mask8[i >> 3] & (1 << (i & 7))) != 0)
				{
					sb.Append(Convert.ToString(filter->dstMAC[i], 16).PadLeft(2, '0'));
				}
				else
				{
					sb.Append((char)masking_char, 2);
				}

				if(i == 0)
				{
					break;
				}
				else
				{
					sb.Append(":");
				}
			}

			dstMacTB.Text = sb.ToString();

			sb = new StringBuilder("");
			for(int i = 5; i >= 0; --i)
			{
				int shift = i + 6;
				if((filter->mask8[shift >> 3] & (1 << (shift & 7))) != 0)
				{
					sb.Append(Convert.ToString(filter->srcMAC[i], 16).PadLeft(2, '0'));
				}
				else
				{
					sb.Append((char)masking_char, 2);
				}

				if(i == 0)
				{
					break;
				}
				else
				{
					sb.Append(":");
				}
			}

			srcMacTB.Text = sb.ToString();

			dstPortTB.Text = Convert.ToString(((uint)filter->dstPort[1] << 8) | filter->dstPort[0]);
			srcPortTB.Text = Convert.ToString(((uint)filter->srcPort[1] << 8) | filter->srcPort[0]);
		}

		private void releaseResources()
		{
			if(components != null)
			{
				components.Dispose();
			}

			Module1.delete(this.filter);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dstMacTB = new System.Windows.Forms.TextBox();
			this.srcMacTB = new System.Windows.Forms.TextBox();
			this.srcMacCB = new System.Windows.Forms.CheckBox();
			this.dstMacCB = new System.Windows.Forms.CheckBox();
			this.macModeCB = new System.Windows.Forms.ComboBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.DBLayoutPanel();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.dstIpTB = new System.Windows.Forms.TextBox();
			this.dstIpCB = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.srcIpTB = new System.Windows.Forms.TextBox();
			this.srcIpCB = new System.Windows.Forms.CheckBox();
			this.srcPortCB = new System.Windows.Forms.CheckBox();
			this.dstPortCB = new System.Windows.Forms.CheckBox();
			this.srcPortTB = new System.Windows.Forms.TextBox();
			this.dstPortTB = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.ipVersionCB = new System.Windows.Forms.ComboBox();
			this.ipModeCB = new System.Windows.Forms.ComboBox();
			this.portModeCB = new System.Windows.Forms.ComboBox();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// dstMacTB
			// 
			this.dstMacTB.Location = new System.Drawing.Point(95, 3);
			this.dstMacTB.Name = "dstMacTB";
			this.dstMacTB.Size = new System.Drawing.Size(121, 20);
			this.dstMacTB.TabIndex = 0;
			this.dstMacTB.Text = "XX:XX:XX:XX:XX:XX";
			// 
			// srcMacTB
			// 
			this.srcMacTB.Location = new System.Drawing.Point(95, 26);
			this.srcMacTB.Name = "srcMacTB";
			this.srcMacTB.Size = new System.Drawing.Size(121, 20);
			this.srcMacTB.TabIndex = 1;
			this.srcMacTB.Text = "XX:XX:XX:XX:XX:XX";
			// 
			// srcMacCB
			// 
			this.srcMacCB.AutoSize = true;
			this.srcMacCB.Location = new System.Drawing.Point(370, 26);
			this.srcMacCB.Name = "srcMacCB";
			this.srcMacCB.Size = new System.Drawing.Size(15, 14);
			this.srcMacCB.TabIndex = 2;
			this.srcMacCB.UseVisualStyleBackColor = true;
			this.srcMacCB.CheckedChanged += new System.EventHandler(this.enableCB_CheckedChanged);
			// 
			// dstMacCB
			// 
			this.dstMacCB.AutoSize = true;
			this.dstMacCB.Location = new System.Drawing.Point(370, 3);
			this.dstMacCB.Name = "dstMacCB";
			this.dstMacCB.Size = new System.Drawing.Size(15, 14);
			this.dstMacCB.TabIndex = 3;
			this.dstMacCB.UseVisualStyleBackColor = true;
			this.dstMacCB.CheckedChanged += new System.EventHandler(this.enableCB_CheckedChanged);
			// 
			// macModeCB
			// 
			this.macModeCB.FormattingEnabled = true;
			this.macModeCB.Items.AddRange(new object[] {
            "And",
            "Or"});
			this.macModeCB.Location = new System.Drawing.Point(475, 3);
			this.macModeCB.Name = "macModeCB";
			this.tableLayoutPanel1.SetRowSpan(this.macModeCB, 2);
			this.macModeCB.Size = new System.Drawing.Size(66, 21);
			this.macModeCB.TabIndex = 4;
			this.macModeCB.SelectedIndexChanged += new System.EventHandler(this.modeCB_SelectedIndexChanged);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
						| AnchorStyles.Left)
						| AnchorStyles.Right));
			this.tableLayoutPanel1.ColumnCount = 5;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.srcMacTB, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.srcMacCB, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.dstMacCB, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.dstMacTB, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.dstIpTB, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.dstIpCB, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.label4, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.srcIpTB, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.srcIpCB, 2, 3);
			this.tableLayoutPanel1.Controls.Add(this.srcPortCB, 2, 5);
			this.tableLayoutPanel1.Controls.Add(this.dstPortCB, 2, 4);
			this.tableLayoutPanel1.Controls.Add(this.srcPortTB, 1, 5);
			this.tableLayoutPanel1.Controls.Add(this.dstPortTB, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.label5, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.label6, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.ipVersionCB, 3, 2);
			this.tableLayoutPanel1.Controls.Add(this.macModeCB, 4, 0);
			this.tableLayoutPanel1.Controls.Add(this.ipModeCB, 4, 2);
			this.tableLayoutPanel1.Controls.Add(this.portModeCB, 4, 4);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 6;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 16.66667F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 16.66667F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 16.66667F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 16.66667F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 16.66667F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 16.66667F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(547, 144);
			this.tableLayoutPanel1.TabIndex = 5;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 26);
			this.label2.Margin = new Padding(3);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(67, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "Source MAC";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 3);
			this.label1.Margin = new Padding(3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(86, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "Destination MAC";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(3, 49);
			this.label3.Margin = new Padding(3);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(73, 13);
			this.label3.TabIndex = 7;
			this.label3.Text = "Destination IP";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dstIpTB
			// 
			this.dstIpTB.Location = new System.Drawing.Point(95, 49);
			this.dstIpTB.Name = "dstIpTB";
			this.dstIpTB.Size = new System.Drawing.Size(269, 20);
			this.dstIpTB.TabIndex = 8;
			this.dstIpTB.Text = "XXXX:XXXX:XXXX:XXXX:XXXX:XXXX:XXXX:XXXX";
			// 
			// dstIpCB
			// 
			this.dstIpCB.AutoSize = true;
			this.dstIpCB.Location = new System.Drawing.Point(370, 49);
			this.dstIpCB.Name = "dstIpCB";
			this.dstIpCB.Size = new System.Drawing.Size(15, 14);
			this.dstIpCB.TabIndex = 9;
			this.dstIpCB.UseVisualStyleBackColor = true;
			this.dstIpCB.CheckedChanged += new System.EventHandler(this.enableCB_CheckedChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(3, 72);
			this.label4.Margin = new Padding(3);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(54, 13);
			this.label4.TabIndex = 10;
			this.label4.Text = "Source IP";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// srcIpTB
			// 
			this.srcIpTB.Location = new System.Drawing.Point(95, 72);
			this.srcIpTB.Name = "srcIpTB";
			this.srcIpTB.Size = new System.Drawing.Size(269, 20);
			this.srcIpTB.TabIndex = 11;
			this.srcIpTB.Text = "XXXX:XXXX:XXXX:XXXX:XXXX:XXXX:XXXX:XXXX";
			// 
			// srcIpCB
			// 
			this.srcIpCB.AutoSize = true;
			this.srcIpCB.Location = new System.Drawing.Point(370, 72);
			this.srcIpCB.Name = "srcIpCB";
			this.srcIpCB.Size = new System.Drawing.Size(15, 14);
			this.srcIpCB.TabIndex = 12;
			this.srcIpCB.UseVisualStyleBackColor = true;
			this.srcIpCB.CheckedChanged += new System.EventHandler(this.enableCB_CheckedChanged);
			// 
			// srcPortCB
			// 
			this.srcPortCB.AutoSize = true;
			this.srcPortCB.Location = new System.Drawing.Point(370, 118);
			this.srcPortCB.Name = "srcPortCB";
			this.srcPortCB.Size = new System.Drawing.Size(15, 14);
			this.srcPortCB.TabIndex = 15;
			this.srcPortCB.UseVisualStyleBackColor = true;
			this.srcPortCB.CheckedChanged += new System.EventHandler(this.enableCB_CheckedChanged);
			// 
			// dstPortCB
			// 
			this.dstPortCB.AutoSize = true;
			this.dstPortCB.Location = new System.Drawing.Point(370, 95);
			this.dstPortCB.Name = "dstPortCB";
			this.dstPortCB.Size = new System.Drawing.Size(15, 14);
			this.dstPortCB.TabIndex = 18;
			this.dstPortCB.UseVisualStyleBackColor = true;
			this.dstPortCB.CheckedChanged += new System.EventHandler(this.enableCB_CheckedChanged);
			// 
			// srcPortTB
			// 
			this.srcPortTB.Location = new System.Drawing.Point(95, 118);
			this.srcPortTB.Name = "srcPortTB";
			this.srcPortTB.Size = new System.Drawing.Size(55, 20);
			this.srcPortTB.TabIndex = 14;
			this.srcPortTB.Text = "XXXXX";
			// 
			// dstPortTB
			// 
			this.dstPortTB.Location = new System.Drawing.Point(95, 95);
			this.dstPortTB.Name = "dstPortTB";
			this.dstPortTB.Size = new System.Drawing.Size(55, 20);
			this.dstPortTB.TabIndex = 17;
			this.dstPortTB.Text = "XXXXX";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(3, 118);
			this.label5.Margin = new Padding(3);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(63, 13);
			this.label5.TabIndex = 13;
			this.label5.Text = "Source Port";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(3, 95);
			this.label6.Margin = new Padding(3);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(82, 13);
			this.label6.TabIndex = 16;
			this.label6.Text = "Destination Port";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ipVersionCB
			// 
			this.ipVersionCB.FormattingEnabled = true;
			this.ipVersionCB.Items.AddRange(new object[] {
            "IPv4",
            "IPv6"});
			this.ipVersionCB.Location = new System.Drawing.Point(391, 49);
			this.ipVersionCB.Name = "ipVersionCB";
			this.tableLayoutPanel1.SetRowSpan(this.ipVersionCB, 2);
			this.ipVersionCB.Size = new System.Drawing.Size(78, 21);
			this.ipVersionCB.TabIndex = 21;
			this.ipVersionCB.SelectedIndexChanged += new System.EventHandler(this.ipVersionCB_SelectedIndexChanged);
			// 
			// ipModeCB
			// 
			this.ipModeCB.FormattingEnabled = true;
			this.ipModeCB.Items.AddRange(new object[] {
            "And",
            "Or"});
			this.ipModeCB.Location = new System.Drawing.Point(475, 49);
			this.ipModeCB.Name = "ipModeCB";
			this.ipModeCB.Size = new System.Drawing.Size(66, 21);
			this.ipModeCB.TabIndex = 22;
			this.ipModeCB.SelectedIndexChanged += new System.EventHandler(this.modeCB_SelectedIndexChanged);
			// 
			// portModeCB
			// 
			this.portModeCB.FormattingEnabled = true;
			this.portModeCB.Items.AddRange(new object[] {
            "And",
            "Or"});
			this.portModeCB.Location = new System.Drawing.Point(475, 95);
			this.portModeCB.Name = "portModeCB";
			this.portModeCB.Size = new System.Drawing.Size(66, 21);
			this.portModeCB.TabIndex = 23;
			this.portModeCB.SelectedIndexChanged += new System.EventHandler(this.modeCB_SelectedIndexChanged);
			// 
			// SimpleFilterControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "SimpleFilterControl";
			this.Size = new System.Drawing.Size(553, 147);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
