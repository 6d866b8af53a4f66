/*
 * Wraps one DirectShow filter graph, created through COM from a fixed class identifier, and drives
 * it through IMediaControl. Run, Stop and Pause change the graph's state and keep two flags:
 * IsBusy is set only once the graph is confirmed running, and IsPause makes GetState report Paused
 * without querying the graph. Callers must call Create before Run; Run throws if no graph exists,
 * while Stop, Pause and Wait simply do nothing. Wait blocks on an auto-reset event that Run clears
 * on a fresh start. CopyImage draws a 24-bit bitmap buffer into a CFviImage through GDI.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Threading;
using FVIL.Data;

namespace FVIL.DS
{
	/// <summary>
	/// DirectShow のフィルタグラフの生成と制御を行います。
	/// </summary>
	public class CFviGraph : IDisposable
	{
		public CFviGraph ()
		{
		}

		public virtual void Dispose ()
		{
			Release ();
		}

		private IGraphBuilder m_GraphBuilder;

		[Browsable (false)]
		[XmlIgnore]
		internal virtual IGraphBuilder GraphBuilder
		{
			get { return m_GraphBuilder; }

			set { m_GraphBuilder = value; }
		}

		/// <summary>
		/// 取り込む画像の枚数を設定/取得します。
		/// </summary>
		[Browsable (true)]
		[XmlIgnore]
		public virtual int FrameTotal
		{
			get { return m_FrameTotal; }
			set
			{
				if (value < 0)
				{
					// Zero is allowed and only negative counts are rejected.
					throw new CFviExceptionDS (HRESULT.E_INVALIDARG);
				}
				m_FrameTotal = value;
			}
		}

		private int m_FrameTotal = 0;

		/// <summary>
		/// グラフの操作待ちのタイムアウト時間（ミリ秒）を設定/取得します。
		/// </summary>
		[Browsable (true)]
		[XmlIgnore]
		public virtual int Timeout
		{
			get { return m_Timeout; }
			set
			{
				if (value < -1)
				{
					// Minus one is accepted and passed as-is to the state waits in Run and Stop.
					// Release replaces any negative value with 0.
					throw new CFviExceptionDS (HRESULT.E_INVALIDARG);
				}
				m_Timeout = value;
			}
		}

		private int m_Timeout = 1000;

		/// <summary>
		/// 画像の取込が可能であるかを取得します。
		/// </summary>
		[Browsable (true)]
		[XmlIgnore]
		[ReadOnly (true)]
		public virtual bool IsBusy
		{
			get { return m_IsBusy; }
			protected set { m_IsBusy = value; }
		}

		private bool m_IsBusy = false;

		/// <summary>
		/// フィルタグラフを構築しているかどうかを判定します。
		/// </summary>
		[Browsable (true)]
		[XmlIgnore]
		public virtual bool IsCreated
		{
			get { return !(GraphBuilder == null); }
		}

		/// <summary>
		/// Auto-reset means each signal releases a single WaitOne call and then clears itself.
		/// </summary>
		[NonSerialized]
		private EventWaitHandle m_WaitHandle = new EventWaitHandle (false, EventResetMode.AutoReset);

		[Browsable (false)]
		[XmlIgnore]
		[ReadOnly (true)]
		protected virtual EventWaitHandle WaitHandle
		{
			get { return m_WaitHandle; }
			set { m_WaitHandle = value; }
		}

		/// <summary>
		/// DirectShow のフィルタグラフを作成します。
		/// </summary>
		public virtual void Create ()
		{
			try
			{
				// Any previous graph is stopped and freed first, so calling Create again replaces
				// the graph instead of holding two.
				Release ();

				GraphBuilder = (IGraphBuilder)Function.CoCreateInstance ("{E436EBB3-524F-11CE-9F53-0020AF0BA770}");
			}
			catch (Exception e)
			{
				throw new CFviExceptionDS (e, "clsid={0}", new object [] { "{E436EBB3-524F-11CE-9F53-0020AF0BA770}" });
			}
		}

		/// <summary>
		/// フィルタグラフを開放します。
		/// </summary>
		public virtual void Release ()
		{
			if (GraphBuilder != null)
			{
				try
				{
					// A zero timeout only polls the current state. Because of the IsPause flag, a
					// paused graph reports Paused here and is therefore stopped.
					if (GetState (0) != FILTER_STATE.Stopped)
					{
						((IMediaControl)GraphBuilder).Stop ();
					}

					// A negative Timeout becomes 0, so teardown never waits indefinitely. With
					// Timeout at -1, this call waits 0 ms.
					int timeout = (Timeout < 0) ? 0 : Timeout;
					GetState (timeout);
				}
				catch (Exception)
				{
				}

				// Exceptions from the stop attempt are swallowed, so the flags are always cleared
				// and the COM object is always released.
				IsBusy = false;
				IsPause = false;

				Function.ReleaseInstance (GraphBuilder);
				GraphBuilder = null;
			}
		}

		/// <summary>
		/// グラフを実行し、サンプルの取込を開始します。
		/// </summary>
		public virtual void Run ()
		{
			if (GraphBuilder == null)
			{
				throw new CFviExceptionDS (HRESULT.E_FAIL);
			}

			try
			{
				// Calling Run while IsBusy is set only clears the pause flag, without calling into
				// the graph.
				if (!IsBusy)
				{
					// When resuming from Pause, the event keeps any signal it already has. On a
					// fresh start it is cleared, so a signal left from an earlier run cannot
					// satisfy Wait.
					if (!IsPause)
					{
						WaitHandle.Reset ();
					}
					// フィルタグラフの実行
					((IMediaControl)GraphBuilder).Run ();
					// The flag must be cleared before GetState. Otherwise GetState would return
					// Paused from the flag without asking the graph, and the Running check would
					// fail.
					IsPause = false;

					FILTER_STATE fs = GetState (Timeout);
					if (fs != FILTER_STATE.Running)
					{
						throw new CFviExceptionDS (HRESULT.VFW_E_TIMEOUT);
					}
					IsBusy = true;
				}
				IsPause = false;
			}
			catch (CFviExceptionDS e)
			{
				// GetState throws for any nonzero HRESULT, including the state-intermediate code
				// returned while a transition is still in progress. That case is swallowed, so the
				// call returns normally but IsBusy stays false.
				if (e.ComError != HRESULT.VFW_S_STATE_INTERMEDIATE)
				{
					throw new CFviExceptionDS (e);
				}
			}
			catch (Exception e)
			{
				throw new CFviExceptionDS (e);
			}
		}

		/// <summary>
		/// グラフの実行を終了し、サンプルの取込を停止します。
		/// </summary>
		public virtual void Stop ()
		{
			if (GraphBuilder == null)
			{
				// Stopping without a graph is a silent no-op, unlike Run, which throws.
				return;
			}

			try
			{
				// フィルタグラフの実行中止
				((IMediaControl)GraphBuilder).Stop ();
				// The flag is cleared before waiting, so GetState queries the real graph state
				// instead of returning Paused.
				IsPause = false;
				// フィルタグラフの状態を待つ
				FILTER_STATE fs = GetState (Timeout);
				if (fs != FILTER_STATE.Stopped)
				{
					throw new CFviExceptionDS (HRESULT.VFW_E_TIMEOUT);
				}
				IsBusy = false;
				IsPause = false;
			}
			catch (CFviExceptionDS e)
			{
				if (e.ComError != HRESULT.VFW_S_STATE_INTERMEDIATE)
				{
					throw new CFviExceptionDS (e);
				}
			}
			catch (Exception e)
			{
				throw new CFviExceptionDS (e);
			}
		}

		/// <summary>
		/// グラフの実行を一時止めてサンプルの取込を待機させます。
		/// </summary>
		public virtual void Pause ()
		{
			if (GraphBuilder == null)
			{
				return;
			}

			try
			{
				// フィルタグラフの一時停止
				((IMediaControl)GraphBuilder).Pause ();
				IsBusy = false;
				// No state wait is done here. From now on, GetState reports Paused from this flag
				// until Run, Stop or Release clears it.
				IsPause = true;
			}
			catch (Exception e)
			{
				throw new CFviExceptionDS (e);
			}
		}

		private bool IsPause = false;

		/// <summary>
		/// フィルタグラフの状態を取得します。
		/// </summary>
		/// <param name="timeout">最大待機時間（ミリ秒）。</param>
		/// <returns>フィルタの状態。</returns>
		public virtual FILTER_STATE GetState (int timeout)
		{
			if (GraphBuilder == null)
			{
				throw new CFviExceptionDS (HRESULT.E_FAIL);
			}

			if (IsPause)
			{
				return FILTER_STATE.Paused;
			}

			// フィルタグラフの状態を待つ
			int filter_state = 0;
			// On a nonzero return, the HRESULT is reinterpreted through uint to map onto the
			// HRESULT enum. Success codes other than zero are thrown too.
			int hr = ((IMediaControl)GraphBuilder).GetState (timeout, ref filter_state);
			if (hr != 0)
			{
				throw new CFviExceptionDS ((HRESULT)(uint)hr);
			}

			return (FILTER_STATE)filter_state;
		}

		/// <summary>
		/// サンプルの取込完了を指定時間待機します。
		/// </summary>
		/// <param name="timeout">最大待機時間（ミリ秒）。</param>
		/// <returns>タイムアウトすると false 。</returns>
		public virtual bool Wait (int timeout)
		{
			if (GraphBuilder == null)
			{
				return false;
			}

			// False means either no graph exists or the timeout expired. A successful wait
			// consumes the event's signal.
			if (!WaitHandle.WaitOne (timeout))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// ビットマップを指定した CFviImage にコピーします。
		/// </summary>
		internal void CopyImage (IntPtr pBuffer, int BufferLength, CFviImage dst)
		{
			using (GDI.CFviGdiImage src = new GDI.CFviGdiImage ())
			{
				src.Attach (dst);
				// The GDI wrapper is attached to dst, so drawing on its device context writes into
				// dst's pixels.
				IntPtr sdc = src.GetHdc ();
				Size size = new Size (src.HorzSize, src.VertSize);

				uint uiOption = 0;
				uint dwRop = Win32.SRCCOPY;
				BITMAPINFO bmpinfo = new BITMAPINFO (1);
				// 40 is the size of BITMAPINFOHEADER. A positive height marks a bottom-up DIB. A
				// compression value of 0 means uncompressed RGB, whose 24-bit rows are padded to 4
				// bytes: 641 pixels take 1923 bytes, rounded up to 1924.
				bmpinfo.bmiHeader.biSize = 40;
				bmpinfo.bmiHeader.biWidth = dst.HorzSize;
				bmpinfo.bmiHeader.biHeight = dst.VertSize;
				bmpinfo.bmiHeader.biBitCount = 24;
				bmpinfo.bmiHeader.biSizeImage = (int)dst.MemSize;
				bmpinfo.bmiHeader.biCompression = 0;
				bmpinfo.bmiHeader.biPlanes = 1;
				bmpinfo.bmiHeader.biClrImportant = 0;
				bmpinfo.bmiHeader.biClrUsed = 0;
				bmpinfo.bmiHeader.biXPelsPerMeter = 0;
				bmpinfo.bmiHeader.biYPelsPerMeter = 0;
				bmpinfo.bmiColors [0] = new RGBQUAD (0, 0, 0);

				// The source and destination rectangles are the same size, so pixels are copied
				// one to one with no stretching.
				Win32.StretchDIBits (sdc,
					0, 0, size.Width, size.Height,
					0, 0, size.Width, size.Height,
					pBuffer, ref bmpinfo, uiOption, dwRop);

				// The device context is returned before detaching, so the wrapper no longer holds
				// it when it releases dst.
				src.ReleaseHdc ();
				src.Detach ();
			}

		}
	}
}
