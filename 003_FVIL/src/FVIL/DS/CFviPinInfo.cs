/*
 * Describes one DirectShow pin by name and direction, defaulting to an empty name and an output
 * pin. Like the other parameter classes, it loads from XML by copying a deserialized instance into
 * itself and clones through CopyFrom. Equals compares both fields, and ToString shows the pin's
 * name.
 */
using System;
using System.ComponentModel;

namespace FVIL.DS
{
	/// <summary>
	/// DirectShow pin information class
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(FVIL.DS.CFviPinInfoConverter))]
	public class CFviPinInfo :
		System.ICloneable,
		IFviCopyable,
		IFviFileAccess
	{
		// Constructors

		public CFviPinInfo() : base() { }
		public CFviPinInfo(string name, PIN_DIRECTION direction)
		{
			Name = name;
			Direction = direction;
		}
		public CFviPinInfo(string filename)
		{
			Load(filename);
		}


		// Properties

		private string m_Name = "";
		private PIN_DIRECTION m_Direction = PIN_DIRECTION.PINDIR_OUTPUT;

		// プロパティ

		/// <summary>
		/// 取得または設定。ピン名
		/// </summary>
		[FVIL.CFviDescriptionAttribute("P:FVIL.DS.CFviPinInfo.Name")]
		public virtual string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		/// <summary>
		/// 取得または設定。ピンの方向
		/// </summary>
		[FVIL.CFviDescriptionAttribute("P:FVIL.DS.CFviPinInfo.Direction")]
		public virtual PIN_DIRECTION Direction
		{
			get { return m_Direction; }
			set { m_Direction = value; }
		}


		// Load & Save

		public virtual void Load(string filename)
		{
			var src = FVIL.File.Function.LoadXml<CFviPinInfo>(filename);
			CopyFrom(src);
		}

		public virtual void Save(string filename)
		{
			FVIL.File.Function.SaveXml(filename, this);
		}


		// Clone

		public virtual object Clone()
		{
			var result = new CFviPinInfo();
			result.CopyFrom(this);
			return result;
		}

		public virtual object CopyFrom(object src)
		{
			if (System.Object.ReferenceEquals(this, src)) return this;

			// A source of another type throws InvalidCastException here; copying onto itself has
			// already returned above.
			var s = (CFviPinInfo)src;

			this.Name = s.Name;
			this.Direction = s.Direction;

			return this;
		}

		public override bool Equals(object src)
		{
			try
			{
				// Another type makes the cast throw and the catch return false; null casts without
				// error and is rejected on the next line.
				var s = (CFviPinInfo)src;

				if (System.Object.ReferenceEquals(s, null)) return false;
				if (this.Name != s.Name) return false;
				if (this.Direction != s.Direction) return false;

				return true;
			}
			catch (System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// A constant hash stays consistent with Equals for any name and direction.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		// String

		public override string ToString()
		{
			// The setter accepts null, and a null Name makes this return null.
			return this.Name;
		}
	}
}
