/*
 * Wraps native search objects behind managed data-object classes whose state lives in unmanaged
 * memory reached through Body. CFviGSearchResult exposes the native item list through Count,
 * GetData, enumeration, arrays and lists. It round-trips those items through XML, as an
 * AllocateOption element followed by an Item element of entries, and through binary serialization.
 * CFviGSearchParam maps each property to a native getter and setter, throwing CFviException when
 * the native side rejects a value, and it copies, compares and serializes itself through those
 * same properties. The enumerator class captures Count when created and reads each item through
 * the result's indexer.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.ExceptionServices;

using FVCL;
using FVCL.GSearch;
using FVIL;
using FVIL.Data;

namespace FVIL.GSearch
{
    [System.Serializable]
    public partial class CFviGSearchResult : CFviDataObject, IEnumerable<CFviGSearchData>, IXmlSerializable
    {
        /// <summary>
        /// Reinterprets the pointer held in Body as the native result object; Count and the other
        /// native calls go through it, so it is only meaningful while Body is non-zero.
        /// </summary>
        internal unsafe CFvGSearchResult* _fvcl()
        {
            return (CFvGSearchResult*)Body.ToPointer();
        }

        /// <summary>
        /// Does no extra set-up; every value this class exposes is read from the native object
        /// behind Body.
        /// </summary>
        internal void _Constructor()
        {}

        /// <summary>
        /// Wraps an already existing native object; the base constructor keeps the pointer.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviGSearchResult(IntPtr body) : base(body) {}

        /// <summary>
        /// Reads the body of the element in the same order WriteXml writes it: AllocateOption
        /// first, then an optional Item element. If the next element is not Item, the items are
        /// left untouched; the method returns true on every path.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual bool _ReadElement(XmlReader reader)
        {
            int I;
            List<CFviGSearchData> data;

            // ReadElement returns an object that is unboxed to int before it is assigned to
            // AllocateOption.
            I = (int)FviXmlHelper.ReadElement(reader, "AllocateOption", typeof(int));
            AllocateOption = I;
 
            if (reader.Name == "Item")
            {
                // An empty result is written as a self-closing Item, so there is no end tag to
                // read. Only the start element is consumed, and the existing contents are cleared.
                if (reader.IsEmptyElement)
                {
                    reader.ReadStartElement(reader.Name);
                    Clear();
                }
                else
                {
                    // This branch handles an Item element with an end tag; each child element is
                    // parsed into a temporary list before anything is applied to this object.
                    reader.ReadStartElement(reader.Name);
                    data = new List<CFviGSearchData>();
                    // Covers "<Item></Item>", which is not self-closing but has no children; the
                    // loop is skipped and CopyFrom receives an empty list.
                    if (reader.NodeType != XmlNodeType.EndElement)
                    {
                        // Each ReadGSearchData call must move the reader past one entry, or this
                        // loop never reaches the end tag of Item.
                        do{ data.Add(FviXmlHelper.ReadGSearchData(reader)); }while(reader.NodeType != XmlNodeType.EndElement);
                    }
                    // The collected entries go to CopyFrom in one call, after which the temporary
                    // list is emptied.
                    CopyFrom(data);
                    data.Clear();
                    // Consumes </Item> so that the ReadEndElement in ReadXml lands on the end tag
                    // of the enclosing element.
                    reader.ReadEndElement();
                }
            }

            return true;
        }

        /// <summary>
        /// Adds the base values, then a snapshot of every item taken with ToArray under the name
        /// "Data".
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            CFviGSearchData[] data;

            base.GetObjectData(info, context);

            data = ToArray();
            info.AddValue("Data", data);
        }

        /// <summary>
        /// Consumes the wrapper start tag, the body and the wrapper end tag. WriteXml writes only
        /// the inner content, so the wrapper comes from the caller's serializer.
        /// </summary>
        public virtual void ReadXml(XmlReader reader)
        {
            reader.ReadStartElement();
            _ReadElement(reader);
            reader.ReadEndElement();
        }

        /// <summary>
        /// With no items, the start and end calls for Item produce a self-closing element, which is
        /// the case _ReadElement handles with IsEmptyElement.
        /// </summary>
        public virtual void WriteXml(XmlWriter writer)
        {
            FviXmlHelper.WriteElement(writer, "AllocateOption", AllocateOption);

            writer.WriteStartElement("Item");
            foreach (CFviGSearchData data in this)
            {
                // Each item is written as its own element inside Item, in enumeration order, which
                // matches the order _ReadElement rebuilds them in.
                FviXmlHelper.WriteElement(writer, data, null, null);
            }
            writer.WriteEndElement();

        }

        /// <summary>
        /// Returning null is permitted by IXmlSerializable; no schema is provided.
        /// </summary>
        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Returns the class constant, so result objects report 1201 and parameter objects report
        /// 1202.
        /// </summary>
        public override int GetDataID()
        {
            return CFviGSearchResult.DataID;
        }

        /// <summary>
        /// Hides the base DataID with a value specific to this class.
        /// </summary>
        public new const int DataID = 1201;

        /// <summary>
        /// Builds a fresh instance and fills it through CopyFrom, so the clone's items come from
        /// this object's current native contents.
        /// </summary>
        public override object Clone()
        {
            CFviGSearchResult newObject = new CFviGSearchResult();

            newObject.CopyFrom(this);
            return newObject;
        }

        /// <summary>
        /// Two null references compare equal, while a null left operand against a non-null right
        /// one compares unequal. Otherwise the comparison is delegated to Equals on the left
        /// operand.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviGSearchResult ope1, CFviGSearchResult ope2)
        {
            if (ReferenceEquals(ope1, null)) {
                return ReferenceEquals(ope2, null);
            }

            return ope1.Equals(ope2);
        }

        /// <summary>
        /// Defined as the exact negation of ==, so the null rules stay the same.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviGSearchResult ope1, CFviGSearchResult ope2)
        {
            return !(ope1 == ope2);
        }


        /// <summary>
        /// A constant hash stays consistent with any Equals result, because equal objects must hash
        /// alike; as a consequence every instance shares one hash value.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// Nothing to push: the properties write straight to the native object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody() {}

        /// <summary>
        /// Nothing to pull: the properties read straight from the native object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody() {}



        /// <summary>
        /// Read-only. It is queried from the native object on every access, so it always reflects
        /// the current item count.
        /// </summary>
        [ReadOnly(true)]
        [XmlIgnore()]
        [Category("Parameter")]
        [CFviDescription("P:FVIL.GSearch.CFviGSearchResult.Count")]
        public virtual unsafe int Count
        {
            get
            {
                return FvGSearchResult.GetCount(_fvcl());
            }
        }

        /// <summary>
        /// The iterator fixes its length at the Count read here. Items added or removed during
        /// enumeration change only what the indexer returns, not how many steps are taken.
        /// </summary>
        public virtual IEnumerator GetEnumerator()
        {
            return new FviEnumIterator_FVIL_GSearch_CFviGSearchResult(this, Count);
        }

        /// <summary>
        /// Same iterator as GetEnumerator but typed, so callers get CFviGSearchData without
        /// casting.
        /// </summary>
        public virtual IEnumerator<CFviGSearchData> GetEnumeratorExplicit()
        {
            return new FviEnumIterator_FVIL_GSearch_CFviGSearchResult(this, Count);
        }

        /// <summary>
        /// Explicit interface member that routes typed foreach loops to GetEnumeratorExplicit.
        /// </summary>
        IEnumerator<CFviGSearchData> IEnumerable<CFviGSearchData>.GetEnumerator()
        {
            return GetEnumeratorExplicit();
        }

        /// <summary>
        /// The array is sized from the first Count read, while the loop re-reads Count on each pass
        /// through the native call. For example, with Count 3 the loop fills indices 0, 1 and 2
        /// through GetData.
        /// </summary>
        public virtual CFviGSearchData[] ToArray()
        {
            CFviGSearchData[] arrayData = new CFviGSearchData[Count];
            for (int I=0; I < Count; ++I)
            {
                arrayData[I] = GetData(I);
            }
            return arrayData;
        }


        /// <summary>
        /// The capacity is preset from Count so the list does not grow while it is filled in index
        /// order.
        /// </summary>
        public virtual List<CFviGSearchData> ToList()
        {
            List<CFviGSearchData> listData = new List<CFviGSearchData>(Count);
            for (int I=0; I < Count; ++I)
            {
                listData.Add(GetData(I));
            }
            return listData;
        }

        /// <summary>
        /// When disposing explicitly and the native pointer is still set, the items are cleared
        /// before the base releases the object. The finally block runs base disposal even if Clear
        /// throws. The finalizer path skips Clear and only calls the base.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (Body != IntPtr.Zero)
                    {
                        Clear();
                    }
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
    }
}
namespace FVIL
{
    /// <summary>
    /// Walks a result by index. Index starts at -1, one step before the first item, and Length is
    /// fixed when the iterator is created.
    /// </summary>
    class FviEnumIterator_FVIL_GSearch_CFviGSearchResult : IEnumerator<FVIL.GSearch.CFviGSearchData>
    {
        public FVIL.GSearch.CFviGSearchResult Body;
        public int Length;
        public int Index;

        public FviEnumIterator_FVIL_GSearch_CFviGSearchResult(FVIL.GSearch.CFviGSearchResult body, int length)
        {
            this.Body = body;
            this.Length = length;
            this.Index = -1;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool MoveNext()
        {
            // Pre-increments and then tests the bounds. With Length 2, successive calls move Index
            // to 0 and 1 and return true, then to 2 and return false. The ">= 0" test also returns
            // false if repeated calls wrap Index past int.MaxValue into negatives.
            return (++Index >= 0 && Index < Length);
        }

        /// <summary>
        /// Puts the iterator back before the first item, so the next MoveNext yields index 0 again.
        /// </summary>
        public virtual void Reset()
        {
            Index = -1;
        }

        [XmlIgnore()]
        [ReadOnly(true)]
        FVIL.GSearch.CFviGSearchData IEnumerator<FVIL.GSearch.CFviGSearchData>.Current
        {
            // Reads through the result's indexer on each access rather than caching the item.
            get
            {
                return Body[Index];
            }
        }

        [XmlIgnore()]
        [ReadOnly(true)]
        public virtual object Current
        {
            // The non-generic Current returns the same indexer value as the typed one, boxed to
            // object.
            get
            {
                return Body[Index];
            }
        }
        /// <summary>
        /// Empty because the iterator holds no resources; it does not own the result it walks.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        /// <summary>
        /// Standard dispose pattern; suppressing finalization is harmless here because the class
        /// has no finalizer of its own.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
namespace FVIL.GSearch
{
    [System.Serializable]
    public partial class CFviGSearchParam : CFviDataObject
    {
        /// <summary>
        /// Does no extra set-up; every parameter lives in the native object behind Body.
        /// </summary>
        internal void _Constructor()
        {}

        /// <summary>
        /// Wraps an already existing native parameter object; the base constructor keeps the
        /// pointer.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviGSearchParam(IntPtr body) : base(body) {}

        /// <summary>
        /// Each property is read live from the native object and stored under its own name after
        /// the base values. RotationAngle is stored as a CFviAngle value.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Count", Count);
            info.AddValue("Precision", Precision);
            info.AddValue("Complexity", Complexity);
            info.AddValue("Score1st", Score1st);
            info.AddValue("Score2nd", Score2nd);
            info.AddValue("EdgeDetect", EdgeDetect);
            info.AddValue("PitchX", PitchX);
            info.AddValue("PitchY", PitchY);
            info.AddValue("WidthOfLine", WidthOfLine);
            info.AddValue("WidthOfPoint", WidthOfPoint);
            info.AddValue("EnforceCdUnit", EnforceCdUnit);
            info.AddValue("SearchStopFlag", SearchStopFlag);
            info.AddValue("Filter", Filter);

            CFviAngle RotationAngle = this.RotationAngle;
            info.AddValue("RotationAngle", RotationAngle);
            info.AddValue("ReversePattern", ReversePattern);
        }

        /// <summary>
        /// Returns the class constant that identifies parameter objects.
        /// </summary>
        public override int GetDataID()
        {
            return CFviGSearchParam.DataID;
        }

        public new const int DataID = 1202;

        /// <summary>
        /// Creates a new instance and copies every property into it through CopyFrom.
        /// </summary>
        public override object Clone()
        {
            CFviGSearchParam newObject = new CFviGSearchParam();

            newObject.CopyFrom(this);
            return newObject;
        }

        /// <summary>
        /// Copying onto itself returns early. Otherwise the base copy runs first, then the cast,
        /// which throws InvalidCastException for any other type. The properties are then set in
        /// sequence; if a setter throws, the properties before it have already been changed.
        /// </summary>
        public override object CopyFrom(object @object)
        {
            if (ReferenceEquals(@object, this)) {
                return this;
            }
            base.CopyFrom(@object);

            CFviGSearchParam dataObject = (CFviGSearchParam)@object;

            Count = dataObject.Count;
            Precision = dataObject.Precision;
            Complexity = dataObject.Complexity;
            Score1st = dataObject.Score1st;
            Score2nd = dataObject.Score2nd;
            EdgeDetect = dataObject.EdgeDetect;
            PitchX = dataObject.PitchX;
            PitchY = dataObject.PitchY;
            WidthOfLine = dataObject.WidthOfLine;
            WidthOfPoint = dataObject.WidthOfPoint;
            EnforceCdUnit = dataObject.EnforceCdUnit;
            SearchStopFlag = dataObject.SearchStopFlag;
            Filter = dataObject.Filter;
            CFviAngle RotationAngle = dataObject.RotationAngle;
            this.RotationAngle = RotationAngle;
            ReversePattern = dataObject.ReversePattern;

            return this;
        }

        /// <summary>
        /// Both null gives true; a null left operand with a non-null right gives false. Otherwise
        /// Equals decides.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviGSearchParam ope1, CFviGSearchParam ope2)
        {
            if (ReferenceEquals(ope1, null)) {
                return ReferenceEquals(ope2, null);
            }

            return ope1.Equals(ope2);
        }

        /// <summary>
        /// Exact negation of ==.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviGSearchParam ope1, CFviGSearchParam ope2)
        {
            return !(ope1 == ope2);
        }

        /// <summary>
        /// A null argument, or one that is not an instance of this object's runtime type, returns
        /// false. Each property is then compared in turn and the first mismatch returns false;
        /// base.Equals decides only when all of them match. Any exception raised while reading a
        /// property also yields false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object @object)
        {
            CFviGSearchParam paramObject;

            if (!GetType().IsInstanceOfType(@object))
            {
                return false;
            }

            try
            {
                paramObject = (CFviGSearchParam)@object;
                if (Count != paramObject.Count)
                {
                    return false;
                }
                if (Precision != paramObject.Precision)
                {
                    return false;
                }
                if (Complexity != paramObject.Complexity)
                {
                    return false;
                }
                if (Score1st != paramObject.Score1st)
                {
                    return false;
                }
                if (Score2nd != paramObject.Score2nd)
                {
                    return false;
                }
                if (EdgeDetect != paramObject.EdgeDetect)
                {
                    return false;
                }
                if (PitchX != paramObject.PitchX)
                {
                    return false;
                }
                if (PitchY != paramObject.PitchY)
                {
                    return false;
                }
                if (WidthOfLine != paramObject.WidthOfLine)
                {
                    return false;
                }
                if (WidthOfPoint != paramObject.WidthOfPoint)
                {
                    return false;
                }
                if (EnforceCdUnit != paramObject.EnforceCdUnit)
                {
                    return false;
                }
                if (SearchStopFlag != paramObject.SearchStopFlag)
                {
                    return false;
                }
                if (Filter != paramObject.Filter)
                {
                    return false;
                }
                CFviAngle RotationAngle = this.RotationAngle;
                // The angle is compared with CFviAngle's inequality operator, not by reference.
                if (RotationAngle != paramObject.RotationAngle)
                {
                    return false;
                }
                if (ReversePattern != paramObject.ReversePattern)
                {
                    return false;
                }
                return base.Equals(@object);
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// A constant hash keeps hashing consistent with the property-wise Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// No cached state: every property writes to the native object directly.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody() {}

        /// <summary>
        /// No cached state: every property reads from the native object directly.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody() {}



        /// <summary>
        /// Each setter in this class follows one rule: the native setter returns false to reject a
        /// value, and that becomes a CFviException with INVALID_PARAMETER naming the property.
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.GSearch.CFviGSearchParam.Count")]
        public virtual unsafe int Count
        {
            get
            {
                return FvGSearchParam.GetCount(_fvcl());
            }

            set
            {
                if (!FvGSearchParam.SetCount(_fvcl(), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GSearch::CFviGSearchParam::Count::set");
                }
            }
        }

        /// <summary>
        /// Stored natively as an int under the accuracy name and cast to and from the Precision
        /// enum.
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.GSearch.CFviGSearchParam.Precision")]
        public virtual unsafe Precision Precision
        {
            get
            {
                return (Precision)FvGSearchParam.GetAccuracy(_fvcl());
            }

            set
            {
                if (!FvGSearchParam.SetAccuracy(_fvcl(), (int)value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GSearch::CFviGSearchParam::Precision::set");
                }
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.GSearch.CFviGSearchParam.Complexity")]
        public virtual unsafe int Complexity
        {
            get
            {
                return FvGSearchParam.GetComplexity(_fvcl());
            }

            set
            {
                if (!FvGSearchParam.SetComplexity(_fvcl(), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GSearch::CFviGSearchParam::Complexity::set");
                }
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.GSearch.CFviGSearchParam.Score1st")]
        public virtual unsafe int Score1st
        {
            get
            {
                return FvGSearchParam.GetScore1st(_fvcl());
            }

            set
            {
                if (!FvGSearchParam.SetScore1st(_fvcl(), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GSearch::CFviGSearchParam::Score1st::set");
                }
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.GSearch.CFviGSearchParam.Score2nd")]
        public virtual unsafe int Score2nd
        {
            get
            {
                return FvGSearchParam.GetScore2nd(_fvcl());
            }

            set
            {
                if (!FvGSearchParam.SetScore2nd(_fvcl(), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GSearch::CFviGSearchParam::Score2nd::set");
                }
            }
        }

        /// <summary>
        /// Reads as true only when the native value is exactly 1; any other value reads as false.
        /// The setter writes 1 for true and 0 for false.
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.GSearch.CFviGSearchParam.EdgeDetect")]
        public virtual unsafe bool EdgeDetect
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (FvGSearchParam.GetIsEdgeSearch(_fvcl()) == 1);
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                int flag;

                if (!value)
                {
                    flag = 0;
                }
                else
                {
                    flag = 1;
                }
                if (!FvGSearchParam.SetIsEdgeSearch(_fvcl(), flag))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GSearch::CFviGSearchParam::EdgeDetect::set");
                }
            }
        }

        /// <summary>
        /// Maps to the native cell pitch along X; PitchY below does the same along Y.
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.GSearch.CFviGSearchParam.PitchX")]
        public virtual unsafe int PitchX
        {
            get
            {
                return FvGSearchParam.GetCellPitchX(_fvcl());
            }

            set
            {
                if (!FvGSearchParam.SetCellPitchX(_fvcl(), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GSearch::CFviGSearchParam::PitchX::set");
                }
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:FVIL.GSearch.CFviGSearchParam.PitchY")]
        public virtual unsafe int PitchY
        {
            get
            {
                return FvGSearchParam.GetCellPitchY(_fvcl());
            }

            set
            {
                if (!FvGSearchParam.SetCellPitchY(_fvcl(), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GSearch::CFviGSearchParam::PitchY::set");
                }
            }
        }

        /// <summary>
        /// Hidden from the property grid and from editor browsing, but still copied, compared and
        /// serialized like the visible properties.
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.GSearch.CFviGSearchParam.WidthOfLine")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public virtual unsafe int WidthOfLine
        {
            get
            {
                return FvGSearchParam.GetLineWidth(_fvcl());
            }

            set
            {
                if (!FvGSearchParam.SetLineWidth(_fvcl(), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GSearch::CFviGSearchParam::WidthOfLine::set");
                }
            }
        }

        /// <summary>
        /// Maps to the native edge search width and is hidden from browsing the same way.
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.GSearch.CFviGSearchParam.WidthOfPoint")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public virtual unsafe int WidthOfPoint
        {
            get
            {
                return FvGSearchParam.GetEdgeSearchWidth(_fvcl());
            }

            set
            {
                if (!FvGSearchParam.SetEdgeSearchWidth(_fvcl(), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GSearch::CFviGSearchParam::WidthOfPoint::set");
                }
            }
        }

        /// <summary>
        /// Maps to the native forced cell search limit value.
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.GSearch.CFviGSearchParam.EnforceCdUnit")]
        public virtual unsafe int EnforceCdUnit
        {
            get
            {
                return FvGSearchParam.GetForceCellSearchLimit(_fvcl());
            }

            set
            {
                if (!FvGSearchParam.SetForceCellSearchLimit(_fvcl(), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GSearch::CFviGSearchParam::EnforceCdUnit::set");
                }
            }
        }

        /// <summary>
        /// Maps to the native pause flag, using the same rule as EdgeDetect: exactly 1 is true and
        /// 0 or 1 is written back.
        /// </summary>
        [Browsable(false)]
        [Category("Parameter")]
        [CFviDescription("P:FVIL.GSearch.CFviGSearchParam.SearchStopFlag")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual unsafe bool SearchStopFlag
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (FvGSearchParam.GetPauseFlag(_fvcl()) == 1);
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                int flag;

                if (!value)
                {
                    flag = 0;
                }
                else
                {
                    flag = 1;
                }
                if (!FvGSearchParam.SetPauseFlag(_fvcl(), flag))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GSearch::CFviGSearchParam::SearchStopFlag::set");
                }
            }
        }

        /// <summary>
        /// The native cell kind is cast to Filter without validation, so an int outside the enum's
        /// named members still comes back as a Filter value.
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.GSearch.CFviGSearchParam.Filter")]
        public virtual unsafe Filter Filter
        {
            get
            {
                return (Filter)FvGSearchParam.GetCellCDKind(_fvcl());
            }

            set
            {
                if (!FvGSearchParam.SetCellCDKind(_fvcl(), (int)value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GSearch::CFviGSearchParam::Filter::set");
                }
            }
        }

        /// <summary>
        /// Uses the same 1-is-true mapping as the other boolean properties.
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.GSearch.CFviGSearchParam.ReversePattern")]
        public virtual unsafe bool ReversePattern
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (FvGSearchParam.GetReversePattern(_fvcl()) == 1);
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                int flag;

                if (!value)
                {
                    flag = 0;
                }
                else
                {
                    flag = 1;
                }
                if (!FvGSearchParam.SetReversePattern(_fvcl(), flag))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GSearch::CFviGSearchParam::ReversePattern::set");
                }
            }
        }

        /// <summary>
        /// Reinterprets Body as the native parameter object used by every property accessor.
        /// </summary>
        internal unsafe CFvGSearchParam* _fvcl()
        {
            return (CFvGSearchParam*)Body.ToPointer();
        }

        /// <summary>
        /// There are no owned items to clear, so the try block is empty and the finally block
        /// always hands disposal to the base.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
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
    }
}
