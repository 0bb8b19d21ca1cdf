/*
 * Drives the main game screen: the stat labels, the action bar, and which view sits in the content
 * area. Views start parked under an inactive canvas. Opening a building reparents one of them into
 * contentPlace, and returning to the map parks it again; market buildings get a view built by
 * MarketplaceInitializer instead. It also raises warnings and yes/no prompts, types the username
 * as a signing effect, and flashes signed stat changes.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class UIManager : MonoBehaviour
{
    public User user;
    public QuestManager questManager;
    public CooldownManager cooldownManager;

    public Text[] stateTexts;
    public Text healthText;
    public Text energyText;
    public Text cashText;
    public Text accountText;
    public Text reputationText;
    public Text soldierText;
    public GameObject actionBar;
    public GameObject activeView;
    public GameObject contentPlace;
    public GameObject warningPanel;
    public GameObject loadingPanel;

    public List<GameObject> views = new List<GameObject>();
    /// <summary>
    /// The enum order gives each stat's index in stateTexts: Health 0, Hunger 1, Cash 2, Reputation
    /// 3, Soldier 4.
    /// </summary>
    public enum States { Health, Hunger, Cash, Reputation, Soldier };
    private bool isActionBarOpened;
    public Canvas inactiveCanvas;
    public Dropdown armory, gallery, realtor, restaurant, hospital;
    public Text signPlace;

    public AudioSource signingSource;
    public AudioClip signing;

    void Start()
    {
        //Globaldata
        healthText.text = string.Empty + user.Health;
        energyText.text = string.Empty + user.Hunger;
        cashText.text = string.Empty + user.Cash;
        reputationText.text = string.Empty + user.Reputation;
        soldierText.text = string.Empty + user.Soldiers;

        // Every direct child of the inactive canvas becomes a selectable view.
        foreach (Transform view in inactiveCanvas.transform)
        {
            views.Add(view.gameObject);
        }

    }

    void Update()
    {
        // GetKey is true on every frame the key is held; an open view is closed first, otherwise
        // an opened action bar is closed.
        if (Input.GetKey(KeyCode.Escape))
        {
            if (activeView != null) ReturnToMap();
            else if (activeView == null && isActionBarOpened) ToggleActionBar();
        }
    }

    public void UpdateUI()
    {
        healthText.text = string.Empty + user.Health;
        energyText.text = string.Empty + user.Hunger;
        cashText.text = string.Empty + user.Cash;
        accountText.text = string.Empty + user.Account;
        reputationText.text = string.Empty + user.Reputation;
        soldierText.text = string.Empty + user.Soldiers;
    }

    public void ToggleActionBar()
    {
        if (isActionBarOpened) actionBar.GetComponent<Animator>().Play("PanelClose");
        else actionBar.GetComponent<Animator>().Play("PanelOpen");
        // The flag only tracks which animation was played last; it is not read back from the
        // Animator.
        isActionBarOpened = !isActionBarOpened;
    }

    public void ClickedToBuilding(string building)
    {
        switch (building)
        {
            case "Gallery":
            case "Realtor":
            case "Armory":
            case "Restaurant":
            case "Hospital":
                // The previous activeView is not parked in this branch.
                activeView = GetComponent<MarketplaceInitializer>().InitializeMarket(building);
                break;

            default:
                // Other names select a parked view whose name contains the building string, and
                // the last match wins; if none matches, activeView keeps the old view, which
                // UpdateView moves straight back into contentPlace.
                if (activeView != null) activeView.transform.SetParent(inactiveCanvas.transform);
                foreach (GameObject view in views)
                {
                    if (view.transform.name.Contains(building))
                    {
                        activeView = view;
                    }
                }
                break;
        }
        UpdateView();
    }
    void UpdateView()
    {
        // Nothing is moved when no view is selected.
        if (activeView == null) return;
        activeView.transform.SetParent(contentPlace.transform);
    }


    public void ReturnToMap()
    {

        // The first two children of contentPlace stay in place; a third child is taken as the open
        // view even if activeView points elsewhere.
        if (contentPlace.transform.childCount > 2) //mapview
        {
            activeView = contentPlace.transform.GetChild(2).gameObject;
        }

        if (activeView != null) activeView.transform.SetParent(inactiveCanvas.transform);
        activeView = null;
    }

    public void InstantiateWarning(string description)
    {
        // The warning prefab needs a root child holding the message text at index 0 and the close
        // button at index 1.
        GameObject warning = Instantiate(warningPanel, contentPlace.transform);

        Text text = warning.transform.GetChild(0).GetChild(0).GetComponent<Text>();
        text.text = description;

        Button button = warning.transform.GetChild(0).GetChild(1).GetComponent<Button>();
        button.onClick.AddListener(() => CloseWarning(warning));
    }

    public void InstantiateWarning(string description, UnityAction evnt)
    {
        GameObject warning = Instantiate(warningPanel, contentPlace.transform);

        Text text = warning.transform.GetChild(0).GetChild(0).GetComponent<Text>();
        text.text = description;

        Button button = warning.transform.GetChild(0).GetChild(1).GetComponent<Button>();
        // The caller's action is added first, so it runs before the warning closes.
        button.onClick.AddListener(evnt);
        button.onClick.AddListener(() => CloseWarning(warning));
    }

    public void CloseWarning(GameObject warning)
    {
        Destroy(warning);
        // Each closed warning calls StartGame on the CooldownManager.
        cooldownManager.StartGame();
    }


    #region Signing Animation
    public void Animate()
    {
        // StopAllCoroutines also ends any other coroutine started by this UIManager, such as an
        // unfinished signing.
        StopAllCoroutines();
        StartCoroutine("AnimateSign");
    }
    public IEnumerator AnimateSign()
    {
        int i = 0;
        string username = user.username;
        // The signing label is child 1 of the MarketplaceInitializer's signPlace button.
        Button signplace = gameObject.GetComponent<MarketplaceInitializer>().signPlace
                            .GetComponent<Button>();
        signplace.transform.GetChild(1).GetComponent<Text>().text = string.Empty;

        signingSource.PlayOneShot(signing);
        // One character is added every 0.05 seconds, so a five-letter name fills in over about
        // 0.25 seconds before the label is cleared.
        while (i < username.Length)
        {
            signplace.transform.GetChild(1).GetComponent<Text>().text +=
                            username[i++];

            yield return new WaitForSeconds(0.05f);
        }
        signplace.transform.GetChild(1).GetComponent<Text>().text =
                                string.Empty;

    }

    public void Animate(Button button)
    {
        StopAllCoroutines();
        StartCoroutine(AnimateSign(button));
    }
    /// <summary>
    /// Same typing effect as above, on a given button's child 1 label.
    /// </summary>
    public IEnumerator AnimateSign(Button button)
    {
        int i = 0;
        string username = user.username;
        button.transform.GetChild(1).GetComponent<Text>().text = string.Empty;

        signingSource.PlayOneShot(signing);
        while (i < username.Length)
        {
            button.transform.GetChild(1).GetComponent<Text>().text +=
                            username[i++];

            yield return new WaitForSeconds(0.05f);
        }
        button.transform.GetChild(1).GetComponent<Text>().text =
                                string.Empty;

    }
    #endregion

    public void ChangeState(string state, int value, bool harmful)
    {
        Text textTobeAnimated = null;

        // Names other than these five leave the label null, and the colour assignment below then
        // throws.
        if (state == "Health") textTobeAnimated = stateTexts[(int)States.Health];
        if (state == "Hunger") textTobeAnimated = stateTexts[(int)States.Hunger];
        if (state == "Cash") textTobeAnimated = stateTexts[(int)States.Cash];
        if (state == "Reputation") textTobeAnimated = stateTexts[(int)States.Reputation];
        if (state == "Soldier") textTobeAnimated = stateTexts[(int)States.Soldier];

        // For example, ChangeState("Cash", 50, true) shows a red -50 on stateTexts[2] and plays
        // its Fade animation.
        if (harmful)
        {
            textTobeAnimated.color = Color.red;
            textTobeAnimated.text = "-" + value;

        }
        else
        {
            textTobeAnimated.color = Color.green;
            textTobeAnimated.text = "+" + value;

        }
        textTobeAnimated.gameObject.GetComponent<Animator>().Play("Fade");
    }

    public void Suicide()
    {
        TextAsset translationFile = GetComponent<Translator>().FindFile("translation");
        JObject translation = JObject.Parse(translationFile.text);
        // The no action is empty, so declining only closes the prompt.
        QuestionPanel.Instance.AskQuestion(translation["SuicideWarning"].ToString(), () => { user.Die("Suicide"); }, () => { });
    }

    public void ShowAd()
    {
        TextAsset translationFile = GetComponent<Translator>().FindFile("translation");
        JObject translation = JObject.Parse(translationFile.text);
        QuestionPanel.Instance.AskQuestion(translation["AdWarning"].ToString(), () =>
        {
            // Requires a GameObject named AdManager carrying a TestSuite; the loading panel is
            // shown right after the request.
            GameObject.Find("AdManager").GetComponent<TestSuite>().RequestRewardBasedVideo();
            ShowLoadingPanel();
        }, () => { });
    }

    public void ShowLoadingPanel()
    {
        loadingPanel.SetActive(true);
    }

    public void CloseLoadingPanel()
    {
        loadingPanel.SetActive(false);
    }
}
