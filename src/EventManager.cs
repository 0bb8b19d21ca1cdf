using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public class EventManager : MonoBehaviour
{
    public User user;
    public UIManager uIManager;
    public CooldownManager cooldownManager;

    //A Json file holds all of the events and import it as events at beggining of the game
    public TextAsset jsonFile;
    public List<Event> events;
    /// <summary>
    /// Seconds left before the next event can happen; reset to 300 to 600 after each event.
    /// </summary>
    public float cooldown = 300;
    private void Awake()
    {
        //Are there any events in Json file
        if (jsonFile != null)
        {
            //Deserialize the json file and adds them to events
            events = JsonConvert.DeserializeObject<List<Event>>(jsonFile.text);
        }
    }

    public void WillEventOccur()
    {
        //about 1 percent chance to event
        if (Random.Range(1, 100) > 98 && user.isReadyForEvent)
        {
            //execute and set a new cooldown
            ExecuteEvent();
            cooldown = Random.Range(300, 600);
        }
    }

    //reduce event cooldown
    public void ReduceCooldown(float time)
    {
        if (cooldown > 0)
        {
            cooldown -= time;
        }
    }

    //Execute events
    public void ExecuteEvent()
    {
        //Is user null
        if (user == null)
            return;

        //Select a random event and is there any result of that event
        Event newEvent = RandomEvent();
        // An event with no results is skipped without any warning, and the game goes on.
        if (newEvent == null || newEvent.results.Count == 0)
            return;

        //update the values of that user looking at results
        foreach (Result result in newEvent.results)
        {
            // Results are applied in file order, so later results see the values changed by
            // earlier ones.
            user.UpdateValues(result.value, result.type, result.isNumeric, result.isHarmful);
        }

        //tell to the user that event occured
        // The game is paused so the player can read the warning; timers stay frozen until closing
        // it calls StartGame.
        cooldownManager.StopGame();
        uIManager.InstantiateWarning(newEvent.description);

    }

    //chooses a random event from events
    public Event RandomEvent()
    {
        if (events.Count != 0)
        {
            // The upper bound is exclusive, so every index from 0 to Count-1 can be picked.
            int number = Random.Range(0, events.Count);
            return events[number];
        }
        return null;
    }
}
