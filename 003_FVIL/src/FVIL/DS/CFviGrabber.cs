/*
 * Builds a DirectShow graph that chains a capture source, a sample grabber and a renderer, and
 * copies each frame the grabber delivers into caller-supplied images. Create wires and connects
 * the three filters, keeps their pins, and reads the frame size from the grabber's connected
 * format. CheckValidity and Validate compare images against that size, and Validate resizes them
 * to it. Frames arrive in BufferCB, which either fills the single target of Grab and signals
 * WaitHandle, or fills Images in rotation by FrameTotal and raises FrameValid on another thread.
 * Run(frame_max) resets the counters BufferCB uses to stop after a fixed count, and the resulting
 * Stop event comes back through OnFrameValid to Stop.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.IO;
using System.Reflection;
using FVIL.Data;

namespace FVIL.DS
{
	/// <summary>
	/// Implements ISampleGrabberCB, and CreateSampleGrabber registers this instance as the
	/// grabber's callback, so BufferCB receives every frame of the running graph.
	/// </summary>
	[TypeConverter(typeof(CFviGrabberConverter))]
	public class CFviGrabber :CFviGraph, ISampleGrabberCB
	{

		/// <summary>
		/// Names under which the three filters are added to the graph.
		/// </summary>
		internal const string CAPTION_CAPTURE = "Capture";
		internal const string CAPTION_SAMPLEGRABBER = "SampleGrabber";
		internal const string CAPTION_RENDERER = "Renderer";
		

		/// <summary>
		/// Graph components that only Create assigns and Release clears; they stay null until
		/// Create succeeds.
		/// </summary>
		IBaseFilter m_Capture = null;
		IPin m_CaptureOutPin = null;
		ISampleGrabber m_SampleGrabber = null;
		IPin m_SampleGrabberInPin = null;
		IPin m_SampleGrabberOutPin = null;
		IBaseFilter m_Renderer = null;
		IPin m_RendererInPin = null;

		///<summary>
		///インスタンスを初期化する
		///</summary>
		private void _Constructor()
		{
			//取り込みイベント
			FrameValid += new GrabberEventHandler(OnFrameValid);
		}

		/// <summary>
		/// m_FrameCount counts frames since the last Run; m_FrameMax is the limit, where 0 or less
		/// means no limit because BufferCB only tests 0 &lt; m_FrameMax.
		/// </summary>
		int m_FrameCount = 0;
		int m_FrameMax = 0;

		/// <summary>
		/// 単発取込み時の取込み先イメージ
		/// </summary>
		CFviImage OneShotImage = null;

		/// <summary>
		/// 単発取込みモードかどうか
		/// </summary>
		bool OneShotMode = false;

		/// <summary>
		/// 単発取込みの結果
		/// </summary>
		GrabberEventArgs OneShotArgs = null;

		///<summary>
		///ボードの構成パラメータを保持する
		///</summary>
		CFviGrabberParam m_Param = new CFviGrabberParam();		
		
		///<summary>
		///取込み先のイメージ
		///Grabメソッドが１枚取込み時に
		///OneShotImageとして利用する
		///FreerunMode（フリーラン時）場合は
		///循環イメージとして利用する
		///</summary>
		List<CFviImage> m_Images = new List<CFviImage>();
		
		/// <summary>
		/// 取込み画像サイズ
		/// </summary>
		Size m_ImageSize = new Size(0, 0);

		/// <summary>
		///取込み時の画像画像
		/// </summary>
		int m_BppIn = 24;

		/// <summary>
		///格納先の画像タイプ
		/// </summary>
		ImageType m_ImageType = ImageType.UC8;

		/// <summary>
		/// DirectshowはDIBサイズ单位で保持データをもらう
		/// カスタムサイズに変換する場合、コピー操作の無駄がある
		/// DIBサイズのまま取込み可能かどうかのオプション
		/// </summary>
		bool m_UseDIB = true;

		/// <summary>
		/// フリーランモード
		/// </summary>
		bool m_FreerunMode = true;

		/// <summary>
		/// FreerunModeのOn-Offパルスをとらえるための時間
		/// </summary>
		DateTime m_TimeStamp = DateTime.Now;

		#region メソッド
		///<summary>
		///インスタンスを初期化する
		///</summary>
		public CFviGrabber()
		{
			_Constructor();
		}

		///<summary>
		///ビデオキャプチャ作成時の初期化を行う
		///</summary>
		///<remarks>CTexter class の Create() 相当(フィルタ構築前の処理）</remarks>
		public CFviGrabber(int filter_index, int pin_index)
		{
			// Create wraps any failure in CFviExceptionDS, so a failed graph build makes
			// construction itself throw.
			_Constructor();
			Create(filter_index, pin_index);
		}

		///<summary>
		///ビデオキャプチャ作成時の初期化を行う
		///</summary>
		///<remarks>CTexter class の Create() と同じ意味(フィルタ構築前の処理）</remarks>
		public CFviGrabber(CFviGrabberParam param)
		{
			_Constructor();
			Create(param);
		}

		///<summary>
		///ビデオキャプチャ作成時の初期化を行う
		///</summary>
		///<remarks>CTexter class の Create() + α 相当</remarks>
		public CFviGrabber(IEnumerable<CFviImage> images)
		{
			_Constructor();
			// The list is new, but the image objects are the caller's own, so resizing them in
			// Validate changes the caller's images.
			Images = new List<CFviImage>(images);
		}

		///<summary>
		///ビデオキャプチャ作成時の初期化を行う
		///</summary>
		///<remarks>CTexter class の Create() + α 相当</remarks>
		public CFviGrabber(CFviGrabberParam param, IEnumerable<CFviImage> images)
		{
			_Constructor();
			Create(param);
			Images = new List<CFviImage>(images);
		}

		///<summary>
		///ビデオキャプチャ作成時の初期化を行う
		///</summary>
		///<remarks>CTexter class の Create() + α 相当</remarks>
		public CFviGrabber(CFviGrabberParam param, IEnumerable<CFviImage> images, int bpp_in, ImageType type, bool use_dib)
		{
			_Constructor();
			// Create must run before Validate because Validate throws while ImageSize is still
			// 0x0; BppIn, ImageType and UseDIB are set first so Validate resizes to them.
			Create(param);
			Images = new List<CFviImage>(images);
			BppIn = bpp_in;
			ImageType = type;
			UseDIB = use_dib;
			Validate();
		}

		/// <summary>
		/// IDisposable の実装
		/// 実お使用リソースを初期化する
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
		}

		///<summary>
		///ビデオキャプチャフィルタ
		///</summary>
		[XmlIgnore, Browsable(false)]
		virtual internal IBaseFilter Capture
		{
			get { return m_Capture; }
			private set { m_Capture = value; }
		}

		///<summary>
		///ビデオキャプチャフィルタの出力ピン
		///</summary>
		[XmlIgnore, Browsable(false)]
		virtual internal IPin CaptureOutPin
		{
			get { return m_CaptureOutPin; }
			private set { m_CaptureOutPin = value; }
		}

		///<summary>
		///サンプルグラバーフィルタ
		///</summary>
		[XmlIgnore, Browsable(false)]
		virtual internal ISampleGrabber SampleGrabber
		{
			get { return m_SampleGrabber; }
			private set { m_SampleGrabber = value; }
		}

		///<summary>
		///サンプルグラバーフィルタの入力ピン
		///</summary>
		[XmlIgnore, Browsable(false)]
		virtual internal IPin SampleGrabberInPin
		{
			get { return m_SampleGrabberInPin; }
			private set { m_SampleGrabberInPin = value; }
		}

		///<summary>
		///サンプルグラバーフィルタの出力ピン
		///</summary>
		[XmlIgnore, Browsable(false)]
		virtual internal IPin SampleGrabberOutPin
		{
			get { return m_SampleGrabberOutPin; }
			private set { m_SampleGrabberOutPin = value; }
		}

		///<summary>
		///レンダラーフィルタ
		///</summary>
		[XmlIgnore, Browsable(false)]
		virtual internal IBaseFilter Renderer
		{
			get { return m_Renderer; }
			private set { m_Renderer = value; }
		}

		///<summary>
		///レンダラーフィルタの入力ピン
		///</summary>
		[XmlIgnore, Browsable(false)]
		virtual internal IPin RendererInPin
		{
			get { return m_RendererInPin; }
			private set { m_RendererInPin = value; }
		}	

		///<summary>
		///ボードの構成パラメータ
		///</summary>
		[CFviDescription("P:FVIL.DS.CFviGrabber.Param")]
		[XmlIgnore, Browsable(false)]
		virtual public CFviGrabberParam Param
		{
			get { return m_Param; }
			// Copies the settings into the existing instance through CopyFrom, so the reference
			// returned by the getter never changes.
			set { m_Param.CopyFrom(value); }
		}

		///<summary>
		///取込み先のイメージ
		///</summary>
		[CFviDescription("P:FVIL.DS.CFviGrabber.Images")]
		[XmlIgnore, Browsable(false)]
		virtual public List<CFviImage> Images
		{
			get { return m_Images; }
			// Replaces the list without checking it; call Validate afterwards so each image
			// matches ImageSize and ImageType.
			set { m_Images = value; }
		}

		///<summary>
		///最終取込んだイメージ
		///</summary>
		[CFviDescription("P:FVIL.DS.CFviGrabber.LastImage")]
		[XmlIgnore, Browsable(false)]
		virtual public CFviImage LastImage
		{
			get
			{
				// The index is -1 when no frame has arrived yet or Images is empty.
				if (LastImageIndex < 0)
				{
					return null;
				}
				else
				{
					return m_Images[LastImageIndex];
				}
			}
		}

		///<summary>
		///最終取込み先のイメージインデックス
		///</summary>
		[CFviDescription("P:FVIL.DS.CFviGrabber.LastImageIndex")]
		[XmlIgnore, Browsable(true), ReadOnly(true)]
		virtual public int LastImageIndex
		{
			get
			{
				if (FrameTotal <= 0)
				{
					return -1;
				}
				if (Images.Count <= 0)
				{
					return -1;
				}
				// Matches the slot BufferCB wrote before it incremented FrameTotal: with 3 images
				// and FrameTotal 5, the last frame went to (5-1)%3 = 1.
				return (FrameTotal - 1) % Images.Count;
			}
		}

		///<summary>
		///画像サイズ
		///</summary>
		[CFviDescription("P:FVIL.DS.CFviGrabber.ImageSize")]
		[XmlIgnore, Browsable(true), ReadOnly(true)]
		virtual public Size ImageSize
		{
			get { return m_ImageSize; }
		}

		///<summary>
		///画像のビット数
		///</summary>
		[CFviDescription("P:FVIL.DS.CFviGrabber.BppIn")]
		[Browsable(true)]
		virtual public int BppIn
		{
			get { return m_BppIn; }
			set { m_BppIn = value; }
		}
		
		///<summary>
		///格納イメージのタイプ
		///</summary>
		[CFviDescription("P:FVIL.DS.CFviGrabber.ImageType")]
		[Browsable(true)]
		virtual public ImageType ImageType
		{
			get { return m_ImageType; }
			set { m_ImageType = value; }
		}

		///<summary>
		///画像イメージをDIBバッファに取込むかどうか
		///</summary>
		[CFviDescription("P:FVIL.DS.CFviGrabber.UseDIB")]
		[Browsable(true)]
		virtual public bool UseDIB
		{
			get { return m_UseDIB; }
			set { m_UseDIB = value; }
		}


		///<summary>
		///フリーランモードを有効にするかどうか
		///</summary>
		[CFviDescription("P:FVIL.DS.CFviGrabber.FreerunMode")]
		[Browsable(true)]
		virtual public bool FreerunMode
		{
			get { return m_FreerunMode; }
			set { m_FreerunMode = value; }
		}

		///プロパティダイアログボックスを表示する
		virtual public bool OpenPropertyDialog(Control owner, string caption, PropertyDialogType type)
		{
			// Only the capture filter and its output pin have dialogs; any other type returns
			// false. owner must be non-null because its Handle is read.
			PropertyDialogType mode = type;
			switch (mode)
			{
				case PropertyDialogType.Capture:
					return Function.OpenPropertyDialog(Capture, owner.Handle, caption);
				case PropertyDialogType.CaptureOut:
					return Function.OpenPropertyDialog(CaptureOutPin, owner.Handle, caption);
			}
			return false;
		}
		
		///<summary>
		///ビデオキャプチャ作成時の初期化を行う
		///</summary>
		///<remarks>CTexter class の Create() 相当(フィルタ構築前の処理）</remarks>
		virtual public void Create(int filter_index, int pin_index)
		{
			try
			{

				// base.Create runs before any GraphBuilder call below.
				base.Create();
				// A fresh parameter set that records only the filter index; other settings stay at
				// their defaults.
				Param=new CFviGrabberParam();
				Param.FilterInfo.Index = filter_index;

				//ビデオキャプチャフィルタ
				IBaseFilter capture = CreateVideoCapture(filter_index, pin_index);
				if (capture == null)
				{
					throw new CFviException(FVIL.ErrorCode.FAILED_TO_OPEN, "CreateVideoCapture");
				}
				GraphBuilder.AddFilter(capture, CAPTION_CAPTURE);

				//サンプルグラバー
				IBaseFilter samplegrab_p = (IBaseFilter)CreateSampleGrabber(new CFviGrabberParam());
				if (samplegrab_p == null)
				{
					throw new CFviException(FVIL.ErrorCode.FAILED_TO_OPEN, "CreateSampleGrabber");
				}
				GraphBuilder.AddFilter(samplegrab_p, CAPTION_SAMPLEGRABBER);

				//レンダラー
				IBaseFilter renderer_p = Function.CreateFilter("{C1F400A4-3F08-11D3-9F0B-006008039E37}");
				if (renderer_p == null)
				{
					throw new CFviException(FVIL.ErrorCode.FAILED_TO_OPEN, "CreateFilter");
				}
				GraphBuilder.AddFilter(renderer_p, CAPTION_RENDERER);

				// The capture output pin is chosen by pin_index; the grabber and the renderer use
				// their first pins.
				IPin capture_opin = Function.FindPin(capture, pin_index, PIN_DIRECTION.PINDIR_OUTPUT);
				IPin samplegrab_ipin = Function.FindPin(samplegrab_p, 0, PIN_DIRECTION.PINDIR_INPUT);
				IPin samplegrab_opin = Function.FindPin(samplegrab_p, 0, PIN_DIRECTION.PINDIR_OUTPUT);
				IPin renderer_ipin = Function.FindPin(renderer_p, 0, PIN_DIRECTION.PINDIR_INPUT);

				// Connection order gives the path capture → grabber → renderer, which puts every
				// frame through the grabber callback.
				GraphBuilder.Connect(capture_opin, samplegrab_ipin);
				GraphBuilder.Connect(samplegrab_opin, renderer_ipin);

				// The fields are assigned only after every step has succeeded, so on failure the
				// properties keep their previous values.
				Capture = capture;
				CaptureOutPin = capture_opin;
				SampleGrabber = (ISampleGrabber)samplegrab_p;
				SampleGrabberInPin = samplegrab_ipin;
				SampleGrabberOutPin = samplegrab_opin;
				Renderer = renderer_p;
				RendererInPin = renderer_ipin;

				// The size is read after connecting so it reflects the negotiated format; Math.Abs
				// covers the negative heights that a DIB header uses for top-down images.
				VIDEOINFOHEADER videoinfoheader = Function.GetVideoInfo(SampleGrabber);
				m_ImageSize.Width = Math.Abs(videoinfoheader.bmiHeader.biWidth);
				m_ImageSize.Height = Math.Abs(videoinfoheader.bmiHeader.biHeight);

			}
			catch (Exception e)
			{
				// Every failure, including the CFviException thrown above, reaches the caller as
				// CFviExceptionDS.
				throw new CFviExceptionDS(e);
			}
		}

		///<summary>
		///ビデオキャプチャ作成時の初期化を行う
		///</summary>
		///<remarks>CTexter class の Create() と同じ意味(フィルタ構築前の処理）</remarks>
		virtual public void Create(CFviGrabberParam param)
		{
			try
			{

				base.Create();
				// Goes through the Param setter, so the values are copied into m_Param.
				Param = param;
				//ビデオキャプチャフィルタ
				IBaseFilter capture = CreateVideoCapture(param);
				if (capture == null)
				{
					throw new CFviException(FVIL.ErrorCode.FAILED_TO_OPEN, "CreateVideoCapture");
				}
				GraphBuilder.AddFilter(capture, CAPTION_CAPTURE);

				//サンプルグラバー
				IBaseFilter samplegrab_p = (IBaseFilter)CreateSampleGrabber(param);
				if (samplegrab_p == null)
				{
					throw new CFviException(FVIL.ErrorCode.FAILED_TO_OPEN, "CreateSampleGrabber");
				}
				GraphBuilder.AddFilter(samplegrab_p, CAPTION_SAMPLEGRABBER);


				//レンダラー
				IBaseFilter renderer_p = Function.CreateFilter(param.RenderID);
				if (renderer_p == null)
				{
					throw new CFviException(FVIL.ErrorCode.FAILED_TO_OPEN, "CreateFilter");
				}
				GraphBuilder.AddFilter(renderer_p, CAPTION_RENDERER);

				// This overload always takes the capture filter's first output pin.
				IPin capture_opin = Function.FindPin(capture, 0, PIN_DIRECTION.PINDIR_OUTPUT);				
				IPin samplegrab_ipin = Function.FindPin(samplegrab_p, 0, PIN_DIRECTION.PINDIR_INPUT);
				IPin samplegrab_opin = Function.FindPin(samplegrab_p, 0, PIN_DIRECTION.PINDIR_OUTPUT);
				IPin renderer_ipin = Function.FindPin(renderer_p, 0, PIN_DIRECTION.PINDIR_INPUT);
			
				GraphBuilder.Connect(capture_opin, samplegrab_ipin);
				GraphBuilder.Connect(samplegrab_opin, renderer_ipin);

				Capture = capture;
				CaptureOutPin = capture_opin;
				SampleGrabber = (ISampleGrabber)samplegrab_p;
				SampleGrabberInPin = samplegrab_ipin;
				SampleGrabberOutPin = samplegrab_opin;
				Renderer = renderer_p;
				RendererInPin = renderer_ipin;

				VIDEOINFOHEADER videoinfoheader = Function.GetVideoInfo(SampleGrabber);
				m_ImageSize.Width = Math.Abs(videoinfoheader.bmiHeader.biWidth);
				m_ImageSize.Height = Math.Abs(videoinfoheader.bmiHeader.biHeight);

			}
			catch (Exception e)
			{
				throw new CFviExceptionDS(e);
			}
		}

		///<summary>
		///実お使用リソースを初期化する
		///</summary>
		override public void Release()
		{
			// Clearing the size and FrameTotal makes LastImageIndex return -1 and makes Validate
			// and CheckValidity throw until Create runs again.
			m_ImageSize = new Size(0,0);
			FrameTotal = 0;

			Capture = null;
			CaptureOutPin = null;
			SampleGrabber = null;
			SampleGrabberInPin = null;
			SampleGrabberOutPin = null;
			Renderer = null;
			RendererInPin = null;

			base.Release();
		}
		
		#endregion

		#region ビデオキャプチャとその出力ピンを作成する
		///<summary>
		///シンプルビデオキャプチャを作成する
		///</summary>
		virtual internal IBaseFilter CreateVideoCapture(int filter_index, int pin_index)
		{
			//ビデオキャプチャフィルタ
			IBaseFilter capture = Function.CreateFilter("{860BB310-5D01-11d0-BD3B-00A0C911CE86}", filter_index);
			if (capture != null)
			{
				GraphBuilder.AddFilter(capture, CAPTION_CAPTURE);
				IPin capture_outpin = Function.FindPin(capture, pin_index, PIN_DIRECTION.PINDIR_OUTPUT);
			}
			return capture;
		}

		#endregion

		#region カスタムのビデオキャプチャを作成する

		virtual internal IBaseFilter CreateVideoCapture(CFviGrabberParam param)
		{
			// An empty filter name falls back to lookup by index, using pin 0.
			if (param.FilterInfo.Name == "")
			{
				return CreateVideoCapture(param.FilterInfo.Index, 0);
			}

			// Looks up the device by category, name and index.
			IBaseFilter capture = Function.CreateFilter(param.FilterCategory, param.FilterInfo.Name, param.FilterInfo.Index);

			if (capture != null)
			{
				GraphBuilder.AddFilter(capture, CAPTION_CAPTURE);

				//キャプチャフィルタ 出力ピン
				IPin Capture_opin = Function.FindPin(capture, param.FilterPinInfo.Name);

				// The size override runs only when both the requested width and height are
				// positive; otherwise the device keeps its current format.
				if (0 < param.FilterFormatInfo.VideoSize.Width)
				{
					if (0 < param.FilterFormatInfo.VideoSize.Height)
					{

						#region 取込みビデオサイズ変更処理（ビデオ幅、高さを取込むための100番解決策として）
						//ピンに対応のIAMStreamConfigインタフェース使って
						//ビデオ能力に設定する。
						if (Capture_opin is IAMStreamConfig)
						{
							IAMStreamConfig iAMStreamConfig = (IAMStreamConfig)Capture_opin;
							int iCount = 0, iSize = 0;
							int hr = iAMStreamConfig.GetNumberOfCapabilities(ref iCount, ref iSize);
							int cbStreamCaps = System.Runtime.InteropServices.Marshal.SizeOf(typeof(VIDEO_STREAM_CONFIG_CAPS));
							if (iSize == cbStreamCaps)
							{
								for (int i = 0; i < iCount; i++)
								{
									AM_MEDIA_TYPE pmtConfig = new AM_MEDIA_TYPE();
									VIDEOINFOHEADER videoInfoHeader = new VIDEOINFOHEADER();
									IntPtr pStreamCaps = IntPtr.Zero;
									try
									{
										// 能力内容を取得する
										pStreamCaps = Marshal.AllocCoTaskMem(iSize);
										hr = iAMStreamConfig.GetStreamCaps(i, out pmtConfig, pStreamCaps);
										
										if (hr == 0)
										{
											// Accepts only entries whose major type and format
											// type match the given identifiers and whose format
											// block is large enough to hold a VIDEOINFOHEADER.
											if (Function.GuidCompare(pmtConfig.majortype.ToString(), "{73646976-0000-0010-8000-00AA00389B71}") &&
												Function.GuidCompare(pmtConfig.formattype.ToString(), "{05589F80-C356-11CE-BF01-00AA0055595A}") &&
												(long)pmtConfig.cbFormat >= Marshal.SizeOf(videoInfoHeader) && pmtConfig.pbFormat != IntPtr.Zero)
											{
											
												videoInfoHeader = (VIDEOINFOHEADER)Marshal.PtrToStructure(pmtConfig.pbFormat, typeof(VIDEOINFOHEADER));

												//ビデオサイズの設定値とビデオ能力が適合する場合に、設定値は優先的になり、キャプチャフィルタ能力に設定する。
												if (videoInfoHeader.bmiHeader.biWidth == param.FilterFormatInfo.VideoSize.Width)
												{
													if (videoInfoHeader.bmiHeader.biHeight == param.FilterFormatInfo.VideoSize.Height)
													{
														iAMStreamConfig.SetFormat(pmtConfig);

														return capture;
													}
												}

											}
										}
									}
									finally
									{
										// メモリ解放
										if (pStreamCaps != IntPtr.Zero) Marshal.FreeCoTaskMem(pStreamCaps);
										Function.DeleteMediaType(ref pmtConfig);
									}

								}
							}
						}


						//ピンに対応のIAMStreamConfigインタフェースが取れない場合に
						//キャプチャフィルタ出力ピンのフォーマットの中に設定する
						AM_MEDIA_TYPE Capture_outpin_Format_p = new AM_MEDIA_TYPE();
						VIDEOINFOHEADER video_infoheader = new VIDEOINFOHEADER();

						//キャプチャフィルタ出力フォーマットを取る
						Capture_outpin_Format_p = Function.GetFormat(Capture_opin);

						//キャプチャフィルタ出力フォーマットのビデオ情報を取り出す
						video_infoheader = (VIDEOINFOHEADER)Marshal.PtrToStructure(Capture_outpin_Format_p.pbFormat, typeof(VIDEOINFOHEADER));

						//ビデオサイズの設定値がキャプチャフィルタの能力に関係なく、キャプチャフィルタの出力ピンのフォーマットに設定する。
						video_infoheader.bmiHeader.biWidth = param.FilterFormatInfo.VideoSize.Width;
						video_infoheader.bmiHeader.biHeight = param.FilterFormatInfo.VideoSize.Height;

						// 保存しておいた情報を戻す
						Marshal.StructureToPtr(video_infoheader, Capture_outpin_Format_p.pbFormat, true);

						//キャプチャフィルタ出力フォーマットを設定する
						Function.SetFormat(Capture_opin, Capture_outpin_Format_p);

 						#endregion

					}
				}
			}
			// The filter is returned even when no size change was made.
			return capture;
		}

		#endregion

		#region サンプルグラバーとその入出力ピンを作成する

		virtual internal ISampleGrabber CreateSampleGrabber(CFviGrabberParam param)
		{
			// The media type comes from the GUID strings in param; a string that new Guid cannot
			// parse throws, which Create wraps.
			ISampleGrabber samplegrabber = (ISampleGrabber)Function.CreateFilter("{C1F400A0-3F08-11D3-9F0B-006008039E37}");
			if (samplegrabber != null)
			{
				AM_MEDIA_TYPE mt = new AM_MEDIA_TYPE();
				mt.majortype = new Guid(param.SampleFormatInfo.MediaType);
				mt.subtype = new Guid(param.SampleFormatInfo.MediaSubType);
				mt.formattype = new Guid(param.SampleFormatInfo.FormatType);
				samplegrabber.SetMediaType(mt);

				// Buffering and one-shot are off, so frames stream to the callback continuously
				// instead of being held in the grabber.
				samplegrabber.SetBufferSamples(false);
				samplegrabber.SetOneShot(false);

				//取込みコールバック登録（BufferCB）
				samplegrabber.SetCallback(this, 1);
			}
			return samplegrabber;
		}

		#endregion

		#region イメージ取込み関連

		/// <summary>
		/// 取込みを管理するクラスは取込んだイメージの有効性検査を行える
		/// </summary>
		/// <param name="image">チェックを受けるイメージ</param>
		virtual public int CheckValidity(CFviImage image)
		{
			// Mismatches return an error code, but a 0 or negative ImageSize (before Create or
			// after Release) throws. Checks run in the order size, channel, type, handle, and the
			// first failure is returned.
			int sizex, sizey;
			sizex = ImageSize.Width;
			sizey = ImageSize.Height;
			if (sizex <= 0 || sizey <= 0)
			{
				throw new CFviExceptionDS(HRESULT.E_FAIL);
			}

			//大きさのチェック
			if (image.HorzSize != sizex || image.VertSize != sizey)
			{
				return FVIL.ErrorCode.INVALID_IMAGESIZE;
			}

			//チャネルのチェック
			if (image.Channel != 1)
			{
				return FVIL.ErrorCode.INVALID_CHANNEL;
			}

			//イメージタイプのチェック
			if (image.ImageType != ImageType)
			{
				return FVIL.ErrorCode.INVALID_IMAGETYPE;
			}

			//DIBアドレス設定のチェック
			if (image.GetHandle() == IntPtr.Zero && UseDIB)
			{
				return FVIL.ErrorCode.INVALID_OBJECT;
			}

			return CFviError.ERR_NONE;

		}

		/// <summary>
		/// 割り当てられた全イメージの有効性検査を行う
		/// </summary>
		virtual public void Validate()
		{
			// Brings each image in Images into line with ImageSize and ImageType, resizing it in
			// place.
			foreach (CFviImage image in Images)
			{
				Validate(image, ImageType);
			}
		}
		virtual public void Validate(ImageType type)
		{
			foreach (CFviImage image in Images)
			{
				Validate(image, type);
			}
		}

		virtual public void Validate(CFviImage image)
		{
			Validate(image, ImageType);
		}

		virtual public void Validate(CFviImage image, ImageType type)
		{
			int sizex, sizey;
			sizex = ImageSize.Width;
			sizey = ImageSize.Height;
			if (sizex <= 0 || sizey <= 0)
			{
				throw new CFviExceptionDS(HRESULT.E_FAIL);
			}

			const int ch = 1;
			bool resize;
			resize = false;

			// Any difference in size, type or channel count, or a missing handle while UseDIB is
			// set, rebuilds the image. Passing UseDIB ? 0 : 1 lets the same flag that
			// CheckValidity tests decide how SetSize builds the image.
			if (image.HorzSize != sizex || image.VertSize != sizey || image.ImageType != type || image.Channel != ch)
			{
				resize = true;
			}
			if (UseDIB && image.GetHandle() == IntPtr.Zero)
			{
				resize = true;
			}

			//取込み先のイメージ設定が現在のビデオサイズと異なる場合は
			//取込み先のイメージを再構築する
			if (resize)
			{
				image.SetSize(sizex, sizey, type, ch, UseDIB ? 0 : 1);
			}

			return;
		}

		/// <summary>
		/// Writes the graph's filter names and the grabber's connected media type to the console.
		/// </summary>
		private void DebugPrint(IGraphBuilder graph)
		{
			IEnumFilters enumList = null;
			IBaseFilter filter = null;
			int f = 0;
			graph.EnumFilters(ref enumList);
			// Fetches one filter per Next call and stops on a non-zero result or a fetched count
			// of 0; each filter is released once its name is printed.
			for (; enumList.Next(1, ref filter, ref f) == 0; filter = null)
			{
				if (f == 0) break;
				FILTER_INFO filterInfo = new FILTER_INFO();
				filter.QueryFilterInfo(filterInfo);
				Console.WriteLine("{0}", filterInfo.achName);
				Function.ReleaseInstance(filter);
			}
			Function.ReleaseInstance(enumList);

			// フォーマットを参照
			AM_MEDIA_TYPE mt = new AM_MEDIA_TYPE();
			SampleGrabber.GetConnectedMediaType(mt);
			// ビデオ情報を取得
			Console.WriteLine("{0}:{1}", "majortype", mt.majortype);
			Console.WriteLine("{0}:{1}", "subtype", mt.subtype);
			Console.WriteLine("{0}:{1}", "formattype", mt.formattype);
			Console.WriteLine("{0}:{1}", "bFixedSizeSamples", mt.bFixedSizeSamples);
			Console.WriteLine("{0}:{1}", "bTemporalCompression", mt.bTemporalCompression);
			Console.WriteLine("{0}:{1}", "cbFormat", mt.cbFormat);
			Console.WriteLine("{0}:{1}", "lSampleSize", mt.lSampleSize);
			Console.WriteLine("{0}:{1}", "pbFormat", mt.pbFormat);
			Console.WriteLine("{0}:{1}", "pUnk", mt.pUnk);
			// ビデオ情報を取得
			if (Function.GuidCompare(mt.formattype.ToString(), "{05589F80-C356-11CE-BF01-00AA0055595A}"))
			{

				VIDEOINFOHEADER vidInfo = new VIDEOINFOHEADER();
				vidInfo = (VIDEOINFOHEADER)Marshal.PtrToStructure(mt.pbFormat, typeof(VIDEOINFOHEADER));
				Console.WriteLine("{0}:{1}", "Width", vidInfo.bmiHeader.biWidth);
				Console.WriteLine("{0}:{1}", "Height", vidInfo.bmiHeader.biHeight);
				Console.WriteLine("{0}:{1}", "BitCount", vidInfo.bmiHeader.biBitCount);
				Console.WriteLine("{0}:{1}", "Size", vidInfo.bmiHeader.biSize);
				Console.WriteLine("{0}:{1}", "ImageSize", vidInfo.bmiHeader.biSizeImage);
				Console.WriteLine("{0}:{1}", "ClrImportant", vidInfo.bmiHeader.biClrImportant);
				Console.WriteLine("{0}:{1}", "ClrUsed", vidInfo.bmiHeader.biClrUsed);
				Console.WriteLine("{0}:{1}", "Compression", vidInfo.bmiHeader.biCompression);
				Console.WriteLine("{0}:{1}", "Planes", vidInfo.bmiHeader.biPlanes);
				Console.WriteLine("{0}:{1}", "XPelsPerMeter", vidInfo.bmiHeader.biXPelsPerMeter);
				Console.WriteLine("{0}:{1}", "YPelsPerMeter", vidInfo.bmiHeader.biYPelsPerMeter);

			}
		}

		/// <summary>
		/// 指定枚数の取込みを行う
		/// </summary>
		override public void Run()
		{
			// A limit of 0 means frames are taken until Stop.
			Run(0);
		}

		/// <summary>
		/// 指定枚数の取込みを行う
		/// </summary>
		virtual public void Run(int frame_max)
		{
			//サンプルグラバーが設定されていなければ例外
			if (SampleGrabber == null)
			{
				throw new CFviExceptionDS(HRESULT.E_FAIL);
			}
			// The counters are reset before base.Run so the first callback starts counting from
			// zero; the check above throws if Create has not built the grabber.
			m_TimeStamp = DateTime.Now;
			m_FrameCount = 0;
			m_FrameMax = frame_max;
			base.Run();
		}

		/// 停止
		override public void Stop()
		{
			Stop(false);
		}

		/// 停止
		virtual public void Stop(bool force)
		{
			// force stops the graph even in freerun mode.
			if (force)
			{
				base.Stop();
				return;
			}
			// In freerun mode the graph keeps running and only IsBusy is cleared; BufferCB then
			// drops frames until the next Run.
			if (FreerunMode)
			{//フリーランモードでフィルタ停止の場合は状態を待機状態にする
				IsBusy = false;
				return;
			}
			else
			{
				base.Stop();
				return;
			}
		}

		/// 動作中断
		public override void Pause()
		{
			// Like Stop: in freerun mode the graph is not paused, only IsBusy is cleared.
			if (FreerunMode)
			{//フリーランモードでフィルタ停止の場合は状態を待機状態にする
				IsBusy = false;
				return;
			}
			else
			{
				base.Pause();
				return;
			}
		}

		///<summary>
		///指定時間分のサイクルを繰り返す、１枚取込みを行う
		///</summary>
		virtual public bool Grab(CFviImage image, int timeout)
		{
			//イメージの有効性検査
			int ret = CheckValidity(image);
			// An invalid target throws before any mode or state is changed.
			if (ret != CFviError.ERR_NONE)
			{
				throw new CFviException(ret, MethodInfo.GetCurrentMethod().Name);
			}

			//フィルタ動作状態かどうかをテンポラリで確保する
			bool busy = IsBusy;
			try
			{
				//取込み先イメージを設定する
				OneShotImage = image;
				//イベント（コールバック）を個別モードへ切り替える
				OneShotMode = true;

				//取込み準備
				Run(1);

				//取込み待ち
				if (!Wait(timeout))
				{
					return false;
				}

				//エラー判定
				if (OneShotArgs == null)
				{
					throw new CFviException(FVIL.ErrorCode.FAILED_TO_EXECUTE, GetType().FullName + "." + MethodInfo.GetCurrentMethod().Name);
				}
				if (OneShotArgs.Status != GrabberEventStatus.Done)
				{
					throw new CFviException(FVIL.ErrorCode.FAILED_TO_EXECUTE, GetType().FullName + "." + MethodInfo.GetCurrentMethod().Name);
				}
				if (OneShotArgs.Exception != null)
				{
					throw OneShotArgs.Exception;
				}
				return true;
			}
			finally
			{
				//取込み終了
				if (busy == false)
				{
				    // A non-forced Stop, so in freerun mode this only clears IsBusy.
				    Stop();
				}
				//イベント（コールバック）を個別モードから元に戻す
				OneShotMode = false;
				OneShotImage = null;
			}
		}

		#region ISampleGrabberCBインターフェース
		/// ISampleGrabberCB
		int ISampleGrabberCB.SampleCB(double SampleTime, IMediaSample pSample)
		{
			// Never called, because the callback was registered for BufferCB.
			return CFviError.ERR_NONE;
		}
		/// ISampleGrabberCB
		int ISampleGrabberCB.BufferCB(double SampleTime, IntPtr pBuffer, int BufferLength)
		{
			//取込みイメージがない場合は何もしない
			if (pBuffer == IntPtr.Zero) return CFviError.ERR_NONE;
			if (BufferLength <= 0) return CFviError.ERR_NONE;

			//取込み枚数が設定値に達したら以降の取込みイメージは取捨てる
			if (0 < m_FrameMax && m_FrameMax <= m_FrameCount)
			{
				return CFviError.ERR_NONE;
			}

			//取込み準備完了状態ではない場合はイメージを取捨てる
			if (!IsBusy)
			{
				return CFviError.ERR_NONE;
			}

			GrabberEventStatus statuscode = GrabberEventStatus.Done;
			CFviImage image = null;
			DateTime timestamp = m_TimeStamp;
			Exception exception = null;

			//単発モード
			if (OneShotMode)
			{
				image = OneShotImage;
				try
				{
					// UseDIB copies through CopyImage, which handles the bottom-up DIB row order;
					// otherwise a raw copy of the smaller size is made, e.g. a 307200-byte image
					// from a 921600-byte buffer copies 307200 bytes.
					if (UseDIB)
					{
						//バイナリデータ転送（ＤＩＢ構造体対応） ＤＩＢ構造体は上下逆
						CopyImage(pBuffer, BufferLength, image);
					}
					else
					{
						//サイズ単位の転送（一応、全コピーでなく少ない方に合わせておく）
						uint memsize = image.MemSize;
						uint bufsize = (uint)BufferLength;
						uint copysize = System.Math.Min(memsize, bufsize);
						Win32.CopyMemory(image.GetImageAdrs(0, 0, 0), pBuffer, copysize);
					}
				}
				catch (Exception e)
				{
					statuscode = GrabberEventStatus.Error;
					exception = e;
				}
				OneShotArgs = new GrabberEventArgs(statuscode, image,timestamp, 1, exception);
				//取込み待ちスレッドに取込みイベントを渡す
				WaitHandle.Set();
				return CFviError.ERR_NONE;
			}

			//通常モード
			try
			{
				//取込み先のイメージが準備されていれば取込む
				if (Images != null)
				{
					if (Images.Count > 0)
					{
						// FrameTotal is read before it is incremented, so with 3 images successive
						// frames go to slots 0, 1, 2, 0 and so on.
						int framegrab = (FrameTotal % Images.Count);
						image = Images[framegrab];
					}
				}
				if (image != null)
				{
					//有効性チェック
					int ret = CheckValidity(image);
					if (ret != CFviError.ERR_NONE)
					{
						throw new CFviException(ret, MethodInfo.GetCurrentMethod().Name);
					}
					if (UseDIB)
					{
						//バイナリデータ転送（ＤＩＢ構造体対応） ＤＩＢ構造体は上下逆
						CopyImage(pBuffer, BufferLength, image);
					}
					else
					{
						//サイズ単位の転送（一応、全コピーでなく少ない方に合わせておく）
						uint memsize = image.MemSize;
						uint bufsize=(uint)BufferLength;
						uint copysize=System.Math.Min(memsize,bufsize);
						Win32.CopyMemory(image.GetImageAdrs(0, 0, 0), pBuffer, copysize);
					}
				}
			}
			catch (Exception e)
			{
				statuscode = GrabberEventStatus.Error;
				exception = e;
			}
			// Counters advance even after an error or when there is no target image, so ring
			// positions stay in step with arrivals.
			m_FrameCount++;
			FrameTotal += 1;

			//時々、FrameTotalをクリアしないと、、、、
			if (Images != null)
			{
				if (Images.Count > 0)
				{
					// resetframe is the largest multiple of Count that fits an int: for 3 images
					// it is 715827882 * 3 = 2147483646. Resetting to 1 then keeps
					// (FrameTotal-1)%Count pointing at the slot just written and avoids overflow.
					int resetframe = (int.MaxValue / Images.Count) * Images.Count;
					if (FrameTotal > resetframe)
					{
						FrameTotal = 1;
					}

				}
			 }
			//念のため、最小値１で押えておく
			if (FrameTotal < 1)
			{
				FrameTotal = 1;
			}
			GrabberEventArgs arg = new GrabberEventArgs(statuscode, image, timestamp, FrameTotal, exception);
			// FrameValid gets FrameTotal as the frame number and is raised without waiting for
			// handlers.
			DoEvent(arg);

			// When the limit is reached, a Stop event is queued after the frame event;
			// OnFrameValid turns it into a Stop call.
			if (0 < m_FrameMax && m_FrameMax <= m_FrameCount)
			{
				DoEvent(new GrabberEventArgs(GrabberEventStatus.Stop));
			}

			//現在時刻を取っておく
			m_TimeStamp = DateTime.Now;

			//通常モードでは取込んだ信号をハンドルにセットして通知しとく
			if (OneShotMode == false)
			{
				// Normal mode also signals WaitHandle, so a waiter is released after each frame.
				WaitHandle.Set();
			}

			return CFviError.ERR_NONE;
		}
		#endregion
	
		/// 取込みイベントハンドラ
		virtual public event GrabberEventHandler FrameValid
		{
			// Subscriptions go to the private m_FrameValid, which DoEventSync invokes.
			add { m_FrameValid += value; }
			remove { m_FrameValid-=value; }
		}
	
		/// 画像転送完了時に発生する
		event GrabberEventHandler m_FrameValid = null;

		/// 取込みイベント
		virtual protected void DoEvent(GrabberEventArgs e)
		{
			// BeginInvoke runs the handlers on a thread-pool thread, so the grabber callback
			// returns without waiting for them.
			GrabberEventHandler handler = new GrabberEventHandler(DoEventSync);
			handler.BeginInvoke(this, e, null, null);
		}

		/// 取込みイベント
		virtual protected void DoEventSync(object sender, GrabberEventArgs e)
		{
			// Handlers always receive this instance as sender, whatever sender was passed.
			if (m_FrameValid != null) m_FrameValid(this, e);
		}

		/// 取込みイベント
		virtual protected void OnFrameValid(object sender, GrabberEventArgs e)
		{
			// Subscribed in _Constructor, so the Stop event queued by BufferCB ends capture with a
			// non-forced Stop.
			if (e.Status == GrabberEventStatus.Stop)
			{
				Stop();
			}
		}
		#endregion

	}

	/// <summary>
	/// Type converter for the property grid: it also reports that it can convert to CFviGrabber,
	/// and leaves every conversion to SortingConverter.
	/// </summary>
	internal class CFviGrabberConverter:SortingConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(CFviGrabber)){ return true; }
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			return base.ConvertFrom(context, culture, value);
		}
	}
}
