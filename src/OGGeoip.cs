/*
 * Detects the device's country once through a remote lookup and keeps the result in a persisted
 * model, so later launches skip the request. Init loads the model and adopts an earlier successful
 * result if there is one. Otherwise CheckId waits until both lookup credentials exist, subscribing
 * to remote config refreshes until they do, and then starts the DetectCountry coroutine. A
 * successful response is parsed by SaveDataToDb, copied into the model, flagged as detected and
 * written to disk. Until then m_country stays null and the three public lookups return null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using SimpleJSON;

public class OGGeoip : Singleton<OGGeoip>, IOGGeoip
{
    /// <summary>
    /// Persisted model from OG.Datastore; Init must run before PrintInfo or SaveDataToDb, since
    /// both dereference it.
    /// </summary>
    private GeoipDb m_db;
    /// <summary>
    /// Points at m_db.country only after a successful detection, in this session or an earlier one;
    /// null means undetected.
    /// </summary>
    private GeoipDb.CountryData m_country;
    private bool m_logEnabled;

    public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }
    public string CountryIsoCode { get { return m_country == null ? null : m_country.iso_code; } }
    /// <summary>
    /// Picks the name field that matches the system language. All three Chinese variants map to
    /// zh_CN and Portuguese maps to pt_BR. Any other language, for example Italian, falls back to
    /// en, and the getter returns null before detection.
    /// </summary>
    public string CountryName {
        get 
        {
            if (m_country == null)
                return null;
            else if (Application.systemLanguage == SystemLanguage.Japanese)
                return m_country.names.ja;
            else if (Application.systemLanguage == SystemLanguage.Spanish)
                return m_country.names.es;
            else if (Application.systemLanguage == SystemLanguage.Chinese ||
                Application.systemLanguage == SystemLanguage.ChineseSimplified || 
                Application.systemLanguage == SystemLanguage.ChineseTraditional)
                return m_country.names.zh_CN;
            else if (Application.systemLanguage == SystemLanguage.German)
                return m_country.names.de;
            else if (Application.systemLanguage == SystemLanguage.French)
                return m_country.names.fr;
            else if (Application.systemLanguage == SystemLanguage.Portuguese)
                return m_country.names.pt_BR;
            else if (Application.systemLanguage == SystemLanguage.Russian)
                return m_country.names.ru;
            else
                return m_country.names.en;
        } 
    }
    public string GeonameId { get { return m_country == null ? null : m_country.geoname_id; } }

    #region Public Methods

    /// <summary>
    /// Calling this again after a failed request retries detection, because the flag stays false
    /// until a response is saved.
    /// </summary>
    public void Init()
    {
        m_db = OG.Datastore.GetModel<GeoipDb>();
        if (m_db.isDetectSuccess)
        { 
            m_country = m_db.country; 
            if (m_logEnabled) 
            {
                Debug.Log("[OGGeoip] :: Init - alreardy detect country. \n\n - Use OG.Geoip.CountryIsoCode to get country iso code. \n - Use OG.Geoip.CountryName to get country name. \n");
                PrintInfo();
            }
        }
        else
        {
            CheckId();
        }
    }
    #endregion

    #region Internal Methods
    /// <summary>
    /// Removing the handler first keeps at most one subscription from this method, which runs again
    /// from every refresh callback. Once both credentials are present the handler stays removed and
    /// the request starts.
    /// </summary>
    void CheckId()
    {
        OG.Remote.onRemoteConfigRefreshedDelegate -= OnRemoteConfigRefreshed;
        if (string.IsNullOrEmpty(OGKeyTech.OGGeoipUserId) || 
            string.IsNullOrEmpty(OGKeyTech.OGGeoipLicenseKey))
        {
            if (m_logEnabled) 
            {
                Debug.Log("[OGGeoip] :: CheckId userId or licenseKey == null. \n\nWait remote config refresh\n");
            }
            // wait remote config refresh
            OG.Remote.onRemoteConfigRefreshedDelegate += OnRemoteConfigRefreshed;
        }
        else 
        {
            StartCoroutine(DetectCountry());
        }
    }
    /// <summary>
    /// Ignores isNewVersion and re-checks on every refresh, since the credentials may arrive with a
    /// later config.
    /// </summary>
    void OnRemoteConfigRefreshed(bool isNewVersion)
    {
        if (m_logEnabled) 
        {
            Debug.Log("[OGGeoip] :: OnRemoteConfigRefreshed \n");
        }
        CheckId();
    }
    /// <summary>
    /// Coroutine that asks a remote lookup service for the calling device's own country,
    /// authenticating with the user id and license key.
    /// </summary>
    IEnumerator DetectCountry()
    {
        string url = "https://geoip.maxmind.com/geoip/v2.1/country/me";
        if (m_logEnabled) 
        {
            Debug.Log("[OGGeoip] :: DetectCountry - Start \n\nurl:[ " + url + " ]\n");
        }
        Dictionary<string,string> headers = new Dictionary<string, string>();
        // HTTP Basic authentication: the value is the base64 of the ASCII bytes of userId, a
        // colon, and licenseKey.
        headers.Add("Authorization", "Basic " + System.Convert.ToBase64String(
            System.Text.Encoding.ASCII.GetBytes(OGKeyTech.OGGeoipUserId + ":" + OGKeyTech.OGGeoipLicenseKey)));
        using (WWW www = new WWW(url, null, headers))
        {
            // Suspends the coroutine until the request completes or fails.
            yield return www;
            // Any request error ends detection without touching the model, so m_country keeps its
            // current value.
            if (!string.IsNullOrEmpty(www.error))
            {
                if (m_logEnabled) 
                {
                    Debug.LogWarning("[OGGeoip] :: DetectCountry - www.error = \n\n" + www.error + "\n");
                }
                OnDetectCountryFinish(false);
                yield break;
            }
            if (m_logEnabled) 
            {
                Debug.Log("[OGGeoip] :: DetectCountry - www.text \n\n" + www.text + " \n");
            }
            OnDetectCountryFinish(true, www.text);
        }
    }
    /// <summary>
    /// Only a success leads to saving; a failure is just logged when logs are on, and nothing here
    /// retries.
    /// </summary>
    void OnDetectCountryFinish(bool isDetectSuccess, string jsonString = "")
    {
        if (m_logEnabled) 
        {
            Debug.Log("[OGGeoip] :: OnDetectCountryFinish \n\n" + jsonString + "\n");
        }
        if (isDetectSuccess) 
        {
            SaveDataToDb(jsonString);
        }
    }
    /// <summary>
    /// Overwrites the model's country fields in place with the response values, then flags the
    /// model and saves it so the next Init skips the request.
    /// </summary>
    void SaveDataToDb(string jsonString)
    {
        JSONNode json = JSON.Parse(jsonString);
        // Unparsable text leaves both the model and its flag unchanged.
        if (json == null) 
        {
            if (m_logEnabled) 
            {
                Debug.LogWarning("[OGGeoip] :: SaveDataToDb - JSON body == null  \n");
            }
            return;
        }

        // Save data to db
        m_db.country.iso_code = json["country"]["iso_code"];
        m_db.country.geoname_id = json["country"]["geoname_id"];
        m_db.country.names.ja = json["country"]["names"]["ja"];
        m_db.country.names.es = json["country"]["names"]["es"];
        // The response keys use hyphens (zh-CN, pt-BR) while the fields use underscores.
        m_db.country.names.zh_CN = json["country"]["names"]["zh-CN"];
        m_db.country.names.en = json["country"]["names"]["en"];
        m_db.country.names.de = json["country"]["names"]["de"];
        m_db.country.names.fr = json["country"]["names"]["fr"];
        m_db.country.names.pt_BR = json["country"]["names"]["pt-BR"];
        m_db.country.names.ru = json["country"]["names"]["ru"];
        m_db.isDetectSuccess = true;
        // The flag and data reach disk before m_country exposes them through the public getters.
        OG.Datastore.SaveModelToDisk<GeoipDb>();

        // m_country now shares the model's object rather than holding a separate copy.
        m_country = m_db.country;
        if (m_logEnabled) 
        {
            PrintInfo();
        }
    }
    /// <summary>
    /// When nothing has been detected it prints the model's default values instead, so its output
    /// is never empty.
    /// </summary>
    void PrintInfo()
    {
        if (m_country == null)
        {
            Debug.Log("[OGGeoip] :: PrintInfo (No Country Data)\n\nNo Detect Country(Use db default value).\n===== OGGeoip Data =====\niso code:[ " + m_db.country.iso_code + 
                      " ]\ngeoname id:[ " + m_db.country.geoname_id +
                      " ]\nnames ja:[ " + m_db.country.names.ja + 
                      " ]\nnames es:[ " + m_db.country.names.es + 
                      " ]\nnames zh_CN:[ " + m_db.country.names.zh_CN + 
                      " ]\nnames en:[ " + m_db.country.names.en + 
                      " ]\nnames de:[ " + m_db.country.names.de + 
                      " ]\nnames fr:[ " + m_db.country.names.fr + 
                      " ]\nnames pt_BR:[ " + m_db.country.names.pt_BR + 
                      " ]\nnames ru:[ " + m_db.country.names.ru + 
                      " ]\n===== ========= =====\n");
        }
        else
        {
            Debug.Log("[OGGeoip] :: PrintInfo (Have Country Data)\n\n===== OGGeoip Data =====\niso code:[ " + m_country.iso_code + 
                      " ]\ngeoname id:[ " + m_country.geoname_id +
                      " ]\nnames ja:[ " + m_country.names.ja + 
                      " ]\nnames es:[ " + m_country.names.es + 
                      " ]\nnames zh_CN:[ " + m_country.names.zh_CN + 
                      " ]\nnames en:[ " + m_country.names.en + 
                      " ]\nnames de:[ " + m_country.names.de + 
                      " ]\nnames fr:[ " + m_country.names.fr + 
                      " ]\nnames pt_BR:[ " + m_country.names.pt_BR + 
                      " ]\nnames ru:[ " + m_country.names.ru + 
                      " ]\n===== ========= =====\n");
        }
    }
    #endregion

    #region Editor
    /// <summary>
    /// The three lookup buttons print "No Detect Country" when their value is null or empty, which
    /// is the case before detection.
    /// </summary>
    public void _RegisterBackdoor()
    {
        OG.Backdoor.AddTitle("[ OGGeoip ]");
        OG.Backdoor.AddButton("Print Info", () => 
        {
            PrintInfo();
        });
        OG.Backdoor.AddButton("Enable/Disable Logs", () => 
        {
            OG.Geoip.LogEnabled = !OG.Geoip.LogEnabled;
            OGUtil.SendStatusToBackdoor("Geoip Log Enabled = " + OG.Geoip.LogEnabled);
        });
        OG.Backdoor.AddButton("Country Iso Code", () => 
        {
            string debugMsg = string.IsNullOrEmpty(CountryIsoCode)? "No Detect Country\n": "[OGGeoip] Country Iso Code: [ " + CountryIsoCode +  " ]\n";
            OGUtil.SendStatusToBackdoor(debugMsg);
            Debug.Log(debugMsg);
        });
        OG.Backdoor.AddButton("Country Name", () => 
        {
            string debugMsg = string.IsNullOrEmpty(CountryName)? "No Detect Country\n": "[OGGeoip] Country Name: [ " + CountryName +  " ]\n";
            OGUtil.SendStatusToBackdoor(debugMsg);
            Debug.Log(debugMsg);
        });
        OG.Backdoor.AddButton("Geoname Id", () => 
        {
            string debugMsg = string.IsNullOrEmpty(GeonameId)? "No Detect Country\n": "[OGGeoip] Geoname Id: [ " + GeonameId +  " ]\n";
            OGUtil.SendStatusToBackdoor(debugMsg);
            Debug.Log(debugMsg);
        }); 
    }
    #endregion

    #region class GeoipDb
    /// <summary>
    /// Persisted detection state; isDetectSuccess tells Init whether country holds a real lookup
    /// result or only defaults.
    /// </summary>
    public class GeoipDb
    {
        public bool isDetectSuccess = false;
        public CountryData country = new CountryData();
        /// <summary>
        /// The field defaults fill a fresh model and are what PrintInfo shows before detection. The
        /// public getters never return them, because m_country stays null until detection succeeds.
        /// </summary>
        public class CountryData
        {
            // country default value
            public string iso_code = "US";
            public string geoname_id = "6252001";
            public Names names = new Names();
            /// <summary>
            /// One name per supported language, chosen from by CountryName.
            /// </summary>
            public class Names
            {
                public string ja = "アメリカ合衆国";
                public string es = "Estados Unidos";
                public string zh_CN = "美国";
                public string en = "United States";
                public string de = "USA";
                public string fr = "États-Unis";
                public string pt_BR = "Estados Unidos";
                public string ru = "Сша";
            }
        }
    }
    #endregion
}
