/*
 * Holds the server, dashboard and space settings of the platform, kept in ExpPlatformConfig.xml
 * under the current workspace's ToolsData\VisualStudio folder. Get is the only way to build an
 * instance. It reads the XML file when it exists; otherwise it runs a TCK command, takes values
 * from fixed lines of its trace and writes them to the file, so later calls read from disk. Write
 * rebuilds the whole file from the three current values.
 */
namespace QuavaNex.VisualStudio.CATSCMBase
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Xml;

    public class ExpPlatformConfig
    {
        #region consts

        /// <summary>
        /// Appended to the workspace path; MkmkOptions uses the same folder.
        /// </summary>
        private const string ToolsdataVs = @"\ToolsData\VisualStudio";

        #endregion

        #region members

        /// <summary>
        /// All three stay null unless Get finds them in the file or in the command output.
        /// </summary>
        private string m_Server;
        private string m_Dashboard;
        private string m_Space;

        #endregion

        #region properties

        public string Server
        {
            get { return m_Server; }
            set { m_Server = value; }
        }

        public string Dashboard
        {
            get { return m_Dashboard; }
            set { m_Dashboard = value; }
        }

        public string Space
        {
            get { return m_Space; }
            set { m_Space = value; }
        }
        #endregion

        #region constructors

        /// <summary>
        /// prevent explicit use of costructor
        /// <see cref="Get"/> method.
        /// </summary>
        private ExpPlatformConfig()
        {
        }

        #endregion

        #region methods

        /// <summary>
        /// Read and parse the configuration file
        /// </summary>
        /// <returns>the initialized ExpPlatformConfig object</returns>
        public static ExpPlatformConfig Get()
        {
            ExpPlatformConfig expConfig = new ExpPlatformConfig();
            if (File.Exists(FilePath))
            {
                // Any load error is swallowed; values read before the failure are kept.
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, external DTDs or entities referenced by the file are not
                    // fetched.
                    doc.XmlResolver = null;
                    doc.Load(FilePath);

                    // A missing or differently named root leaves all values null without error.
                    if (doc.DocumentElement != null && "ExpPlatform".Equals(doc.DocumentElement.Name))
                    {
                        // Unknown child elements are skipped, and a repeated element keeps its
                        // last value.
                        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                        {
                            string nodeName = node.Name;

                            switch (nodeName)
                            {
                                case "Server":
                                    expConfig.Server = node.InnerText;
                                    break;

                                case "Dashboard":
                                    expConfig.Dashboard = node.InnerText;
                                    break;

                                case "Space":
                                    expConfig.Space = node.InnerText;
                                    break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // The trace is read right after ExecuteDosCommand returns, so the values come from
                // whatever output it has collected by then.
                var dosCmd = new CatDosCommand("TCK", "mkSetEnoviaEnv -print", "Retrieve ENOVIA environment");
                CatToolServices.Instance.ExecuteDosCommand(dosCmd);
                string result = dosCmd.Trace.ToString();

                // Blank lines are dropped before indexing, so they do not shift the positions read
                // below.
                string[] lines = result.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

                // At least 22 non-empty lines are needed. With 21 or fewer, nothing is set and no
                // file is written, so the next Get runs the command again.
                if (lines.Count() > 21)
                {
                    // Each value skips the first two characters of its line; for example, a line
                    // "abcdef" gives "cdef".
                    expConfig.Server = lines[3].Substring(2);
                    expConfig.Dashboard = lines[18].Substring(2);
                    expConfig.Space = lines[19].Substring(2);

                    // Checked only in debug builds; an empty value passes.
                    Debug.Assert(expConfig.Dashboard.Length > 0 ? expConfig.Dashboard.Contains("3DDashboard") : true);
                    Debug.Assert(expConfig.Space.Length > 0 ? expConfig.Space.Contains("3DSpace") : true);

                    expConfig.Write();
                }
            }

            return expConfig;
        }

        /// <summary>
        /// Tells whether Get will read the file or fall back to the command.
        /// </summary>
        public static bool SavedOnDisk()
        {
            return File.Exists(FilePath);
        }

        /// <summary>
        /// Write the current values in the configuration file
        /// </summary>
        public void Write()
        {
            // The folder is created when missing, and the old file is replaced only once the new
            // one is saved; any exception while building or saving is swallowed.
            if (!Directory.Exists(DirectoryPath))
                Directory.CreateDirectory(DirectoryPath);
            try
            {
                // START CREATE XML FILE

                // Create new XML document
                XmlDocument xmlDoc = new XmlDocument();

                // Create XML declaration
                XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);

                // Create main XML element
                XmlElement rootNode = xmlDoc.CreateElement("ExpPlatform");

                // Assign these two nodes to the XML document
                xmlDoc.InsertBefore(xmldecl, xmlDoc.DocumentElement);
                xmlDoc.AppendChild(rootNode);

                // Create nodes of the config items
                // and their values as XML elements, using .InnerText attribute

                XmlElement serverServerNode = xmlDoc.CreateElement("Server");
                serverServerNode.AppendChild(xmlDoc.CreateTextNode(Server.ToString()));
                rootNode.AppendChild(serverServerNode);

                XmlElement dashboardServerNode = xmlDoc.CreateElement("Dashboard");
                dashboardServerNode.AppendChild(xmlDoc.CreateTextNode(Dashboard.ToString()));
                rootNode.AppendChild(dashboardServerNode);

                XmlElement spaceServerNode = xmlDoc.CreateElement("Space");
                spaceServerNode.AppendChild(xmlDoc.CreateTextNode(Space.ToString()));
                rootNode.AppendChild(spaceServerNode);

                // Save XML document
                xmlDoc.Save(FilePath + ".new");
                if (File.Exists(FilePath))
                    File.Delete(FilePath);
                File.Move(FilePath + ".new", FilePath);
            }
            catch (Exception)
            {
                // don't care about errors
            }
        }

        /// <summary>
        /// Recomputed on every access, so a change of CurrentWorkspacePath redirects both reads and
        /// writes.
        /// </summary>
        private static string FilePath
        {
            get { return DirectoryPath + @"\ExpPlatformConfig.xml"; }
        }


        private static string DirectoryPath
        {
            get
            {
                return CatToolServices.Instance.CurrentWorkspacePath + ToolsdataVs;
            }
        }

        #endregion
    }
}
