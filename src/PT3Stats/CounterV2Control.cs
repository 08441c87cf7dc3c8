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

		protected byte paused;
		protected byte doReset;
		protected byte doZero;

		public CounterV2Control(int index)
		{
			this.index = index;
			this.valueLabel = new Label();
			this.editButton = new Button();
			this.valueLabel.Text = "Counter " + (index + 1) + ": -";
			this.valueLabel.AutoSize = true;
			this.valueLabel.Location = new System.Drawing.Point(3, 8);
			this.editButton.Text = "Edit...";
			this.editButton.Location = new System.Drawing.Point(200, 3);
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
