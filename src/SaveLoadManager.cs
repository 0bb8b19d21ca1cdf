/*
 * Keeps the player's User stats in PlayerPrefs. A first run fills in starting values and opens the
 * Help view, and later runs load the stored values. SaveLoad saves when its flag is true and loads
 * when it is false, so the pause callback saves on pause and reloads on resume. Owned items are
 * stored under keys equal to their own names and rebuilt on load from the ItemManager catalogs.
 */
using UnityEngine;

public class SaveLoadManager : MonoBehaviour
{
    public User user;
    private bool showHelp;
    void Start()
    {
        // NewGame is absent before the first run, and its default of true sends that run down this
        // branch; the starting values are only written to PlayerPrefs at the next pause or quit.
        if (PlayerPrefs.GetString("NewGame", "true") == "true")
        {
            // Uses the name stored by the story's name form when present.
            user.username = PlayerPrefs.GetString("Username", "Grigio");
            user.Cash = 500;
            user.Account = 0;
            user.Reputation = 0;
            user.Soldiers = 0;
            user.Health = 300;
            user.Hunger = 300;
            user.lastDialogNo = "1";
            PlayerPrefs.SetString("NewGame", "false");
            PlayerPrefs.Save();
            showHelp = true;
        }
        else if (PlayerPrefs.GetString("NewGame", "true") == "false")
        {
            SaveLoad(false);
        }

        if (showHelp)
        {
            GetComponent<UIManager>().ClickedToBuilding("Help");
        }
    }

    void OnApplicationPause(bool pause) //save data on back button or pause (android)
    {
        SaveLoad(pause);
    }

    private void OnApplicationQuit()
    {
        SaveLoad(true);
    }

    public void SaveLoad(bool pause)
    {
        if (pause)
        {
            #region Save
            SaveData(user.username, "Username");
            SaveData(user.Cash, "Cash");
            SaveData(user.Account, "Account");
            SaveData(user.Reputation, "Reputation");
            SaveData(user.Soldiers, "Soldiers");
            SaveData(user.Health, "Health");
            SaveData(user.Hunger, "Hunger");
            SaveData(user.lastDialogNo, "LastDialogNo");
            SaveData(user.isReadyForEvent ? 1 : 0, "IsReadyForEvent");

            foreach (Item possession in user.possessions)
            {
                // Each owned item is stored with its name as both key and value, which is how
                // loading recognises it.
                SaveData(possession.name, possession.name);
            }
            #endregion
        }
        else
        {
            #region Load
            user.username = (string)LoadData(user.username, "Username");
            user.Cash = (int)LoadData(user.Cash, "Cash");
            user.Account = (int)LoadData(user.Account, "Account");
            user.Reputation = (int)LoadData(user.Reputation, "Reputation");
            user.Soldiers = (int)LoadData(user.Soldiers, "Soldiers");
            user.Health = (int)LoadData(user.Health, "Health");
            user.Hunger = (int)LoadData(user.Hunger, "Hunger");
            user.lastDialogNo = (string)LoadData(user.lastDialogNo, "LastDialogNo");
            // The 1 only selects the int branch of LoadData; a missing key reads as 0, which gives
            // false.
            user.isReadyForEvent = (int)LoadData(1, "IsReadyForEvent") == 1;

            //armory
            foreach (Item item in gameObject.GetComponent<ItemManager>().armory)
            {
                // An item is restored when its key holds its own name and the User component on
                // this GameObject does not already report owning it.
                if (((string)LoadData(item.name, item.name) == item.name) && !gameObject.GetComponent<User>().CheckPossesion(item.name))
                {
                    user.possessions.Add(item);
                }
            }

            //realtor
            foreach (Item item in gameObject.GetComponent<ItemManager>().realtor)
            {
                if (((string)LoadData(item.name, item.name) == item.name) && !gameObject.GetComponent<User>().CheckPossesion(item.name))
                {
                    user.possessions.Add(item);
                }
            }

            //gallery
            foreach (Item item in gameObject.GetComponent<ItemManager>().gallery)
            {
                if (((string)LoadData(item.name, item.name) == item.name) && !gameObject.GetComponent<User>().CheckPossesion(item.name))
                {
                    user.possessions.Add(item);
                }
            }
            #endregion
        }
    }

    public void SaveData(object data, string name)
    {
        // Only int, float and string are written; for any other type nothing is stored, though
        // Save still runs.
        if (data.GetType() == typeof(int))
        {
            PlayerPrefs.SetInt(name, (int)data);
        }
        else if (data.GetType() == typeof(float))
        {
            PlayerPrefs.SetFloat(name, (float)data);
        }
        else if (data.GetType() == typeof(string))
        {
            PlayerPrefs.SetString(name, (string)data);
        }

        PlayerPrefs.Save();
    }

    public object LoadData(object data, string name)
    {
        // The value passed in only picks the type; the stored value, or the PlayerPrefs default
        // for that type, is returned.
        if (data.GetType() == typeof(int))
        {
            return PlayerPrefs.GetInt(name);
        }

        if (data.GetType() == typeof(float))
        {
            return PlayerPrefs.GetFloat(name);
        }

        if (data.GetType() == typeof(string))
        {
            return PlayerPrefs.GetString(name);
        }

        // Any other type returns a boxed -1.
        return -1;
    }

    public void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }
}
