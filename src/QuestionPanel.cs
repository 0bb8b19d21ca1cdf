/*
 * Shows yes/no prompts as fresh copies of a prefab placed in the UIManager's content area, with
 * button labels taken from the current translation file. The first loaded instance is reachable
 * through Instance. Each AskQuestion call wires the caller's actions to the buttons and destroys
 * that copy once either button is pressed.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class QuestionPanel : MonoBehaviour
{
    public UIManager uiManager;

    public GameObject questionPrefab;

    private static QuestionPanel instance = null;

    public Text questionText;
    public Button yesButton;
    public Button noButton;

    public static QuestionPanel Instance { get { return instance; } }

    void Awake()
    {
        // A second QuestionPanel destroys its whole GameObject, so Instance keeps pointing at the
        // first one loaded.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
    }

    public void AskQuestion(string text, UnityAction yesAction, UnityAction noAction)
    {
        // Needs a Translator on this same GameObject; the file is parsed anew on every call.
        JObject translation = JObject.Parse(GetComponent<Translator>().FindFile("translation").text);
        GameObject go = Instantiate(questionPrefab, uiManager.contentPlace.transform);
        // The prefab must hold a root child whose children 0, 1 and 2 are the text, the yes button
        // and the no button; these fields are repointed to the newest copy.
        questionText = go.transform.GetChild(0).GetChild(0).GetComponent<Text>();
        yesButton = go.transform.GetChild(0).GetChild(1).GetComponent<Button>();
        noButton = go.transform.GetChild(0).GetChild(2).GetComponent<Button>();
        questionText.text = text;
        yesButton.transform.GetChild(0).GetComponent<Text>().text = (string)translation["questionPanelYes"];
        noButton.transform.GetChild(0).GetComponent<Text>().text = (string)translation["questionPanelNo"];

        yesButton.onClick.RemoveAllListeners();
        yesButton.onClick.AddListener(yesAction);
        // Added after the caller's action, so that action runs before the prompt is destroyed.
        yesButton.onClick.AddListener(() => ClosePanel(go));

        noButton.onClick.RemoveAllListeners();
        noButton.onClick.AddListener(noAction);
        noButton.onClick.AddListener(() => ClosePanel(go));
    }

    private void ClosePanel(GameObject go)
    {
        Destroy(go);
    }

}
