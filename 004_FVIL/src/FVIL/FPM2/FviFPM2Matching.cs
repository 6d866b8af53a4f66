/*
 * Ties an FPM2 feature target and a template to a set of search results and three parameter
 * objects, and exposes the results as an indexable, enumerable sequence of CFviFPM2Data. Target
 * and Template are held by reference. Assigning Param, ParamAreaScore or ParamEssential instead
 * copies values into the instance's own objects, so those objects are never swapped out. Results
 * are read by index straight from the native array at Result.Address, and object_enumerator2 walks
 * that indexer up to a count fixed when enumeration starts. State goes out as binary through
 * GetObjectData or as XML through WriteXml and ReadXml, and SaveToBody and LoadFromBody pass on to
 * each parameter object after the base.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Serialization;
using FVCL.FPM2;
using FVCL.VI;
using FVIL.Data;
using Microsoft.Win32;

namespace FVIL.FPM2
{
    /// <summary>
    /// FPM2 データ の探索および探索結果クラス
    /// </summary>
    /// <remarks>あるFPM2テンプレートについて探索を行うためのメソッドや、探索の状態を制御するプロパティなどを含みます。</remarks>
    [Serializable]
    public partial class CFviFPM2Matching : CFviObject, ICloneable, IEnumerable<CFviFPM2Data>, IFviCopyable, IXmlSerializable
    {
#region IN

        /// <summary>
        /// Feature data searched in; stored by reference, so after CopyFrom two matchings share one
        /// target object.
        /// </summary>
        protected CFviFPM2Feature m_Target;

        /// <summary>
        /// Template searched for; shared by reference in the same way as m_Target.
        /// </summary>
        protected CFviFPM2Template m_Template;

#endregion

#region OUT
        /// <summary>
        /// Search results; the indexer reads its native array directly, and Clear empties it
        /// through ClearResult.
        /// </summary>
        protected CFviFPM2Result m_Result;

#endregion

#region Parameter
        /// <summary>
        /// These parameter objects belong to this instance. Their property setters copy into them
        /// instead of replacing them, so they must already exist before any assignment, save or
        /// load.
        /// </summary>
        protected CFviFPM2Param m_Param;

        protected CFviFPM2ParamAreaScore m_ParamAreaScore;

        protected CFviFPM2ParamEssential m_ParamEssential;

#endregion

#region FastoViLib only

        /// <summary>
        /// FastViLib固有の機能へアクセスするためのメソッド
        /// </summary>
        /// <returns>FastoViLib内部で使用するポインタ</returns>
        internal unsafe CFvFPM2Matching* _fvcl()
        {
            unsafe
            {
                return (CFvFPM2Matching*)Body.ToPointer();
            }
        }

#endregion

#region Constructor

        /// <summary>
        /// 引数付きのコンストラクタ
        /// </summary>
        /// <param name="body">構造体へのポインタ</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviFPM2Matching(IntPtr body)
            : base(body)
        {
            // The flag turns true only once _Constructor returns. If it throws, the finally block
            // disposes the base before the exception leaves the constructor.
            bool gm_fail = false;

            try
            {
                _Constructor();
                gm_fail = true;
            }
            finally
            {
                if (false == gm_fail)
                {
                    base.Dispose(true);
                }
            }
        }

#endregion

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            // The three parameter objects are added as object graphs, so the formatter serializes
            // each through its own GetObjectData; the two Enable flags are added as boxed values.
            info.AddValue("Param", Param);
            info.AddValue("ParamAreaScore", ParamAreaScore);
            info.AddValue("ParamEssential", ParamEssential);
            info.AddValue("EnableAreaScore", (Object)EnableAreaScore);
            info.AddValue("EnableEssential", (Object)EnableEssential);
        }


#region Serializer / Deserializer
        public virtual void ReadXml(XmlReader reader)
        {
            // ReadStartElement consumes the wrapper element, _ReadElement reads the children, and
            // ReadEndElement closes the wrapper. WriteXml writes only the children because
            // XmlSerializer itself writes the wrapper for IXmlSerializable types.
            reader.ReadStartElement();
            _ReadElement(reader);
            reader.ReadEndElement();
        }

        public virtual void WriteXml(System.Xml.XmlWriter writer)
        {
            // Top-level order is AllocateOption, EnableEssential and EnableAreaScore, then the
            // ParamEssential, ParamAreaScore and Param groups as nested elements; reading back
            // goes through _ReadElement, so the names and nesting written here are what it
            // receives.
            writer.WriteElement("AllocateOption", AllocateOption);
            writer.WriteElement("EnableEssential", EnableEssential);
            writer.WriteElement("EnableAreaScore", EnableAreaScore);

            writer.WriteStartElement("ParamEssential");
            writer.WriteElement("AllocateOption", ParamEssential.AllocateOption);
            writer.WriteElement("ScoreThreshold", ParamEssential.ScoreThreshold);
            writer.WriteElement("ErrorRange", ParamEssential.ErrorRange);
            writer.WriteEndElement();

            writer.WriteStartElement("ParamAreaScore");
            writer.WriteElement("AllocateOption", ParamAreaScore.AllocateOption);
            writer.WriteElement("ScoreThreshold", ParamAreaScore.ScoreThreshold);
            writer.WriteElement("NoiseWeight", ParamAreaScore.NoiseWeight);
            writer.WriteElement("ErrorRange", ParamAreaScore.ErrorRange);
            writer.WriteElement("ErrorRangeTs", ParamAreaScore.ErrorRangeTs);
            writer.WriteElement("ErrorRangeTq", ParamAreaScore.ErrorRangeTq);
            writer.WriteElement("ErrorRangeTy", ParamAreaScore.ErrorRangeTy);
            writer.WriteElement("ErrorRangeTx", ParamAreaScore.ErrorRangeTx);
            writer.WriteEndElement();

            writer.WriteStartElement("Param");
            writer.WriteElement("AllocateOption", Param.AllocateOption);
            writer.WriteElement("Polarity", (Object)Param.Polarity);
            writer.WriteElement("RefineScoreThreshold", Param.RefineScoreThreshold);
            writer.WriteElement("RefineErrorRange", Param.RefineErrorRange);
            writer.WriteElement("RefineEnable", Param.RefineEnable);
            writer.WriteElement("ScoreThresholdH", Param.ScoreThresholdH);
            writer.WriteElement("ScoreThresholdL", Param.ScoreThresholdL);
            writer.WriteElement("ErrorRange", Param.ErrorRange);
            writer.WriteElement("CompressionLevel", Param.CompressionLevel);
            writer.WriteElement("ScaleMax", Param.ScaleMax);
            writer.WriteElement("ScaleMin", Param.ScaleMin);

            // Each angle is written twice, as radians and as degrees, inside its own element under
            // Param.
            writer.WriteStartElement("AngleMax");
            writer.WriteElement("Radian", Param.AngleMax.Radian);
            writer.WriteElement("Degree", Param.AngleMax.Degree);
            writer.WriteEndElement();

            writer.WriteStartElement("AngleMin");
            writer.WriteElement("Radian", Param.AngleMin.Radian);
            writer.WriteElement("Degree", Param.AngleMin.Degree);
            writer.WriteEndElement();
            
            // Count is the last child of Param, and the WriteEndElement after it closes the Param
            // group.
            writer.WriteElement("Count", Param.Count);
            writer.WriteEndElement();
        }

        public virtual System.Xml.Schema.XmlSchema GetSchema()
        {
            // No inline schema is offered; null is the usual answer for IXmlSerializable.
            return null;
        }
#endregion

#region Cleaner

        protected virtual void Clear()
        {
            // Results are cleared only while a native body exists, so an instance without one
            // skips ClearResult.
            if (Body != IntPtr.Zero)
            {
                ClearResult();
            }
        }

#endregion

#region Utility


        public virtual object Clone()
        {
            // The new instance is filled by CopyFrom, so it shares Target and Template with this
            // one but gets its own parameter values.
            CFviFPM2Matching newObject = new CFviFPM2Matching();
            newObject.CopyFrom(this);
            return newObject;
        }

        public virtual object CopyFrom(object @object)
        {
            if (Object.ReferenceEquals(@object, this))
            {
                return this;
            }
            // Copying onto itself returns at once; null raises CFviException with E_InvalidParam,
            // and a source of another type fails at the cast with InvalidCastException.
            if (@object == null)
            {
                throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Matching::CopyFrom", "object is null");
            }
            CFviFPM2Matching newObject = (CFviFPM2Matching)@object;
            // Target and Template are shared references, not copies.
            Target = newObject.Target;
            Template = newObject.Template;
            // CFviFPM2Result.Copy receives the source result and this instance's current one, and
            // whatever it returns becomes Result.
            Result = CFviFPM2Result.Copy(newObject.Result, Result);
            // These setters call CopyFrom on the existing parameter objects, so values are copied
            // and the objects stay owned by this instance.
            Param = newObject.Param;
            ParamAreaScore = newObject.ParamAreaScore;
            ParamEssential = newObject.ParamEssential;
            EnableAreaScore = newObject.EnableAreaScore;
            EnableEssential = newObject.EnableEssential;
            return this;
        }

        public override bool Equals(object @object)
        {
            if (this.GetType().IsInstanceOfType(@object) == false)
            {
                return false;
            }
            try
            {
                CFviFPM2Matching ope = (CFviFPM2Matching)@object;
                // Target and Template must be the very same objects. Result and the parameter
                // objects are compared through their equality operators, which for the parameter
                // types compare the stored values.
                if (Object.ReferenceEquals(Target, ope.Target) == false) return false;
                if (Object.ReferenceEquals(Template, ope.Template) == false) return false;
                if (Result != ope.Result) return false;
                if (Param != ope.Param) return false;
                if (ParamAreaScore != ope.ParamAreaScore) return false;
                if (ParamEssential != ope.ParamEssential) return false;
                if (EnableAreaScore != ope.EnableAreaScore) return false;
                if (EnableEssential != ope.EnableEssential) return false;
                return base.Equals(@object);
            }
            catch (Exception)
            {
                // Any exception during the comparisons yields false.
                return false;
            }
        }

        public override int GetHashCode()
        {
            // A constant hash; Equals compares mutable state, so equal instances always share it
            // and hashed containers fall back on Equals.
            return 0;
        }

        public static bool operator ==(CFviFPM2Matching ope1, CFviFPM2Matching ope2)
        {
            // Null on the left equals only null on the right; otherwise Equals decides, and it
            // returns false for a null argument.
            if (Object.ReferenceEquals(ope1, null))
                return Object.ReferenceEquals(ope2, null);
            return ope1.Equals(ope2);
        }

        public static bool operator !=(CFviFPM2Matching ope1, CFviFPM2Matching ope2)
        {
            return (ope1 == ope2) != true;
        }

#endregion

#region Save/Load


        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // The base goes first, then Param, ParamAreaScore and ParamEssential; all three must
            // be non-null here.
            base.SaveToBody();
            Param.SaveToBody();
            ParamAreaScore.SaveToBody();
            ParamEssential.SaveToBody();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            // Loading uses the same order as saving: base first, then the three parameter objects.
            base.LoadFromBody();
            Param.LoadFromBody();
            ParamAreaScore.LoadFromBody();
            ParamEssential.LoadFromBody();
        }

#endregion

#region Property
        /// <summary>関連付ける FPM2 データ (読み取り専用)</summary>
        [Category("IN")]
        [ReadOnly(true)]
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Matching.Target")]
        [XmlIgnore]
        public virtual CFviFPM2Feature Target
        {
            get
            {
                return this.m_Target;
            }
            // ReadOnly(true) only stops editing in a property grid; code can still replace the
            // reference here.
            set
            {
                this.m_Target = value;
            }
        }

        /// <summary>関連付ける FPM2 テンプレート (読み取り専用)</summary>
        [Category("IN")]
        [ReadOnly(true)]
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Matching.Template")]
        [XmlIgnore]
        public virtual CFviFPM2Template Template
        {
            get
            {
                return this.m_Template;
            }
            set
            {
                this.m_Template = value;
            }
        }

        /// <summary>
        /// 探索結果
        /// </summary>
        /// <remarks>
        /// 探索結果は使用されているメモリ量を節約するために内部的にはポインタへの参照を保持しています。<br/>
        /// そのため、このプロパティの値は探索の実行・実行前のマッチング・テンプレートのクリア操作を行った際に変更されます。
        /// </remarks>
        [Category("OUT")]
        [ReadOnly(true)]
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Matching.Result")]
        [XmlIgnore]
        public virtual CFviFPM2Result Result
        {
            get
            {
                return this.m_Result;
            }
            set
            {
                // Stores the reference as given, with no copy, unlike the parameter setters.
                this.m_Result = value;
            }
        }

        /// <summary>
        /// FPM2 探索結果をクリアする
        /// </summary>
        public virtual void ClearResult()
        {
            // With no result object, nothing happens.
            if (this.Result != null)
            {
                this.Result.Clear();
            }
        }

        /// <summary>FPM2 探索結果数 (読み取り専用)</summary>
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Matching.ResultSize")]
        [Category("OUT")]
        [XmlIgnore]
        public virtual Int32 ResultSize
        {
            get
            {
                // Zero when no result object is set, otherwise the result's own Count.
                if (this.Result != null) {
                    return this.Result.Count;
                }
                return 0;
            }
        }

        /// <summary>探索結果(個別データ) (読み取り専用)</summary>
        [Browsable(false)]
        [ReadOnly(true)]
        [XmlIgnore]
        public virtual CFviFPM2Data this[Int32 index]
        {
            get
            {
                unsafe
                {
                    // Result must be set. Valid indices run from 0 to Count-1; with Count 3, index
                    // 3 or -1 throws CFviException with E_InvalidParam.
                    int length = Result.Count;
                    if (0 <= index && index < length)
                    {
                        // The element is read from the native result array through Address. Each
                        // call builds a new CFviFPM2Data around it, so two reads of one index give
                        // two distinct wrappers.
                        braderio.F_SEARCH_RESULT_PTR k = Result.Address;
                        return new CFviFPM2Data(k[index]);
                    }
                    throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Matching::default::get");
                }
            }
           
        }

        /// <summary>探索結果の列挙子</summary>
        public virtual IEnumerator GetEnumerator()
        {
            // The count is taken now, so results replaced after this call are still walked with
            // the old length, and the indexer throws if the new count is smaller.
            return new object_enumerator2(this, ResultSize);
        }

        public virtual IEnumerator<CFviFPM2Data> GetEnumeratorExplicit()
        {
            return new object_enumerator2(this, ResultSize);
        }

        IEnumerator<CFviFPM2Data> IEnumerable<CFviFPM2Data>.GetEnumerator()
        {
            // Forwards to GetEnumeratorExplicit, so the generic and non-generic paths both use
            // object_enumerator2.
            return GetEnumeratorExplicit();
        }

        /// <summary>FPM2 探索パラメータ</summary>
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Matching.Param")]
        [XmlIgnore]
        [Category("Parameter")]
        public virtual CFviFPM2Param Param
        {
            get
            {
                return this.m_Param;
            }
            set
            {
                // Copies into the existing m_Param, so the argument object is not kept and later
                // changes to it do not reach this matching.
                this.m_Param.CopyFrom(value);
            }
        }

        /// <summary>Area Base Score FPM2 探索パラメータ</summary>
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Matching.ParamAreaScore")]
        [XmlIgnore]
        [Category("Parameter")]
        public virtual CFviFPM2ParamAreaScore ParamAreaScore
        {
            get
            {
                return this.m_ParamAreaScore;
            }
            set
            {
                // Same copy-in behaviour as Param: the area-score object keeps its identity.
                this.m_ParamAreaScore.CopyFrom(value);
            }
        }

        /// <summary>Essential Method FPM2 探索パラメータ</summary>
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Matching.ParamEssential")]
        [XmlIgnore]
        [Category("Parameter")]
        public virtual CFviFPM2ParamEssential ParamEssential
        {
            get
            {
                return this.m_ParamEssential;
            }
            set
            {
                // Same copy-in behaviour for the Essential parameters.
                this.m_ParamEssential.CopyFrom(value);
            }
        }
#endregion


#region Destructor

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Clear empties the results while disposing, and base.Dispose(true) is in
                    // finally so it still runs if that throws; the finalizer path only calls the
                    // base.
                    Clear();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
#endregion
    }
}

namespace FVIL
{
    /// <summary>
    /// Index-based enumerator over a CFviFPM2Matching. It starts before the first element, and
    /// Current reads through the matching's indexer.
    /// </summary>
    internal class object_enumerator2 : IEnumerator<FVIL.FPM2.CFviFPM2Data>
    {
        public FVIL.FPM2.CFviFPM2Matching Body;
        /// <summary>
        /// Fixed at construction from ResultSize and never refreshed, Reset included.
        /// </summary>
        public Int32 Length;
        public Int32 Index;
        public object_enumerator2(FVIL.FPM2.CFviFPM2Matching body, Int32 length)
        {
            this.Body = body;
            this.Length = length;
            this.Index = -1;
        }

        public virtual bool MoveNext()
        {
            // Pre-increment: with Length 2, calls return true for 0 and 1, then false for 2 and
            // for every later call as Index keeps growing.
            int index = ++this.Index;
            return (0 <= index && index < Length);
        }

        public virtual void Reset()
        {
            // Returns to before the first element; Length stays the count taken at creation.
            Index = -1;
        }

        [ReadOnly(true)]
        [XmlIgnore]
        FVIL.FPM2.CFviFPM2Data IEnumerator<FVIL.FPM2.CFviFPM2Data>.Current
        {
            get
            {
                // Reads through the indexer, so Current before the first MoveNext (Index -1) or
                // after the end throws CFviException.
                return this.Body[this.Index];
            }
        }
        [ReadOnly(true)]
        [XmlIgnore]
        public virtual object Current
        {
            get
            {
                return this.Body[this.Index];
            }
        }

        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            // Dispose(true) does nothing here; it is virtual so a derived enumerator can add
            // cleanup.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    } // object_enumerator2
}
