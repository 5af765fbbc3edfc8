using UnityEngine;

/// <summary>
/// Destroys its object once <c>time</c> seconds have passed.
/// </summary>
public class TimerClear : TimerDo
{
    public override void Run()
    {
        Destroy(gameObject);
    }
}
