using UnityEngine;

//A class to hold the requirements information of any type that you want
[System.Serializable]
public class Requirement
{
    //Examples:
    // type:Soldier/item type
    // value:item's name for items and a int parsable value for soldeir
    public string type;
    public string value;
    public override string ToString()
    {
        return type + "  |  " + value;
    }
}
