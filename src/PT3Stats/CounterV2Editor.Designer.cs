namespace PT3Stats
{
    partial class CounterV2Editor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox port1CB;
        private System.Windows.Forms.CheckBox port2CB;
        private System.Windows.Forms.ComboBox modeCBox;
        private unsafe PT3Stats.CounterV2 *conf;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.CheckBox ipv4CB;
        private System.Windows.Forms.CheckBox ipv6CB;
        private System.Windows.Forms.CheckBox bcastCB;
        private System.Windows.Forms.CheckBox ucastCB;
        private System.Windows.Forms.CheckBox mcastCB;
        private System.Windows.Forms.CheckBox icmpCB;
        private System.Windows.Forms.CheckBox udpCB;
        private System.Windows.Forms.CheckBox tcpCB;
        private System.Windows.Forms.CheckBox crcCB;
        private System.Windows.Forms.ComboBox sizeCBox;
        private System.Windows.Forms.TextBox sizeTB;
        private System.Windows.Forms.TextBox ipv4TB;
        private System.Windows.Forms.TextBox ipv6TB;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.ipv4CB = new System.Windows.Forms.CheckBox();
            this.ipv6CB = new System.Windows.Forms.CheckBox();
            this.bcastCB = new System.Windows.Forms.CheckBox();
            this.ucastCB = new System.Windows.Forms.CheckBox();
            this.mcastCB = new System.Windows.Forms.CheckBox();
            this.icmpCB = new System.Windows.Forms.CheckBox();
            this.udpCB = new System.Windows.Forms.CheckBox();
            this.tcpCB = new System.Windows.Forms.CheckBox();
            this.crcCB = new System.Windows.Forms.CheckBox();
            this.sizeCBox = new System.Windows.Forms.ComboBox();
            this.sizeTB = new System.Windows.Forms.TextBox();
            this.ipv4TB = new System.Windows.Forms.TextBox();
            this.ipv6TB = new System.Windows.Forms.TextBox();
            this.port1CB = new System.Windows.Forms.CheckBox();
            this.port2CB = new System.Windows.Forms.CheckBox();
            this.modeCBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // okBtn
            // 
            this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBtn.Location = new System.Drawing.Point(312, 170);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(100, 33);
            this.okBtn.TabIndex = 0;
            this.okBtn.Text = "OK";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(312, 209);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(100, 33);
            this.cancelBtn.TabIndex = 1;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            // 
            // ipv4CB
            // 
            this.ipv4CB.AutoSize = true;
            this.ipv4CB.Location = new System.Drawing.Point(13, 13);
            this.ipv4CB.Name = "ipv4CB";
            this.ipv4CB.Size = new System.Drawing.Size(48, 17);
            this.ipv4CB.TabIndex = 2;
            this.ipv4CB.Text = "IPv4";
            this.ipv4CB.ThreeState = true;
            this.ipv4CB.UseVisualStyleBackColor = true;
            this.ipv4CB.CheckStateChanged += new System.EventHandler(this.cb_CheckStateChanged);
            // 
            // ipv6CB
            // 
            this.ipv6CB.AutoSize = true;
            this.ipv6CB.Location = new System.Drawing.Point(13, 36);
            this.ipv6CB.Name = "ipv6CB";
            this.ipv6CB.Size = new System.Drawing.Size(48, 17);
            this.ipv6CB.TabIndex = 3;
            this.ipv6CB.Text = "IPv6";
            this.ipv6CB.ThreeState = true;
            this.ipv6CB.UseVisualStyleBackColor = true;
            this.ipv6CB.CheckStateChanged += new System.EventHandler(this.cb_CheckStateChanged);
            // 
            // bcastCB
            // 
            this.bcastCB.AutoSize = true;
            this.bcastCB.Location = new System.Drawing.Point(94, 62);
            this.bcastCB.Name = "bcastCB";
            this.bcastCB.Size = new System.Drawing.Size(74, 17);
            this.bcastCB.TabIndex = 4;
            this.bcastCB.Text = "Broadcast";
            this.bcastCB.ThreeState = true;
            this.bcastCB.UseVisualStyleBackColor = true;
            this.bcastCB.CheckStateChanged += new System.EventHandler(this.cb_CheckStateChanged);
            // 
            // ucastCB
            // 
            this.ucastCB.AutoSize = true;
            this.ucastCB.Location = new System.Drawing.Point(94, 85);
            this.ucastCB.Name = "ucastCB";
            this.ucastCB.Size = new System.Drawing.Size(62, 17);
            this.ucastCB.TabIndex = 5;
            this.ucastCB.Text = "Unicast";
            this.ucastCB.ThreeState = true;
            this.ucastCB.UseVisualStyleBackColor = true;
            this.ucastCB.CheckStateChanged += new System.EventHandler(this.cb_CheckStateChanged);
            // 
            // mcastCB
            // 
            this.mcastCB.AutoSize = true;
            this.mcastCB.Location = new System.Drawing.Point(94, 108);
            this.mcastCB.Name = "mcastCB";
            this.mcastCB.Size = new System.Drawing.Size(68, 17);
            this.mcastCB.TabIndex = 6;
            this.mcastCB.Text = "Multicast";
            this.mcastCB.ThreeState = true;
            this.mcastCB.UseVisualStyleBackColor = true;
            this.mcastCB.CheckStateChanged += new System.EventHandler(this.cb_CheckStateChanged);
            // 
            // icmpCB
            // 
            this.icmpCB.AutoSize = true;
            this.icmpCB.Location = new System.Drawing.Point(94, 129);
            this.icmpCB.Name = "icmpCB";
            this.icmpCB.Size = new System.Drawing.Size(52, 17);
            this.icmpCB.TabIndex = 7;
            this.icmpCB.Text = "ICMP";
            this.icmpCB.ThreeState = true;
            this.icmpCB.UseVisualStyleBackColor = true;
            this.icmpCB.CheckStateChanged += new System.EventHandler(this.cb_CheckStateChanged);
            // 
            // udpCB
            // 
            this.udpCB.AutoSize = true;
            this.udpCB.Location = new System.Drawing.Point(94, 152);
            this.udpCB.Name = "udpCB";
            this.udpCB.Size = new System.Drawing.Size(49, 17);
            this.udpCB.TabIndex = 8;
            this.udpCB.Text = "UDP";
            this.udpCB.ThreeState = true;
            this.udpCB.UseVisualStyleBackColor = true;
            this.udpCB.CheckStateChanged += new System.EventHandler(this.cb_CheckStateChanged);
            // 
            // tcpCB
            // 
            this.tcpCB.AutoSize = true;
            this.tcpCB.Location = new System.Drawing.Point(94, 175);
            this.tcpCB.Name = "tcpCB";
            this.tcpCB.Size = new System.Drawing.Size(47, 17);
            this.tcpCB.TabIndex = 9;
            this.tcpCB.Text = "TCP";
            this.tcpCB.ThreeState = true;
            this.tcpCB.UseVisualStyleBackColor = true;
            this.tcpCB.CheckStateChanged += new System.EventHandler(this.cb_CheckStateChanged);
            // 
            // crcCB
            // 
            this.crcCB.AutoSize = true;
            this.crcCB.Location = new System.Drawing.Point(94, 198);
            this.crcCB.Name = "crcCB";
            this.crcCB.Size = new System.Drawing.Size(63, 17);
            this.crcCB.TabIndex = 10;
            this.crcCB.Text = "CRC ok";
            this.crcCB.ThreeState = true;
            this.crcCB.UseVisualStyleBackColor = true;
            this.crcCB.CheckStateChanged += new System.EventHandler(this.cb_CheckStateChanged);
            // 
            // sizeCBox
            // 
            this.sizeCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sizeCBox.FormattingEnabled = true;
            this.sizeCBox.Items.AddRange(new object[] {
            "Don\'t care",
            "Greater than",
            "Less than",
            "Equal"});
            this.sizeCBox.Location = new System.Drawing.Point(94, 221);
            this.sizeCBox.Name = "sizeCBox";
            this.sizeCBox.Size = new System.Drawing.Size(121, 21);
            this.sizeCBox.TabIndex = 11;
            this.sizeCBox.SelectedIndexChanged += new System.EventHandler(this.sizeCBox_SelectedIndexChanged);
            // 
            // sizeTB
            // 
            this.sizeTB.Location = new System.Drawing.Point(221, 221);
            this.sizeTB.Name = "sizeTB";
            this.sizeTB.Size = new System.Drawing.Size(85, 20);
            this.sizeTB.TabIndex = 12;
            // 
            // ipv4TB
            // 
            this.ipv4TB.Location = new System.Drawing.Point(68, 13);
            this.ipv4TB.Name = "ipv4TB";
            this.ipv4TB.Size = new System.Drawing.Size(100, 20);
            this.ipv4TB.TabIndex = 13;
            this.ipv4TB.Text = "XXX.XXX.XXX.XXX";
            // 
            // ipv6TB
            // 
            this.ipv6TB.Location = new System.Drawing.Point(68, 36);
            this.ipv6TB.Name = "ipv6TB";
            this.ipv6TB.Size = new System.Drawing.Size(259, 20);
            this.ipv6TB.TabIndex = 14;
            this.ipv6TB.Text = "XXXX:XXXX:XXXX:XXXX:XXXX:XXXX:XXXX:XXXX";
            // 
            // port1CB
            // 
            this.port1CB.AutoSize = true;
            this.port1CB.Location = new System.Drawing.Point(291, 82);
            this.port1CB.Name = "port1CB";
            this.port1CB.Size = new System.Drawing.Size(54, 17);
            this.port1CB.TabIndex = 17;
            this.port1CB.Text = "Port 1";
            this.port1CB.UseVisualStyleBackColor = true;
            // 
            // port2CB
            // 
            this.port2CB.AutoSize = true;
            this.port2CB.Location = new System.Drawing.Point(291, 105);
            this.port2CB.Name = "port2CB";
            this.port2CB.Size = new System.Drawing.Size(54, 17);
            this.port2CB.TabIndex = 18;
            this.port2CB.Text = "Port 2";
            this.port2CB.UseVisualStyleBackColor = true;
            // 
            // modeCBox
            // 
            this.modeCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modeCBox.FormattingEnabled = true;
            this.modeCBox.Items.AddRange(new object[] {
            "Packets",
            "Bytes"});
            this.modeCBox.Location = new System.Drawing.Point(291, 132);
            this.modeCBox.Name = "modeCBox";
            this.modeCBox.Size = new System.Drawing.Size(121, 21);
            this.modeCBox.TabIndex = 19;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 224);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 20;
            this.label1.Text = "Packet size :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(201, 135);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 13);
            this.label2.TabIndex = 21;
            this.label2.Text = "Counting mode :";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(204, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 13);
            this.label3.TabIndex = 22;
            this.label3.Text = "Enable on :";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 130);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(66, 13);
            this.label4.TabIndex = 23;
            this.label4.Text = "L4 protocol :";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 199);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(66, 13);
            this.label5.TabIndex = 24;
            this.label5.Text = "CRC status :";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 63);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(50, 13);
            this.label6.TabIndex = 25;
            this.label6.Text = "Routing :";
            // 
            // CounterV2Editor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 253);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.modeCBox);
            this.Controls.Add(this.port2CB);
            this.Controls.Add(this.port1CB);
            this.Controls.Add(this.ipv6TB);
            this.Controls.Add(this.ipv4TB);
            this.Controls.Add(this.sizeTB);
            this.Controls.Add(this.sizeCBox);
            this.Controls.Add(this.crcCB);
            this.Controls.Add(this.tcpCB);
            this.Controls.Add(this.udpCB);
            this.Controls.Add(this.icmpCB);
            this.Controls.Add(this.mcastCB);
            this.Controls.Add(this.ucastCB);
            this.Controls.Add(this.bcastCB);
            this.Controls.Add(this.ipv6CB);
            this.Controls.Add(this.ipv4CB);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CounterV2Editor";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Counter";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
