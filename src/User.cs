using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

//The player's character: stats, owned items and the progress of the dialogs
public class User : MonoBehaviour
{
    public string username = string.Empty;
    public string lastDialogNo = string.Empty;
    public bool isReadyForEvent;
    public List<Item> possessions = new List<Item>();

    private int cash;
    private int account;
    private int reputation;
    private int soldiers;
    private int health;
    private int hunger;

    //every change of a stat shows on the main screen
    private UIManager uIManager;

    public int Cash { get => cash; set { cash = value; uIManager.UpdateUI(); } }
    public int Account { get => account; set { account = value; uIManager.UpdateUI(); } }
    public int Reputation { get => reputation; set { reputation = value; uIManager.UpdateUI(); } }
    public int Soldiers { get => soldiers; set { soldiers = value; uIManager.UpdateUI(); } }
    public int Health { get => health; set { health = value; uIManager.UpdateUI(); } }
    public int Hunger { get => hunger; set { hunger = value; uIManager.UpdateUI(); } }

    private void Awake()
    {
        uIManager = gameObject.GetComponent<UIManager>();
    }

    public bool CheckPossesion(string name)
    {
        return possessions.Exists(item => item.name == name);
    }

    public void AddPossesion(Item item)
    {
        possessions.Add(item);
    }

    public bool CheckSoldier(int count)
    {
        return Soldiers >= count;
    }

    //Applies a result: a numeric one changes the stat its type names, a switch turns a flag on or off
    public void UpdateValues(int value, string type, bool isNumeric, bool isHarmful)
    {
        if (!isNumeric)
        {
            if (type == "isReadyForEvent")
            {
                isReadyForEvent = value == 1;
            }
            return;
        }

        if (isHarmful)
        {
            value = -value;
        }

        switch (type)
        {
            case "Health":
                Health += value;
                if (Health <= 0) Die("Health");
                break;
            case "Hunger":
                Hunger += value;
                if (Hunger <= 0) Die("Hunger");
                break;
            case "Cash":
                Cash += value;
                break;
            case "Account":
                Account += value;
                break;
            case "Reputation":
                Reputation += value;
                break;
            case "Soldier":
                Soldiers += value;
                break;
        }
    }

    //The game ends: the saved game is wiped and closing the warning goes back to the menu
    public void Die(string cause)
    {
        gameObject.GetComponent<SaveLoadManager>().DeleteAll();
        uIManager.InstantiateWarning(Warning.Instance.warnings[cause], () => { SceneManager.LoadScene(0); });
    }
}
