using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    //Soldier is kept apart from the markets
    //You cant sell it to someone
    public Item soldier = new Item { name = "soldier", cost = 1000 };

    public User user;

    //Jsonfiles for all markets
    public TextAsset[] jsonFiles;

    //Marketplaces
    public List<Item> armory;
    public List<Item> gallery;
    public List<Item> realtor;
    public List<Item> hospital;
    public List<Item> restaurant;

    //To find the correct file with given name
    public Translator translator;

    //To handle off actions
    public UIManager ui;
    private void Awake()
    {

        // The Translator must be on the same GameObject, because it picks the file for the current
        // language.
        translator = gameObject.GetComponent<Translator>();
        
            // Every market file is read in Awake, so the lists are ready before other Start
            // methods use them.
            realtor = JsonConvert.DeserializeObject<List<Item>>(translator.FindFile("realtor").text);
            gallery = JsonConvert.DeserializeObject<List<Item>>(translator.FindFile("gallery").text);
            armory = JsonConvert.DeserializeObject<List<Item>>(translator.FindFile("armory").text);
            hospital = JsonConvert.DeserializeObject<List<Item>>(translator.FindFile("hospital").text);
            restaurant = JsonConvert.DeserializeObject<List<Item>>(translator.FindFile("restaurant").text);

    }

    public void BuyItem(Item item)
    {
        //you already have it then tell it to the user
        if (user.CheckPossesion(item.name) == true)
        {
            ui.InstantiateWarning(Warning.Instance.warnings["AlreadyHave"]);
            return;
        }

        //Is user enough rich to buy it
        if (user.Cash < item.cost)
        {
            ui.InstantiateWarning(Warning.Instance.warnings["NotEnoughMoney"]);
            return;
        }

        //Switch types to buy
        switch (item.type)
        {
            //add possesion to the user
            //items with these types needs to be added on users possesion list
            case "Emlak":
            case "Silah":
            case "Araç":
                user.AddPossesion(item);
                break;

            //this items changes user's properties by using results
            default:
                // Every result is checked before any is applied, so an early return below
                // leaves the stats and the cash untouched.
                foreach (var result in item.results)
                {
                    // Health at 300 or more counts as full; the purchase stops here.
                    if (result.type == "Health" && user.Health >= 300)
                    {
                        ui.InstantiateWarning(Warning.Instance.warnings["AlreadyFullHealth"]);
                        return;
                    }
                    if (result.type == "Hunger" && user.Hunger >= 300)
                    {
                        ui.InstantiateWarning(Warning.Instance.warnings["AlreadyFullEnegery"]);
                        return;
                    }
                }
                foreach (var result in item.results)
                {
                    user.UpdateValues(result.value, result.type, result.isNumeric, result.isHarmful);
                }
                break;
        }

        //update user's cash
        user.Cash -= item.cost;

        //animate heart for fun
        ui.Animate();
    }

    //Just to buy simple soldier every time
    public void BuySoldier()
    {
        // Uses the fixed soldier at 1000 cost; soldiers can be bought again and again, with no
        // ownership check.
        //Is enough money to buy it
        if (user.Cash < soldier.cost)
        {
            ui.InstantiateWarning(Warning.Instance.warnings["NotEnoughMoney"]);
            return;
        }

        //update user's cash and soldier
        user.Cash -= soldier.cost;
        user.Soldiers += 1;

        //animate to the heart
        ui.Animate();

    }

    //FindItem lets developer find an item easily just by giving a type and a name
    public Item FindItem(string type, string value)
    {
        // Only "Weapon", "Vehicle" and "Building" are searched; any other type returns null.
        switch (type)
        {
            //Find the item in Weapons
            case "Weapon":
                foreach (var item in armory)
                {
                    if (item.name == value)
                    {
                        return item;
                    }
                }
                break;
            //Find the item in Vehicles
            case "Vehicle":
                foreach (var item in gallery)
                {
                    if (item.name == value)
                    {
                        return item;
                    }
                }
                break;
            //Find the item in Buildings
            case "Building":
                foreach (var item in realtor)
                {
                    if (item.name == value)
                    {
                        return item;
                    }
                }
                break;

        }

        return null;
    }
    public List<Item> GetItems(string nameOfMarketplace)
    {
        // The name is lowercased to match the file names used in Awake; every call parses the file
        // again and gives fresh objects.
        return JsonConvert.DeserializeObject<List<Item>>(translator.FindFile(nameOfMarketplace.ToLower()).text);
    }
}
