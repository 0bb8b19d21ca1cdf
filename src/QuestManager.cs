using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class QuestManager : MonoBehaviour
{
    public User user;

    //JSON data file have all dialogs
    public TextAsset jsonFile;
    public List<Dialog> dialogs;

    //Current dialog is active quest
    public Dialog activeDialog;

    //a cooldown event between dialogs
    public float cooldown;

    //to know when to update ui
    bool needUpdate = false;

    public Text questDescription;
    public Button option1;
    public Button option2;
    public Translator translator;
    public UIManager uiManager;
    public Text timer;

    //Init the file and dialogues
    private void Awake()
    {
        translator = gameObject.GetComponent<Translator>();
        uiManager = gameObject.GetComponent<UIManager>();
        dialogs = JsonConvert.DeserializeObject<List<Dialog>>(translator.FindFile("dialog").text);

    }
    private void Start()
    {
        //Find the dialog thats no is on users no
        foreach (var dialog in dialogs)
        {
            if (dialog.no == user.lastDialogNo)
            {
                activeDialog = dialog;
            }
        }

        InitQuestUI();
    }

    private void Update()
    {
        // Redraws only after a choice has been made and the wait between dialogs is over.
        if (needUpdate == true && cooldown <= 0)
        {
            InitQuestUI();
        }


    }


    //reduce cooldown between dialogs with time value
    public void ReduceCooldown(float time)
    {
        // Only runs while the game is not stopped, as CooldownManager calls it.
        if (cooldown > 0)
        {
            timer.transform.parent.gameObject.SetActive(true);
            cooldown -= time;
            //text for timer in ui
            float minutes = cooldown / 60;

            float seconds = cooldown % 60;
            timer.text = "0" + (int)minutes + ":" + ((int)seconds < 10 ? "0" + (int)seconds : string.Empty + (int)seconds);
        }
        else
        {
            timer.transform.parent.gameObject.SetActive(false);

        }
    }

    //clicked on an option this function will change the activeDialog by the its no
    public void InitActiveDialog(string dialog)
    {
        for (int i = 0; i < dialogs.Count; i++)
        {
            if (dialogs[i].no == dialog)
            {
                activeDialog = dialogs[i];
                // The number is written only for a match; an unknown nextQuest leaves the current
                // dialog active.
                user.lastDialogNo = activeDialog.no;
            }
        }
    }

    public void ProgressDialog(int option)
    {
        // lastWord stays on screen through the cooldown until InitQuestUI draws the next dialog.
        questDescription.text = activeDialog.answers[option].lastWord;
        option1.gameObject.SetActive(false);
        option2.gameObject.SetActive(false);

        // Reads the chosen answer's cooldown before switching to the next dialog.
        cooldown = activeDialog.answers[option].coolDown;
        InitActiveDialog(activeDialog.answers[option].nextQuest);
        needUpdate = true;

    }

    //button clicked
    public void CompleteDialog(int option)
    {
        bool seenStory = false;
        // Clicks are ignored while the wait between dialogs runs.
        if (cooldown > 0)
        {
            return;
        }

        //Dialog has any requirement
        if (activeDialog.requirements != null)
        {
            foreach (var req in activeDialog.requirements)
            {
                // A failed requirement returns before any results, so nothing is applied.
                if (req.type == "Soldier")
                {
                    if (!user.CheckSoldier(int.Parse(req.value)))
                    {
                        uiManager.InstantiateWarning(Warning.Instance.warnings["missingRequirements"] + $"\nSoldier: {req.value}");
                        return;
                    }
                }
                else
                if (!user.CheckPossesion(req.value))
                {
                    uiManager.InstantiateWarning(Warning.Instance.warnings["missingRequirements"] + $"\n{req.type}: {req.value}");
                    return;
                }
            }
        }

        //update user's values according to dialog's result list
        foreach (var item in activeDialog.GetResults(option))
        {
            // A result of type "Stage" sends the player to scene 3 after the save.
            if (item.type == "Stage")
            {
                seenStory = true;
            }
            user.UpdateValues(item.value, item.type, item.isNumeric, item.isHarmful);
        }
       
        //Progess the dialog and save the game
        ProgressDialog(option);
        // Saves after the dialog moves on, so lastDialogNo already points at the next dialog.
        gameObject.GetComponent<SaveLoadManager>().SaveLoad(true);
        if (seenStory)
        {
            SceneManager.LoadScene(3);
        }
    }

    //init the ui according to dialogs information
    public void InitQuestUI()
    {
        questDescription.text = activeDialog.description.Replace("@name", user.username);
        option1.transform.GetChild(0).GetComponent<Text>().text = activeDialog.answers[0].answer;
        option2.transform.GetChild(0).GetComponent<Text>().text = activeDialog.answers[1].answer;


        option1.gameObject.SetActive(true);
        option2.gameObject.SetActive(true);

        // Old listeners are removed so each click calls CompleteDialog only once.
        option1.onClick.RemoveAllListeners();
        option1.onClick.AddListener(() =>
        {
            CompleteDialog((int)Options.First);
        });

        option2.onClick.RemoveAllListeners();
        option2.onClick.AddListener(() =>
        {
            CompleteDialog((int)Options.Second);
        });
        needUpdate = false;
    }

    //just a simple enum for complete dialogs index
    enum Options
    {
        First,
        Second
    }
}
