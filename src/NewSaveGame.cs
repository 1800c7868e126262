using UnityEngine;

public class NewSaveGame : MonoBehaviour {

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnApplicationPause(bool statusPause)
    {
        // only save if got paused, not when pause ends
        if(statusPause)
            SaveGameController.SaveAllGame();
    }
}
