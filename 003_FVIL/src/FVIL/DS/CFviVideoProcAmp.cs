/*
 * Reads and writes one video setting through the IAMVideoProcAmp COM interface of a filter in a
 * DirectShow graph. Setting Graph looks up that interface once and caches it: it walks the graph's
 * filters and takes the first that implements it. Every later get or set goes through the cached
 * interface for the setting selected in Property. Each accessor checks the returned HRESULT and
 * throws CFviExceptionDS on any nonzero value. Value and IsManual are built from paired Get and
 * Set calls, so changing one keeps the other.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace FVIL.DS
{
	/// <summary>
	/// VideoProcAmp
	/// </summary>
	/// <remarks>論理的に、異なるインスタンスを用いる（インタフェースは最初に参照したものを利用）</remarks>
	public class CFviVideoProcAmp
	{
		public CFviVideoProcAmp()
		{
		}

		/// <summary>
		/// Assigning through the Graph property here also fetches the interface.
		/// </summary>
		public CFviVideoProcAmp(CFviGraph graph)
		{
			Graph = graph;
		}

		public CFviVideoProcAmp(CFviGraph graph, VideoProcAmpProperty property)
		{
			Graph = graph;
			Property = property;
		}


		#region Fields

		private CFviGraph m_Graph;
		private VideoProcAmpProperty m_Property;
		/// <summary>
		/// Null when no graph is set or when no filter in the graph implements IAMVideoProcAmp.
		/// </summary>
		private IAMVideoProcAmp m_Interface;

		#endregion

		#region Properties

		/// <summary>
		/// 取得または設定。改良者が切り替えるフィルタグラフ
		/// </summary>
		/// <remarks>
		/// 改良者が変更されると、Interface の取得も実施する </remarks>
		[XmlIgnore]
		[Browsable(true)]
		public virtual CFviGraph Graph
		{
			get
			{
				return this.m_Graph;
			}
			set
			{
				this.m_Graph = value;
				// Reassigning the graph, including to null, replaces the cached interface.
				this.m_Interface = GetInterface(value);
			}
		}

		/// <summary>
		/// 取得または設定。現在改良する VideoProcAmp のプロパティ
		/// </summary>
		[XmlIgnore]
		[Browsable(true)]
		public virtual VideoProcAmpProperty Property
		{
			get
			{
				return this.m_Property;
			}
			set
			{
				this.m_Property = value;
			}
		}

		/// <summary>
		/// 取得または設定。インタフェースへの参照
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		internal virtual IAMVideoProcAmp Interface
		{
			get
			{
				return this.m_Interface;
			}
			set
			{
				this.m_Interface = value;
			}
		}

		/// <summary>
		/// 取得または設定。Property プロパティが実装する値
		/// </summary>
		[Browsable(true)]
		[XmlIgnore]
		public virtual int Value
		{
			get
			{
				int val = 0;
				int flag = 0;
				// Any nonzero HRESULT throws, so only a result of zero counts as success.
				int hr = Interface.Get(Property, ref val, ref flag);
				if (hr != 0) throw new CFviExceptionDS((HRESULT)hr);
				return val;
			}
			set
			{
				int val = 0;
				int flag = 0;
				// Reads the current flag first so the Set below changes only the value and keeps
				// the stored bits; for example, with flag 0x02 stored, setting 50 sends (50,
				// 0x02).
				int hr = Interface.Get(Property, ref val, ref flag);
				if (hr != 0) throw new CFviExceptionDS((HRESULT)hr);

				hr = Interface.Set(Property, value, flag);
				if (hr != 0) throw new CFviExceptionDS((HRESULT)hr);
			}
		}

		/// <summary>
		/// 取得または設定。
		/// Property プロパティが実装するフラグが、VideoProc_Flags.Manual であれば、true
		/// </summary>
		[Browsable(true)]
		[XmlIgnore]
		public virtual bool IsManual
		{
			get
			{
				int val = 0;
				int flag = 0;
				int hr = Interface.Get(Property, ref val, ref flag);
				if (hr != 0) throw new CFviExceptionDS((HRESULT)hr);
				// Tests only the manual bit: a flag of 0x12 gives true, and 0x01 gives false.
				return (flag & FlagManual) == FlagManual;
			}
			set
			{
				// Reads the current value so that only the flag changes; the relative bit is
				// dropped because the flag is rebuilt from the auto or manual bit alone.
				var val = Value;
				var flag = value ? FlagManual : FlagAuto;

				int hr = Interface.Set(Property, val, flag);
				if (hr != 0) throw new CFviExceptionDS((HRESULT)hr);
			}
		}

		/// <summary>
		/// Property プロパティが実装する値とフラグを取得。
		/// </summary>
		/// <param name="val">属性値</param>
		/// <param name="flag">フラグ</param>
		public virtual void GetValue(ref int val, ref int flag)
		{
			int hr = Interface.Get(Property, ref val, ref flag);
			if (hr != 0) throw new CFviExceptionDS((HRESULT)hr);
		}

		/// <summary>
		/// Property プロパティが実装する値とフラグを設定。
		/// </summary>
		/// <param name="val">属性値</param>
		/// <param name="flag">フラグ</param>
		public virtual void SetValue(int val, int flag)
		{
			int hr = Interface.Set(Property, val, flag);
			if (hr != 0) throw new CFviExceptionDS((HRESULT)hr);
		}

		/// <summary>
		/// Property プロパティが実装する値とフラグを設定。
		/// </summary>
		/// <param name="val">属性値</param>
		/// <param name="is_manual">属性がマニュアルかどうか</param>
		/// <param name="is_relative">属性が相対値かどうか</param>
		public virtual void SetValue(int val, bool is_manual, bool is_relative)
		{
			// Example: is_manual and is_relative both true give 0x02 | 0x10 = 0x12; both false
			// give 0x01.
			var manual = is_manual ? FlagManual : FlagAuto;
			var relative = is_relative ? FlagRelative : 0;
			var flag = manual | relative;

			int hr = Interface.Set(Property, val, flag);
			if (hr != 0) throw new CFviExceptionDS((HRESULT)hr);
		}

		/// <summary>
		/// 取得。Property プロパティが実装する「最小値」
		/// </summary>
		[Browsable(true)]
		[XmlIgnore]
		public virtual int Min
		{
			get
			{
				int min = 0;
				int max = 0;
				int step = 0;
				int def = 0;
				int flag = 0;
				// Min, Max, Step and Default each make their own GetRange call and return one of
				// its outputs, whereas GetRange below returns all five at once.
				int hr = Interface.GetRange(Property, ref min, ref max, ref step, ref def, ref flag);
				if (hr != 0) throw new CFviExceptionDS((HRESULT)hr);
				return min;
			}
		}

		/// <summary>
		/// 取得。Property プロパティが実装する「最大値」
		/// </summary>
		[Browsable(true)]
		[XmlIgnore]
		public virtual int Max
		{
			get
			{
				int min = 0;
				int max = 0;
				int step = 0;
				int def = 0;
				int flag = 0;
				int hr = Interface.GetRange(Property, ref min, ref max, ref step, ref def, ref flag);
				if (hr != 0) throw new CFviExceptionDS((HRESULT)hr);
				return max;
			}
		}

		/// <summary>
		/// 取得。Property プロパティが実装する「間隔」
		/// </summary>
		[Browsable(true)]
		[XmlIgnore]
		public virtual int Step
		{
			get
			{
				int min = 0;
				int max = 0;
				int step = 0;
				int def = 0;
				int flag = 0;
				int hr = Interface.GetRange(Property, ref min, ref max, ref step, ref def, ref flag);
				if (hr != 0) throw new CFviExceptionDS((HRESULT)hr);
				return step;
			}
		}

		/// <summary>
		/// 取得。Property プロパティが実装する「既定値」
		/// </summary>
		[Browsable(true)]
		[XmlIgnore]
		public virtual int Default
		{
			get
			{
				int min = 0;
				int max = 0;
				int step = 0;
				int def = 0;
				int flag = 0;
				int hr = Interface.GetRange(Property, ref min, ref max, ref step, ref def, ref flag);
				if (hr != 0) throw new CFviExceptionDS((HRESULT)hr);
				return def;
			}
		}

		/// <summary>
		/// Property プロパティが実装する値の範囲を取得。
		/// </summary>
		/// <param name="min">最小値</param>
		/// <param name="max">最大値</param>
		/// <param name="step">間隔</param>
		/// <param name="def">既定値</param>
		/// <param name="flag">フラグ</param>
		public virtual void GetRange(ref int min, ref int max, ref int step, ref int def, ref int flag)
		{
			int hr = Interface.GetRange(Property, ref min, ref max, ref step, ref def, ref flag);
			if (hr != 0) throw new CFviExceptionDS((HRESULT)hr);
		}

		#endregion

		#region Constants

		/// <summary>
		/// Bit values combined by SetValue and IsManual's setter, and tested by IsManual's getter.
		/// </summary>
		private const int FlagAuto = 0x01;
		private const int FlagManual = 0x02;
		private const int FlagRelative = 0x10;

		#endregion

		#region Methods

		/// <summary>
		/// VideoProcAmp をサポートしているかどうか
		/// </summary>
		/// <param name="graph"></param>
		/// <returns></returns>
		public static bool IsSupported(CFviGraph graph)
		{
			// Runs the same filter walk as the Graph setter without caching the result.
			return GetInterface(graph) != null;
		}

		/// <summary>
		/// フィルタグラフから VideoProcAmp のインタフェフェースを取得
		/// </summary>
		/// <param name="graph"></param>
		/// <returns></returns>
		internal static IAMVideoProcAmp GetInterface(CFviGraph graph)
		{
			if (graph == null) return null;
			if (graph.GraphBuilder == null) return null;

			IEnumFilters ef = null;
			graph.GraphBuilder.EnumFilters(ref ef);
			if (ef == null) return null;

			while (true)
			{
				IBaseFilter bf = null;
				int fetched = 0;
				// Fetches one filter at a time; any nonzero result, including the end-of-list
				// code, ends the walk.
				int hr = ef.Next(1, ref bf, ref fetched);
				if (hr != 0) break;

				// For COM objects this type test queries the filter for the interface, so the
				// first supporting filter in enumeration order wins.
				if (bf is IAMVideoProcAmp)
				{
					return (IAMVideoProcAmp)bf;
				}
			}

			// Reached when no filter in the graph supports the interface.
			return null;
		}
		#endregion

	}
}
