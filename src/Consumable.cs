using UnityEngine;

//An item that gives an advantage and a disadvantage
public class Consumable : Item
{
    private Advantage advantage;
    private Advantage disAdvantage;
}
