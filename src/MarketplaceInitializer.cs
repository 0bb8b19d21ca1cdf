using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MarketplaceInitializer : MonoBehaviour
{
    public ItemManager itemManager;

    public TextAsset jsonFile;
    public List<Marketplace> marketplaces;

    public GameObject marketplaceView;
    public Image employee;
    public Text speechText;
    public Text detailsText;
    public Text dropdownDetailText;
    public Text itemPrice;
    public Text resultText;
    public Dropdown dropdown;
    public Image itemImage;
    public Text imageDescription;
    public GameObject signPlace;

    //activeMarketplace is the type of marketplace that user working with
    public Marketplace activeMarketplace;

    //to set everything for correct position
    public Translator translator;
    
    private void Start()
    {

        translator = gameObject.GetComponent<Translator>();
            // Running in Start means ItemManager.Awake has already run, so GetItems can be called
            // here.
            marketplaces = JsonConvert.DeserializeObject<List<Marketplace>>(translator.FindFile("marketplaces").text);

        foreach (var mp in marketplaces)
        {
            // Each market gets its own parsed copy of the items, apart from ItemManager's lists.
            mp.items = itemManager.GetItems(mp.nameOfMarketplace);
        }
    }

    //update price in dropdown
    public void ChangePrice()
    {
        foreach (var item in activeMarketplace.items)
        {
            // The item is matched by its shown name, so two items sharing a name both write, and
            // the last one wins.
            if (dropdown.captionText.text == item.name)
            {
                itemPrice.text = "-$" + item.cost;
                resultText.text = string.Empty;
                if (item.type == "medicine" || item.type == "food")
                {
                    // Only "medicine" and "food" items show their first result, so those need at
                    // least one result.
                    resultText.text = item.results[0].value.ToString() + " " + item.results[0].type;
                }
            }
        }
    }

    //This function takes name of a marketplace and initialize all of the values to give option on ui
    public GameObject InitializeMarket(string nameOfMarketplace)
    {
        //find current market place with given name
        foreach (var mp in marketplaces)
        {
            // There is no break, so if names repeat the last match is used; with no match the
            // previous market stays active.
            if (mp.nameOfMarketplace == nameOfMarketplace)
            {
                activeMarketplace = mp;
            }
        }

        //Is there any mp active
        if (activeMarketplace.nameOfMarketplace == string.Empty || activeMarketplace.nameOfMarketplace == null)
        {
            return null;
        }

        //set ui sprites and texts
        employee.sprite = Resources.Load<Sprite>("employees/" + activeMarketplace.employee);
        speechText.text = activeMarketplace.speechText;
        // Needs a User component on this GameObject; "@name" is replaced by the username.
        detailsText.text = activeMarketplace.detailsText.Replace("@name", gameObject.GetComponent<User>().username);
        dropdownDetailText.text = activeMarketplace.dropdownDetailText;
        imageDescription.text = activeMarketplace.imageDescription;

        //add option to dropdown
        var options = new List<Dropdown.OptionData>();
        foreach (var item in activeMarketplace.items)
        {
            options.Add(new Dropdown.OptionData
            { 
                text = item.name,
                image = Resources.Load<Sprite>("Items/" + item.image)
            });
        }
        dropdown.ClearOptions();
        dropdown.AddOptions(options);
        // Resets the choice to the first item so the price matches a fresh list.
        dropdown.value = 0;

        //add functionality for sign button
        signPlace.GetComponent<Button>().onClick.RemoveAllListeners();
        signPlace.GetComponent<Button>().onClick.AddListener(() =>
        {
            Debug.Log("Tıklandı");
            // The item is found by caption at click time, so it follows the current dropdown
            // choice.
            itemManager.BuyItem(activeMarketplace.FindItemFromMarket(dropdown.captionText.text));
        });

        //Initi price
        ChangePrice();

        //return the view of marketplace
        return marketplaceView;
    }

}
