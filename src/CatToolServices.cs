using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.VSHelp80;
using Help1 = Microsoft.VisualStudio.VSHelp.Help;
using Color = System.Drawing.Color;
using Process = System.Diagnostics.Process;
using Thread = System.Threading.Thread;
using System.Reflection;

using CATCMWSInterop = QuavaNex.VisualStudio.CATWSInterop;

namespace QuavaNex.VisualStudio.CATSCMBase
{
    /// <summary>
    /// Singleton class that contains basic services associated to CATIA TCK Restrained Runtime Tools
    /// </summary>
    public class CatToolServices : SCATToolServices
    {
        #region constants

        private const String TCK_INIT = "TCK.INIT.2012";
        private const String TCK_TS = "TCK.TS.2012";

        #endregion

        #region constructor

        private CatToolServices()
        {
            ActualEnvironmentString = string.Empty;
            DefaultEnvironmentString = string.Empty;
            CommandList = new List<IDosCommand>();
            CancelList = new List<String>();
            CurrentWorkspacePath = "";
            TempWorkspacePath = string.Empty;
            DisableRuntime = false;
            Need64BitTool = false;
            CustomSolution = "";
            CommandBuffer = new List<CatDosCommand>();
            CommandSemaphore = false;

            System.Timers.Timer t = new System.Timers.Timer(1000);
            t.Elapsed += new ElapsedEventHandler(Timer_Elapsed);
            t.Start();
        }

        #endregion


        #region members

        public String ActualEnvironmentString { get; set; } // Current Environment String
        private String DefaultEnvironmentString { get; set; } // Default Environment String
        public static int DebugMode { get; set; }
        // Trace or not
        private readonly Object _lock = new Object();
        private readonly CatLogManager _logMngt = new CatLogManager();

        private static String _scmVersion = "";
        public static String ScmVersion 
        {
            get { return CatToolServices._scmVersion; }
            set { CatToolServices._scmVersion = value; }
        }

        /// <summary>
        /// Get the startup values
        /// </summary>
        public Dictionary<String, String> StartDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Get the environment values after Tools Environment definition
        /// </summary>
        public Dictionary<String, String> afterInitDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Get the environment values after TCK profiling definition
        /// </summary>
        public Dictionary<String, String> afterProfileDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Get the delta environment values during release production
        /// </summary>
        public Dictionary<String, String> afterChangeDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Get the environment values of the runtime
        /// </summary>
        public Dictionary<String, String> runtimeDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Get or set the list of command identifier to cancel from command history.
        /// </summary>
        public List<String> CancelList { get; private set; }

        /// <summary>
        /// Get the list of command executed since beginning.
        /// </summary>
        public List<IDosCommand> CommandList { get; private set; }

        /// <summary>
        /// Get or set the identification of the current requester.
        /// </summary>
        public object CurrentIntent { get; set; }

        /// <summary>
        /// Contains current working root path associated to current solution.
        /// </summary> 
        public String CurrentWorkspacePath { get; set; }

        /// <summary>
        /// Contains solution user defined.
        /// </summary> 
        public String CustomSolution { get; set; }

        /// <summary>
        /// Contains true if runtime must not be regenerated.
        /// </summary> 
        public Boolean DisableRuntime { get; set; }

        /// <summary>
        /// If true, forces the option tool_level64 for building tools
        /// </summary> 
        public Boolean Need64BitTool { get; set; }

        private ProcessStartInfo _PsiInit = null;

        /// <summary>
        /// Retrieve common process information for starting processes like dos command
        /// </summary>
        public ProcessStartInfo PsiInit
        {
            get
            {
                if (_PsiInit == null) _PsiInit = new ProcessStartInfo(GenericFilePath)
                {
                    CreateNoWindow = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false
                };
                return _PsiInit;
            }
        }

        /// <summary>
        /// A copy of PsiInit for one process, so that commands run at the same time don't share their arguments and environment
        /// </summary>
        private ProcessStartInfo NewStartInfo()
        {
            ProcessStartInfo psi = PsiInit;
            return new ProcessStartInfo(psi.FileName)
            {
                CreateNoWindow = psi.CreateNoWindow,
                RedirectStandardOutput = psi.RedirectStandardOutput,
                RedirectStandardError = psi.RedirectStandardError,
                UseShellExecute = psi.UseShellExecute
            };
        }

        /// <summary>
        /// Retrieve the queue command dos window
        /// </summary>
        public Window QueueCmdWnd {
          get { return LogManagement.QueueCmdWnd; }
        }

        /// <summary>
        /// Retrieve or set the History treeview
        /// </summary>
        public TreeView QueueTreeView {
          get { return LogManagement.QueueTreeView; } 
          set { LogManagement.QueueTreeView = value; }
        }

        private IServiceProvider _serviceProvider = null;

        /// <summary>
        /// Retrieve or set the Service provider provided by CATIA plugin
        /// </summary>
        public IServiceProvider ServiceProvider
        {
            get { return _serviceProvider; }
        }

        /// <summary>
        /// Contains temporary root path while selecting new solution.
        /// </summary> 
        public string TempWorkspacePath { get; set; }

        /// <summary>
        /// Retrieve the name of the current workspace
        /// </summary>
        public string WorkspaceName { get; set; }

        private static String _VisualVersion = "";

        private List<CatDosCommand> CommandBuffer { get; set; }
        private Boolean CommandSemaphore { get; set; }

        #endregion




        #region sharable member access or modification

        /// <summary>
        /// Get singleton
        /// </summary>
        private static readonly CatToolServices _instance = new CatToolServices();

        /// <summary>
        /// Get the singleton instance of the class
        /// </summary>
        public static CatToolServices Instance 
        {
          get{ return _instance; } 
        }

        /// <summary>
        /// Set this private object when Shell executes a process even if the Dll is not initialised,thanks to disableCnc3.cmd
        /// </summary>
        private String _GenericFilePath = String.Empty;

        /// <summary>
        /// Create once the batch file to set environment variables to force shell to respect the variables.
        /// </summary>
        private String GenericFilePath
        {
            get
            {
                if (String.IsNullOrEmpty(_GenericFilePath))
                {
                    _GenericFilePath = Path.ChangeExtension(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), "bat");
                    using (StreamWriter writer = new StreamWriter(_GenericFilePath, false))
                    {
                        writer.WriteLine("@echo off");
                        writer.WriteLine("call %*");
                        writer.WriteLine("@echo on");
                    }
                }
                return _GenericFilePath;
            }
        }

