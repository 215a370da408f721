using UnityEngine;
using UnityEngine.UI;

public class MissionStatement : MonoBehaviour
{
    public static MissionStatement instance;
    public GameObject briefingpanel;
    public Text missiontext;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Writes the mission into the briefing and shows it. The briefing stays open.
    /// </summary>
    public void btnOpenBriefingDontAutoclose(string mission)
    {
        missiontext.text = mission;
        briefingpanel.SetActive(true);
    }
}
