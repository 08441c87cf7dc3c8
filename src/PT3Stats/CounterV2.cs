using System.Runtime.InteropServices;

namespace PT3Stats
{
	/// <summary>
	/// One V2 counter's rule, as CounterV2Editor allocates it (92 bytes).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 92)]
	public struct CounterV2
	{
	}
}
