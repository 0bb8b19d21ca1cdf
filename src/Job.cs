/*
 * Job data loaded from JSON; cooldown counts down while onCooldown is set, then CooldownManager
 * restores it.
 */
using System.Collections.Generic;
using UnityEngine;

//Base class for jobs
[System.Serializable]
public class Job
{
    public string name;
    public string description;
    public List<Requirement> requirements;
    public int min;
    public int max;
    public List<Result> results;
    public float cooldown;
    public string image;

    public bool onCooldown;
}
