/*
 * Holds a snapshot of serial-port settings that can be copied to and from a SerialPort or another
 * instance, compared, cloned and edited. CopyFrom and CopyTo each handle two source or target
 * kinds, SerialPortInfo and SerialPort, and every other path (the constructors, Clone,
 * ToSerialPort) goes through them. Newline handling is the one place where values are translated:
 * the enum NewLineType is mapped to and from the NewLineString strings. The class-level
 * TypeConverter and the Category attributes on the properties serve property-grid editing, and
 * CreateSelectDialog hands this instance to a form.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.ComponentModel;

namespace FVIL.Ports
	{
	/// <summary>
	/// SerialPortクラスの各プロパティをまとめたものです．<br/>
	/// このクラスのプロパティとSerialPortクラスの対応するプロパティの値を等しくすることで，<br/>
	/// 初期化に使える他，設定ファイルなどへのデータ保存にも使えます．<br/>
	/// This class puts together various properties of SerialPort class.<br/>
	/// By setting the values of properties of this class and 
	/// corresponding properties of SerialPort equal to each other,<br/>
	/// it can be used not only for initializing as well as for saving data to configuration file.<br/>
	/// </summary>
	/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/ClassSummary/*'/>
	[Serializable]
	[TypeConverter(typeof(SerialPortInfoConverter))]
	public class SerialPortInfo : System.ICloneable, IFviCopyable
		{

		#region --- Constructor/Setups ---
		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Constructor[@name="SerialPortInfo"]/*'/>
		public SerialPortInfo()
			{
			}

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Constructor[@name="SerialPortInfo(String,Int32,Parity,Int32,StopBits)"]/*'/>
		public SerialPortInfo(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
			{
			// Only these five settings come from the arguments; handshake, newline, buffers,
			// timeouts, threshold and the DTR/RTS flags keep their field defaults.
			PortName = portName;
			BaudRate = baudRate;
			Parity = parity;
			DataBits = dataBits;
			StopBits = stopBits;
			}

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Constructor[@name="SerialPortInfo(SerialPort)"]/*'/>
		public SerialPortInfo(SerialPort src)
			{
			// The returned reference from CopyFrom is discarded here. A SerialPort argument reads
			// the port's current settings, including any that differ from the field defaults.
			CopyFrom(src);
			}
		#endregion

		#region --- Common ---
		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Property[@name="PortName"]/*'/>
		[Category("Parameter.1")]
		[CFviDescription("P:DRAVELIN.Ports.SerialPortInfo.PortName")]
		[TypeConverter(typeof(SerialPortNameConverter))]
		public virtual string PortName
			{
			// Like the other setters, this stores the value with no check. A SerialPort applies
			// its own validation only when CopyTo assigns the value.
			get { return m_PortName; }
			set { m_PortName = value; }
			}

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Property[@name="BaudRate"]/*'/>
		[Category("Parameter.2")]
		[CFviDescription("P:DRAVELIN.Ports.SerialPortInfo.BaudRate")]
		[TypeConverter(typeof(SerialBaudRateConverter))]
		public virtual int BaudRate
			{
			get { return m_BaudRate; }
			set { m_BaudRate = value; }
			}

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Property[@name="Parity"]/*'/>
		[Category("Parameter.2")]
		[CFviDescription("P:DRAVELIN.Ports.SerialPortInfo.Parity")]
		public virtual Parity Parity
			{
			get { return m_Parity; }
			set { m_Parity = value; }
			}

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Property[@name="DataBits"]/*'/>
		[Category("Parameter.2")]
		[CFviDescription("P:DRAVELIN.Ports.SerialPortInfo.DataBits")]
		[TypeConverter(typeof(SerialDataBitsConverter))]
		public virtual int DataBits
			{
			get { return m_DataBits; }
			set { m_DataBits = value; }
			}

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Property[@name="StopBits"]/*'/>
		[Category("Parameter.2")]
		[CFviDescription("P:DRAVELIN.Ports.SerialPortInfo.StopBits")]
		public virtual StopBits StopBits
			{
			get { return m_StopBits; }
			set { m_StopBits = value; }
			}

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Property[@name="Handshake"]/*'/>
		[Category("Parameter.3")]
		[CFviDescription("P:DRAVELIN.Ports.SerialPortInfo.Handshake")]
		public virtual Handshake Handshake
			{
			get { return m_Handshake; }
			set { m_Handshake = value; }
			}

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Property[@name="NewLine"]/*'/>
		[Category("Parameter.3")]
		[CFviDescription("P:DRAVELIN.Ports.SerialPortInfo.NewLine")]
		public virtual NewLineType NewLine
			{
			// Held as an enum rather than a string so the three known line endings can be chosen
			// in a property grid and compared in Equals.
			get { return m_NewLine; }
			set { m_NewLine = value; }
			}

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Property[@name="ReadBufferSize"]/*'/>
		[Category("Parameter.4")]
		[CFviDescription("P:DRAVELIN.Ports.SerialPortInfo.ReadBufferSize")]
		public virtual int ReadBufferSize
			{
			get { return m_ReadBufferSize; }
			set { m_ReadBufferSize = value; }
			}

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Property[@name="ReadTimeout"]/*'/>
		[Category("Parameter.4")]
		[CFviDescription("P:DRAVELIN.Ports.SerialPortInfo.ReadTimeout")]
		public virtual int ReadTimeout
			{
			get { return m_ReadTimeout; }
			set { m_ReadTimeout = value; }
			}

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Property[@name="ReceivedBytesThreshold"]/*'/>
		[Category("Parameter.4")]
		[CFviDescription("P:DRAVELIN.Ports.SerialPortInfo.ReceivedBytesThreshold")]
		public virtual int ReceivedBytesThreshold
			{
			get { return m_ReceivedBytesThreshold; }
			set { m_ReceivedBytesThreshold = value; }
			}

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Property[@name="WriteBufferSize"]/*'/>
		/// <summary>
		/// 内部で使用する出力バッファのサイズを取得または設定します．<br/>
		/// Gets or sets the size of the serial port output buffer.<br/>
		/// </summary>
		[Category("Parameter.4")]
		[CFviDescription("P:DRAVELIN.Ports.SerialPortInfo.WriteBufferSize")]
		public virtual int WriteBufferSize
			{
			get { return m_WriteBufferSize; }
			set { m_WriteBufferSize = value; }
			}

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Property[@name="WriteTimeout"]/*'/>
		[Category("Parameter.4")]
		[CFviDescription("P:DRAVELIN.Ports.SerialPortInfo.WriteTimeout")]
		public virtual int WriteTimeout
			{
			get { return m_WriteTimeout; }
			set { m_WriteTimeout = value; }
			}

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Property[@name="DtrEnable"]/*'/>
		[Category("Parameter.5")]
		[CFviDescription("P:DRAVELIN.Ports.SerialPortInfo.DtrEnable")]
		public virtual bool DtrEnable
			{
			get { return m_DtrEnable; }
			set { m_DtrEnable = value; }
			}

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Property[@name="RtsEnable"]/*'/>
		[Category("Parameter.5")]
		[CFviDescription("P:DRAVELIN.Ports.SerialPortInfo.RtsEnable")]
		public virtual bool RtsEnable
			{
			get { return m_RtsEnable; }
			set { m_RtsEnable = value; }
			}
		#endregion

		#region --- ICloneable, IFviCopyable ---
		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Method[@name="Clone"]/*'/>
		public virtual object Clone()
			{
			// A base SerialPortInfo is always created, so a derived class that keeps this method
			// gets a base-type copy holding only the fourteen shared settings.
			var dst = new SerialPortInfo();
			dst.CopyFrom(this);
			return dst;
			}

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Method[@name="CopyFrom"]/*'/>
		public virtual object CopyFrom(object src)
			{
			// Copying from itself would only rewrite the same values, so the object is returned at
			// once.
			if (ReferenceEquals(this, src))
				{
				return this;
				}
			// Sources of any other type, and null, match neither branch, so nothing is copied and
			// this is still returned.
			if (src is SerialPortInfo)
				{
				var s = (SerialPortInfo)src;
				this.PortName = s.PortName;
				this.BaudRate = s.BaudRate;
				this.Parity = s.Parity;
				this.DataBits = s.DataBits;
				this.StopBits = s.StopBits;
				this.Handshake = s.Handshake;
				this.NewLine = s.NewLine;
				this.ReadBufferSize = s.ReadBufferSize;
				this.ReadTimeout = s.ReadTimeout;
				this.ReceivedBytesThreshold = s.ReceivedBytesThreshold;
				this.WriteBufferSize = s.WriteBufferSize;
				this.WriteTimeout = s.WriteTimeout;
				this.DtrEnable = s.DtrEnable;
				this.RtsEnable = s.RtsEnable;
				}
			else if (src is SerialPort)
				{
				SerialPort s = (SerialPort)src;
				this.PortName = s.PortName;
				this.BaudRate = s.BaudRate;
				this.Parity = s.Parity;
				this.DataBits = s.DataBits;
				this.StopBits = s.StopBits;
				this.Handshake = s.Handshake;
				// If the port's NewLine is not one of the three known strings, no branch matches
				// and this.NewLine keeps its previous value.
				if (s.NewLine == NewLineString.CRLF)
					{
					this.NewLine = NewLineType.CRLF;
					}
				else if (s.NewLine == NewLineString.CR)
					{
					this.NewLine = NewLineType.CR;
					}
				else if (s.NewLine == NewLineString.LF)
					{
					this.NewLine = NewLineType.LF;
					}

				this.ReadBufferSize = s.ReadBufferSize;
				this.ReadTimeout = s.ReadTimeout;
				// Mono's SerialPort has no receive threshold (NotImplementedException); the
				// setting is then kept as it is.
				try { this.ReceivedBytesThreshold = s.ReceivedBytesThreshold; } catch (NotImplementedException) { }
				this.WriteBufferSize = s.WriteBufferSize;
				this.WriteTimeout = s.WriteTimeout;
				this.DtrEnable = s.DtrEnable;
				this.RtsEnable = s.RtsEnable;
				}
			// Returning this lets a call such as new SerialPortInfo().CopyFrom(port) be used as an
			// expression.
			return this;
			}

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Method[@name="CopyTo"]/*'/>
		public virtual void CopyTo(object dst)
			{
			if (ReferenceEquals(this, dst))
				{
				return;
				}
			// The SerialPortInfo branch copies all fourteen settings one to one, with no
			// translation.
			if (dst is SerialPortInfo)
				{
				SerialPortInfo s = this;
				var d = (SerialPortInfo)dst;
				d.PortName = s.PortName;
				d.BaudRate = s.BaudRate;
				d.Parity = s.Parity;
				d.DataBits = s.DataBits;
				d.StopBits = s.StopBits;
				d.Handshake = s.Handshake;
				d.NewLine = s.NewLine;
				d.ReadBufferSize = s.ReadBufferSize;
				d.ReadTimeout = s.ReadTimeout;
				d.ReceivedBytesThreshold = s.ReceivedBytesThreshold;
				d.WriteBufferSize = s.WriteBufferSize;
				d.WriteTimeout = s.WriteTimeout;
				d.DtrEnable = s.DtrEnable;
				d.RtsEnable = s.RtsEnable;
				}
			else if (dst is SerialPort)
				{
				SerialPortInfo s = this;
				var d = (SerialPort)dst;
				// PortName is assigned first. On an open port, SerialPort refuses some of these
				// setters (such as PortName and the buffer sizes) by throwing, and properties set
				// before the throw stay changed.
				d.PortName = s.PortName;
				d.BaudRate = s.BaudRate;
				d.Parity = s.Parity;
				d.DataBits = s.DataBits;
				d.StopBits = s.StopBits;
				d.Handshake = s.Handshake;
				// An enum value other than the three cases leaves the port's existing NewLine
				// untouched.
				switch (s.NewLine)
					{
					case NewLineType.CRLF:
						{
						d.NewLine = NewLineString.CRLF;
						break;
						}
					case NewLineType.CR:
						{
						d.NewLine = NewLineString.CR;
						break;
						}
					case NewLineType.LF:
						{
						d.NewLine = NewLineString.LF;
						break;
						}
					}
				d.ReadBufferSize = s.ReadBufferSize;
				d.ReadTimeout = s.ReadTimeout;
				// Mono's SerialPort has no receive threshold (NotImplementedException).
				try { d.ReceivedBytesThreshold = s.ReceivedBytesThreshold; } catch (NotImplementedException) { }
				d.WriteBufferSize = s.WriteBufferSize;
				d.WriteTimeout = s.WriteTimeout;
				d.DtrEnable = s.DtrEnable;
				d.RtsEnable = s.RtsEnable;
				}
			return;
			}
		#endregion

		#region --- Convert ---
		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Method[@name="ToSerialPort"]/*'/>
		public virtual SerialPort ToSerialPort()
			{
			// The port is created and configured but not opened. The caller owns it and is
			// responsible for opening and disposing it.
			var ret = new SerialPort();
			CopyTo(ret);
			return ret;
			}
		#endregion

		#region --- Equals/GetHashCode ---

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Method[@name="Equals"]/*'/>
		public override bool Equals(object src)
			{
			// Equal only to another SerialPortInfo with all fourteen settings matching, for
			// example two default instances.
			if (ReferenceEquals(src, this))
				{
				return true;
				}
			if (ReferenceEquals(src, null))
				{
				return false;
				}
			if (!(src is SerialPortInfo))
				{
				return false;
				}

			// A throwing getter in a derived override makes the comparison report false rather
			// than propagate the exception.
			try
				{
				var par = (SerialPortInfo)src;
				// String != compares ordinally and case-sensitively, so "com1" and "COM1" count as
				// different ports.
				if (this.PortName != par.PortName)
					{
					return false;
					}
				if (this.BaudRate != par.BaudRate)
					{
					return false;
					}
				if (this.Parity != par.Parity)
					{
					return false;
					}
				if (this.DataBits != par.DataBits)
					{
					return false;
					}
				if (this.StopBits != par.StopBits)
					{
					return false;
					}
				if (this.Handshake != par.Handshake)
					{
					return false;
					}
				if (this.NewLine != par.NewLine)
					{
					return false;
					}
				if (this.ReadBufferSize != par.ReadBufferSize)
					{
					return false;
					}
				if (this.ReadTimeout != par.ReadTimeout)
					{
					return false;
					}
				if (this.ReceivedBytesThreshold != par.ReceivedBytesThreshold)
					{
					return false;
					}
				if (this.WriteBufferSize != par.WriteBufferSize)
					{
					return false;
					}
				if (this.WriteTimeout != par.WriteTimeout)
					{
					return false;
					}
				if (this.DtrEnable != par.DtrEnable)
					{
					return false;
					}
				if (this.RtsEnable != par.RtsEnable)
					{
					return false;
					}
				}
			catch (Exception)
				{
				return false;
				}
			return true;
			}

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Method[@name="GetHashCode"]/*'/>
		public override int GetHashCode()
			{
			// Returning a constant keeps the hash consistent with Equals even though every
			// compared property is mutable. The cost is that all instances share one hash bucket.
			return 0;
			}
		#endregion

		#region --- SelectDialog ---

		/// <include file='IncludeComments.xml' path='Class[@name="SerialPortInfo"]/Method[@name="CreateSelectDialog"]/*'/>
		public virtual Form CreateSelectDialog(params object[] options)
			{
			// The options argument is not used. The form is given this instance, not a copy.
			var f = new SerialPortForm(this);
			f.EnableResultButton = true;
			return f;
			}
		#endregion

		//プライベート変数定義部*****************************
		Parity m_Parity;
		/// <summary>
		/// Handshake, Parity and the two bool flags start at their zero values, which for Parity
		/// and Handshake is None, and NewLine starts at its enum's zero value.
		/// </summary>
		Handshake m_Handshake;
		NewLineType m_NewLine;
		bool m_DtrEnable;
		bool m_RtsEnable;
		/// <summary>
		/// Field initializers run before every constructor body, so these defaults apply to
		/// instances that are built through the parameterless constructor and then filled by
		/// CopyFrom or deserialization.
		/// </summary>
		string m_PortName = "COM1";
		int m_BaudRate = 9600;
		int m_DataBits = 8;
		StopBits m_StopBits = StopBits.One;
		int m_ReadBufferSize = 4096;
		int m_ReadTimeout = 500;
		/// <summary>
		/// A threshold of 1 means the SerialPort data-received event is raised as soon as one byte
		/// is waiting, once the value has been copied to a port.
		/// </summary>
		int m_ReceivedBytesThreshold = 1;
		int m_WriteBufferSize = 2048;
		/// <summary>
		/// Timeouts are in milliseconds, so reads and writes wait 500 ms by default once copied to
		/// a SerialPort.
		/// </summary>
		int m_WriteTimeout = 500;

		}
	}
