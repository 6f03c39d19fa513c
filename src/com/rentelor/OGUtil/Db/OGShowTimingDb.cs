/*
 * Keeps a persisted per-identifier record of the last show time and the show count, loaded from
 * and saved through OGDatastore. The static Db property loads the model lazily and upgrades its
 * schema version before use. GetData creates and saves an entry for an unknown identifier, and
 * SaveData stamps the time and increments the count.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using com.rentelor.OGUtil.Db;


namespace com.rentelor.OGUtil.Db
{
    public class OGShowTimingDb
    {
        public int dbSchemaVersion;
        public List<ShowTimingData> dataList = new List<ShowTimingData>();
        /// <summary>
        /// XmlIgnore keeps the code's target version out of the saved data. Only dbSchemaVersion is
        /// stored.
        /// </summary>
        [ XmlIgnore ]
        public int AppDbSchemaVersion = 1;


        private static OGShowTimingDb s_db = null;
        private static OGShowTimingDb Db {
            get {
                if ( s_db == null ) {
                    s_db = OGDatastore.Instance.GetModel<OGShowTimingDb>();
                }
                
                // For a stored version 0, case 0 does nothing, then the increment makes it 1,
                // which equals the target. The result is saved and the loop ends. For any other
                // lower version, the default case jumps to the target before the increment.
                while ( s_db.dbSchemaVersion < s_db.AppDbSchemaVersion ) {
                    switch (s_db.dbSchemaVersion) {
                        case 0: {
                                break;
                            }
                        default: {
                                s_db.dbSchemaVersion = s_db.AppDbSchemaVersion;
                                break;
                            }
                    }
                    s_db.dbSchemaVersion++;
                    OGDatastore.Instance.SaveModelToDisk<OGShowTimingDb>();
                }

                return s_db;
            }
        }

        public static ShowTimingData GetData(string identifier) {
            ShowTimingData data = null;
            // Linear search that returns the first entry whose identifier matches.
            foreach ( var eachData in Db.dataList ) {
                if ( eachData.identifier == identifier ) {
                    data = eachData;
                    break;
                }
            }

            // An unknown identifier gets a new entry with time and count at 0, saved at once.
            if ( data == null ) {
                data = new ShowTimingData();
                data.identifier = identifier;
                Db.dataList.Add( data );
                OGDatastore.Instance.SaveModelToDisk<OGShowTimingDb>();
            }
            return data;
        }

        /// <summary>
        /// For a new identifier this saves twice: once on creation and once after the update.
        /// </summary>
        public static void SaveData(string identifier, int lastShowTime) {
            var data = GetData( identifier );
            data.lastShowTime = lastShowTime;
            data.showCount++;
            OGDatastore.Instance.SaveModelToDisk<OGShowTimingDb>();
        }
    }
    

    public class ShowTimingData
    {
        public string identifier = string.Empty;
        public int lastShowTime;
        public int showCount;
    }

}
