using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
//Item is just a base class for all items in the markets
public class Item
{
    public string name;
    public string type;
    public int cost;
    public string image;
    /// <summary>
    /// Starts empty so items without results in the file still loop without a null check.
    /// </summary>
    public List<Result> results = new List<Result>();
}
