/*
 * Holds a list of uint numbers tied to one FHANDLE and presents each number paired with that
 * handle as a ValuePair, for indexing and enumeration. Sorting and refiltering are passed to
 * Function together with the handle and this list's own Numbers array. GetStatistics turns each
 * pair into a CFviBlobData through CopyFrom and gathers one numeric feature per entry, chosen by a
 * name string, before handing the values to Statistics. Equality compares the handle and the
 * Numbers array, and a separate enumerator class walks the list by position up to a count fixed
 * when the enumerator is created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Schema;
using System.Xml.Serialization;
using braderio;
using FVIL.Data;

namespace FVIL.Blob
{
    /// <summary>
    /// Both fields are NonSerialized, and GetObjectData and _Deserialize write and read nothing
    /// here, so a deserialized list comes back in the state _Constructor leaves: a zero handle and
    /// an empty number array.
    /// </summary>
    [Serializable]
    public class CFviBlobList : IEnumerable<ValuePair<FHANDLE,uint>>, IDisposable
    {
        /// <summary>
        /// One handle shared by every pair the list returns; Release only sets it back to zero.
        /// </summary>
        [NonSerialized]
        protected FHANDLE m_Handle;

        /// <summary>
        /// Created once in _Constructor; the Numbers setter copies into this instance instead of
        /// replacing it.
        /// </summary>
        [NonSerialized]
        protected UINT_ARRAY m_Numbers;

        /// <summary>
        /// Shared by every constructor so both fields exist before any property runs; the Numbers
        /// setter calls CopyFrom on m_Numbers and needs it already created.
        /// </summary>
        internal void _Constructor()
        {
            this.m_Handle = (FHANDLE)IntPtr.Zero;
            this.m_Numbers = new UINT_ARRAY();
        }

        /// <summary>
        /// The handle is stored as given, while the numbers are copied into the array made by
        /// _Constructor.
        /// </summary>
        public CFviBlobList(FHANDLE handle, UINT_ARRAY numbers)
        {
            this._Constructor();
            this.Handle = handle;
            this.Numbers = numbers;
        }

        public CFviBlobList(FHANDLE handle)
        {
            this._Constructor();
            this.Handle = handle;
        }

        public CFviBlobList()
        {
            this._Constructor();
        }

        /// <summary>
        /// Used when a formatter rebuilds the object; the fields first get their defaults from
        /// _Constructor, then _Deserialize gives subclasses a place to read extra data.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected CFviBlobList(SerializationInfo info, StreamingContext context)
        {
            this._Constructor();
            this._Deserialize(info, context);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void _Deserialize(SerializationInfo info, StreamingContext context)
        {
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }

        /// <summary>
        /// Called only from Dispose(true). Clear is skipped when Numbers is null or its Body is
        /// zero.
        /// </summary>
        private void Release()
        {
            this.Handle = (FHANDLE)IntPtr.Zero;
            if ((((this.Numbers != null) ? this.Numbers.Body : IntPtr.Zero) != IntPtr.Zero))
            {
                this.Numbers.Clear();
            }
        }

        /// <summary>
        /// Builds an empty list and fills it through CopyFrom, so the clone gets the same handle
        /// value and the numbers are copied into its own array by the Numbers setter.
        /// </summary>
        public virtual object Clone()
        {
            CFviBlobList clone = new CFviBlobList();
            clone.CopyFrom(this);
            return clone;
        }

        /// <summary>
        /// Copying onto itself returns at once. Any other argument is cast to CFviBlobList, so an
        /// object of another type throws InvalidCastException and null throws when its Handle is
        /// read.
        /// </summary>
        public virtual object CopyFrom(object @object)
        {
            if ((object.ReferenceEquals(@object, this)))
            {
                return this;
            }
            CFviBlobList source = ((CFviBlobList)(@object));
            this.Handle = source.Handle;
            this.Numbers = source.Numbers;
            return this;
        }

        /// <summary>
        /// IsInstanceOfType on this object's runtime type rejects null and any object that is not
        /// this type or a subtype. The catch turns any exception raised while reading the
        /// properties into false.
        /// </summary>
        public override bool Equals(object @object)
        {
            if ((this.GetType().IsInstanceOfType(@object) == false))
            {
                return false;
            }
            try
            {
                CFviBlobList other = ((CFviBlobList)(@object));
                FHANDLE otherHandle = other.Handle;
                FHANDLE thisHandle = this.Handle;
                if ((thisHandle != otherHandle))
                {
                    return false;
                }
                if ((this.Numbers != other.Numbers))
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A constant hash keeps objects that Equals calls equal in the same bucket, at the cost of
        /// every list hashing alike.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// Two null references are equal, a null left side with a non-null right side is not, and
        /// otherwise Equals decides.
        /// </summary>
        public static bool operator == (CFviBlobList ope1, CFviBlobList ope2)
        {
            if (object.ReferenceEquals(ope1, null))
            {
                return object.ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        public static bool operator != (CFviBlobList ope1, CFviBlobList ope2)
        {
            return !(ope1 == ope2);
        }

        [XmlIgnore]
        [ReadOnly(true)]
        [Browsable(false)]
        [Category("Parameter")]
        public virtual FHANDLE Handle
        {
            get
            {
                return this.m_Handle;
            }
            set
            {
                this.m_Handle = value;
            }
        }

        [XmlIgnore]
        [ReadOnly(true)]
        [Browsable(true)]
        [Category("Parameter")]
        public virtual UINT_ARRAY Numbers
        {
            get
            {
                return this.m_Numbers;
            }
            // Copies into the array created by _Constructor rather than storing value, so
            // m_Numbers keeps the same instance for the life of the list.
            set
            {
                this.m_Numbers.CopyFrom(value);
            }
        }

        [XmlIgnore]
        [ReadOnly(true)]
        [Browsable(false)]
        [Category("Parameter")]
        public virtual ValuePair<braderio.FHANDLE, uint> this[int index]
        {
            // Builds a new pair on each call: Value1 is always the list's handle and Value2 the
            // number at index; an out-of-range index goes to the Numbers indexer unchanged.
            get
            {
                ValuePair<FHANDLE,uint> pair = new ValuePair<FHANDLE,uint>();
                pair.Value1 = this.Handle;
                pair.Value2 = this.Numbers[index];
                return pair;
            }
        }

        /// <summary>
        /// Count is read once here, so the enumerator keeps that length even if the list is sorted,
        /// refiltered or cleared while it runs.
        /// </summary>
        public virtual IEnumerator GetEnumerator()
        {
            return new CFviBlobListEnumerator(this, this.Count);
        }

        public virtual IEnumerator<ValuePair<FHANDLE,uint>> GetEnumeratorExplicit()
        {
            return new CFviBlobListEnumerator(this, this.Count);
        }

        /// <summary>
        /// Explicit generic implementation so a foreach over the generic interface reaches the same
        /// enumerator as GetEnumeratorExplicit.
        /// </summary>
        IEnumerator<ValuePair<FHANDLE,uint>> System.Collections.Generic.IEnumerable<ValuePair<FHANDLE,uint>>.GetEnumerator()
        {
            return this.GetEnumeratorExplicit();
        }

        [XmlIgnore]
        [ReadOnly(true)]
        [CFviDescription("P:FVIL.Blob.CFviBlobList.Count")]
        [Category("Parameter")]
        public virtual int Count
        {
            get
            {
                return this.Numbers.Count;
            }
        }

        public virtual void Clear()
        {
            this.Numbers.Clear();
        }

        /// <summary>
        /// Passes the handle and this list's own Numbers array; the method does nothing else, so
        /// any change to the list comes from Function.
        /// </summary>
        public virtual void RefilterList(IEnumerable<CFviBlobFilterRange> filters)
        {
            Function.GetRefilterList(this.Handle, filters, this.Numbers);
        }

        /// <summary>
        /// The three overloads differ only in how many sort keys reach Function.GetSortList: three,
        /// two or one, each key with its own direction.
        /// </summary>
        public virtual void SortList(FeatureType key1st, SortDirect direct1st, FeatureType key2nd, SortDirect direct2nd, FeatureType key3rd, SortDirect direct3rd)
        {
            Function.GetSortList(this.Handle, key1st, direct1st, key2nd, direct2nd, key3rd, direct3rd, this.Numbers);
        }

        public virtual void SortList(FeatureType key1st, SortDirect direct1st, FeatureType key2nd, SortDirect direct2nd)
        {
            Function.GetSortList(this.Handle, key1st, direct1st, key2nd, direct2nd, this.Numbers);
        }

        public virtual void SortList(FeatureType key1st, SortDirect direct1st)
        {
            Function.GetSortList(this.Handle, key1st, direct1st, this.Numbers);
        }

        public virtual void SpecialSortList(SortOrder order, CFviAngle angle)
        {
            Function.GetSpecialSortList(this.Handle, order, angle, this.Numbers);
        }

        /// <summary>
        /// Each branch converts every entry with data.CopyFrom(this[index]) and adds one double,
        /// reusing a single CFviBlobData for all entries. An unknown name throws INVALID_PARAMETER;
        /// with an empty list, any accepted name gives an empty value list to Statistics.Update.
        /// </summary>
        public virtual Statistics GetStatistics(string name)
        {
            Statistics statistics = new Statistics();
            List<double> values = new List<double>();
            int count = this.Count;
            CFviBlobData data = new CFviBlobData();

            if (name == "Center.X")
            {
                for (int index = 0; index < count; index++)
                {
                    data.CopyFrom(this[index]);
                    values.Add(data.Center.X);
                }
            }
            else if (name == "Center.Y")
            {
                for (int index = 0; index < count; index++)
                {
                    data.CopyFrom(this[index]);
                    values.Add(data.Center.Y);
                }
            }
            else if (name.StartsWith("Rect2Pos"))
            {
                int corner;
                if (name.StartsWith("Rect2Pos[0]"))
                {
                    corner = 0;
                }
                else if (name.StartsWith("Rect2Pos[1]"))
                {
                    corner = 1;
                }
                else if (name.StartsWith("Rect2Pos[2]"))
                {
                    corner = 2;
                }
                else if (name.StartsWith("Rect2Pos[3]"))
                {
                    corner = 3;
                }
                else
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Blob::CFviBlobList::GetStatistics");
                }

                bool useX;
                if (name.EndsWith(".X"))
                {
                    useX = true;
                }
                else if (name.EndsWith(".Y"))
                {
                    useX = false;
                }
                else
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Blob::CFviBlobList::GetStatistics");
                }

                for (int index = 0; index < count; index++)
                {
                    data.CopyFrom(this[index]);
                    // Any exception while reading the corner is caught and that entry adds no
                    // value, so this branch can gather fewer values than Count.
                    try
                    {
                        List<CFviPoint> points = data.Rect2Pos;
                        CFviPoint point = points[corner];
                        values.Add(useX ? point.X : point.Y);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else if (name == "CircmCircle.Radius")
            {
                for (int index = 0; index < count; index++)
                {
                    data.CopyFrom(this[index]);
                    values.Add(data.CircmCircle.Radius);
                }
            }
            else if (name == "EquivalentCircle.Radius")
            {
                for (int index = 0; index < count; index++)
                {
                    data.CopyFrom(this[index]);
                    values.Add(data.EquivalentCircle.Radius);
                }
            }
            else if (name == "EquivalentDisk.Radius")
            {
                for (int index = 0; index < count; index++)
                {
                    data.CopyFrom(this[index]);
                    values.Add(data.EquivalentDisk.Radius);
                }
            }
            else if (name == "EquivalentEllipse.AxisX")
            {
                for (int index = 0; index < count; index++)
                {
                    data.CopyFrom(this[index]);
                    values.Add(data.EquivalentEllipse.AxisX);
                }
            }
            else if (name == "EquivalentEllipse.AxisY")
            {
                for (int index = 0; index < count; index++)
                {
                    data.CopyFrom(this[index]);
                    values.Add(data.EquivalentEllipse.AxisY);
                }
            }
            else if (name == "EquivalentEllipse.Angle.Degree")
            {
                for (int index = 0; index < count; index++)
                {
                    data.CopyFrom(this[index]);
                    values.Add(data.EquivalentEllipse.Angle.Degree);
                }
            }
            else if (name == "EquivalentEllipse.Angle.Radian")
            {
                for (int index = 0; index < count; index++)
                {
                    data.CopyFrom(this[index]);
                    values.Add(data.EquivalentEllipse.Angle.Radian);
                }
            }
            else if (name == "Boundary.Count")
            {
                for (int index = 0; index < count; index++)
                {
                    data.CopyFrom(this[index]);
                    // The array returned by GetBoundary is disposed after its Count is taken, once
                    // per entry.
                    PNT_T_ARRAY boundary = data.GetBoundary();
                    values.Add(boundary.Count);
                    if (boundary != null)
                    {
                        ((IDisposable)boundary).Dispose();
                    }
                }
            }
            else if (name == "BoundaryInternal.Count")
            {
                for (int index = 0; index < count; index++)
                {
                    data.CopyFrom(this[index]);
                    // GetBoundaryEx fills an array made here, called with 0, null and false; only
                    // the point count is kept before the array is disposed.
                    PNT_T_ARRAY boundary = new PNT_T_ARRAY();
                    data.GetBoundaryEx(0, null, boundary, false);
                    values.Add(boundary.Count);
                    if (boundary != null)
                    {
                        ((IDisposable)boundary).Dispose();
                    }
                }
            }
            else if (name == "Convex2d.Count")
            {
                for (int index = 0; index < count; index++)
                {
                    data.CopyFrom(this[index]);
                    PNT_T_ARRAY convex = data.GetConvex2d();
                    values.Add(convex.Count);
                    if (convex != null)
                    {
                        ((IDisposable)convex).Dispose();
                    }
                }
            }
            else
            {
                // The name must match a public property of CFviBlobData, otherwise
                // INVALID_PARAMETER is thrown before the loop starts.
                PropertyInfo property = typeof(CFviBlobData).GetProperty(name);
                if (property == null)
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Blob::CFviBlobList::GetStatistics");
                }
                for (int index = 0; index < count; index++)
                {
                    data.CopyFrom(this[index]);
                    property = data.GetType().GetProperty(name);
                    // Only double, int, uint, long and ulong properties add values; a property of
                    // any other type adds nothing, so the result can be empty even for a non-empty
                    // list.
                    if (property.PropertyType == typeof(double))
                    {
                        values.Add((double)property.GetValue(data, null));
                    }
                    else if (property.PropertyType == typeof(int))
                    {
                        values.Add((int)property.GetValue(data, null));
                    }
                    else if (property.PropertyType == typeof(uint))
                    {
                        values.Add((uint)property.GetValue(data, null));
                    }
                    else if (property.PropertyType == typeof(long))
                    {
                        values.Add((long)property.GetValue(data, null));
                    }
                    else if (property.PropertyType == typeof(ulong))
                    {
                        values.Add((ulong)property.GetValue(data, null));
                    }
                }
            }

            // Statistics.Update receives exactly the values gathered, which may be fewer than
            // Count.
            statistics.Update(values);
            return statistics;
        }

        /// <summary>
        /// Release runs only when disposing is true; a call with false does nothing.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.Release();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

namespace FVIL
{
    /// <summary>
    /// Walks a CFviBlobList by position, starting before the first entry at -1, and reads each pair
    /// fresh from the list's indexer.
    /// </summary>
    internal class CFviBlobListEnumerator : IEnumerator<ValuePair<braderio.FHANDLE,uint>>
    {
        public Blob.CFviBlobList Body;
        public int Length;
        public int Index;
        public CFviBlobListEnumerator(Blob.CFviBlobList body, int length)
        {
            this.Body = body;
            this.Length = length;
            this.Index = -1;
        }

        /// <summary>
        /// Index advances on every call, even past the end, and true is returned only while it lies
        /// in 0..Length-1; with Length 3 the calls return true, true, true, then false.
        /// </summary>
        public virtual bool MoveNext()
        {
            int next = this.Index + 1;
            this.Index = next;
            return (0 <= next) && (next < this.Length);
        }

        public virtual void Reset()
        {
            this.Index = -1;
        }

        [XmlIgnore]
        [ReadOnly(true)]
        ValuePair<braderio.FHANDLE, uint> System.Collections.Generic.IEnumerator<ValuePair<braderio.FHANDLE, uint>>.Current
        {
            get
            {
                // Read before the first MoveNext or after the end, this passes -1 or Length to the
                // list's indexer.
                return this.Body[this.Index];
            }
        }

        [XmlIgnore]
        [ReadOnly(true)]
        public virtual object Current
        {
            get
            {
                return this.Body[this.Index];
            }
        }

        /// <summary>
        /// Holds nothing to release; Dispose is here because IEnumerator requires it.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