        /// <summary>
        /// Access object to lock
        /// </summary>
        private Object Lock 
        {
          get{ return _lock; }
        } 

        /// <summary>
        /// Get the log manager
        /// </summary>
        private CatLogManager LogManagement
        {
          get{ return _logMngt; }
        } 

        /// <summary>
        /// Initonalisation Once Dll is loaded in CATIA , retreive the Service Provider from CnCToolBar
        /// </summary>
        /// <param name="serviceProvider"></param>
        public Boolean Initialize(IServiceProvider serviceProvider)
        {
            if (serviceProvider == null)
                throw new ArgumentNullException("serviceProvider");
            _serviceProvider = serviceProvider;
            return true;
        }

        /// <summary>
        /// Get the current environment string to use.
        /// </summary>
        public String BuildEnv
        {
            get { return (ActualEnvironmentString.Length>0)?ActualEnvironmentString:DefaultEnvironmentString; }
        }

        /// <summary>
        /// Remove temporary environment file
        /// </summary>
        public void CleanEnv()
        {
            if (File.Exists(_GenericFilePath)) File.Delete(_GenericFilePath);
            // The next command gets a new batch file, unless the host gave its own interpreter
            if (_PsiInit != null && _PsiInit.FileName == _GenericFilePath) _PsiInit = null;
            _GenericFilePath = String.Empty;
            afterProfileDictionary.Clear();
            afterChangeDictionary.Clear();
            runtimeDictionary.Clear();
        }

