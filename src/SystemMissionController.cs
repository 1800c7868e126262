/*
 * Controls the quest panel. It animates the board in, counts finished daily quests and opens the
 * main quest tab by default. Every frame it checks the progress counters in GameManager against
 * fixed thresholds and shows a red marker on each tab that has a reward ready to claim. Switching
 * to the daily tab needs network access; if the cached flag is false, it probes a web page first
 * and shows a notice when the probe fails.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SystemMissionController : MonoBehaviour
{
    public GameObject systemDailyQUest;
    public GameObject SystemMainQuest;
    public GameObject btnDailyOn;
    public GameObject btnDailyOFF;
    public GameObject btnMainOFF;
    public GameObject btnMainOn;
    public GameObject pointRed;
    public GameObject pointRed1;
    public GameObject Notifice;
    int countDailyDone;
    public GameObject Board;
    /// <summary>
    /// Main quest thresholds: one row per quest and five tiers per row. GameManager.receive[i]
    /// tells which tier of quest i is next.
    /// </summary>
    int[][] maxOfMax = new int[][]
    {
        new int[] {100,500,2000,5000,20000},
        new int[]{5,10,15,25,35},
        new int[]{1,10,25,50,100},
        new int[]{5,10,30,60,90},
        new int[]{10,20,50,100,500},
        new int[]{5,20,100,500,1000},
        new int[]{20000,50000,100000,250000,500000},
        new int[]{2,7,30,70,120},
        new int[]{10,50,200,500,1000}
    };
    /// <summary>
    /// Daily quest thresholds, one per daily quest. The last entry is compared with the number of
    /// daily quests already done.
    /// </summary>
    int[] maxOfMaxDaily = new int[]
        {
            3,5,10,2,200,5,5,7

    };
    void OnEnable()
    {
        Board.transform.DOScale(1.0f, 0.75f).SetEase(Ease.OutBack);
        countDailyDone = 0;
        // The loop includes index 7, so the count stored on the previous open is compared with 7
        // before the next line overwrites it.
        for (int i = 0; i < maxOfMaxDaily.Length; i++)
        {
            if (GameManager.MaxClipDaily[i] >= maxOfMaxDaily[i])
            {
                countDailyDone++;
            }
        }
        GameManager.MaxClipDaily[7] = countDailyDone;
        OnclickMainQuest();
    }
    
    void Update()
    {
        bool hasMainReward = false;
        for (int i = 0; i < maxOfMax.Length; i++)
        {
            // A reward is ready when tiers remain and the counter has reached the next tier. For
            // example, receive[0] = 2 and MaxClip[0] = 2500 meets the threshold of 2000, so the
            // marker shows. The receive[i] < 5 check keeps the index inside the row.
            if (GameManager.receive[i] < 5 && GameManager.MaxClip[i] >= maxOfMax[i][GameManager.receive[i]])
            {
                hasMainReward = true;
                break;
            }
        }
        bool hasDailyReward = false;
        for (int i = 0; i < maxOfMaxDaily.Length; i++)
        {
            // receiveDaily[i] == 0 means this daily reward has not been claimed yet.
            if(GameManager.receiveDaily[i] == 0 && GameManager.MaxClipDaily[i] >= maxOfMaxDaily[i])
            {
                hasDailyReward = true;
                break;

            }
        }
        if (hasMainReward)
        {
            pointRed.SetActive(true);
        }
        else
        {
            pointRed.SetActive(false);
        }
        if (hasDailyReward)
        {
            pointRed1.SetActive(true);
        }
        else
        {
            pointRed1.SetActive(false);
        }

    }
    void OnclickClose()
    {
        AudioController.Instance.SoundbuttonAll();
        Destroy(gameObject);
    }
    void OnclickDailyQuest()
    {
        // When a connection is already known, the tab switches at once without probing.
        if(GameManager._hasNetwork)
        {
            AudioController.Instance.SoundbuttonAll();
            btnDailyOn.SetActive(true);
            btnDailyOFF.SetActive(false);
            btnMainOFF.SetActive(true);
            btnMainOn.SetActive(false);
            systemDailyQUest.SetActive(true);
            SystemMainQuest.SetActive(false);
        } else
        {
            try
            {
                // The page is fetched twice. An empty reply, or one without the expected marker
                // text, counts as offline.
                if (CheckMyConnection.GetHtmlFromUri("http://google.com") == string.Empty || !(CheckMyConnection.GetHtmlFromUri("http://google.com").Contains("schema.org/WebPage")))
                {
                    AudioController.Instance.SoundError();
                    GameObject noti = Instantiate(Notifice, new Vector3(0, 0, -2), Quaternion.identity);
                    noti.GetComponent<NotificeController>().type = 2;
                    GameManager._hasNetwork = false;
                    return;
                }
                else
                {
                    // Caching success means later clicks skip the probe.
                    GameManager._hasNetwork = true;
                    AudioController.Instance.SoundbuttonAll();
                    btnDailyOn.SetActive(true);
                    btnDailyOFF.SetActive(false);
                    btnMainOFF.SetActive(true);
                    btnMainOn.SetActive(false);
                    systemDailyQUest.SetActive(true);
                    SystemMainQuest.SetActive(false);
                }
            }
            catch (System.Exception)
            {
                AudioController.Instance.SoundError();
                GameObject noti = Instantiate(Notifice, new Vector3(0, 0, -2), Quaternion.identity);
                noti.GetComponent<NotificeController>().type = 2;
                GameManager._hasNetwork = false;
                return;
            }
        }

        
    }
    void OnclickMainQuest()
    {
        AudioController.Instance.SoundbuttonAll();
        btnDailyOn.SetActive(false);
        btnDailyOFF.SetActive(true);
        btnMainOFF.SetActive(false);
        // This also runs from OnEnable, so opening the panel plays the button sound too.
        btnMainOn.SetActive(true);
        systemDailyQUest.SetActive(false);
        SystemMainQuest.SetActive(true);
    }
}
