/// <summary>
/// Writes text to a TextBox. Threshold values and their enable flags are stored separately, and
/// every flag starts disabled.
/// </summary>
public class StatsObjectLog : StatsObject
{
    protected System.Windows.Forms.TextBox textbox;
    private byte firstUpdate;
    private PT3StatisticsV1 lastStat;
    
    private double rxBWThr;
    private double txBWThr;
    private double rxCRCThr;
    private double txCRCThr;

    private byte rxBWThrEn;
    private byte txBWThrEn;
    private byte rxCRCThrEn;
    private byte txCRCThrEn;
    
    protected byte paused = 0;
    protected byte doReset = 0;
    protected byte doZero;

    private StatsObjectLog() { }

    public StatsObjectLog(System.Windows.Forms.TextBox gauge)
    {
        this.textbox = gauge;
        this.rxBWThrEn = 0;
        this.txBWThrEn = 0;
        this.rxCRCThrEn = 0;
        this.txCRCThrEn = 0;
        this.firstUpdate = 1;
    }

    public void setThresholds(double rxBWThr, double txBWThr, double rxCRCThr, double txCRCThr)
    {
        this.rxBWThr = rxBWThr;
        this.txBWThr = txBWThr;
        this.rxCRCThr = rxCRCThr;
        this.txCRCThr = txCRCThr;
    }

    public void setThresholdsEnable(byte rxBWThrEn, byte txBWThrEn, byte rxCRCThrEn, byte txCRCThrEn)
    {
        this.rxBWThrEn = rxBWThrEn;
        this.txBWThrEn = txBWThrEn;
        this.rxCRCThrEn = rxCRCThrEn;
        this.txCRCThrEn = txCRCThrEn;
    }

    public virtual void Pause()
    {
        this.paused = 1;
    }

    public virtual void Resume()
    {
        this.paused = 0;
    }

    public virtual void Reset()
    {
        this.doReset = 1;
    }

    public virtual void Zero()
    {
        this.doZero = 1;
    }

    /// <summary>
    /// Text arriving while paused is dropped, not queued. AppendText has to run on the TextBox's UI
    /// thread.
    /// </summary>
    protected void addText(string s)
    {
        if (this.paused == 0)
        {
            this.textbox.AppendText(s);
        }
    }

    protected delegate void AddTextDelegate(string s); 
}
