using System.Collections.Generic;
using UnityEngine;

public class CooldownManager : MonoBehaviour
{
    public float timer;
    public JobManager jobManager;
    public EventManager eventManager;
    public QuestManager questManager;
    public bool gameStopped;
    public Dictionary<string, float> cooldownsOfJobs = new Dictionary<string, float>();
    // Start is called before the first frame update

    void Start()
    {
        foreach (Job item in jobManager.criminalJobs)
        {
            // Keeps each job's starting cooldown by name so ReduceTimes can reset it; two jobs
            // with the same name make Add throw.
            cooldownsOfJobs.Add(item.name, item.cooldown);
        }

    }

    // Update is called once per frame
    void Update()
    {
        // While stopped, job, dialog and event cooldowns freeze and the timer stops counting.
        if (!gameStopped)
        {
            timer += Time.deltaTime;
            jobManager.ReduceTimes(Time.deltaTime);
            questManager.ReduceCooldown(Time.deltaTime);
            eventManager.ReduceCooldown(Time.deltaTime);
            //once the event cooldown is over each frame tries for an event
            if (eventManager.cooldown <= 0) eventManager.WillEventOccur();
        }

    }

    /// <summary>
    /// Throws KeyNotFoundException for a name that was not in criminalJobs at Start.
    /// </summary>
    public float GetJobsCooldown(string nameOfJob)
    {
        return cooldownsOfJobs[nameOfJob];
    }

    public void StopGame()
    {
        gameStopped = true;
    }

    public void StartGame()
    {
        gameStopped = false;
    }
}
