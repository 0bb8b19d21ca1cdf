using System.Collections.Generic;
using UnityEngine;

//Subclass of event
public class Quest : Event
{
    private Dictionary<string, int> toDo;
}
