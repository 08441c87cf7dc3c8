using System;
using System.Windows.Forms;

namespace PT3Stats
{
	/// <summary>
	/// Shows one counter of PT3StatisticsV2; registered with the provider for version 2 samples.
	/// </summary>
	public class CounterV2Control : UserControl, StatsObject
	{
		protected delegate void SetStringDelegate(string s);

		private Label valueLabel;
		private Button editButton;
		private int index;
		/// <summary>
		/// The 16 counters' rules, which the provider hands to the tap with each version 2 read.
		/// </summary>
		internal static unsafe CounterV2* rules = (CounterV2*)Module1.@new(16u * (uint)sizeof(CounterV2));

		protected byte paused;
		protected byte doReset;
		protected byte doZero;

		unsafe public CounterV2Control(int index)
		{
			this.index = index;
			Module1.CounterV2Ctor(rules + index);
			this.valueLabel = new Label();
			this.editButton = new Button();
			this.valueLabel.Text = "Counter " + (index + 1) + ": -";
			this.valueLabel.AutoSize = true;
			this.valueLabel.Location = new System.Drawing.Point(3, 8);
			this.editButton.Text = "Edit...";
			this.editButton.Location = new System.Drawing.Point(200, 3);
			this.editButton.Click += new EventHandler(this.editButton_Click);
			this.Controls.Add(this.valueLabel);
			this.Controls.Add(this.editButton);
			this.Size = new System.Drawing.Size(280, 30);
		}

		public virtual void Update(PT3Statistics stats)
		{
			if(stats.version == 2)
			{
				string str = "Counter " + (index + 1) + ": " + stats.statsV2.counters[index].ToString("#,0");
				if(valueLabel.InvokeRequired)
				{
					valueLabel.Invoke(new SetStringDelegate(setValue), new object[] { str });
				}
				else
				{
					setValue(str);
				}
			}
		}

		/// <summary>
		/// Opens the editor on this counter's rule; only OK takes the edited rule.
		/// </summary>
		unsafe void editButton_Click(object sender, EventArgs e)
		{
			using(CounterV2Editor editor = new CounterV2Editor())
			{
				editor.Config = rules[index];
				if(editor.ShowDialog() == DialogResult.OK)
				{
					rules[index] = editor.Config;
				}
			}
		}

		protected void setValue(string s)
		{
			if(paused == 0)
			{
				valueLabel.Text = s;
			}
		}

		public virtual void Pause()
		{
			paused = 1;
		}

		public virtual void Resume()
		{
			paused = 0;
		}

		public virtual void Reset()
		{
			doReset = 1;
		}

		public virtual void Zero()
		{
			doZero = 1;
		}
	}
}
