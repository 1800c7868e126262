using UnityEngine;

/// <summary>
/// The arena screen: _player is the arena player; ShowEmo opens and closes the emotion menu, and
/// ChoiceEmo shows the chosen emotion over the player for a moment.
/// </summary>
public class UIArena : MonoBehaviour
{
	public GameObject _player;
	// The menu's icons.
	public EmotionControll[] emotions;
	// The emotion shown over the player, inactive until one is chosen.
	public tk2dSprite emotionPlayer;
	private bool isShowEmo;

	public void ChoiceEmo(int id)
	{
		emotionPlayer.gameObject.SetActive(true);
		emotionPlayer.SetSprite("emotion" + id);
		CancelInvoke("HideEmotion");
		Invoke("HideEmotion", 2f);
	}

	public void ShowEmo()
	{
		isShowEmo = !isShowEmo;
		for (int i = 0; i < emotions.Length; i++)
		{
			if (isShowEmo)
			{
				emotions[i].ShowEmo();
			}
			else
			{
				emotions[i].HideEmo();
			}
		}
	}

	void HideEmotion()
	{
		emotionPlayer.gameObject.SetActive(false);
	}
}
