using System.Runtime.InteropServices;

namespace PT3Stats
{
	/// <summary>
	/// One V2 counter's rule (92 bytes; layout in stubs/pt3dev/pt3dev.h). Tri-states hold a
	/// CheckState: 0 must not, 1 must, 2 don't care.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 92)]
	public unsafe struct CounterV2
	{
		public int ipv4, ipv6, bcast, ucast, mcast, icmp, udp, tcp, crcOk;
		public fixed byte ipv4Addr[4], ipv4Mask[4], ipv6Addr[16], ipv6Mask[16];
		public int sizeMode;
		public uint size;
		public uint ports;
		public int bytes;
	}
}
