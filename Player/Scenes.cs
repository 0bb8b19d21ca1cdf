// The game's scenes, built in code as Unity loads them from the scene files: the objects, names and
// child layout that the scripts look up, and each component's inspector fields. No art and no layout.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    // Build index: 0 menu, 1 game, 2 loading (goes straight on to the game), 3 story
    public static void Build(int buildIndex)
    {
        switch (buildIndex)
        {
            case 0: Menu(); break;
            case 1: Game(); break;
            case 2: Sound(); SceneManager.LoadScene(1); break;
            case 3: Story(); break;
        }
    }

    static void Menu()
    {
        GameObject menu = Obj("MenuManager");
        Translator translator = menu.AddComponent<Translator>();
        menu.AddComponent<Warning>();
        MenuManager manager = menu.AddComponent<MenuManager>();
        manager.canvas = Obj("Canvas").AddComponent<Canvas>();
        Transform canvas = manager.canvas.transform;
        manager.credits = Obj("Credits", canvas, false);
        translator.texts = new[] { Label("PlayText", canvas), Label("LanguageText", canvas), Label("CreditsText", manager.credits.transform) };
        manager.dropdown = Drop("LangDropdown", canvas);
        manager.dropdown.onValueChanged.AddListener(value => manager.UpdateUILang());
        Obj("Blocker", canvas);
        manager.warningPanel = WarningPrefab(Prefabs());
        Sound();
    }

    static void Story()
    {
        GameObject story = Obj("StoryManager");
        Translator translator = story.AddComponent<Translator>();
        StoryManager manager = story.AddComponent<StoryManager>();
        Transform canvas = Obj("Canvas").AddComponent<Canvas>().transform;
        manager.storyText = Label("StoryText", canvas);
        manager.storyText.gameObject.AddComponent<Animator>();
        manager.next = Btn("Next", canvas);
        manager.next.onClick.AddListener(manager.OnClick);
        manager.form = Obj("Form", canvas, false);
        manager.nameInput = Obj("Name", manager.form.transform).AddComponent<InputField>();
        manager.start = Btn("Start", manager.form.transform);
        translator.texts = new[] { LabelOf(manager.next), Label("NameText", manager.form.transform), LabelOf(manager.start) };
        Sound();
    }

    static void Game()
    {
        // The order of the components is the order of their Awake and Start
        GameObject gameManager = Obj("GameManager");
        Translator translator = gameManager.AddComponent<Translator>();
        gameManager.AddComponent<Warning>();
        User user = gameManager.AddComponent<User>();
        ItemManager items = gameManager.AddComponent<ItemManager>();
        JobManager jobs = gameManager.AddComponent<JobManager>();
        EventManager events = gameManager.AddComponent<EventManager>();
        MarketplaceInitializer market = gameManager.AddComponent<MarketplaceInitializer>();
        UIManager ui = gameManager.AddComponent<UIManager>();
        SaveLoadManager save = gameManager.AddComponent<SaveLoadManager>();
        QuestManager quests = gameManager.AddComponent<QuestManager>();
        CooldownManager cooldowns = gameManager.AddComponent<CooldownManager>();
        QuestionPanel question = gameManager.AddComponent<QuestionPanel>();
        GameManager game = gameManager.AddComponent<GameManager>();

        Transform canvas = Obj("Canvas").AddComponent<Canvas>().transform;
        // ContentPlace holds the map and the stats; an open view comes next, at index 2
        Transform content = Obj("ContentPlace", canvas).transform;
        Transform map = Obj("Map", content).transform;
        foreach (string building in new[] { "Armory", "Gallery", "Realtor", "Restaurant", "Hospital", "Help", "Jobs" })
            Obj(building, map).AddComponent<Clickable>();

        Transform stats = Obj("Stats", content).transform;
        ui.healthText = Label("Health", stats);
        ui.energyText = Label("Hunger", stats);
        ui.cashText = Label("Cash", stats);
        ui.accountText = Label("Account", stats);
        ui.reputationText = Label("Reputation", stats);
        ui.soldierText = Label("Soldiers", stats);
        // In the order of UIManager.States
        ui.stateTexts = new Text[5];
        string[] states = { "HealthState", "HungerState", "CashState", "ReputationState", "SoldierState" };
        for (int i = 0; i < states.Length; i++)
        {
            ui.stateTexts[i] = Label(states[i], stats);
            ui.stateTexts[i].gameObject.AddComponent<Animator>();
        }
        ui.stateTexts[0].gameObject.AddComponent<StateAnimation>();

        Transform dialog = Obj("Dialog", map).transform;
        quests.questDescription = Label("QuestDescription", dialog);
        quests.option1 = Btn("Option1", dialog);
        quests.option2 = Btn("Option2", dialog);
        quests.timer = Label("Timer", Obj("TimerPanel", dialog, false).transform);
        ui.actionBar = Obj("ActionBar", canvas);
        ui.actionBar.AddComponent<Animator>();
        ui.loadingPanel = Obj("LoadingPanel", canvas, false);

        QuestUI questUI = Obj("DialogPanel", canvas).AddComponent<QuestUI>();
        questUI.questDescription = Label("Description", questUI.transform);
        questUI.option1Text = Label("Answer1", questUI.transform);
        questUI.option2Text = Label("Answer2", questUI.transform);

        // The views of the buildings wait here until UIManager moves them under ContentPlace
        ui.inactiveCanvas = Obj("InactiveCanvas", null, false).AddComponent<Canvas>();
        Transform help = Obj("HelpView", ui.inactiveCanvas.transform).transform;
        translator.tutorials = Obj("Tutorials", help).transform;
        for (int i = 0; i < 10; i++) Label(i.ToString(), translator.tutorials);
        Transform jobsView = Obj("JobsView", ui.inactiveCanvas.transform).transform;
        jobs.contentPlaceForJobs = Obj("JobsContent", jobsView);
        jobs.contentPlaceForJobs.AddComponent<VerticalLayoutGroup>().spacing = 20;
        jobs.contentPlaceForJobs.AddComponent<RectTransform>().sizeDelta = new Vector2(1080, 0);
        translator.texts = new[] { Label("MapText", map), Label("HelpText", help), Label("JobsText", jobsView) };

        market.marketplaceView = Obj("MarketView", ui.inactiveCanvas.transform);
        Transform shop = market.marketplaceView.transform;
        market.employee = Obj("Employee", shop).AddComponent<Image>();
        market.speechText = Label("Speech", shop);
        market.detailsText = Label("Details", shop);
        market.dropdownDetailText = Label("DropdownDetail", shop);
        market.dropdown = Drop("ItemDropdown", shop);
        market.dropdown.onValueChanged.AddListener(value => market.ChangePrice());
        market.itemImage = Obj("ItemImage", shop).AddComponent<Image>();
        market.imageDescription = Label("ImageDescription", shop);
        market.itemPrice = Label("Price", shop);
        market.resultText = Label("Result", shop);
        market.signPlace = Btn("Sign", shop).gameObject;
        Label("Signature", market.signPlace.transform);
        ui.signingSource = market.signPlace.AddComponent<AudioSource>();
        ui.signing = new AudioClip { name = "signing" };

        Transform prefabs = Prefabs();
        ui.warningPanel = WarningPrefab(prefabs);
        question.questionPrefab = Obj("Question", prefabs);
        Transform questionPanel = Obj("Panel", question.questionPrefab.transform).transform;
        Label("QuestionText", questionPanel);
        Btn("Yes", questionPanel);
        Btn("No", questionPanel);
        Transform card = Obj("JobCard", prefabs).transform;
        card.gameObject.AddComponent<Button>();
        Obj("JobImage", card).AddComponent<Image>();
        Transform info = Obj("InfoPart", card).transform;
        Label("JobName", info);
        Label("JobPay", info);
        Btn("Info", info);
        Label("CooldownText", Obj("Cooldown", card).transform);
        jobs.jobItemPrefab = card.gameObject;

        items.user = user;
        items.ui = ui;
        jobs.user = user;
        jobs.itemManager = items;
        jobs.uiManager = ui;
        jobs.cooldownManager = cooldowns;
        events.user = user;
        events.uIManager = ui;
        events.cooldownManager = cooldowns;
        events.jsonFile = Resources.Load<TextAsset>("Data/events");
        market.itemManager = items;
        ui.user = user;
        ui.questManager = quests;
        ui.cooldownManager = cooldowns;
        ui.contentPlace = content.gameObject;
        save.user = user;
        quests.user = user;
        questUI.questManager = quests;
        cooldowns.jobManager = jobs;
        cooldowns.eventManager = events;
        cooldowns.questManager = quests;
        question.uiManager = ui;
        game.itemManager = items;
        game.eventManager = events;
        game.jobManager = jobs;
        game.questManager = quests;
        game.uIManager = ui;

        GameObject ads = Obj("AdManager");
        ads.AddComponent<TestSuite>().loadingPanel = ui.loadingPanel;
        ads.AddComponent<UnityMainThreadDispatcher>();
        Sound();
    }

    // Every scene plays its music and keeps the frame rate
    static void Sound()
    {
        GameObject sound = Obj("Sound");
        sound.AddComponent<AudioSource>();
        SoundManager manager = sound.AddComponent<SoundManager>();
        manager.soundIndicator = sound.AddComponent<Image>();
        manager.menu = new AudioClip { name = "menu" };
        manager.storyMusic = new AudioClip { name = "story" };
        manager.inGameMusic = new AudioClip { name = "game" };
        manager.splashScreen = new AudioClip { name = "splash" };
        sound.AddComponent<TargetFrameRate>();
    }

    // Prefabs are kept under an inactive object, out of the scene's view
    static Transform Prefabs()
    {
        return Obj("Prefabs", null, false).transform;
    }

    // Child 0 holds the text at 0 and the close button at 1; the button closes the warning
    static GameObject WarningPrefab(Transform prefabs)
    {
        GameObject warning = Obj("Warning", prefabs);
        Transform panel = Obj("Panel", warning.transform).transform;
        Label("WarningText", panel);
        Btn("Close", panel).onClick.AddPersistentListener(warning, "SetActive", false);
        return warning;
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        gameObject.SetActive(active);
        return gameObject;
    }

    static Text Label(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    // A button with its label at child 0
    static Button Btn(string name, Transform parent)
    {
        Button button = Obj(name, parent).AddComponent<Button>();
        Label(name + "Text", button.transform);
        return button;
    }

    static Text LabelOf(Button button)
    {
        return button.transform.GetChild(0).GetComponent<Text>();
    }

    static Dropdown Drop(string name, Transform parent)
    {
        Dropdown dropdown = Obj(name, parent).AddComponent<Dropdown>();
        dropdown.captionText = Label("Caption", dropdown.transform);
        return dropdown;
    }
}
