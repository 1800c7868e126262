using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The boss fight's controller (tag "InstanceEnemy"): starts the boss of GameManager.stage, shows the
/// bag-full notice for the drops, and when the boss dies gives the stage's experience, opens the
/// next stage, shows this play's drops and goes back to the shop.
/// </summary>
public class InstanceEnemyController : MonoBehaviour
{
	// One boss prefab a boss type, in type order (0..38, as damageEnemy and healthEnemy).
	public GameObject[] Boss;
	// The result panel that shows this play's drops when the stage is won, and a drawing of each.
	public GameObject resultPanel;
	public ItemDropShow itemDropShow;
	public JewelDropShow jewelDropShow;

	void Start()
	{
		GameManager.isWin = false;
		GameManager.AllEnemy.Clear();
		// Plain rule: the boss types come round in turn, one a stage.
		GameObject boss = Instantiate(Boss[(int)GameManager.stage % Boss.Length]);
		boss.GetComponent<BossController>().EnemyKilled += OnEnemyKilled;
		GameManager.AllEnemy.Add(boss);
	}

	public void NotificeFullItem()
	{
		GameObject go = Instantiate(Resources.Load("UI/Notifice"), new Vector3(0, 1, -2), Quaternion.identity) as GameObject;
		go.GetComponent<NotificeController>().type = 0;
	}

	void OnEnemyKilled(object sender, EventArgs e)
	{
		if (!GameManager.isWin)
		{
			return;
		}
		// Plain rule: a stage gives 50 * (stage + 1) experience, raised by BonusExp percent.
		int exp = 50 * ((int)GameManager.stage + 1);
		exp += exp * (int)GameManager.BonusExp / 100;
		GameManager.expPlayer = (int)GameManager.expPlayer + exp;
		// The next level needs lvPlayer * 100 experience; what is over stays. The level stops at
		// the end of arraydamagePlayer, which the stats read by level.
		while ((int)GameManager.expPlayer >= (int)GameManager.lvPlayer * 100 && (int)GameManager.lvPlayer < GameManager.arraydamagePlayer.Length)
		{
			GameManager.expPlayer = (int)GameManager.expPlayer - (int)GameManager.lvPlayer * 100;
			GameManager.lvPlayer++;
		}
		GameManager.MaxClip[1] = (int)GameManager.lvPlayer;
		// Winning the furthest stage opens the next one, up to the last stage of HesoHealth.
		if ((int)GameManager.stage == (int)GameManager.key_stage && (int)GameManager.key_stage < GameManager.HesoHealth.Length - 1)
		{
			GameManager.key_stage++;
			GameManager.MaxClip[3] = (int)GameManager.key_stage;
		}
		StartCoroutine(BackToShop());
	}

	IEnumerator BackToShop()
	{
		// Leaves time for the coins, items and gems to land and be picked up, then shows them.
		yield return new WaitForSeconds(1f);
		ShowDrops();
		yield return new WaitForSeconds(2f);
		SceneManager.LoadScene("LoadingShop");
	}

	void ShowDrops()
	{
		resultPanel.SetActive(true);
		for (int i = 0; i < DataController.ItemDropsInGamePlay.Count; i++)
		{
			ItemDropShow item = Instantiate(itemDropShow, resultPanel.transform.position + new Vector3(i - 2f, -1f, 0), Quaternion.identity);
			item.SetData(DataController.ItemDropsInGamePlay[i]);
		}
		for (int i = 0; i < DataController.JewelDropsInGamePlay.Count; i++)
		{
			JewelDropShow jewel = Instantiate(jewelDropShow, resultPanel.transform.position + new Vector3(i - 2f, -2f, 0), Quaternion.identity);
			jewel.typeOfItem = DataController.JewelDropsInGamePlay[i].typeOfItem;
		}
		DataController.ItemDropsInGamePlay.Clear();
		DataController.JewelDropsInGamePlay.Clear();
	}
}
