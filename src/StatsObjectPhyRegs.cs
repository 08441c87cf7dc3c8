/*
 * Passes version-1 statistics readings to a PhyRegsDisplay, calling it on the display's own thread
 * when needed, and keeps byte flags set by Pause, Resume, Reset and Zero. Update forwards nothing
 * while paused is nonzero.
 */
using System;
using System.Windows.Forms;
using PT3Stats;

/// <summary>
/// shows phy registers
/// </summary>
public class StatsObjectPhyRegs : StatsObject
{
	protected PhyRegsDisplay display;
	protected Byte paused;
	protected Byte doReset;
	protected Byte doZero;

	StatsObjectPhyRegs() { }

	public StatsObjectPhyRegs(PhyRegsDisplay display)
	{
		this.paused = 0;

		this.display = display;
		this.doReset = 1;
	}

	protected delegate void SetStatsDelegate(PT3Statistics s);
	protected void setValue(PT3Statistics s)
	{
		if(display != null)
		{
			display.SetRegsValue(s);
		}
	}

	public virtual void Update(PT3Statistics stats)
	{
		// Readings of any other version, and all readings while paused, are dropped without notice.
		if(stats.version == 1 && paused == 0)
		{
			// Invoke runs setValue on the thread that owns display and waits for it to finish
			// before Update returns.
			if(display.InvokeRequired)
			{
				SetStatsDelegate d = new SetStatsDelegate(setValue);

				display.Invoke(d, new object[] { stats });
			}
			else
			{
				setValue(stats);
			}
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
