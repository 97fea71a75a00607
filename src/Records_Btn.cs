/*
 * Lists the high scores when the scene starts and returns to scene 0 on Click(1).
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Records_Btn : MonoBehaviour
{
    public Text RecordsText;
    void Start ()
    {
        for (int i = 0; i < Help_Script.Records.Length; i++)
        {
            // Appends to the text already in RecordsText, one line per entry in Records, numbered
            // from 1.
            RecordsText.text+=(i+1+". "+Help_Script.Records[i] + System.Environment.NewLine);
        }
    }

    public void Click(int num)
    {
        switch (num)
        {
            case (1): SceneManager.LoadScene(0);
                    break;
        }
    }
}