        /// <summary>
        /// Retrieve the value corresponding at the specified key of the environemnt variable.
        /// </summary>
        /// <param name="key">Variable name</param>
        /// <returns> Value associated or empty.</returns>
        public String GetEnvValue(String key)
        {
            if (key == null) throw new ArgumentNullException("key");
            String result = string.Empty;
            using (StringReader reader = new StringReader(ActualEnvironmentString))
            {
                while (reader.Peek() > 1)
                {
                    String sLine = reader.ReadLine();
                    if (sLine != null && sLine.StartsWith(key + "=", StringComparison.OrdinalIgnoreCase))
                    {
                        result = sLine.Substring(key.Length + 1, sLine.Length - key.Length - 1);
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Replace the current environement with new environment variables associated to the current tools level selected.
        /// </summary>
        /// <param name="newEnvironment">String obtained from a tck_profile1 Script command.</param>
        public Dictionary<String, String> OverWriteEnvironment(String newEnvironment)
        {
          if (newEnvironment == null) throw new ArgumentNullException("newEnvironment");
          ActualEnvironmentString = newEnvironment;
          return CreateEnvironmentDictionary();
        }

        /// <summary>
        /// Create the dictionary of environment variables
        /// </summary>
        /// <param name="Add">Flag to indicate merging</param>
        private Dictionary<String, String> CreateEnvironmentDictionary(int Add=1)
        {
          Dictionary<String, String> deltaDictionary = new Dictionary<string, string>();

          if (ActualEnvironmentString == null) return deltaDictionary;

          using (StringReader reader = new StringReader(ActualEnvironmentString))
          {
            IDictionary environmentVariables = Environment.GetEnvironmentVariables();
            // Convert in lower case and assign
            Dictionary<string, string> processVariablesLowercase = new Dictionary<string,string>();
            foreach (string s in environmentVariables.Keys)
            {
              processVariablesLowercase.Add(s.ToLower(), s);
            }
            
            while (reader.Peek() > 1)
            {
              String sLine = reader.ReadLine();
              if (sLine != null)
              {
                int index = sLine.IndexOf("=", StringComparison.Ordinal);

                if (index < 0)
                  continue;

                String sKey = sLine.Substring(0, index);
                String sKeyLower = sKey.ToLower();

                String sValue = sLine.Substring(index + 1);

                if (processVariablesLowercase.ContainsKey(sKeyLower) &&
                    sKey != processVariablesLowercase[sKeyLower])
                {
                  // Override key case (as most OS treatment are case insensitive) 
                  // to avoid inconsistency with current process variables
                  deltaDictionary[processVariablesLowercase[sKeyLower]] = sValue;
                }
                else
                {
                  // Unique key found (or unchanged case)
                  deltaDictionary[sKey] = sValue;
                }
              }
            }
          }

          return deltaDictionary;
        }
    
  /// <summary>
  /// Execute an executable process by the shell of visual studio by waiting it completion.By this way message are safely excuted without lost.
  /// </summary>
  /// <param name="command">command to execute</param>
  /// <returns>Exit Code</returns>
  public int ExecuteDosCommand(IDosCommand command)
  {
    if (command == null) throw new ArgumentNullException("command");

    Process process = new Process();

    //Add cancellable processs in to do list
    if (command.RegisterTrace)
    {
      _logMngt.AddNodeInToDoList2(command);
    }

    Thread t = new Thread(new ParameterizedThreadStart(command.ReadOutput)) 
    { 
      Name = command.Command 
    };

    Cursor.Current = Cursors.WaitCursor;
    Stopwatch stopwatch = new Stopwatch();
    try
    {
      stopwatch.Start();

      // Define command
      process.StartInfo = NewStartInfo();

      DefineProcessEnvironment(command, process);

      process.StartInfo.CreateNoWindow = true;
      process.StartInfo.WorkingDirectory = command.WorkingPath.Length > 0 ? command.WorkingPath : CurrentWorkspacePath;
      process.StartInfo.Arguments = string.Format("call {0}", command.Command);

      process.OutputDataReceived += new DataReceivedEventHandler(command.Process_OutputDataReceived);
      process.ErrorDataReceived += new DataReceivedEventHandler(command.Process_ErrorDataReceived);

      // Take working path if none
      command.WorkingPath = process.StartInfo.WorkingDirectory;

      // Activate output pane to display data
      if (command.OutputPane != null)
      {
          command.OutputPane.Clear();
          command.OutputPane.Activate();
          command.OutputPane.OutputString("===============================================\n" + "\n");
          command.OutputPane.OutputString("      " + command.CommandDescription + "\n");
          command.OutputPane.OutputString("      " + command.Command + "\n");
          command.OutputPane.OutputString("      " + command.WorkingPath);
          command.OutputPane.OutputString("\n" + "\n===============================================\n");
      }

      // Start process
      process.Start();
      t.Start(process);

      // Wait while processing running
      while (!process.HasExited)
      {
         process.PriorityBoostEnabled = true;
         process.WaitForExit(100);
         if (!command.IsModal) Application.DoEvents();
      }

      Application.DoEvents();
      t.Join();

      String output = process.StandardOutput.ReadToEnd();
      String errOutput = process.StandardError.ReadToEnd();

      command.Trace.Append(output);
      command.Errtrace = errOutput;

      if (command.OutputPane != null)
      {
           command.OutputPane.OutputString(output);
           command.OutputPane.OutputString(errOutput);
      }

      command.ExitCode = process.ExitCode;
      command.ComputeResult();

      command.SpentElapseTime = stopwatch.ElapsedMilliseconds;

      process.OutputDataReceived -= new DataReceivedEventHandler(command.Process_OutputDataReceived);
      process.ErrorDataReceived -= new DataReceivedEventHandler(command.Process_ErrorDataReceived);

      stopwatch.Stop();

      Debug.WriteLine("+=+=+= End of :" + command.Command);

      if (command.OutputPane != null)
      {
          command.OutputPane.OutputString(command.Errtrace);
          command.OutputPane.OutputString(command.Trace.ToString());
          if (command.ErrorOutput.Length > 0)
          {
              command.OutputPane.OutputString("\n" + "\nError details:" + "\n\n");
              command.OutputPane.OutputString(command.ErrorOutput);
          }
          command.OutputPane.OutputString("===============================================\n" + "\n");
          command.OutputPane.OutputString(string.Format("      End of {0}\n", command.CommandDescription));
          command.OutputPane.OutputString("\n===============================================\n");
      }

      // Transfer Available Data from To Do List to History List
      if (command.RegisterTrace || command.ExitCode != 0)
      {
         AddInLog(process, command);
         _logMngt.TransferToHistoryList2(command);
      }
    }
    catch (Exception ex)
    {
      command.Errtrace += ex.Message;
    }
    process.Dispose();

    Cursor.Current = Cursors.Default;

    Application.DoEvents();

    return command.ExitCode;
  }

  /// <summary>
  /// Defines the environment associated to a given process
  /// </summary>
  /// <param name="command">command that is being executed</param>
  /// <param name="process">the process corresponding to the command</param>
  private void DefineProcessEnvironment(IDosCommand command, Process process)
  {
    // Clears the environment
    process.StartInfo.EnvironmentVariables.Clear();

    // filter environment variables defined in the environment string to set the environment in the process
    switch (command.ExecEnvironment)
    {
      case cmdEnvironment.AfterStart:
        foreach (String sv in StartDictionary.Keys)
        {
          process.StartInfo.EnvironmentVariables[sv] = StartDictionary[sv];
        }
        break;

      case cmdEnvironment.AfterTckInit:
        foreach (String sv in afterInitDictionary.Keys)
        {
          process.StartInfo.EnvironmentVariables[sv] = afterInitDictionary[sv];
        }
        break;

      case cmdEnvironment.AfterTckProfile:
        foreach (String sv in afterProfileDictionary.Keys)
        {
          process.StartInfo.EnvironmentVariables[sv] = afterProfileDictionary[sv];
        }
        break;

      case cmdEnvironment.buildtime:
        // Use special environment for runtime with filtered result
        if (afterInitDictionary.Count > 0)
        {
          foreach (String sv in afterChangeDictionary.Keys)
          {
            process.StartInfo.EnvironmentVariables[sv] = afterChangeDictionary[sv];
          }
        }
        else
        {
          // solution for CAA user
          foreach (String sv in afterProfileDictionary.Keys)
          {
            process.StartInfo.EnvironmentVariables[sv] = afterProfileDictionary[sv];
          }
        }
        break;

      case cmdEnvironment.runtime:
        foreach (String sv in runtimeDictionary.Keys)
        {
          process.StartInfo.EnvironmentVariables[sv] = runtimeDictionary[sv];
        }
        break;
    }
  }

        /// <summary>
        /// User Dos command enters the buffer before registering in other collection.
        /// </summary>
        /// <param name="cmd">Dos Command entering the execution buffer.</param>
        public void AddInQueueDosCmd(CatDosCommand cmd)
        {
          if (CommandBuffer != null)
            lock (Lock) CommandBuffer.Add(cmd);
          _logMngt.AddNodeInToDoList2(cmd);
        }

        /// <summary>
        /// Test validity of the Tck Initialization path
        /// </summary>
        public static bool IsTckInitValid
        {
            get { return GetTckInitPath().Length > 2 && File.Exists(GetTckInitPath()); }
        }

        public static String GetDefaultTck()
        {
            if (!CATCMWSInterop.CatLicenseManager.IsInternal()) return "";
            string xmlWhole;

            //Detect the site
            try {
                string sitename = Get("http://sitelookup.example/Network/getSubnet.php");

                // Build the request
                string uri = "http://resources.example/LocalResToXML.php?SiteName=" + sitename;

                //Read the parameters saved for the site
                xmlWhole = Get(uri);
            }
            catch (Exception) {
                // just in case of any exception, erase the tsk init ! 
                return "";
            }

            // Load into a XML doc so we can select only what we are intereted in
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlWhole);

            // Select all the Res nodes so we can select only what we are interested in
            XmlNodeList nodeList = doc.GetElementsByTagName("Res");

            // Iterate through the Res nodes
            string toolpath="";
            foreach (XmlNode node in nodeList)
            {
                XmlElement par = node["Par"];
                if (par == null || !"tcktools".Equals(par.InnerText)) continue;

                XmlElement val = node["Val"];
                // Take the value of the Val node
                if (val != null)  toolpath = val.InnerText;

                break;
            }
            return toolpath.Replace("/", @"\") + ((toolpath.Length == 0 || toolpath.Contains(".")) ? "" : ".bat");
        }

        /// <summary>
        /// Get value associated to the TckInit variable from text file.
        /// </summary>
        /// <returns>Path the tools script initializer.</returns>
        public static string GetTckInitPath()
        {
            String tckEnvLocalFile = UserSettingsPath("TckEnv.txt");
            String S2EnvPath = GetEnvFilePath();
            String toolPath = "";

            if (!File.Exists(tckEnvLocalFile))
            {
                // Create tckInitpath file
                FileStream fs = File.Create(tckEnvLocalFile);
                fs.Close();
                if (File.Exists(S2EnvPath))
                {
                    // Read variables on EnvDir & EnvName
                    using (StreamReader reader = new StreamReader(S2EnvPath))
                    {
                        do
                        {
                            string sLine = reader.ReadLine();
                            if (sLine != null && sLine.StartsWith("DSX_TCK_INIT"))
                            {
                                toolPath = sLine.Substring(13);
                                String utcTime = File.GetLastWriteTimeUtc(S2EnvPath).ToString(
                                    System.Globalization.CultureInfo.InvariantCulture);
                                OverwriteTckInitPath(toolPath, utcTime);
                            }
                        }
                        while (!reader.EndOfStream);
                    }
                }
                return toolPath;
            }
            else
            {
                using (StreamReader reader = new StreamReader(tckEnvLocalFile))
                {
                    do
                    {
                        string sLine = reader.ReadLine();
                        if (sLine != null && sLine.StartsWith(TCK_INIT) && sLine.Length > TCK_INIT.Length)
                            toolPath = sLine.Substring(TCK_INIT.Length + 1);
                    }
                    while (!reader.EndOfStream);
                }
                return toolPath;
            }
        }

        /// <summary>
        /// Check whether the environment file is newer than the recorded tools initializer.
        /// </summary>
        /// <returns>True if the tools initializer must be recreated.</returns>
        public static bool IsEnvFileNewerThanTckInit()
        {
            bool createTck = false;
            String tckEnvLocalFile = UserSettingsPath("TckEnv.txt");
            String S2EnvPath = GetEnvFilePath();

            if (!File.Exists(S2EnvPath))
                return true;

            if (File.Exists(tckEnvLocalFile))
            {
                string prevUtcTime = "";
                using (StreamReader reader = new StreamReader(tckEnvLocalFile))
                {
                    do
                    {
                        string sLine = reader.ReadLine();
                        if (sLine != null && sLine.StartsWith(TCK_TS) && sLine.Length > TCK_TS.Length)
                            prevUtcTime = sLine.Substring(TCK_TS.Length + 1);
                    }
                    while (!reader.EndOfStream);
                    String utcTime = File.GetLastWriteTimeUtc(S2EnvPath).ToString(
                        System.Globalization.CultureInfo.InvariantCulture);

                    // recreate if the time stamp differs from earlier value or is missing
                    if (prevUtcTime != utcTime || prevUtcTime.Length < 5)
                        createTck = true;
                }
            }
            return createTck;
        }

        /// <summary>
        /// Overwrite the "TCK.INIT.2012=path" line from a text file
        /// </summary>
        /// <param name="newTckInitPath">Path to tools level script initializer</param>
        public static void OverwriteTckInitPath(string newTckInitPath, string utcTime)
        {
            String tckEnvLocalFile = UserSettingsPath("TckEnv.txt");
            String tempFile = GetTempFile("TckInit");
            Boolean tckInitAdded = false;
            Boolean tckTimeStampAdded = false;

            if (String.IsNullOrEmpty(utcTime))
            {
                // get the last date of s2env file
                String S2EnvFilePath = GetEnvFilePath();
                utcTime = (File.Exists(S2EnvFilePath) ? File.GetLastWriteTimeUtc(S2EnvFilePath).ToString(
                    System.Globalization.CultureInfo.InvariantCulture) : DateTime.Now.ToFileTimeUtc().ToString(
                        System.Globalization.CultureInfo.InvariantCulture));
            }

            try {
                string[] files = File.Exists(tckEnvLocalFile) ? File.ReadAllLines(tckEnvLocalFile) : null;
                using (StreamWriter writer = new StreamWriter(tempFile))
                {
                    if (files != null)
                    {
                        foreach (String s in files)
                        {
                            if (s.StartsWith(TCK_INIT))
                            {
                                if (!tckInitAdded) writer.WriteLine(TCK_INIT + "=" + newTckInitPath);
                                tckInitAdded = true;
                            }
                            else if (s.StartsWith(TCK_TS) && utcTime.Length > 2)
                            {
                                if (!tckTimeStampAdded) writer.WriteLine(TCK_TS + "=" + utcTime);
                                tckTimeStampAdded = true;
                            }
                            else writer.WriteLine(s);
                        }
                        // Delete Tck Init File
                        File.Delete(tckEnvLocalFile);
                    }

                    if (!tckInitAdded) writer.WriteLine(TCK_INIT + "=" + newTckInitPath);
                    if (!tckTimeStampAdded) writer.WriteLine(TCK_TS + "=" + utcTime);
                    writer.Close();
                }
                File.Move(tempFile, tckEnvLocalFile);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Create user directory "QuavaNex" under "User documents" folder for configuration file.
        /// </summary>
        /// <param name="localFile">Path to file</param>
        public static string UserSettingsPath(string localFile)
        {
          string dir = String.Empty;

          dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
          dir = Path.Combine(dir, "QuavaNex");

          if (!Directory.Exists(dir))
            Directory.CreateDirectory(dir);

          dir = Path.Combine(dir, localFile);
          return dir;
        }

        /// <summary>
        /// Initialised the tools environment used for all visual studio component.
        /// </summary>
        /// <param name="toolPath">Path of the DSXDEVTCK or out set to "" for default.</param>
        /// <param name="interactive">Indicate if the command is register for traces purpose.</param>
        /// <returns>Exit code</returns>
        public int TckInit(String toolPath,Boolean interactive)
        {
          // Init Dictionary
          IDictionary environmentVariables = Environment.GetEnvironmentVariables();
          foreach (String s in environmentVariables.Keys)
          {
            StartDictionary[s] = environmentVariables[s] as String;
          }

          // Calculate tckInit
          if (String.IsNullOrEmpty(toolPath))
          {
            toolPath = CatToolServices.GetTckInitPath();
            if (!CatToolServices.IsTckInitValid && CATCMWSInterop.CatLicenseManager.IsInternal())
            {
              toolPath = GetDefaultTck();
              MessageBox.Show(toolPath + CATSCMBase_nls.__will_be_used_as_tck_initializer_, CATSCMBase_nls.ToolsInitialisation);
              OverwriteTckInitPath(toolPath,"");
            }
          }

          // Add Quote of they are needed
          if (!string.IsNullOrEmpty(toolPath) && !toolPath.StartsWith("\"", StringComparison.Ordinal))
            toolPath = "\"" + toolPath + "\"";

          // Set magic mantra
          toolPath += String.IsNullOrEmpty(toolPath) ? " set" : " & set";
          
          // Execute command
          toolPath = "call " + toolPath;
          
          // Register command
          CatDosCommand cmd = new CatDosCommand("TCK", toolPath, CATSCMBase_nls.InitializeTools) 
          { 
            IsModal = true, 
            RegisterTrace = interactive, 
            _ExecEnvironment = cmdEnvironment.AfterStart 
          };
          int result = ExecuteDosCommand(cmd);

          // Set default environment
          DefaultEnvironmentString = cmd.Trace.ToString();
          ActualEnvironmentString = DefaultEnvironmentString;
          afterInitDictionary = CreateEnvironmentDictionary();

          return result;
        }

        private static string Get(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                return sr.ReadToEnd();
        }

        private static String GetEnvFilePath()
        {
            String notm = Assembly.GetExecutingAssembly().Location;
            notm = Path.GetDirectoryName(notm);
            if (String.IsNullOrEmpty(notm))
                return "";

            DirectoryInfo di = Directory.GetParent(notm);
            if (di == null)
                return "";

            di = di.Parent;
            if (di == null)
                return "";

            String notmEnvDir = Path.Combine(di.FullName, "EnvDir.txt");
            String notmEnvName = Path.Combine(di.FullName, "EnvName.txt");

            if (!File.Exists(notmEnvDir) || !File.Exists(notmEnvName))
                return "";

            String dirName = File.ReadAllText(notmEnvDir);
            String envName = File.ReadAllText(notmEnvName);
            String envFile = Path.Combine(dirName, envName + ".txt");
            if (!File.Exists(envFile))
                return "";

            return envFile;
        }

        /// <summary>
        /// Retrieve the list of TCK levels
        /// </summary>
        /// <returns>Output string of the tck_list command</returns>
        public string TckList(String option)
        {
            String saveActualENV = ActualEnvironmentString;
            ActualEnvironmentString = DefaultEnvironmentString;

            option = "tck_list" + option;

            CatDosCommand cmd = new CatDosCommand("TCK",option,
                CATSCMBase_nls.ListToolLevels) { IsModal=true, _ExecEnvironment=cmdEnvironment.AfterTckInit};  

            // May not be modal because very slow command. To be tested on other system !
            ExecuteDosCommand(cmd);

            String result = cmd.Trace.ToString();

            ActualEnvironmentString = saveActualENV;

            return result;
        }

        /// <summary>
        /// Retrieve or set the version of Visual.
        /// </summary>
        public static String VisualVersion
        {
            get {
                return (String.IsNullOrEmpty(_VisualVersion)) ? Instance.GetVisualVersion() : _VisualVersion;
            }
        }

        /// <summary>
        /// Retrieve the version of Visual studio installed on user machine.
        /// </summary>
        /// <returns></returns>
        public string GetVisualVersion()
        {
          String result = "Unknown";
          if (ServiceProvider != null)
          {
            DTE2 dte = (DTE2)ServiceProvider.GetService(typeof(DTE));

            if (dte != null)
            {
                // 8.0 for Visual2005, 9.0 for visual2008 and 10.0 for visual2010, 11.0 for Visual2012
                result = dte.Version;
                if (result == "8.0") _VisualVersion = "VisualStudio2005";
                else if (result == "9.0") _VisualVersion = "VisualStudio2008";
                else if (result == "10.0") _VisualVersion = "VisualStudio2010";
                else if (result == "11.0") _VisualVersion = "VisualStudio2012";
                else _VisualVersion = "VisualStudio2013";
                return _VisualVersion;
            }
          }
          return result;
        }

        /// <summary>
        /// Activate the adl level
        /// </summary>
        public void RetrieveAdlLevel()
        {
            CatDosCommand cmd = new CatDosCommand("SCM", "adl_version -program",
                        CATSCMBase_nls.SetSCMLevel) { RegisterTrace = false, _ExecEnvironment = cmdEnvironment.AfterTckProfile };
            ExecuteDosCommand(cmd);

            // Keep the version string for reporting
            ScmVersion = cmd.Trace.ToString();
            if (ScmVersion.Length>22) ScmVersion = ScmVersion.Substring(0, 21);
        }

        /// <summary>
        /// Launch the Visual STudio Help ! Thanks F1 key !!!
        /// </summary>
        /// <param name="indexName"></param>
        public void ShowHelpFromF1KeyWork(String indexName)
        {
            // Retrieve the Visual version on target machine
            GetVisualVersion();

            Help2 help = (Help2)ServiceProvider.GetService( typeof(Help1) );
            help.DisplayTopicFromF1Keyword( indexName ); 
        }

        /// <summary>
        /// Activate the tools level i.e. create all detailed environments variables.
        /// </summary>
        /// <param name="toolLevel">Active tools level e.g. ACT_V6R2010</param>
        public void TckProfile(String toolLevel)
        {
          if (Need64BitTool)
          {
            afterInitDictionary["MC_OS"] = "win_b64";
            afterInitDictionary["_MkmkOS_BitMode"] = "64";
          }
          else
          {
            afterInitDictionary["MC_OS"] = "intel_a";
            afterInitDictionary["_MkmkOS_BitMode"] = "32";
          }

          ActualEnvironmentString = DefaultEnvironmentString;
          
          String toolsEnvFile = GetTempFile("TckProfile");
          String lineCmd = "tck_profile1 "+toolLevel+" \""+toolsEnvFile+"\"";

          CatDosCommand cmd = new CatDosCommand("TCK",lineCmd,CATSCMBase_nls.SetToolLevel) 
          { 
            WorkingPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
            IsModal=true,
            _ExecEnvironment=cmdEnvironment.AfterTckInit
          };  

          // May not be modal because very slow command. To be tested on other system !
          ExecuteDosCommand(cmd);

          // We assume the environment string generated by tck_profile1 is valid.
          ActualEnvironmentString = File.ReadAllText(toolsEnvFile);
          afterProfileDictionary = CreateEnvironmentDictionary();

          // Remove the temporary file
          File.Delete(toolsEnvFile);
        }

        public bool CreateRuntimeEnvironment()
        {
          if (DisableRuntime)
            return true;

          // Option
          String toolLevel=null;          

          // Retrieve last compiler version for this workspace
          String rtvFile = GetTempFile("MkRtv");

          // Exception due to property pages deployment through the runtime !
          Assembly currentAssembly = Assembly.GetExecutingAssembly();
          String path = currentAssembly.Location;
          path = Path.GetDirectoryName(path);
          if (path != null)
          {
              String src = Path.Combine(path, "3DSEnv.exe");
              String dest = Path.Combine(CatToolServices.Instance.CurrentWorkspacePath, "3DSEnv.exe");
              if (!File.Exists(dest))
                File.Copy(src, dest, true);

              String command = "mkrun -c 3DSEnv ";

              String  relativeENV = CatToolServices.Instance.GetEnvValue("CATEnvForDS");
              if (!String.IsNullOrEmpty(relativeENV)) command = command + " -e " + relativeENV + " ";

              // Search the local Environment !
              using (StringReader reader = new StringReader(this.ActualEnvironmentString))
              {
                  do
                  {
                      String sLine = reader.ReadLine();
                      if (sLine != null && sLine.StartsWith("CATDefaultEnvironment="))
                      {
                          toolLevel = sLine.Substring(22);
                          break;
                      }
                  }
                  while (reader.Peek() > 1);
              }

              if (!String.IsNullOrEmpty(toolLevel)) command = command + " -e " + toolLevel;
              command = command + " > \"" + rtvFile + "\"";

              // Execute
              CatDosCommand cmd = new CatDosCommand("TCK", command,
                  CATSCMBase_nls.SetRuntimeEnvironment) { IsModal = true };
              this.ExecuteDosCommand(cmd);

              try
              {
                  File.Delete(dest);
              }
              catch
              {
                  // Do nothing
              }

              // Retrieve variables
              using (StreamReader reader = new StreamReader(rtvFile))
              {
                  while (!reader.EndOfStream)
                  {
                      String sLine = reader.ReadLine();
                      cmd.Trace.Append(sLine + "\n");
                      if (!String.IsNullOrEmpty(sLine) && sLine.StartsWith("wecversionforrosebud", StringComparison.OrdinalIgnoreCase)) continue;
                      if (sLine != null)
                      {
                          Int32 i = sLine.IndexOf("=", StringComparison.OrdinalIgnoreCase);
                          if (i < 0) continue;
                          String sKey = sLine.Substring(0, i);
                          String sValue = sLine.Substring(i + 1);
                          Environment.SetEnvironmentVariable(sKey, sValue);
                      }
                  }
              }
              // Modify log
              this.ModifyLog(cmd);
          }
          File.Delete(rtvFile);
          return true;
        }

        /// <summary>
        /// Maniplate the full path  e.g. "d:/v4r6/canuser/code" transforms in "src/code"
        /// </summary>
        /// <param name="path">File path</param>
        /// <returns>Combination of the relativ path and the Tck Impl extracted.</returns>
        public static String FromFullPathToRelative(String path)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException("path");

            path = path.Replace('/', '\\');
            if (!File.Exists(path) && !Directory.Exists(path))
                return path;

            // Calculate relative
            String rootPath = Instance.CurrentWorkspacePath;
            if (rootPath.Length==0 || !path.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase))
            {
                // rootPath is not a part of path then find upper as possible better specified IdentityCard
                String dirPath = Path.GetDirectoryName(path);
                while (!String.IsNullOrEmpty(dirPath) && !Directory.Exists(Path.Combine(dirPath, "IdentityCard")))
                {
                    DirectoryInfo di = Directory.GetParent(dirPath);
                    dirPath = (di != null) ? di.FullName : String.Empty;
                }

                if (!String.IsNullOrEmpty(dirPath))
                {
                    DirectoryInfo di = Directory.GetParent(dirPath);
                    rootPath = (di != null) ? di.FullName : String.Empty;
                }
                else
                    rootPath = String.Empty;
                
            }
            if (rootPath.Length == 0) return path.Replace('/', Path.DirectorySeparatorChar);

            Instance.TempWorkspacePath = rootPath;

            // Apply transformation
            int len = rootPath.Length + 1;
            if (len > 0 && len < path.Length) path = path.Substring(len);
            return path.Replace('/', Path.DirectorySeparatorChar);
        }

        public static IEnumerable<String> GetInterfacesListFromIid()
        {
            HashSet<String> interfaceList = new HashSet<String>();

            // Retrieve list of requested frameworks
            Instance.TempWorkspacePath = Instance.CurrentWorkspacePath;
            List<String> paths = ReadPrereqFile(Instance.CurrentWorkspacePath);

            // get dictionary sub-path
            String host = Instance.GetEnvValue("BLD_HOST_OS");

            // Read dictionary folder for each framework requested
            foreach (String path in paths) 
            {
                String dico = path + Path.DirectorySeparatorChar + host + Path.DirectorySeparatorChar + "code" + Path.DirectorySeparatorChar + "dictionary";
                if (!Directory.Exists(dico)) continue;

                // Select Iid file
                String[] files = Directory.GetFiles(dico, "*.iid");
                if (files.Length == 0) continue;

                foreach (String iid in files)
                {
                    using (StreamReader reader = new StreamReader(iid))
                    {
                        do 
                        {
                            String line = reader.ReadLine();
                            if (line == null) continue; 
                            String txt = line.Trim();
                            Console.WriteLine(txt);
                            String[] tokens = txt.Split(' ');
                            if (tokens.Length < 2) continue;
                            String interf = tokens[1];
                            if (interf.Length < 5 || interf[3]!='I' && interf[3] != 'i') continue;
                            interfaceList.Add(interf);
                        } 
                        while (!reader.EndOfStream);
                    }
                }
            }

            return interfaceList;
        }

        /// <summary>
        /// Scramble temporary name
        /// </summary>
        /// <param name="rootFileName"></param>
        /// <returns></returns>
        public static string GetTempFile(String rootFileName)
        {
            return Path.GetTempFileName();
        }

        /// <summary>
        /// Parse a text line of compiler output to a task list item
        /// </summary>
        public static void ParseCompilLine(String outline,ref int errors,CatDosCommand cmd)
        {
            String line = outline;
            if (line == null) return;

            String lineLower = line.ToLower();
            if (!(lineLower.Contains("error cmd") || lineLower.Contains("warning") 
                || lineLower.Contains("dsxdevvisualcompiler: error")
                || lineLower.Contains("error lnk") || lineLower.Contains("mkmk-error") 
                || lineLower.Contains("syst-error")
                || lineLower.Contains(": fatal error ")
                || lineLower.Contains(" : error ")))
            {
                return;
            }

            if (lineLower.Contains("lnk4099")) return;
            
            Int32 row = 1;

            String file = "";
            Int32 index=-1;
            
            if (lineLower.StartsWith("# mkmk-error:", StringComparison.Ordinal))
            {
              Regex regex = new Regex(@".*?(\[.*?\]):.*?(\d+)", 
                RegexOptions.IgnoreCase | RegexOptions.Singleline);

              Match m = regex.Match(line);
              if (m.Success)
              {
                file = m.Groups[1].ToString();
                Int32.TryParse(m.Groups[2].ToString(),out row);
                line = line.Substring(m.Groups[2].Index + 2);
              }
            }
            else if (lineLower.StartsWith("# syst-error:", StringComparison.Ordinal))
            {
            Regex regex = new Regex(@".*?(\[.*?\]).*?(\d+)", 
                RegexOptions.IgnoreCase | RegexOptions.Singleline);

            Match m = regex.Match(line);
            if (m.Success)
            {
                file = m.Groups[1].ToString();
                Int32.TryParse(m.Groups[2].ToString(),out row);
                line = line.Substring(m.Groups[2].Index + 2);
            }
            }
            else
            {
            index = line.IndexOf("(", StringComparison.Ordinal);
            if (index >= 0 && !line.Contains(".obj :"))
            {
                Regex regex = new Regex(@"([a-z]:\\(?:[-\w\.\d]+\\)*(?:[-\w\.\d]+)?).*?(\d+)", 
                RegexOptions.IgnoreCase | RegexOptions.Singleline);

                Match m = regex.Match(line);
                if (m.Success)
                {
                    file = m.Groups[1].ToString();
                    Int32.TryParse(m.Groups[2].ToString(),out row);
                    line = line.Substring(m.Groups[2].Index + 2);
                }
            }
            else
            {
                Regex regex = new Regex(@"((?:[a-z][a-z0-9_]*))",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);

                Match m = regex.Match(line);
                if (m.Success)
                {
                    line = line.Substring(m.Groups[1].Index + 2);
                }
            }
            }

			vsTaskPriority pty = vsTaskPriority.vsTaskPriorityHigh;

            if (lineLower.Contains("warning"))
            {
                pty = vsTaskPriority.vsTaskPriorityMedium;
            }
            else errors = errors + 1;

            // Clean text
            index = line.IndexOf(":", StringComparison.Ordinal);

            if (cmd != null) cmd.OutputPane.OutputTaskItemString(outline, 
                    pty,
                    "BuildCompile",
                    vsTaskIcon.vsTaskIconCompile,
                    file,
                    row,
                    "[MkMk] "+line.Substring(index + 1),
                    true);
        }

        /// <summary>
        /// Read prerequisite file
        /// </summary>
        /// <param name="rootPath">The workspace path</param>
        /// <returns>List of prerequisite solutions</returns>
        public static List<string> ReadPrereqFile(String rootPath)
        {
            String host = Instance.GetEnvValue("BLD_HOST_OS");
            if (string.IsNullOrEmpty(host))
                host = "intel_a";

            List<String> paths = new List<string>();
            String prereqsFile = Path.Combine(rootPath, "Install_config_"+host);
            if (File.Exists(prereqsFile))
            {
              using (StreamReader reader = new StreamReader(prereqsFile))
              {
                if (!reader.EndOfStream) reader.ReadLine();
                if (!reader.EndOfStream)
                {
                  String S2Path = reader.ReadLine();
                  if (S2Path != null)
                  {
                    String[] prereqPaths = S2Path.Split(';');
                    paths.AddRange(prereqPaths);
                  }
                }
              }
            }

            paths.Insert(0, rootPath);
            return paths;
        }

        /// <summary>
        /// Replace the summary of the dos command that is managed to be cancelled
        /// or transfered in history position with its complete output text.
        /// </summary>
        /// <param name="cmd">Dos command to reuse</param>
        public void ModifyLog(CatDosCommand cmd)
        {
            if (cmd == null) throw new ArgumentNullException("cmd");

            foreach (IDosCommand item in CommandList)
            {
                if (item.UUId != cmd.UUId) continue;  // only manage the command that has been cancelled
                String curSummary = cmd.Summary;
                if (curSummary != null)
                {
                    //segregate To do & History Labels
                    Int32 index = curSummary.IndexOf("============",StringComparison.Ordinal);
                    if (index <= 0) break;

                    StringBuilder sr = new StringBuilder();
                    sr.Append(curSummary.Substring(0,index));
                    sr.AppendLine("========================================================");
                    sr.AppendLine("");
                    if ( cmd.Errtrace.Length > 0)
                    {
                        sr.AppendLine(cmd.Errtrace);
                        sr.AppendLine(" - - - - - - - - - - - - - - - - - - - - - - - - - - - -");
                    }
                    
                    // Select the 20KB of information of the command ...
                    sr.AppendLine(cmd.Trace.ToString(0,20000<cmd.Trace.Length?20000:cmd.Trace.Length));

                    //... but change the summary by appending trace information
                    item.Summary = sr.ToString();
                }
            }
        }

        /// <summary>
        /// Insert a command in command list.
        /// </summary>
        /// <param name="cmd">Dos command to register in the execution stack.</param>
        public void RegisterCommand(IDosCommand cmd)
        {
            CommandList.Insert(0, cmd);
            if (CommandList.Count > 40)
                CommandList.RemoveAt(40);
        }

        private void AddInLog(Process process,IDosCommand cmd)
        {
            if (cmd == null) throw new ArgumentNullException("cmd");
            if (process == null) throw new ArgumentNullException("process");

            StringBuilder sr = new StringBuilder();
            String command = cmd.Command;

            if (command.StartsWith("mkGetPreq -p") && cmd.Output.Contains("# mkmk-WARNING"))
            {
                cmd.ExitCode = -1;
            }

            sr.AppendLine(command);
            sr.AppendLine();
            sr.AppendLine("Path:"+cmd.WorkingPath);

            sr.AppendLine(String.Format(CATSCMBase_nls.ExitCode, cmd.ExitCode));

            sr.AppendLine();
            sr.AppendLine("========================================================");

            if (cmd.ErrorOutput.Length > 0)
            {
                sr.AppendLine("Error output:");
                sr.AppendLine("{");
                sr.AppendLine(cmd.ErrorOutput);
                sr.AppendLine("}\n- - - - - - - - - - - - - - - - - - - - - - - - - - - -");
            }
            if (cmd.Output.Length > 0)
            {
                sr.AppendLine("Standard output:");
                sr.AppendLine("{");
                sr.AppendLine(cmd.Output);
                sr.AppendLine("}");
            }
            cmd.Summary = sr.ToString();
        }

        private void ExecuteDosCmdAsync(CatDosCommand cmd) 
        {
            if (cmd == null)
                throw new ArgumentNullException("cmd");

            // Remove from buffer
            lock (Lock)
                if (CommandBuffer != null && CommandBuffer.Count > 0)
                    CommandBuffer.Remove(cmd);

            // First add in to do list
            LogManagement.StartSyncCommand (cmd);

            // Clear outputWindow before execute command
            if (cmd.OutputPane != null)
            {
              cmd.OutputPane.Clear();
              cmd.OutputPane.Activate();
              cmd.OutputPane.OutputString("===============================================\n" + "\n");
              cmd.OutputPane.OutputString("      " + cmd.Description + "\n");
              cmd.OutputPane.OutputString("      " + cmd.Cmd + "\n");
              cmd.OutputPane.OutputString("      " + cmd.WorkingPath);
              cmd.OutputPane.OutputString("\n" + "\n===============================================\n");
            }

            // Add data received handlers to get all output !
            Process process = new Process();
            // Start Chronometer
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            Boolean IsError = false;

            try
            {
                ProcessStartInfo psi = NewStartInfo();
                if (psi != null)
                {
                    psi.WorkingDirectory = cmd.WorkingPath.Length > 0 ? cmd.WorkingPath : CurrentWorkspacePath;
                    psi.Arguments = string.Format("call {0}", cmd.Cmd);
                    // Start new process !
                    process.StartInfo = psi;
                    DefineProcessEnvironment(cmd, process);
                }

                process.OutputDataReceived += new DataReceivedEventHandler(cmd.Process_OutputDataReceived);
                process.ErrorDataReceived += new DataReceivedEventHandler(cmd.Process_ErrorDataReceived);

                process.Start();
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();

                // Wait while processing running
                while (!process.HasExited && !CancelList.Contains(cmd.UUId))
                {
                    process.WaitForExit(1000);
                    Application.DoEvents();
                }

                // Wait for the end of the redirected output, so that the pane holds all of it
                if (!CancelList.Contains(cmd.UUId))
                    process.WaitForExit();

                Application.DoEvents();

                // Cancel read
                if (CancelList.Contains(cmd.UUId)) 
                {
                    try
                    {
                        process.CancelOutputRead();
                        process.CancelErrorRead();


                        if (!process.HasExited)
                        {
                            process.PriorityBoostEnabled = false;
                            Process kill = new Process();
                            ProcessStartInfo killInfo = NewStartInfo();
                            killInfo.Arguments = "taskkill /t /pid " + process.Id + " /f >nul 2>&1";
                            kill.StartInfo = killInfo; 
                            kill.Start();
                            kill.WaitForExit(2000);
                            kill.Dispose();
                            CancelList.Remove(cmd.UUId);
                        }
                        Application.DoEvents();
                    } 
                    catch (Exception ex)
                    {
                        Trace.TraceWarning(ex.Message);
                    }
                }

                // Retrieve other lines in the output pane
                if (cmd.OutputPane != null)
                {
                  TextSelection sel = cmd.OutputPane.TextDocument.Selection;
                  if (sel != null)
                  {
                    sel.StartOfDocument(false);
                    sel.EndOfDocument(true);
                    String content = sel.Text;
                    if (!string.IsNullOrEmpty(content)) cmd.Trace.Append(content);
                    sel.Cancel();
                  }
                }


                // empty pipe
                process.WaitForExit(1000);
                cmd.ExitCode = process.ExitCode;
                cmd.ComputeResult();

                // Stop Chronometer
                stopwatch.Stop();
                cmd.SpentElapseTime = stopwatch.ElapsedMilliseconds;
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
                IsError = true;
            }

            // Clean User Interface
            if ( cmd.OutputPane != null )
            {
                if (cmd.ErrorOutput.Length > 0)
                {
                    cmd.OutputPane.OutputString("\n" + "\nError details:" + "\n\n");
                    cmd.OutputPane.OutputString(cmd.ErrorOutput);
                }
                cmd.OutputPane.OutputString("===============================================\n" + "\n");
                cmd.OutputPane.OutputString(string.Format("      End of {0}\n", cmd.Description));
                cmd.OutputPane.OutputString("\n===============================================\n");
            }


            // Add Error in error List Pane provided by Visual
            if (cmd.ErrorListPvd != null && cmd.Errtrace.Length > 0) 
                cmd.ErrorListPvd.BringToFront();

            // Allow next dos command execution
            CommandSemaphore = false;

            // Add command in log
            if ( !IsError ) AddInLog(process, cmd);

            //Transfer cmd to history list
            _logMngt.TransferToHistoryList2(cmd); 
            process.Dispose();
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs arg)
        {
            // The timer runs on a pool thread while the user interface queues commands
            CatDosCommand next = null;
            lock (Lock)
            {
            if (this.CommandSemaphore || this.CommandBuffer.Count <= 0) return;
            this.CommandSemaphore = true;

            // Remove the cancelled commands
            while (this.CommandBuffer.Count>0 && this.CancelList.Contains(this.CommandBuffer[0].UUId))
            {
                TreeNode treeRoot = QueueTreeView.Nodes[0];
                if (treeRoot == null || treeRoot.Nodes.Count < 1) break;

                TreeNode tn = treeRoot.LastNode;
                while (tn != null && this.CommandBuffer[0].UUId != (String)tn.Tag) tn = tn.PrevNode;
                if(tn!=null && this.CommandBuffer[0].UUId == (String)tn.Tag)
                {
                    if (QueueTreeView.InvokeRequired) QueueTreeView.BeginInvoke(new MethodInvoker(tn.Remove));
                    else tn.Remove();
                }
                this.CommandBuffer.RemoveAt(0);
            }

            // Launch regular one
            if (this.CommandBuffer.Count > 0)
            {
               next = this.CommandBuffer[0];
            }
            else this.CommandSemaphore = false;
            }
            if (next != null) ExecuteDosCmdAsync(next);
        }

        #endregion
    }
}
