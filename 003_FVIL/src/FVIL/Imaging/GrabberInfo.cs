/*
 * Holds the settings for a grabber: config file, buffer count, plugin assembly and class,
 * simulator file with its mode and option, and a list of command strings. Attributes and
 * GrabberInfoConverter let a property grid edit these settings and show them as a one-line
 * summary. Clone creates an empty instance and fills it through CopyFrom. Equals compares every
 * setting, including each command in order. CreateSelectDialog returns a GrabberSelectForm bound
 * to this instance, and first copies directory paths from "key=value" options into SharedData.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace FVIL.Imaging
{
	/// <summary>
	/// Grabberの設定情報
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(GrabberInfoConverter))]
	public class GrabberInfo : System.ICloneable, IFviCopyable
	{
		private string m_ConfigFile = "";
		/// <summary>
		/// The default buffer count is 2. The constructors that take buffer_num overwrite it
		/// without any range check.
		/// </summary>
		private int m_BufferNum = 2;
		private string m_PluginAssembly = "";
		private string m_PluginClassName = "";
		private string m_SimulatorFile = "";
		/// <summary>
		/// Has no initializer, so it starts as the enum's zero value, while SimulatorOption starts
		/// as Auto.
		/// </summary>
		private SimulatorFileMode m_SimulatorFileMode;
		private SimulatorOption m_SimulatorOption = SimulatorOption.Auto;
		/// <summary>
		/// Starts as an empty array rather than null, so Equals can read Commands.Length on a new
		/// instance.
		/// </summary>
		private string[] m_Commands = new string[0];

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public GrabberInfo()
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="configfile">設定ファイル</param>
		/// <param name="buffer_num">バッファフレーム数</param>
		public GrabberInfo(string configfile, int buffer_num)
		{
			this.ConfigFile = configfile;
			this.BufferNum = buffer_num;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="configfile">設定ファイル</param>
		/// <param name="buffer_num">バッファフレーム数</param>
		/// <param name="assembly">プラグインアセンブリ</param>
		/// <param name="classname">プラグインクラス</param>
		public GrabberInfo(string configfile, int buffer_num, string assembly, string classname)
		{
			this.ConfigFile = configfile;
			this.BufferNum = buffer_num;
			this.PluginAssembly = assembly;
			this.PluginClassName = classname;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="configfile">設定ファイル</param>
		/// <param name="buffer_num">バッファフレーム数</param>
		/// <param name="simulator_file">シミュレータファイル</param>
		/// <param name="simulator_mode">シミュレータファイルの動作</param>
		/// <param name="simulator_opion">シミュレータオプション</param>
		public GrabberInfo(string configfile, int buffer_num, string simulator_file, SimulatorFileMode simulator_mode, SimulatorOption simulator_opion)
		{
			this.ConfigFile = configfile;
			this.BufferNum = buffer_num;
			this.SimulatorFile = simulator_file;
			this.SimulatorFileMode = simulator_mode;
			this.SimulatorOption = simulator_opion;
		}

		/// <summary>
		/// 設定ファイルを指定/取得します。
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.Imaging.GrabberInfo.ConfigFile")]
		[Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
		public virtual string ConfigFile { get { return m_ConfigFile; } set { m_ConfigFile = value; } }
		/// <summary>
		/// バッファリング枚数を指定/取得します。
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.Imaging.GrabberInfo.BufferNum")]
		public virtual int BufferNum { get { return m_BufferNum; } set { m_BufferNum = value; } }
		/// <summary>
		/// プラグインアセンブリを指定/取得します。
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.Imaging.GrabberInfo.PluginAssembly")]
		[Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
		public virtual string PluginAssembly { get { return m_PluginAssembly; } set { m_PluginAssembly = value; } }
		/// <summary>
		/// プラグインクラスを指定/取得します。
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.Imaging.GrabberInfo.PluginClassName")]
		public virtual string PluginClassName { get { return m_PluginClassName; } set { m_PluginClassName = value; } }

		/// <summary>
		/// シミュレータファイルを指定/取得します。
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.Imaging.GrabberInfo.SimulatorFile")]
		[Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
		public virtual string SimulatorFile { get { return m_SimulatorFile; } set { m_SimulatorFile = value; } }
		/// <summary>
		/// シミュレータファイルの動作を指定/取得します。
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.Imaging.GrabberInfo.SimulatorFileMode")]
		public virtual SimulatorFileMode SimulatorFileMode { get { return m_SimulatorFileMode; } set { m_SimulatorFileMode = value; } }
		/// <summary>
		/// シミュレータオプションを指定/取得します。
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.Imaging.GrabberInfo.SimulatorOption")]
		public virtual SimulatorOption SimulatorOption { get { return m_SimulatorOption; } set { m_SimulatorOption = value; } }

		/// <summary>
		/// コマンド配列を指定/取得します。
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.Imaging.GrabberInfo.Commands")]
		public virtual string[] Commands 
		{ 
			get { return m_Commands; } 
			set
			{
				// The setter copies the elements into a new array, so later changes to the
				// caller's array do not reach this instance. The getter returns the internal array
				// itself. A null value throws on value.Length.
				m_Commands = new string[value.Length];
				for(int i=0; i<value.Length; i++) m_Commands[i] = value[i];
			} 
		} 

		/// <summary>
		/// 現在のオブジェクトと等しいコピーを作成します。
		/// </summary>
		/// <returns>コピーされたオブジェクト</returns>
		public virtual object Clone()
		{
			// Clone goes through CopyFrom so the two always copy the same set of fields. Because
			// Commands is assigned through its setter, the clone gets its own array.
			GrabberInfo copy = new GrabberInfo();
			copy.CopyFrom(this);
			return copy;
		}

		/// <summary>
		/// 指定されたオブジェクトの属性を現在のオブジェクトにコピーします。
		/// </summary>
		/// <param name="src">コピー元のオブジェクト</param>
		/// <returns>自分自身のオブジェクトへの参照</returns>
		public virtual object CopyFrom(object src)
		{
			// Copying onto itself returns at once. A src that is not a GrabberInfo fails the cast
			// with InvalidCastException. A null src passes the cast and then throws when
			// ConfigFile is read.
			if(object.ReferenceEquals(this, src)) return this;

			GrabberInfo info = (GrabberInfo)src;
			this.ConfigFile = info.ConfigFile;
			this.BufferNum = info.BufferNum;
			this.PluginAssembly = info.PluginAssembly;
			this.PluginClassName = info.PluginClassName;
			this.SimulatorFile = info.SimulatorFile;
			this.SimulatorFileMode = info.SimulatorFileMode;
			this.SimulatorOption = info.SimulatorOption;
			// Uses the Commands setter, so this instance gets a fresh array instead of sharing the
			// source's.
			this.Commands = info.Commands;
			return this;
		}

		/// <summary>
		/// 指定されたオブジェクトが現在のオブジェクトと等しいかどうかを判断する
		/// </summary>
		/// <param name="src">現在のオブジェクトと設定するオブジェクト</param>
		/// <returns>指定されたオブジェクトが現在のオブジェクトと等しい場合は true、そうでない場合は false。</returns>
		public override bool Equals(object src)
		{
			// Checks run in this order: same reference gives true, null gives false, and any other
			// type gives false. Only then are the fields read.
			if(object.ReferenceEquals(src, this)) return true;
			if(object.ReferenceEquals(src, null)) return false;
			if(!(src is GrabberInfo)) return false;

			// Any exception thrown while comparing is turned into false instead of being passed
			// on.
			try
			{
				GrabberInfo info = (GrabberInfo)src;
				if(this.ConfigFile != info.ConfigFile) return false;
				if(this.BufferNum != info.BufferNum) return false;
				if(this.PluginAssembly != info.PluginAssembly) return false;
				if(this.PluginClassName != info.PluginClassName) return false;
				if(this.SimulatorFile != info.SimulatorFile) return false;
				if(this.SimulatorFileMode != info.SimulatorFileMode) return false;
				if(this.SimulatorOption != info.SimulatorOption) return false;
				// Commands must match in both length and order. For example, {"a","b"} and
				// {"b","a"} are not equal.
				if(this.Commands.Length != info.Commands.Length) return false;
				for(int i=0; i<info.Commands.Length; i++)
				{
					if(this.Commands[i] != info.Commands[i]) return false;
				}
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// 指定したオブジェクトのインスタンスのハッシュ コードを返します。
		/// </summary>
		/// <returns>現在のオブジェクトのハッシュ コード。</returns>
		public override int GetHashCode()
		{
			// A constant keeps equal objects on equal hash codes even though every field can
			// change. As a result, all instances share one hash value.
			return 0;
		}

		/// <summary>
		/// 設定画面を生成する
		/// </summary>
		/// <returns>設定画面</returns>
		public virtual Form CreateSelectDialog(params object[] options)
		{
			// The form gets this instance itself, not a clone.
			var form = new GrabberSelectForm();
			form.GrabberInfo = this;

			// Options that are not strings are skipped. Each string option is split at its first
			// '=' and its key is compared without regard to case.
			if(options != null && options.Length > 0)
			{
				foreach(object option in options)
				{
					if(option is string)
					{
						// With a limit of 2, "ConfigDir=C:\x=y" becomes ["ConfigDir", "C:\x=y"]. A
						// matching key with no '=' leaves temp with one element, and reading
						// temp[1] throws IndexOutOfRangeException.
						string[] temp = ((string)option).Split(new char[] { '=' }, 2);
						if(string.Compare(temp[0], "ConfigDir", true) == 0)
						{
							// These assignments change SharedData, which lives outside this
							// instance. They happen before the form is returned.
							SharedData.ConfigDir = temp[1];
						}
						if(string.Compare(temp[0], "PluginDir", true) == 0)
						{
							SharedData.PluginDir = temp[1];
						}
						if(string.Compare(temp[0], "SimulatorDir", true) == 0)
						{
							SharedData.SimulatorDir = temp[1];
						}
					}
				}
			}
			return form;
		}
	} // public class GrabberInfo

	/// <summary>
	/// Gives the property grid a read-only text summary of a GrabberInfo. All other conversions are
	/// left to SortingConverter.
	/// </summary>
	class GrabberInfoConverter : SortingConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// Reports true for a GrabberInfo destination, but ConvertTo only builds a string
			// itself. Every other destination goes to the base class.
			if(destinationType == typeof(GrabberInfo))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if(destinationType == typeof(string) && value is GrabberInfo)
			{
				GrabberInfo src = (GrabberInfo)value;
				// Only file names are shown, not full paths. Plugin and simulator paths that are
				// empty or whitespace appear as empty fields. For example, ConfigFile
				// "C:\cfg\cam.txt", buffer count 2 and empty plugin and simulator fields give
				// "cam.txt,2,,,," followed by the mode name and "Auto".
				return string.Format("{0},{1},{2},{3},{4},{5},{6}",
					Path.GetFileName(src.ConfigFile),
					src.BufferNum, 
					src.PluginAssembly.Trim() == "" ? "" : Path.GetFileName(src.PluginAssembly),
					src.PluginClassName,
					src.SimulatorFile.Trim() == "" ? "" : Path.GetFileName(src.SimulatorFile),
					src.SimulatorFileMode,
					src.SimulatorOption);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Conversion from other types, including from the summary string, is passed straight to
		/// SortingConverter. This class adds no parsing of its own.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return base.CanConvertFrom (context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			return base.ConvertFrom(context, culture, value);
		}
	} // internal class GrabberInfoConverter
} // namespace DRAVELIN.Imaging
