/*
 * Drives the game one fact per job through the GameTest helpers. Each fact starts a scene by build
 * index and feeds Player commands such as click, choose, call, type, wait, key and pause. It then
 * reads back the scene index, PlayerPrefs, User fields and UI texts. The GameTest constructor
 * wipes PlayerPrefs and reseeds Random, so a fact starts a new game unless it writes prefs before
 * Start. Facts that call Start a second time read back what pause or quit wrote to PlayerPrefs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of the game, numbered as in the list of jobs
public class JobTests : GameTest
{
    /// <summary>
    /// Reads the Text on one grandchild. On a job card, child 1 holds the name and pay range and
    /// child 2 the cooldown, as J11 uses them.
    /// </summary>
    static string TextAt(Transform t, int child, int grandchild) => t.GetChild(child).GetChild(grandchild).GetComponent<Text>().text;
    /// <summary>
    /// Looks only at layer 0 and matches the state by name.
    /// </summary>
    static bool Plays(Animator animator, string state) => animator.GetCurrentAnimatorStateInfo(0).IsName(state);

    [Fact]
    public void J01_MenuListsTheSavedLanguageFirstAndStartsTheStoryUntilItIsSeen()
    {
        // Written before Start so the menu reads it on load. The dropdown must then list the saved
        // code first, ahead of en.
        PlayerPrefs.SetString("langCode", "tr");
        Start(0);
        Assert.Equal(new[] { "tr", "en" }, Get<MenuManager>("MenuManager").dropdown.options.Select(o => o.text));
        // With no SeenStory pref, StartGame goes to the story scene, index 3, and leaves the saved
        // language as it was.
        Do("call MenuManager.StartGame");
        Assert.Equal((3, "tr"), (Scene, PlayerPrefs.GetString("langCode")));

        // Once SeenStory is true, the same call skips the story and lands on the game scene, index
        // 1.
        PlayerPrefs.SetString("SeenStory", "true");
        Start(0);
        Do("call MenuManager.StartGame");
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void J02_ChangingTheLanguageWipesTheSaveAndTranslatesTheTexts()
    {
        Start(0);
        // Written after Start, so the dropdown change must be what resets NewGame. The default of
        // true in GetString also passes if the key is deleted.
        PlayerPrefs.SetString("NewGame", "false");
        Do("choose LangDropdown 1");
        Assert.Equal(("tr", "true", "Oyna"), (PlayerPrefs.GetString("langCode"), PlayerPrefs.GetString("NewGame", "true"), Text("PlayText")));
        Do("call MenuManager.WarnPlayer");
        // The warning is already translated, so texts made after the switch use the new language
        // too.
        Assert.Equal("Dili değiştirmek kayıtlı oyununu siler.", Text("WarningText"));
        Do("click Close");
        // Find returns null for inactive objects as well, so this passes whether Close hides or
        // destroys the warning.
        Assert.Null(GameObject.Find("WarningText"));
    }

    [Fact]
    public void J03_CreditsShowAndHideAndLinksOpen()
    {
        Start(0);
        // With false the credits panel shows; after the call with true, Find no longer sees it.
        Do("call MenuManager.Credits false");
        Assert.Equal("Made by a small studio. Thanks for playing!", Text("CreditsText"));
        Do("call MenuManager.Credits true", "call MenuManager.Facebook", "call MenuManager.Instagram", "call MenuManager.Twitter");
        Assert.Null(GameObject.Find("Credits"));
        // OpenURL leaves a line in the console text that GameTest captures, which is how all three
        // links are checked.
        Assert.Contains("OpenURL fb://page/examplestudiogame", output.ToString());
        Assert.Contains("OpenURL instagram://user?username=examplestudiogame", output.ToString());
        Assert.Contains("OpenURL twitter://user?screen_name=ExampleStudioGame", output.ToString());
    }

    [Fact]
    public void J04_StoryShowsItsLinesThenTheNameFormThenTheGame()
    {
        Start(3);
        Assert.Equal("The city never sleeps.", Text("StoryText"));
        Do("click Next");
        Assert.Equal("You came here with nothing but a name.", Text("StoryText"));
        // Three Nexts pass the story lines to the name form. Start then saves the name, marks the
        // story seen and sets stage 1 before the game scene loads.
        Do("click Next", "click Next", "type Name Bob", "click Start");
        Assert.Equal((1, "Bob", "true", 1), (Scene, Get<User>().username, PlayerPrefs.GetString("SeenStory"), PlayerPrefs.GetInt("stage")));

        // pause saves stage 1, so the story scene opens on a different line and two Nexts now
        // reach the game.
        Do("pause");
        Start(3);
        Assert.Equal("The family has noticed you.", Text("StoryText"));
        Do("click Next", "click Next");
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void J05_NewGameStartsWithHelpAndPauseAndQuitSaveTheGame()
    {
        Start(1);
        User user = Get<User>();
        // A fresh game has the default name, 500 cash, 300 health and hunger, dialog 1 and an open
        // Help view.
        Assert.Equal(("Grigio", 500, 300, 300, "1"), (user.username, user.Cash, user.Health, user.Hunger, user.lastDialogNo));
        Assert.NotNull(GameObject.Find("HelpView"));
        // The Pistol costs 400, leaving 100, and answer 1 adds 10 reputation and moves to dialog
        // 2. isReadyForEvent is set by hand so that its save is checked too.
        Do("click Armory", "choose ItemDropdown 1", "click Sign", "click Option1");
        user.isReadyForEvent = true;
        Do("pause");

        Start(1);
        user = Get<User>();
        Assert.Equal((100, 10, "2", true, true), (user.Cash, user.Reputation, user.lastDialogNo, user.isReadyForEvent, user.CheckPossesion("Pistol")));
        // After the reload, dialog 2 shows at once, and Help does not open again.
        Assert.Equal("The streets are watching you now. Keep your eyes open.", Text("QuestDescription"));
        Assert.Null(GameObject.Find("HelpView"));
        // quit saves as well: a Cash set by hand after the load is what the next Start reads.
        user.Cash = 42;
        Do("quit");
        Start(1);
        Assert.Equal(42, Get<User>().Cash);
    }

    [Fact]
    public void J06_LabelsFollowTheStatsAndStateChangesShowSignAndColour()
    {
        Start(1);
        Get<User>().Account = 70;
        // Only the stat setter runs here, yet the label follows.
        Assert.Equal("70", Text("Account"));
        UIManager ui = Get<UIManager>();
        // A true flag marks a loss: Hunger 20 shows -20 in red in slot 1, while Soldier 1 with
        // false shows +1 in green in slot 4.
        ui.ChangeState("Hunger", 20, true);
        ui.ChangeState("Soldier", 1, false);
        Assert.Equal(("-20", Color.red), (ui.stateTexts[1].text, ui.stateTexts[1].color));
        Assert.Equal(("+1", Color.green), (ui.stateTexts[4].text, ui.stateTexts[4].color));
        Assert.True(Plays(ui.stateTexts[1].GetComponent<Animator>(), "Fade"));
    }

    [Fact]
    public void J07_BuildingsOpenTheirViewsAndBackOrEscapeCloseThem()
    {
        Start(1);
        UIManager ui = Get<UIManager>();
        Transform content = ui.contentPlace.transform;
        Do("click Jobs");
        // Opening Jobs replaces the Help view that a new game shows.
        Assert.Equal((true, false), (content.Find("JobsView") != null, content.Find("HelpView") != null));
        Do("call UIManager.ReturnToMap");
        Assert.Null(content.Find("JobsView"));
        Do("click Armory", "key Escape");
        Assert.Null(content.Find("MarketView"));
        // A shop opened over Help: Back takes the view at index 2, a second Back the other
        Do("click Help", "click Armory", "key Escape", "call UIManager.ReturnToMap");
        Assert.Equal(2, content.childCount);
        // Escape closes the open action bar, played as PanelClose.
        Do("call UIManager.ToggleActionBar");
        Assert.True(Plays(ui.actionBar.GetComponent<Animator>(), "PanelOpen"));
        Do("key Escape");
        Assert.True(Plays(ui.actionBar.GetComponent<Animator>(), "PanelClose"));
    }

    [Fact]
    public void J08_EachShopShowsItsEmployeeItemsAndPrices()
    {
        Start(1);
        // Each shop opens on its first item, and the details begin with the default name.
        foreach (var (shop, first) in new[] { ("Armory", "Knife"), ("Gallery", "Scooter"), ("Realtor", "Garage"), ("Hospital", "Bandage"), ("Restaurant", "Kebab") })
        {
            Do("click " + shop);
            Assert.Equal(first, Text("Caption"));
            Assert.StartsWith("Grigio, ", Text("Details"));
        }
        // The loop ends on the Restaurant: the Kebab costs 20 for 30 hunger, and item 1 costs 120
        // for 120 hunger.
        Assert.Equal(("Hungry?", "-$20", "30 Hunger"), (Text("Speech"), Text("Price"), Text("Result")));
        Do("choose ItemDropdown 1");
        Assert.Equal(("-$120", "120 Hunger"), (Text("Price"), Text("Result")));
        // Armory reopens on its first item, the Knife at 150, with an empty result line.
        Do("click Armory");
        Assert.Equal(("-$150", ""), (Text("Price"), Text("Result")));
    }

    [Fact]
    public void J09_BuyingOwnsAWeaponAndFoodFeeds()
    {
        Start(1);
        User user = Get<User>();
        Do("click Armory", "choose ItemDropdown 1", "click Sign");
        // 500 less the Pistol's 400 leaves 100, and the signing clip is played as a one-shot.
        Assert.Equal((true, 100), (user.CheckPossesion("Pistol"), user.Cash));
        Assert.Equal("signing", Get<UIManager>().signingSource.oneShot.name);
        user.Hunger = 250;
        Do("click Restaurant", "click Sign");
        // 250 plus the Kebab's 30 gives 280, and 100 less 20 leaves 80.
        Assert.Equal((280, 80), (user.Hunger, user.Cash));
        // A full stat in any result stops the purchase before any result is applied
        (user.Health, user.Hunger) = (250, 300);
        Get<ItemManager>().BuyItem(new Item { type = "food", cost = 20, results = { new Result { type = "Health", value = 30 }, new Result { type = "Hunger", value = 30 } } });
        // Health at 250 could take the 30, but hunger at 300 is full. Health and cash stay as they
        // were, and the hunger message shows.
        Assert.Equal((250, 80, "You are not hungry."), (user.Health, user.Cash, LastWarning()));
    }

    [Fact]
    public void J10_SoldiersCost1000Each()
    {
        Start(1);
        User user = Get<User>();
        user.Cash = 2500;
        // 2500 buys two soldiers at 1000 each, leaving 500, so the third call is refused.
        Do("call ItemManager.BuySoldier", "call ItemManager.BuySoldier", "call ItemManager.BuySoldier");
        Assert.Equal((2, 500, "2"), (user.Soldiers, user.Cash, Text("Soldiers")));
        Assert.Equal("You don't have enough money.", LastWarning());
    }

    [Fact]
    public void J11_JobsBoardShowsACardForEachJobWithItsInfo()
    {
        Start(1);
        Do("click Jobs");
        Transform[] cards = Get<JobManager>().contentPlaceForJobs.transform.Cast<Transform>().ToArray();
        // Three cards; the second is Robbery, with a 300-700 pay range and a cooldown shown as
        // 02:05.
        Assert.Equal(3, cards.Length);
        Assert.Equal(("Robbery", "300-700$", "02:05"), (TextAt(cards[1], 1, 0), TextAt(cards[1], 1, 1), TextAt(cards[1], 2, 0)));
        Do("click Info");
        // Info lists the health and hunger costs, then each required item on its own line ending
        // in a newline.
        Assert.Equal("Health: -60 Hunger: -60\nRequirements:\nPistol\n", LastWarning());
    }

    [Fact]
    public void J12_AJobPaysCostsAndCoolsDownInRedThenGreen()
    {
        Start(1);
        User user = Get<User>();
        Do("click Jobs", "click Pickpocket");
        // Pickpocket pays 20 to 99, so from 500 cash lands in 520..599. The job costs 5 health and
        // 20 hunger.
        Assert.InRange(user.Cash, 520, 599);
        Assert.Equal((295, 280), (user.Health, user.Hunger));
        UIManager ui = Get<UIManager>();
        // The hunger label shows the loss in red, and the cash label shows the gain computed from
        // the random payout.
        Assert.Equal(("-20", Color.red, "+" + (user.Cash - 500)), (ui.stateTexts[1].text, ui.stateTexts[1].color, ui.stateTexts[2].text));
        Text cooldown = Get<JobManager>().jobCooldowns[0];
        // The cooldown counts down from one minute in red.
        Assert.Equal(("00:59", Color.red), (cooldown.text, cooldown.color));
        Do("wait 61");
        // After 61 seconds it shows the full 01:00 in green. ExecuteJob with index 0 then runs
        // Pickpocket directly and pays again.
        Assert.Equal(("01:00", Color.green), (cooldown.text, cooldown.color));
        int cash = user.Cash;
        Do("call JobManager.ExecuteJob 0");
        Assert.InRange(user.Cash, cash + 20, cash + 99);
    }

    [Fact]
    public void J13_AnAnswerAppliesItsResultsWaitsItsOwnCooldownThenShowsTheNextDialog()
    {
        Start(1);
        User user = Get<User>();
        Do("click Option1");
        // Answer 1 shows its reply, adds 10 reputation, saves dialog 2 and starts its own
        // one-minute timer, shown as 00:59.
        Assert.Equal(("Good. Wait for my call.", 10, "2"), (Text("QuestDescription"), user.Reputation, PlayerPrefs.GetString("LastDialogNo")));
        Assert.Equal("00:59", Text("Timer"));
        Do("wait 61");
        Assert.Equal("The streets are watching you now. Keep your eyes open.", Text("QuestDescription"));
        Do("click Option1");
        // Answer 1 of dialog 2 sets isReadyForEvent.
        Assert.True(user.isReadyForEvent);
    }

    [Fact]
    public void J14_DialogPanelShowsTheActiveDialog()
    {
        Start(1);
        // The description keeps the @name placeholder as written.
        Assert.Equal(("@name, I'm Vito. The city eats the weak. Will you work for me?", "I'm in.", "Let me think."),
            (Text("Description"), Text("Answer1"), Text("Answer2")));
    }

    [Fact]
    public void J15_ARandomEventHappensOnlyWhenReadyAndStopsTheGameUntilClosed()
    {
        Start(1);
        User user = Get<User>();
        EventManager events = Get<EventManager>();
        CooldownManager cooldowns = Get<CooldownManager>();
        // With the cooldown at 1 second, no event fires while the user is not ready. Once ready,
        // the next 20 seconds fire one and stop the game.
        events.cooldown = 1;
        Do("wait 20");
        Assert.False(cooldowns.gameStopped);
        user.isReadyForEvent = true;
        Do("wait 20");
        Assert.True(cooldowns.gameStopped);
        // Each event draws a new cooldown in 300..599.
        Assert.InRange(events.cooldown, 300, 599);
        // Either event is accepted, each with its cash: 500 less 100, or 500 plus 200.
        Assert.Contains((LastWarning(), user.Cash), new[] { ("Someone mugged you in a dark alley. You lost 100$.", 400), ("You found a wallet with 200$ in it.", 700) });
        float timer = cooldowns.timer;
        Do("wait 1");
        // While the game is stopped, a wait leaves the cooldown timer unchanged.
        Assert.Equal(timer, cooldowns.timer);
        Do("click Close");
        Assert.False(cooldowns.gameStopped);
        // An event without results shows nothing, so the game goes on
        events.events = new List<Event> { new Event { results = new List<Result>() } };
        events.cooldown = 0;
        Do("wait 20");
        // The cooldown is still redrawn for the empty event.
        Assert.InRange(events.cooldown, 300, 599);
        Assert.False(cooldowns.gameStopped);
    }

    [Fact]
    public void J16_SuicideAsksFirstAndDeathEndsTheGame()
    {
        Start(1);
        Do("call UIManager.Suicide", "click No");
        // No keeps NewGame false and leaves no warning behind.
        Assert.Equal("false", PlayerPrefs.GetString("NewGame"));
        Assert.DoesNotContain(Get<UIManager>().contentPlace.transform.Cast<Transform>(), t => t.name == "Warning(Clone)");
        Do("call UIManager.Suicide", "click Yes");
        // Yes sets NewGame back to true and shows the end message; closing it returns to the menu.
        Assert.Equal(("You ended your own story.", "true"), (LastWarning(), PlayerPrefs.GetString("NewGame", "true")));
        Do("click Close");
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void J17_ARewardedVideoPays500AndBannerAndSuiteShow()
    {
        Start(1);
        // the game scene loaded again
        Do("pause");
        Start(1);
        // The second load of the game scene logs the banner to the captured console.
        Assert.Contains("Banner loaded: YOUR_BANNER_AD_UNIT_ID", output.ToString());
        Do("call UIManager.ShowAd", "click Yes");
        // Yes on the rewarded video adds 500 to the starting 500 and hides the loading panel.
        Assert.Equal(1000, Get<User>().Cash);
        Assert.False(Get<UIManager>().loadingPanel.activeSelf);
        Do("call TestSuite.StartSuite");
        Assert.Contains("Mediation test suite: YOUR_ADMOB_APP_ID", output.ToString());
    }

    [Fact]
    public void J18_MusicLoopsAndToggleKeepsTheChoice()
    {
        Start(3);
        // The story scene has its own clip. The menu plays its clip looped.
        Assert.Equal("story", Get<AudioSource>("Sound").clip.name);
        Start(0);
        AudioSource source = Get<AudioSource>("Sound");
        Assert.Equal(("menu", true, true), (source.clip.name, source.loop, source.isPlaying));
        Do("call SoundManager.ToggleSound");
        // The toggle mutes to volume 0 and saves Music as 0.
        Assert.Equal((0f, 0), (source.volume, PlayerPrefs.GetInt("Music", 1)));
        Do("call SoundManager.ToggleSound", "pause");
        // pause does not undo the choice, and the volume is back at 1.
        Assert.Equal((1f, 1), (source.volume, PlayerPrefs.GetInt("Music")));
        PlayerPrefs.SetInt("Music", 0);
        Do("resume", "call SoundManager.ToggleSound");
        // With Music set to 0 outside the toggle, resume and one toggle still end at 1. The saved
        // value decides the direction, not the last volume of 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
    }

    [Fact]
    public void J19_FrameRateIs60WithoutVSyncAndAStateTextFades()
    {
        Application.targetFrameRate = 30;
        QualitySettings.vSyncCount = 1;
        Start(1);
        Do("wait 0.1");
        // The values set before Start are replaced on load with 60 and 0.
        Assert.Equal((60, 0), (Application.targetFrameRate, QualitySettings.vSyncCount));
        // A tenth of a second in, state text 0 is already playing Fade.
        Assert.True(Plays(Get<UIManager>().stateTexts[0].GetComponent<Animator>(), "Fade"));
    }
}
