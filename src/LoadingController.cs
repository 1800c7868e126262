using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading scenes: "Loading" (nextScene "GamePlay") starts the furthest stage reached;
/// "LoadingShop" (nextScene "Menu") goes back to the shop. The next scene loads after a moment.
/// </summary>
public class LoadingController : MonoBehaviour
{
	public string nextScene;

	void Start()
	{
		if (nextScene == "GamePlay")
		{
			GameManager.stage = GameManager.key_stage;
		}
		Invoke("LoadNextScene", 1f);
	}

	void LoadNextScene()
	{
		SceneManager.LoadScene(nextScene);
	}
}
