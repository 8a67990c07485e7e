/*
 * Serializable record of one change-log entry: history entry id, an integer action code, item id,
 * language name, version number, item path, user name, creation time and additional info.
 * ChangeLogUtils fills it from Sitecore history entries. When it cascades a security change to a
 * descendant item, it stores version -1 and uses the descendant's content path.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService
{
    [Serializable]
    public class ChangedItem
    {
        private string m_EntryId;
        /// <summary>
        /// Holds the numeric value of a Sitecore HistoryAction, cast to int by ChangeLogUtils; the
        /// action's name is not kept.
        /// </summary>
        private int m_Action;
        private string m_ItemId;
        private string m_Language;
        private Int32 m_Version; //-1 = no version
        private string m_Path;
        private string m_UserName;
        /// <summary>
        /// Created is the time of the history entry; cascaded descendants reuse the time of the
        /// entry that triggered them.
        /// </summary>
        private DateTime m_Created;
        private string m_AdditionalInfo;


        public string EntryID
        {
            get
            {
                return m_EntryId;
            }
            set
            {
                m_EntryId = value;
            }
        }


        public int Action
        {
            get
            {
                return m_Action;
            }
            set
            {
                m_Action = value;
            }
        }


        public string ItemID
        {
            get
            {
                return m_ItemId;
            }
            set
            {
                m_ItemId = value;
            }
        }


        public string Language
        {
            get
            {
                return m_Language;
            }
            set
            {
                m_Language = value;
            }
        }


        public Int32 Version
        {
            get
            {
                return m_Version;
            }
            set
            {
                m_Version = value;
            }
        }


        public string Path
        {
            get
            {
                return m_Path;
            }
            set
            {
                m_Path = value;
            }
        }


        public string UserName
        {
            get
            {
                return m_UserName;
            }
            set
            {
                m_UserName = value;
            }
        }


        public DateTime Created
        {
            get
            {
                return m_Created;
            }
            set
            {
                m_Created = value;
            }
        }


        public string AdditionalInfo
        {
            get
            {
                return m_AdditionalInfo;
            }
            set
            {
                m_AdditionalInfo = value;
            }
        }


        /// <summary>
        /// Assigns every value through its property without checks, so nulls and any version number
        /// are stored as given.
        /// </summary>
        public ChangedItem(string p_EntryID, int p_Action, string p_ItemID, string p_Language,
                           Int32 p_Version, string p_Path, string p_UserName, DateTime p_Created,
                           string p_AdditionalInfo)
        {
            EntryID = p_EntryID;
            Action = p_Action;
            ItemID = p_ItemID;
            Language = p_Language;
            Version = p_Version;
            Path = p_Path;
            UserName = p_UserName;
            Created = p_Created;
            AdditionalInfo = p_AdditionalInfo;
        }

        /// <summary>
        /// Leaves strings null, numbers 0 and Created at DateTime.MinValue; serializers that need a
        /// public parameterless constructor can use it.
        /// </summary>
        public ChangedItem()
        {
        }
    }
}
