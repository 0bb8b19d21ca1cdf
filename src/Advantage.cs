/*
 * Pairs a stat type name with an integer amount; no behaviour.
 */
using UnityEngine;

public class Advantage
{
    private string type;
    private int value;

    public string Type { get => type; set => type = value; }
    public int Value { get => value; set => this.value = value; }
}
