/*
 * Defines a level-select button that saves its number as levelCurrent and loads the scene named
 * Game. SetStars draws the button as locked or as opened with up to three stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{

    public int levelNumber;
    public Text textLevelNumber;
    public Sprite spriteButtonOpened;
    public Sprite spriteButtonLocked;
    public GameObject[] starsOpened ;
    public GameObject[] starsLocked ;

    public void LoadLevel()
    {
        // Resets the time scale, since pausing, winning or losing leaves it at 0.
        Time.timeScale = 1;
        PlayerPrefs.SetInt("levelCurrent", levelNumber);
        Debug.Log("<color=yellow><b>Уровень " + levelNumber + " загружен</b></color>");
        Application.LoadLevel("Game");
    }

    public void SetStars(int n)
    {
        // A value of -1 means locked: the sprite is swapped, all stars are hidden, the button is
        // disabled and the number is cleared.
        if (n == -1)
        {
            GetComponent<Image>().sprite = spriteButtonLocked;
            for (int i = 0; i < 3; i++) { starsOpened[i].SetActive(false); starsLocked[i].SetActive(false); }
            GetComponent<Button>().enabled = false;
            textLevelNumber.text = "";
        }
        else
        {
            GetComponent<Image>().sprite = spriteButtonOpened;
            // Counts from 0 to 3 fill the first n star slots and hide the rest; n = 2 shows opened
            // stars 0 and 1 and hides opened star 2. Each star array needs three entries.
            for (int i = 0; i <= n - 1; i++) { starsLocked[i].SetActive(false); }
            for (int i = 0; i < n; i++) { starsOpened[i].SetActive(true); }
            for (int i = n; i < 3; i++) { starsOpened[i].SetActive(false); }
            textLevelNumber.text = levelNumber.ToString();
        }
    }

}
