/*
 * Wraps a native edge-correlation parameter block, reached through the inherited Body pointer, and
 * exposes six settings (EdgeThreshold, NmsLength, RegionWidth, RegionHeight, SigmoidK,
 * VarThreshold) as properties. These properties read and write the native object directly and keep
 * no managed copy. Each setter calls the matching native setter and turns a false return into a
 * CFviException with INVALID_PARAMETER. CopyFrom, Equals and GetObjectData all go through those
 * same properties, so copying, comparing and serializing see the current native values. Clone
 * builds a fresh instance and fills it through CopyFrom.
 */
using FVCL;
using FVCL.Edge;
using FVIL;
using FVIL.Data;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DRAVELIN.Edge
{
    [Serializable]
    public partial class CFviEdge2DCorrelationParam : CFviDataObject
    {
        /// <summary>
        /// Type identifier that GetDataID returns.
        /// </summary>
        public const int DataID = 1023;

        internal void _Constructor()
        {
        }

        /// <summary>
        /// Wraps the native parameter object at the given address through the base constructor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviEdge2DCorrelationParam(IntPtr body)
            : base(body)
        {
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is stored first; each setting is then read live from the native object
            // and stored under its property name, and those names are what a reader of this data
            // must look up.
            base.GetObjectData(info, context);
            int edgeThreshold = EdgeThreshold;
            info.AddValue("EdgeThreshold", edgeThreshold);
            int nmsLength = NmsLength;
            info.AddValue("NmsLength", nmsLength);
            int regionWidth = RegionWidth;
            info.AddValue("RegionWidth", regionWidth);
            int regionHeight = RegionHeight;
            info.AddValue("RegionHeight", regionHeight);
            double sigmoidK = SigmoidK;
            info.AddValue("SigmoidK", sigmoidK);
            double varThreshold = VarThreshold;
            info.AddValue("VarThreshold", varThreshold);
        }

        private void _Destructor()
        {
        }

        public override int GetDataID()
        {
            return DataID;
        }

        public override object Clone()
        {
            // The new instance comes from the parameterless constructor, and CopyFrom then pushes
            // every setting into its native object.
            CFviEdge2DCorrelationParam fviEdge2DCorrelationParam = new CFviEdge2DCorrelationParam();
            fviEdge2DCorrelationParam.CopyFrom(this);
            return fviEdge2DCorrelationParam;
        }

        public override object CopyFrom(object @object)
        {
            // Copying onto itself would only read and rewrite each native value, so it returns at
            // once.
            if (object.ReferenceEquals(@object, this))
            {
                return this;
            }
            base.CopyFrom(@object);
            // The cast throws InvalidCastException when the source is neither this type nor a
            // subclass, and base.CopyFrom has already run by then.
            CFviEdge2DCorrelationParam fviEdge2DCorrelationParam = (CFviEdge2DCorrelationParam)@object;
            // Each assignment goes through a native setter, so a value the native side rejects
            // throws here and leaves the fields before it already copied.
            EdgeThreshold = fviEdge2DCorrelationParam.EdgeThreshold;
            NmsLength = fviEdge2DCorrelationParam.NmsLength;
            RegionWidth = fviEdge2DCorrelationParam.RegionWidth;
            RegionHeight = fviEdge2DCorrelationParam.RegionHeight;
            SigmoidK = fviEdge2DCorrelationParam.SigmoidK;
            VarThreshold = fviEdge2DCorrelationParam.VarThreshold;
            return this;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviEdge2DCorrelationParam ope1, CFviEdge2DCorrelationParam ope2)
        {
            // Two null operands compare equal and a null against a non-null does not; otherwise
            // the result is Equals called on the left operand.
            if (object.ReferenceEquals(ope1, null))
            {
                return object.ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviEdge2DCorrelationParam ope1, CFviEdge2DCorrelationParam ope2)
        {
            return !(ope1 == ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object @object)
        {
            // IsInstanceOfType rejects null and accepts this runtime type or a subclass, so
            // a.Equals(b) can be true while b.Equals(a) is false when b is a subclass instance.
            if (!GetType().IsInstanceOfType(@object))
            {
                return false;
            }
            // Any exception thrown while reading native values is turned into false instead of
            // propagating.
            try
            {
                CFviEdge2DCorrelationParam fviEdge2DCorrelationParam = (CFviEdge2DCorrelationParam)@object;
                if (EdgeThreshold != fviEdge2DCorrelationParam.EdgeThreshold)
                {
                    return false;
                }
                if (NmsLength != fviEdge2DCorrelationParam.NmsLength)
                {
                    return false;
                }
                if (RegionWidth != fviEdge2DCorrelationParam.RegionWidth)
                {
                    return false;
                }
                if (RegionHeight != fviEdge2DCorrelationParam.RegionHeight)
                {
                    return false;
                }
                // Plain comparison on doubles: NaN never equals itself, so a parameter holding NaN
                // in SigmoidK or VarThreshold is unequal even to its own clone.
                if (SigmoidK != fviEdge2DCorrelationParam.SigmoidK)
                {
                    return false;
                }
                if (VarThreshold != fviEdge2DCorrelationParam.VarThreshold)
                {
                    return false;
                }
                // The base comparison runs only after all six settings match.
                return base.Equals(@object);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // A constant hash keeps equal objects hashing alike even though every compared value
            // can change through the setters; every instance shares this one value.
            return 0;
        }

        /// <summary>
        /// Empty because this class keeps no managed copy of its settings; the properties already
        /// write to the native object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
        }

        /// <summary>
        /// Likewise nothing to pull back, since each getter reads the native object on every call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
        }

        /// <summary>
        /// The six settings share one pattern. The getter returns the native value. The setter
        /// hands the value to the native setter and, when that returns false, throws CFviException
        /// with INVALID_PARAMETER and a location string naming the property. Which values are
        /// accepted is decided by the native side alone.
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:DRAVELIN.Edge.CFviEdge2DCorrelationParam.EdgeThreshold")]
        public virtual unsafe int EdgeThreshold
        {
            get
            {
                return ((CFvEdge2DCorrelationParam*)Body.ToPointer())->GetEdgeThreshold();
            }
            set
            {
                if (!((CFvEdge2DCorrelationParam*)Body.ToPointer())->SetEdgeThreshold(value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Edge::CFviEdge2DCorrelationParam::EdgeThreshold::set");
                }
            }
        }

        [CFviDescription("P:DRAVELIN.Edge.CFviEdge2DCorrelationParam.NmsLength")]
        [Category("Parameter")]
        public virtual unsafe int NmsLength
        {
            get
            {
                return ((CFvEdge2DCorrelationParam*)Body.ToPointer())->GetNmsLength();
            }
            set
            {
                if (!((CFvEdge2DCorrelationParam*)Body.ToPointer())->SetNmsLength(value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Edge::CFviEdge2DCorrelationParam::NmsLength::set");
                }
            }
        }

        [CFviDescription("P:DRAVELIN.Edge.CFviEdge2DCorrelationParam.RegionWidth")]
        [Category("Parameter")]
        public virtual unsafe int RegionWidth
        {
            get
            {
                return ((CFvEdge2DCorrelationParam*)Body.ToPointer())->GetRegionWidth();
            }
            set
            {
                if (!((CFvEdge2DCorrelationParam*)Body.ToPointer())->SetRegionWidth(value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Edge::CFviEdge2DCorrelationParam::RegionWidth::set");
                }
            }
        }

        [CFviDescription("P:DRAVELIN.Edge.CFviEdge2DCorrelationParam.RegionHeight")]
        [Category("Parameter")]
        public virtual unsafe int RegionHeight
        {
            get
            {
                return ((CFvEdge2DCorrelationParam*)Body.ToPointer())->GetRegionHeight();
            }
            set
            {
                if (!((CFvEdge2DCorrelationParam*)Body.ToPointer())->SetRegionHeight(value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Edge::CFviEdge2DCorrelationParam::RegionHeight::set");
                }
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:DRAVELIN.Edge.CFviEdge2DCorrelationParam.SigmoidK")]
        public virtual unsafe double SigmoidK
        {
            get
            {
                return ((CFvEdge2DCorrelationParam*)Body.ToPointer())->GetSigmoidK();
            }
            set
            {
                if (!((CFvEdge2DCorrelationParam*)Body.ToPointer())->SetSigmoidK(value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Edge::CFviEdge2DCorrelationParam::SigmoidK::set");
                }
            }
        }

        [CFviDescription("P:DRAVELIN.Edge.CFviEdge2DCorrelationParam.VarThreshold")]
        [Category("Parameter")]
        public virtual unsafe double VarThreshold
        {
            get
            {
                return ((CFvEdge2DCorrelationParam*)Body.ToPointer())->GetVarThreshold();
            }
            set
            {
                if (!((CFvEdge2DCorrelationParam*)Body.ToPointer())->SetVarThreshold(value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Edge::CFviEdge2DCorrelationParam::VarThreshold::set");
                }
            }
        }

        /// <summary>
        /// Gives internal callers the typed native pointer, rebuilt from Body on each call.
        /// </summary>
        internal unsafe CFvEdge2DCorrelationParam* _fvcl()
        {
            return (CFvEdge2DCorrelationParam*)Body.ToPointer();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // When disposing, _Destructor runs first, and the finally block makes sure
            // base.Dispose(true) still runs if it throws; the finalizer path skips _Destructor and
            // calls base.Dispose(false) only.
            if (disposing)
            {
                try
                {
                    _Destructor();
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
