/*
 * Refills energy from a stored timestamp. After Init, a coroutine checks every 10 seconds and adds
 * one energy per elapsed 5-minute period, or jumps straight to maximum after a long absence.
 */
using System;
using System.Collections;
using UnityEngine;

public class EnergyRestoration : MonoBehaviour
{
    private long stimatedTimeToFullRefill;

    [HideInInspector]
    public long lastIncreaseTimeMillis;

    private long periodToIncreaseMillis = 300000L;

    private void Awake()
    {

        // This is 100 periods of 300000 ms, or 30,000,000 ms.
        stimatedTimeToFullRefill = periodToIncreaseMillis * 100L;
    }

    public void Init(long lastIncreaseTimeMillis)
    {
        this.lastIncreaseTimeMillis = lastIncreaseTimeMillis;
        StartCoroutine(CheckMomentToIncrease());
    }

    private IEnumerator CheckMomentToIncrease()
    {
        while (true)
        {
            // Catches up on all missed periods in one pass. After 12 minutes, energy rises twice
            // and the timestamp advances 10 minutes, leaving 2 minutes toward the next increase.
            while (IsPeriodToIncreasedPassed())
            {
                if (CalculateTimePassedSinceLastIncrease() > stimatedTimeToFullRefill)
                {
                    ResourcesManager.Energy = ResourcesManager.MaxEnergy;
                    lastIncreaseTimeMillis = PriledexUtils.CalculateEpochMillis(DateTime.UtcNow);
                }
                else
                {
                    ResourcesManager.Energy++;
                    lastIncreaseTimeMillis += periodToIncreaseMillis;
                }


            }
            yield return new WaitForSeconds(10);
        }
    }

    private bool IsPeriodToIncreasedPassed()
    {
        return CalculateTimePassedSinceLastIncrease() >= periodToIncreaseMillis;
    }

    private long CalculateTimePassedSinceLastIncrease()
    {
        return PriledexUtils.CalculateEpochMillis(DateTime.UtcNow) - lastIncreaseTimeMillis;
    }

}
