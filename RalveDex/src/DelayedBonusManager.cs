/*
 * Keeps a list of pending bonus timers and counts each down by one whenever the "Gameplay_Step"
 * event fires, listening from construction until finalization. A timer starts from the bonus's
 * delay timing or its repeat timing. It is dropped once its countdown ends without a restart, or
 * once a repeating, non-permanent bonus uses up its duration. Ended indexes are gathered in
 * ascending order and removed from the highest down, so no removal shifts an index still waiting
 * to be removed.
 */
using UnityEngine;
using System.Collections.Generic;
using RalveDex;

public class DelayedBonusManager : Singleton<DelayedBonusManager>
{
    struct BonusTimer
    {
        public int stepsLeft;
        public int totalDuration;
        public Bonus bonus;

        public BonusTimer(Bonus _Bonus, bool _Delayed = false)
        {
            bonus = _Bonus;
            totalDuration = _Bonus.Duration.GetStepsTotal();
            stepsLeft = _Delayed ? _Bonus.DelayTiming.GetStepsTotal() : _Bonus.RepeatTiming.GetStepsTotal();
        }

        public bool DecreaseSteps(int _Amount)
        {
            // Only repeating, non-permanent bonuses spend their duration; a duration of 3 steps
            // ends the timer on its third call, before the countdown is checked.
            if (bonus.Repeat && !bonus.Permanent)
            {
                totalDuration -= _Amount;
                if (totalDuration <= 0)
                {
                    return false;
                }
            }

            stepsLeft -= _Amount;

            if (stepsLeft <= 0)
            {
                // At zero the effect applies; a bonus that is not finished waits its repeat period
                // again.
                if (!bonus.ApplyEffect())
                    stepsLeft = bonus.RepeatTiming.GetStepsTotal();
            }

            return stepsLeft > 0;
        }
    }

    private List<BonusTimer> m_BonusTimers = new List<BonusTimer>();

    protected DelayedBonusManager()
    {
        EventsManager.StartListening("Gameplay_Step", OnStep);
    }

    ~DelayedBonusManager()
    {
        EventsManager.StopListening("Gameplay_Step", OnStep);
    }

	public bool Add(Bonus _Bonus, bool _UseDelay = false)
    {
        m_BonusTimers.Add(new BonusTimer(_Bonus, _UseDelay));
        return true;
    }

    private void OnStep()
    {
        List<int> _ToRemoveIndexes = new List<int>();
        int _Count = m_BonusTimers.Count;

        for(int i = 0; i < _Count; i++)
        {
            // BonusTimer is a struct, so the list hands back a copy that must be written back
            // after it changes.
            BonusTimer _BonusTimer = m_BonusTimers[i];
            bool _IsAlive = _BonusTimer.DecreaseSteps(1);
            m_BonusTimers[i] = _BonusTimer;
            if (!_IsAlive)
            {
                _ToRemoveIndexes.Add(i);
            }
        }

        _Count = _ToRemoveIndexes.Count - 1;
        for(int i = _Count; i >= 0; i--)
        {
            m_BonusTimers.RemoveAt(_ToRemoveIndexes[i]);
        }
    }
}
