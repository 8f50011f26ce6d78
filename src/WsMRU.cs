/*
 * Remembers recently opened workspaces in two lists, one for SCM workspaces and one for others,
 * persisted with XmlSerializer in the WsMRU.xml user settings file. The single instance is read
 * from that file on first access to Instance and is written back only when Save is called.
 * WsOpenInfo describes one workspace entry and is what the lists hold.
 */
namespace QuavaNex.VisualStudio.CATSCMBase
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    public class WsMRU
    {
        [NonSerialized]
        private static readonly object Padlock = new Object();

        private static WsMRU _instance;

        private List<WsOpenInfo> _scmWsRU;
        private List<WsOpenInfo> _nonScmWsRU;

        /// <summary>
        /// Static, so XmlSerializer neither saves nor restores it; it lives only for the session.
        /// </summary>
        private static WsOpenInfo _currentWorkspaceInfo;

        private WsMRU()
        {
            // The lists start empty, so a first run without a settings file still has usable
            // lists.
            ScmWsRU = new List<WsOpenInfo>();
            NonScmWsRU = new List<WsOpenInfo>();
        }

        public List<WsOpenInfo> ScmWsRU
        {
            get { return _scmWsRU; }
            set { _scmWsRU = value; }
        }

        public List<WsOpenInfo> NonScmWsRU
        {
            get { return _nonScmWsRU; }
            set { _nonScmWsRU = value; }
        }

        private static string SettingFileName
        {
            get
            {
                return CatToolServices.UserSettingsPath("WsMRU.xml");
            }
        }

        public static WsOpenInfo CurrentWorkspaceInfo
        {
            get { return _currentWorkspaceInfo; }
            set { _currentWorkspaceInfo = value; }
        }

        private static WsMRU Read()
        {
            WsMRU mruWs = new WsMRU();
            StreamReader sReader = null;
            // A missing file gives empty lists; an unreadable one shows a message box and also
            // gives empty lists.
            if (File.Exists(SettingFileName))
            {
                try
                {
                    sReader = new StreamReader(SettingFileName);
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(WsMRU));
                    mruWs = (WsMRU)xmlSerializer.Deserialize(sReader);
                    sReader.Close();
                }
                catch
                {
                    if (sReader != null) sReader.Close();

                    MessageBox.Show("Setting file not readable.");
                }
            }

            return mruWs;
        }

        public void Save()
        {
            // The writer is opened outside the try, so a failure to open the file reaches the
            // caller. Serialization errors are swallowed, and the file is still closed.
            var sWritter = new StreamWriter(SettingFileName);
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(WsMRU));
                xmlSerializer.Serialize(sWritter, this);
            }
            catch (Exception)
            {
                // don't care about errors
            }
            sWritter.Close();
        }

        public static WsMRU Instance
        {
            get
            {
                // The lock makes sure only one caller runs Read; later calls return the same
                // instance.
                lock (Padlock)
                {
                    return _instance ?? (_instance = Read());
                }
            }
        }
    }

    public class WsOpenInfo
    {
        private string _name;
        private string _level;
        private bool _disableRt;
        private bool _mode32;
        private string _solutionPath;
        private string _imageName;
        private string _startProgram;

        /// <summary>
        /// Public parameterless constructor used by XmlSerializer when rebuilding list entries.
        /// </summary>
        public WsOpenInfo()
        {
        }

        public WsOpenInfo(string name, string level, string image, string solutionPath, 
            bool disableRt, bool mode32, string startProgram = "")
        {
            Name = name;
            Level = level;
            ImageName = image;
            SolutionPath = solutionPath;
            DisableRt = disableRt;
            Mode32 = mode32;
            // An empty or omitted start program falls back to the Exe setting as it stands at
            // construction. For example, "" with Exe set to "a.exe" stores "a.exe", and later
            // changes to Exe do not affect it.
            StartProgram = string.IsNullOrEmpty(startProgram) ? Properties.Settings.Default.Exe : startProgram;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Level
        {
            get { return _level; }
            set { _level = value; }
        }

        public bool DisableRt
        {
            get { return _disableRt; }
            set { _disableRt = value; }
        }

        public bool Mode32
        {
            get { return _mode32; }
            set { _mode32 = value; }
        }

        public string SolutionPath
        {
            get { return _solutionPath; }
            set { _solutionPath = value; }
        }

        public string ImageName
        {
            get { return _imageName; }
            set { _imageName = value; }
        }

        public string StartProgram
        {
            get { return _startProgram; }
            set { _startProgram = value; }
        }
    }
}
