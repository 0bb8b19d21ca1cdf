using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Singleton that gives the warning texts of the current language, read from the "warnings" file of
/// the Translator on the same GameObject.
/// </summary>
public class Warning : MonoBehaviour
{
    private static Warning instance = null;

    public static Warning Instance { get { return instance; } }

    // Read on each use, so after a language change it gives the new language's texts.
    public Dictionary<string, string> warnings
    {
        get { return JsonConvert.DeserializeObject<Dictionary<string, string>>(GetComponent<Translator>().FindFile("warnings").text); }
    }

    void Awake()
    {
        instance = this;
    }
}
