/*
 * Keeps the game's state in sync with the server over HTTP, through the shared DataManager
 * singleton. At login a chain of coroutines runs one request at a time: each step POSTs the role
 * id, parses the reply with LitJson, stores it in DataManager and only then starts the next step.
 * The chain fetches the role, shelf items, ranking, tasks, prices, backpack, own ranking, time,
 * weekly and daily updates, debris, race and shichang. Its last step sets isFirstLogon and calls
 * Logon.Init. On quit or pause the Send methods serialize each DataManager collection and append
 * the JSON to the request path.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

public class HTTPDate : MonoSingletion<HTTPDate>
{
    /// <summary>
    /// Cleared by ComeBack each time it gets past its guard; no code here sets it to true.
    /// </summary>
    public bool comeback;
    /// <summary>
    /// Root of every request path. Each endpoint adds a segment to it, and most add the role id or
    /// a JSON string after that.
    /// </summary>
    public static string BaseUrl = "http://203.0.113.10:8080/dog-tribe/";

    /// <summary>
    /// First step of the login chain. The caller supplies the full url, and the body is a JSON
    /// object holding only the account id.
    /// </summary>
    public void PostRole(string url, string accountid)
    {
        JsonData jsonData = new JsonData();
        jsonData["accountid"] = accountid;
        byte[] postBytes = Encoding.Default.GetBytes(jsonData.ToJson());
        StartCoroutine(UnityWebRequestPost(url, postBytes));
    }
    /// <summary>
    /// Coroutine for PostRole. The reply must be one XRole object. On any network or HTTP error the
    /// chain stops here, and CurRole stays as it was.
    /// </summary>
    IEnumerator UnityWebRequestPost(string url, byte[] postBytes)
    {

        UnityWebRequest request = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST);
        request.uploadHandler = new UploadHandlerRaw(postBytes);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        yield return request.SendWebRequest();
        if (request.isNetworkError || request.isHttpError)
        {
            Debug.LogError(request.error);
        }
        else
        {
            
            // Every later step reads CurRole.roleid, so this assignment must come before the chain
            // goes on.
            PureSingleton<DataManager>.instance.CurRole = JsonMapper.ToObject<XRole>(request.downloadHandler.text);
            // Saves a local Player record keyed by the account id the server returned, not by the
            // id that was sent.
            PlayerData.SavePlayerJson(new Player(PureSingleton<DataManager>.instance.CurRole.accountid));
            // The chain runs only while isFirstLogon is false. Once the final step has set it,
            // calling PostRole again refreshes only the role.
            if (!PureSingleton<DataManager>.instance.isFirstLogon)
            {
                MonoSingletion<HTTPDate>.Instance.PostRoleShelf();
            }
        }
    }
    /// <summary>
    /// Requests the role's shelf items. The role id goes both in the path and in the body.
    /// </summary>
    public void PostRoleShelf()
    {
        int id = PureSingleton<DataManager>.instance.CurRole.roleid;
        JsonData jsonData = new JsonData();
        jsonData["id"] = id;
        byte[] postBytes = Encoding.Default.GetBytes(jsonData.ToJson());

        StartCoroutine(UnityWebRequestPostShelf(HTTPDate.BaseUrl + "item/get/" + id, postBytes));
    }
    /// <summary>
    /// Merges the reply into DicItem and then continues to the ranking request.
    /// </summary>
    IEnumerator UnityWebRequestPostShelf(string url, byte[] postBytes)
    {
        UnityWebRequest request = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST);
        request.uploadHandler = new UploadHandlerRaw(postBytes);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        yield return request.SendWebRequest();

        if (request.isNetworkError || request.isHttpError)
        {
            Debug.LogError(request.error);
        }
        else
        {
            List<XItem> xItem = JsonMapper.ToObject<List<XItem>>(request.downloadHandler.text);
            foreach (XItem item in xItem)
            {
                // Items are keyed by pos, and the first item seen for a pos wins. Both a duplicate
                // pos in the reply and an entry already loaded are skipped, not overwritten.
                if (!PureSingleton<DataManager>.instance.DicItem.ContainsKey(item.pos))
                {
                    PureSingleton<DataManager>.instance.DicItem.Add(item.pos, item);
                }
            }
            // Under the same flag check, this continues the chain to the global ranking, which
            // needs no role id.
            if (!PureSingleton<DataManager>.instance.isFirstLogon)
            {
                PostRanking(HTTPDate.BaseUrl + "role/desc");
            }
        }
    }
    /// <summary>
    /// Starts the ranking request. Unlike the other steps, no id goes into the path.
    /// </summary>
    public void PostRanking(string url)
    {
        JsonData jsonData = new JsonData();
        byte[] postBytes = Encoding.Default.GetBytes(jsonData.ToJson());

        StartCoroutine(UnityWebRequestPostRankig(url, postBytes));
    }
    /// <summary>
    /// Replaces DictRanking with the reply as a whole list, not a merge.
    /// </summary>
    IEnumerator UnityWebRequestPostRankig(string url, byte[] postBytes)
    {
        UnityWebRequest request = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        yield return request.SendWebRequest();

        if (request.isNetworkError || request.isHttpError)
        {
            Debug.LogError(request.error);
        }
        else
        {
            List<XRole> ranking = JsonMapper.ToObject<List<XRole>>(request.downloadHandler.text);
            PureSingleton<DataManager>.instance.DictRanking = ranking;
        }
        // This check sits outside the success branch, so the chain reaches the task step even when
        // the ranking request fails.
        if (!PureSingleton<DataManager>.instance.isFirstLogon)
        {
            PostTask(PureSingleton<DataManager>.instance.CurRole.roleid);
        }
    }
    /// <summary>
    /// Requests the role's task list. What happens to the reply depends on whether the login chain
    /// has already finished.
    /// </summary>
    public void PostTask(int RoleID)
    {
        JsonData jsonData = new JsonData();
        jsonData["id"] = RoleID;
        byte[] postBytes = Encoding.Default.GetBytes(jsonData.ToJson());

        StartCoroutine(UnityWebRequestPostTask(HTTPDate.BaseUrl + "task/addList/"+ RoleID, postBytes));
    }
    /// <summary>
    /// Parses the task list. Before login completes it replaces DicTask and continues the chain;
    /// after login it updates only a few entries.
    /// </summary>
    IEnumerator UnityWebRequestPostTask(string url, byte[] postBytes)
    {

        UnityWebRequest request = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST);
        request.uploadHandler = new UploadHandlerRaw(postBytes);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        yield return request.SendWebRequest();

        if (request.isNetworkError || request.isHttpError)
        {
            Debug.LogError(request.error);
        }
        else
        {
            List<XTask> tasks = JsonMapper.ToObject<List<XTask>>(request.downloadHandler.text);
            Dictionary<int, XTask> lstTask = new Dictionary<int, XTask>();
            // Once the chain has finished, this branch writes no new dictionary and starts no
            // further request.
            if (PureSingleton<DataManager>.instance.isFirstLogon)
            {
                for (int i = 0; i < tasks.Count; i++)
                {
                    // Indices 0 through 10 are written, so at most 11 tasks are taken. For
                    // example, a reply of 15 tasks updates DicTask for the first 11 and ignores
                    // the last 4. Any task id not among those 11 keeps its old entry.
                    if (i <= 10)
                    {
                        PureSingleton<DataManager>.instance.DicTask[tasks[i].taskid] = tasks[i];
                    }
                }

            }
            else
            {
                // Task ids in the reply must be unique. Dictionary.Add throws on a repeated key,
                // which would stop the coroutine before DicTask is replaced and before the chain
                // continues.
                foreach (XTask task in tasks)
                {
                    lstTask.Add(task.taskid, task);
                }
                PureSingleton<DataManager>.instance.DicTask = lstTask;

                // The price step is reached only through this branch, so it never runs after login
                // has completed.
                PostPhotoPrice(PureSingleton<DataManager>.instance.CurRole.roleid);
            }
 
        }
    }
    /// <summary>
    /// Requests the role's price table. The role id goes both in the path and in the body.
    /// </summary>
    public void PostPhotoPrice(int RoleID)
    {
        JsonData jsonData = new JsonData();
        jsonData["id"] = RoleID;
        byte[] postBytes = Encoding.Default.GetBytes(jsonData.ToJson());

        StartCoroutine(UnityWebRequestPostPhotoPrice(HTTPDate.BaseUrl + "price/get/" + RoleID, postBytes));
    }
    IEnumerator UnityWebRequestPostPhotoPrice(string url, byte[] postBytes)
    {

        UnityWebRequest request = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST);
        request.uploadHandler = new UploadHandlerRaw(postBytes);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        yield return request.SendWebRequest();

        if (request.isNetworkError || request.isHttpError)
        {
            Debug.LogError(request.error);
        }
        else
        {
            List<XPrice> prices = JsonMapper.ToObject<List<XPrice>>(request.downloadHandler.text);
            // A null reply skips the merge but still continues to the backpack step below.
            if (prices != null)
            {
                foreach (XPrice price in prices)
                {
                    // Prices are keyed by grade, and the first entry for a grade is kept. Grades
                    // already in DicPrice are not overwritten.
                    if (!PureSingleton<DataManager>.instance.DicPrice.ContainsKey(price.grade))
                    {
                        PureSingleton<DataManager>.instance.DicPrice.Add(price.grade, price);
                    }
                }
            }
            // There is no isFirstLogon check at this step; it always continues when the request
            // succeeds.
            PostBag(PureSingleton<DataManager>.instance.CurRole.roleid);
        }
    }
    /// <summary>
    /// Requests the role's backpack. The endpoint path is built from the role id.
    /// </summary>
    public void PostBag(int RoleID)
    {
        JsonData jsonData = new JsonData();
        jsonData["id"] = RoleID;
        byte[] postBytes = Encoding.Default.GetBytes(jsonData.ToJson());

        StartCoroutine(UnityWebRequestPostBog(HTTPDate.BaseUrl + "backpack/add/" + RoleID, postBytes));
    }
    IEnumerator UnityWebRequestPostBog(string url, byte[] postBytes)
    {

        UnityWebRequest request = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST);
        request.uploadHandler = new UploadHandlerRaw(postBytes);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        yield return request.SendWebRequest();

        if (request.isNetworkError || request.isHttpError)
        {
            Debug.LogError(request.error);
        }
        else
        {
            List<XItem> items = JsonMapper.ToObject<List<XItem>>(request.downloadHandler.text);
            if (items != null)
            {
                foreach (XItem item in items)
                {
                    // Keyed by cfgid with Add and no presence check. A cfgid repeated in the
                    // reply, or one already in DicProItems from an earlier run, throws and ends
                    // the chain at this step.
                    PureSingleton<DataManager>.instance.DicProItems.Add(item.cfgid, item);
                }
            }
            // Like the price step, this moves on to the own-ranking request whenever the backpack
            // request succeeds, even when the list is null.
            PostSelfRanking(PureSingleton<DataManager>.instance.CurRole.roleid);
        }
    }
    /// <summary>
    /// Requests the role's own ranking, which the server returns as a plain list of integers.
    /// </summary>
    public void PostSelfRanking(int RoleID)
    {
        JsonData jsonData = new JsonData();
        jsonData["id"] = RoleID;
        byte[] postBytes = Encoding.Default.GetBytes(jsonData.ToJson());

        StartCoroutine(UnityWebRequestPostSelfRanking(HTTPDate.BaseUrl + "role/descRoleId/" + RoleID, postBytes));
    }
    IEnumerator UnityWebRequestPostSelfRanking(string url, byte[] postBytes)
    {

        UnityWebRequest request = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST);
        request.uploadHandler = new UploadHandlerRaw(postBytes);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        yield return request.SendWebRequest();

        if (request.isNetworkError || request.isHttpError)
        {
            // Errors at this step go to the DebugLog helper of that singleton rather than to
            // Debug.LogError. The chain stops either way.
            MonoSingletion<VungleAd>.GetInstance().DebugLog(request.error);
        }
        else
        {
            List<int> selfRanking = JsonMapper.ToObject<List<int>>(request.downloadHandler.text);
            // Replaces selfRanking with the reply as it stands; a null reply leaves the field
            // null.
            PureSingleton<DataManager>.instance.selfRanking = selfRanking;
            if (!PureSingleton<DataManager>.instance.isFirstLogon)
            {
                PostSelfTime(PureSingleton<DataManager>.instance.CurRole.roleid);
            }
        }
    }
    /// <summary>
    /// Requests the role's time record. The role id goes both in the path and in the body.
    /// </summary>
    public void PostSelfTime(int RoleID)
    {
        JsonData jsonData = new JsonData();
        jsonData["id"] = RoleID;
        byte[] postBytes = Encoding.Default.GetBytes(jsonData.ToJson());

        StartCoroutine(UnityWebRequestPostSelfTime(HTTPDate.BaseUrl + "time/addList/" + RoleID, postBytes));
    }
    IEnumerator UnityWebRequestPostSelfTime(string url, byte[] postBytes)
    {

        UnityWebRequest request = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST);
        request.uploadHandler = new UploadHandlerRaw(postBytes);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        yield return request.SendWebRequest();

        if (request.isNetworkError || request.isHttpError)
        {
            Debug.LogError(request.error);
        }
        else
        {
            // A null reply keeps the previous xTime but does not stop the chain.
            XTime xTime = JsonMapper.ToObject<XTime>(request.downloadHandler.text);
            if (xTime != null)
            {
                PureSingleton<DataManager>.instance.xTime = xTime;
            }
            if (!PureSingleton<DataManager>.instance.isFirstLogon)
            {
                PostSelfXweekUpdate(PureSingleton<DataManager>.instance.CurRole.roleid);
            }
        }
    }
    /// <summary>
    /// Requests the role's weekly-update record. The role id goes both in the path and in the body.
    /// </summary>
    public void PostSelfXweekUpdate(int RoleID)
    {
        JsonData jsonData = new JsonData();
        jsonData["id"] = RoleID;
        byte[] postBytes = Encoding.Default.GetBytes(jsonData.ToJson());

        StartCoroutine(UnityWebRequestPostSelfXweekUpdate(HTTPDate.BaseUrl + "weekUpdate/addList/" + RoleID, postBytes));
    }
    IEnumerator UnityWebRequestPostSelfXweekUpdate(string url, byte[] postBytes)
    {
        UnityWebRequest request = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST);
        request.uploadHandler = new UploadHandlerRaw(postBytes);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        yield return request.SendWebRequest();

        if (request.isNetworkError || request.isHttpError)
        {
            Debug.LogError(request.error);
        }
        else
        {
            // As with the time step, a null reply leaves xWeekUpdate unchanged and the chain still
            // moves on.
            XWeekUpdate xWeekUpdate = JsonMapper.ToObject<XWeekUpdate>(request.downloadHandler.text);
            if (xWeekUpdate != null)
            {
                PureSingleton<DataManager>.instance.xWeekUpdate = xWeekUpdate;
            }
            if (!PureSingleton<DataManager>.instance.isFirstLogon)
            {
                PostSelfXdayUpdate(PureSingleton<DataManager>.instance.CurRole.roleid);
            }
        }
    }
    /// <summary>
    /// Requests the role's daily-update record. The role id goes both in the path and in the body.
    /// </summary>
    public void PostSelfXdayUpdate(int RoleID)
    {
        JsonData jsonData = new JsonData();
        jsonData["id"] = RoleID;
        byte[] postBytes = Encoding.Default.GetBytes(jsonData.ToJson());

        StartCoroutine(UnityWebRequestPostSelfXdayUpdate(HTTPDate.BaseUrl + "dayUpdate/addList/" + RoleID, postBytes));
    }
    IEnumerator UnityWebRequestPostSelfXdayUpdate(string url, byte[] postBytes)
    {
        UnityWebRequest request = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST);
        request.uploadHandler = new UploadHandlerRaw(postBytes);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        yield return request.SendWebRequest();

        if (request.isNetworkError || request.isHttpError)
        {
            Debug.LogError(request.error);
        }
        else
        {
            // A null reply keeps the old xDayUpdate, and the chain goes on to the debris step.
            XDayUpdate xDayUpdate = JsonMapper.ToObject<XDayUpdate>(request.downloadHandler.text);
            if (xDayUpdate != null)
            {
                PureSingleton<DataManager>.instance.xDayUpdate = xDayUpdate;
            }
            if (!PureSingleton<DataManager>.instance.isFirstLogon)
            {
                PostSelfXDebris(PureSingleton<DataManager>.instance.CurRole.roleid);
            }
        }
    }
    /// <summary>
    /// Requests the role's debris list. From this step on, a null reply ends the chain.
    /// </summary>
    public void PostSelfXDebris(int RoleID)
    {
        JsonData jsonData = new JsonData();
        jsonData["id"] = RoleID;
        byte[] postBytes = Encoding.Default.GetBytes(jsonData.ToJson());

        StartCoroutine(UnityWebRequestPostSelfXDebris(HTTPDate.BaseUrl + "debris/select/" + RoleID, postBytes));
    }
    IEnumerator UnityWebRequestPostSelfXDebris(string url, byte[] postBytes)
    {
        UnityWebRequest request = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST);
        request.uploadHandler = new UploadHandlerRaw(postBytes);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        yield return request.SendWebRequest();

        if (request.isNetworkError || request.isHttpError)
        {
            MonoSingletion<VungleAd>.GetInstance().DebugLog(request.error);
        }
        else
        {
            // A null list here stops the chain, so race, shichang and the final isFirstLogon
            // assignment are all skipped.
            List<XDebris> debris = JsonMapper.ToObject<List<XDebris>>(request.downloadHandler.text);
            if (debris != null)
            {
                foreach (XDebris item in debris)
                {
                    // Keyed by cfgid with Add. A repeated cfgid throws, so the cfgid values must
                    // be unique and DicDebris must not already hold them.
                    PureSingleton<DataManager>.instance.DicDebris.Add(item.cfgid, item);
                }
                PostSelfXRace(PureSingleton<DataManager>.instance.CurRole.roleid);
            }
        }
    }
    /// <summary>
    /// Requests the role's race list. The role id goes both in the path and in the body.
    /// </summary>
    public void PostSelfXRace(int RoleID)
    {
        JsonData jsonData = new JsonData();
        jsonData["id"] = RoleID;
        byte[] postBytes = Encoding.Default.GetBytes(jsonData.ToJson());

        StartCoroutine(UnityWebRequestPostSelfXRace(HTTPDate.BaseUrl + "race/adds/" + RoleID, postBytes));
    }
    IEnumerator UnityWebRequestPostSelfXRace(string url, byte[] postBytes)
    {
        UnityWebRequest request = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST);
        request.uploadHandler = new UploadHandlerRaw(postBytes);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        yield return request.SendWebRequest();

        if (request.isNetworkError || request.isHttpError)
        {
            // This step logs errors with Debug.Log, not Debug.LogError, and the chain stops.
            Debug.Log(request.error);
        }
        else
        {
            List<XRace> races = JsonMapper.ToObject<List<XRace>>(request.downloadHandler.text);
            if (races != null)
            {
                foreach (XRace item in races)
                {
                    // Keyed by pos with Add. A duplicate pos throws and stops the chain before
                    // shichang is requested.
                    PureSingleton<DataManager>.instance.DicRace.Add(item.pos, item);
                }
                PostSelfXshichang(PureSingleton<DataManager>.instance.CurRole.roleid);
            }
        }
    }
    /// <summary>
    /// Last request of the login chain. The role id goes both in the path and in the body.
    /// </summary>
    public void PostSelfXshichang(int RoleID)
    {
        JsonData jsonData = new JsonData();
        jsonData["id"] = RoleID;
        byte[] postBytes = Encoding.Default.GetBytes(jsonData.ToJson());

        StartCoroutine(UnityWebRequestPostSelfXshichang(HTTPDate.BaseUrl + "shichang/adds/" + RoleID, postBytes));
    }
    IEnumerator UnityWebRequestPostSelfXshichang(string url, byte[] postBytes)
    {
        UnityWebRequest request = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST);
        request.uploadHandler = new UploadHandlerRaw(postBytes);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        yield return request.SendWebRequest();

        if (request.isNetworkError || request.isHttpError)
        {
            Debug.Log(request.error);
        }
        else
        {
            List<XShiChang> shiChangs = JsonMapper.ToObject<List<XShiChang>>(request.downloadHandler.text);
            if (shiChangs != null)
            {
                foreach (XShiChang item in shiChangs)
                {
                    // Entries are keyed by cfgid, and the first one seen is kept, as with DicItem
                    // and DicPrice.
                    if (!PureSingleton<DataManager>.instance.DicShiChange.ContainsKey(item.cfgid))
                    {
                        PureSingleton<DataManager>.instance.DicShiChange.Add(item.cfgid, item);
                    }
                }
                // This is the only place where isFirstLogon becomes true. Later PostRole calls
                // stop after the role, and the quit handler starts saving. It is set only when the
                // shichang reply is non-null.
                PureSingleton<DataManager>.instance.isFirstLogon = true;
                // UI initialisation through Logon waits until every piece of state above has been
                // loaded.
                MonoSingletion<Logon>.Instance.Init();
            }
        }
    }


    /// <summary>
    /// Runs when the application exits. It sends every collection back to the server, with no
    /// ordering between the requests, since each runs as its own coroutine.
    /// </summary>
    void OnApplicationQuit()
    {
        // Before the login chain has loaded the whole role there is nothing to save.
        if (!PureSingleton<DataManager>.instance.isFirstLogon) return;
        // Each Send call reads its DataManager collection synchronously before its coroutine
        // starts. Data changed after this point is not included.
        SendXJiaZi();
        SendTask();
        SendXRole();
        SendXPrice();
        SendBag();
        SendTime();
        SendXDebris();
        SendXRace();
        SendXShichang();
        SendXweekUpdate();
        SendXdayUpdate();
    }
    /// <summary>
    /// Sends the same eleven updates as the quit handler, but it is gated on isDengLu instead of
    /// isFirstLogon.
    /// </summary>
    public void QuitApp()
    {
        if (PureSingleton<DataManager>.instance.isDengLu)
        {
            SendXJiaZi();
            SendTask();
            SendXRole();
            SendXPrice();
            SendBag();
            SendTime();
            SendXDebris();
            SendXRace();
            SendXShichang();
            SendXweekUpdate();
            SendXdayUpdate();
        }
    }
    /// <summary>
    /// Stamps the leave time when the app pauses and grants the offline reward when it resumes.
    /// Both cases then go on to QuitApp.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // Month and day are not zero-padded, and the time part follows the current culture's
            // long time pattern. ComeBack reads this string back with GTTools.StringToTime.
            if (PureSingleton<DataManager>.instance.CurRole != null) PureSingleton<DataManager>.instance.CurRole.leavetime = string.Format("{0}-{1}-{2} {3}", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.ToLongTimeString());
            
        }
        else
        {
            // Runs before QuitApp, so the leavetime used by ComeBack is still the one stamped at
            // pause. QuitApp then overwrites it through SendXRole.
            ComeBack();
        }
        // Runs on both pause and resume, so every pause/resume cycle sends the full state twice
        // while isDengLu is set.
        QuitApp();
    }

    /// <summary>
    /// 回来
    /// </summary>
    public void ComeBack()
    {
        // There is no reward before a role is loaded or while its step is below 5.
        if (PureSingleton<DataManager>.instance.CurRole == null || PureSingleton<DataManager>.instance.CurRole.step<5)
        {
            return;
        }
        comeback = false;
        System.DateTime time = GTTools.StringToTime(PureSingleton<DataManager>.instance.CurRole.leavetime);
        // The value is the seconds away, computed by GTTools from now and the stored leave time.
        int subSeconds = GTTools.GetSubSeconds(System.DateTime.Now, time);
        // Caps the offline time at 28800 seconds (8 hours). Twelve hours away counts as 28800.
        if (subSeconds>8 * 60 * 60)
        {
            subSeconds = 8 * 60 * 60;
        }
        // Absences of 300 seconds (5 minutes) or less give no reward and open no window, but
        // UpDateTime below still runs.
        if (subSeconds>5*60)
        {
            WindowManager.GetInstance().CloseAllCloseWin();
            // The reward is earnings times seconds, divided by 3 as a double, times the float
            // literal 0.1. For earnings 30 and 600 seconds: 30*600 = 18000, /3 = 6000, times 0.1
            // gives about 600.
            double value = PureSingleton<DataManager>.instance.CurRole.earnings * subSeconds / 3d * 0.1f;
            MonoSingletion<GlobalManager>.Instance.OpenUIComeBackt(value);
        }
        // Runs for every absence that passes the guard, including short ones.
        PureSingleton<DataManager>.instance.UpDateTime();
    }

    /// <summary>
    /// Sends the current role. CurRole must be non-null, because its leavetime is written first.
    /// </summary>
    public void SendXRole()
    {
        // Stamps the leave time in the same format that OnApplicationPause writes, so the sent
        // role always carries the moment of sending.
        PureSingleton<DataManager>.instance.CurRole.leavetime = string.Format("{0}-{1}-{2} {3}", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.ToLongTimeString());
        // Serialized with JsonUtility, which writes only the fields Unity can serialize, unlike
        // the LitJson lists sent by the other senders.
        string jsonStr = UnityEngine.JsonUtility.ToJson(PureSingleton<DataManager>.instance.CurRole);
        MonoSingletion<VungleAd>.GetInstance().DebugLog("发送账户信息..."+ jsonStr);
        // The role JSON becomes part of the request path rather than the body.
        StartCoroutine(PostRequest(HTTPDate.BaseUrl + "role/update/" + jsonStr));
    }
    /// <summary>
    /// Shared sender for the role update. The request is disposed when the using block ends, and no
    /// error is logged.
    /// </summary>
    IEnumerator PostRequest(string _postData)
    {

        using (UnityWebRequest webRequest = new UnityWebRequest(_postData, "POST"))
        {
            // The body is the bytes of the whole URL string, base path included, not just the
            // JSON.
            UploadHandler uploadHandler = new UploadHandlerRaw(Encoding.Default.GetBytes(_postData));
            webRequest.uploadHandler = uploadHandler;
            webRequest.uploadHandler.contentType = "application/json";

            DownloadHandler downloadHandler = new DownloadHandlerBuffer();
            webRequest.downloadHandler = downloadHandler;

            yield return webRequest.SendWebRequest();
        }
    }
    /// <summary>
    /// Collects the shelf items from DicItem in dictionary order and sends them as one JSON array
    /// in the path.
    /// </summary>
    public void SendXJiaZi()
    {
        List<XItem> items = new List<XItem>();
        foreach (KeyValuePair<int, XItem> item in PureSingleton<DataManager>.instance.DicItem)
        {
            items.Add(item.Value);
        }
      

        var jsonStr = JsonMapper.ToJson(items);
        StartCoroutine(PostRequestJiaZi(HTTPDate.BaseUrl + "item/update/" + jsonStr));
    }
    /// <summary>
    /// Sends with the GET verb, unlike the other update senders, while still attaching the URL
    /// bytes as a body.
    /// </summary>
    IEnumerator PostRequestJiaZi(string _postData)
    {

        using (UnityWebRequest webRequest = new UnityWebRequest(_postData, "GET"))
        {
            UploadHandler uploadHandler = new UploadHandlerRaw(Encoding.Default.GetBytes(_postData));
            webRequest.uploadHandler = uploadHandler;
            webRequest.uploadHandler.contentType = "application/json";

            DownloadHandler downloadHandler = new DownloadHandlerBuffer();
            webRequest.downloadHandler = downloadHandler;

            yield return webRequest.SendWebRequest();

            if (webRequest.isNetworkError || webRequest.isHttpError)
            {
                Debug.Log(webRequest.error + webRequest.isHttpError);
            }

        }
    }
    /// <summary>
    /// Sends every task from DicTask, skipping entries whose value is null.
    /// </summary>
    public void SendTask()
    {
        List<XTask> lstTask = new List<XTask>();
        foreach (KeyValuePair<int, XTask> item in PureSingleton<DataManager>.instance.DicTask)
        {
            if (item.Value!=null)
            {
                lstTask.Add(item.Value);
            }
           
        }
       
        var jsonStr = JsonMapper.ToJson(lstTask);
        MonoSingletion<VungleAd>.GetInstance().DebugLog("发送任务信息..." + jsonStr);
        StartCoroutine(UnityWebRequestPostSendTask(HTTPDate.BaseUrl + "task/update/" + jsonStr));
    }
    /// <summary>
    /// Used only for the task update. It attaches no body and disposes the request itself instead
    /// of relying on a using block.
    /// </summary>
    IEnumerator UnityWebRequestPostSendTask(string url)
    {
        // The verb string is "Post" in mixed case, not the kHttpVerbPOST constant used by the
        // fetch steps.
        UnityWebRequest request = new UnityWebRequest(url, "Post");
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        yield return request.SendWebRequest();

        if (request.isNetworkError || request.isHttpError)
        {
            UnityEngine.Debug.Log(request.error + request.isHttpError);
        }
        request.Dispose();
    }
    /// <summary>
    /// Sends the price table from DicPrice as one JSON array in the request path.
    /// </summary>
    public void SendXPrice()
    {
        List<XPrice> prices = new List<XPrice>();
        foreach (KeyValuePair<int, XPrice> item in PureSingleton<DataManager>.instance.DicPrice)
        {
            prices.Add(item.Value);
        }
        var jsonStr = JsonMapper.ToJson(prices);
        MonoSingletion<VungleAd>.GetInstance().DebugLog("发送价格信息..." + jsonStr);
        StartCoroutine(PostRequestXPrice(HTTPDate.BaseUrl + "price/update/" + jsonStr));
    }
    IEnumerator PostRequestXPrice(string _postData)
    {

        using (UnityWebRequest webRequest = new UnityWebRequest(_postData, "POST"))
        {
            UploadHandler uploadHandler = new UploadHandlerRaw(Encoding.Default.GetBytes(_postData));
            webRequest.uploadHandler = uploadHandler;
            webRequest.uploadHandler.contentType = "application/json";

            DownloadHandler downloadHandler = new DownloadHandlerBuffer();
            webRequest.downloadHandler = downloadHandler;

            yield return webRequest.SendWebRequest();

            if (webRequest.isNetworkError || webRequest.isHttpError)
            {
                Debug.Log(webRequest.error + webRequest.isHttpError);
            }
           

        }
    }

    /// <summary>
    /// Sends the backpack from DicProItems to the same update endpoint that SendAddBag uses for a
    /// single item.
    /// </summary>
    public void SendBag()
    {
        List<XItem> items = new List<XItem>();
        foreach (KeyValuePair<int, XItem> item in PureSingleton<DataManager>.instance.DicProItems)
        {
            items.Add(item.Value);
        }
        var jsonStr = JsonMapper.ToJson(items);
        MonoSingletion<VungleAd>.GetInstance().DebugLog("发送背包信息..." + jsonStr);
        StartCoroutine(PostRequestBag(HTTPDate.BaseUrl + "backpack/update/" + jsonStr));
    }
    IEnumerator PostRequestBag(string _postData)
    {

        using (UnityWebRequest webRequest = new UnityWebRequest(_postData, "POST"))
        {
            UploadHandler uploadHandler = new UploadHandlerRaw(Encoding.Default.GetBytes(_postData));
            webRequest.uploadHandler = uploadHandler;
            webRequest.uploadHandler.contentType = "application/json";

            DownloadHandler downloadHandler = new DownloadHandlerBuffer();
            webRequest.downloadHandler = downloadHandler;

            yield return webRequest.SendWebRequest();

            if (webRequest.isNetworkError || webRequest.isHttpError)
            {
                Debug.Log(webRequest.error + webRequest.isHttpError);
            }


        }
    }

    /// <summary>
    /// Adds a single shelf item. It is serialized with JsonUtility and sent to the insert endpoint,
    /// not the update endpoint.
    /// </summary>
    public void SendAddshelf(XItem xItem)
    {
        
        var jsonStr = UnityEngine.JsonUtility.ToJson(xItem);

        StartCoroutine(PostRequestAddshelf(HTTPDate.BaseUrl + "item/insert/" + jsonStr));
    }
    IEnumerator PostRequestAddshelf(string _postData)
    {
        
        using (UnityWebRequest webRequest = new UnityWebRequest(_postData, "POST"))
        {
            UploadHandler uploadHandler = new UploadHandlerRaw(Encoding.Default.GetBytes(_postData));
            webRequest.uploadHandler = uploadHandler;
            webRequest.uploadHandler.contentType = "application/json";

            DownloadHandler downloadHandler = new DownloadHandlerBuffer();
            webRequest.downloadHandler = downloadHandler;

            yield return webRequest.SendWebRequest();

            if (webRequest.isNetworkError || webRequest.isHttpError)
            {
                Debug.Log(webRequest.error + webRequest.isHttpError);
            }

        }
    }
    /// <summary>
    /// Sends a single backpack item, serialized with JsonUtility, to the path that SendBag uses for
    /// the whole list.
    /// </summary>
    public void SendAddBag(XItem xItem)
    {

        var jsonStr = UnityEngine.JsonUtility.ToJson(xItem);

        StartCoroutine(PostRequestAddBag(HTTPDate.BaseUrl + "backpack/update/" + jsonStr));
    }
    IEnumerator PostRequestAddBag(string _postData)
    {

        using (UnityWebRequest webRequest = new UnityWebRequest(_postData, "POST"))
        {
            UploadHandler uploadHandler = new UploadHandlerRaw(Encoding.Default.GetBytes(_postData));
            webRequest.uploadHandler = uploadHandler;
            webRequest.uploadHandler.contentType = "application/json";

            DownloadHandler downloadHandler = new DownloadHandlerBuffer();
            webRequest.downloadHandler = downloadHandler;

            yield return webRequest.SendWebRequest();

            if (webRequest.isNetworkError || webRequest.isHttpError)
            {
                Debug.Log(webRequest.error + webRequest.isHttpError);
            }

        }
    }
    /// <summary>
    /// Sends xTime with JsonUtility. If the time step never stored a record, whatever xTime holds
    /// at that point is serialized.
    /// </summary>
    public void SendTime()
    {
        var jsonStr = UnityEngine.JsonUtility.ToJson(PureSingleton<DataManager>.instance.xTime);

        StartCoroutine(PostRequestTime(HTTPDate.BaseUrl + "time/update/" + jsonStr));
    }
    IEnumerator PostRequestTime(string _postData)
    {

        using (UnityWebRequest webRequest = new UnityWebRequest(_postData, "POST"))
        {
            UploadHandler uploadHandler = new UploadHandlerRaw(Encoding.Default.GetBytes(_postData));
            webRequest.uploadHandler = uploadHandler;
            webRequest.uploadHandler.contentType = "application/json";

            DownloadHandler downloadHandler = new DownloadHandlerBuffer();
            webRequest.downloadHandler = downloadHandler;

            yield return webRequest.SendWebRequest();

            if (webRequest.isNetworkError || webRequest.isHttpError)
            {
                Debug.Log(webRequest.error + webRequest.isHttpError);
            }

        }
    }
    /// <summary>
    /// Sends the debris list from DicDebris as one JSON array in the path.
    /// </summary>
    public void SendXDebris()
    {
        List<XDebris> debris = new List<XDebris>();
        foreach (KeyValuePair<int, XDebris> item in PureSingleton<DataManager>.instance.DicDebris)
        {
            debris.Add(item.Value);
        }
        var jsonStr = JsonMapper.ToJson(debris);
        StartCoroutine(PostRequestXDebris(HTTPDate.BaseUrl + "debris/update/" + jsonStr));
    }
    IEnumerator PostRequestXDebris(string _postData)
    {

        using (UnityWebRequest webRequest = new UnityWebRequest(_postData, "POST"))
        {
            UploadHandler uploadHandler = new UploadHandlerRaw(Encoding.Default.GetBytes(_postData));
            webRequest.uploadHandler = uploadHandler;
            webRequest.uploadHandler.contentType = "application/json";

            DownloadHandler downloadHandler = new DownloadHandlerBuffer();
            webRequest.downloadHandler = downloadHandler;

            yield return webRequest.SendWebRequest();

            if (webRequest.isNetworkError || webRequest.isHttpError)
            {
                Debug.Log(webRequest.error + webRequest.isHttpError);
            }
           

        }
    }
    /// <summary>
    /// Sends the race list from DicRace as one JSON array in the path.
    /// </summary>
    public void SendXRace()
    {
        List<XRace> races = new List<XRace>();
        foreach (KeyValuePair<int, XRace> item in PureSingleton<DataManager>.instance.DicRace)
        {
            races.Add(item.Value);
        }
        var jsonStr = JsonMapper.ToJson(races);
        StartCoroutine(PostRequestXRace(HTTPDate.BaseUrl + "race/update/" + jsonStr));
    }
    IEnumerator PostRequestXRace(string _postData)
    {

        using (UnityWebRequest webRequest = new UnityWebRequest(_postData, "POST"))
        {
            UploadHandler uploadHandler = new UploadHandlerRaw(Encoding.Default.GetBytes(_postData));
            webRequest.uploadHandler = uploadHandler;
            webRequest.uploadHandler.contentType = "application/json";
            DownloadHandler downloadHandler = new DownloadHandlerBuffer();
            webRequest.downloadHandler = downloadHandler;

            yield return webRequest.SendWebRequest();

            if (webRequest.isNetworkError || webRequest.isHttpError)
            {
                Debug.Log(webRequest.error + webRequest.isHttpError);
            }

        }
    }
    /// <summary>
    /// Sends the shichang list from DicShiChange as one JSON array in the path.
    /// </summary>
    public void SendXShichang()
    {
        List<XShiChang> shiChangs = new List<XShiChang>();
        foreach (KeyValuePair<int, XShiChang> item in PureSingleton<DataManager>.instance.DicShiChange)
        {
            shiChangs.Add(item.Value);
        }
        var jsonStr = JsonMapper.ToJson(shiChangs);
        StartCoroutine(PostRequestXShichang(HTTPDate.BaseUrl + "shichang/update/" + jsonStr));
    }
    IEnumerator PostRequestXShichang(string _postData)
    {

        using (UnityWebRequest webRequest = new UnityWebRequest(_postData, "POST"))
        {
            UploadHandler uploadHandler = new UploadHandlerRaw(Encoding.Default.GetBytes(_postData));
            webRequest.uploadHandler = uploadHandler;
            webRequest.uploadHandler.contentType = "application/json";
            DownloadHandler downloadHandler = new DownloadHandlerBuffer();
            webRequest.downloadHandler = downloadHandler;

            yield return webRequest.SendWebRequest();

            if (webRequest.isNetworkError || webRequest.isHttpError)
            {
                Debug.Log(webRequest.error + webRequest.isHttpError);
            }

        }
    }
    /// <summary>
    /// Sends the weekly-update record with LitJson, unlike SendTime, which uses JsonUtility.
    /// </summary>
    public void SendXweekUpdate()
    {
        var jsonStr = JsonMapper.ToJson(PureSingleton<DataManager>.instance.xWeekUpdate);
        StartCoroutine(PostRequestXweekUpdate(HTTPDate.BaseUrl + "weekUpdate/update/" + jsonStr));
    }
    IEnumerator PostRequestXweekUpdate(string _postData)
    {

        using (UnityWebRequest webRequest = new UnityWebRequest(_postData, "POST"))
        {
            UploadHandler uploadHandler = new UploadHandlerRaw(Encoding.Default.GetBytes(_postData));
            webRequest.uploadHandler = uploadHandler;
            webRequest.uploadHandler.contentType = "application/json";
            DownloadHandler downloadHandler = new DownloadHandlerBuffer();
            webRequest.downloadHandler = downloadHandler;

            yield return webRequest.SendWebRequest();

            if (webRequest.isNetworkError || webRequest.isHttpError)
            {
                Debug.Log(webRequest.error + webRequest.isHttpError);
            }

        }
    }
    /// <summary>
    /// Sends the daily-update record with LitJson. It is the last of the eleven sends made on quit
    /// or pause.
    /// </summary>
    public void SendXdayUpdate()
    {
        var jsonStr = JsonMapper.ToJson(PureSingleton<DataManager>.instance.xDayUpdate);
        StartCoroutine(PostRequestXdayUpdate(HTTPDate.BaseUrl + "dayUpdate/update/" + jsonStr));
    }
    IEnumerator PostRequestXdayUpdate(string _postData)
    {

        using (UnityWebRequest webRequest = new UnityWebRequest(_postData, "POST"))
        {
            UploadHandler uploadHandler = new UploadHandlerRaw(Encoding.Default.GetBytes(_postData));
            webRequest.uploadHandler = uploadHandler;
            webRequest.uploadHandler.contentType = "application/json";
            DownloadHandler downloadHandler = new DownloadHandlerBuffer();
            webRequest.downloadHandler = downloadHandler;

            yield return webRequest.SendWebRequest();

            if (webRequest.isNetworkError || webRequest.isHttpError)
            {
                Debug.Log(webRequest.error + webRequest.isHttpError);
            }

        }
    }
}
