/*
 * Holds a named pool that spending cannot overdraw and gaining cannot push past maxAmount. It
 * returns amount and maxAmount as its LinkableStat values, whatever statId is requested.
 */
using UnityEngine;

public class UnitResource : MonoBehaviour, LinkableStat
{
    public string resourceName;
    public float amount;
    public float maxAmount;

    public NumberParamEvent OnUseResource;

    public bool UseResource(float useAmount)
    {
        if (useAmount > amount) { return false; }
        amount -= useAmount;
        OnUseResource?.Invoke(useAmount); return true;
    }

    public void GainResource(float gainAmount)
    {
        amount += gainAmount;
        if (amount > maxAmount) { amount = maxAmount; }
    }

    public float GetMaxStat(int statId)
    {
        return maxAmount;
    }

    public float GetStat(int statId)
    {
        return amount;
    }
}
