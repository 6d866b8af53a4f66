/*
 * Controls one DirectShow IAMCameraControl setting on the first filter in a graph that exposes
 * that interface. Assigning Graph runs GetInterface, which enumerates the graph's filters and
 * caches the first match; Property chooses which setting every later call addresses. Value,
 * IsManual, Min, Max, Step, Default and the Get/Set methods query the interface on every access
 * and cache nothing. Any nonzero HRESULT becomes a CFviExceptionDS. Graph and Property must be set
 * before any of these members is used; while no interface was found, they fail with
 * NullReferenceException.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace FVIL.DS
{
    /// <summary>
    /// カメラ コントロール オブジェクト。
    /// </summary>
    public class CFviCameraControl
    {
        /// <summary>
        /// m_Interface is looked up only when Graph is assigned, so filters added to the graph
        /// afterwards are not seen until Graph is assigned again.
        /// </summary>
        private CFviGraph m_Graph;
        private CameraControlProperty m_Property;
        private IAMCameraControl m_Interface;

        /// <summary>
        /// Leaves Graph and Interface null; every value member then throws NullReferenceException
        /// until a graph is assigned.
        /// </summary>
        public CFviCameraControl()
        {
        }

        public CFviCameraControl(CFviGraph graph)
        {
            // Goes through the Graph setter rather than the field so that the interface lookup
            // runs.
            Graph = graph;
        }

        public CFviCameraControl(CFviGraph graph, CameraControlProperty property)
        {
            Graph = graph;
            Property = property;
        }

        /// <summary>
        /// グラフを参照します。
        /// </summary>
        [XmlIgnore(), Browsable(true)]
        public virtual CFviGraph Graph
        {
            get { return m_Graph; }
            set 
            { 
                // Assigning null, or a graph with no matching filter, clears the cached interface
                // along with the graph.
                m_Graph = value;
                m_Interface = GetInterface(value);
            }
        }

        /// <summary>
        /// プロパティを示します。
        /// </summary>
       [Browsable(true)]
        [XmlIgnore]
        public virtual CameraControlProperty Property
        {
            get { return m_Property; }
            set { m_Property = value; }
        }

        /// <summary>
        /// インターフェイスを示します。
        /// </summary>
        [XmlIgnore(), Browsable(false)]
        internal virtual IAMCameraControl Interface
        {
            // Setting Interface directly does not change Graph, so afterwards the two can refer to
            // different objects.
            get { return m_Interface; }
            set { m_Interface = value; }
        }

        /// <summary>
        /// 値を取得または設定します。
        /// </summary>
        [XmlIgnore(), Browsable(true)]
        public virtual int Value
        {
            get
            {
                // The flag that comes back is discarded here; only the value is returned.
                int val = 0, flag = 0;

                // Any nonzero return is treated as failure, including positive codes such as
                // S_FALSE (1).
                int dsrval = Interface.Get(Property, ref val, ref flag);
                if (dsrval != 0)
                {
                    throw new CFviExceptionDS((HRESULT)dsrval);
                }
                return val;
            }
            set 
            {
                // The current flag is read first so the write keeps the existing mode bits. A
                // control in Manual stays in Manual, and a failed read stops the setter before
                // anything is written.
                int val = 0, flag = 0;

                int dsrval = Interface.Get(Property, ref val, ref flag);
                if (dsrval != 0)
                {
                    throw new CFviExceptionDS((HRESULT)dsrval);
                }

                // The new value is written with the flag just read, so this setter makes two COM
                // calls.
                dsrval = Interface.Set(Property, value, flag);
                if (dsrval != 0)
                {
                    throw new CFviExceptionDS((HRESULT)dsrval);
                }
            }
        }

        /// <summary>
        /// マニュアルか否かを取得または設定します。
        /// </summary>
        [XmlIgnore(), Browsable(true)]
        public virtual bool IsManual
        {
            get
            {
                int val = 0, flag = 0;

                int dsrval = Interface.Get(Property, ref val, ref flag);
                if (dsrval != 0)
                {
                    throw new CFviExceptionDS((HRESULT)dsrval);
                }
                // Only the Manual bit is tested, so a flag of Manual|Relative also reports true.
                return (flag & (int)CameraControlFlags.Manual)
                    == (int)CameraControlFlags.Manual;
            }
            set
            {
                // Reading Value costs one Get call. The same value is then written back with only
                // Manual or Auto, so any other flag bits, such as Relative, are dropped.
                int val = Value,
                    flag = value ? (int)CameraControlFlags.Manual : (int)CameraControlFlags.Auto;

                int dsrval = Interface.Set(Property, val, flag);
                if (dsrval != 0)
                {
                    throw new CFviExceptionDS((HRESULT)dsrval);
                }
            }
        }

        /// <summary>
        /// 現在の値を取得します。
        /// </summary>
        public virtual void GetValue(ref int val, ref int flag)
        {
            // Fills the caller's variables directly. If the call fails they may already have been
            // changed before the exception is thrown.
            int rval = Interface.Get(Property, ref val, ref flag);
            if (rval != 0)
            {
                throw new CFviExceptionDS((HRESULT)rval);
            }
        }

        /// <summary>
        /// 現在の値を設定します。
        /// </summary>
        public virtual void SetValue(int val, int flag)
        {
            int rval = Interface.Set(Property, val, flag);
            if (rval != 0)
            {
                throw new CFviExceptionDS((HRESULT)rval);
            }
        }

        /// <summary>
        /// 現在の値を設定します。
        /// </summary>
        public virtual void SetValue(int val, bool is_manual, bool is_relative)
        {
            // For example, is_manual = true with is_relative = true sends Manual|Relative, while
            // false with false sends Auto alone.
            int flag = is_manual ? (int)CameraControlFlags.Manual : (int)CameraControlFlags.Auto;
            if (is_relative)
            {
                flag |= (int)CameraControlFlags.Relative;
            }

            int rval = Interface.Set(Property, val, flag);
            if (rval != 0)
            {
                throw new CFviExceptionDS((HRESULT)rval);
            }
        }

        /// <summary>
        /// 最小値を取得します。
        /// </summary>
        [XmlIgnore(), Browsable(true)]
        public virtual int Min
        {
            get
            {
                // Min, Max, Step and Default each make a full GetRange call and keep one field.
                // Reading all four costs four calls, where the GetRange method below needs one.
                int min = 0, max = 0, step = 0, def = 0, flag = 0;
                int rval = Interface.GetRange(
                    Property,
                    ref min, ref max, ref step, ref def, ref flag);
                if (rval != 0)
                {
                    throw new CFviExceptionDS((HRESULT)rval);
                }
                return min;
            }
        }

        /// <summary>
        /// 最大値を取得します。
        /// </summary>
        [XmlIgnore(), Browsable(true)]
        public virtual int Max
        {
            get
            {
                int min = 0, max = 0, step = 0, def = 0, flag = 0;
                int rval = Interface.GetRange(
                    Property,
                    ref min, ref max, ref step, ref def, ref flag);
                if (rval != 0)
                {
                    throw new CFviExceptionDS((HRESULT)rval);
                }
                return max;
            }
        }

        /// <summary>
        /// 値の段階を取得します。
        /// </summary>
        [XmlIgnore(), Browsable(true)]
        public virtual int Step
        {
            get 
            {
                int min = 0, max = 0, step = 0, def = 0, flag = 0;
                int rval = Interface.GetRange(
                    Property,
                    ref min, ref max, ref step, ref def, ref flag);
                if (rval != 0)
                {
                    throw new CFviExceptionDS((HRESULT)rval);
                }
                return step;
            }
        }

        /// <summary>
        /// 既定値を取得します。
        /// </summary>
        [XmlIgnore(), Browsable(true)]
        public virtual int Default
        {
            get
            {
                int min = 0, max = 0, step = 0, def = 0, flag = 0;
                int rval = Interface.GetRange(
                    Property,
                    ref min, ref max, ref step, ref def, ref flag);
                if (rval != 0)
                {
                    throw new CFviExceptionDS((HRESULT)rval);
                }
                return def;
            }
        }

        /// <summary>
        /// 値の範囲を取得します。
        /// </summary>
        public virtual void GetRange(
            ref int min, ref int max, ref int step, ref int def, ref int flag)
        {
            // Writes all five outputs into the caller's variables in one COM call.
            int rval = Interface.GetRange(
                    Property,
                    ref min, ref max, ref step, ref def, ref flag);
            if (rval != 0)
            {
                throw new CFviExceptionDS((HRESULT)rval);
            }
        }

        /// <summary>
        /// 機能が使用可能か否かを判定します。
        /// </summary>
        /// <param name="graph"></param>
        /// <returns></returns>
        public static bool IsSupported(CFviGraph graph)
        {
            // Runs the same filter enumeration as the Graph setter but caches nothing, so each
            // call enumerates the graph again.
            return GetInterface(graph) != null;
        }

        /// <summary>
        /// インターフェイスを取得します。
        /// </summary>
        /// <param name="graph"></param>
        /// <returns></returns>
        internal static IAMCameraControl GetInterface(CFviGraph graph)
        {
            // A null graph or a graph without a builder gives null instead of an exception, which
            // IsSupported reports as false.
            if (graph == null)
            {
                return null;
            }
            if (graph.GraphBuilder == null)
            {
                return null;
            }

            IEnumFilters p_ef = null;
            // The HRESULT of EnumFilters is ignored; only a null enumerator is taken as failure.
            graph.GraphBuilder.EnumFilters(ref p_ef);
            if (p_ef == null)
            {
                return null;
            }

            // Fetches one filter per pass. Next returns 0 (S_OK) while it delivers a filter, and
            // any other result, whether end of list or error, ends the loop with null.
            for (; ; )
            {
                IBaseFilter p_bf = null;
                int fetched = 0;
                int hr = p_ef.Next(1, ref p_bf, ref fetched);
                if (hr == 0)
                {
                    // On a COM object, the is test performs a QueryInterface. The first filter in
                    // enumeration order that answers it is returned.
                    if (p_bf is IAMCameraControl)
                    {
                        return p_bf as IAMCameraControl;
                    }
                }
                else
                {
                    break;
                }
            }

            return null;
        }
    }
}
