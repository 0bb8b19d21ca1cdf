/*
 * Copies the active dialog's description and both answer texts from QuestManager into three Text
 * fields once at Start; activeDialog must already be set and have two answers.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestUI : MonoBehaviour
{
    public QuestManager questManager;
    public Text questDescription;
    public Text option1Text;
    public Text option2Text;

    // Start is called before the first frame update
    void Start()
    {
        questDescription.text = questManager.activeDialog.description;
        option1Text.text = questManager.activeDialog.answers[0].answer;
        option2Text.text = questManager.activeDialog.answers[1].answer;
    }
    enum Options
    {
        First,
        Second
    }
}
