// Stands in for Windows DirectShow, its capture filters and a camera. Where COM is not available
// (Mono on Linux) the DS classes get these managed objects for the CLSIDs they create.
using System;
using System.Runtime.InteropServices;

namespace FVIL.DS.StandIn
{
	/// <summary>The class factory and the codes of the stand-in.</summary>
	internal static class DirectShow
	{
		internal static readonly Guid CLSID_FilterGraph = new Guid("E436EBB3-524F-11CE-9F53-0020AF0BA770");
		internal static readonly Guid CLSID_SystemDeviceEnum = new Guid("62BE5D10-60EB-11d0-BD3B-00A0C911CE86");
		internal static readonly Guid CLSID_VideoInputDeviceCategory = new Guid("860BB310-5D01-11d0-BD3B-00A0C911CE86");
		internal static readonly Guid CLSID_SampleGrabber = new Guid("C1F400A0-3F08-11D3-9F0B-006008039E37");
		internal static readonly Guid CLSID_NullRenderer = new Guid("C1F400A4-3F08-11D3-9F0B-006008039E37");
		/// <summary>The stand-in camera's own class.</summary>
		internal static readonly Guid CLSID_Camera = new Guid("3B5E0C71-8E0A-4C5E-9D1B-5A7F2C4E6D10");

		internal static readonly Guid MEDIATYPE_Video = new Guid("73646976-0000-0010-8000-00AA00389B71");
		internal static readonly Guid MEDIASUBTYPE_RGB24 = new Guid("E436EB7D-524F-11CE-9F53-0020AF0BA770");
		internal static readonly Guid MEDIASUBTYPE_RGB32 = new Guid("E436EB7E-524F-11CE-9F53-0020AF0BA770");
		internal static readonly Guid FORMAT_VideoInfo = new Guid("05589F80-C356-11CE-BF01-00AA0055595A");

		internal const string CameraName = "Stand-in Camera";

		internal const int S_OK = 0;
		internal const int S_FALSE = 1;
		internal const int E_NOTIMPL = unchecked((int)0x80004001);
		internal const int E_INVALIDARG = unchecked((int)0x80070057);
		internal const int VFW_E_INVALIDMEDIATYPE = unchecked((int)0x80040200);
		internal const int VFW_E_ALREADY_CONNECTED = unchecked((int)0x80040204);
		internal const int VFW_E_NO_ACCEPTABLE_TYPES = unchecked((int)0x80040207);
		internal const int VFW_E_INVALID_DIRECTION = unchecked((int)0x80040208);
		internal const int VFW_E_NOT_CONNECTED = unchecked((int)0x80040209);
		internal const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

		/// <summary>True where Windows COM gives the real DirectShow classes.</summary>
		internal static bool ComAvailable
		{
			get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
		}

		/// <summary>Creates the stand-in object of a class; an unknown class is not registered.</summary>
		internal static object CreateInstance(Guid clsid)
		{
			if (clsid == CLSID_FilterGraph) return new FilterGraph();
			if (clsid == CLSID_SystemDeviceEnum) return new DeviceEnumerator();
			if (clsid == CLSID_SampleGrabber) return new SampleGrabberFilter();
			if (clsid == CLSID_NullRenderer) return new NullRendererFilter();
			if (clsid == CLSID_Camera) return new CameraFilter();
			throw new COMException("Class not registered: " + clsid.ToString("B"), REGDB_E_CLASSNOTREG);
		}
	}

	/// <summary>An uncompressed RGB video format (VIDEOINFOHEADER).</summary>
	internal class VideoFormat
	{
		internal Guid Subtype = DirectShow.MEDIASUBTYPE_RGB24;
		internal int Width;
		/// <summary>Positive: rows bottom-up, as a DIB.</summary>
		internal int Height;
		/// <summary>100 ns units.</summary>
		internal long AvgTimePerFrame = 333333;

		internal VideoFormat(Guid subtype, int width, int height)
		{
			Subtype = subtype;
			Width = width;
			Height = height;
		}

		internal int BitCount { get { return Subtype == DirectShow.MEDIASUBTYPE_RGB32 ? 32 : 24; } }
		internal int Stride { get { return (Width * BitCount / 8 + 3) & ~3; } }
		internal int ImageSize { get { return Stride * System.Math.Abs(Height); } }

		/// <summary>Fills a media type; its format block is the caller's (CoTaskMem).</summary>
		internal void Fill(AM_MEDIA_TYPE mt)
		{
			VIDEOINFOHEADER vih = new VIDEOINFOHEADER();
			vih.AvgTimePerFrame = AvgTimePerFrame;
			vih.dwBitRate = (int)System.Math.Min(int.MaxValue, (long)ImageSize * 8 * 10000000 / AvgTimePerFrame);
			vih.bmiHeader.biSize = Marshal.SizeOf(typeof(BITMAPINFOHEADER));
			vih.bmiHeader.biWidth = Width;
			vih.bmiHeader.biHeight = Height;
			vih.bmiHeader.biPlanes = 1;
			vih.bmiHeader.biBitCount = (short)BitCount;
			vih.bmiHeader.biSizeImage = ImageSize;
			mt.majortype = DirectShow.MEDIATYPE_Video;
			mt.subtype = Subtype;
			mt.formattype = DirectShow.FORMAT_VideoInfo;
			mt.bFixedSizeSamples = true;
			mt.bTemporalCompression = false;
			mt.lSampleSize = ImageSize;
			mt.pUnk = IntPtr.Zero;
			mt.cbFormat = Marshal.SizeOf(typeof(VIDEOINFOHEADER));
			mt.pbFormat = Marshal.AllocCoTaskMem(mt.cbFormat);
			Marshal.StructureToPtr(vih, mt.pbFormat, false);
		}

		internal AM_MEDIA_TYPE ToMediaType()
		{
			AM_MEDIA_TYPE mt = new AM_MEDIA_TYPE();
			Fill(mt);
			return mt;
		}

		/// <summary>The format a media type describes; null unless it is RGB24/RGB32 video.</summary>
		internal static VideoFormat From(AM_MEDIA_TYPE mt)
		{
			if (mt == null || mt.majortype != DirectShow.MEDIATYPE_Video || mt.formattype != DirectShow.FORMAT_VideoInfo) return null;
			if (mt.subtype != DirectShow.MEDIASUBTYPE_RGB24 && mt.subtype != DirectShow.MEDIASUBTYPE_RGB32) return null;
			if (mt.pbFormat == IntPtr.Zero || mt.cbFormat < Marshal.SizeOf(typeof(VIDEOINFOHEADER))) return null;
			VIDEOINFOHEADER vih = (VIDEOINFOHEADER)Marshal.PtrToStructure(mt.pbFormat, typeof(VIDEOINFOHEADER));
			if (vih.bmiHeader.biWidth <= 0 || vih.bmiHeader.biHeight == 0) return null;
			VideoFormat f = new VideoFormat(mt.subtype, vih.bmiHeader.biWidth, vih.bmiHeader.biHeight);
			if (vih.AvgTimePerFrame > 0) f.AvgTimePerFrame = vih.AvgTimePerFrame;
			return f;
		}
	}
}
