/*
 * Signs a player in through Facebook or the platform social service, then syncs game progress with
 * a remote save store keyed by that player's ID. On a successful login the ID becomes _myFile, and
 * GetDataSequence fetches the list of file names on the server. If the ID is among them,
 * LoadSequence pulls every saved field into GameManager and DataController before the LoadingShop
 * scene opens; otherwise the scene opens at once. SaveSequence pushes the same fields back under
 * the same tags. Each download tries the primary endpoint and, on error, a fallback endpoint,
 * while uploads only log failures; all transfers are coroutines chained with yield return, so each
 * request finishes before the next starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Must sit on an active GameObject because every transfer is started with StartCoroutine on this
/// component; _btnUser and _loadingLogin are shown alternately so that either the login button or
/// the loading indicator is visible.
/// </summary>
public class DemonSave : MonoBehaviour
{
    /// <summary>
    /// Set true only by a successful Facebook login and reset to false on any login or file-list
    /// failure; being static, it is shared by every instance and survives scene loads.
    /// </summary>
    public static bool isLogin = false;
    /// <summary>
    /// The signed-in player's ID, used as the server file name in every request URL and as the
    /// local file name in DownloadIntData; it stays "Default" until a login succeeds, so transfers
    /// started before then address a file of that name.
    /// </summary>
    public static string _myFile = "Default";
    /// <summary>
    /// Filled only by GetFilesName's callback; an array stored by an earlier successful run stays
    /// here, so the null check in GetDataSequence only catches the case where no list has ever been
    /// received on this component.
    /// </summary>
    private string[] FileNameServer;
    public GameObject _btnUser;
    public GameObject _loadingLogin;
    /// <summary>
    /// Starts the Facebook login with three read permissions; the SDK later calls AuthCallback,
    /// which carries the rest of the flow.
    /// </summary>
    public void CheckData()
    {
        List<string> permissions=new List<string>();
        permissions.Add("public_profile");
        permissions.Add("email");
        permissions.Add("user_friends");
        FB.LogInWithReadPermissions(permissions, AuthCallback);
    }
    /// <summary>
    /// Signs in through Unity's Social API instead of Facebook; a successful result follows the
    /// same route as AuthCallback into GetDataSequence.
    /// </summary>
    public void CheckDataGG()
    {
        // The lambda runs when the social service reports the outcome, which may be after this
        // method has returned.
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                // The social user ID takes the place of the Facebook ID as the save file name;
                // _typeLogin 1 marks this route, while AuthCallback stores 0.
                _myFile = Social.localUser.id;
                GameManager.userID = _myFile;
                GameManager.isLogin = 1;
                GameManager._typeLogin = 1;
                _btnUser.SetActive(false);
                // The button stays hidden and the loading indicator visible until GetDataSequence
                // either fails, which restores the button, or a scene load replaces them.
                _loadingLogin.SetActive(true);
                StartCoroutine(GetDataSequence());
            }
            else
            {
                new MobileNativeMessage("Login Fail", "Please check your connection and try again!");
                isLogin = false;
                GameManager.isLogin = 0;
                _btnUser.SetActive(true);
            }
        });
    }
    /// <summary>
    /// Facebook login callback; it tests FB.IsLoggedIn rather than fields of result, so any outcome
    /// that leaves no active session lands in the else branch.
    /// </summary>
    private void AuthCallback (ILoginResult result) 
    {
        if (FB.IsLoggedIn) {
            isLogin = true;
            AccessToken aToken = AccessToken.CurrentAccessToken;
            // The Facebook user ID becomes the file name for every later upload and download made
            // by this component.
            _myFile = aToken.UserId;
            GameManager.userID = _myFile;
            GameManager.isLogin = 1;
            GameManager._typeLogin = 0;
            _btnUser.SetActive(false);
            _loadingLogin.SetActive(true);
            StartCoroutine(GetDataSequence());
        }
        else
        {
            new MobileNativeMessage("Login Fail", "Please login to sync other devices");
            isLogin = false;
            GameManager.isLogin = 0;
            _btnUser.SetActive(true);
        }
    }
    /// <summary>
    /// Starts LoadSequence and returns at once; callers cannot wait on it, and completion shows
    /// only as the LoadingShop scene load at its end.
    /// </summary>
    public void LoadData()
    {
        StartCoroutine(LoadSequence());
    }
    /// <summary>
    /// Starts SaveSequence and returns at once; calling it twice runs two upload sequences
    /// interleaved against the same server file.
    /// </summary>
    public void SaveData()
    {
        StartCoroutine(SaveSequence());
    }
    /// <summary>
    /// Decides after login whether the player already has a server file: a known player goes
    /// through LoadData, a new one goes straight to LoadingShop with local data unchanged.
    /// </summary>
    private IEnumerator GetDataSequence()
    {
        // Waits for the file list; if both the primary and fallback requests fail, the callback
        // never runs and FileNameServer keeps whatever it held before.
        yield return StartCoroutine(GetFilesName( (string[] a) => { FileNameServer = a; } ));
        if (FileNameServer == null)
        {
            // A file-list failure after a successful login undoes the login flags and restores the
            // button so the player can try again.
            new MobileNativeMessage("Login Fail", "Please check your connection and try again!");
            isLogin = false;
            GameManager.isLogin = 0;
            _loadingLogin.SetActive(false);
            _btnUser.SetActive(true);
            yield break;
        }
        bool isLoad = false;
        // Ordinal, case-sensitive match of the player ID against each server file name; with names
        // {"123","456"} and _myFile "456", isLoad becomes true at i = 1 and the loop stops.
        for (int i = 0; i < FileNameServer.Length; i++)
        {
            if (FileNameServer[i] == _myFile)
            {
                isLoad = true;
                break;
            }
        }
        // LoadData opens LoadingShop itself when its downloads finish, so this method loads the
        // scene only for the new-player branch.
        if (isLoad)
        {
            LoadData();
        }
        else
        {
            new MobileNativeMessage("Login Successful", "You have logged in sucessfully!");
            SceneManager.LoadScene("LoadingShop");
        }
    }

    /// <summary>
    /// Reads the server's level and experience first and overwrites local progress only when the
    /// server copy is further along.
    /// </summary>
    IEnumerator LoadSequence()
    {
        // Both stay 0 when their download fails on both endpoints, since the callback is then
        // never invoked.
        int exp=0;
        int lvPlayer=0;
        yield return StartCoroutine(DownloadIntData((int a) => { exp = a; } ,"expPlayer"));
        yield return StartCoroutine(DownloadIntData((int a) => { lvPlayer =a; } ,"lvPlayer"));
        // Server data wins only when its level is higher, or equal with strictly more experience.
        // With local level 5 and exp 40: server level 6 takes the else branch and loads
        // everything; level 5 with exp 60 loads everything here; level 5 with exp 40, or level 4,
        // loads nothing and the scene opens with local data.
        if (lvPlayer <= GameManager.lvPlayer)
        {
            if (lvPlayer == GameManager.lvPlayer && exp > GameManager.expPlayer)
            {
                yield return StartCoroutine(DownloadIntData((int a) => { GameManager.idWeapon = a; } ,"idWeapon"));
                yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.indexItem = a; } ,"indexItem"));
                yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.wear = a; } ,"wear"));
                // The old list is cleared before the reference is replaced, so any other code
                // still holding the previous ItemBags object sees it emptied; if both endpoints
                // fail, the callback does not run and the old list stays as it was.
                yield return StartCoroutine(DownloadItemData((List<ItemController> a) => { DataController.ItemBags.Clear(); DataController.ItemBags = a; } ,"ItemBags"));
                // Jewel data is applied inside DownloadJewelData itself rather than through a
                // callback.
                yield return StartCoroutine(DownloadJewelData("JewelBags"));
                yield return StartCoroutine(DownloadItemData((List<ItemController> a) => { DataController.ItemRefresh.Clear(); DataController.ItemRefresh = a; } ,"ItemRefresh"));
                yield return StartCoroutine(DownloadIntData((int a) => { GameManager.InstanceItem = a; } ,"InstanceItem"));
                yield return StartCoroutine(DownloadIntData((int a) => { GameManager.JewelStart = a; } ,"JewelStart"));
                // Set to 10 whenever server data is loaded, independent of anything stored on the
                // server.
                GameManager.Tutorial = 10;
                yield return StartCoroutine(DownloadIntData((int a) => { GameManager.typeWeapon = a; } ,"typeWeapon"));
                // expPlayer and lvPlayer are fetched again here, after the comparison, and this
                // time written into GameManager.
                yield return StartCoroutine(DownloadIntData((int a) => { GameManager.expPlayer = a; } ,"expPlayer"));
                yield return StartCoroutine(DownloadIntData((int a) => { GameManager.lvPlayer = a; } ,"lvPlayer"));
                yield return StartCoroutine(DownloadIntData((int a) => { GameManager.CountList = a; } ,"CountList"));
                yield return StartCoroutine(DownloadIntData((int a) => { GameManager.CountListJewels = a; } ,"CountListJewels"));
                yield return StartCoroutine(DownloadIntData((int a) => { GameManager.colorWeapon = a; } ,"colorWeapon"));
                yield return StartCoroutine(DownloadIntData((int a) => { GameManager.key_stage = a; } ,"key_stage"));
                yield return StartCoroutine(DownloadIntData((int a) => { GameManager.checkItemRefresh = a; } ,"checkItemRefresh"));
                yield return StartCoroutine(DownloadIntData((int a) => { GameManager.totalCoin = a; } ,"totalCoin"));
                yield return StartCoroutine(DownloadIntData((int a) => { GameManager.totalGem = a; } ,"totalGem"));
                yield return StartCoroutine(DownloadIntData((int a) => { GameManager.CoinMission = a; } ,"CoinMission"));
                yield return StartCoroutine(DownloadIntData((int a) => { GameManager.TimeRefreshItem = a; } ,"TimeRefreshItem"));
                yield return StartCoroutine(DownloadIntData((int a) => { GameManager._saveDay = a; } ,"_saveDay"));
                yield return StartCoroutine(DownloadIntData((int a) => { GameManager.DayRefreshItem = a; } ,"DayRefreshItem"));
                yield return StartCoroutine(DownloadIntData((int a) => { GameManager.TimeDailyStart = a; } ,"TimeDailyStart"));
                yield return StartCoroutine(DownloadIntData((int a) => { GameManager.InstanceItem = a; } ,"InstanceItem"));
                yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.IndexType = a; } ,"IndexType"));
                yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.idBonusMap = a; } ,"idBonusMap"));
                yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.MaxClip = a; } ,"MaxClip"));
                yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.receive = a; } ,"receive"));
                yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.MaxClipDaily = a; } ,"MaxClipDaily"));
                yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.receiveDaily = a; } ,"receiveDaily"));
                // The tag string, not the field name, is the server key: this field is stored
                // under "BonusDailyReward", and SaveSequence has to use the same string for a load
                // to find it.
                yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.BonusDailyRewards = a; } ,"BonusDailyReward"));
                yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.levelPets = a; } ,"levelPets"));
                yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.BonusGiftcode = a; } ,"BonusGiftcode"));

            }
        }
        else
        {
            // Server level is higher than local, so the same downloads as in the branch above run
            // unconditionally; the two lists have to be kept in step when a field is added.
            yield return StartCoroutine(DownloadIntData((int a) => { GameManager.idWeapon = a; } ,"idWeapon"));
            yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.indexItem = a; } ,"indexItem"));
            yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.wear = a; } ,"wear"));
            yield return StartCoroutine(DownloadItemData((List<ItemController> a) => { DataController.ItemBags.Clear(); DataController.ItemBags = a; } ,"ItemBags"));
            yield return StartCoroutine(DownloadJewelData("JewelBags"));
            yield return StartCoroutine(DownloadItemData((List<ItemController> a) => { DataController.ItemRefresh.Clear(); DataController.ItemRefresh = a; } ,"ItemRefresh"));
            yield return StartCoroutine(DownloadIntData((int a) => { GameManager.InstanceItem = a; } ,"InstanceItem"));
            yield return StartCoroutine(DownloadIntData((int a) => { GameManager.JewelStart = a; } ,"JewelStart"));
            GameManager.Tutorial = 10;
            yield return StartCoroutine(DownloadIntData((int a) => { GameManager.typeWeapon = a; } ,"typeWeapon"));
            yield return StartCoroutine(DownloadIntData((int a) => { GameManager.expPlayer = a; } ,"expPlayer"));
            yield return StartCoroutine(DownloadIntData((int a) => { GameManager.lvPlayer = a; } ,"lvPlayer"));
            yield return StartCoroutine(DownloadIntData((int a) => { GameManager.CountList = a; } ,"CountList"));
            yield return StartCoroutine(DownloadIntData((int a) => { GameManager.CountListJewels = a; } ,"CountListJewels"));
            yield return StartCoroutine(DownloadIntData((int a) => { GameManager.colorWeapon = a; } ,"colorWeapon"));
            yield return StartCoroutine(DownloadIntData((int a) => { GameManager.key_stage = a; } ,"key_stage"));
            yield return StartCoroutine(DownloadIntData((int a) => { GameManager.checkItemRefresh = a; } ,"checkItemRefresh"));
            yield return StartCoroutine(DownloadIntData((int a) => { GameManager.totalCoin = a; } ,"totalCoin"));
            yield return StartCoroutine(DownloadIntData((int a) => { GameManager.totalGem = a; } ,"totalGem"));
            yield return StartCoroutine(DownloadIntData((int a) => { GameManager.CoinMission = a; } ,"CoinMission"));
            yield return StartCoroutine(DownloadIntData((int a) => { GameManager.TimeRefreshItem = a; } ,"TimeRefreshItem"));
            yield return StartCoroutine(DownloadIntData((int a) => { GameManager._saveDay = a; } ,"_saveDay"));
            yield return StartCoroutine(DownloadIntData((int a) => { GameManager.DayRefreshItem = a; } ,"DayRefreshItem"));
            yield return StartCoroutine(DownloadIntData((int a) => { GameManager.TimeDailyStart = a; } ,"TimeDailyStart"));
            yield return StartCoroutine(DownloadIntData((int a) => { GameManager.InstanceItem = a; } ,"InstanceItem"));
            yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.IndexType = a; } ,"IndexType"));
            yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.idBonusMap = a; } ,"idBonusMap"));
            yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.MaxClip = a; } ,"MaxClip"));
            yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.receive = a; } ,"receive"));
            yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.MaxClipDaily = a; } ,"MaxClipDaily"));
            yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.receiveDaily = a; } ,"receiveDaily"));
            yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.BonusDailyRewards = a; } ,"BonusDailyReward"));
            yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.levelPets = a; } ,"levelPets"));
            yield return StartCoroutine(DownloadArayIntData((int[] a) => { GameManager.BonusGiftcode = a; } ,"BonusGiftcode"));
        }
        // Reached on every path through LoadSequence, including when nothing was downloaded, so a
        // load always ends in the LoadingShop scene.
        SceneManager.LoadScene("LoadingShop");
    }

    /// <summary>
    /// Uploads each field in turn under the tags LoadSequence reads; a failed upload is logged and
    /// the sequence carries on, so the server file can end up holding a mix of new and earlier
    /// values.
    /// </summary>
    IEnumerator SaveSequence()
    {
        // The upload order differs from the download order in LoadSequence; this is harmless
        // because each value is stored and read back by its own tag.
        yield return StartCoroutine(UploadArrayIntData(GameManager.indexItem,"indexItem"));
        yield return StartCoroutine(UploadArrayIntData(GameManager.wear,"wear"));
        yield return StartCoroutine(UploadItemData(DataController.ItemBags,"ItemBags"));
        yield return StartCoroutine(UploadJewelData(DataController.JewelBags,"JewelBags"));
        yield return StartCoroutine(UploadIntData(GameManager.InstanceItem,"InstanceItem"));
        yield return StartCoroutine(UploadIntData(GameManager.JewelStart,"JewelStart"));
        yield return StartCoroutine(UploadIntData(GameManager.idWeapon,"idWeapon"));
        yield return StartCoroutine(UploadIntData(GameManager.typeWeapon,"typeWeapon"));
        yield return StartCoroutine(UploadIntData(GameManager.expPlayer,"expPlayer"));
        yield return StartCoroutine(UploadIntData(GameManager.lvPlayer,"lvPlayer"));
        yield return StartCoroutine(UploadIntData(GameManager.CountList,"CountList"));
        yield return StartCoroutine(UploadIntData(GameManager.CountListJewels,"CountListJewels"));
        yield return StartCoroutine(UploadIntData(GameManager.colorWeapon,"colorWeapon"));
        yield return StartCoroutine(UploadIntData(GameManager.key_stage,"key_stage"));
        yield return StartCoroutine(UploadIntData(GameManager.checkItemRefresh,"checkItemRefresh"));
        yield return StartCoroutine(UploadIntData(GameManager.totalCoin,"totalCoin"));
        yield return StartCoroutine(UploadIntData(GameManager.totalGem,"totalGem"));
        yield return StartCoroutine(UploadIntData(GameManager.CoinMission,"CoinMission"));
        yield return StartCoroutine(UploadIntData(GameManager.TimeRefreshItem,"TimeRefreshItem"));
        yield return StartCoroutine(UploadIntData(GameManager._saveDay,"_saveDay"));
        yield return StartCoroutine(UploadIntData(GameManager.DayRefreshItem,"DayRefreshItem"));
        yield return StartCoroutine(UploadIntData(GameManager.TimeDailyStart,"TimeDailyStart"));
        yield return StartCoroutine(UploadIntData(GameManager.InstanceItem,"InstanceItem"));
        yield return StartCoroutine(UploadArrayIntData(GameManager.IndexType,"IndexType"));
        yield return StartCoroutine(UploadArrayIntData(GameManager.idBonusMap,"idBonusMap"));
        yield return StartCoroutine(UploadArrayIntData(GameManager.MaxClip,"MaxClip"));
        yield return StartCoroutine(UploadArrayIntData(GameManager.receive,"receive"));
        yield return StartCoroutine(UploadArrayIntData(GameManager.MaxClipDaily,"MaxClipDaily"));
        yield return StartCoroutine(UploadArrayIntData(GameManager.receiveDaily,"receiveDaily"));
        yield return StartCoroutine(UploadArrayIntData(GameManager.BonusDailyRewards,"BonusDailyReward"));
        yield return StartCoroutine(UploadArrayIntData(GameManager.BonusGiftcode,"BonusGiftcode"));
        yield return StartCoroutine(UploadArrayIntData(GameManager.levelPets,"levelPets"));
        yield return StartCoroutine(UploadItemData(DataController.ItemRefresh,"ItemRefresh"));
        // Written even if some uploads failed, since failures are only logged inside each upload
        // call.
        Debug.Log("Save thanh cong"+GameManager.idWeapon);
    }

    /// <summary>
    /// Builds the request from the endpoint, the player's file name, the account query parameters
    /// and the tag, so each value lands under its own tag inside the player's server file; it waits
    /// for the upload and logs any error without retrying.
    /// </summary>
    public IEnumerator UploadIntData(int data, string tag)
    {
        //tao duong dan upload len server
        string myURL = "http://saves.example/ES2.php";
        myURL = myURL + "?webfilename=" + _myFile + "&webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD";

        //khoi tao doi tuong ES2Web
        ES2Web web = new ES2Web(myURL + "&tag=" + tag);

        // Upload du lieu vao file web va cho lenh chay xong
        yield return StartCoroutine(web.Upload(data));

        //kiem tra loi
        if (web.isError)
        {
            // The caller is not told of the failure, so SaveSequence moves on to the next field.
            Debug.Log(web.errorCode + ":" + web.error);
        }
    }


    /// <summary>
    /// Downloads the tagged value from the player's file on the primary endpoint; on error it
    /// passes the same callback and tag to DownloadIntDataOld, so the callback runs at most once,
    /// and not at all if both endpoints fail.
    /// </summary>
    public IEnumerator DownloadIntData(Action<int> callback, string tag)
    {
        //tao duong dan upload len server
        string myURL = "http://saves.example/ES2.php";
        myURL = myURL + "?webfilename=" + _myFile + "&webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD";

        //khoi tao doi tuong ES2Web
        ES2Web web = new ES2Web(myURL + "&tag=" + tag);

        // Download du lieu vao file web
        yield return StartCoroutine(web.Download());

        //kiem tra loi
        if (web.isError)
        {
            yield return StartCoroutine(DownloadIntDataOld(callback, tag));
        }
        else
        {
            // Only the int path writes the downloaded data to a local file named after the player
            // before reading the value; the array, list and jewel paths read straight from the web
            // object.
            web.SaveToFile(_myFile);
            int data = web.Load<int>(tag);
            callback(data);
        }
    }
    /// <summary>
    /// Fallback for DownloadIntData using its own endpoint and account parameters; as the last
    /// attempt, an error here is logged and the callback skipped, leaving the target field
    /// untouched.
    /// </summary>
    public IEnumerator DownloadIntDataOld(Action<int> callback, string tag)
    {
        //tao duong dan upload len server
        string myURL = "http://saves-old.example/ES2.php";
        myURL = myURL + "?webfilename=" + _myFile + "&webusername=YOUR_OLD_WEB_USERNAME&webpassword=YOUR_OLD_WEB_PASSWORD";

        //khoi tao doi tuong ES2Web
        ES2Web web = new ES2Web(myURL + "&tag=" + tag);

        // Download du lieu vao file web
        yield return StartCoroutine(web.Download());

        //kiem tra loi
        if (web.isError)
        {
            Debug.Log(web.errorCode + ":" + web.error);
        }
        else
        {
            web.SaveToFile(_myFile);
            int data = web.Load<int>(tag);
            callback(data);
        }
    }
    /// <summary>
    /// Same request shape as UploadIntData but sends an int array; a failure is logged and not
    /// tried against the fallback endpoint.
    /// </summary>
    public IEnumerator UploadArrayIntData(int[] data, string tag)
    {
        //tao duong dan upload len server
        string myURL = "http://saves.example/ES2.php";
        myURL = myURL + "?webfilename=" + _myFile + "&webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD";

        //khoi tao doi tuong ES2Web
        ES2Web web = new ES2Web(myURL + "&tag=" + tag);

        // Upload du lieu vao file web va cho lenh chay xong
        yield return StartCoroutine(web.Upload(data));

        //kiem tra loi
        if (web.isError)
        {
            Debug.Log(web.errorCode + ":" + web.error);
        }
    }
    /// <summary>
    /// The callback assigns the loaded array to the GameManager field rather than copying into the
    /// existing one, so the field's length follows what was saved, not the length it had before.
    /// </summary>
    public IEnumerator DownloadArayIntData(Action<int[]> callback, string tag)
    {
        //tao duong dan upload len server
        string myURL = "http://saves.example/ES2.php";
        myURL = myURL + "?webfilename=" + _myFile + "&webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD";

        //khoi tao doi tuong ES2Web
        ES2Web web = new ES2Web(myURL + "&tag=" + tag);

        // Download du lieu vao file web
        yield return StartCoroutine(web.Download());

        //kiem tra loi
        if (web.isError)
        {
            yield return StartCoroutine(DownloadArayIntDataOLD(callback, tag));
        }
        else
        {
            callback(web.LoadArray<int>(tag));
        }
    }
    /// <summary>
    /// Last attempt for arrays; on error the callback is skipped and the previous array stays in
    /// place.
    /// </summary>
    public IEnumerator DownloadArayIntDataOLD(Action<int[]> callback, string tag)
    {
        //tao duong dan upload len server
        string myURL = "http://saves-old.example/ES2.php";
        myURL = myURL + "?webfilename=" + _myFile + "&webusername=YOUR_OLD_WEB_USERNAME&webpassword=YOUR_OLD_WEB_PASSWORD";

        //khoi tao doi tuong ES2Web
        ES2Web web = new ES2Web(myURL + "&tag=" + tag);

        // Download du lieu vao file web
        yield return StartCoroutine(web.Download());

        //kiem tra loi
        if (web.isError)
        {
            Debug.Log(web.errorCode + ":" + web.error);
        }
        else
        {
            callback(web.LoadArray<int>(tag));
        }
    }

    //Upload va Down loadItemBag
    public IEnumerator UploadItemData(List<ItemController> _itemBag, string tag)
    {
        //tao duong dan upload len server
        string myURL = "http://saves.example/ES2.php";
        // The whole ItemController list is sent under one tag, and LoadSequence reads it back with
        // LoadList under that same tag, so the element type has to be one ES2Web can write and
        // read.
        myURL = myURL + "?webfilename=" + _myFile + "&webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD";

        //khoi tao doi tuong ES2Web
        ES2Web web = new ES2Web(myURL + "&tag=" + tag);

        // Upload du lieu vao file web va cho lenh chay xong
        yield return StartCoroutine(web.Upload(_itemBag));

        //kiem tra loi
        if (web.isError)
        {
            Debug.Log(web.errorCode + ":" + web.error);
        }
    }
    /// <summary>
    /// Mirrors DownloadArayIntData for item lists: primary endpoint first, then DownloadItemDataOLD
    /// on error, with the loaded list handed to the caller's callback.
    /// </summary>
    public IEnumerator DownloadItemData(Action<List<ItemController>> callback, string tag)
    {
        //tao duong dan upload len server
        string myURL = "http://saves.example/ES2.php";
        myURL = myURL + "?webfilename=" + _myFile + "&webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD";

        //khoi tao doi tuong ES2Web
        ES2Web web = new ES2Web(myURL + "&tag=" + tag);

        // Download du lieu vao file web
        yield return StartCoroutine(web.Download());

        //kiem tra loi
        if (web.isError)
        {
            yield return StartCoroutine(DownloadItemDataOLD(callback, tag));
        }
        else
        {
            callback(web.LoadList<ItemController>(tag));
        }
    }
    /// <summary>
    /// Fallback for item lists; if this request fails too, the caller's list is neither cleared nor
    /// replaced.
    /// </summary>
    public IEnumerator DownloadItemDataOLD(Action<List<ItemController>> callback, string tag)
    {
        //tao duong dan upload len server
        string myURL = "http://saves-old.example/ES2.php";
        myURL = myURL + "?webfilename=" + _myFile + "&webusername=YOUR_OLD_WEB_USERNAME&webpassword=YOUR_OLD_WEB_PASSWORD";

        //khoi tao doi tuong ES2Web
        ES2Web web = new ES2Web(myURL + "&tag=" + tag);

        // Download du lieu vao file web
        yield return StartCoroutine(web.Download());

        //kiem tra loi
        if (web.isError)
        {
            Debug.Log(web.errorCode + ":" + web.error);
        }
        else
        {
            callback(web.LoadList<ItemController>(tag));
        }
    }
    //up load jewel
    public IEnumerator UploadJewelData(List<InfoJewel> _jewelBag, string tag)
    {
        //tao duong dan upload len server
        string myURL = "http://saves.example/ES2.php";
        // SaveSequence passes DataController.JewelBags with the tag "JewelBags", which is the tag
        // LoadSequence reads back.
        myURL = myURL + "?webfilename=" + _myFile + "&webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD";

        //khoi tao doi tuong ES2Web
        ES2Web web = new ES2Web(myURL + "&tag=" + tag);

        // Upload du lieu vao file web va cho lenh chay xong
        yield return StartCoroutine(web.Upload(_jewelBag));

        //kiem tra loi
        if (web.isError)
        {
            Debug.Log(web.errorCode + ":" + web.error);
        }
    }

    /// <summary>
    /// Unlike the other downloads this takes no callback and writes DataController.JewelBags
    /// directly after clearing the previous list object; if both endpoints fail, the existing
    /// jewels are left untouched.
    /// </summary>
    public IEnumerator DownloadJewelData(string tag)
    {
        //tao duong dan upload len server
        string myURL = "http://saves.example/ES2.php";
        myURL = myURL + "?webfilename=" + _myFile + "&webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD";

        //khoi tao doi tuong ES2Web
        ES2Web web = new ES2Web(myURL + "&tag=" + tag);

        // Download du lieu vao file web
        yield return StartCoroutine(web.Download());

        //kiem tra loi
        if (web.isError)
        {
            yield return StartCoroutine(DownloadJewelDataOLD(tag));
        }
        else
        {
            DataController.JewelBags.Clear();
            DataController.JewelBags = web.LoadList<InfoJewel>(tag);
        }
    }
    /// <summary>
    /// Fallback endpoint with the same direct write to DataController.JewelBags as the primary
    /// path.
    /// </summary>
    public IEnumerator DownloadJewelDataOLD(string tag)
    {
        //tao duong dan upload len server
        string myURL = "http://saves-old.example/ES2.php";
        myURL = myURL + "?webfilename=" + _myFile + "&webusername=YOUR_OLD_WEB_USERNAME&webpassword=YOUR_OLD_WEB_PASSWORD";

        //khoi tao doi tuong ES2Web
        ES2Web web = new ES2Web(myURL + "&tag=" + tag);

        // Download du lieu vao file web
        yield return StartCoroutine(web.Download());

        //kiem tra loi
        if (web.isError)
        {
            Debug.Log(web.errorCode + ":" + web.error);
        }
        else
        {
            DataController.JewelBags.Clear();
            DataController.JewelBags = web.LoadList<InfoJewel>(tag);
        }
    }
    //Get name files from server
    public IEnumerator GetFilesName(Action<string[]> callback)
    {
        //tao duong dan upload len server
        string myURL = "http://saves.example/ES2.php";
        // The request carries no file name or tag, because it asks for the names of all files
        // stored under the account rather than data from one file.
        myURL += "?webusername=YOUR_WEB_USERNAME&webpassword=YOUR_WEB_PASSWORD";

        //khoi tao doi tuong ES2Web
        ES2Web web = new ES2Web(myURL);

        // Download du lieu vao file web va cho no chay xong
        yield return StartCoroutine(web.DownloadFilenames());

        // On error the fallback endpoint's list is tried; GetDataSequence sees the outcome only
        // through FileNameServer.
        if (web.isError)
        {
            yield return StartCoroutine(GetFilesNameOLD(callback));
        }
        else
        {
            callback(web.GetFilenames());
        }
    }
    /// <summary>
    /// If this request also fails, the callback never runs, which GetDataSequence treats as a login
    /// failure when FileNameServer is still null.
    /// </summary>
    public IEnumerator GetFilesNameOLD(Action<string[]> callback)
    {
        //tao duong dan upload len server
        string myURL = "http://saves-old.example/ES2.php";
        myURL += "?webusername=YOUR_OLD_WEB_USERNAME&webpassword=YOUR_OLD_WEB_PASSWORD";

        //khoi tao doi tuong ES2Web
        ES2Web web = new ES2Web(myURL);

        // Download du lieu vao file web va cho no chay xong
        yield return StartCoroutine(web.DownloadFilenames());

        //kiem tra loi
        if (web.isError)
        {
            Debug.Log(web.errorCode + ":" + web.error);
        }
        else
        {
            callback(web.GetFilenames());
        }
    }
}
