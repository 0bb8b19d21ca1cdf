/*
 * Loads the JSON text assets for the saved language from Resources under Data/<langCode> and fills
 * the listed UI texts from the translation file by their GameObject names. In scene 1 it also
 * fills the tutorial texts. Other components fetch files by asset name through FindFile, which
 * returns null when no file matches.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class Translator : MonoBehaviour
{
    public Text[] texts;
    public TextAsset[] jsonfiles;
    public string langCode;
    public TextAsset uiFile;
    public JObject uiObject;
    public UnityEvent events;
    public Transform tutorials;


    void Awake()
    {
        langCode = PlayerPrefs.GetString("langCode", "en");
        jsonfiles = Resources.LoadAll<TextAsset>("Data/" + langCode);
        uiFile = FindFile("translation");

        uiObject = JObject.Parse(uiFile.text);
        foreach (Text text in texts)
        {
            // Each Text's GameObject name must be a key in the translation file.
            text.text = uiObject[text.name].ToString();
        }
    }

    private void Start()
    {
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            JObject content = JObject.Parse(FindFile("tutorials").text);
            // The tutorials transform needs at least ten children; only children named by their
            // index, 0 to 9, get text from the matching key.
            for (int i = 0; i < 10; i++)
            {
                if (tutorials.GetChild(i).name == (string.Empty + i))
                {
                    tutorials.GetChild(i).GetComponent<Text>().text = content[string.Empty + i].ToString();
                }
            }
        }
    }

    public TextAsset FindFile(string filename)
    {
        foreach (TextAsset file in jsonfiles)
        {
            if (file.name == filename)
            {
                return file;
            }
        }
        return null;
    }

    public void UpdateLanguage()
    {
        // Listeners run before Awake reloads the files, so they still see the previous language's
        // data.
        events.Invoke();
        Awake();
    }

    public void AddListenerToEvents(UnityAction action)
    {
        events.AddListener(action);
    }
}
