/*
 * Runs image capture for an FVC05 video controller as a grabber thread. The constructor checks the
 * controller type and buffer count, and Setup then allocates BufferNum images, sizing them to the
 * controller if it is open. Each pass of GrabFunction grabs into the next buffer in rotation and
 * raises an event carrying either the image or the caught exception. The explicit IGrabImageSync,
 * IGrabImageASync and IContinuousGrab members pass single, asynchronous and continuous grabs
 * straight to the controller. SendCommand turns "Name=arg,arg" strings into controller property
 * writes, and Dispose closes an open controller before the buffers are freed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.Xml.Serialization;
using FVIL.Data;
using FVIL.Video;

namespace FVIL.Imaging
{
	/// <summary>
	/// FVC05 用のグラバースレッドクラスです。
	/// </summary>
	internal class GrabberThreadFVC05 : GrabberThread, IGrabImageSync, IGrabImageASync, IContinuousGrab
	{
		/// <summary>
		/// チャネル数の最大値を表す定数です。
		/// </summary>
		public const int CHANNEL_MAX = 2;
		
		/// <summary>
		/// Target image for asynchronous grabs. IGrabImageASync.Lock sets it, IGrabImageASync.Start
		/// passes it to the controller, and Unlock sets it back to null.
		/// </summary>
		private CFviImage GrabImageASync_Buffer = null;
		
		#region データ
		
		/// <summary>
		/// バッファ群を取得します。
		/// </summary>
		protected List<CFviImage> Images = new List<CFviImage>();
		
		#endregion 
		
		#region プロセス

		/// <summary>
		/// 初期化コンストラクタです。
		/// </summary>
		public GrabberThreadFVC05(object controller, int buffer_num, bool is_attach)
		{
			// コントローラ
			if (!(controller is CFviVideoFVC05))
				throw new CFviException(CFviErrorCode.PARAM2_INVALID, GetType().FullName + "." + MethodInfo.GetCurrentMethod().Name);

			// バッファ数
			if (buffer_num <= 0)
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, GetType().FullName + "." + MethodInfo.GetCurrentMethod().Name);

			// GetController casts this back to CFviVideoFVC05, and the type check above keeps that
			// cast valid.
			Controller = controller;
			BufferNum = buffer_num;

			// Setup runs last because BufferAlloc reads BufferNum and BufferValidate reads the
			// controller, both assigned just above.
			Setup();
		}
		
		/// <summary>
		/// 終了デストラクタです。
		/// </summary>
		~GrabberThreadFVC05()
		{
			// The finalizer runs the same cleanup as an explicit Dispose, including BufferFree,
			// which throws while IsBusy is true.
			Dispose();
		}

		/// <summary>
		/// Casting a null Controller yields null, which is why Dispose and BufferValidate test the
		/// result before using it.
		/// </summary>
		public virtual CFviVideoFVC05 GetController()
		{
			return (CFviVideoFVC05)Controller;
		}

		#endregion

		#region 変数

		/// <summary>
		/// チャネル数を取得します。
		/// </summary>
		[XmlIgnore]
		public override int Channels
		{
			get {return CHANNEL_MAX;}
		}

		#endregion 

		#region 準備
		
		/// <summary>
		/// 準備処理を実行します。
		/// </summary>
		protected override void Setup()
		{
			// Returns early once IsSetuped is true, so a repeated Setup keeps the existing buffers
			// instead of reallocating them.
			if (IsSetuped)
				return;

			base.Setup();

			// BufferAlloc replaces any existing images. BufferValidate then resizes them only if
			// the controller is already open.
			BufferAlloc(BufferNum);
			BufferValidate();
		}
		
		/// <summary>
		/// 後片付け処理を実行します。
		/// </summary>
		public override void Dispose()
		{
			// コントローラ
			if (GetController() != null)
				if (GetController().IsOpen())
					GetController().Close();

			// The buffers are freed after the base cleanup. BufferFree throws ACCESS_DENIED if
			// IsBusy is still true at this point.
			base.Dispose();

			// バッファ削除
			BufferFree();
		}

		/// <summary>
		/// バッファ群を指定個数分生成します。
		/// </summary>
		protected virtual void BufferAlloc(int buffer_num)
		{
			// Freeing first makes a second call replace the buffers rather than append to them.
			// For buffer_num 3 the list ends with exactly three new images.
			BufferFree();
			for (int i = 0; i < buffer_num; i++)
			{
				Images.Add(new CFviImage());
			}
		}
		
		/// <summary>
		/// バッファ群を検証します。
		/// </summary>
		protected virtual void BufferValidate()
		{
			// This is skipped when the controller is null or not open. Images allocated then keep
			// their initial size until Validate is called.
			if (GetController() != null)
				if (GetController().IsOpen())
					foreach (CFviImage image in Images)
						GetController().ChangeImageSize(image);
		}

		/// <summary>
		/// バッファ群を全削除します。
		/// </summary>
		protected virtual void BufferFree()
		{
			// Throws ACCESS_DENIED while IsBusy, rather than disposing images that the grab loop
			// may still be using.
			if (IsBusy)
				throw new CFviException(CFviErrorCode.ACCESS_DENIED, MethodInfo.GetCurrentMethod().Name);

			for (int i = 0; i < Images.Count; i++)
			{
				// バッファメモリ参照
				if (Images[i] != null)
					Images[i].Dispose();
				// Each slot is disposed and nulled before Clear empties the list. A slot that is
				// already null is skipped by the Dispose check.
				Images[i] = null;
			}
			Images.Clear();
		}
		
		#endregion
		
		#region インターフェイス
		
		#region IGrabImageSync

		void IGrabImageSync.Grab(CFviImage image)
		{
			GetController().GrabImageSync(image);
		}

		#endregion

		#region IGrabImageASync

		void IGrabImageASync.Lock(CFviImage image)
		{
			// Lock and Unlock change the target only while the controller reports STATUS_READY, so
			// the buffer cannot be swapped during a grab.
			if (GetController().GrabStatus != CFviVideo.STATUS_READY)
				throw new CFviException(CFviErrorCode.VIDEO_OPERATION_BADSTATE, MethodInfo.GetCurrentMethod().Name);
			GrabImageASync_Buffer = image;
		}
		
		void IGrabImageASync.Unlock()
		{
			if (GetController().GrabStatus != CFviVideo.STATUS_READY)
				throw new CFviException(CFviErrorCode.VIDEO_OPERATION_BADSTATE, MethodInfo.GetCurrentMethod().Name);
			GrabImageASync_Buffer = null;
		}
		
		void IGrabImageASync.Start()
		{
			// Passes whatever Lock stored. If Lock was never called, or Unlock has run since, the
			// controller receives null.
			GetController().GrabImageASync(GrabImageASync_Buffer);
		}
		
		void IGrabImageASync.Abort()
		{
			GetController().AbortCapture();
		}
		
		void IGrabImageASync.Wait()
		{
			GetController().GrabWait();
		}

		#endregion 

		#region IContinuousGrab

		void IContinuousGrab.Lock(IEnumerable<CFviImage> images)
		{
			// The images are copied into a new list, and MemoryLock receives that list's count.
			// For example, locking four images calls MemoryLock(4).
			GetController().ContinuousGrab.Gray0Images = new List<CFviImage>(images);
			uint images_num = (uint)GetController().ContinuousGrab.Gray0Images.Count;
			GetController().ContinuousGrab.MemoryLock(images_num);
		}

		void IContinuousGrab.Unlock()
		{
			// The memory is unlocked first. Clearing Gray0Images afterwards is what makes a later
			// Start throw.
			GetController().ContinuousGrab.MemoryUnlock();
			GetController().ContinuousGrab.Gray0Images = null;
		}

		void IContinuousGrab.Start(int num)
		{
			// A null Gray0Images means Lock was not called or Unlock has already run.
			if (GetController().ContinuousGrab.Gray0Images == null)
				throw new CFviException(CFviErrorCode.VIDEO_CONTINUOUS_GRAB_BADSTATE, MethodInfo.GetCurrentMethod().Name);
			// A negative num requests one frame per locked image. For example, num = -1 with four
			// locked images grabs 4.
			if (num < 0)
				num = GetController().ContinuousGrab.Gray0Images.Count;
			GetController().ContinuousGrab.GrabASync((uint)num);
		}

		void IContinuousGrab.Stop()
		{
			GetController().ContinuousGrab.StopCapture();
		}
		
		void IContinuousGrab.Abort()
		{
			GetController().ContinuousGrab.AbortCapture();
		}
		
		void IContinuousGrab.Wait()
		{
			GetController().ContinuousGrab.GrabWait();
		}

		#endregion 
		
		#endregion

		#region 状態
		
		/// <summary>
		/// 状態を検証します。
		/// </summary>
		public override void Validate()
		{
			// Unlike BufferValidate, this does not check whether the controller is null or open
			// before resizing the buffers.
			CFviVideoFVC05 controller = GetController();
			foreach (CFviImage image in Images)
			{
				controller.ChangeImageSize(image);
			}
		}

		/// <summary>
		/// 状態を検証します。
		/// </summary>
		public override void Validate(CFviImage image)
		{
			CFviVideoFVC05 controller = GetController();
			controller.ChangeImageSize(image);
		}

		/// <summary>
		/// 状態を検証します。
		/// </summary>
		public override void Validate(IEnumerable<CFviImage> images)
		{
			CFviVideoFVC05 controller = GetController();
			foreach (CFviImage image in images)
			{
				controller.ChangeImageSize(image);
			}
		}

		/// <summary>
		/// グラブ処理中であるあるかどうかを取得します。
		/// </summary>
		public override bool IsGrabbing
		{
			// Any status other than STATUS_READY counts as grabbing.
			get {return GetController().GrabStatus != CFviVideo.STATUS_READY;}
		}

		/// <summary>
		/// 個別コマンドを送信します。
		/// </summary>
		public override object SendCommand(string command)
		{
			// コラボレータチェック
			if (Controller == null)
				throw new CFviException(CFviErrorCode.VIDEO_BADOPERATION, MethodInfo.GetCurrentMethod().Name);
			// コマンド解釈
			string[] splits = command.Split(new char[] { '=' }, 2);
			// The command is split at the first '=' only. "Binarize=10,200" gives option
			// "Binarize" and args {"10","200"}.
			string option = splits[0];
			// A command without an '=' has a single element in splits and gets no arguments.
			string[] args = (splits.Length > 1) ? splits[1].Split(new char[] { ',' }) : new string[0];
			// Each setter case returns the value it assigned. Too few args throws
			// IndexOutOfRangeException, and a non-numeric arg throws FormatException.
			switch (option)
			{
				case "Binarize":
					return GetController().Binarize = new CFviVideoBinarize(uint.Parse(args[0]), uint.Parse(args[1]));
				case "BinarizeCH0":
					return GetController().BinarizeCH0 = new CFviVideoBinarize(uint.Parse(args[0]), uint.Parse(args[1]));
				case "BinarizeCH1":
					return GetController().BinarizeCH1 = new CFviVideoBinarize(uint.Parse(args[0]), uint.Parse(args[1]));
				case "VideoOffset":
					return GetController().VideoOffset = int.Parse(args[0]);
				case "VideoOffsetCH0":
					return GetController().VideoOffsetCH0 = int.Parse(args[0]);
				case "VideoOffsetCH1":
					return GetController().VideoOffsetCH1 = int.Parse(args[0]);
				case "ExposureTime":
					return GetController().ExposureTime = uint.Parse(args[0]);
				case "Trigger":
					return GetController().Trigger = uint.Parse(args[0]);
				case "SimGrab":
					return GetController().SimGrab = uint.Parse(args[0]);
				case "InputChannel":
					return GetController().InputChannel = uint.Parse(args[0]);
				case "FBufConfigNum":
					return GetController().FBufConfigNum = new CFviFBufConfigNum(uint.Parse(args[0]), uint.Parse(args[1]));
				case "ShutterPrecision":
					return GetController().ShutterPrecision = uint.Parse(args[0]);
				case "TrgSharingMode":
					return GetController().TrgSharingMode = uint.Parse(args[0]);
				case "LateDMA":
					return GetController().LateDMA = uint.Parse(args[0]);
				case "FieldDetection":
					return GetController().FieldDetection = uint.Parse(args[0]);
				case "ForcedTrigger":
					// ForcedTrigger ignores any arguments and returns null.
					GetController().ForcedTrigger();
					return null;
				case "IsFBufConfigNum":
					// This case only queries the controller with the given pair and returns the
					// result, without assigning anything.
					return GetController().IsFBufConfigNum(new CFviFBufConfigNum(uint.Parse(args[0]), uint.Parse(args[1])));
			}
			// Reached for any unknown option, including an empty command string.
			throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, MethodInfo.GetCurrentMethod().Name);
		}

		#endregion

		#region 実行

		/// <summary>
		/// グラブ スレッドを起動します。
		/// </summary>
		public override void Start()
		{
			base.Start();
		}

		/// <summary>
		/// グラブ スレッドを停止します。
		/// </summary>
		public override void Stop()
		{
			base.Stop();
		}

		/// <summary>
		/// グラブ スレッドを中止します。
		/// </summary>
		public override void Abort()
		{
			base.Abort();
		}

		/// <summary>
		/// グラブ起動処理を実行します。
		/// </summary>
		protected override void GrabFunction()
		{
			// When an abort has been ordered, the method returns without grabbing or advancing
			// ThreadLoopCount.
			if (ThreadOrder == ThreadOrder.Abort)
				return;

			if (ThreadStatus == ThreadStatus.Stand)
			{
				// The first pass after standing moves the status to Busy.
				ThreadStatus = ThreadStatus.Busy;
			}

			// グラブ処理
			try
			{
				// Buffers are reused in rotation. With BufferNum 3, loop counts 0,1,2,3 write
				// Images[0],[1],[2],[0], so an image passed to listeners is overwritten BufferNum
				// passes later.
				int index = ThreadLoopCount % BufferNum;
				CFviImage outImage = Images[index];
				GetController().GrabImageSync(outImage);

				// イベント通知
				if (ThreadOrder == ThreadOrder.Abort)
					return;
				// These returns drop the grabbed image without an event and also skip the
				// ThreadLoopCount increment below.
				if (ThreadOrder == ThreadOrder.Stop)
					return;
				GrabberEventArgs e = new GrabberEventArgs(DateTime.Now, outImage);
				DoEvent(this, e);
			}
			catch (Exception ex)
			{
				// A grab failure is reported to listeners as an event instead of propagating. The
				// 10 ms sleep keeps a repeating failure from spinning the loop.
				GrabberEventArgs e = new GrabberEventArgs(DateTime.Now, ex);
				DoEvent(this, e);
				SafeSleep(10);
			}

			// ループ制御
			ThreadLoopCount++;
			// A ThreadLoopMax of zero or less means no limit. With a ThreadLoopMax of 5, the fifth
			// completed pass orders Stop, unless an Abort is already set.
			if (0 < ThreadLoopMax && ThreadLoopMax <= ThreadLoopCount)
				if (ThreadOrder != ThreadOrder.Abort)
					ThreadOrder = ThreadOrder.Stop;
			// If the increment wraps past int.MaxValue, the count is reset to 0 so the buffer
			// index stays non-negative.
			if (ThreadLoopCount < 0)
				ThreadLoopCount = 0;
		}

		#endregion
	}
}
