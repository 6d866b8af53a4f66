/*
 * Lets the user edit a GrabberInfo through a dialog. Load copies its fields into the controls and
 * scans the DLL folder for assemblies that contain GrabberThread subclasses. It also fills the
 * class and enum lists and chooses a starting folder for each file dialog. FormClosing copies the
 * controls back only when the dialog ends with OK. The field comboPluginFile_Text links the
 * plug-in combo to the class combo, so the class list is rebuilt only after the plug-in text
 * changes. A caller must set GrabberInfo before showing the form, because Load reads it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace FVIL.Imaging
{
    /// <summary>
    /// グラバー選択フォーム
    /// </summary>
    internal partial class GrabberSelectForm : Form
    {
        /// <summary>
        /// グラバー設定情報
        /// </summary>
        public virtual GrabberInfo GrabberInfo
        {
            get { return m_GrabberInfo; }
            set { m_GrabberInfo = value; }
        }

        /// <summary>
        /// 設定ファイルのパス
        /// </summary>
        public virtual string ConfigDir
        {
            get { return m_ConfigDir; }
            set { m_ConfigDir = value; }
        }

        /// <summary>
        /// プラグインのパス
        /// </summary>
        public virtual string PluginDir
        {
            get { return m_PluginDir; }
            set { m_PluginDir = value; }
        }

        /// <summary>
        /// シミュレータファイルのパス
        /// </summary>
        public virtual string SimulatorDir
        {
            get { return m_SimulatorDir; }
            set { m_SimulatorDir = value; }
        }

        /// <summary>
        /// The default instance lets Load run without a caller-supplied object. The setter swaps
        /// the reference, and every later read and write, including the PropertyGrid binding, goes
        /// to whatever object is current.
        /// </summary>
        private GrabberInfo m_GrabberInfo = new GrabberInfo();

        /// <summary>
        /// get ConfigDir, get PluginDir, get SimulatorDir
        /// </summary>
        private string m_ConfigDir = "", m_PluginDir = "", m_SimulatorDir = "";
        /// <summary>
        /// Holds the plug-in combo text for which the class list was last built.
        /// comboPluginClass_Enter compares against it to decide whether to rebuild.
        /// </summary>
        private string comboPluginFile_Text = "";

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public GrabberSelectForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// フォームの生成時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GrabberSelectForm_Load(object sender, EventArgs e)
        {

            //設定ファイルを表示、バッファ数を表示
            textConfigFile.Text = GrabberInfo.ConfigFile;
            // numericBufferNum accepts 1 to 10, so a BufferNum outside that range makes this
            // assignment throw out of Load.
            numericBufferNum.Value = GrabberInfo.BufferNum;

            comboPluginFile.Items.Clear();
            // The blank first entry lets the user choose no plug-in. buttonPluginFile_Click relies
            // on it existing at index 0.
            comboPluginFile.Items.Add("");

            // Both resolve handlers stay attached only while the DLL folder is scanned. The
            // finally block detaches them even if the scan throws.
            ResolveEventHandler resolveAssemblyEvent = new ResolveEventHandler(AssemblyResolving);
            ResolveEventHandler resolveTypeEvent = new ResolveEventHandler(TypeResolving);
            try
            {
                try
                {
                    AppDomain.CurrentDomain.AssemblyResolve += resolveAssemblyEvent;
                    AppDomain.CurrentDomain.TypeResolve += resolveTypeEvent;

                    string dllPath = _SetUp.GetDllPath();
                    // Searches only the top level of the folder returned by _SetUp.GetDllPath, and
                    // only names matching DRAVELIN*.dll.
                    string[] dllFiles = Directory.GetFiles(dllPath, "DRAVELIN*.dll");
                    foreach (string dllFile in dllFiles)
                    {
                        // These three libraries are never offered as plug-ins, even though they
                        // match the DRAVELIN*.dll pattern.
                        if (!dllFile.EndsWith("FVILbasic.dll", StringComparison.OrdinalIgnoreCase)
                            && !dllFile.EndsWith("FVILdevice.dll", StringComparison.OrdinalIgnoreCase)
                            && !dllFile.EndsWith("VeltaTia.dll", StringComparison.OrdinalIgnoreCase))
                        {
                            try
                            {
                                // The reflection-only load reads the file's identity without
                                // running it. Loading again by full name puts the assembly in the
                                // normal context, where its types can be compared with
                                // typeof(GrabberThread).
                                Assembly asmd = Assembly.ReflectionOnlyLoadFrom(dllFile);
                                Assembly asm = Assembly.Load(asmd.FullName);
                                Type[] types = asm.GetTypes();
                                foreach (Type item in types)
                                {
                                    if (item.IsSubclassOf(typeof(GrabberThread)))
                                    {
                                        // Adds the assembly display name, not the file path. The
                                        // combo can therefore hold either form, and GetClassNames
                                        // accepts both.
                                        comboPluginFile.Items.Add(asm.FullName);
                                        // One entry per assembly, however many GrabberThread
                                        // subclasses it has.
                                        break;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= resolveAssemblyEvent;
                AppDomain.CurrentDomain.TypeResolve -= resolveTypeEvent;
            }
            // Recording the text right after setting it means the first Enter on the class combo
            // finds no change. That keeps the class name restored from GrabberInfo below.
            comboPluginFile.Text = GrabberInfo.PluginAssembly;
            comboPluginFile_Text = comboPluginFile.Text;
            comboPluginClass.Text = "";
            comboPluginClass.Items.Clear();

            //シミュレータファイルを表示
            //シミュレータモードを表示
            //シミュレータオプションを表示

            GrabberInfo info = GrabberInfo;
            // Returns an empty list for a blank name or when loading fails, so the class list then
            // stays empty.
            List<string> classNames = GetClassNames(info.PluginAssembly);
            if (classNames.Count > 0)
            {
                comboPluginClass.Items.AddRange(classNames.ToArray());
            }

            // The text is set even when the stored class name is not among the listed items.
            comboPluginClass.Text = info.PluginClassName;

            textSimulatorFile.Text = info.SimulatorFile;
            // Every enum value is added as a boxed item. Setting SelectedItem to the stored value
            // selects the matching item by equality.
            foreach (SimulatorFileMode mode in Enum.GetValues(typeof(SimulatorFileMode)))
            {
                comboSimulatorFileMode.Items.Add(mode);
            }
            comboSimulatorFileMode.SelectedItem = info.SimulatorFileMode;

            foreach (SimulatorOption opt in Enum.GetValues(typeof(SimulatorOption)))
            {
                comboSimulatorOption.Items.Add(opt);
            }
            comboSimulatorOption.SelectedItem = info.SimulatorOption;

            propertyDetail.SelectedObject = GrabberInfo;

            try
            {
                // Picks the config dialog's start folder in this order: the current file's folder,
                // the shared folder, then the application path. For example, a config file at
                // C:\cam\a.ini gives C:\cam. An exception leaves ConfigDir unchanged.
                if (GrabberInfo.ConfigFile != "")
                {
                    ConfigDir = System.IO.Path.GetDirectoryName(GrabberInfo.ConfigFile);
                }
                else if (SharedData.ConfigDir != "")
                {
                    ConfigDir = SharedData.ConfigDir;
                }
                else
                {
                    ConfigDir = _SetUp.AppPath;
                }
            }
            catch (Exception)
            {

            }
            try
            {
                if (GrabberInfo.PluginAssembly != "")
                {
                    PluginDir = System.IO.Path.GetDirectoryName(GrabberInfo.PluginAssembly);
                }
                else if (SharedData.PluginDir != "")
                {
                    PluginDir = SharedData.PluginDir;
                }
                else
                {
                    PluginDir = _SetUp.AppPath;
                }
            }
            catch (Exception)
            {

            }
            try
            {
                if (GrabberInfo.SimulatorFile != "")
                {
                    SimulatorDir = System.IO.Path.GetDirectoryName(GrabberInfo.SimulatorFile);
                }
                else if (SharedData.SimulatorDir != "")
                {
                    SimulatorDir = SharedData.SimulatorDir;
                }
                else
                {
                    SimulatorDir = _SetUp.AppPath;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// フォームが閉じる前の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GrabberSelectForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only OK copies the controls back. On Cancel these fields keep their old values,
            // although edits made in the Detail property grid were already written straight into
            // the object.
            if (DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                //設定ファイルを取得、バッファ数を取得
                GrabberInfo.ConfigFile = textConfigFile.Text;
                GrabberInfo.BufferNum = (int)numericBufferNum.Value;

                GrabberInfo.PluginAssembly = comboPluginFile.Text;
                GrabberInfo.PluginClassName = comboPluginClass.Text;

                //シミュレータファイルを取得
                //シミュレータモードを取得
                //シミュレータオプションを取得

                GrabberInfo.SimulatorFile = textSimulatorFile.Text;
                // The combos are drop-down lists of boxed enum values added in Load, so the casts
                // unbox the selected item back to the enum.
                GrabberInfo.SimulatorFileMode = (SimulatorFileMode)comboSimulatorFileMode.SelectedItem;
                GrabberInfo.SimulatorOption = (SimulatorOption)comboSimulatorOption.SelectedItem;
            }
        }

        /// <summary>
        /// 設定ファイルボタンの押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonConfigFile_Click(object sender, EventArgs e)
        {
            //ダイアログを選択して、パスを取得

            OpenFileDialog ofd = new OpenFileDialog();
            // With both checks off, the dialog also accepts a path that does not exist yet.
            ofd.CheckFileExists = false;
            ofd.CheckPathExists = false;
            ofd.Filter = "Configuration files (*.ini;*.xml)|*.ini;*.xml";
            ofd.Filter += "|Windows Profiles (*.ini)|*.ini";
            ofd.Filter += "|XML files (*.xml)|*.xml";
            ofd.Filter += "|All files (*.*)|*.*";
            ofd.Multiselect = false;
            if (ConfigDir != "")
            {
                ofd.InitialDirectory = ConfigDir;
            }
            if (_SetUp.AppPath != "")
            {
                // Adds the application folder to the dialog's sidebar as a shortcut.
                ofd.CustomPlaces.Add(new FileDialogCustomPlace(_SetUp.AppPath));
            }
            if (ofd.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                textConfigFile.Text = ofd.FileName;
                ConfigDir = System.IO.Path.GetDirectoryName(ofd.FileName);
            }
        }

        /// <summary>
        /// プラグインファイルボタンの押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonPluginFile_Click(object sender, EventArgs e)
        {
            //ダイアログを選択して、パスを取得

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.CheckFileExists = false;
            ofd.CheckPathExists = false;
            ofd.Filter = "Assembly files (*.dll;*.exe)|*.dll;*.exe";
            ofd.Filter += "|Library files (*.dll)|*.dll";
            ofd.Filter += "|Executable files (*.exe)|*.exe";
            ofd.Filter += "|All files (*.*)|*.*";
            ofd.Multiselect = false;
            if (PluginDir != "")
            {
                ofd.InitialDirectory = PluginDir;
            }
            if (_SetUp.AppPath != "")
            {
                ofd.CustomPlaces.Add(new FileDialogCustomPlace(_SetUp.AppPath));
            }
            if (ofd.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                PluginDir = System.IO.Path.GetDirectoryName(ofd.FileName);

                // Setting Text from code does not raise SelectionChangeCommitted, so the class
                // list is cleared here directly. Because comboPluginFile_Text is not updated, the
                // next Enter on the class combo sees a change and loads classes from the chosen
                // file.
                comboPluginClass.Items.Clear();
                comboPluginClass.Text = "";
                // Selecting the blank entry first clears any selected list item before the file
                // path is written as free text.
                comboPluginFile.SelectedIndex = 0;
                comboPluginFile.Text = ofd.FileName;
            }
        }

        /// <summary>
        /// プラグインファイルのコンボボックスが変更された後
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboPluginFile_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Only a user-made choice raises this event. The list is refilled lazily when the
            // class combo next gets focus.
            comboPluginClass.Items.Clear();
            comboPluginClass.Text = "";
        }

        private void comboPluginClass_Enter(object sender, EventArgs e)
        {
            // Returning early keeps the user's class choice when focus re-enters without the
            // plug-in text having changed.
            if (comboPluginFile_Text == comboPluginFile.Text)
            {
                return;

            }
            comboPluginFile_Text = comboPluginFile.Text;

            comboPluginClass.Text = "";
            comboPluginClass.Items.Clear();

            if (comboPluginFile.Text != "")
            {
                List<string> classNames = GetClassNames(comboPluginFile.Text);
                if (classNames.Count > 0)
                {
                    comboPluginClass.Items.AddRange(classNames.ToArray());
                }
                if (comboPluginClass.Items.Count > 0)
                {
                    // After a rebuild, the first GrabberThread subclass found is preselected.
                    comboPluginClass.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// シミュレータのファイルボタンの押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSimulatorFile_Click(object sender, EventArgs e)
        {
            //ダイアログを選択して、パスを取得

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.CheckFileExists = false;
            ofd.CheckPathExists = false;
            ofd.Filter = "Text files (*.txt)|*.txt";
            ofd.Filter += "|All files (*.*)|*.*";
            ofd.Multiselect = false;
            if (SimulatorDir != "")
            {
                ofd.InitialDirectory = SimulatorDir;
            }
            if (_SetUp.AppPath != "")
            {
                ofd.CustomPlaces.Add(new FileDialogCustomPlace(_SetUp.AppPath));
            }
            if (ofd.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                textSimulatorFile.Text = ofd.FileName;
                SimulatorDir = System.IO.Path.GetDirectoryName(ofd.FileName);
            }
        }

        /// <summary>
        /// クラス名を取得する
        /// </summary>
        /// <param name="asmname"></param>
        /// <returns></returns>
        private List<string> GetClassNames(string asmname)
        {
            // Treats an existing file path as a file to load and anything else as an assembly
            // display name. It returns the full type names of the GrabberThread subclasses found.
            // Any exception, including a null name failing at Trim, yields whatever names were
            // collected so far, usually none. The resolve handlers are not attached during this
            // call.
            List<string> names = new List<string>();
            try
            {
                Assembly asm = null;
                if (asmname.Trim() == "")
                {
                    return names;
                }
                if (System.IO.File.Exists(asmname))
                {
                    asm = Assembly.LoadFile(asmname);
                }
                else
                {
                    asm = Assembly.Load(asmname);
                }

                if (asm == null)
                {
                    return names;
                }
                Type[] types = asm.GetTypes();
                foreach (Type item in types)
                {
                    if (item.IsSubclassOf(typeof(GrabberThread)))
                    {
                        names.Add(item.ToString());
                    }
                }
            }
            catch (Exception)
            {

            }
            return names;
        }

        private static System.Reflection.Assembly AssemblyResolving(object sender, System.ResolveEventArgs args)
        {
            String name = args.Name.Split(',')[0];
            Assembly[] domainAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            Assembly asm = null;
            foreach (Assembly item in domainAssemblies)
            {
                if (name == item.FullName.Split(',')[0])
                {
                    asm = item;
                    break;
                }
            }
            if (asm == null)
            {
                return null;
            }
            return asm;
        }
        /// <summary>
        /// Takes the part of the requested name before the first comma and compares it with the
        /// full name of every type in every loaded assembly. It returns the assembly holding the
        /// first match, or null if none matches.
        /// </summary>
        private static System.Reflection.Assembly TypeResolving(object sender, System.ResolveEventArgs args)
        {
            String name = args.Name.Split(',')[0];
            Assembly[] domainAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            Type[] types;
            Assembly asm = null;
            foreach (Assembly item in domainAssemblies)
            {
                types = item.GetTypes();
                foreach (Type t in types)
                {
                    if (name == t.FullName)
                    {
                        asm = item;
                        break;
                    }
                }
                if (asm != null)
                {
                    break;
                }
            }
            if (asm == null)
            {
                return null;
            }
            return asm;
        }
    }
}
