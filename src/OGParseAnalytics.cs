/*
 * Uploads a per-device snapshot of progress and session stats to a Parse "GameData" object, but
 * only for a randomly sampled share of users. Init checks the keys, creates the Parse initializer
 * from a prefab, loads and migrates the stored OGParseAnalyticsDb, tries one upload, and, if the
 * user has not been drawn yet, waits for a remote config refresh to do the draw. Uploads go
 * through SaveGameDataToServer, which stops unless Parse is enabled remotely, Init has finished
 * and the user is in the sample. Its completion stores the server object id so that later uploads
 * update the same object.
 */
using Parse;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class OGParseAnalytics : Singleton<OGParseAnalytics>, IOGParseAnalytics
{
    public delegate void OnSuccessDelegate(bool isSuccess);
    const string parseClassName = "GameData";
    const string platform = "Android";
    /// <summary>
    /// The schema version LoadDb brings stored data up to; a stored 0 means a freshly created
    /// model.
    /// </summary>
    const int LatestOGParseDbSchemaVersion = 1;

    bool m_logEnabled;
    public bool LogEnabled
    {
        get
        {
            return m_logEnabled;
        }
        set
        {
            m_logEnabled = value;
        }
    }

    /// <summary>
    /// Set only after the Parse initializer is created, and SaveGameDataToServer refuses to run
    /// before that.
    /// </summary>
    bool isInit;
    OGParseAnalyticsDb m_db;
    GameObject m_parseInitializeBehaviour;

    public void Init()
    {
        if (!OGKey.EnableTech ||
            string.IsNullOrEmpty(OGKeyTech.OGParseApplicationID) ||
            string.IsNullOrEmpty(OGKeyTech.OGParseDotnetKey))
        {
            if (LogEnabled) Debug.Log(string.Format("[{0}].{1}: init Parse failed, check OGKey is set or not", GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name));
            return;
        }

        if (LogEnabled) Debug.Log(string.Format("[{0}].{1}: called", GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name));


        GameObject parseInitializeBehaviour = Resources.Load("OGParse") as GameObject;
        // The keys are set on the loaded prefab asset before Instantiate, so the clone starts with
        // them.
        parseInitializeBehaviour.GetComponent<ParseInitializeBehaviour>().applicationID = OGKeyTech.OGParseApplicationID;
        parseInitializeBehaviour.GetComponent<ParseInitializeBehaviour>().dotnetKey = OGKeyTech.OGParseDotnetKey;
        GameObject parseInstance = Instantiate(parseInitializeBehaviour);
        // Parenting ties the Parse instance to this object, so it is destroyed together with it.
        parseInstance.transform.SetParent(transform);

        isInit = true;

        LoadDb();

        // Uploads right away for users already sampled; the isSample check stops it for everyone
        // else.
        SaveGameDataToServer();

        // The draw happens once per install: after SamplingUser sets hadDrawLots, later launches
        // no longer subscribe.
        if (!m_db.hadDrawLots)
        {
            Singleton<OGRemote>.Instance.onRemoteConfigRefreshedDelegate += SamplingUser;
        }
    }

    void LoadDb()
    {
        m_db = OG.Datastore.GetModel<OGParseAnalyticsDb>();                
        int curSchemaVersion = m_db.dbSchemaVersion;                

        // Migration hook; a stored 0 needs no conversion.
        if (curSchemaVersion != LatestOGParseDbSchemaVersion)
        {
            switch (curSchemaVersion)
            {
                case 0: // its a new database, write first vserion of db here
                    break;
            }
        }

        // Written on every load, so the model is saved to disk on each Init even when nothing
        // changed.
        m_db.dbSchemaVersion = LatestOGParseDbSchemaVersion;
        m_db.isVirginDb = false;
        Singleton<OGDatastore>.Instance.SaveModelToDisk<OGParseAnalyticsDb>();
    }

    void SamplingUser(bool isNewVersion)
    {
        // Draws only on a refresh flagged as a new version while Parse is enabled; other refreshes
        // leave hadDrawLots false so a later refresh can still draw.
        if (isNewVersion && Singleton<OGRemote>.Instance.Config.OGParseEnable)
        {
            m_db.hadDrawLots = true;

            // With a sampling probability of 0.2, a roll of 0.13 puts the user in the sample and
            // 0.57 does not, so about one user in five is sampled.
            if (Random.Range(0f, 1f) < Singleton<OGRemote>.Instance.Config.OGParseSamplingProbability)
            {
                m_db.isSample = true;
                SaveGameDataToServer();
            }

            Singleton<OGDatastore>.Instance.SaveModelToDisk<OGParseAnalyticsDb>();
        }
    }

    /// <summary>
    /// The completion reads curGameData, so a second save that starts before the first finishes
    /// replaces it.
    /// </summary>
    ParseObject curGameData;
    ParseUser curUser;
    public void SaveGameDataToServer()
    {
        if (!Singleton<OGRemote>.Instance.Config.OGParseEnable || !OGKey.EnableTech ||!isInit)
        {
            if (LogEnabled) Debug.Log(string.Format("[{0}].{1}: save data failed, OGParse not init", GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name));
            return;
        }

        if (!m_db.isSample)
        {
            if (LogEnabled) Debug.Log(string.Format("[{0}].{1}: save data failed, user not a sample", GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name));
            return;
        }

        if (LogEnabled) Debug.Log(string.Format("[{0}].{1}: called", GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name));

        curGameData = new ParseObject(parseClassName);

        if (!string.IsNullOrEmpty(m_db.gameDataObjectId))
        {
            // Reusing the stored id makes SaveAsync update the existing server object instead of
            // adding a new one; an empty id means this is the first upload.
            curGameData.ObjectId = m_db.gameDataObjectId;
        }

        curGameData["highscore"] = Singleton<OGDatastore>.Instance.GameDb.HighestStageNum;
        curGameData["platform"] = platform;
        curGameData["version"] = Singleton<OGStats>.Instance.db.appVersionsOpened;
        curGameData["country"] = (string.IsNullOrEmpty(Singleton<OGGeoip>.Instance.CountryIsoCode)) ? "Unknown" : Singleton<OGGeoip>.Instance.CountryIsoCode;
        curGameData["numOfSessions"] = Singleton<OGStats>.Instance.db.numOfSessions;
        curGameData["accumAppTimeInSeconds"] = Singleton<OGStats>.Instance.db.accumAppTimeInSeconds;
        curGameData["dateTimeFirstActive"] = Singleton<OGStats>.Instance.db.dateTimeFirstActive;
        // A random GUID is created once and kept in PlayerPrefs, giving a stable id per install
        // until the prefs are cleared.
        string deviceGuid = PlayerPrefs.GetString("DEVICE_GUID", string.Empty);
      
        if (string.IsNullOrEmpty(deviceGuid))
        {
            deviceGuid = System.Guid.NewGuid().ToString();
            PlayerPrefs.SetString("DEVICE_GUID", deviceGuid);
            PlayerPrefs.Save();
        }
        // This logs whether or not LogEnabled is set.
        Debug.Log("System.Guid.NewGuid().ToString() " + deviceGuid);
        curGameData["deviceId"] = deviceGuid;
        curGameData["backdoorAllowed"] = Singleton<OGBackdoor>.Instance.Db.backdoorAllowed;
        List<float> firstPassTimeList = new List<float>();
        List<int> numOfMistakeList = new List<int>();
        List<bool> isGetClueList = new List<bool>();
        List<bool> isGetSolutionList = new List<bool>();

        // Fills four parallel arrays where index i describes stage i in stageDatas order.
        for (int i = 0; i < OG.Datastore.GameDb.stageDatas.Length; ++i)
        {
            firstPassTimeList.Add(OG.Datastore.GameDb.stageDatas[i].StageTime);
            numOfMistakeList.Add(OG.Datastore.GameDb.stageDatas[i].mistake);
            isGetClueList.Add(OG.Datastore.GameDb.stageDatas[i].IsGetClue);
            isGetSolutionList.Add(OG.Datastore.GameDb.stageDatas[i].IsGetSolution);
        }

        curGameData["firstPassTimeInSecond"] = firstPassTimeList.ToArray();
        curGameData["numOfMistake"] = numOfMistakeList.ToArray();
        curGameData["isShowClue"] = isGetClueList.ToArray();
        curGameData["isShowSolution"] = isGetSolutionList.ToArray();
        // The completion runs whether the save succeeds or fails.
        curGameData.SaveAsync().ContinueWith(OnSaveGameDataToServerCompleted);
    }

    void OnSaveGameDataToServerCompleted(Task task)
    {
        if (LogEnabled) Debug.Log(string.Format("[{0}].{1}: called", GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name));

        // On failure the stored id stays as it was, so the next save tries the same update or
        // create again.
        if (task.IsFaulted)
        {
            if (LogEnabled) Debug.Log(string.Format("[{0}].{1}: task.Exception.Message = {2}", GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, task.Exception.Message));
        }
        else
        {
            if (LogEnabled) Debug.Log(string.Format("[{0}].{1}: success", GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name));

            // Keeps the id so that later uploads update this object.
            m_db.gameDataObjectId = curGameData.ObjectId;
            Singleton<OGDatastore>.Instance.SaveModelToDisk<OGParseAnalyticsDb>();
        }
    }

    public void _RegisterBackdoor()
    {
        OG.Backdoor.AddTitle("[ OGParse ]");
        OG.Backdoor.AddButton("Enable/Disable Logs", () =>
        {
            OG.ParseAnalytics.LogEnabled = !OG.ParseAnalytics.LogEnabled;
            OGUtil.SendStatusToBackdoor("Parse Log Enabled = " + OG.ParseAnalytics.LogEnabled);
        });
        // This button still goes through every check in SaveGameDataToServer.
        OG.Backdoor.AddButton("Save Game Data", SaveGameDataToServer);
    }
}

/// <summary>
/// Persisted through OG.Datastore: hadDrawLots and isSample record the one-time sampling draw, and
/// gameDataObjectId names the server object to update.
/// </summary>
public class OGParseAnalyticsDb
{
    public int dbSchemaVersion;
    public bool hadDrawLots;
    public bool isSample;
    /// <summary>
    /// Stays empty until the first save succeeds.
    /// </summary>
    public string gameDataObjectId = string.Empty;
    /// <summary>
    /// True only for a newly created model; LoadDb clears it.
    /// </summary>
    public bool isVirginDb = true;
}
