/// <summary>
/// A display fed by a StatsProvider: Update receives every sample, the others only flag what the
/// next Update should do.
/// </summary>
public interface StatsObject
{
    void Update(PT3Statistics stats);
    void Pause();
    void Resume();
    void Reset();
    void Zero();
}
