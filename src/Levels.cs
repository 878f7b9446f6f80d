/*
 * Shows the Locked sprite when LevelNumber is above the stored unlocked-level count.
 */
using UnityEngine;
using UnityEngine.UI;

public class Levels : MonoBehaviour
{
    public int LevelNumber;
    public Sprite Locked;

    void Start()
    {
        if (PlayerPrefs.GetInt("LevelsUnlocked") < LevelNumber)
            gameObject.GetComponent<Image>().sprite = Locked;
    }
}
