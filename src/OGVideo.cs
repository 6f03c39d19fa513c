/*
 * Records gameplay video with Everyplay for a randomly sampled share of users and uploads the
 * clips to a Google Cloud Storage bucket. Init sets the cache folders and loads the persisted
 * OGVideoDb, so it must run before the other methods use m_db or the paths. Until a draw has been
 * saved, Init also hooks SamplingUser to the remote-config refresh. Stopping a recording moves
 * Everyplay's mp4 files into the app's own folder and starts an upload pass. Each pass gets an
 * OAuth token from a signed JWT when needed, posts every file in turn and deletes those that
 * succeed; isPosting keeps passes from overlapping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

using SimpleJSON;
using UnityEngine;

public interface IOGVideo
{
  bool LogEnabled { get; set; }
  void Init();
  void StartRecording();
  void StopRecording();
  void UpdateVideosToServer();
}

public class OGVideo : Singleton<OGVideo>, IOGVideo
{
  /// <summary>
  /// PostVideo calls this once per upload, when it is not null, with true only if the request had
  /// no error.
  /// </summary>
  public delegate void OnSuccessDelegate(bool isSuccess);

  /// <summary>
  /// LoadDb stamps this value on the stored model at every load.
  /// </summary>
  private const int LatestOGVideoDbSchemaVersion = 1;

  private OGVideoDb m_db;
  private bool m_logEnabled;

  /// <summary>
  /// Holds renamed videos waiting for upload. Its size limits new recordings, and a file is deleted
  /// here once its upload succeeds.
  /// </summary>
  private string videoSavePath;
  /// <summary>
  /// Everyplay's session folder; MoveVideos collects mp4 files from it and its subfolders.
  /// </summary>
  private string everyplaySavePath;

  /// <summary>
  /// A null value means no token has been fetched yet, and IsTokenExpire then reports expired.
  /// </summary>
  private string accessToken;
  /// <summary>
  /// Measured in Time.time seconds, not wall-clock time.
  /// </summary>
  private float expireTime;

  /// <summary>
  /// Set for the length of an upload pass, so a pass started meanwhile only waits a frame.
  /// </summary>
  private bool isPosting;

  /// <summary>
  /// Used as the issuer claim of the JWT built in AskGoogleCloudToken.
  /// </summary>
  private readonly string serverAccount = "video-uploader@project.example";

  public OGVideo()
  {
  }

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

  public void Init()
  {
    // On Windows players or with tech disabled, nothing is set up. Each public recording and
    // upload method checks the same two conditions before it touches m_db or the paths.
    if (!OGKey.EnableTech || Application.platform == RuntimePlatform.WindowsPlayer)
    {
      return;
    }

    if (LogEnabled)
    {
      Debug.Log("[OGVideo].Init: called");
    }

    videoSavePath = Application.temporaryCachePath + "/OGVideos/";
    everyplaySavePath = Application.temporaryCachePath + "/sessions/";

    if (!System.IO.Directory.Exists(videoSavePath))
    {
      System.IO.Directory.CreateDirectory(videoSavePath);
    }

    // Clearing the token makes the first upload pass request a new one.
    accessToken = null;
    expireTime = 0;
    
    LoadDb();

    // Once hadDrawLots has been saved, later launches no longer subscribe, so each install is
    // drawn at most once.
    if (!m_db.hadDrawLots)
    {
      Singleton<OGRemote>.Instance.onRemoteConfigRefreshedDelegate += SamplingUser;
    }

    // Caps each Everyplay clip at five minutes.
    Everyplay.SetMaxRecordingMinutesLength(5);
  }

  private void LoadDb()
  {
    m_db = OG.Datastore.GetModel<OGVideoDb>();

    var dbSchemaVersion = m_db.dbSchemaVersion;
    // Versions 0 and 1 both pass through unchanged. Any stored version is then stamped with the
    // latest, marked as not virgin and saved.
    switch (dbSchemaVersion)
    {
      case 0:
        break;

      case LatestOGVideoDbSchemaVersion:
        break;
    }

    m_db.dbSchemaVersion = LatestOGVideoDbSchemaVersion;
    m_db.isVirginDb = false;
    Singleton<OGDatastore>.Instance.SaveModelToDisk<OGVideoDb>();
  }

  /// <summary>
  /// Acts only on a refresh flagged as a new version while the remote config enables the feature.
  /// The draw is then recorded whether or not the user is chosen, so the chance is taken once. For
  /// example, with OGVideoProbability 0.1, a roll of 0.07 makes the user a sample and a roll of 0.4
  /// does not.
  /// </summary>
  private void SamplingUser(bool isNewVersion)
  {
    if (isNewVersion)
    {
      if (Singleton<OGRemote>.Instance.Config.OGVideoEnable)
      {
        m_db.hadDrawLots = true;
        if (UnityEngine.Random.Range(0f, 1f) < Singleton<OGRemote>.Instance.Config.OGVideoProbability)
        {
          m_db.isSample = true;
        }

        Singleton<OGDatastore>.Instance.SaveModelToDisk<OGVideoDb>();
      }
    }
  }

  public void StartRecording()
  {
    if (!OGKey.EnableTech || !Singleton<OGRemote>.Instance.Config.OGVideoEnable || Application.platform == RuntimePlatform.WindowsPlayer)
    {
      if (LogEnabled)
      {
        Debug.Log("[OGVideo].StartRecording: failed, feature not enable");
      }

      return;
    }

    if (!m_db.isSample)
    {
      if (LogEnabled)
      {
        Debug.Log("[OGVideo].StartRecording: failed, user not a sample");
      }

      return;
    }

    // With a 50 MB limit and 52.3 MB still waiting in the folder, recording is refused until
    // uploads delete files.
    if (GetDirectorySizeInMbyte() >= Singleton<OGRemote>.Instance.Config.OGVideoCacheSizeInMbyte)
    {
      if (LogEnabled)
      {
        Debug.Log("[OGVideo].StartRecording: failed, cache size over [OGRemote].OGVideoCacheSizeInMbyte");
      }

      return;
    }

    if (LogEnabled)
    {
      Debug.Log("[OGVideo].StartRecording: called");
    }

    // A recording that is already running is left alone, not restarted.
    if (!Everyplay.IsRecording())
    {
      Everyplay.StartRecording();
    }
  }

  public void StopRecording()
  {
    if (!OGKey.EnableTech || Application.platform == RuntimePlatform.WindowsPlayer)
    {
      if (LogEnabled)
      {
        Debug.Log("[OGVideo].StopRecording: failed, feature not enable");
      }

      return;
    }

    if (LogEnabled)
    {
      Debug.Log("[OGVideo].StopRecording: called");
    }

    // Files are moved only after an active recording stops, so calling this while idle starts no
    // upload pass.
    if (Everyplay.IsRecording())
  	{
  		Everyplay.StopRecording();
      
      MoveVideos();
  	}
  }

  public void UpdateVideosToServer()
  {
    if (!OGKey.EnableTech || !Singleton<OGRemote>.Instance.Config.OGVideoEnable || Application.platform == RuntimePlatform.WindowsPlayer)
    {
      if (LogEnabled)
      {
        Debug.Log("[OGVideo].UpdateVideosToServer: failed, feature not enable");
      }

      return;
    }

    if (!m_db.isSample)
    {
      if (LogEnabled)
      {
        Debug.Log("[OGVideo].UpdateVideosToServer: failed, user not a sample");
      }

      return;
    }

    // The pass runs as a coroutine on this MonoBehaviour and may span many frames.
    StartCoroutine(PostAndDeleteAllVideos());
  }

  /// <summary>
  /// Logs and returns Everyplay's support check; only the debug menu calls it.
  /// </summary>
  private bool IsRecordingSupported()
  {
    if (LogEnabled)
    {
      Debug.Log("[OGVideo].Init: IsRecordingSupported = " + Everyplay.IsRecordingSupported());
    }

    return Everyplay.IsRecordingSupported();
  }

  private void MoveVideos()
  {
    if (LogEnabled)
    {
      Debug.Log("[OGVideo].MoveVideos: called");
    }

    // The index gives files moved in the same second distinct names. Three clips moved at 12:00:05
    // become ..._12_00_05_00.mp4, _01 and _02.
    int i = 0;
    string[] paths = System.IO.Directory.GetFiles(everyplaySavePath, "*.mp4", System.IO.SearchOption.AllDirectories);
    foreach (string path in paths)
    {
      string newPath = videoSavePath + DateTime.UtcNow.ToString("yyyy_MM_dd_HH_mm_ss_") + i.ToString("00")+ ".mp4";
      if (LogEnabled)
      {
        Debug.Log("[OGVideo].MoveVideos: moving " + path);
      }

      // If the target name already exists, the source file stays in Everyplay's folder.
      if (!System.IO.File.Exists(newPath))
      {
        System.IO.File.Move(path, newPath);
      }
      else
      {
        if (LogEnabled)
        {
          Debug.Log("[OGVideo].MoveVideos: can not move files, already exists");
        }
      }

      i++;
    }

    // An upload pass starts after every move; if one is already running, this one does nothing.
    StartCoroutine(PostAndDeleteAllVideos());
  }

  /// <summary>
  /// Debug helper that logs every file in both the upload folder and Everyplay's folder.
  /// </summary>
  private void PrintVideoPaths()
  {
    Debug.Log(Application.temporaryCachePath);

    string[] paths = System.IO.Directory.GetFiles(videoSavePath, "*", System.IO.SearchOption.AllDirectories);
    foreach (string path in paths)
    {
      Debug.Log(path);
    }

    paths = System.IO.Directory.GetFiles(everyplaySavePath, "*", System.IO.SearchOption.AllDirectories);
    foreach (string path in paths)
    {
      Debug.Log(path);
    }
  }

  IEnumerator PostAndDeleteAllVideos()
  {
    if (LogEnabled)
    {
      Debug.Log("[OGVideo].PostAndDeleteAllVideos: called");
    }

    if (!isPosting)
    {
      isPosting = true;
      // A token is fetched only when the cached one is missing or past expireTime.
      if (IsTokenExpire())
      {
        yield return StartCoroutine(AskGoogleCloudToken());
      }

      // The second check catches a failed fetch. No file is posted then, and the videos wait for a
      // later pass.
      if (!IsTokenExpire())
      {
        string[] paths = System.IO.Directory.GetFiles(videoSavePath, "*.mp4", System.IO.SearchOption.AllDirectories);
        // Files are uploaded one at a time, and each upload finishes before the next starts.
        foreach (string path in paths)
        {
          Debug.Log(path + path.Replace(videoSavePath, string.Empty));
          // Stripping the folder prefix leaves the bare file name as the object name. Only
          // successful uploads are deleted, so failed ones are retried on the next pass.
          yield return StartCoroutine(PostVideo(path, path.Replace(videoSavePath, string.Empty), (isSuccess) => {
            if (isSuccess)
            {
              DeleteVideo(path);
            }
          }));
        }        
      }

      // Resetting the flag lets the next stop or manual trigger run a new pass.
      isPosting = false;
    }

    yield return new WaitForEndOfFrame();
  }

  private void DeleteVideo(string filePath)
  {
    if (LogEnabled)
    {
      Debug.Log("[OGVideo].DeleteVideo: filePath = " + filePath);
    }

    if (System.IO.File.Exists(filePath))
    {
      System.IO.File.Delete(filePath);
    }
  }

  /// <summary>
  /// Only top-level files are counted. Dividing by 1048576 (1024 × 1024) gives megabytes, so
  /// 3,145,728 bytes returns 3.0.
  /// </summary>
  private float GetDirectorySizeInMbyte()
  {
    System.IO.DirectoryInfo df = new System.IO.DirectoryInfo(videoSavePath);
    System.IO.FileInfo[] files = df.GetFiles();
    long totalSize = 0;
    foreach (System.IO.FileInfo fi in files)
    {
      totalSize += fi.Length;
    }

    return totalSize / 1048576f;
  }

  /// <summary>
  /// Because the token lives only in memory and Time.time restarts with the game, every launch
  /// needs a new token.
  /// </summary>
  private bool IsTokenExpire()
  {
    return (accessToken == null) || (Time.time >= expireTime);
  }

  /// <summary>
  /// Gives whole seconds since the Unix epoch, truncated to int, for the JWT iat and exp claims.
  /// </summary>
  private int GetUnixTime(System.DateTime dateTime)
  {
    TimeSpan t = dateTime - new System.DateTime(1970, 1, 1);
    return (int)t.TotalSeconds;
  }

  private IEnumerator AskGoogleCloudToken()
  {
    if (LogEnabled)
    {
      Debug.Log("[OGVideo].AskGoogleCloudToken: called");
    }

    int fromTime = GetUnixTime(DateTime.UtcNow);
    // The requested token lifetime is 50 minutes from now.
    int toTime = GetUnixTime(DateTime.UtcNow.AddMinutes(50));

    // Encodes to base64url as JWT requires: standard Base64 with '=' padding removed and '+' and
    // '/' replaced by '-' and '_'.
    string JWTHeaderBase64 = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("{\"alg\":\"RS256\",\"typ\":\"JWT\"}")).TrimEnd('=').Replace('+', '-').Replace('/', '_'); 
    // The claims give the issuer, read/write storage scope, token endpoint as audience, and expiry
    // and issue times.
    string JWTClaimBase64 = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("{\"iss\":\"" + serverAccount + "\",\"scope\":\"https://www.googleapis.com/auth/devstorage.read_write\",\"aud\":\"https://accounts.google.com/o/oauth2/token\",\"exp\":" + toTime.ToString() + ",\"iat\":" + fromTime.ToString() + "}")).TrimEnd('=').Replace('+', '-').Replace('/', '_'); 

    using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
    { 
        rsa.FromXmlString("YOUR_SERVICE_ACCOUNT_PRIVATE_KEY_XML");   

        // Create signature with algorithm is SHA256withRSA
        byte[] originalData = System.Text.Encoding.UTF8.GetBytes(JWTHeaderBase64 + "." + JWTClaimBase64);
        // Signs "header.claims" with RSA and SHA-256, the RS256 algorithm named in the header,
        // then base64url-encodes the signature.
        string JWTSignatureBase64 = System.Convert.ToBase64String(rsa.SignData(originalData, "SHA256")).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        WWWForm form = new WWWForm();
        // The OAuth 2.0 JWT-bearer grant trades the signed assertion for an access token.
        form.AddField("grant_type", "urn:ietf:params:oauth:grant-type:jwt-bearer");
        form.AddField("assertion", JWTHeaderBase64 + "." + JWTClaimBase64 + "." + JWTSignatureBase64);
        WWW www = new WWW ("https://accounts.google.com/o/oauth2/token", form);
        yield return www;

        // On success, expires_in is added to the current Time.time. Time.time 120 and expires_in
        // 3600 give expireTime 3720. On error, the token fields stay as they were.
        if (string.IsNullOrEmpty(www.error))
        {
          JSONNode respond = JSONNode.Parse(www.text);
          accessToken = respond["access_token"];
          expireTime = Time.time + respond["expires_in"].AsInt;
          if (LogEnabled)
          {
            Debug.Log("[OGVideo].AskGoogleCloudToken: token received, expireTime = " + expireTime);
          }
        }
        else
        {
          if (LogEnabled)
          {
            Debug.Log("[OGVideo].AskGoogleCloudToken: error = " + www.error + ", text = " + www.text);
          }
        }
    } 
  }

  private IEnumerator PostVideo(string filePath, string updateName, OnSuccessDelegate callback)
  {
    if (LogEnabled)
    {
      Debug.Log("[OGVideo].PostVideo: called");
    }

    // A simple media upload: the body is the raw mp4 bytes, authorized with the bearer token.
    Dictionary<string, string> headers = new Dictionary<string, string>();
    headers.Add("Host", "www.googleapis.com");
    headers.Add("Content-Type", "video/mp4");
    headers.Add("Authorization", "Bearer " + accessToken);

    // A per-install GUID is created and saved on the first upload, so all clips from one device
    // share one folder in the bucket.
    string DEVICE_GUID = PlayerPrefs.GetString("DEVICE_GUID", string.Empty);
    if (string.IsNullOrEmpty(DEVICE_GUID))
    {
      DEVICE_GUID = Guid.NewGuid().ToString();
      PlayerPrefs.SetString("DEVICE_GUID", DEVICE_GUID);
      PlayerPrefs.Save();
    }

    // The object name is Sku/GUID/file name, with %2F as the encoded slash. The whole file is read
    // into memory before sending.
    WWW www = new WWW("https://www.googleapis.com/upload/storage/v1/b/ogvideo/o/?uploadType=media&name="+ OGKey.Sku + "%2F" + DEVICE_GUID + "%2F" + updateName, System.IO.File.ReadAllBytes(filePath), headers);
    yield return www;

    if (string.IsNullOrEmpty(www.error))
    {
      if (LogEnabled)
      {
        Debug.Log("[OGVideo].PostVideo: text = " + www.text);
      }
      if (callback != null)
      {
        callback(true);
      }     
    }
    else
    {
      if (LogEnabled)
      {
        Debug.Log("[OGVideo].PostVideo: error = " + www.error + ", text = " + www.text);
      }
      if (callback != null)
      {
        callback(false);
      }    
    }
  }

  /// <summary>
  /// Adds debug-menu buttons that toggle logging and sampling and run recording, upload and
  /// diagnostic steps by hand.
  /// </summary>
  public void _RegisterBackdoor()
  {
    OG.Backdoor.AddTitle("[ OGVideo ]");

    OG.Backdoor.AddButton("Enable/Disable Logs", () =>
    {
      Singleton<OGVideo>.Instance.LogEnabled = !Singleton<OGVideo>.Instance.LogEnabled;
      OGUtil.SendStatusToBackdoor("OGVideo Log Enabled = " + Singleton<OGVideo>.Instance.LogEnabled);
    });

    OG.Backdoor.AddButton("Enable/Disable Feature", () =>
    {
      // Marking the draw as done stops later launches from subscribing SamplingUser, so the
      // toggled isSample is kept.
      Singleton<OGVideo>.Instance.m_db.hadDrawLots = true;
      Singleton<OGVideo>.Instance.m_db.isSample = !Singleton<OGVideo>.Instance.m_db.isSample;
      OGUtil.SendStatusToBackdoor("Feature Enabled = " + Singleton<OGVideo>.Instance.m_db.isSample);
      Singleton<OGDatastore>.Instance.SaveModelToDisk<OGVideoDb>();
    });

    OG.Backdoor.AddButton("Start Recording", () =>
    {
      Singleton<OGVideo>.Instance.StartRecording();
    });

    OG.Backdoor.AddButton("Stop Recording", () =>
    {
      Singleton<OGVideo>.Instance.StopRecording();
    });

    OG.Backdoor.AddButton("PostAndDeleteAllVideos", () =>
    {
      // Goes through the same feature and sample checks as a normal upload.
      UpdateVideosToServer();
    });

    OG.Backdoor.AddButton("AskGoogleCloudToken", () =>
    {
      // Fetches a token directly, apart from any upload pass and its isPosting guard.
      StartCoroutine(AskGoogleCloudToken());
    });

    OG.Backdoor.AddButton("GetDirectorySize", () =>
    {
      Debug.Log("[OGVideo].GetDirectorySizeInMbyte: " + GetDirectorySizeInMbyte());
    });

    OG.Backdoor.AddButton("PrintVideoPaths", () =>
    {
      PrintVideoPaths();
    });

    OG.Backdoor.AddButton("IsRecordingSupported", () =>
    {
      IsRecordingSupported();
    });
  }
}
