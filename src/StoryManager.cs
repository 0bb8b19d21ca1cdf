/*
 * Shows the intro story one line at a time from the story file's section for the saved stage,
 * fading each line out and the next one in. When stage 0 ends it shows a name form whose start
 * button stores the name, sets stage to 1 and loads scene 2. When stage 1 ends it loads scene 2
 * directly.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StoryManager : MonoBehaviour
{
    public Text storyText;
    public AnimationClip fadeIn;
    public AnimationClip fadeOut;
    public string[] strings;
    public GameObject form;
    public Button next;
    public Button start;
    public InputField nameInput;
    public Translator translator;
    int i;
    public int stage;


    public void Start()
    {
        translator = gameObject.GetComponent<Translator>();
        JObject story = JObject.Parse(translator.FindFile("story").text);
        stage = PlayerPrefs.GetInt("stage", 0);
        // The story file is an object keyed by stage number, each value an array of lines.
        strings = JsonConvert.DeserializeObject<string[]>(story[stage.ToString()].ToString());
        i = 0;
        storyText.text = strings[0];
        storyText.GetComponent<Animator>().Play("textFadeIn");


    }

    public void OnClick()
    {
        i++;
        // With 3 lines, the first two presses move i to 1 and 2, and the third makes i 3, past the
        // last index 2, which ends the story.
        if (i > strings.Length - 1)
        {
            storyText.gameObject.SetActive(false);
            next.gameObject.SetActive(false);
            if (stage == 0)
            {
                form.SetActive(true);
                start.onClick.AddListener(() =>
                {
                    PlayerPrefs.SetString("Username", nameInput.text);
                    PlayerPrefs.SetString("SeenStory", "true");
                    PlayerPrefs.SetInt("stage", 1);
                    PlayerPrefs.Save();
                    SceneManager.LoadScene(2);
                });
            }
            if (stage == 1)
            {
                SceneManager.LoadScene(2);
            }
            return;
        }
        storyText.GetComponent<Animator>().Play("textFadeOut");
        // The new text is set half a second later inside nextString, letting textFadeOut play
        // first.
        StartCoroutine("nextString", i);

    }

    IEnumerator nextString(int num)
    {
        yield return new WaitForSeconds(.5f);
        storyText.text = strings[num];
        storyText.GetComponent<Animator>().Play("textFadeIn");
    }
}
