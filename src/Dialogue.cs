using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Answer
{
    public string answer;
    public string lastWord;
    public string nextQuest;
    public int coolDown;
}

//This class holds the information of a dialog from data file
[System.Serializable]
public class Dialog
{
    public string no;
    //A descripiont message that NPC(the man who trusted you) will tell you
    public string description;

    public List<Requirement> requirements;

    //Is this dialog is activated
    public bool isActive;

    //There are max two option each time one of them decides(in the future) the next dialog to have
    //And based on the options user may get different results
    // ex: Once upon a time. user's life. you were sitting on the sofa. phone rings 
    // two option.: 1.answer the call 2.don't answer
    // in the answer the call option you would get less time but have a new dialog to start

    public Answer[] answers = new Answer[2];
    
    
    //variables for results that user clicked on it
    public List<Result> option1Result = new List<Result>();
    public List<Result> option2Result = new List<Result>();

    //Function to get results easily
    public List<Result> GetResults(int option)
    {
        if (option == 0)
        {
            return option1Result;
        }
        else if (option == 1)
        {
            return option2Result;
        }

        // Any option besides 0 and 1 gives null, and the foreach in CompleteDialog then throws.
        return null;
    }

    //to implement Debug.Log()
    public override string ToString()
    {
        return no;
    }
}
