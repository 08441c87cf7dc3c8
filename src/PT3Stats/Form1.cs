/*
 * Main window of a tool that watches and configures a tap through native objects reached by
 * pointers and Module1 calls. Form1_Load builds the statistics displays, registers each with one
 * StatsProvider, sp, and starts timer1. Each timer1 tick refreshes the device list, opens and
 * attaches the selected tap when offline, shows the tabs its capability bits allow, and then calls
 * sp.Update. The feature, media, span, loopback and filter checkboxes write straight to the tap
 * through devFeatures, except while updatingFeatsCheckboxes is 1 during a refresh from the tap.
 * Firmware flashing runs on fwUpdateWorker with polling stopped by SetFlash, and disk capture runs
 * through devDiskDumper while diskDumpTimer shows its progress.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace PT3Stats {
	public partial class Form1 : Form
	{
		private TabPage tabPage5;
		private TabPage tabPage4;
		private TabPage tabPage2;
		private TabPage tabPage1;
		private TabControl tabControl1;
		private GroupBox groupBox1;
		private Button counters_ClearTX;
		private Button counters_ClearRX;
		private Button counters_ClearAll;
		private GroupBox groupBox2;
		private GroupBox groupBox3;
		/// <summary>
		/// Form1_Load finds the counter labels in this panel by their control names ("label1" to
		/// "label54"), so renaming one of them or moving it to another panel makes that lookup
		/// fail.
		/// </summary>
		private DBLayoutPanel tableLayoutPanel1;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label label6;
		private Label label7;
		private Label label8;
		private GroupBox groupBox4;
		private Button button3;
		private GroupBox groupBox5;
		private GroupBox groupBox6;
		/// <summary>
		/// chart1 is bound to port 1 and chart2 to port 2 through soGraph1 and soGraph2.
		/// </summary>
		private Chart chart1;
		/// <summary>
		/// Form1_Load binds aGauge1 to port 1 instant bandwidth, aGauge2 to port 1 average
		/// bandwidth and aGauge3 to port 1 average CRC errors. aGauge4, aGauge5 and aGauge6 show
		/// the same three values for port 2.
		/// </summary>
		private AGauge aGauge1;
		private AGauge aGauge3;
		private AGauge aGauge2;
		private AGauge aGauge5;
		private AGauge aGauge6;
		private AGauge aGauge4;
		private Label label25;
		private Label label26;
		private Label label27;
		private Label label28;
		private Label label29;
		private Label label34;
		private Label label35;
		private Label label36;
		private Label label37;
		private Label label38;
		private Label label43;
		private Label label44;
		private Label label45;
		private Label label46;
		private Label label47;
		private ComboBox graphsScaleComboBox;
		private GroupBox groupBox8;
		private CheckBox RXBWCB;
		private CheckBox RXinvalidCB;
		private CheckBox RXvalidCB;
		private CheckBox RXjabberCB;
		private CheckBox RXcrcCB;
		private CheckBox RXcollisionCB;
		private CheckBox RXmoreThan1518CB;
		private CheckBox RXbetween64And1518CB;
		private CheckBox RXlessThan64CB;
		private GroupBox groupBox9;
		private CheckBox TXBWCB;
		private CheckBox TXinvalidCB;
		private CheckBox TXvalidCB;
		private CheckBox TXjabberCB;
		private CheckBox TXcrcCB;
		private CheckBox TXcollisionCB;
		private CheckBox TXmoreThan1518CB;
		private CheckBox TXbetween64And1518CB;
		private CheckBox TXlessThan64CB;
		private Chart chart2;
		private TextBox textBox1;
		private GroupBox groupBox11;
		private CheckBox checkBox1;
		private NumericUpDown numericUpDown2;
		private NumericUpDown numericUpDown1;
		private CheckBox checkBox2;
		private Button button4;
		private GroupBox groupBox13;
		private Label label79;
		private GroupBox groupBox14;
		private System.Windows.Forms.Timer timer1;
		private Label label80;
		private CheckBox UsbDumpCheckBox;
		private CheckBox KeepCrc32CheckBox;
		private CheckBox transmitCrcErrorsCheckBox;
		private Label label81;
		private Label DropCount;
		private TextBox textBox2;
		private Button button5;
		private Button button6;
		private OpenFileDialog fwDialog;
		private TabPage tabPage6;
		private SaveFileDialog captureSavefileDialog;
		private Button button10;
		private Button button9;
		private TextBox diskDumpFile;
		private System.Windows.Forms.Timer diskDumpTimer;
		private Label droppedSize;
		private Label writtenSize;
		private Label label87;
		private Label label86;
		private Label label85;
		private Label label84;
		private TextBox maxFileSize;
		private Label label82;
		private RadioButton radioButton6;
		private RadioButton radioButton5;
		private Label linkDown;
		private Label linkUp;
		private Label label89;
		private Label label88;
		private Button writeConfigToEEPROM;
		private GroupBox debugGroupBox;
		private CheckBox checkBox5;
		private GroupBox groupBox10;
		private GroupBox groupBox12;
		private CheckBox checkBox4;
		private CheckBox checkBox3;
		private NumericUpDown numericUpDown4;
		private NumericUpDown numericUpDown3;
		private Button button2;
		private DBLayoutPanel tableLayoutPanel3;
		private DBLayoutPanel tableLayoutPanel4;
		private DBLayoutPanel tableLayoutPanel5;
		private DBLayoutPanel tableLayoutPanel7;
		private DBLayoutPanel tableLayoutPanel8;
		private DBLayoutPanel tableLayoutPanel9;
		private ProgressBar fwFlashProgress;
		private BackgroundWorker fwUpdateWorker;
		private CheckBox packetSlicing;
		private CheckBox disablePortB;
		private CheckBox disablePortA;
		private Label hwDropCount;
		private Label label91;
		private Label usedCacheSize;
		private CheckBox loop;
		private TextBox filesCount;
		private Label label83;
		private TrackBar maxCacheSizeTrackBar;
		private Label label90;
		private Label maxCacheSizeLabel;
		private CheckBox timestampEnable;
		private CheckBox ddStopIfFull;
		private PictureBox pictureBox1;
		private Label label92;
		private ComboBox fileType;
		private ComboBox devicesList;
		private DBLayoutPanel tableLayoutPanel10;
		private DBLayoutPanel tableLayoutPanel11;
		private DBLayoutPanel tableLayoutPanel12;
		private DBLayoutPanel tableLayoutPanel13;
		private Label label12;
		private Label label30;
		private Label label31;
		private Label label39;
		private Label label40;
		private Label label48;
		private Label label49;
		private Label label50;
		private Label label94;
		private Label label95;
		private Label label96;
		private Label label99;
		private Label label33;
		private Label label41;
		private Label label51;
		private Label label97;
		private DBLayoutPanel tableLayoutPanel14;
		private Label label58;
		private Label label59;
		private Label label60;
		private Label label61;
		private Label label62;
		private Label label63;
		private Label label64;
		private Label label65;
		private Label label66;
		private Label label67;
		private Label label68;
		private Label label69;
		private Label label70;
		private Label label71;
		private Label label72;
		private Label label73;
		private DBLayoutPanel tableLayoutPanel2;
		private Label label9;
		private Label label10;
		private Label label11;
		private Label label13;
		private Label label14;
		private Label label15;
		private Label label16;
		private Label label17;
		private Label label18;
		private Label label19;
		private Label label20;
		private Label label21;
		private Label label22;
		private Label label23;
		private Label label24;
		private Label label32;
		private Label label42;
		private Label label52;
		private Label label53;
		private Label label54;
		private Label label55;
		private Label label56;
		private Label label57;
		private Label GPSSats;
		private CheckBox forceUpdateCheckbox;
		private TabPage tabPage3;
		private CheckBox spanModeCheckbox;
		private GroupBox media_groupBox;
		private GroupBox mediaB_groupbox;
		private CheckBox media_an_1;
		private CheckBox media_1000fd_1;
		private CheckBox media_10hd_1;
		private CheckBox media_100fd_1;
		private CheckBox media_100hd_1;
		private CheckBox media_10fd_1;
		private GroupBox mediaA_groupbox;
		private CheckBox media_an;
		private CheckBox media_1000fd;
		private CheckBox media_10hd;
		private CheckBox media_100fd;
		private CheckBox media_100hd;
		private CheckBox media_10fd;
		private Button writeConfigToEEPROM_2;
		private GroupBox groupBox7;
		private GroupBox poe_groupBox;
		private GroupBox groupBox19;
		private GroupBox groupBox18;
		private Label net_poe_W_B;
		private Label net_poe_A_B;
		private Label net_poe_V_B;
		private Label label98;
		private Label label100;
		private Label label101;
		private Label net_poe_W_A;
		private Label net_poe_A_A;
		private Label net_poe_V_A;
		private Label label76;
		private Label label75;
		private Label label74;
		private TabPage tabPage7;
		private GroupBox groupBox17;
		private Button setFiltersButton;
		private Button saveFiltersButton;
		private CheckBox enableFiltersCheckBox;
		private Label label77;
		private TabPage tabPage8;
		private GroupBox groupBox20;
		private DBLayoutPanel countersV2Table;
		private CheckBox loopbackCheckBox;
		private GroupBox simpleFiltersGB;
		private Button saveSimpleFiltersBT;
		private Button setSimpleFiltersBT;
		private CheckBox enableSimpleFiltersCB;
		private Chart poeChart1;
		private ImageList imageList1;
		private CheckBox media_master_1;
		private CheckBox media_force_ms_1;
		private CheckBox media_pause_1;
		private CheckBox media_apause_1;
		private CheckBox media_master;
		private CheckBox media_force_ms;
		private CheckBox media_pause;
		private CheckBox media_apause;
		private FlowLayoutPanel flowLayoutPanel1;
		private IContainer components;
		private StatsObjectGraph soGraph1;
		private StatsObjectGraph soGraph2;
		private StatsObjectLog soLog1;
		private StatsProvider sp;
		/// <summary>
		/// 1 while statistics run and 0 while paused; button4_Click flips it together with the
		/// button text and sp.Pause/Resume.
		/// </summary>
		private byte statsStarted;
		/// <summary>
		/// 27 counters per port, indexed by CounterType value 0 to 26; only these are zeroed by the
		/// clear buttons.
		/// </summary>
		private StatsObjectCounter[] totalCountersRX;
		private StatsObjectCounter[] totalCountersTX;
		/// <summary>
		/// The average meters are kept in fields so the clear and reset buttons can call Reset on
		/// them; the instant meters are registered without one.
		/// </summary>
		private StatsObjectAvBwMeter soMeterBw1;
		private StatsObjectAvCRCMeter soMeterCRC1;
		private StatsObjectAvBwMeter soMeterBw2;
		private StatsObjectAvCRCMeter soMeterCRC2;
		private StatsObjectPhyRegs phyRegs;
		private unsafe PT3Flasher* devFlasher;
		private unsafe PT3Features* devFeatures;
		private unsafe PT3Version* devVersion;
		private unsafe PT3DiskDumper* devDiskDumper;
		/// <summary>
		/// 1 once the selected tap has been opened, passed the version check and been attached to
		/// sp; timer1_Tick only polls statistics while it is 1.
		/// </summary>
		private int isOnline;
		/// <summary>
		/// 1 from SetFlash(1) until SetFlash(0); while it is 1 the device list and the flash
		/// buttons are disabled.
		/// </summary>
		private int isFlashing;
		/// <summary>
		/// Set on each open attempt; a tap whose version check fails stays offline, so the next
		/// tick tries it again.
		/// </summary>
		private int isCompat;
		private ulong maxMem;
		private ulong minMem;
		private bool isDiskDumpRunning;
		private uint reg_addr;
		private unsafe HICON__* IconOK;
		private unsafe HICON__* IconNOK;
		private PT3Device.PT3DeviceType currentDevType;
		/// <summary>
		/// 1 while updateGUIForOnlineChange copies the tap's feature bits into the checkboxes, so
		/// that the change handlers do not send the same bits back or enable the EEPROM buttons.
		/// </summary>
		private int updatingFeatsCheckboxes;
		private unsafe PT3CtrlDevEnum* devEnumerator;
		private PhyRegsDisplay regsDisplay;
		/// <summary>
		/// The order is fixed in Form1_Load, and displayTabs and updateGUIForOnlineChange use these
		/// indexes; index 6 (tabPage5) is always shown and stays enabled even when offline or
		/// flashing.
		/// </summary>
		private readonly List<TabPage> tabs;
		private FilterControl filterCtrl;
		private SimpleFilterControl simpleFilterCtrl;
		/// <summary>
		/// Sixteen controls; each gets its index in its constructor and is registered with sp like
		/// the other displays.
		/// </summary>
		private CounterV2Control[] counterV2Controls;
		/// <summary>
		/// tabs is created before InitializeComponent so it exists for any code the designer setup
		/// calls.
		/// </summary>
		public Form1() {
			tabs = new List<TabPage>();
			try {
				InitializeComponent();
			} catch {
				// When designer setup throws, the controls built so far are disposed before the
				// exception is thrown again.
				base.Dispose(true);
				throw;
			}
		}
		/// <summary>
		/// components is the designer's container; it is null when the designer created no
		/// component that needs one.
		/// </summary>
		void disposeComponents() {
			if(components != null) {
				components.Dispose();
			}
		}
		/// <summary>
		/// Creates the program's objects and binds the displays to their controls: the counter
		/// table's labels label1..label27 are port 1 (RX) and label28..label54 port 2 (TX), each
		/// column in CounterType order. Then statistics start running.
		/// </summary>
		unsafe void Form1_Load(object sender, EventArgs e) {
			// Every display below must be registered with sp before timer1 starts, because each
			// tick's sp.Update only reaches registered objects.
			sp = new PT3I2CStatsProvider();
			totalCountersRX = new StatsObjectCounter[27];
			totalCountersTX = new StatsObjectCounter[27];
			for(int i = 0; i < 27; i++) {
				// The casts tie column position to CounterType: i = 3 binds label4 (port 1) and
				// label31 (port 2) to CounterType value 3.
				totalCountersRX[i] = new StatsObjectCounter((Label)tableLayoutPanel1.Controls["label" + (i + 1)], 1, (StatsObjectCounter.CounterType)i);
				totalCountersTX[i] = new StatsObjectCounter((Label)tableLayoutPanel1.Controls["label" + (i + 28)], 2, (StatsObjectCounter.CounterType)i);
				sp.Register(totalCountersRX[i]);
				sp.Register(totalCountersTX[i]);
			}
			// The drop and link counters exist only for port 1, and the clear buttons do not reset
			// them.
			sp.Register(new StatsObjectCounter(DropCount, 1, StatsObjectCounter.CounterType.droppedTotal));
			sp.Register(new StatsObjectCounter(hwDropCount, 1, StatsObjectCounter.CounterType.hwDropped));
			sp.Register(new StatsObjectCounter(linkUp, 1, StatsObjectCounter.CounterType.linkUp));
			sp.Register(new StatsObjectCounter(linkDown, 1, StatsObjectCounter.CounterType.linkDown));
			sp.Register(new StatsObjectCounter(net_poe_V_A, 1, StatsObjectCounter.CounterType.POEVoltage1));
			sp.Register(new StatsObjectCounter(net_poe_A_A, 1, StatsObjectCounter.CounterType.POECurrent1));
			sp.Register(new StatsObjectCounter(net_poe_W_A, 1, StatsObjectCounter.CounterType.POEPower1));
			sp.Register(new StatsObjectCounter(net_poe_V_B, 2, StatsObjectCounter.CounterType.POEVoltage2));
			sp.Register(new StatsObjectCounter(net_poe_A_B, 2, StatsObjectCounter.CounterType.POECurrent2));
			sp.Register(new StatsObjectCounter(net_poe_W_B, 2, StatsObjectCounter.CounterType.POEPower2));
			soMeterBw1 = new StatsObjectAvBwMeter(aGauge2, 1);
			soMeterCRC1 = new StatsObjectAvCRCMeter(aGauge3, 1);
			soMeterBw2 = new StatsObjectAvBwMeter(aGauge5, 2);
			soMeterCRC2 = new StatsObjectAvCRCMeter(aGauge6, 2);
			sp.Register(new StatsObjectInstantBWMeter(aGauge1, 1));
			sp.Register(soMeterBw1);
			sp.Register(soMeterCRC1);
			sp.Register(new StatsObjectInstantBWMeter(aGauge4, 2));
			sp.Register(soMeterBw2);
			sp.Register(soMeterCRC2);
			soGraph1 = new StatsObjectGraph(chart1, 1);
			soGraph2 = new StatsObjectGraph(chart2, 2);
			sp.Register(soGraph1);
			sp.Register(soGraph2);
			// This assignment fires graphsScaleComboBox_SelectedIndexChanged, which calls setScale
			// on both graphs, so it has to come after soGraph1 and soGraph2 are created.
			graphsScaleComboBox.SelectedIndex = 0;
			sp.Register(new StatsObjectPoeChart(poeChart1, 1));
			regsDisplay = new PhyRegsDisplay();
			regsDisplay.Location = new Point(6, 42);
			regsDisplay.Size = new Size(600, 40);
			debugGroupBox.Controls.Add(regsDisplay);
			phyRegs = new StatsObjectPhyRegs(regsDisplay);
			sp.Register(phyRegs);
			soLog1 = new StatsObjectLog(textBox1);
			sp.RegisterLog(soLog1);
			filterCtrl = new FilterControl();
			filterCtrl.Location = new Point(6, 40);
			filterCtrl.FilterChangedEvent += filterChanged;
			groupBox17.Controls.Add(filterCtrl);
			simpleFilterCtrl = new SimpleFilterControl();
			simpleFilterCtrl.Location = new Point(6, 40);
			simpleFiltersGB.Controls.Add(simpleFilterCtrl);
			// Each CounterV2Control is placed in countersV2Table and polled by sp like the other
			// displays.
			counterV2Controls = new CounterV2Control[16];
			for(int i = 0; i < 16; i++) {
				counterV2Controls[i] = new CounterV2Control(i);
				countersV2Table.Controls.Add(counterV2Controls[i]);
				sp.Register(counterV2Controls[i]);
			}
			tabs.AddRange(new TabPage[] { tabPage1, tabPage2, tabPage4, tabPage6, tabPage3, tabPage7, tabPage5, tabPage8 });
			// Each native object is allocated with Module1.@new and built in place by its Ctor,
			// which returns the pointer kept in the field.
			devEnumerator = Module1.PT3CtrlDevEnumCtor((PT3CtrlDevEnum*)Module1.@new((uint)sizeof(PT3CtrlDevEnum)));
			Module1.PT3CtrlDevEnumInit(devEnumerator);
			devFeatures = Module1.PT3FeaturesCtor((PT3Features*)Module1.@new((uint)sizeof(PT3Features)));
			devVersion = Module1.PT3VersionCtor((PT3Version*)Module1.@new((uint)sizeof(PT3Version)));
			devDiskDumper = Module1.PT3DiskDumperCtor((PT3DiskDumper*)Module1.@new((uint)sizeof(PT3DiskDumper)));
			statsStarted = 1;
			button4.Text = "Pause";
			// With isOnline still 0 this shows "No device" and disables every tab except index 6.
			updateGUIForOnlineChange();
			// The timer starts last so that its first tick finds the enumerator, features, version
			// and disk dumper already built.
			timer1.Enabled = true;
		}
		/// <summary>
		/// Lists the taps. The selected tap is opened and goes online when it is not; while it is
		/// online the statistics are polled; when it is gone the program goes offline.
		/// </summary>
		unsafe void timer1_Tick(object sender, EventArgs e) {
			// The list is rebuilt only when the number of taps changes; if the count stays the
			// same, the names are not read again.
			int count = Module1.PT3CtrlDevEnumGetDevCnt(devEnumerator);
			if(devicesList.Items.Count != count) {
				// Each name is read into this 256-byte buffer and turned into a string up to its
				// first zero byte.
				byte* name = stackalloc byte[256];
				devicesList.Items.Clear();
				for(int i = 0; i < count; i++) {
					Module1.PT3DeviceGetName(Module1.PT3CtrlDevEnumGetDevice(devEnumerator, i), name);
					devicesList.Items.Add(new string((sbyte*)name));
				}
				if(count > 0) {
					// The selection change handler calls back here to go online.
					devicesList.SelectedIndex = 0;
					return;
				}
			}
			// dev is null when nothing is selected; for example, when the device count drops to 0,
			// the list is empty and the program goes offline.
			PT3Device* dev = (devicesList.SelectedIndex >= 0) ? Module1.PT3CtrlDevEnumGetDevice(devEnumerator, devicesList.SelectedIndex) : null;
			if(dev == null) {
				if(isOnline != 0) {
					isOnline = 0;
					updateGUIForOnlineChange();
				}
				return;
			}
			if(isOnline == 0) {
				// The previous tap is closed only when a different one is being opened, so
				// reopening the same tap after a list change does not close it first.
				if(devFeatures->device != null && devFeatures->device != dev) {
					Module1.PT3DeviceClose(devFeatures->device);
				}
				Module1.PT3DeviceOpen(dev);
				Module1.PT3FeaturesAttach(devFeatures, dev);
				Module1.PT3VersionAttach(devVersion, dev);
				PT3Version.PTVersions versions;
				Module1.PT3VersionGetPTVersions(devVersion, &versions);
				// For example, appMajor 1 with appMinor 0 fails isVersionSupported, because both
				// parts must be non-zero.
				isCompat = isVersionSupported(&versions) ? 1 : 0;
				if(isCompat == 0) {
					label79.Text = "This device's firmware version is not supported";
					return;
				}
				uint caps;
				Module1.PT3FeaturesGetCapabilities(devFeatures, &caps);
				// The first page is selected first: Mono's TabControl fails when pages are removed
				// while one past the new end is selected.
				tabControl1.SelectedIndex = 0;
				// The caps value is widened to ulong; displayTabs then picks pages by its bits.
				displayTabs(caps);
				currentDevType = Module1.PT3DeviceGetType(dev);
				((PT3I2CStatsProvider)sp).setStatsDevice(devVersion, devFeatures);
				isOnline = 1;
				updateGUIForOnlineChange();
			}
			// sp.Update also runs on the tick that brings the tap online.
			sp.Update();
		}
		/// <summary>
		/// Shows the tap's name, versions and serial, sets the feature checkboxes from the tap
		/// without writing them back, and enables the controls by isOnline and isFlashing.
		/// </summary>
		unsafe void updateGUIForOnlineChange() {
			// ready controls the tabs and the flash buttons. While flashing the tap stays online,
			// but ready is false.
			bool ready = isOnline != 0 && isFlashing == 0;
			if(isOnline != 0) {
				byte* text = stackalloc byte[256];
				// devFeatures->device is the tap attached in timer1_Tick; it is read only when
				// isOnline is 1.
				Module1.PT3DeviceGetName(devFeatures->device, text);
				label79.Text = new string((sbyte*)text);
				label79.ForeColor = Color.Black;
				Module1.PT3VersionGetText(devVersion, text);
				ulong serial;
				Module1.PT3VersionGetFPGAVerSN(devVersion, &serial);
				GPSSats.Text = new string((sbyte*)text) + "  Serial: " + serial;
				// The editors take what the tap holds before the boxes are checked, so the Set that
				// checking does sends it back unchanged.
				PT3Features.Filters filters;
				bool held = Module1.PT3FeaturesGetFilters(devFeatures, &filters);
				filterCtrl.setFilter(&filters);
				enableFiltersCheckBox.Checked = held;
				held = Module1.PT3FeaturesGetSimpleFilters(devFeatures, simpleFilterCtrl.filter);
				simpleFilterCtrl.updateControls();
				enableSimpleFiltersCB.Checked = held;
				uint feats;
				Module1.PT3FeaturesGetEnabled(devFeatures, &feats);
				// From here until the flag is cleared, setting Checked fires the feature handlers,
				// but they skip their writes.
				updatingFeatsCheckboxes = 1;
				spanModeCheckbox.Checked = (feats & (1u << (int)PT3Features.Features.UWCONFIG_CHECKBOX)) != 0;
				// Loopback is shown inverted: the box is checked when UANYMIXCONFIG is clear.
				loopbackCheckBox.Checked = (feats & (1u << (int)PT3Features.Features.UANYMIXCONFIG_CHECKBOX)) == 0;
				// Each media and feature box carries its feature bit in Tag.
				foreach(CheckBox box in new CheckBox[] { media_an, media_1000fd, media_100fd, media_100hd, media_10fd, media_10hd, media_pause, media_apause, media_force_ms, media_master,
						media_an_1, media_1000fd_1, media_100fd_1, media_100hd_1, media_10fd_1, media_10hd_1, media_pause_1, media_apause_1, media_force_ms_1, media_master_1,
						packetSlicing, disablePortA, disablePortB, UsbDumpCheckBox, KeepCrc32CheckBox, transmitCrcErrorsCheckBox }) {
					// The unboxing cast requires each Tag to hold a PT3Features.Features value;
					// any other type throws InvalidCastException.
					box.Checked = (feats & (1u << (int)(PT3Features.Features)box.Tag)) != 0;
				}
				timestampEnable.Checked = (feats & (1u << (int)PT3Features.Features.TIMESTAMP_CHECKBOX)) != 0;
				// The span handler is held back by the flag, so the media enabling that depends on
				// span is applied here directly.
				spanModeCheckbox_updateMedia();
				updatingFeatsCheckboxes = 0;
			}
			else {
				label79.Text = "No device";
				GPSSats.Text = "";
			}
			for(int i = 0; i < tabs.Count; i++) {
				// Pages removed by displayTabs are still enabled or disabled, so they are in the
				// right state when a later tap shows them.
				tabs[i].Enabled = ready || i == 6;
			}
			devicesList.Enabled = isFlashing == 0;
			button5.Enabled = ready;
			button6.Enabled = ready;
		}
		/// <summary>
		/// Both graphs get the same scale index, taken directly from the combo box position.
		/// </summary>
		void graphsScaleComboBox_SelectedIndexChanged(object sender, EventArgs e) {
			soGraph1.setScale(graphsScaleComboBox.SelectedIndex);
			soGraph2.setScale(graphsScaleComboBox.SelectedIndex);
		}
		/// <summary>
		/// The RX handlers switch series on soGraph1 (port 1), and Convert.ToByte turns Checked
		/// into 1 or 0.
		/// </summary>
		void RXlessThan64CB_CheckedChanged(object sender, EventArgs e) {
			soGraph1.setSerie(StatsObjectGraph.SerieType.lessThan64, Convert.ToByte(RXlessThan64CB.Checked));
		}
		void RXbetween64And1518CB_CheckedChanged(object sender, EventArgs e) {
			soGraph1.setSerie(StatsObjectGraph.SerieType.between64And1518, Convert.ToByte(RXbetween64And1518CB.Checked));
		}
		void RXmoreThan1518CB_CheckedChanged(object sender, EventArgs e) {
			soGraph1.setSerie(StatsObjectGraph.SerieType.moreThan1518, Convert.ToByte(RXmoreThan1518CB.Checked));
		}
		void RXcollisionCB_CheckedChanged(object sender, EventArgs e) {
			soGraph1.setSerie(StatsObjectGraph.SerieType.collision, Convert.ToByte(RXcollisionCB.Checked));
		}
		void RXcrcCB_CheckedChanged(object sender, EventArgs e) {
			soGraph1.setSerie(StatsObjectGraph.SerieType.crcError, Convert.ToByte(RXcrcCB.Checked));
		}
		void RXjabberCB_CheckedChanged(object sender, EventArgs e) {
			soGraph1.setSerie(StatsObjectGraph.SerieType.jabber, Convert.ToByte(RXjabberCB.Checked));
		}
		void RXvalidCB_CheckedChanged(object sender, EventArgs e) {
			soGraph1.setSerie(StatsObjectGraph.SerieType.totalValid, Convert.ToByte(RXvalidCB.Checked));
		}
		void RXinvalidCB_CheckedChanged(object sender, EventArgs e) {
			soGraph1.setSerie(StatsObjectGraph.SerieType.totalInvalid, Convert.ToByte(RXinvalidCB.Checked));
		}
		void RXBWCB_CheckedChanged(object sender, EventArgs e) {
			soGraph1.setSerie(StatsObjectGraph.SerieType.bwPercent, Convert.ToByte(RXBWCB.Checked));
		}
		/// <summary>
		/// The TX handlers do the same for soGraph2 (port 2).
		/// </summary>
		void TXlessThan64CB_CheckedChanged(object sender, EventArgs e) {
			soGraph2.setSerie(StatsObjectGraph.SerieType.lessThan64, Convert.ToByte(TXlessThan64CB.Checked));
		}
		void TXbetween64And1518CB_CheckedChanged(object sender, EventArgs e) {
			soGraph2.setSerie(StatsObjectGraph.SerieType.between64And1518, Convert.ToByte(TXbetween64And1518CB.Checked));
		}
		void TXmoreThan1518CB_CheckedChanged(object sender, EventArgs e) {
			soGraph2.setSerie(StatsObjectGraph.SerieType.moreThan1518, Convert.ToByte(TXmoreThan1518CB.Checked));
		}
		void TXcollisionCB_CheckedChanged(object sender, EventArgs e) {
			soGraph2.setSerie(StatsObjectGraph.SerieType.collision, Convert.ToByte(TXcollisionCB.Checked));
		}
		void TXcrcCB_CheckedChanged(object sender, EventArgs e) {
			soGraph2.setSerie(StatsObjectGraph.SerieType.crcError, Convert.ToByte(TXcrcCB.Checked));
		}
		void TXjabberCB_CheckedChanged(object sender, EventArgs e) {
			soGraph2.setSerie(StatsObjectGraph.SerieType.jabber, Convert.ToByte(TXjabberCB.Checked));
		}
		void TXvalidCB_CheckedChanged(object sender, EventArgs e) {
			soGraph2.setSerie(StatsObjectGraph.SerieType.totalValid, Convert.ToByte(TXvalidCB.Checked));
		}
		void TXinvalidCB_CheckedChanged(object sender, EventArgs e) {
			soGraph2.setSerie(StatsObjectGraph.SerieType.totalInvalid, Convert.ToByte(TXinvalidCB.Checked));
		}
		void TXBWCB_CheckedChanged(object sender, EventArgs e) {
			soGraph2.setSerie(StatsObjectGraph.SerieType.bwPercent, Convert.ToByte(TXBWCB.Checked));
		}
		void button2_Click(object sender, EventArgs e) {
			textBox1.Clear();
		}
		/// <summary>
		/// The threshold values and their enable flags must stay in the same order: RX bandwidth
		/// (box 1), TX bandwidth (box 3), RX CRC errors (box 2), TX CRC errors (box 4). The
		/// checkbox numbers do not follow that order, so both calls map them explicitly.
		/// </summary>
		void LogThrChanged(object sender, EventArgs e) {
			// A threshold whose box is unchecked still passes its value on, but its enable flag is
			// 0.
			numericUpDown1.Enabled = checkBox1.Checked;
			numericUpDown2.Enabled = checkBox2.Checked;
			numericUpDown3.Enabled = checkBox3.Checked;
			numericUpDown4.Enabled = checkBox4.Checked;
			double rxBW = System.Decimal.ToDouble(numericUpDown1.Value);
			double txBW = System.Decimal.ToDouble(numericUpDown3.Value);
			double rxCRC = System.Decimal.ToDouble(numericUpDown2.Value);
			double txCRC = System.Decimal.ToDouble(numericUpDown4.Value);
			soLog1.setThresholds(rxBW, txBW, rxCRC, txCRC);
			soLog1.setThresholdsEnable(Convert.ToByte(checkBox1.Checked), Convert.ToByte(checkBox3.Checked), Convert.ToByte(checkBox2.Checked), Convert.ToByte(checkBox4.Checked));
		}
		void button4_Click(object sender, EventArgs e) {
			// sp.Pause and Resume change only polling of the displays; timer1 keeps ticking and
			// refreshing the device list.
			if(statsStarted != 0) {
				statsStarted = 0;
				button4.Text = "Resume";
				sp.Pause();
			}
			else {
				statsStarted = 1;
				button4.Text = "Pause";
				sp.Resume();
			}
		}
		void counters_ClearAll_Click(object sender, EventArgs e) {
			// Clearing all is the RX clear followed by the TX clear; the graphs and the port 1
			// drop, link and PoE counters are left as they are.
			counters_ClearRX_Click(sender, e);
			counters_ClearTX_Click(sender, e);
		}
		void counters_ClearRX_Click(object sender, EventArgs e) {
			// Port 1's average meters are reset together with its 27 counters, so new averages
			// start from the zeroed totals.
			this.soMeterBw1.Reset();
			this.soMeterCRC1.Reset();
			foreach(StatsObjectCounter counter in totalCountersRX) {
				counter.Zero();
			}
		}
		void counters_ClearTX_Click(object sender, EventArgs e) {
			this.soMeterBw2.Reset();
			this.soMeterCRC2.Reset();
			foreach(StatsObjectCounter counter in totalCountersTX) {
				counter.Zero();
			}
		}
		void button3_Click(object sender, EventArgs e) {
			// Only the graph history is reset; the counters and meters keep their values.
			soGraph1.Reset();
			soGraph2.Reset();
		}
		void button1_Click(object sender, EventArgs e) {
			// Resets the four average meters of both ports and leaves the counters as they are.
			this.soMeterBw1.Reset();
			this.soMeterCRC1.Reset();
			this.soMeterBw2.Reset();
			this.soMeterCRC2.Reset();
		}
		unsafe void SetFlash(byte flashing) {
			if(flashing != 0) {
				// Polling stops before the flash begins, so timer1_Tick does not talk to the tap
				// while it is being written.
				timer1.Enabled = false;
			}
			else {
				// On finishing, the displays are reset before polling restarts, so values from
				// before the flash do not mix with new ones.
				sp.Reset();
				this.timer1.Enabled = true;
			}
			// isFlashing has to be set before updateGUIForOnlineChange, so that ready is false and
			// the controls are locked during the flash.
			isFlashing = flashing;
			if(flashing != 0) {
				this.updateGUIForOnlineChange();
			}
			else {
				// The ints are joined to the strings, so the title ends in three numbers separated
				// by dots.
				this.Text = "ProfiShark Manager - " + 1 + "." + 2 + "." + 18;
				label79.Text = "Please disconnect and reconnect your device";
				label79.ForeColor = Color.Red;
			}
			// Refresh repaints now, so the locked controls or the reconnect message show before
			// anything else runs.
			this.Refresh();
		}
		unsafe bool isVersionSupported(PT3Version.PTVersions* v) {
			// For example, appMajor 2 with appMinor 3 passes; a zero in either part rejects the
			// tap.
			return v->appMajor != 0 && v->appMinor != 0;
		}
		unsafe void displayTabs(ulong options) {
			// The pages are cleared first, so each call builds the tab set from nothing and no
			// page is added twice.
			tabControl1.TabPages.Clear();
			if((options & 256UL) != 0) {
				tabControl1.TabPages.Add(tabs[0]);
				tabControl1.TabPages.Add(tabs[1]);
				tabControl1.TabPages.Add(tabs[2]);
			}
			if((options & 512UL) != 0) {
				tabControl1.TabPages.Add(tabs[3]);
			}
			// 68 has two bits set (4 and 64); either one adds tabPage3. For example, caps 260 (256
			// + 4) shows the first three pages, tabPage3 and tabPage5.
			if((options & 68UL) != 0) {
				tabControl1.TabPages.Add(tabs[4]);
			}
			if((options & 128UL) != 0) {
				tabControl1.TabPages.Add(tabs[5]);
			}
			// tabPage5 is added whatever the capability bits are, so at least one page is always
			// shown.
			tabControl1.TabPages.Add(tabs[6]);
			if((options & 1UL) != 0) {
				tabControl1.TabPages.Add(tabs[7]);
			}
		}
		void button5_Click(object sender, EventArgs e) {
			// The chosen path reaches textBox2 through fwDialog_FileOk; cancelling leaves the box
			// as it was.
			fwDialog.ShowDialog();
		}
		void fwDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e) {
			textBox2.Text = fwDialog.FileName;
		}
		unsafe void button6_Click(object sender, EventArgs e) {
			// Only an empty path is rejected here; errors opening or checking the file come back
			// from the worker as result codes.
			if(String.IsNullOrEmpty(textBox2.Text)) {
				MessageBox.Show("Please specify a valid firmware file.", "ProfiShark 1G", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The controls are locked and polling is stopped before the worker starts, so the UI
			// cannot start a second flash or change the device list.
			SetFlash(1);
			fwFlashProgress.Style = ProgressBarStyle.Marquee;
			fwFlashProgress.Value = 0;
			// The result is handled in fwUpdateWorker_RunWorkerCompleted on the UI thread.
			fwUpdateWorker.RunWorkerAsync();
		}
		void button9_Click(object sender, EventArgs e) {
			captureSavefileDialog.ShowDialog();
		}
		void captureSavefileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e) {
			diskDumpFile.Text = captureSavefileDialog.FileName;
			// EndsWith here is case-sensitive, so a name such as "x.PCAP" leaves fileType
			// unchanged.
			if(captureSavefileDialog.FileName.EndsWith(".pcapng")) {
				// Setting the index fires fileType_SelectedIndexChanged, which writes back the
				// same extension, so the name stays as chosen.
				fileType.SelectedIndex = 0;
			}
			else if(captureSavefileDialog.FileName.EndsWith(".pcap")) {
				fileType.SelectedIndex = 1;
			}
			else if(captureSavefileDialog.FileName.EndsWith(".erf")) {
				fileType.SelectedIndex = 2;
			}
		}
		void Form1_FormClosing(object sender, FormClosingEventArgs e) {
		}
		void radioButton5_CheckedChanged(object sender, EventArgs e) {
			// 0 plots counts and 1 plots percentages, on both graphs at once.
			this.soGraph1.showPercent = 0;
			this.soGraph2.showPercent = 0;
		}
		void radioButton6_CheckedChanged(object sender, EventArgs e) {
			this.soGraph1.showPercent = 1;
			this.soGraph2.showPercent = 1;
		}
		void groupBox13_Enter(object sender, EventArgs e) {
		}
		unsafe void writeConfigToEEPROM_Click(object sender, EventArgs e) {
			// The stored config is cleared and then saved from the features object; both EEPROM
			// buttons stay disabled until a feature change enables them again.
			PT3Flasher.PT3ClearConfig(devFeatures);
			PT3Flasher.PT3SaveConfig(devFeatures);
			writeConfigToEEPROM.Enabled = false;
			writeConfigToEEPROM_2.Enabled = false;
		}
		void checkBox5_CheckedChanged(object sender, EventArgs e) {
			((PT3I2CStatsProvider)sp).showDebug = Convert.ToByte(checkBox5.Checked);
		}
		/// <summary>
		/// This runs on the worker thread. The tap selected in devicesList (the one online) is flashed,
		/// and it stays locked for the whole flash. The local devFlasher hides the field of the
		/// same name, so the field is never touched here.
		/// </summary>
		unsafe void fwUpdateWorker_DoWork(object sender, DoWorkEventArgs e) {
			// This code is executed in a background thread, be carefull as it's async
			PT3Device* currDev = Module1.PT3CtrlDevEnumGetDevice(devEnumerator, devicesList.SelectedIndex);
			// The lock is taken before the flasher is built and released after PT3FlashFirmware
			// returns.
			PT3Device.PT3DevLock(currDev);
			PT3Flasher* flasher = (PT3Flasher*)Module1.@new((uint)sizeof(PT3Flasher));
			PT3Flasher* devFlasher;
			// initDone stays false only if the Ctor throws; in that case the finally block frees
			// the raw memory before the exception goes on.
			bool initDone = false;
			try {
				// A null allocation gives a null devFlasher, which is passed on to the flasher
				// calls.
				if(flasher != null) {
					devFlasher = Module1.PT3FlasherCtor(flasher);
				} else {
					devFlasher = null;
				}
				initDone = true;
			} finally {
				if(!initDone) {
					Module1.delete(flasher);
				}
			}
			Module1.PT3FlasherSetDevice(devFlasher, currDev);
			int bForce = forceUpdateCheckbox.Checked ? 1 : 0;
			// fwUpdateWorker is passed in so the flasher call can use the worker that runs it; its
			// int result becomes e.Result for the completed handler.
			int result = PT3Flasher.PT3FlashFirmware(devFlasher, textBox2.Text, bForce, fwUpdateWorker);
			PT3Device.PT3DevUnlock(currDev);
			e.Result = result;
			Module1.delete(devFlasher);
		}
		/// <summary>
		/// Codes -1, -2 and -3, and an exception thrown by the worker, get a message. Any other
		/// value, success included, closes silently after the progress bar fills. SetFlash(0)
		/// restarts polling.
		/// </summary>
		void fwUpdateWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			// This code is executed in the GUI thread when the background worker completes
			fwFlashProgress.Style = ProgressBarStyle.Continuous;
			// The bar fills whatever the outcome, including errors.
			fwFlashProgress.Value = 100;
			SetFlash(0);
			// e.Result rethrows the worker's exception when Error is set, so the handler returns
			// before the switch reads it.
			if(e.Error != null) {
				MessageBox.Show(e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			switch((int)e.Result)
			{
				case -2:
					MessageBox.Show("This file does not contain a valid firmware for this device", "ProfiShark 1G", MessageBoxButtons.OK, MessageBoxIcon.Error);
					break;
				case -1:
					MessageBox.Show("Failed to open the firmware file", "ProfiShark 1G", MessageBoxButtons.OK, MessageBoxIcon.Error);
					break;
				case -3:
					MessageBox.Show("No device was selected", "ProfiShark 1G", MessageBoxButtons.OK, MessageBoxIcon.Error);
					break;
				default:
					break;
			}
		}
		void label90_Click(object sender, EventArgs e) {
		}
		void maxCacheSizeTrackBar_Scroll(object sender, EventArgs e) {
			// The track bar counts MiB: a value of 1536 gives 1610612736 bytes, shown as "1.5 GB".
			maxCacheSizeLabel.Text = getStringWithUnit((ulong)maxCacheSizeTrackBar.Value * 1024 * 1024);
		}
		unsafe void timestampEnable_CheckedChanged(object sender, EventArgs e) {
			// When the box is set from the tap, the guard skips the write and keeps the EEPROM
			// buttons disabled.
			if(updatingFeatsCheckboxes == 0) {
				// Disable timestamp
				if(!timestampEnable.Checked) {
					// The value passed to PT3UpdateFeatureEEPROM depends only on the box: 0 when
					// unchecked, 5 when checked.
					PT3Flasher.PT3UpdateFeatureEEPROM(devFeatures, 0);
				}
				else {
					PT3Flasher.PT3UpdateFeatureEEPROM(devFeatures, 5);
				}
				// The change is on the tap but not stored, so both save buttons are enabled.
				writeConfigToEEPROM.Enabled = true;
				writeConfigToEEPROM_2.Enabled = true;
			}
		}
		/// <summary>
		/// Bytes in B, KB, MB or GB, in steps of 1024: 536870912 gives "512 MB".
		/// </summary>
		string getStringWithUnit(ulong bytes) {
			string[] units = { "B", "KB", "MB", "GB" };
			double value = bytes;
			int unit = 0;
			// Division stops at GB: 3 TiB gives "3072 GB". 0 gives "0 B", and 1536 gives "1.5 KB".
			while(value >= 1024 && unit < units.Length - 1) {
				value /= 1024;
				unit++;
			}
			// "0.##" keeps up to two decimals and uses the current culture's decimal separator.
			return value.ToString("0.##") + " " + units[unit];
		}
		/// <summary>
		/// Starts a capture of the tap to the named file with the page's settings, or stops and
		/// closes the running one. Max file size is in MB and the cache track bar in MiB.
		/// </summary>
		unsafe void button10_Click(object sender, EventArgs e) {
			if(isDiskDumpRunning) {
				// The timer stops before the dumper closes, so diskDumpTimer_Tick does not read
				// status from a closed capture.
				diskDumpTimer.Enabled = false;
				Module1.PT3DiskDumperClose(devDiskDumper);
				isDiskDumpRunning = false;
				button10.Text = "Start";
				return;
			}
			if(String.IsNullOrEmpty(diskDumpFile.Text)) {
				MessageBox.Show("Please specify a file to capture to.", "PT3Stats", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The capture uses the tap that is online now, through devFeatures->device.
			Module1.PT3DiskDumperOpen(devDiskDumper, devFeatures->device);
			// fixed pins the string, so the native call gets a stable pointer to its UTF-16
			// characters for the time of the call.
			fixed(char* name = diskDumpFile.Text) {
				Module1.PT3DiskDumperFormat(devDiskDumper, name);
			}
			// maxFileSize and filesCount must hold unsigned integers, or Convert throws. For
			// example, "100" gives 104857600 bytes.
			Module1.PT3DiskDumperUpload(devDiskDumper, Convert.ToUInt64(maxFileSize.Text) * 1024 * 1024);
			Module1.PT3DiskDumperSetUploadInitBLKNum(devDiskDumper, Convert.ToUInt32(filesCount.Text));
			Module1.PT3DiskDumperSetUploadFanoutSW(devDiskDumper, Convert.ToByte(loop.Checked));
			Module1.PT3DiskDumperSetFanoutSW(devDiskDumper, Convert.ToByte(ddStopIfFull.Checked));
			// The cache size comes from the track bar in MiB: 256 gives 268435456 bytes.
			Module1.PT3DiskDumperDownload(devDiskDumper, (ulong)maxCacheSizeTrackBar.Value * 1024 * 1024);
			isDiskDumpRunning = true;
			diskDumpTimer.Enabled = true;
			button10.Text = "Stop";
		}
		/// <summary>
		/// A capture that stopped by itself (stop if full) goes back to idle as if Stop was pressed.
		/// </summary>
		unsafe void diskDumpTimer_Tick(object sender, EventArgs e) {
			// The status is read on every tick; the three sizes are shown through
			// getStringWithUnit.
			PT3DiskDumper.DiskDumpStatus* status = Module1.PT3DiskDumperGetStatus(devDiskDumper);
			writtenSize.Text = getStringWithUnit(status->writtenSize);
			droppedSize.Text = getStringWithUnit(status->droppedSize);
			usedCacheSize.Text = getStringWithUnit(status->usedCacheSize);
			if(status->running == 0) {
				// isDiskDumpRunning is still true here, so this call takes the stop path: the
				// timer stops, the dumper closes and the button returns to "Start".
				button10_Click(null, null);
			}
		}
		void checkBox7_CheckedChanged(object sender, EventArgs e) {
		}
		/// <summary>
		/// Span mode sets UWCONFIG. UANYMIXCONFIG is set exactly when loopback is unchecked, so it
		/// is rewritten on every span toggle too. Port B's media boxes and both ports'
		/// pause/master boxes follow the span state, and port A is labelled "Inline" when span is
		/// off.
		/// </summary>
		unsafe void spanModeCheckbox_CheckedChanged(object sender, EventArgs e) {
			// The same guard as the other feature handlers; updateGUIForOnlineChange calls
			// spanModeCheckbox_updateMedia itself.
			if(updatingFeatsCheckboxes == 0) {
				if(spanModeCheckbox.Checked) {
					Module1.PT3FeaturesEnable(devFeatures, PT3Features.Features.UWCONFIG_CHECKBOX);
				} else {
					Module1.PT3FeaturesDisable(devFeatures, PT3Features.Features.UWCONFIG_CHECKBOX);
				}
				if(loopbackCheckBox.Checked) {
					Module1.PT3FeaturesDisable(devFeatures, PT3Features.Features.UANYMIXCONFIG_CHECKBOX);
				} else {
					Module1.PT3FeaturesEnable(devFeatures, PT3Features.Features.UANYMIXCONFIG_CHECKBOX);
				}
				spanModeCheckbox_updateMedia();
				// Both EEPROM buttons are enabled, because the tap now differs from its stored
				// config.
				writeConfigToEEPROM.Enabled = true;
				writeConfigToEEPROM_2.Enabled = true;
			}
		}
		/// <summary>
		/// Port B's media boxes and both ports' pause/master boxes follow the span state, and port
		/// A is labelled "Inline" when span is off; also used when the boxes are set from the tap.
		/// </summary>
		void spanModeCheckbox_updateMedia() {
			// Port A's speed and autonegotiation boxes are not listed, so they stay enabled in
			// both modes.
			media_1000fd_1.Enabled = spanModeCheckbox.Checked;
			media_100fd_1.Enabled = spanModeCheckbox.Checked;
			media_100hd_1.Enabled = spanModeCheckbox.Checked;
			media_10fd_1.Enabled = spanModeCheckbox.Checked;
			media_10hd_1.Enabled = spanModeCheckbox.Checked;
			media_an_1.Enabled = spanModeCheckbox.Checked;
			media_pause.Enabled = spanModeCheckbox.Checked;
			media_apause.Enabled = spanModeCheckbox.Checked;
			media_force_ms.Enabled = spanModeCheckbox.Checked;
			media_master.Enabled = spanModeCheckbox.Checked;
			media_pause_1.Enabled = spanModeCheckbox.Checked;
			media_apause_1.Enabled = spanModeCheckbox.Checked;
			media_force_ms_1.Enabled = spanModeCheckbox.Checked;
			media_master_1.Enabled = spanModeCheckbox.Checked;
			if(spanModeCheckbox.Checked) {
				mediaA_groupbox.Text = "Port A";
			}
			else {
				mediaA_groupbox.Text = "Inline";
			}
		}
		/// <summary>
		/// Loopback is on exactly when UANYMIXCONFIG is off, as span mode writes it.
		/// </summary>
		unsafe void loopbackCheckBox_CheckedChanged(object sender, EventArgs e) {
			// Skipped while the boxes are being set from the tap.
			if(updatingFeatsCheckboxes == 0) {
				if(loopbackCheckBox.Checked) {
					Module1.PT3FeaturesDisable(devFeatures, PT3Features.Features.UANYMIXCONFIG_CHECKBOX);
				} else {
					Module1.PT3FeaturesEnable(devFeatures, PT3Features.Features.UANYMIXCONFIG_CHECKBOX);
				}
				writeConfigToEEPROM.Enabled = true;
				writeConfigToEEPROM_2.Enabled = true;
			}
		}
		/// <summary>
		/// The media and feature boxes share this handler; each carries its feature bit in Tag.
		/// </summary>
		unsafe void featureCheckBox_CheckedChanged(object sender, EventArgs e) {
			if(updatingFeatsCheckboxes == 0) {
				CheckBox box = (CheckBox)sender;
				// Tag gives the feature bit, so one handler serves every media and feature box; a
				// new box needs a Features value in its Tag.
				if(box.Checked) {
					Module1.PT3FeaturesEnable(devFeatures, (PT3Features.Features)box.Tag);
				} else {
					Module1.PT3FeaturesDisable(devFeatures, (PT3Features.Features)box.Tag);
				}
				writeConfigToEEPROM.Enabled = true;
				writeConfigToEEPROM_2.Enabled = true;
			}
		}
		void devicesList_SelectedIndexChanged(object sender, EventArgs e) {
			// Going offline here makes timer1_Tick reopen and attach the new selection.
			isOnline = 0;
			// The capture status timer stops and the capture is marked as not running, so the
			// Start button path is taken next.
			diskDumpTimer.Enabled = false;
			isDiskDumpRunning = false;
			// The displays are reset so counts from the previous tap do not carry over.
			sp.Reset();
			// The tick runs at once instead of waiting for timer1.
			timer1_Tick(null, null);
		}
		void fileType_SelectedIndexChanged(object sender, EventArgs e) {
			if(String.Compare(diskDumpFile.Text, "") != 0) {
				int dot = diskDumpFile.Text.LastIndexOf('.');
				// dot > 0 leaves names with no dot, or with a dot only at the start, unchanged.
				// For example, "cap.erf" with index 1 becomes "cap.pcap".
				if(dot > 0) {
					string filename = diskDumpFile.Text.Substring(0, dot);
					string extension;
					switch(fileType.SelectedIndex) {
						case 0:
							extension = ".pcapng";
							break;
						case 1:
							extension = ".pcap";
							break;
						case 2:
							extension = ".erf";
							break;
						// Index -1 (no selection) also gives ".pcapng".
						default:
							extension = ".pcapng";
							break;
					}
					diskDumpFile.Text = filename + extension;
				}
			}
		}
		void enableFiltersCheckBox_CheckedChanged(object sender, EventArgs e) {
			// The editor and its Set button follow the box; the filters are sent to the tap at
			// once, and saving is offered.
			this.filterCtrl.Enabled = ((CheckBox)sender).Checked;
			this.setFiltersButton.Enabled = ((CheckBox)sender).Checked;
			this.updateFilters();
			this.saveFiltersButton.Enabled = true;
		}
		void setFiltersButton_Click(object sender, EventArgs e) {
			// Sends the editor's filters when enabled, or clears them on the tap when disabled.
			this.updateFilters();
		}
		unsafe void saveFiltersButton_Click(object sender, EventArgs e) {
			// The current editor state is sent first, so the stored filters match what is shown.
			this.updateFilters();
			PT3Features.PT3FeaturesSaveConfigFilters(this.devFeatures);
			this.saveFiltersButton.Enabled = false;
		}
		unsafe void updateFilters() {
			if(enableFiltersCheckBox.Checked) {
				// The struct starts zeroed, and getFilter fills it from the editor before it is
				// sent.
				PT3Features.Filters filters = new PT3Features.Filters();
				filterCtrl.getFilter(&filters);
				Module1.PT3FeaturesSetFilters(devFeatures, &filters);
			}
			else {
				Module1.PT3FeaturesClearFilters(devFeatures);
			}
		}
		/// <summary>
		/// An enabled IP that does not parse leaves the tap's simple filter as it was.
		/// </summary>
		unsafe void updateSimpleFilters() {
			if(enableSimpleFiltersCB.Checked) {
				if(simpleFilterCtrl.updateFilter() == 0) {
					Module1.PT3FeaturesSetSimpleFilters(devFeatures, simpleFilterCtrl.filter);
				}
			}
			else {
				Module1.PT3FeaturesClearSimpleFilters(devFeatures);
			}
		}
		void filterChanged(object sender) {
			// Edits in the filter editor only enable saving; they reach the tap on Set, Save or a
			// toggle of the enable box.
			this.saveFiltersButton.Enabled = true;
		}
		void enableSimpleFiltersCB_CheckedChanged(object sender, EventArgs e) {
			// The same steps as the full filter box, for the simple filter editor.
			this.simpleFilterCtrl.Enabled = ((CheckBox)sender).Checked;
			this.setSimpleFiltersBT.Enabled = ((CheckBox)sender).Checked;
			this.updateSimpleFilters();
			this.saveSimpleFiltersBT.Enabled = true;
		}
		void setSimpleFiltersBT_Click(object sender, EventArgs e) {
			this.updateSimpleFilters();
		}
		unsafe void saveSimpleFiltersBT_Click(object sender, EventArgs e) {
			// The editor's filter is sent before saving, so a filter that does not parse saves
			// whatever the tap already holds.
			this.updateSimpleFilters();
			PT3Features.PT3FeaturesSaveConfigSimpleFilters(this.devFeatures);
			this.saveSimpleFiltersBT.Enabled = false;
		}
		void flowLayoutPanel1_MouseEnter(object sender, EventArgs e) {
			// The panel takes focus when the pointer enters it, so input that goes to the focused
			// control, such as the mouse wheel, reaches the panel.
			flowLayoutPanel1.Focus();
		}
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				try {
					// The finally block makes base.Dispose(true) run even if disposing the
					// components throws; the return keeps the base from being disposed twice.
					this.disposeComponents();
				} finally {
					base.Dispose(true);
				}
				return;
			}
			// When finalizing, only the base class cleans up, and the managed components are not
			// touched.
			base.Dispose(false);
		}
	}
}
