/*
 * Holds a parser's settings, a list of data-file entries and a DeviceInfo that carries device
 * configuration arrays alongside the runtime threads, ports and event arguments for them. Save and
 * Load run through XmlSerializer, which calls the explicit WriteXml and ReadXml. _ReadElement
 * expects elements in the order WriteXml emits them, and Load copies a freshly deserialized
 * instance into this one with CopyFrom. Setup calls Dispose first, then marks the object set up,
 * sets up the devices and loads each listed data file into one of seven typed lists. The Aux
 * members grow and shrink the parallel device arrays together, one index per device.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.IO.Ports;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using srcXml = System.Xml.Serialization;
using srcConverter = System.ComponentModel.TypeConverterAttribute;
using srcBrowsable = System.ComponentModel.BrowsableAttribute;
using srcCategory = System.ComponentModel.CategoryAttribute;
using srcDefaultValue = System.ComponentModel.DefaultValueAttribute;
using fviDATA = FVIL.Data;
using fviMORPH = FVIL.Morphology;
using fviFLTR = FVIL.Filter;
using fviLOG = FVIL.Log;
using fviFILE = FVIL.File;
using fviIMG = FVIL.Imaging;
using fviNET = FVIL.Net;
using fviPORT = FVIL.Ports;
using fviIO = FVIL.IO;

namespace FVIL.Parser
{
	/// <summary>
	/// パーサー情報クラス。
	/// </summary>
	[Serializable()]
	[srcConverter(typeof(ParserInfoConverter))]
	public class ParserInfo
		: IDisposable, srcXml.IXmlSerializable, ICloneable, IFviCopyable
		, IFviFileAccess
		  // デバイスインターフェース
		, IAuxCamera	// カメラ
		, IAuxGrabber	// グラバー
		, IAuxDio		// DIO
		, IAuxSerialPort		// シリアルポート
		, IAuxTcpServer			// TCPサーバー
		, IAuxTcpClient			// TCPクライアント 
		, IAuxUdpClient			// UDPクライアント 
		  // データファイル用インターフェース
		, IDataObject<fviDATA.CFviImage>
		, IDataObject<fviDATA.CFviPattern>
		, IDataObject<fviDATA.CFviRegion>
		, IDataObject<fviDATA.CFviMatrix>
		, IDataObject<fviMORPH.CFviStructureElement>
		, IDataObject<fviFLTR.CFviFilterKernel>
		, IDataObject<object>
	{
		#region 機能

		/// <summary>
        /// セットアップ状態を設定する
        /// </summary>
        /// <remarks>
        /// <para>
        /// 有効となる際に、必要な初期化処理を行います。
        /// </para>
        /// </remarks>
		public virtual void Setup()
		{
			// リソースを破棄する
			Dispose();

			// 有効状態を設定する
			this.IsSetuped	= true;
			// デバイス
			this.m_DeviceInfo.Setup();
			// データ
			this.DataInfo_Setup();
		}

		/// <summary>
		/// セットアップ済みであるか否かをチェックする。
		/// </summary>
		/// <remarks>
		/// <para>
		/// セットアップされていない場合、実装クラスは、
		/// 適切なタイミングでSetup()関数を呼び出します。
		/// </para>
		/// </remarks>
		[NonSerialized()]
		private bool	m_IsSetuped	= false;
		/// <summary>
		/// Runtime flag only: it is hidden from the property grid and from XML, and neither copied
		/// by CopyFrom nor compared by Equals. Clone therefore returns an instance that is not set
		/// up, and Load leaves the flag as it was. Setup sets it to true and Dispose back to false;
		/// the protected setter limits other writers to subclasses.
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		public virtual bool IsSetuped
		{
			get { return m_IsSetuped; }
			protected set { m_IsSetuped = value; }
		}

		/// <summary>
		/// リソースを廃棄する
		/// </summary>
		/// <remarks>
		/// <para>
		/// リソースを解放する場合には、
		/// 必ずDispose関数を呼び出してください。
		/// ガベージコレクションは、
		/// 管理されたコードが使用したメモリの解放のみをおこないます。
		/// そのため、このクラスが参照する、
		/// 非管理リソースを解放することができません。
		/// </para>
		/// <para>
		/// 非管理リソースの開放処理は、
		/// Disposeメソッドが行います。
		/// 実装クラスでオーバーライドして開放処理を実装する。
		/// </para>
		/// <para>
		/// Disposeメソッドの呼出が忘れられた場合のために、
		/// デストラクタを使用して、
		/// ガベージコレクターからDisposeメソッドの呼出が行われるようにする。
		/// </para>
		/// </remarks>
		public virtual void Dispose()
		{
			// セットアップ状態を解除する
			this.IsSetuped = false;
			// デバイス
			this.m_DeviceInfo.Dispose();
			// データ
			this.DataInfo_Dispose();
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		~ParserInfo()
		{
			// The finalizer reuses Dispose, so it clears the setup flag, calls
			// m_DeviceInfo.Dispose and empties the data lists when no caller disposed the
			// instance. Because Setup also calls Dispose on entry, Dispose already runs on objects
			// that were never set up.
			Dispose();
		}

		#endregion

		#region パラメータ

		/// <summary>
		/// パーサー情報を説明する文字列を取得/設定します。
		/// </summary>
		private string m_Description	= "";
		/// <summary>
		/// The value lives in the Description element that WriteXml writes and _ReadElement reads.
		/// Because the class implements IXmlSerializable, XmlSerializer uses those methods rather
		/// than the XML attributes placed on these properties.
		/// </summary>
		[CFviDescriptionAttribute("P:DRAVELIN.Parser.ParserInfo.Description")]
		[srcCategory("Parameter")]
		/// <summary>
		/// ファイルの説明を取得/設定します。
		/// </summary>
		public virtual string Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

		/// <summary>
		/// パスコードを取得/設定します。
		/// </summary>
		private string m_Passcode	= "";
		/// <summary>
		/// Stored, copied, compared and persisted exactly like Description; nothing in this class
		/// checks or transforms the value.
		/// </summary>
		[CFviDescriptionAttribute("P:DRAVELIN.Parser.ParserInfo.Passcode")]
		[srcCategory("Parameter")]
		/// <summary>
		/// パスコードを取得/設定します。
		/// </summary>
		public virtual string Passcode
		{
			get { return m_Passcode; }
			set { m_Passcode = value; }
		}

		/// <summary>
		/// 自動スタートの有無を取得/設定します。
		/// </summary>
		private bool m_IsAuto	= false;
		/// <summary>
		/// Defaults to false; like the other parameters it is written and read back as its own
		/// element under the property's name.
		/// </summary>
		[CFviDescriptionAttribute("P:DRAVELIN.Parser.ParserInfo.IsAuto")]
		[srcCategory("Parameter")]
		/// <summary>
		/// 自動スタートの有無を取得/設定します。
		/// </summary>
		public virtual bool IsAuto
		{
			get { return m_IsAuto; }
			set { m_IsAuto = value; }
		}

		/// <summary>
		/// フルスクリーンの有無を取得/設定します。
		/// </summary>
		private bool m_IsFullscreen	= false;
		/// <summary>
		/// The class itself never acts on this flag or on IsAuto and IsMaintenance; it only
		/// persists, copies and compares them for other code to use.
		/// </summary>
		[srcCategory("Parameter")]
		[CFviDescriptionAttribute("P:DRAVELIN.Parser.ParserInfo.IsFullscreen")]
		/// <summary>
		/// フルスクリーンの有無を取得/設定します。
		/// </summary>
		public virtual bool IsFullscreen
		{
			get { return m_IsFullscreen; }
			set { m_IsFullscreen = value; }
		}

		/// <summary>
		/// メンテナンスの有無を取得/設定します。
		/// </summary>
		private bool m_IsMaintenance = false;
		/// <summary>
		/// Same handling as IsFullscreen: grouped under Parameter, default false.
		/// </summary>
		[CFviDescriptionAttribute("P:DRAVELIN.Parser.ParserInfo.IsMaintenance")]
		[srcCategory("Parameter")]
		/// <summary>
		/// メンテナンスの有無を取得/設定します。
		/// </summary>
		public virtual bool IsMaintenance
		{
			get { return m_IsMaintenance; }
			set { m_IsMaintenance = value; }
		}

		/// <summary>
		/// 画像保存情報を取得/設定します。
		/// </summary>
		private SavingLevel m_ImageSavingLevel = SavingLevel.Error;
		/// <summary>
		/// Grouped under Debug with the other image-saving settings; the default is
		/// SavingLevel.Error, and the enum value travels through XmlFile under the ImageSavingLevel
		/// element.
		/// </summary>
		[CFviDescriptionAttribute("P:DRAVELIN.Parser.ParserInfo.ImageSavingLevel")]
		[srcCategory("Debug")]
		/// <summary>
		/// 画像保存情報を取得/設定します。
		/// </summary>
		public virtual SavingLevel ImageSavingLevel
		{
			get { return m_ImageSavingLevel; }
			set { m_ImageSavingLevel = value; }
		}

		/// <summary>
		/// 最大保存数を取得/設定します。
		/// </summary>
		private int m_ImageSavingMax = 30;
		/// <summary>
		/// Default 30; the setter accepts any int, including zero or negative values, without a
		/// range check.
		/// </summary>
		[srcCategory("Debug")]
		[CFviDescriptionAttribute("P:DRAVELIN.Parser.ParserInfo.ImageSavingMax")]
		/// <summary>
		/// 最大保存数を取得/設定します。
		/// </summary>
		public virtual int ImageSavingMax
		{
			get { return m_ImageSavingMax; }
			set { m_ImageSavingMax = value; }
		}

		/// <summary>
		/// 保存ディレクトリを取得/設定します。
		/// </summary>
		private string m_ImageSavingDir = "images";
		/// <summary>
		/// Default is the relative name "images"; the value is stored as given, with no path
		/// handling in this class.
		/// </summary>
		[srcCategory("Debug")]
		[CFviDescriptionAttribute("P:DRAVELIN.Parser.ParserInfo.ImageSavingDir")]
		/// <summary>
		/// 保存ディレクトリを取得/設定します。
		/// </summary>
		public virtual string ImageSavingDir
		{
			get { return m_ImageSavingDir; }
			set { m_ImageSavingDir = value; }
		}
		
		/// <summary>
		/// データファイル情報の配列を取得/設定します。<br />
		/// </summary>
		private DataInfo[] m_DataInfos = new DataInfo[0];
		/// <summary>
		/// Starts as an empty array rather than null, so Setup, WriteXml, CopyFrom and Equals can
		/// iterate it on a fresh instance. _ReadElement always replaces it, giving an empty array
		/// when the file lists no entries.
		/// </summary>
		[CFviDescriptionAttribute("P:DRAVELIN.Parser.ParserInfo.DataInfos")]
		[srcCategory("DataFile")]
		[srcXml.XmlArrayItem(typeof(DataInfo))]
		/// <summary>
		/// データファイル情報の配列を取得/設定します。<br />
		/// </summary>
		public virtual DataInfo[] DataInfos
		{
			get { return m_DataInfos; }
			set { m_DataInfos = value; }
		}

		#region External Devices

		/// <summary>
		/// デバイス情報を取得します。<br />
		/// </summary>
		[NonSerializedAttribute()]
		private DeviceInfo m_DeviceInfo = new DeviceInfo();
		/// <summary>
		/// Exposed as object and read-only, and excluded from both the property grid and XML; its
		/// configuration arrays still reach the file through the wrapper elements in WriteXml. The
		/// field is assigned once at construction, so every Aux member and CopyFrom work on the
		/// same DeviceInfo.
		/// </summary>
		[srcXml.XmlIgnore()]
		[srcBrowsable(false)]
		/// <summary>
		/// デバイス設定を取得します。
		/// </summary>
		public virtual object DeviceInfo
		{
			get { return m_DeviceInfo; }
		}

		#endregion

		/// <summary>
		/// XMLファイルの文字列から読み込み
		/// </summary>
		/// <remarks>
		/// <para>
		/// XMLファイルに書き込まれているパラメータを読み込む。
		/// </para>
		/// </remarks>
		protected virtual bool _ReadElement(XmlReader reader)
		{
			// Each group is collected into a fresh list and assigned only at the end, so a group
			// missing from the XML yields an empty array rather than keeping the previous
			// contents.
			List<DataInfo> datainfo_list = new List<DataInfo>();
			List<fviIMG.CameraParam> camerainfo_list = new List<fviIMG.CameraParam>();
			List<fviIMG.GrabberInfo> grabberinfo_list = new List<fviIMG.GrabberInfo>();
			List<fviIO.DioInfo> dioinfo_list = new List<fviIO.DioInfo>();
			List<fviPORT.SerialPortInfo> serialport_list = new List<fviPORT.SerialPortInfo>();
			List<fviNET.IPInfo> tcp_server_list = new List<fviNET.IPInfo>();
			List<fviNET.IPInfo> tcp_client_list = new List<fviNET.IPInfo>();
			List<fviNET.IPInfo> udp_client_list = new List<fviNET.IPInfo>();

			// Parser
			this.Description = fviFILE.XmlFile.get<string>(reader, "Description");
			// These reads, with Description above, follow the same sequence WriteXml writes, from
			// Description through ImageSavingMax.
			this.Passcode = fviFILE.XmlFile.get<string>(reader, "Passcode");
			this.IsAuto = fviFILE.XmlFile.get<bool>(reader, "IsAuto");
			this.IsFullscreen = fviFILE.XmlFile.get<bool>(reader, "IsFullscreen");
			this.IsMaintenance = fviFILE.XmlFile.get<bool>(reader, "IsMaintenance");
			this.ImageSavingDir = fviFILE.XmlFile.get<string>(reader, "ImageSavingDir");
			this.ImageSavingLevel = fviFILE.XmlFile.get<SavingLevel>(reader, "ImageSavingLevel");
			this.ImageSavingMax = fviFILE.XmlFile.get<int>(reader, "ImageSavingMax");

			// ファイルデータ
			if (reader.Name == "DataInfos")
			{
				// A wrapper written with no children comes back as a self-closing tag such as
				// <DataInfos />, which has no end tag, so ReadStartElement alone consumes it and
				// the list stays empty. Otherwise the loop collects children until the reader sits
				// on the wrapper's end tag, which requires each XmlFile.get call to move past one
				// child element.
				if (reader.IsEmptyElement == true) reader.ReadStartElement(reader.Name);
				else
				{
					reader.ReadStartElement(reader.Name);
					while (reader.NodeType != XmlNodeType.EndElement)
					{
						datainfo_list.Add(fviFILE.XmlFile.get<DataInfo>(reader));
					}
					reader.ReadEndElement();
				}
			}
			// グラバーデバイス
			if (reader.Name == "CameraParams")
			{
				// Each wrapper check runs once and in this order, so groups must appear in the
				// order WriteXml writes them; a group that is absent is simply skipped.
				if (reader.IsEmptyElement == true) reader.ReadStartElement(reader.Name);
				else
				{
					reader.ReadStartElement(reader.Name);
					while (reader.NodeType != XmlNodeType.EndElement)
					{
						camerainfo_list.Add(fviFILE.XmlFile.get<fviIMG.CameraParam>(reader));
					}
					reader.ReadEndElement();
				}
			}
			// Grabber configuration is read the same way as the camera parameters; only
			// GrabberInfo entries come from the file.
			if (reader.Name == "GrabberInfos")
			{
				if (reader.IsEmptyElement == true) reader.ReadStartElement(reader.Name);
				else
				{
					reader.ReadStartElement(reader.Name);
					while (reader.NodeType != XmlNodeType.EndElement)
					{
						grabberinfo_list.Add(fviFILE.XmlFile.get<fviIMG.GrabberInfo>(reader));
					}
					reader.ReadEndElement();
				}
			}
			// DIO デバイス
			if (reader.Name == "DioInfos")
			{
				// DIO entries use the same empty-or-loop pattern, one DioInfo per child element.
				if (reader.IsEmptyElement == true) reader.ReadStartElement(reader.Name);
				else
				{
					reader.ReadStartElement(reader.Name);
					while (reader.NodeType != XmlNodeType.EndElement)
					{
						dioinfo_list.Add(fviFILE.XmlFile.get<fviIO.DioInfo>(reader));
					}
					reader.ReadEndElement();
				}
			}
			// シリアルポート
			if (reader.Name == "SerialPortInfos")
			{
				if (reader.IsEmptyElement == true) reader.ReadStartElement(reader.Name);
				else
				{
					reader.ReadStartElement(reader.Name);
					while (reader.NodeType != XmlNodeType.EndElement)
					{
						serialport_list.Add(fviFILE.XmlFile.get<fviPORT.SerialPortInfo>(reader));
					}
					reader.ReadEndElement();
				}
			}
			// TCPサーバー
			if (reader.Name == "TcpServerInfos")
			{
				// The TCP server, TCP client and UDP client groups all hold IPInfo entries and
				// differ only by the wrapper name that selects their list.
				if (reader.IsEmptyElement == true) reader.ReadStartElement(reader.Name);
				else
				{
					reader.ReadStartElement(reader.Name);
					while (reader.NodeType != XmlNodeType.EndElement)
					{
						tcp_server_list.Add(fviFILE.XmlFile.get<fviNET.IPInfo>(reader));
					}
					reader.ReadEndElement();
				}
			}
			// TCPクライアント
			if (reader.Name == "TcpClientInfos")
			{
				if (reader.IsEmptyElement == true) reader.ReadStartElement(reader.Name);
				else
				{
					reader.ReadStartElement(reader.Name);
					while (reader.NodeType != XmlNodeType.EndElement)
					{
						tcp_client_list.Add(fviFILE.XmlFile.get<fviNET.IPInfo>(reader));
					}
					reader.ReadEndElement();
				}
			}
			// UDPクライアント
			if (reader.Name == "UdpClientInfos")
			{
				if (reader.IsEmptyElement == true) reader.ReadStartElement(reader.Name);
				else
				{
					reader.ReadStartElement(reader.Name);
					while (reader.NodeType != XmlNodeType.EndElement)
					{
						udp_client_list.Add(fviFILE.XmlFile.get<fviNET.IPInfo>(reader));
					}
					reader.ReadEndElement();
				}
			}


			// All eight arrays are assigned even when empty, replacing whatever this instance held
			// before.
			this.DataInfos = datainfo_list.ToArray();
			m_DeviceInfo.CameraParams = camerainfo_list.ToArray();
			// Only the configuration arrays are restored; the grabber threads, event arguments and
			// pre-status flags held by m_DeviceInfo are not touched here.
			m_DeviceInfo.GrabberInfos = grabberinfo_list.ToArray();
			m_DeviceInfo.DioInfos = dioinfo_list.ToArray();
			m_DeviceInfo.SerialPortInfos = serialport_list.ToArray();
			m_DeviceInfo.TcpServerInfos = tcp_server_list.ToArray();
			m_DeviceInfo.TcpClientInfos = tcp_client_list.ToArray();
			m_DeviceInfo.UdpClientInfos = udp_client_list.ToArray();
			// Always true; ReadXml ignores the result, and read errors surface only as exceptions
			// from the reader.
			return true;
		}

		/// <summary>
		/// XMLファイルの文字列から読み込み
		/// </summary>
		/// <remarks>
		/// <para>
		/// XmlSerializerが物体を復元する際に
		/// 呼出す関数。
		/// </para>
		/// </remarks>
		void srcXml.IXmlSerializable.ReadXml(XmlReader reader)
		{
			// XmlSerializer positions the reader on this object's own element and expects ReadXml
			// to consume it completely, so the outer start and end tags are read here around
			// _ReadElement. WriteXml, by contrast, does not write that outer element because the
			// serializer already has.
			reader.ReadStartElement();
			_ReadElement(reader);
			reader.ReadEndElement();
		}

		/// <summary>
		/// オブジェクトの文字列化
		/// </summary>
		/// <remarks>
		/// <para>
		/// XmlSerializerがオブジェクトを文字列化する際に
		/// 呼出す関数。
		/// </para>
		/// </remarks>
		void srcXml.IXmlSerializable.WriteXml(XmlWriter writer)
		{
			// Parser Info
			fviFILE.XmlFile.add(writer, "Description", this.Description);
			// Element order here must stay in step with _ReadElement, which reads the same names
			// in the same sequence.
			fviFILE.XmlFile.add(writer, "Passcode", this.Passcode);
			fviFILE.XmlFile.add(writer, "IsAuto", this.IsAuto);
			fviFILE.XmlFile.add(writer, "IsFullscreen", this.IsFullscreen);
			fviFILE.XmlFile.add(writer, "IsMaintenance", this.IsMaintenance);
			fviFILE.XmlFile.add(writer, "ImageSavingDir", this.ImageSavingDir);
			fviFILE.XmlFile.add(writer, "ImageSavingLevel", this.ImageSavingLevel);
			fviFILE.XmlFile.add(writer, "ImageSavingMax", this.ImageSavingMax);
			
			// ファイルデータ
			writer.WriteStartElement("DataInfos");
			// Every wrapper is written even when its array is empty; a wrapper with no content is
			// closed in short form, which is why _ReadElement checks IsEmptyElement.
			foreach (DataInfo datainfo in this.DataInfos)
			{
				fviFILE.XmlFile.add(writer, datainfo, null);
			}
			writer.WriteEndElement();

			// カメラ
			writer.WriteStartElement("CameraParams");
			// Only the configuration arrays of m_DeviceInfo are persisted; threads, serial ports
			// and event arguments exist only at run time.
			foreach (fviIMG.CameraParam camerainfo in m_DeviceInfo.CameraParams)
			{
				fviFILE.XmlFile.add(writer, camerainfo, null);
			}
			writer.WriteEndElement();
			// グラバー
			writer.WriteStartElement("GrabberInfos");
			foreach (fviIMG.GrabberInfo grabberinfo in m_DeviceInfo.GrabberInfos)
			{
				fviFILE.XmlFile.add(writer, grabberinfo, null);
			}
			writer.WriteEndElement();
			// DIO
			writer.WriteStartElement("DioInfos");
			foreach (fviIO.DioInfo dioinfo in m_DeviceInfo.DioInfos)
			{
				fviFILE.XmlFile.add(writer, dioinfo, null);
			}
			writer.WriteEndElement();
			// シリアルポート
			writer.WriteStartElement("SerialPortInfos");
			// Serial port settings are written as SerialPortInfo entries, not as the SerialPort
			// objects themselves.
			foreach (fviPORT.SerialPortInfo serialport in m_DeviceInfo.SerialPortInfos)
			{
				fviFILE.XmlFile.add(writer, serialport, null);
			}
			writer.WriteEndElement();
			// TCPサーバー
			writer.WriteStartElement("TcpServerInfos");
			foreach (fviNET.IPInfo tcp_server in m_DeviceInfo.TcpServerInfos)
			{
				fviFILE.XmlFile.add(writer, tcp_server, null);
			}
			writer.WriteEndElement();
			// TCPクライアント
			writer.WriteStartElement("TcpClientInfos");
			foreach (fviNET.IPInfo tcp_client in m_DeviceInfo.TcpClientInfos)
			{
				fviFILE.XmlFile.add(writer, tcp_client, null);
			}
			writer.WriteEndElement();
			// UDPクライアント
			writer.WriteStartElement("UdpClientInfos");
			foreach (fviNET.IPInfo udp_client in m_DeviceInfo.UdpClientInfos)
			{
				fviFILE.XmlFile.add(writer, udp_client, null);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// スキーマの取得
		/// </summary>
		/// <remarks>
		/// <para>
		/// srcXml.IXmlSerializableの取得を行う際に呼出される関数。
		/// このプログラムでは常にnullを返す。
		/// </para>
		/// </remarks>
		System.Xml.Schema.XmlSchema srcXml.IXmlSerializable.GetSchema()
		{
			return null;
		}
		#endregion

		#region ファイル処理

		/// <summary>
		/// 指定したファイルを開く
		/// </summary>
		/// <param name="filename">ファイル名</param>
		public virtual void Load(string filename)
		{
			// The stream opens read-only and the file must already exist; the finally block closes
			// it whether deserialization succeeds or throws.
			FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
			try
			{
				// Using the runtime type lets a subclass deserialize as itself. The result is a
				// separate instance whose values CopyFrom moves into this one, so references
				// already held to this object keep pointing at the updated data.
				XmlSerializer s = new XmlSerializer(this.GetType());
				object loadlist = s.Deserialize(fs);

				// CopyFrom copies settings, data entries and device configuration only; the setup
				// flag and the loaded data lists of this instance stay as they were, so Setup has
				// to run again before the new entries are loaded.
				this.CopyFrom(loadlist);
			}
			finally
			{
				fs.Close();
			}
		}

		/// <summary>
		/// ファイルの保存
		/// </summary>
		/// <param name="filename">ファイル名</param>
		public virtual void Save(string filename)
		{
			// Passing false overwrites any existing file instead of appending; Encoding.UTF8
			// writes a byte-order mark at the start.
			StreamWriter sw = new StreamWriter(filename, false, System.Text.Encoding.UTF8);
			try
			{
				XmlSerializer s = new XmlSerializer(this.GetType());

				// Serialize writes the outer element and calls WriteXml for its body.
				s.Serialize(sw, this); 
			}
			finally
			{
				sw.Close();
			}
		}
		#endregion

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <remarks>
		/// <para>
		/// 引数はなし
		/// </para>
		/// </remarks>
		public ParserInfo(){}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <remarks>
		/// <para>
		/// ファイル名を元にデータを再現する。
		/// </para>
		/// </remarks>
		/// <param name="filename">ファイル名</param>
		public ParserInfo(string filename)
		{
			// Any exception from Load, such as a missing file or malformed XML, propagates out of
			// the constructor.
			this.Load(filename);
		}
		#endregion

		#region オーバーライド演算子

		/// <summary>
		/// オブジェクトの複製
		/// </summary>
		/// <remarks>
		/// <para>
		/// このオブジェクトの複製を作成する
		/// </para>
		/// </remarks>
		public virtual object Clone()
		{
			// Unless a subclass overrides Clone, the copy is a plain ParserInfo built through the
			// parameterless constructor and then filled by CopyFrom, so it is not set up and its
			// data lists are empty.
			var info = new ParserInfo();
			info.CopyFrom(this);
			return info;
		}

		/// <summary>
		/// オブジェクトの複製
		/// </summary>
		/// <remarks>
		/// <para>
		/// 指定したオブジェクトの複製を作成する
		/// </para>
		/// </remarks>
		/// <param name="src">複製元のオブジェクト</param>
		public virtual object CopyFrom(object src)
		{
			// Copying onto itself must stop here: the next steps replace DataInfos with a new
			// array before reading from input.DataInfos, so with src equal to this every entry
			// would end up null.
			if (Object.ReferenceEquals(this, src) == true) return this;

			// A src of another type throws InvalidCastException; a null src passes the cast and
			// fails with NullReferenceException at the first member read.
			ParserInfo input = (ParserInfo)src;

			this.Description = input.Description;
			this.Passcode = input.Passcode;
			this.IsAuto = input.IsAuto;
			this.IsFullscreen = input.IsFullscreen;
			this.IsMaintenance = input.IsMaintenance;
			this.ImageSavingLevel = input.ImageSavingLevel;
			this.ImageSavingDir = input.ImageSavingDir;
			this.ImageSavingMax = input.ImageSavingMax;
			
			// Entries are cloned one by one, so the copy shares no DataInfo objects with the
			// source, and null slots stay null. Example: a source of [a, null, b] becomes [clone
			// of a, null, clone of b].
			this.DataInfos = new DataInfo[input.DataInfos.Length];
			for (int i = 0; i < this.DataInfos.Length; i++)
			{
				if (input.DataInfos[i] != null)
					this.DataInfos[i] = (DataInfo)input.DataInfos[i].Clone();
			}
			
			// Device configuration is delegated to DeviceInfo.CopyFrom; input.DeviceInfo is the
			// object-typed property, so the other instance's DeviceInfo is passed as it is.
			m_DeviceInfo.CopyFrom(input.DeviceInfo);
	
			return this;
		}

		/// <summary>
		/// 等価性を判定する
		/// </summary>
		/// <remarks>
		/// <para>
		/// 指定したオブジェクトと、
		/// このオブジェクトが等しいか否か判定する
		/// </para>
		/// </remarks>
		/// <param name="src">判定対象のオブジェクト</param>
		public override bool Equals(object src)
		{
			// 同一の参照であれば OK
			if(Object.ReferenceEquals(src, this)) return true;
			// NULL 参照か判定
			if(Object.ReferenceEquals(src, null)) return false;

			// 型判定
			if(!(src is ParserInfo)) return false;

			// 型を変換する
			ParserInfo input = (ParserInfo)src;


			// Any exception during the comparisons, for instance from a null DataInfos array,
			// makes the result false instead of escaping from Equals.
			try
			{
				// String fields compare by value with the string == operator, so two nulls are
				// equal and null differs from an empty string.
				if (this.Description != input.Description) return false;
				if (this.Passcode != input.Passcode) return false;
				if (this.IsAuto != input.IsAuto) return false;
				if (this.IsFullscreen != input.IsFullscreen) return false;
				if (this.IsMaintenance != input.IsMaintenance) return false;
				if (this.ImageSavingLevel != input.ImageSavingLevel) return false;
				if (this.ImageSavingDir != input.ImageSavingDir) return false;
				if (this.ImageSavingMax != input.ImageSavingMax) return false;
				
				// Lengths are checked first so the loop can index both arrays; object.Equals then
				// treats two null entries as equal and otherwise calls the entry's own Equals.
				if (this.DataInfos.Length != input.DataInfos.Length) return false;
				for (int i = 0; i < this.DataInfos.Length; i++)
				{
					if (!object.Equals(this.DataInfos[i], input.DataInfos[i])) return false;
				}
				
				// Device state is compared through DeviceInfo.Equals; IsSetuped and the seven
				// loaded data lists take no part in equality.
				if (m_DeviceInfo.Equals(input.m_DeviceInfo) == false) return false;

				return true;
			}
			catch (System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// ハッシュコードを取得する
		/// </summary>
		/// <returns>このオブジェクトのハッシュコード</returns>
		public override int GetHashCode()
		{
			// A constant hash stays consistent with Equals however the mutable fields change, at
			// the price of every instance landing in the same hash bucket.
			return 0;
		}

		/// <summary>
		/// ==演算子の処理
		/// </summary>
		public static bool operator ==(ParserInfo ope1, ParserInfo ope2)
		{
			// ope1 null値
			if(Object.ReferenceEquals(ope1, null))
			{
				// Two null operands are equal, and a null left operand never equals a non-null
				// right one; a null right operand is handled inside Equals.
				return Object.ReferenceEquals(ope2, null);
			}
			// Calls the virtual Equals, so a subclass override decides the result of ==.
			return ope1.Equals(ope2);
		}

		/// <summary>
		/// !=演算子の処理
		/// </summary>
		public static bool operator !=(ParserInfo ope1, ParserInfo ope2)
		{
			// ope1 null値
			if(Object.ReferenceEquals(ope1, null))
			{
				// Mirrors operator ==: both null gives false, exactly one null gives true.
				return !Object.ReferenceEquals(ope2, null);
			}
			return !ope1.Equals(ope2);
		}

		#endregion

		#region パラメータダイアログ

		/// <summary>
		/// パラメータビューを作成します。
		/// </summary>
		/// <param name="options">オプション</param>
		/// <retvalue>パラメータフォーム</retvalue>
		public virtual Form CreatePropertyDialog(params object[] options)
		{
			// ダイアログを生成する
			var dlg = new ParserInfoForm(this);

			// オプションを処理する
			if (options != null && options.Length > 0)
			{
				foreach (var option in options)
				{
					if (option is string)
					{
						// With a limit of two parts only the first '=' splits, so "key=a=b" gives
						// "key" and "a=b".
						var param = ((string)option).Split("=".ToCharArray(), 2);
					}
				}
			}

			// The form receives this instance; the caller decides how and when to show it.
			return dlg;
		}

		#endregion

		#region デバイス管理

		#region IAuxCamera

		/// <summary>
		/// カメラ情報の配列を取得/設定します。<br />
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		fviIMG.CameraParam[] IAuxCamera.Params
		{
			// Reads and replaces the camera array in m_DeviceInfo directly; unlike the other
			// device kinds there are no parallel thread or event arrays to keep in step.
			get { return m_DeviceInfo.CameraParams; }
			set { m_DeviceInfo.CameraParams = value; }
		}
		#endregion

		#region IAuxGrabber

		/// <summary>
		/// グラバー情報の配列を取得します。<br />
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		fviIMG.GrabberInfo[] IAuxGrabber.Infos
		{
			// The grabber arrays are read from m_DeviceInfo on every access; Add and RemoveAt
			// assign new arrays built by ToArray, so an array fetched before those calls keeps its
			// old length and contents.
			get { return m_DeviceInfo.GrabberInfos; }
		}

		/// <summary>
		/// グラバースレッドの配列を取得します。<br />
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		fviIMG.GrabberThread[] IAuxGrabber.Threads
		{
			get { return m_DeviceInfo.GrabberThreads; }
		}

		/// <summary>
		/// グラバーイベントの配列を取得します。<br />
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		fviIMG.GrabberEventArgs[] IAuxGrabber.EventArgs
		{
			get { return m_DeviceInfo.GrabberEventArgs; }
		}

		/// <summary>
		/// グラバー情報を追加します。<br />
		/// </summary>
		/// <param name="info">グラバー情報</param>
		/// <param name="thread">グラバースレッド</param>
		void IAuxGrabber.Add(fviIMG.GrabberInfo info, fviIMG.GrabberThread thread)
		{
			// The four grabber arrays are extended together so they keep one entry per grabber:
			// the new event-argument slot starts as null and the pre-status flag as false.
			// Example: with two grabbers registered, every array grows from length 2 to 3.
			m_DeviceInfo.GrabberInfos = ArrayTool.Add(m_DeviceInfo.GrabberInfos, info).ToArray();
			m_DeviceInfo.GrabberThreads = ArrayTool.Add(m_DeviceInfo.GrabberThreads, thread).ToArray();
			m_DeviceInfo.GrabberEventArgs = ArrayTool.Add<fviIMG.GrabberEventArgs>(m_DeviceInfo.GrabberEventArgs, null).ToArray();
			m_DeviceInfo.GrabberPreStatus = ArrayTool.Add<bool>(m_DeviceInfo.GrabberPreStatus, false).ToArray();
		}

		/// <summary>
		/// グラバー情報を削除します。<br />
		/// </summary>
		/// <param name="thread">グラバースレッド</param>
		void IAuxGrabber.Remove(fviIMG.GrabberThread thread)
		{
			// A thread that is not found gives a negative index and nothing is removed; the
			// interface cast is needed because RemoveAt is implemented explicitly.
			var idx = ArrayTool.Find(m_DeviceInfo.GrabberThreads, thread);
			if (0 <= idx) ((IAuxGrabber)this).RemoveAt(idx);
		}

		/// <summary>
		/// グラバー情報を削除します。<br />
		/// </summary>
		/// <param name="index">情報インデックス</param>
		void IAuxGrabber.RemoveAt(int index)
		{
			// The thread is disposed and its slot cleared only when the index is within the thread
			// array and the slot is not null; afterwards all four grabber arrays are shrunk at the
			// same index.
			if (0 <= index && index < m_DeviceInfo.GrabberThreads.Length)
			{
				if (m_DeviceInfo.GrabberThreads[index] != null)
					m_DeviceInfo.GrabberThreads[index].Dispose();

				m_DeviceInfo.GrabberThreads[index] = null;
			}

			m_DeviceInfo.GrabberInfos = ArrayTool.RemoveAt(m_DeviceInfo.GrabberInfos, index).ToArray();
			m_DeviceInfo.GrabberThreads = ArrayTool.RemoveAt(m_DeviceInfo.GrabberThreads, index).ToArray();
			m_DeviceInfo.GrabberEventArgs = ArrayTool.RemoveAt<fviIMG.GrabberEventArgs>(m_DeviceInfo.GrabberEventArgs, index).ToArray();
			m_DeviceInfo.GrabberPreStatus = ArrayTool.RemoveAt<bool>(m_DeviceInfo.GrabberPreStatus, index).ToArray();
		}
		#endregion

		#region IAuxDio

		/// <summary>
		/// DIO情報の配列を取得します。<br />
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		fviIO.DioInfo[] IAuxDio.Infos
		{
			get { return m_DeviceInfo.DioInfos; }
		}

		/// <summary>
		/// DIOスレッドの配列を取得します。<br />
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		fviIO.DioThread[] IAuxDio.Threads
		{
			get { return m_DeviceInfo.DioThreads; }
		}

		/// <summary>
		/// DIOイベントの配列を取得します。<br />
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		fviIO.DioEventArgs[] IAuxDio.EventArgs
		{
			get { return m_DeviceInfo.DioEventArgs; }
		}

		/// <summary>
		/// DIO情報を追加します。<br />
		/// </summary>
		/// <param name="info">デバイス情報</param>
		/// <param name="thread">IFviDeviceを操作するスレッド</param>
		void IAuxDio.Add(fviIO.DioInfo info, fviIO.DioThread thread)
		{
			// DIO keeps three parallel arrays, with no pre-status flags; the event-argument slot
			// for the new device starts as null.
			m_DeviceInfo.DioInfos = ArrayTool.Add(m_DeviceInfo.DioInfos, info).ToArray();
			m_DeviceInfo.DioThreads = ArrayTool.Add(m_DeviceInfo.DioThreads, thread).ToArray();
			m_DeviceInfo.DioEventArgs = ArrayTool.Add<fviIO.DioEventArgs>(m_DeviceInfo.DioEventArgs, null).ToArray();
		}

		/// <summary>
		/// DIO情報を削除します。<br />
		/// </summary>
		/// <param name="thread">IFviDeviceを操作するスレッド</param>
		void IAuxDio.Remove(fviIO.DioThread thread)
		{
			// Lookup is by thread reference; only a match found in DioThreads leads to removal.
			var idx = ArrayTool.Find(m_DeviceInfo.DioThreads, thread);
			if (0 <= idx) ((IAuxDio)this).RemoveAt(idx);
		}

		/// <summary>
		/// DIO情報を削除します。<br />
		/// </summary>
		/// <param name="index">情報インデックス</param>
		void IAuxDio.RemoveAt(int index)
		{
			// Same order as for grabbers: dispose the thread at the index, clear its slot, then
			// remove that index from all three DIO arrays.
			if (0 <= index && index < m_DeviceInfo.DioThreads.Length)
			{
				if (m_DeviceInfo.DioThreads[index] != null)
					m_DeviceInfo.DioThreads[index].Dispose();

				m_DeviceInfo.DioThreads[index] = null;
			}

			m_DeviceInfo.DioInfos = ArrayTool.RemoveAt(m_DeviceInfo.DioInfos, index).ToArray();
			m_DeviceInfo.DioThreads = ArrayTool.RemoveAt(m_DeviceInfo.DioThreads, index).ToArray();
			m_DeviceInfo.DioEventArgs = ArrayTool.RemoveAt<fviIO.DioEventArgs>(m_DeviceInfo.DioEventArgs, index).ToArray();
		}
		#endregion

		#region IAuxSerialPort

		/// <summary>
		/// シリアルポート情報の配列を取得します。<br />
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		fviPORT.SerialPortInfo[] IAuxSerialPort.Infos
		{
			get { return m_DeviceInfo.SerialPortInfos; }
		}

		/// <summary>
		/// シリアルポートの配列を取得します。
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		SerialPort[] IAuxSerialPort.Ports
		{
			get { return m_DeviceInfo.SerialPorts; }
		}

		/// <summary>
		/// シリアルポートを追加します。<br />
		/// </summary>
		/// <param name="info">シリアルポート情報</param>
		/// <param name="port">シリアルポート</param>
		void IAuxSerialPort.Add(fviPORT.SerialPortInfo info, SerialPort port)
		{
			// Serial ports pair each SerialPortInfo with the SerialPort object itself rather than
			// a worker thread, and have no event-argument array.
			m_DeviceInfo.SerialPortInfos = ArrayTool.Add(m_DeviceInfo.SerialPortInfos, info).ToArray();
			m_DeviceInfo.SerialPorts = ArrayTool.Add(m_DeviceInfo.SerialPorts, port).ToArray();
		}

		/// <summary>
		/// シリアルポート情報を削除します。<br />
		/// </summary>
		/// <param name="port">削除シリアルポート</param>
		void IAuxSerialPort.Remove(SerialPort port)
		{
			var idx = ArrayTool.Find(m_DeviceInfo.SerialPorts, port);
			if (0 <= idx) ((IAuxSerialPort)this).RemoveAt(idx);
		}

		/// <summary>
		/// SerialPortに関連する配列から、シリアルポートを削除します。<br />
		/// </summary>
		/// <param name="index">情報インデックス</param>
		void IAuxSerialPort.RemoveAt(int index)
		{
			// Disposing a System.IO.Ports.SerialPort closes the port if it is open, so removal
			// also releases the port before the arrays shrink.
			if (0 <= index && index < m_DeviceInfo.SerialPorts.Length)
			{
				if (m_DeviceInfo.SerialPorts[index] != null)
					m_DeviceInfo.SerialPorts[index].Dispose();

				m_DeviceInfo.SerialPorts[index] = null;
			}

			m_DeviceInfo.SerialPortInfos = ArrayTool.RemoveAt(m_DeviceInfo.SerialPortInfos, index).ToArray();
			m_DeviceInfo.SerialPorts = ArrayTool.RemoveAt(m_DeviceInfo.SerialPorts, index).ToArray();
		}
		#endregion

		#region IAuxTcpServer

		/// <summary>
		/// TCPサーバー情報の配列を取得します。<br />
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		fviNET.IPInfo[] IAuxTcpServer.Infos
		{
			get { return m_DeviceInfo.TcpServerInfos; }
		}

		/// <summary>
		/// TCPサーバースレッドの配列を取得します。<br />
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		fviNET.TcpServerThread[] IAuxTcpServer.Threads
		{
			get { return m_DeviceInfo.TcpServerThreads; }
		}

		/// <summary>
		/// TCPサーバーイベントの配列を取得します。<br />
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		fviNET.TcpServerEventArgs[] IAuxTcpServer.EventArgs
		{
			get { return m_DeviceInfo.TcpServerEventArgs; }
		}

		/// <summary>
		/// TCPサーバー情報を追加します。<br />
		/// </summary>
		/// <param name="info">TCPサーバー情報</param>
		/// <param name="thread">TCPサーバースレッド</param>
		void IAuxTcpServer.Add(fviNET.IPInfo info, fviNET.TcpServerThread thread)
		{
			// TCP servers follow the DIO pattern: info, thread and a null event-argument slot are
			// appended together.
			m_DeviceInfo.TcpServerInfos = ArrayTool.Add(m_DeviceInfo.TcpServerInfos, info).ToArray();
			m_DeviceInfo.TcpServerThreads = ArrayTool.Add(m_DeviceInfo.TcpServerThreads, thread).ToArray();
			m_DeviceInfo.TcpServerEventArgs = ArrayTool.Add<fviNET.TcpServerEventArgs>(m_DeviceInfo.TcpServerEventArgs, null).ToArray();
		}

		/// <summary>
		/// TCPサーバー情報を削除します。<br />
		/// </summary>
		/// <param name="thread">TCPサーバースレッド</param>
		void IAuxTcpServer.Remove(fviNET.TcpServerThread thread)
		{
			var idx = ArrayTool.Find(m_DeviceInfo.TcpServerThreads, thread);
			if (0 <= idx) ((IAuxTcpServer)this).RemoveAt(idx);
		}

		/// <summary>
		/// TCPサーバー情報を削除します。<br />
		/// </summary>
		/// <param name="index">情報インデックス</param>
		void IAuxTcpServer.RemoveAt(int index)
		{
			// The bounds test uses the thread array, the one whose element is disposed.
			if (0 <= index && index < m_DeviceInfo.TcpServerThreads.Length)
			{
				if (m_DeviceInfo.TcpServerThreads[index] != null)
					m_DeviceInfo.TcpServerThreads[index].Dispose();

				m_DeviceInfo.TcpServerThreads[index] = null;
			}

			m_DeviceInfo.TcpServerInfos = ArrayTool.RemoveAt(m_DeviceInfo.TcpServerInfos, index).ToArray();
			m_DeviceInfo.TcpServerThreads = ArrayTool.RemoveAt(m_DeviceInfo.TcpServerThreads, index).ToArray();
			m_DeviceInfo.TcpServerEventArgs = ArrayTool.RemoveAt<fviNET.TcpServerEventArgs>(m_DeviceInfo.TcpServerEventArgs, index).ToArray();
		}
		#endregion

		#region IAuxTcpClient

		/// <summary>
		/// TCPクライアント情報の配列を取得します。<br />
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		fviNET.IPInfo[] IAuxTcpClient.Infos
		{
			get { return m_DeviceInfo.TcpClientInfos; }
		}

		/// <summary>
		/// TCPクライアントスレッドの配列を取得します。<br />
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		fviNET.TcpClientThread[] IAuxTcpClient.Threads
		{
			get { return m_DeviceInfo.TcpClientThreads; }
		}

		/// <summary>
		/// TCPクライアントイベントの配列を取得します。<br />
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		fviNET.TcpClientEventArgs[] IAuxTcpClient.EventArgs
		{
			get { return m_DeviceInfo.TcpClientEventArgs; }
		}

		/// <summary>
		/// TCPクライアント情報を追加します。<br />
		/// </summary>
		/// <param name="info">TCPクライアント情報</param>
		/// <param name="thread">TCPクライアントスレッド</param>
		void IAuxTcpClient.Add(fviNET.IPInfo info, fviNET.TcpClientThread thread)
		{
			// TCP clients keep the same three parallel arrays as TCP servers, with TcpClientThread
			// workers.
			m_DeviceInfo.TcpClientInfos = ArrayTool.Add(m_DeviceInfo.TcpClientInfos, info).ToArray();
			m_DeviceInfo.TcpClientThreads = ArrayTool.Add(m_DeviceInfo.TcpClientThreads, thread).ToArray();
			m_DeviceInfo.TcpClientEventArgs = ArrayTool.Add<fviNET.TcpClientEventArgs>(m_DeviceInfo.TcpClientEventArgs, null).ToArray();
		}

		/// <summary>
		/// TCPクライアント情報を削除します。<br />
		/// </summary>
		/// <param name="thread">TCPクライアントスレッド</param>
		void IAuxTcpClient.Remove(fviNET.TcpClientThread thread)
		{
			var idx = ArrayTool.Find(m_DeviceInfo.TcpClientThreads, thread);
			if (0 <= idx) ((IAuxTcpClient)this).RemoveAt(idx);
		}

		/// <summary>
		/// TCPクライアント情報を削除します。<br />
		/// </summary>
		/// <param name="index">情報インデックス</param>
		void IAuxTcpClient.RemoveAt(int index)
		{
			if (0 <= index && index < m_DeviceInfo.TcpClientThreads.Length)
			{
				if (m_DeviceInfo.TcpClientThreads[index] != null)
					m_DeviceInfo.TcpClientThreads[index].Dispose();

				m_DeviceInfo.TcpClientThreads[index] = null;
			}

			m_DeviceInfo.TcpClientInfos = ArrayTool.RemoveAt(m_DeviceInfo.TcpClientInfos, index).ToArray();
			m_DeviceInfo.TcpClientThreads = ArrayTool.RemoveAt(m_DeviceInfo.TcpClientThreads, index).ToArray();
			m_DeviceInfo.TcpClientEventArgs = ArrayTool.RemoveAt<fviNET.TcpClientEventArgs>(m_DeviceInfo.TcpClientEventArgs, index).ToArray();
		}
		#endregion

		#region IAuxUdpClient

		/// <summary>
		/// UDPクライアント情報の配列を取得します。<br />
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		fviNET.IPInfo[] IAuxUdpClient.Infos
		{
			get { return m_DeviceInfo.UdpClientInfos; }
		}

		/// <summary>
		/// UDPクライアントスレッドの配列を取得します。<br />
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		fviNET.UdpClientThread[] IAuxUdpClient.Threads
		{
			get { return m_DeviceInfo.UdpClientThreads; }
		}

		/// <summary>
		/// UDPクライアントイベントの配列を取得します。<br />
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		fviNET.UdpClientEventArgs[] IAuxUdpClient.EventArgs
		{
			get { return m_DeviceInfo.UdpClientEventArgs; }
		}

		/// <summary>
		/// UDPクライアント情報を追加します。<br />
		/// </summary>
		/// <param name="info">UDPクライアント情報</param>
		/// <param name="thread">UDPクライアントスレッド</param>
		void IAuxUdpClient.Add(fviNET.IPInfo info, fviNET.UdpClientThread thread)
		{
			// UDP clients complete the set; their info entries share the IPInfo type with both TCP
			// kinds.
			m_DeviceInfo.UdpClientInfos = ArrayTool.Add(m_DeviceInfo.UdpClientInfos, info).ToArray();
			m_DeviceInfo.UdpClientThreads = ArrayTool.Add(m_DeviceInfo.UdpClientThreads, thread).ToArray();
			m_DeviceInfo.UdpClientEventArgs = ArrayTool.Add<fviNET.UdpClientEventArgs>(m_DeviceInfo.UdpClientEventArgs, null).ToArray();
		}

		/// <summary>
		/// UDPクライアント情報を削除します。<br />
		/// </summary>
		/// <param name="thread">UDPクライアントスレッド</param>
		void IAuxUdpClient.Remove(fviNET.UdpClientThread thread)
		{
			var idx = ArrayTool.Find(m_DeviceInfo.UdpClientThreads, thread);
			if (0 <= idx) ((IAuxUdpClient)this).RemoveAt(idx);
		}

		/// <summary>
		/// UDPクライアント情報を削除します。<br />
		/// </summary>
		/// <param name="index">情報インデックス</param>
		void IAuxUdpClient.RemoveAt(int index)
		{
			if (0 <= index && index < m_DeviceInfo.UdpClientThreads.Length)
			{
				if (m_DeviceInfo.UdpClientThreads[index] != null)
					m_DeviceInfo.UdpClientThreads[index].Dispose();

				m_DeviceInfo.UdpClientThreads[index] = null;
			}

			m_DeviceInfo.UdpClientInfos = ArrayTool.RemoveAt(m_DeviceInfo.UdpClientInfos, index).ToArray();
			m_DeviceInfo.UdpClientThreads = ArrayTool.RemoveAt(m_DeviceInfo.UdpClientThreads, index).ToArray();
			m_DeviceInfo.UdpClientEventArgs = ArrayTool.RemoveAt<fviNET.UdpClientEventArgs>(m_DeviceInfo.UdpClientEventArgs, index).ToArray();
		}
		#endregion

		#endregion

		#region IDataObject<CFviImage>

		/// <summary>
		/// 画像一覧を取得します。<br />
		/// </summary>
		private List<DataObject<fviDATA.CFviImage>> m_DatasImage = new List<DataObject<fviDATA.CFviImage>>();
		/// <summary>
		/// The image list is runtime data only: it is hidden, not serialized, not copied by
		/// CopyFrom and not compared by Equals. DataInfo_Setup fills it from image-extension files
		/// and from .bff files holding a CFviImage; the setter swaps in another list, which later
		/// Setup and Dispose calls then act on.
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		List<DataObject<fviDATA.CFviImage>> IDataObject<fviDATA.CFviImage>.Infos
		{
			get { return m_DatasImage; }
			set { m_DatasImage = value; }
		}

		/// <summary>
		/// パターン一覧を取得します。<br />
		/// </summary>
		private List<DataObject<fviDATA.CFviPattern>> m_DatasPattern = new List<DataObject<fviDATA.CFviPattern>>();
		/// <summary>
		/// Patterns come from .pat files or from .bff files whose object is exactly a CFviPattern.
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		List<DataObject<fviDATA.CFviPattern>> IDataObject<fviDATA.CFviPattern>.Infos
		{
			get { return m_DatasPattern; }
			set { m_DatasPattern = value; }
		}

		/// <summary>
		/// 領域一覧を取得します。<br />
		/// </summary>
		private List<DataObject<fviDATA.CFviRegion>> m_DatasRegion = new List<DataObject<fviDATA.CFviRegion>>();
		/// <summary>
		/// Regions, matrices, structure elements and filter kernels are filled only from .bff
		/// files, matched on exact runtime type.
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		List<DataObject<fviDATA.CFviRegion>> IDataObject<fviDATA.CFviRegion>.Infos
		{
			get { return m_DatasRegion; }
			set { m_DatasRegion = value; }
		}

		/// <summary>
		/// 行列一覧を取得します。<br />
		/// </summary>
		private List<DataObject<fviDATA.CFviMatrix>> m_DatasMatrix = new List<DataObject<fviDATA.CFviMatrix>>();
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		List<DataObject<fviDATA.CFviMatrix>> IDataObject<fviDATA.CFviMatrix>.Infos
		{
			get { return m_DatasMatrix; }
			set { m_DatasMatrix = value; }
		}

		/// <summary>
		/// 構造要素一覧を取得します。<br />
		/// </summary>
		private List<DataObject<fviMORPH.CFviStructureElement>> m_DatasSE = new List<DataObject<fviMORPH.CFviStructureElement>>();
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		List<DataObject<fviMORPH.CFviStructureElement>> IDataObject<fviMORPH.CFviStructureElement>.Infos
		{
			get { return m_DatasSE; }
			set { m_DatasSE = value; }
		}

		/// <summary>
		/// フィルタカーネル一覧を取得します。<br />
		/// </summary>
		private List<DataObject<fviFLTR.CFviFilterKernel>> m_DatasKernel = new List<DataObject<fviFLTR.CFviFilterKernel>>();
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		List<DataObject<fviFLTR.CFviFilterKernel>> IDataObject<fviFLTR.CFviFilterKernel>.Infos
		{
			get { return m_DatasKernel; }
			set { m_DatasKernel = value; }
		}

		/// <summary>
		/// 不明なデータ一覧を取得します。<br />
		/// </summary>
		private List<DataObject<object>> m_DatasUnknown = new List<DataObject<object>>();
		/// <summary>
		/// Collects .bff objects of any other type, so a binary file is kept even when its type has
		/// no dedicated list; a subclass of a listed type also lands here because the dispatch
		/// compares types exactly.
		/// </summary>
		[srcBrowsable(false)]
		[srcXml.XmlIgnore()]
		List<DataObject<object>> IDataObject<object>.Infos
		{
			get { return m_DatasUnknown; }
			set { m_DatasUnknown = value; }
		}


		/// <summary>
		/// データファイルを読み込みます。<br />
		/// </summary>
		/// <remarks>
		/// <para>
		/// 拡張子に応じて、データを各一覧に追加する
		/// </para>
		/// </remarks>
		private void DataInfo_Setup()
		{
			// 既存データの開放
			DataInfo_Dispose();

			// Each entry is handled on its own: a missing file is logged at Error level and
			// skipped, and the remaining entries still load.
			foreach (DataInfo info in this.DataInfos)
			{
				// ファイルが見つからない場合
				if (System.IO.File.Exists(info.Filename) == false)
				{
					// ログに書き込む
					fviLOG.ProcessLog.Logs.Add(fviLOG.LogLevel.Error, info.Filename + "is not found.");
					continue;
				}

				// Any exception while loading one file, including from a data constructor or the
				// binary loader, is logged with the file name and message, and the loop moves on
				// to the next entry.
				try
				{
					// 拡張子を取得する
					var extension = Path.GetExtension(info.Filename).ToLower();
					// The extension is lower-cased first, so "Part.JPG" maps to ".jpg" and loads
					// as an image. An extension that matches no case adds nothing and logs
					// nothing.
					switch (extension)
					{
						case ".bmp":
						case ".dib":
						case ".raw":
						case ".png":
						case ".jpg":
						case ".jpeg":
						case ".tif":
						case ".tiff":
							// 画像ファイルから画像イメージを作成
							this.m_DatasImage.Add(new DataObject<fviDATA.CFviImage>(new fviDATA.CFviImage(info.Filename), info.Text, info.Filename));
							break;
						case ".pat":
							// パターンファイルを作成
							this.m_DatasPattern.Add(new DataObject<fviDATA.CFviPattern>(new fviDATA.CFviPattern(info.Filename), info.Text, info.Filename));
							break;
						case ".bff":
							// バイナリーファイルから作成
							object obj = fviFILE.Function.LoadBinaryFormat(info.Filename);
							var type = obj.GetType();
							if (type == typeof(fviDATA.CFviImage))
							{
								this.m_DatasImage.Add(new DataObject<fviDATA.CFviImage>(obj, info.Text, info.Filename));
							}
							else if (type == typeof(fviDATA.CFviPattern))
							{
								this.m_DatasPattern.Add(new DataObject<fviDATA.CFviPattern>(obj, info.Text, info.Filename));
							}
							else if (type == typeof(fviDATA.CFviRegion))
							{
								this.m_DatasRegion.Add(new DataObject<fviDATA.CFviRegion>(obj, info.Text, info.Filename));
							}
							else if (type == typeof(fviDATA.CFviMatrix))
							{
								this.m_DatasMatrix.Add(new DataObject<fviDATA.CFviMatrix>(obj, info.Text, info.Filename));
							}
							else if (type == typeof(fviMORPH.CFviStructureElement))
							{
								this.m_DatasSE.Add(new DataObject<fviMORPH.CFviStructureElement>(obj, info.Text, info.Filename));
							}
							else if (type == typeof(fviFLTR.CFviFilterKernel))
							{
								this.m_DatasKernel.Add(new DataObject<fviFLTR.CFviFilterKernel>(obj, info.Text, info.Filename));
							}
							else
							{
								this.m_DatasUnknown.Add(new DataObject<object>(obj, info.Text, info.Filename));
							}
							break;
					}
				}
				catch (System.Exception e)
				{
					// ログに書き込む
					fviLOG.ProcessLog.Logs.Add(fviLOG.LogLevel.Error, info.Filename + ":" + e.Message);
					continue;
				}
			}
		}

		/// <summary>
		/// Clear only drops the references; nothing held in the lists is disposed here. Running
		/// this at the start of DataInfo_Setup keeps a repeated Setup from adding each file twice.
		/// </summary>
		private void DataInfo_Dispose()
		{
			this.m_DatasImage.Clear();
			this.m_DatasPattern.Clear();
			this.m_DatasRegion.Clear();
			this.m_DatasMatrix.Clear();
			this.m_DatasSE.Clear();
			this.m_DatasKernel.Clear();
			this.m_DatasUnknown.Clear();
		}
		#endregion
	}
}
