/*
 * Level-select buttons: Click(n) for n from 1 to 6 stores n in Help_Script.Select_Level and loads
 * scene 1; any other n does nothing. The level scene reads that value in Help_Script.Start and
 * Generation_Game.Start to set the block total and build the layout.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Select_Levels : MonoBehaviour {
    public void Click(int n)
    {
        switch (n)
        {
            case (1):   Help_Script.Select_Level = 1;
                        SceneManager.LoadScene(1);    
                break;
            case (2):
                        Help_Script.Select_Level = 2;
                        SceneManager.LoadScene(1);
                break;
            case (3):
                        Help_Script.Select_Level = 3;
                        SceneManager.LoadScene(1);
                break;
            case (4):
                        Help_Script.Select_Level = 4;
                        SceneManager.LoadScene(1);
                break;
            case (5):
                        Help_Script.Select_Level = 5;
                        SceneManager.LoadScene(1);
                break;
            case (6):
                        Help_Script.Select_Level = 6;
                        SceneManager.LoadScene(1);
                break;
        }
    }
}
