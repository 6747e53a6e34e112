using System;

[Serializable]
public class TimerEventer
{
    public float time = 1f;

    public Action OnTimerReached;

    private float timer;
    private bool reached;

    public void Initialize()
    {
        ResetTimer();
    }

    /// <summary>
    /// Counts; on reaching the time raises OnTimerReached, then starts over or stops.
    /// </summary>
    public void DoUpdate(float deltaTime, bool restartWhenReached)
    {
        if (reached)
        {
            return;
        }
        timer += deltaTime;
        if (timer >= time)
        {
            OnTimerReached?.Invoke();
            timer = 0f;
            reached = !restartWhenReached;
        }
    }

    public void ResetTimer()
    {
        timer = 0f;
        reached = false;
    }
}
