/*
 * Each interface carries the GUID of its COM interface, and every method is marked PreserveSig, so
 * a call returns the raw HRESULT as an int instead of throwing, and callers must test it
 * themselves. COM dispatches by vtable slot, not by name, so the methods of each interface must
 * stay in the order they are declared, with any inherited methods listed first. CFviExceptionDS
 * carries the COM result code of a failure, and CodeOf takes that code either from a wrapped
 * CFviExceptionDS or from any exception's HResult.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

// DirectShow COM interfaces and structures the DS classes use (declarations only; the objects
// come from the system's DirectShow, or from the stand-in where there is none).
namespace FVIL.DS
{
	/// <summary>COM result codes the DS classes test for.</summary>
	public enum HRESULT : uint
	{
		S_OK = 0,
		/// <summary>
		/// An int returned by PreserveSig maps onto these values through (HRESULT)(uint)hr:
		/// -2147467259 becomes 0x80004005, which is E_FAIL.
		/// </summary>
		E_FAIL = 0x80004005,
		E_NOINTERFACE = 0x80004002,
		E_INVALIDARG = 0x80070057,
		VFW_E_TIMEOUT = 0x8004022E,
		/// <summary>
		/// A success code (high bit clear), so a test such as hr &lt; 0 treats it as success, even
		/// though the state change it reports has not finished.
		/// </summary>
		VFW_S_STATE_INTERMEDIATE = 0x00040237,
	}

	/// <summary>DirectShow error with its COM result code.</summary>
	public class CFviExceptionDS : Exception
	{
		/// <summary>
		/// X8 pads the code to eight hex digits: E_FAIL gives the message "DirectShow error
		/// 0x80004005".
		/// </summary>
		public CFviExceptionDS(HRESULT hr) : base("DirectShow error 0x" + ((uint)hr).ToString("X8")) { ComError = hr; }
		public CFviExceptionDS(Exception ex) : base(ex.Message, ex) { ComError = CodeOf(ex); }
		/// <summary>
		/// The extra text goes through string.Format, so the braces in format must match args, or a
		/// FormatException is thrown.
		/// </summary>
		public CFviExceptionDS(Exception ex, string format, params object[] args) : base(ex.Message + " " + string.Format(format, args), ex) { ComError = CodeOf(ex); }

		/// <summary>COM result code of the failure.</summary>
		public HRESULT ComError { get; private set; }

		/// <summary>
		/// A wrapped CFviExceptionDS keeps its own code. For any other exception, its HResult is
		/// reinterpreted as unsigned, so a value with no name in the enum is still kept as its
		/// number.
		/// </summary>
		private static HRESULT CodeOf(Exception ex)
		{
			if (ex is CFviExceptionDS) return ((CFviExceptionDS)ex).ComError;
			return (HRESULT)(uint)ex.HResult;
		}
	}

	public enum VideoProcAmpProperty
	{
		/// <summary>
		/// The values count up from 0, so Gain is 9. These numbers go to IAMVideoProcAmp as
		/// property ids and match DirectShow's VideoProcAmp numbering, so the order must not
		/// change.
		/// </summary>
		Brightness = 0, Contrast, Hue, Saturation, Sharpness, Gamma, ColorEnable, WhiteBalance, BacklightCompensation, Gain,
	}

	public enum CameraControlProperty
	{
		/// <summary>
		/// Numbered 0 to 6 in DirectShow's CameraControl order, passed as property ids to
		/// IAMCameraControl.
		/// </summary>
		Pan = 0, Tilt, Roll, Zoom, Exposure, Iris, Focus,
	}

	[StructLayout(LayoutKind.Sequential)]
	public class AM_MEDIA_TYPE
	{
		public Guid majortype;
		public Guid subtype;
		[MarshalAs(UnmanagedType.Bool)] public bool bFixedSizeSamples;
		[MarshalAs(UnmanagedType.Bool)] public bool bTemporalCompression;
		public int lSampleSize;
		public Guid formattype;
		public IntPtr pUnk;
		public int cbFormat;
		/// <summary>
		/// Points to cbFormat bytes whose layout is named by formattype, for example a
		/// VIDEOINFOHEADER. This class holds only the address.
		/// </summary>
		public IntPtr pbFormat;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public class PIN_INFO
	{
		public IBaseFilter pFilter;
		public PIN_DIRECTION dir;
		/// <summary>
		/// With CharSet.Unicode, this is an inline buffer of 128 UTF-16 characters (256 bytes),
		/// including the terminating null.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public string achName;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public class FILTER_INFO
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public string achName;
		[MarshalAs(UnmanagedType.IUnknown)] public object pGraph;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 2)]
	public struct BITMAPINFOHEADER
	{
		/// <summary>
		/// Normally set to 40, the size of this header: six 4-byte ints after three of them, plus
		/// two shorts, total 40 bytes.
		/// </summary>
		public int biSize;
		public int biWidth;
		/// <summary>
		/// A positive height means a bottom-up image and a negative one means top-down, per the
		/// Windows bitmap format.
		/// </summary>
		public int biHeight;
		public short biPlanes;
		public short biBitCount;
		public int biCompression;
		public int biSizeImage;
		public int biXPelsPerMeter;
		public int biYPelsPerMeter;
		public int biClrUsed;
		public int biClrImportant;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct VIDEOINFOHEADER
	{
		public RECT rcSource;
		public RECT rcTarget;
		public int dwBitRate;
		public int dwBitErrorRate;
		/// <summary>
		/// In 100-nanosecond units: 333333 is about 30 frames per second.
		/// </summary>
		public long AvgTimePerFrame;
		public BITMAPINFOHEADER bmiHeader;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct VIDEO_STREAM_CONFIG_CAPS
	{
		public Guid guid;
		public int VideoStandard;
		public SIZE InputSize;
		public SIZE MinCroppingSize;
		public SIZE MaxCroppingSize;
		public int CropGranularityX;
		public int CropGranularityY;
		public int CropAlignX;
		public int CropAlignY;
		public SIZE MinOutputSize;
		public SIZE MaxOutputSize;
		public int OutputGranularityX;
		public int OutputGranularityY;
		public int StretchTapsX;
		public int StretchTapsY;
		public int ShrinkTapsX;
		public int ShrinkTapsY;
		public long MinFrameInterval;
		public long MaxFrameInterval;
		public int MinBitsPerSecond;
		public int MaxBitsPerSecond;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal class VMR9NormalizedRect
	{
		/// <summary>
		/// Normalized coordinates, where 0.0 to 1.0 spans the output.
		/// </summary>
		public float left;
		public float top;
		public float right;
		public float bottom;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal class VMR9AlphaBitmap
	{
		public VMR9AlphaBitmapFlags dwFlags;
		public IntPtr hdc;
		public IntPtr pDDS;
		public RECT rSrc;
		public VMR9NormalizedRect rDest;
		public float fAlpha;
		public int clrSrcKey;
		public int dwFilterMode;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal class VMR9ProcAmpControl
	{
		/// <summary>
		/// Must hold the structure's size before use: two ints plus four floats make 24 bytes.
		/// </summary>
		public int dwSize;
		public int dwFlags;
		public float Brightness;
		public float Contrast;
		public float Hue;
		public float Saturation;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal class VMR9ProcAmpControlRange
	{
		/// <summary>
		/// Must also be set to this structure's size, 24 bytes.
		/// </summary>
		public int dwSize;
		public int dwProperty;
		public float MinValue;
		public float MaxValue;
		public float DefaultValue;
		public float StepSize;
	}

	[ComImport, Guid("56a86891-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPin
	{
		/// <summary>
		/// pmt may be null, which lets the pins agree on any media type.
		/// </summary>
		[PreserveSig] int Connect([In] IPin pReceivePin, [In, MarshalAs(UnmanagedType.LPStruct)] AM_MEDIA_TYPE pmt);
		[PreserveSig] int ReceiveConnection([In] IPin pReceivePin, [In, MarshalAs(UnmanagedType.LPStruct)] AM_MEDIA_TYPE pmt);
		[PreserveSig] int Disconnect();
		[PreserveSig] int ConnectedTo(out IPin ppPin);
		[PreserveSig] int ConnectionMediaType([Out, MarshalAs(UnmanagedType.LPStruct)] AM_MEDIA_TYPE pmt);
		/// <summary>
		/// The caller passes a new PIN_INFO, and the call fills it in place.
		/// </summary>
		[PreserveSig] int QueryPinInfo([Out] PIN_INFO pInfo);
		[PreserveSig] int QueryDirection(out PIN_DIRECTION pPinDir);
		[PreserveSig] int QueryId([MarshalAs(UnmanagedType.LPWStr)] out string Id);
		[PreserveSig] int QueryAccept([In, MarshalAs(UnmanagedType.LPStruct)] AM_MEDIA_TYPE pmt);
		/// <summary>
		/// Returned as a raw COM pointer, so the caller has to wrap it and release it.
		/// </summary>
		[PreserveSig] int EnumMediaTypes(out IntPtr ppEnum);
		[PreserveSig] int QueryInternalConnections(IntPtr apPin, ref int nPin);
		[PreserveSig] int EndOfStream();
		[PreserveSig] int BeginFlush();
		[PreserveSig] int EndFlush();
		[PreserveSig] int NewSegment(long tStart, long tStop, double dRate);
	}

	[ComImport, Guid("56a86892-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IEnumPins
	{
		/// <summary>
		/// The single out parameter can receive only one pin, so cPins must be 1. At the end, the
		/// call returns S_FALSE (1), which has no name in the HRESULT enum, and pcFetched is 0.
		/// </summary>
		[PreserveSig] int Next([In] int cPins, out IPin ppPins, out int pcFetched);
		[PreserveSig] int Skip([In] int cPins);
		[PreserveSig] int Reset();
		[PreserveSig] int Clone(out IEnumPins ppEnum);
	}

	[ComImport, Guid("56a86895-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IBaseFilter
	{
		// IPersist
		[PreserveSig] int GetClassID(out Guid pClassID);
		// IMediaFilter
		[PreserveSig] int Stop();
		/// <summary>
		/// The IPersist and IMediaFilter methods fill the slots before EnumPins. Removing or
		/// reordering any of them sends every later call to the wrong native method.
		/// </summary>
		[PreserveSig] int Pause();
		[PreserveSig] int Run(long tStart);
		/// <summary>
		/// While a change of state is still in progress, this may return VFW_S_STATE_INTERMEDIATE
		/// rather than S_OK.
		/// </summary>
		[PreserveSig] int GetState(int dwMilliSecsTimeout, out FILTER_STATE filtState);
		[PreserveSig] int SetSyncSource(IntPtr pClock);
		[PreserveSig] int GetSyncSource(out IntPtr pClock);
		// IBaseFilter
		[PreserveSig] int EnumPins(out IEnumPins ppEnum);
		[PreserveSig] int FindPin([In, MarshalAs(UnmanagedType.LPWStr)] string Id, out IPin ppPin);
		[PreserveSig] int QueryFilterInfo([Out] FILTER_INFO pInfo);
		[PreserveSig] int JoinFilterGraph([In, MarshalAs(UnmanagedType.IUnknown)] object pGraph, [In, MarshalAs(UnmanagedType.LPWStr)] string pName);
		[PreserveSig] int QueryVendorInfo([MarshalAs(UnmanagedType.LPWStr)] out string pVendorInfo);
	}

	[ComImport, Guid("56a86893-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IEnumFilters
	{
		/// <summary>
		/// Declared with ref, unlike IEnumPins.Next, so the caller must pass initialized variables.
		/// </summary>
		[PreserveSig] int Next([In] int cFilters, ref IBaseFilter ppFilter, ref int pcFetched);
		[PreserveSig] int Skip([In] int cFilters);
		[PreserveSig] int Reset();
		[PreserveSig] int Clone(out IEnumFilters ppEnum);
	}

	[ComImport, Guid("56a868a9-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IGraphBuilder
	{
		// IFilterGraph
		[PreserveSig] int AddFilter([In] IBaseFilter pFilter, [In, MarshalAs(UnmanagedType.LPWStr)] string pName);
		[PreserveSig] int RemoveFilter([In] IBaseFilter pFilter);
		[PreserveSig] int EnumFilters(ref IEnumFilters ppEnum);
		[PreserveSig] int FindFilterByName([In, MarshalAs(UnmanagedType.LPWStr)] string pName, out IBaseFilter ppFilter);
		/// <summary>
		/// Connects the two pins with no intermediate filters, whereas Connect may insert filters
		/// to make the link work.
		/// </summary>
		[PreserveSig] int ConnectDirect([In] IPin ppinOut, [In] IPin ppinIn, [In, MarshalAs(UnmanagedType.LPStruct)] AM_MEDIA_TYPE pmt);
		[PreserveSig] int Reconnect([In] IPin ppin);
		[PreserveSig] int Disconnect([In] IPin ppin);
		[PreserveSig] int SetDefaultSyncSource();
		// IGraphBuilder
		[PreserveSig] int Connect([In] IPin ppinOut, [In] IPin ppinIn);
		/// <summary>
		/// Builds the rest of the chain downstream of this output pin, adding filters as needed.
		/// </summary>
		[PreserveSig] int Render([In] IPin ppinOut);
		[PreserveSig] int RenderFile([In, MarshalAs(UnmanagedType.LPWStr)] string lpcwstrFile, [In, MarshalAs(UnmanagedType.LPWStr)] string lpcwstrPlayList);
		[PreserveSig] int AddSourceFilter([In, MarshalAs(UnmanagedType.LPWStr)] string lpcwstrFileName, [In, MarshalAs(UnmanagedType.LPWStr)] string lpcwstrFilterName, out IBaseFilter ppFilter);
		[PreserveSig] int SetLogFile(IntPtr hFile);
		[PreserveSig] int Abort();
		[PreserveSig] int ShouldOperationContinue();
	}

	/// <summary>
	/// An IDispatch-based interface, so the runtime places these methods after IDispatch's four
	/// methods in the vtable.
	/// </summary>
	[ComImport, Guid("56a868b1-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IMediaControl
	{
		[PreserveSig] int Run();
		[PreserveSig] int Pause();
		[PreserveSig] int Stop();
		/// <summary>
		/// pfs receives the filter state: 0 for stopped, 1 for paused, 2 for running.
		/// </summary>
		[PreserveSig] int GetState([In] int msTimeout, ref int pfs);
		[PreserveSig] int RenderFile([In, MarshalAs(UnmanagedType.BStr)] string strFilename);
		[PreserveSig] int AddSourceFilter([In, MarshalAs(UnmanagedType.BStr)] string strFilename, [MarshalAs(UnmanagedType.IDispatch)] out object ppUnk);
		[PreserveSig] int get_FilterCollection([MarshalAs(UnmanagedType.IDispatch)] out object ppUnk);
		[PreserveSig] int get_RegFilterCollection([MarshalAs(UnmanagedType.IDispatch)] out object ppUnk);
		[PreserveSig] int StopWhenReady();
	}

	[ComImport, Guid("56a8689a-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IMediaSample
	{
		[PreserveSig] int GetPointer(out IntPtr ppBuffer);
		[PreserveSig] int GetSize();
		[PreserveSig] int GetTime(out long pTimeStart, out long pTimeEnd);
		[PreserveSig] int SetTime([In] ref long pTimeStart, [In] ref long pTimeEnd);
		[PreserveSig] int IsSyncPoint();
		[PreserveSig] int SetSyncPoint([In, MarshalAs(UnmanagedType.Bool)] bool bIsSyncPoint);
		[PreserveSig] int IsPreroll();
		[PreserveSig] int SetPreroll([In, MarshalAs(UnmanagedType.Bool)] bool bIsPreroll);
		/// <summary>
		/// The number of valid bytes, which may be less than the buffer capacity reported by
		/// GetSize.
		/// </summary>
		[PreserveSig] int GetActualDataLength();
		[PreserveSig] int SetActualDataLength([In] int len);
		[PreserveSig] int GetMediaType(out IntPtr ppMediaType);
		[PreserveSig] int SetMediaType([In, MarshalAs(UnmanagedType.LPStruct)] AM_MEDIA_TYPE pMediaType);
		[PreserveSig] int IsDiscontinuity();
		[PreserveSig] int SetDiscontinuity([In, MarshalAs(UnmanagedType.Bool)] bool bDiscontinuity);
		[PreserveSig] int GetMediaTime(out long pTimeStart, out long pTimeEnd);
		[PreserveSig] int SetMediaTime([In] ref long pTimeStart, [In] ref long pTimeEnd);
	}

	[ComImport, Guid("0579154A-2B53-4994-B0D0-E773148EFF85"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ISampleGrabberCB
	{
		/// <summary>
		/// SetCallback chooses which method is called: 0 selects SampleCB and 1 selects BufferCB.
		/// </summary>
		[PreserveSig] int SampleCB(double SampleTime, IMediaSample pSample);
		[PreserveSig] int BufferCB(double SampleTime, IntPtr pBuffer, int BufferLength);
	}

	[ComImport, Guid("6B652FFF-11FE-4fce-92AD-0266B5D7C78F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ISampleGrabber
	{
		/// <summary>
		/// With true, the graph stops after the first sample arrives.
		/// </summary>
		[PreserveSig] int SetOneShot([In, MarshalAs(UnmanagedType.Bool)] bool OneShot);
		[PreserveSig] int SetMediaType([In, MarshalAs(UnmanagedType.LPStruct)] AM_MEDIA_TYPE pmt);
		[PreserveSig] int GetConnectedMediaType([Out, MarshalAs(UnmanagedType.LPStruct)] AM_MEDIA_TYPE pmt);
		[PreserveSig] int SetBufferSamples([In, MarshalAs(UnmanagedType.Bool)] bool BufferThem);
		/// <summary>
		/// Passing IntPtr.Zero returns the required size in pBufferSize; this only works after
		/// SetBufferSamples(true).
		/// </summary>
		[PreserveSig] int GetCurrentBuffer(ref int pBufferSize, IntPtr pBuffer);
		[PreserveSig] int GetCurrentSample(out IMediaSample ppSample);
		[PreserveSig] int SetCallback(ISampleGrabberCB pCallback, int WhichMethodToCallback);
	}

	[ComImport, Guid("55272A00-42CB-11CE-8135-00AA004BB851"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPropertyBag
	{
		[PreserveSig] int Read([In, MarshalAs(UnmanagedType.LPWStr)] string pszPropName, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object pVar, int pErrorLog);
		[PreserveSig] int Write([In, MarshalAs(UnmanagedType.LPWStr)] string pszPropName, [In, MarshalAs(UnmanagedType.Struct)] ref object pVar);
	}

	[ComImport, Guid("29840822-5B84-11D0-BD3B-00A0C911CE86"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ICreateDevEnum
	{
		/// <summary>
		/// For a device category with no devices, this returns S_FALSE (1) and a null enumerator,
		/// which still counts as success.
		/// </summary>
		[PreserveSig] int CreateClassEnumerator([In] ref Guid pType, out IEnumMoniker ppEnumMoniker, [In] int dwFlags);
	}

	[ComImport, Guid("C6E13340-30AC-11d0-A18C-00A0C9118956"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IAMStreamConfig
	{
		[PreserveSig] int SetFormat([In, MarshalAs(UnmanagedType.LPStruct)] AM_MEDIA_TYPE pmt);
		[PreserveSig] int GetFormat([Out] out AM_MEDIA_TYPE pmt);
		/// <summary>
		/// piSize tells how many bytes the pSCC buffer for GetStreamCaps needs, which for video is
		/// the size of VIDEO_STREAM_CONFIG_CAPS.
		/// </summary>
		[PreserveSig] int GetNumberOfCapabilities(ref int piCount, ref int piSize);
		/// <summary>
		/// pSCC is a caller-allocated buffer of at least piSize bytes, which the call fills and the
		/// caller reads back as VIDEO_STREAM_CONFIG_CAPS.
		/// </summary>
		[PreserveSig] int GetStreamCaps([In] int iIndex, [Out] out AM_MEDIA_TYPE ppmt, [In] IntPtr pSCC);
	}

	[ComImport, Guid("C6E13360-30AC-11d0-A18C-00A0C9118956"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IAMVideoProcAmp
	{
		[PreserveSig] int GetRange([In] VideoProcAmpProperty Property, ref int pMin, ref int pMax, ref int pSteppingDelta, ref int pDefault, ref int pCapsFlags);
		/// <summary>
		/// Flags takes 1 for automatic control or 2 for manual.
		/// </summary>
		[PreserveSig] int Set([In] VideoProcAmpProperty Property, [In] int lValue, [In] int Flags);
		[PreserveSig] int Get([In] VideoProcAmpProperty Property, ref int lValue, ref int Flags);
	}

	[ComImport, Guid("C6E13370-30AC-11d0-A18C-00A0C9118956"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IAMCameraControl
	{
		[PreserveSig] int GetRange([In] CameraControlProperty Property, ref int pMin, ref int pMax, ref int pSteppingDelta, ref int pDefault, ref int pCapsFlags);
		[PreserveSig] int Set([In] CameraControlProperty Property, [In] int lValue, [In] int Flags);
		[PreserveSig] int Get([In] CameraControlProperty Property, ref int lValue, ref int Flags);
	}

	[ComImport, Guid("B196B28B-BAB4-101A-B69C-00AA00341D07"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface ISpecifyPropertyPages
	{
		/// <summary>
		/// The GUID array in pPages is allocated by the callee with CoTaskMemAlloc, and the caller
		/// has to free it.
		/// </summary>
		[PreserveSig] int GetPages(out CAUUID pPages);
	}
}

namespace FVIL.DS
{
	[StructLayout(LayoutKind.Sequential)]
	public struct RGBQUAD
	{
		public byte rgbBlue;
		public byte rgbGreen;
		public byte rgbRed;
		public byte rgbReserved;

		/// <summary>
		/// Arguments come as red, green, blue but are stored in the B, G, R field order:
		/// RGBQUAD(255, 0, 0) sets rgbRed to 255 and rgbBlue to 0.
		/// </summary>
		public RGBQUAD(byte red, byte green, byte blue)
		{
			rgbBlue = blue;
			rgbGreen = green;
			rgbRed = red;
			rgbReserved = 0;
		}
	}

	/// <summary>Bitmap header followed by its colour table.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct BITMAPINFO
	{
		/// <summary>
		/// Header plus 256 inline colour entries: 40 + 256 * 4 = 1064 bytes, whatever the colour
		/// count.
		/// </summary>
		public BITMAPINFOHEADER bmiHeader;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
		public RGBQUAD[] bmiColors;

		public BITMAPINFO(int colors)
		{
			bmiHeader = new BITMAPINFOHEADER();
			// Allocated at the declared length of 256 so the inline colour table marshals at its
			// full size.
			bmiColors = new RGBQUAD[256];
		}
	}

	/// <summary>Orders properties by name (the DS property grids).</summary>
	internal class PropertyDescriptorComparer : System.Collections.Generic.IComparer<System.ComponentModel.PropertyDescriptor>
	{
		public int Compare(System.ComponentModel.PropertyDescriptor x, System.ComponentModel.PropertyDescriptor y)
		{
			// Compares UTF-16 code units, so the order is case-sensitive and the same under every
			// culture: "Zoom" sorts before "brightness", since 'Z' (0x5A) is less than 'b' (0x62).
			return string.CompareOrdinal(x.Name, y.Name);
		}
	}
}
