using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the level's progress steps on the progress bar and shows the level-complete panel when
/// all prog_size steps are done.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public int prog_size;
    public Image progressfill;
    public Text percentagetext;
    public GameObject levelcomplete;
    int progress;

    void Awake()
    {
        instance = this;
    }

    public void Percentage()
    {
        progress++;
        progressfill.fillAmount = (float)progress / prog_size;
        // Whole percent, rounded down, so 100% shows only when every step is done.
        percentagetext.text = progress * 100 / prog_size + "%";
        if (progress >= prog_size)
        {
            levelcomplete.SetActive(true);
        }
    }
}
