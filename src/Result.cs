/*
 * One stat change passed to User.UpdateValues; ToString shows "- type" when harmful, otherwise "+
 * type".
 */
using UnityEngine;

[System.Serializable]
public class Result
{
    public string type;
    public int value;
    public bool isHarmful;

    public bool isNumeric = true;//default

    public override string ToString()
    {
        return isHarmful ? $"- {type}" : $"+ {type}";

    }
}
