/*
 * Accumulates elapsed time; TryReset returns true and zeroes the counter once it exceeds the given
 * period, dropping any excess.
 */
using UnityEngine;

public class TimedAction
{
    private float _timeCounter;

    public void Update(float deltaTime)
    {
        _timeCounter += deltaTime;
    }

    public bool TryReset(float time)
    {
        if (_timeCounter > time)
        {
            _timeCounter = 0;
            return true;
        }
        return false;
    }
}
