/*
 * Drives the game scene into each refusal and checks the warning text and that stats stay
 * unchanged. The last fact follows health down to death and back to the menu.
 */
using UnityEngine;
using Xunit;

// The rules that the jobs rest on: refusals and their error paths
public class RuleTests : GameTest
{
    [Fact]
    public void APurchaseIsRefusedForAnOwnedItemForCashAndAtFullHealth()
    {
        Start(1);
        User user = Get<User>();
        // The first Sign buys the Knife at 150, and the second is refused as owned.
        Do("click Armory", "click Sign", "click Sign");
        Assert.Equal("You already own this.", LastWarning());
        Do("click Gallery", "choose ItemDropdown 1", "click Sign");
        Assert.Equal("You don't have enough money.", LastWarning());
        Do("click Hospital", "click Sign");
        Assert.Equal("Your health is already full.", LastWarning());
        // Gallery's item 1 costs more than the 350 left, and Hospital refuses at health 300. Only
        // the Knife is owned.
        Assert.Equal((350, 300, 1), (user.Cash, user.Health, user.possessions.Count));
    }

    [Fact]
    public void AJobIsRefusedOnCooldownAndForAMissingSoldierOrItem()
    {
        Start(1);
        User user = Get<User>();
        Do("click Jobs", "click Pickpocket");
        int cash = user.Cash;
        Do("click Pickpocket");
        Assert.Equal("You can't do this job again yet.", LastWarning());
        // Robbery is refused without the Pistol, and Heist is refused even with 2 soldiers.
        Do("click Robbery");
        Assert.Equal("You don't meet the requirements.", LastWarning());
        user.Soldiers = 2;
        Do("click Heist");
        Assert.Equal("You don't meet the requirements.", LastWarning());
        // No refusal touches cash or soldiers.
        Assert.Equal((cash, 2), (user.Cash, user.Soldiers));
    }

    [Fact]
    public void ADialogAnswerIsRefusedForARequirementAndAStageResultGoesToTheStory()
    {
        PlayerPrefs.SetString("NewGame", "false");
        PlayerPrefs.SetString("LastDialogNo", "3");
        PlayerPrefs.SetInt("Health", 300);
        PlayerPrefs.SetInt("Hunger", 300);
        // Prefs written before Start load a saved game at dialog 3; cash loads as 0.
        Start(1);
        User user = Get<User>();
        Do("click Option1");
        // The refusal lists each missing requirement after the message and keeps dialog 3.
        Assert.Equal(("You don't meet the requirements.\nSoldier: 1", "3", 0), (LastWarning(), user.lastDialogNo, user.Cash));
        user.Soldiers = 1;
        // With one soldier the answer is taken. After its 30 second wait, the next answer loads
        // the story scene with dialog 4 and 300 cash saved.
        Do("click Option1", "wait 31", "click Option1");
        Assert.Equal((3, "4", 300), (Scene, PlayerPrefs.GetString("LastDialogNo"), PlayerPrefs.GetInt("Cash")));
    }

    [Fact]
    public void TheUserDiesWhenHealthFallsTo0()
    {
        Start(1);
        Get<User>().Health = 5;
        Do("click Jobs", "click Pickpocket");
        // Pickpocket costs 5 health, so 5 falls to 0 and the death message shows.
        Assert.Equal("Your wounds were too much. You died.", LastWarning());
        Do("click Close");
        // Closing the death message returns to the menu.
        Assert.Equal(0, Scene);
    }
}
