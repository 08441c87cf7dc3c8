using System.Windows.Forms;

/// <summary>
/// Holds raw pointers to device version and feature structures; the caller must keep that memory
/// valid for as long as this provider may use them.
/// </summary>
public class PT3I2CStatsProvider : StatsProvider
{
    public byte showDebug;

    unsafe private PT3Version *dev;
    unsafe private PT3Features *devF;

    public PT3I2CStatsProvider()
    {
        showDebug = 0;
    }

    /// <summary>
    /// Only stores the pointers; nothing is read or checked here.
    /// </summary>
    unsafe public void setStatsDevice(PT3Version *dev, PT3Features *devF)
    {
        this.dev = dev;
        this.devF = devF;
    }
}
