using System;
using System.Xml;

// Thunks on the board records (the native half of FVIL.Video): each asks the driver for the
// device behind the record and keeps its error code in the record.
internal unsafe partial class Module1
{
	private static bool _video_call(FVCL.Video.CFvVideoFVC07* p)
	{
		int err = FVCL.Video.Driver.Access((IntPtr)p);
		p->Header.ErrorCode = err;
		return err == 0;
	}

	/// <summary>OtherInfo(mode, no, data)</summary>
	internal static bool SetOtherInfo(FVCL.Video.CFvVideoFVC07* p, uint mode, uint no, uint data) { return _video_call(p); }
	/// <summary>MaskLineNum(time)</summary>
	internal static bool SetMaskLineNum(FVCL.Video.CFvVideoFVC07* p, uint time) { return _video_call(p); }
	/// <summary>EventMask(mask)</summary>
	internal static bool SetEventMask(FVCL.Video.CFvVideoFVC07* p, uint mask) { return _video_call(p); }
	/// <summary>SetLineNum(line)</summary>
	internal static bool SetLineNum(FVCL.Video.CFvVideoFVC07* p, uint line) { return _video_call(p); }
}

internal static unsafe partial class NativeMethods
{
	/// <summary>Driver handle of the open device (null when none is open).</summary>
	internal static void* GetDeviceHandle(FVCL.Video.CFvVideoFHC3312* p) { return p->Device.ToPointer(); }
	internal static void* GetDeviceHandle(FVCL.Video.CFvVideoFHC3313* p) { return p->Device.ToPointer(); }
}

namespace FVIL.Video
{
	public abstract partial class Function
	{
		/// <summary>
		/// Creates and opens the board a configuration file names (.ini: [Device] Kind/ID/CH;
		/// .xml: DeviceType/DeviceID/Channel). id and channel -1 take the file's values.
		/// </summary>
		public static CFviVideo CreateInstance(String path, Int32 id, Int32 channel)
		{
			int kind;
			if (path.EndsWith(".xml", true, null)) {
				kind = CFviVideoFVC08.GetXmlItem(path, "DeviceType");
				if (id < 0) id = CFviVideoFVC08.GetXmlItem(path, "DeviceID");
				if (channel < 0) channel = CFviVideoFVC08.GetXmlItem(path, "Channel");
			}
			else {
				if (!System.IO.File.Exists(path)) throw new CFviException(ErrorCode.NOT_FOUND_PARAM_FILE, "FVIL::Video::Function::CreateInstance");
				Profile ini = new Profile(path);
				kind = int.Parse(ini.GetValue("Device", "Kind", "-1"));
				if (id < 0) id = int.Parse(ini.GetValue("Device", "ID", "-1"));
				if (channel < 0) channel = int.Parse(ini.GetValue("Device", "CH", "-1"));
			}
			CFviVideo dev;
			switch ((DeviceType)kind) {
				case DeviceType.FVC05:		dev = new CFviVideoFVC05();		break;
				case DeviceType.FVC06:		dev = new CFviVideoFVC06();		break;
				case DeviceType.FVC07:		dev = new CFviVideoFVC07();		break;
				case DeviceType.FVC08:		dev = new CFviVideoFVC08();		break;
				case DeviceType.GP440:		dev = new CFviVideoGP440();		break;
				case DeviceType.RICE001:	dev = new CFviVideoRICE001();	break;
				case DeviceType.FHC3312:	dev = new CFviVideoFHC3312();	break;
				case DeviceType.FHC3313:	dev = new CFviVideoFHC3313();	break;
				default: throw new CFviException(ErrorCode.DEVICE_KIND, "FVIL::Video::Function::CreateInstance");
			}
			try {
				dev.Open(id, channel);
				dev.LoadIniFile(path);
			}
			catch (CFviException e) {
				dev.Dispose();
				throw new CFviException(e.ErrorCode, "FVIL::Video::Function::CreateInstance");
			}
			return dev;
		}
	}

	public partial class CFviVideoFVC08
	{
		/// <summary>
		/// Value of the first element of that name in an XML configuration, as a number or a
		/// DeviceType name.
		/// </summary>
		public static int GetXmlItem(string file, string item)
		{
			XmlDocument doc = new XmlDocument();
			try { doc.Load(file); }
			catch (Exception) { throw new CFviException(FVIL.Video.ErrorCode.NOT_FOUND_PARAM_FILE, "FVIL::Video::CFviVideoFVC08::GetXmlItem"); }
			XmlNodeList nodes = doc.GetElementsByTagName(item);
			if (nodes.Count == 0) throw new CFviException(FVIL.Video.ErrorCode.GET_PARAMETER, "FVIL::Video::CFviVideoFVC08::GetXmlItem", item);
			string text = nodes[0].InnerText.Trim();
			int value;
			if (int.TryParse(text, out value)) return value;
			try { return (int)(DeviceType)Enum.Parse(typeof(DeviceType), text, true); }
			catch (ArgumentException) { throw new CFviException(FVIL.Video.ErrorCode.GET_PARAMETER, "FVIL::Video::CFviVideoFVC08::GetXmlItem", item); }
		}
	}
}
