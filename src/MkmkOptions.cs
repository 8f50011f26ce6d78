/*
 * Holds build options, made of four flags and a free-text extra option, kept in mkmkOptions.xml
 * under the current workspace's ToolsData\VisualStudio folder. Get starts from defaults, with all
 * flags false and an empty extra option, and overrides them with whatever the file holds. Unlike
 * ExpPlatformConfig, it never writes the file itself, so nothing is saved until a caller calls
 * Write. Write rebuilds the whole file from the current values, and the element names it uses must
 * match those Get looks for.
 */
namespace QuavaNex.VisualStudio.CATSCMBase
{
    using System;
    using System.IO;
    using System.Xml;

    public class MkmkOptions
    {
        #region consts

        /// <summary>
        /// Same folder suffix as ExpPlatformConfig, so both files sit side by side.
        /// </summary>
        private const string ToolsdataVs = @"\ToolsData\VisualStudio";

        #endregion

        #region members

        // surcouche de l'atribut Warning
        private bool m_Warning;
        // surcouche de l'atribut Edit
        private bool m_Edit;
        // surcouche de l'atribut Debug
        private bool m_Debug;
        // surcouche de l'atribut Force
        private bool m_Force;

        // surcouche de l'atribut ExtraOption
        private string m_ExtraOption;

        #endregion

        #region properties

        public bool Warning
        {
            get { return m_Warning; }
            set { m_Warning = value; }
        }

        public bool Edit
        {
            get { return m_Edit; }
            set { m_Edit = value; }
        }

        public bool Debug
        {
            get { return m_Debug; }
            set { m_Debug = value; }
        }

        public bool Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }

        public string ExtraOption
        {
            get { return m_ExtraOption; }
            set { m_ExtraOption = value; }
        }
        #endregion

        #region constructors

        /// <summary>
        /// prevent explicit use of costructor
        /// <see cref="Get"/> method.
        /// </summary>
        private MkmkOptions()
        {
            // by default extraOption is empty
            ExtraOption = "";
        }

        #endregion

        #region methods

        /// <summary>
        /// Read and parse the configuration file
        /// </summary>
        /// <returns>the initialized MkmkOptions object</returns>
        public static MkmkOptions Get()
        {
            // Constructed with the defaults, which are returned unchanged when the file is absent
            // or unreadable.
            MkmkOptions mkmkOptions = new MkmkOptions();
            if (File.Exists(FilePath))
            {
                // Errors are swallowed; options parsed before the failure keep their parsed
                // values.
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // Resolution of external references is turned off before loading.
                    doc.XmlResolver = null;
                    doc.Load(FilePath);

                    // Only a root named MkmkOptions is read; any other root yields the defaults.
                    if (doc.DocumentElement != null && "MkmkOptions".Equals(doc.DocumentElement.Name))
                    {
                        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                        {
                            // Names are matched case-sensitively, so "ExtraOption" would be
                            // ignored and only "extraOption" is read.
                            string nodeName = node.Name;

                            switch (nodeName)
                            {
                                case "Warning":
                                    // Boolean.Parse accepts "True" or "False" in any case, with
                                    // surrounding spaces. Any other text throws and ends the loop,
                                    // so later elements keep their defaults.
                                    mkmkOptions.Warning = Boolean.Parse(node.InnerText);
                                    break;

                                case "Edit":
                                    mkmkOptions.Edit = Boolean.Parse(node.InnerText);
                                    break;

                                case "Debug":
                                    mkmkOptions.Debug = Boolean.Parse(node.InnerText);
                                    break;

                                case "Force":
                                    mkmkOptions.Force = Boolean.Parse(node.InnerText);
                                    break;

                                case "extraOption":
                                    // Inner text is taken as is, including an empty string.
                                    mkmkOptions.ExtraOption = node.InnerText;
                                    break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return mkmkOptions;
        }

        /// <summary>
        /// Tells whether Get will find a saved file or return pure defaults.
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
            // The folder is created when missing; the old file is replaced only once the new one
            // is saved.
            if(!Directory.Exists(DirectoryPath))
                Directory.CreateDirectory(DirectoryPath);
            // Any exception while building or saving is swallowed.
            try
            {
                // START CREATE XML FILE

                // Create new XML document
                XmlDocument xmlDoc = new XmlDocument();

                // Create XML declaration
                XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);

                // Create main XML element
                XmlElement rootNode = xmlDoc.CreateElement("MkmkOptions");

                // Assign these two nodes to the XML document
                xmlDoc.InsertBefore(xmldecl, xmlDoc.DocumentElement);
                // The root is appended after the declaration, so the declaration stays first in
                // the saved file.
                xmlDoc.AppendChild(rootNode);

                // Create nodes of the option items
                // and their values as XML elements, using .InnerText attribute

                XmlElement warningServerNode = xmlDoc.CreateElement("Warning");
                // bool.ToString gives "True" or "False", which Boolean.Parse in Get reads back.
                warningServerNode.AppendChild(xmlDoc.CreateTextNode(Warning.ToString()));
                rootNode.AppendChild(warningServerNode);

                XmlElement editServerNode = xmlDoc.CreateElement("Edit");
                editServerNode.AppendChild(xmlDoc.CreateTextNode(Edit.ToString()));
                rootNode.AppendChild(editServerNode);

                XmlElement debugServerNode = xmlDoc.CreateElement("Debug");
                debugServerNode.AppendChild(xmlDoc.CreateTextNode(Debug.ToString()));
                rootNode.AppendChild(debugServerNode);

                XmlElement forceServerNode = xmlDoc.CreateElement("Force");
                forceServerNode.AppendChild(xmlDoc.CreateTextNode(Force.ToString()));
                rootNode.AppendChild(forceServerNode);

                // Written with the lower-case name that Get matches.
                XmlElement extraOptionServerNode = xmlDoc.CreateElement("extraOption");
                extraOptionServerNode.AppendChild(xmlDoc.CreateTextNode(ExtraOption));
                rootNode.AppendChild(extraOptionServerNode);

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
        /// Rebuilt from CurrentWorkspacePath on every access, so the options follow the active
        /// workspace.
        /// </summary>
        private static string FilePath
        {
            get { return DirectoryPath + @"\mkmkOptions.xml"; }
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
