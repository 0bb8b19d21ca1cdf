/*
 * Main menu: fills the language dropdown with the saved language first, saves the chosen language
 * to PlayerPrefs and loads the next scene depending on the SeenStory flag. Other buttons toggle
 * the credits, open social app pages and show warning panels under the Blocker object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public GameObject credits;
    public Dropdown dropdown;
    public Canvas canvas;
    public GameObject warningPanel;
    // Start is called before the first frame update
    void Start()
    {
        // Putting the saved language first makes it the dropdown's initial value 0; "en" is
        // assumed when nothing is saved.
        if (PlayerPrefs.GetString("langCode", "en") == "en")
        {
            var options = new List<Dropdown.OptionData>();
            options.Add(new Dropdown.OptionData("en", Resources.Load<Sprite>("Icons/en")));
            options.Add(new Dropdown.OptionData("tr", Resources.Load<Sprite>("Icons/tr")));
            dropdown.AddOptions(options);
        }
        else
        {
            var options = new List<Dropdown.OptionData>();
            options.Add(new Dropdown.OptionData("tr", Resources.Load<Sprite>("Icons/tr")));
            options.Add(new Dropdown.OptionData("en", Resources.Load<Sprite>("Icons/en")));
            dropdown.AddOptions(options);
        }

        gameObject.GetComponent<Translator>().UpdateLanguage();
    }

    public void StartGame()
    {
        PlayerPrefs.SetString("langCode", dropdown.options[dropdown.value].text);
        PlayerPrefs.Save();
        // When SeenStory is absent or "false", build index 3 loads; otherwise index 2 loads.
        if (PlayerPrefs.GetString("SeenStory", "false") == "false")
        {
            SceneManager.LoadScene(3);
        }
        else
        {
            SceneManager.LoadScene(2);

        }
    }

    public void Credits(bool active)
    {
        if (active)
            credits.SetActive(false);
        else
            credits.SetActive(true);
    }

    public void Facebook()
    {
        Application.OpenURL("fb://page/examplestudiogame");
    }
    public void Instagram()
    {
        Application.OpenURL("instagram://user?username=examplestudiogame");
    }
    public void Twitter()
    {
        Application.OpenURL("twitter://user?screen_name=ExampleStudioGame");
    }

    public void UpdateUILang()
    {
        // DeleteAll clears every saved key, SeenStory included, so only langCode is left and
        // StartGame will load scene 3 again.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("langCode", dropdown.options[dropdown.value].text);
        PlayerPrefs.Save();
        gameObject.GetComponent<Translator>().UpdateLanguage();        
    }

    public void WarnPlayer()
    {
        InstantiateWarning(Warning.Instance.warnings["LangWarning"]);
    }
    /// <summary>
    /// GameObject.Find only sees active objects, so an active object named Blocker must exist; the
    /// text sits on the first child's first child.
    /// </summary>
    public void InstantiateWarning(string description)
    {
        //find its canvas
        var prefab = Instantiate(warningPanel, GameObject.Find("Blocker").transform);

        //change text
        Text text = prefab.transform.GetChild(0).GetChild(0).GetComponent<Text>();
        text.text = description;
    }

}
