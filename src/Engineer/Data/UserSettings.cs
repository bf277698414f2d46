/*
 * Stores user preferences and keeps them as XML in preferences.dat, a path resolved against the
 * current working directory. LoadFromFile fills Static.UserSettings from that file, falling back
 * to a fresh default instance when the file is missing, cannot be read or does not deserialize.
 * SaveToFile writes the current Static.UserSettings back to the same file.
 */
using System;

using Engineer;
using Engineer.Data;
using System.IO;

namespace Engineer.Data
{
    [Serializable]
    public class UserSettings
    {
        /// <summary>
        /// XmlSerializer writes public fields such as these, and because it creates the object
        /// through the parameterless constructor, an element absent from the file keeps the default
        /// set here.
        /// </summary>
        public bool AutoConnect = false;
        public int AutoConnectPort = 1;
        public bool AutoSync = true;
        public bool firstTime = false;
        public Wizzards.SyncDirection DefaultSyncDirection = global::Engineer.Wizzards.SyncDirection.FromHardware;
        public System.Drawing.Drawing2D.SmoothingMode smoothing_mode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;

        public FilterSelectivity filter_selectivity = FilterSelectivity.Bandwidth;

        [Serializable]
        public enum FilterSelectivity
        {
            Q,
            Bandwidth,
        }

        private static string filename = "preferences.dat";
        public static void LoadFromFile()
        {
            if (!File.Exists(filename))
            {
                Static.UserSettings = new UserSettings();
                return;
            }
            try
            {
                using (Stream stream = new FileStream(filename,FileMode.Open))
                {
                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(UserSettings));
                    UserSettings us = serializer.Deserialize(stream) as UserSettings;
                    if (us != null)
                    {
                        Static.UserSettings = us;
                    }
                    else
                    {
                        Static.UserSettings = new UserSettings();
                    }
                    stream.Close();
                }
            }
            catch
            {
                // Any read or parse failure, including a malformed file, is swallowed and replaced
                // by defaults, so this method never leaves Static.UserSettings unassigned.
                Static.UserSettings = new UserSettings();
                return;
            }
        }

        public static void SaveToFile()
        {
            if (Static.UserSettings != null)
            {
                // FileMode.Create truncates an existing file before writing, and exceptions thrown
                // by Serialize are ignored.
                using (Stream stream = new FileStream(filename, FileMode.Create))
                {
                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(UserSettings));
                    try
                    {
                        serializer.Serialize(stream, Static.UserSettings);
                        stream.Close();
                    }
                    catch
                    {

                    }
                    
                }
            }
        }
    }
}
