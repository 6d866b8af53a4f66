/*
 * Holds the settings that select a digital I/O device: its kind, device number, optional plugin
 * assembly and class, simulator choice, command strings, and named bit assignments for inputs and
 * outputs. BitInfo pairs one bit number with a name. Both classes copy their state through
 * CopyFrom, and Clone reuses it on a new default instance. Equals compares every field, and
 * compares arrays element by element. CreateSelectDialog builds a selection form bound to this
 * instance and may set a shared plugin directory from its options.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Xml.Serialization;
using System.ComponentModel;

namespace FVIL.IO
{
	[Serializable]
	[TypeConverter(typeof(DioInfoConverter))]
	public class DioInfo : ICloneable, IFviCopyable
	{
		DioKind m_Kind = DioKind.FIO01;
		int m_DeviceID = -1;
		string m_PluginAssembly = "";
		string m_PluginClassName = "";
		SimulatorOption m_SimulatorOption = FVIL.IO.SimulatorOption.Auto;
		string[] m_Commands = { "InterruptEdge=Rise" };
		BitInfo[] m_BitAssignDI = new BitInfo[0];
		BitInfo[] m_BitAssignDO = new BitInfo[0];

		#region コンストラクタ
        public DioInfo() { }
		public DioInfo(DioKind kind, int device_id) 
		{
			Kind = kind;
			DeviceID = device_id;
		}

		public DioInfo(DioKind kind, int device_id, string assembly, string classname)
		{
			Kind = kind;
			DeviceID = device_id;
			PluginAssembly = assembly;
			PluginClassName = classname;
		}
		public DioInfo(DioKind kind, int device_id, SimulatorOption simulator_opion)
		{
			Kind = kind;
			DeviceID = device_id;
			SimulatorOption = simulator_opion;
		}
		#endregion

		#region プロパティ
		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.IO.DioInfo.Kind")]
        public virtual DioKind Kind
		{
			get { return m_Kind; }
			set { m_Kind = value; }
		}

		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.IO.DioInfo.DeviceID")]
        public virtual int DeviceID
		{
			get { return m_DeviceID; }
			set { m_DeviceID = value; }
		}

		[Category("Parameter")]
		[Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
		[CFviDescription("P:DRAVELIN.IO.DioInfo.PluginAssembly")]
        public virtual string PluginAssembly
		{
			get { return m_PluginAssembly; }
			set { m_PluginAssembly = value; }
		}

		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.IO.DioInfo.PluginClassName")]
        public virtual string PluginClassName
		{
			get { return m_PluginClassName; }
			set { m_PluginClassName = value; }
		}

		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.IO.DioInfo.SimulatorOption")]
        public virtual SimulatorOption SimulatorOption
		{
			get { return m_SimulatorOption; }
			set { m_SimulatorOption = value; }
		}
		
		
		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.IO.DioInfo.Commands")]
        public virtual string[] Commands
		{
			get { return m_Commands; }
			set
			{
				// The setter copies the values into a new array, so later changes to the caller's
				// array do not reach this object. A null value throws when Length is read.
				m_Commands = new string[value.Length];
				for (int i = 0; i < value.Length; i++) m_Commands[i] = value[i];
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.IO.DioInfo.BitAssignDI")]
		[XmlArrayItem(typeof(BitInfo))]
        public virtual BitInfo[] BitAssignDI
		{
			get { return m_BitAssignDI; }
			set
			{
				// Only the array is new. The BitInfo objects are still the caller's, so a later
				// change to one of them also changes this object's entry.
				m_BitAssignDI = new BitInfo[value.Length];
				for (int i = 0; i < value.Length; i++) m_BitAssignDI[i] = value[i];
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:DRAVELIN.IO.DioInfo.BitAssignDO")]
		[XmlArrayItem(typeof(BitInfo))]
        public virtual BitInfo[] BitAssignDO
		{
			get { return m_BitAssignDO; }
			set
			{
				m_BitAssignDO = new BitInfo[value.Length];
				for (int i = 0; i < value.Length; i++) m_BitAssignDO[i] = value[i];
			}
		}
		#endregion

		#region ICloneable メンバ
		public virtual object Clone()
		{
			DioInfo di = new DioInfo();
			// CopyFrom assigns through the property setters, so the clone gets its own Commands
			// and bit arrays. It still shares the BitInfo elements with the source.
			di.CopyFrom(this);
			return di;
		}
		#endregion

		#region IFviCopyable メンバ
		public virtual object CopyFrom(object src)
		{
			// Copying an instance onto itself returns at once, before any setter re-copies its own
			// arrays.
			if (object.ReferenceEquals(this, src))
			{
				return this;
			}

			// A src that is not a DioInfo throws InvalidCastException here. A null src throws when
			// its first property is read.
			DioInfo obj = (DioInfo)src;

			Kind = obj.Kind;
			DeviceID = obj.DeviceID;
			PluginAssembly = obj.PluginAssembly;
			PluginClassName = obj.PluginClassName;
			SimulatorOption = obj.SimulatorOption;
			Commands = obj.Commands;
			BitAssignDI = obj.BitAssignDI;
			BitAssignDO = obj.BitAssignDO;

			return this;
		}
		#endregion

		#region EqualsとGetHashCode (Object クラスから継承) の再定義
		public override bool Equals(Object src)
		{
			if (Object.ReferenceEquals(src, this))
			{
				return true;
			}

			if (Object.ReferenceEquals(src, null))
			{
				return false;
			}

			if (!(src is DioInfo))
			{
				return false;
			}

			// Any exception raised during the comparison, for example a null array on either side,
			// makes Equals return false instead of passing the exception on.
			try
			{
				DioInfo obj = (DioInfo)src;

				if (this.Kind != obj.Kind)
				{
					return false;
				}

				if (this.DeviceID != obj.DeviceID)
				{
					return false;
				}

				if (this.PluginAssembly != obj.PluginAssembly)
				{
					return false;
				}

				if (this.PluginClassName != obj.PluginClassName)
				{
					return false;
				}

				if (this.SimulatorOption != obj.SimulatorOption)
				{
					return false;
				}

				if (this.Commands.Length != obj.Commands.Length)
				{
					return false;
				}

				// The strings are compared by value, and the order matters: {"A","B"} does not
				// equal {"B","A"}.
				for (int i = 0; i < obj.Commands.Length; i++)
				{
					if (Commands[i] != obj.Commands[i])
					{
						return false;
					}
				}
				if (this.BitAssignDI.Length != obj.BitAssignDI.Length)
				{
					return false;
				}
				for (int i = 0; i < obj.BitAssignDI.Length; i++)
				{
					// Object.Equals treats two null entries as equal and one null entry as
					// unequal. Otherwise it calls BitInfo.Equals, which compares Bit and Name.
					if (!Object.Equals(BitAssignDI[i], obj.BitAssignDI[i]))
					{
						return false;
					}
				}
				if (this.BitAssignDO.Length != obj.BitAssignDO.Length)
				{
					return false;
				}
				for (int i = 0; i < obj.BitAssignDO.Length; i++)
				{
					if (!Object.Equals(BitAssignDO[i], obj.BitAssignDO[i]))
					{
						return false;
					}
				}

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			// Equals compares mutable fields, so a constant value keeps equal instances hashing
			// alike. Every DioInfo gets the same hash.
			return 0;
		}
		#endregion

		public virtual Form CreateSelectDialog(params object[] options)
		{
			DioSelectForm form = new DioSelectForm();
			form.DioInfo = this;
			// Options that are not strings, and strings with any other key, are ignored. Only a
			// "PluginDir" entry has an effect, and it changes SharedData, not this instance.
			if (options != null && options.Length > 0)
			{
				foreach (object item in options)
				{
					if ((item is string))
					{
						// A count of 2 splits only at the first '=', so "PluginDir=a=b" sets the
						// directory to "a=b". The key match ignores case, so "plugindir=x" also
						// matches.
						string[] s = ((string)item).Split(new char[] { '=' }, 2);
						if (String.Compare(s[0], "PluginDir", true) == 0)
						{
							SharedData.PluginDir = s[1];
						}
					}
				}
			}
			return form;
		}
	} // class DioInfo

	[Serializable]
	[TypeConverter(typeof(BitInfoConverter))]
	public class BitInfo : ICloneable, IFviCopyable
	{
		int m_Bit = 0;
		string m_Name = "";

		#region コンストラクタ
		public BitInfo() { }
		public BitInfo(int bit, string name)
		{
			m_Bit = bit;
			m_Name = name;
		}
		#endregion

		#region プロパティ
		public virtual int Bit
		{
			get { return m_Bit; }
			set { m_Bit = value; }
		}

		public virtual string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}
		#endregion

		#region ICloneable メンバ
		public virtual object Clone()
		{
			BitInfo bi = new BitInfo();
			bi.CopyFrom(this);
			return bi;
		}
		#endregion

		#region IFviCopyable メンバ
		public virtual object CopyFrom(object src)
		{
			// Self-copy returns early, the same as in DioInfo.CopyFrom. A src of another type
			// throws InvalidCastException at the cast.
			if (object.ReferenceEquals(this, src))
			{
				return this;
			}

			BitInfo obj = (BitInfo)src;

			Bit = obj.Bit;
			Name = obj.Name;

			return this;
		}
		#endregion

		#region EqualsとGetHashCode (Object クラスから継承) の再定義
		public override bool Equals(Object src)
		{
			if (Object.ReferenceEquals(src, this))
			{
				return true;
			}

			if (Object.ReferenceEquals(src, null))
			{
				return false;
			}

			if (!(src is BitInfo))
			{
				return false;
			}

			try
			{
				BitInfo obj = (BitInfo)src;

				if (this.Bit != obj.Bit)
				{
					return false;
				}

				// String inequality compares by value, so two null names count as equal and a null
				// name never equals an empty one.
				if (this.Name != obj.Name)
				{
					return false;
				}

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			// The same constant hash as DioInfo keeps it consistent with Equals over the mutable
			// Bit and Name.
			return 0;
		}
		#endregion
	} // class BitInfo
}// namespace DRAVELIN.IO
