using System.Collections.Generic;
using UnityEngine;

//Event class holds the information of the event comes from a text file
[System.Serializable]
public class Event
{
    public string name;
    public string description;
    public string type;
    public List<Result> results;
}
