using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FVIL.Net
{
	/// <summary>
	/// Address settings of one TCP server, TCP client or UDP client (an element of DeviceInfo).
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class IPInfo : ICloneable, IFviCopyable
	{
		public IPInfo()
		{
		}

		public IPInfo(string hostname, int port)
		{
			this.Hostname = hostname;
			this.Port = port;
		}

		[Category("Parameter")]
		public virtual string Hostname { get; set; } = "127.0.0.1";
		[Category("Parameter")]
		public virtual int Port { get; set; } = 50000;
		/// <summary>
		/// The local port of a UDP client; below 0 means the same as Port.
		/// </summary>
		[Category("Parameter")]
		public virtual int Port2 { get; set; } = -1;
		/// <summary>
		/// Takes this machine's address number IPIndex instead of Hostname.
		/// </summary>
		[Category("Parameter")]
		public virtual bool IPAutoResolve { get; set; } = false;
		[Category("Parameter")]
		public virtual int IPIndex { get; set; } = 0;
		/// <summary>
		/// The name shown in the device tree; empty shows Hostname:Port.
		/// </summary>
		[Category("Parameter")]
		public virtual string Text { get; set; } = "";

		public virtual object Clone()
		{
			IPInfo copy = new IPInfo();
			copy.CopyFrom(this);
			return copy;
		}

		public virtual object CopyFrom(object src)
		{
			if (object.ReferenceEquals(this, src)) return this;
			IPInfo info = (IPInfo)src;
			this.Hostname = info.Hostname;
			this.Port = info.Port;
			this.Port2 = info.Port2;
			this.IPAutoResolve = info.IPAutoResolve;
			this.IPIndex = info.IPIndex;
			this.Text = info.Text;
			return this;
		}

		public override bool Equals(object src)
		{
			if (object.ReferenceEquals(src, this)) return true;
			IPInfo info = src as IPInfo;
			if (info == null) return false;
			return this.Hostname == info.Hostname
				&& this.Port == info.Port
				&& this.Port2 == info.Port2
				&& this.IPAutoResolve == info.IPAutoResolve
				&& this.IPIndex == info.IPIndex
				&& this.Text == info.Text;
		}

		public override int GetHashCode()
		{
			// Every field is mutable; a constant keeps the hash consistent with Equals.
			return 0;
		}

		public override string ToString()
		{
			return string.Format("{0}:{1}", this.Hostname, this.Port);
		}

		/// <summary>
		/// A dialog that edits this instance; OK or Cancel is its DialogResult.
		/// </summary>
		public virtual Form CreateSelectDialog(params object[] options)
		{
			var form = new FVIL.Forms.PropertyEditForm(this, "IP");
			form.EnableResultButton = true;
			return form;
		}
	}
}
