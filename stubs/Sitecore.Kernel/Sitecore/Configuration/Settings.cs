// Stand-in for the host's Sitecore.Configuration.Settings: reads the <settings> of the host config.
using System;

namespace Sitecore.Configuration
{
    public static class Settings
    {
        public static string GetSetting(string name)
        {
            return GetSetting(name, string.Empty);
        }

        public static string GetSetting(string name, string defaultValue)
        {
            var node = Factory.GetConfigNode("settings/setting[@name='" + name + "']") as System.Xml.XmlElement;
            return node != null && node.HasAttribute("value") ? node.GetAttribute("value") : defaultValue;
        }

        public static bool GetBoolSetting(string name, bool defaultValue)
        {
            return bool.TryParse(GetSetting(name, null), out var value) ? value : defaultValue;
        }

        public static int GetIntSetting(string name, int defaultValue)
        {
            return int.TryParse(GetSetting(name, null), out var value) ? value : defaultValue;
        }

        public static string DataFolder
        {
            get { return GetSetting("DataFolder", "/App_Data"); }
        }

        public static string LogFolder
        {
            get { return GetSetting("LogFolder", DataFolder + "/logs"); }
        }

        public static string TempFolderPath
        {
            get { return GetSetting("TempFolder", "/temp"); }
        }

        public static string InstanceName
        {
            // Falls back to the machine name alone; Sitecore's default joins the machine name with
            // the IIS site name.
            get { return GetSetting("InstanceName", Environment.MachineName); }
        }
    }
}
