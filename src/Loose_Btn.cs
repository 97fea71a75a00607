/*
 * Handles the end-of-round buttons, choosing the action from the button GameObject's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loose_Btn : MonoBehaviour {

    public void Click()
    {
        switch (name)
        {
            case ("InMenu_Btn"): 
                SceneManager.LoadScene(0);
                break;
            case ("Next_Level_Btn"):
                // With no lives left, the game restarts at level 1 with 3 lives and a score of 0,
                // which Ball_Control.Start reads back from "Now_Score". After level 6, it returns
                // to scene 0.
                if (Help_Script.Cnt_Hp == 0)
                {
                    Help_Script.Cnt_Hp = 3;
                    Help_Script.Select_Level = 1;
                    PlayerPrefs.SetInt("Now_Score", 0);
                    SceneManager.LoadScene(1);
                }
                else
                {
                    if (Help_Script.Select_Level < 6)
                    {
                        Help_Script.Select_Level++;
                        SceneManager.LoadScene(1);
                    }
                    else SceneManager.LoadScene(0);

                }
                    break;
        }
    }
}
