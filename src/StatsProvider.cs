/*
 * Base for sample sources: a subclass fills the shared stats object in Update, then calls
 * SignalRegistered and SignalRegisteredLogs to pass it to the display and log lists. Every object
 * receives the same PT3Statistics instance, which the next Update refills, so objects that need
 * earlier values keep their own copy.
 */
using System.Collections.Generic;

abstract public class StatsProvider
{
    protected PT3Statistics stats;
    protected List<StatsObject> registeredObjects;
    protected List<StatsObject> registeredLogObjects;

    abstract public void Update();

    public StatsProvider()
    {
        registeredObjects = new List<StatsObject>();
        registeredLogObjects = new List<StatsObject>();
        stats = new PT3Statistics();
    }

    /// <summary>
    /// No duplicate check: an object registered twice is updated and controlled twice per call.
    /// </summary>
    public void Register(StatsObject obj)
    {
        registeredObjects.Add(obj);
    }

    public void RegisterLog(StatsObject obj)
    {
        registeredLogObjects.Add(obj);
    }

    /// <summary>
    /// Control calls go to display objects first, then to log objects; they only forward and never
    /// touch stats.
    /// </summary>
    public void Pause()
    {
        foreach (StatsObject obj in registeredObjects)
        {
            obj.Pause();
        }

        foreach (StatsObject obj in registeredLogObjects)
        {
            obj.Pause();
        }
    }

    public void Resume()
    {
        foreach (StatsObject obj in registeredObjects)
        {
            obj.Resume();
        }

        foreach (StatsObject obj in registeredLogObjects)
        {
            obj.Resume();
        }
    }

    public void Reset()
    {
        foreach (StatsObject obj in registeredObjects)
        {
            obj.Reset();
        }

        foreach (StatsObject obj in registeredLogObjects)
        {
            obj.Reset();
        }
    }

    public void Zero()
    {
        foreach (StatsObject obj in registeredObjects)
        {
            obj.Zero();
        }

        foreach (StatsObject obj in registeredLogObjects)
        {
            obj.Zero();
        }
    }

    protected void SignalRegistered()
    {
        foreach (StatsObject obj in registeredObjects)
        {
            obj.Update(stats);
        }
    }

    protected void SignalRegisteredLogs()
    {
        foreach (StatsObject obj in registeredLogObjects)
        {
            obj.Update(stats);
        }
    }
}
