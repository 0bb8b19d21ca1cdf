/*
 * Loads the criminal job list from the translated "jobs" file in Awake, then in Start sizes the
 * scroll content and builds one UI card per job. A card's button calls ExecuteJob by name, which
 * checks the cooldown and requirements, pays a random reward and applies the job's results to User
 * and the UI. CooldownManager.Update calls ReduceTimes on each unpaused frame to count running
 * cooldowns down and refresh the timer texts. When a cooldown runs out, ReduceTimes restores the
 * starting value that CooldownManager.Start copied.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JobManager : MonoBehaviour
{
    public User user;
    public ItemManager itemManager;
    public UIManager uiManager;
    public CooldownManager cooldownManager;

    public TextAsset jsonFile;
    /// <summary>
    /// Shared by index with jobCooldowns; CooldownManager.Start reads it after Awake has filled it
    /// and keys each cooldown by name, so job names must be unique or Dictionary.Add throws.
    /// </summary>
    public List<Job> criminalJobs;
    /// <summary>
    /// One timer Text per job, in the same order as criminalJobs, filled by InitJobs.
    /// </summary>
    public List<Text> jobCooldowns;
    public GameObject contentPlaceForJobs;
    public GameObject jobItemPrefab;
    public Translator translator;

    private void Awake()
    {
        translator = gameObject.GetComponent<Translator>();
        criminalJobs = JsonConvert.DeserializeObject<List<Job>>(translator.FindFile("jobs").text);
    }

    private void Start()
    {
        // Height is count × 550 + truncated spacing × count + 50; for example, 4 jobs with spacing
        // 20.5 give 2200 + 80 + 50 = 2330.
        float jobsBoundary = criminalJobs.Count * 550 + (int)contentPlaceForJobs.GetComponent<VerticalLayoutGroup>().spacing * criminalJobs.Count + 50;

        contentPlaceForJobs.GetComponent<RectTransform>().sizeDelta = new Vector2(contentPlaceForJobs.GetComponent<RectTransform>().sizeDelta.x, jobsBoundary);

        InitJobs();

    }

    //Init criminalJobs and add them a ui element
    private void InitJobs()
    {
        foreach (var job in criminalJobs)
        {
            // Values are written into the prefab itself before each Instantiate, so every clone
            // copies the values set for its own job.
            jobItemPrefab.transform.Find("JobImage").GetComponent<Image>().sprite = Resources.Load<Sprite>("jobs/" + job.image);
            // Expects at least two results, read as the Health cost and then the Hunger cost, both
            // shown with a minus sign.
            var requirements = $"{translator.uiObject["Health"]}: -{job.results[0].value} {translator.uiObject["Hunger"]}: -{job.results[1].value}\n{translator.uiObject["Requirements"]}:\n";
            foreach (var req in job.requirements)
            {
                if (req.type == "Soldier")
                {
                    requirements += $"{req.value} {translator.uiObject["Soldier"]}\n";

                }
                else
                {
                    // Requirement types other than Soldier must be Weapon, Vehicle or Building,
                    // the only markets FindItem searches.
                    requirements += $"{itemManager.FindItem(req.type, req.value).name}\n";

                }

            }

            var infoPart = jobItemPrefab.transform.Find("InfoPart");
            infoPart.GetChild(0).GetComponent<Text>().text = job.name;
            infoPart.GetChild(1).GetComponent<Text>().text = job.min + "-" + job.max + "$";

            var newPrefab = GameObject.Instantiate(jobItemPrefab, contentPlaceForJobs.transform);
            // Each lambda captures its own loop job, so every card runs the job it was built for.
            newPrefab.GetComponent<Button>().onClick.AddListener(() =>
            {
                ExecuteJob(job.name);
            });

            newPrefab.transform.GetChild(1).GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
            {
                uiManager.InstantiateWarning(requirements);
            });
            // For example, a 125-second cooldown gives minutes 2.08 and seconds 5, shown as
            // "02:05".
            float minutes = job.cooldown / 60;
            float seconds = job.cooldown % 60;

            newPrefab.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "0" + (int)minutes + ":" + ((int)seconds < 10 ? "0" + (int)seconds : string.Empty + (int)seconds);

            // ReduceTimes updates this Text by the job's index, so the order must match
            // criminalJobs.
            jobCooldowns.Add(newPrefab.transform.GetChild(2).GetChild(0).GetComponent<Text>());


        }

    }

    //UI calls this function with index 
    public void ExecuteJob(int index)
    {
        criminalJobs[index].onCooldown = true;


        // UnityEngine.Random is named in full because System also has a Random; the int overload
        // excludes max, so min 100 and max 200 give 100 to 199.
        var reward = UnityEngine.Random.Range(criminalJobs[index].min, criminalJobs[index].max);
        user.UpdateValues(reward, "Cash", true, false);

        foreach (var result in criminalJobs[index].results)
        {
            user.UpdateValues(result.value, result.type, result.isNumeric, result.isHarmful);
            uiManager.ChangeState(result.type, result.value, result.isHarmful);
        }
    }
    //UI calls this function with name of the job
    public void ExecuteJob(string jobName)
    {
        Debug.Log("Execute");
        foreach (var job in criminalJobs)
        {
            //Is there a job that has the same name with jobName
            if (job.name == jobName)
            {
                //Is this job on cooldown
                if (job.onCooldown)
                {
                    uiManager.InstantiateWarning(Warning.Instance.warnings["jobOnCooldown"]);
                    return;
                }

                //Does user have all requirements
                foreach (var requirement in job.requirements)
                {
                    if (requirement.type == "Soldier")
                    {
                        // requirement.value must parse as an int here, or int.Parse throws.
                        if (!user.CheckSoldier(int.Parse(requirement.value)))
                        {
                            uiManager.InstantiateWarning(Warning.Instance.warnings["missingRequirements"]);
                            return;
                        }
                    }
                    else
                    if (!user.CheckPossesion(requirement.value))
                    {
                        uiManager.InstantiateWarning(Warning.Instance.warnings["missingRequirements"]);
                        return;
                    }
                }

                Debug.Log("Found");
                //Result job's values
                job.onCooldown = true;

                var reward = UnityEngine.Random.Range(job.min, job.max);
                user.UpdateValues(reward, "Cash", true, false);
                uiManager.ChangeState("Cash", reward, false);

                foreach (var result in job.results)
                {
                    user.UpdateValues(result.value, result.type, result.isNumeric, result.isHarmful);
                    uiManager.ChangeState(result.type, result.value, result.isHarmful);
                }
                return;
            }
        }

    }

    //reduce the cooldown of each job by time value
    public void ReduceTimes(float time)
    {
        // Called with Time.deltaTime by CooldownManager.Update while the game is not stopped.
        for (int i = 0; i < criminalJobs.Count; i++)
        {
            var job = criminalJobs[i];
            if (job.onCooldown)
            {
                job.cooldown -= time;
                jobCooldowns[i].color = Color.red;
            }

            //whenn cooldown is finished reset it and set onCooldown to false
            if (job.cooldown < 0)
            {
                // Restores the starting cooldown copied in CooldownManager.Start; for example, 0.5
                // left with a 0.6-second step reaches -0.1 and is reset.
                job.cooldown = cooldownManager.GetJobsCooldown(job.name);
                jobCooldowns[i].color = Color.green;
                job.onCooldown = false;
            }

            //text for time in the ui
            float minutes = job.cooldown / 60;

            float seconds = job.cooldown % 60;
            // Idle jobs show their full cooldown in green; running ones count down in red.
            jobCooldowns[i].text = "0" + (int)minutes + ":" + ((int)seconds < 10 ? "0" + (int)seconds : string.Empty + (int)seconds);
        }
    }
}
