// Stands in for Windows DirectShow, its capture filters and a camera: the filter graph manager
// (IGraphBuilder, IMediaControl) that holds the filters, connects their pins and runs them.
using System;
using System.Collections.Generic;

namespace FVIL.DS.StandIn
{
	/// <summary>
	/// Holds the added filters in the order they were added and connects two pins directly by the
	/// first format both sides agree on. A state change goes to each filter in turn and stops at
	/// the first failing code. Filter removal, rendering and most other graph-manager calls return
	/// E_NOTIMPL.
	/// </summary>
	internal class FilterGraph : IGraphBuilder, IMediaControl
	{
		readonly List<BaseFilter> m_Filters = new List<BaseFilter>();
		readonly object m_Lock = new object();
		FILTER_STATE m_State = FILTER_STATE.Stopped;

		public int AddFilter(IBaseFilter pFilter, string pName)
		{
			BaseFilter filter = pFilter as BaseFilter;
			if (filter == null) return DirectShow.E_INVALIDARG;
			lock (m_Lock)
			{
				// A filter joins one graph once.
				if (m_Filters.Contains(filter)) return DirectShow.E_INVALIDARG;
				m_Filters.Add(filter);
			}
			return filter.JoinFilterGraph(this, pName);
		}

		public int EnumFilters(ref IEnumFilters ppEnum)
		{
			lock (m_Lock) ppEnum = new FilterEnum(m_Filters.ToArray());
			return DirectShow.S_OK;
		}

		public int Connect(IPin ppinOut, IPin ppinIn)
		{
			// Pins are joined only directly, unlike DirectShow's Connect, which may insert
			// intermediate filters to find a common format.
			Pin output = ppinOut as Pin, input = ppinIn as Pin;
			if (output == null || input == null) return DirectShow.E_INVALIDARG;
			return Pin.Connect(output, input);
		}

		// IMediaControl: the graph's state goes to every filter, sinks first when starting and
		// the source first when stopping.
		public int Run() { return SetState(FILTER_STATE.Running); }
		public int Pause() { return SetState(FILTER_STATE.Paused); }
		public int Stop() { return SetState(FILTER_STATE.Stopped); }

		/// <summary>
		/// The timeout is ignored and the last state set is returned at once.
		/// </summary>
		public int GetState(int msTimeout, ref int pfs)
		{
			pfs = (int)m_State;
			return DirectShow.S_OK;
		}

		int SetState(FILTER_STATE state)
		{
			lock (m_Lock)
			{
				List<BaseFilter> order = new List<BaseFilter>(m_Filters);
				if (state != FILTER_STATE.Stopped) order.Reverse();
				foreach (IBaseFilter filter in order)
				{
					int hr = state == FILTER_STATE.Running ? filter.Run(0) : state == FILTER_STATE.Paused ? filter.Pause() : filter.Stop();
					if (hr < 0) return hr;
				}
				m_State = state;
			}
			return DirectShow.S_OK;
		}

		public int RemoveFilter(IBaseFilter pFilter) { return DirectShow.E_NOTIMPL; }
		public int FindFilterByName(string pName, out IBaseFilter ppFilter) { ppFilter = null; return DirectShow.E_NOTIMPL; }
		public int ConnectDirect(IPin ppinOut, IPin ppinIn, AM_MEDIA_TYPE pmt) { return DirectShow.E_NOTIMPL; }
		public int Reconnect(IPin ppin) { return DirectShow.E_NOTIMPL; }
		public int Disconnect(IPin ppin) { return DirectShow.E_NOTIMPL; }
		public int SetDefaultSyncSource() { return DirectShow.E_NOTIMPL; }
		public int Render(IPin ppinOut) { return DirectShow.E_NOTIMPL; }
		public int RenderFile(string lpcwstrFile, string lpcwstrPlayList) { return DirectShow.E_NOTIMPL; }
		public int AddSourceFilter(string lpcwstrFileName, string lpcwstrFilterName, out IBaseFilter ppFilter) { ppFilter = null; return DirectShow.E_NOTIMPL; }
		public int SetLogFile(IntPtr hFile) { return DirectShow.E_NOTIMPL; }
		public int Abort() { return DirectShow.E_NOTIMPL; }
		public int ShouldOperationContinue() { return DirectShow.E_NOTIMPL; }
		int IMediaControl.RenderFile(string strFilename) { return DirectShow.E_NOTIMPL; }
		int IMediaControl.AddSourceFilter(string strFilename, out object ppUnk) { ppUnk = null; return DirectShow.E_NOTIMPL; }
		public int get_FilterCollection(out object ppUnk) { ppUnk = null; return DirectShow.E_NOTIMPL; }
		public int get_RegFilterCollection(out object ppUnk) { ppUnk = null; return DirectShow.E_NOTIMPL; }
		public int StopWhenReady() { return DirectShow.E_NOTIMPL; }
	}

	/// <summary>Enumerates the graph's filters in the order they were added.</summary>
	internal class FilterEnum : IEnumFilters
	{
		readonly IBaseFilter[] m_Items;
		int m_Next;

		internal FilterEnum(IBaseFilter[] items) { m_Items = items; }

		public int Next(int cFilters, ref IBaseFilter ppFilter, ref int pcFetched)
		{
			if (m_Next >= m_Items.Length)
			{
				ppFilter = null;
				pcFetched = 0;
				return DirectShow.S_FALSE;
			}
			ppFilter = m_Items[m_Next++];
			pcFetched = 1;
			return DirectShow.S_OK;
		}

		public int Reset() { m_Next = 0; return DirectShow.S_OK; }
		public int Skip(int cFilters) { return DirectShow.E_NOTIMPL; }
		public int Clone(out IEnumFilters ppEnum) { ppEnum = null; return DirectShow.E_NOTIMPL; }
	}
}
