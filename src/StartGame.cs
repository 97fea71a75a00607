/*
 * Runs the main menu. A button click sets a flag, and while a flag is set each frame slides the
 * logo and Records button up and the Exit and Play buttons down. Once the logo passes a sixth of
 * the screen width, the menu hides itself and opens the levels or records canvas.
 */
using UnityEngine;

public class StartGame : MonoBehaviour
{
    public GameObject Logo;
    public GameObject Exit_Btn;
    public GameObject Records_Btn;
    public GameObject Play_Btn;
    public bool IsClickOnStart;
    public float Speed;
    public bool IsRecords;
    public GameObject Canvas_Levels;
    public GameObject Canvas_Records;

    void Start()
    {
        IsClickOnStart = false;  //false - кнопки не двигаются
        IsRecords = false;
        Time.timeScale = 1f;
        PlayerPrefs.SetInt("Now_Score", 0);//Обнуляем счет
        Help_Script.LoadRecords();
    }

    void Update()
    {
        if (IsClickOnStart || IsRecords)                   
        {
            // Lerp by Speed*deltaTime covers a fraction of the remaining gap each frame, so motion
            // slows near the target. With Speed 2 and deltaTime 0.02, that is 4% per frame. The
            // target y is half the pixel width, not the height.
            Logo.transform.position = Vector3.Lerp(Logo.transform.position, new Vector3(Logo.transform.position.x, Camera.main.pixelWidth / 2), Speed * Time.deltaTime); //Меняем местоположение рекорда и логотипа
            Records_Btn.transform.position = Vector3.Lerp(Records_Btn.transform.position, new Vector3(Records_Btn.transform.position.x, Camera.main.pixelWidth / 2), Speed * Time.deltaTime); 
            Exit_Btn.transform.position = Vector3.Lerp(Exit_Btn.transform.position, new Vector3(Exit_Btn.transform.position.x, Camera.main.pixelWidth / 2 * -1), Speed * Time.deltaTime);
            Play_Btn.transform.position = Vector3.Lerp(Play_Btn.transform.position, new Vector3(Play_Btn.transform.position.x, Camera.main.pixelWidth / 2 * -1), Speed * Time.deltaTime);
        }
        // With a width of 1200 the threshold is 200, below the 600 target, so the switch fires
        // mid-slide.
        if (Logo.transform.position.y > Camera.main.pixelWidth / 6)
        {
            if (IsClickOnStart)
            {
                IsClickOnStart = false;
                this.gameObject.SetActive(false);   //Убираем это окно
                Canvas_Levels.SetActive(true);      //Включаем окно следующих уровней
            }
            else if (IsRecords)
            {
                IsRecords = false;
                this.gameObject.SetActive(false);  //Убираем это окно
                Canvas_Records.SetActive(true); //Включаем окно подробнее рекордов
            }

        }
    }
    /// <summary>
    /// 1 is Play, 2 is Exit and 3 is Records; any other value does nothing. Toggling means a second
    /// click before the switch stops the slide where it is.
    /// </summary>
    public void Click(int n)
    {
        switch(n)
        {
            case 1:
                {
                    IsClickOnStart = !IsClickOnStart;
                    // Every Play click resets the shared health count to 3.
                    Help_Script.Cnt_Hp = 3;
                    break;
                }
            case 2:
                {
                    Application.Quit();
                    break;
                }
            case 3:
                {
                    IsRecords = !IsRecords;
                    break;
                }
        }

    }

}
