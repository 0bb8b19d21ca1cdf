using System.Collections.Generic;
using UnityEngine;

//This class holds the information of each market place in the game
[System.Serializable]
public class Marketplace
{
    public string nameOfMarketplace;
    public string employee;
    public string speechText;
    public string detailsText;
    public string dropdownDetailText;
    public List<Item> items;
    public string imageDescription;

    //this function used when user wants to buy somthing in a marketplace
    public Item FindItemFromMarket(string name)
    {
        // The first item with a matching name wins; null is returned when none matches.
        foreach (var item in items)
        {
            if (item.name == name)
            {
                return item;
            }
        }

        return null;
    }
}
