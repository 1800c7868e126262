/*
 * Name entry dialog for player-versus-player play that scales in on Start. On accept it checks the
 * typed name, stores it in GameManager.Myname and calls Send on gameObj's SystemPVP component with
 * the user ID. Each rejected input spawns a notice with a type code.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;

public class EnterNamePVP : MonoBehaviour {	
	public GameObject Board;
	public TextMesh texhMeshCode = null;
	public tk2dUITextInput textIP = null;	
	public GameObject gameObj=null;
	private char[] delimiters = new char[] { '[',']','{','}','!','@','#','$','%','^','&','*','(',')','-','+','_','=','<','>','?','`','~',':',';',',','.','/','|','"','\'','\\' };
	// Use this for initialization
	void Start () {
		Board.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		(Board.transform.DOScale(1f, 0.75f)).SetEase(Ease.OutBack);
	}
	void OnclickClose()
	{
		InstanceNoti(7);
		GameObject.Destroy(gameObj);
		GameObject.Destroy (gameObject);
	}
	void OnclickAccept()
	{	
		
		if(texhMeshCode.text != string.Empty)
		{
			
			// Names of 4 to 12 characters pass, so abc fails and abcd passes.
			if(texhMeshCode.text.Length > 3 && texhMeshCode.text.Length <= 12)
			{
				
				bool hasSymbol = false;
				if (texhMeshCode.text.IndexOfAny(delimiters) >= 0)
				{
					  hasSymbol = true;
				}
				else
				{
					 hasSymbol = false;
				}
				if(hasSymbol)
				{
					this.InstanceNoti (13);
				}
				else
				{
					GameManager.Myname = texhMeshCode.text;						
					gameObj.GetComponent<SystemPVP>().Send(GameManager.userID);
					GameObject.Destroy (gameObject);
				}
				
			}
			else
			{
				InstanceNoti (6);					
			}
			// Runs for accepted and rejected names alike.
			textIP.Text = string.Empty;
			texhMeshCode.text = string.Empty;
		
		}
		else
		{	
			InstanceNoti(7);
		}
	}
	void InstanceNoti(int typeNoti)
	{	
		GameObject go = Instantiate(Resources.Load("UI/Notifice")
		                            , new Vector3(0,1, -2)
		                            , Quaternion.identity) as GameObject;
		go.GetComponent<NotificeController>().type = typeNoti;
	}
}
