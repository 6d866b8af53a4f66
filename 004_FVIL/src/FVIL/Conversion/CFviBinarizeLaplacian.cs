/*
 * Wraps a native Laplacian-based binarization object as a conversion with one source image and one
 * destination image. EdgeFactor is a parameter that lives only in the native object: its getter
 * and setter go through Body, and GetObjectData, CopyFrom and Equals all include it. Thresholds is
 * an output that LoadFromBody copies out of the native list after the base state loads. Execute
 * and Validate forward to the base class and rethrow its errors tagged with this class's path.
 */
namespace FVIL.Conversion
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using System.Security;
    using FVCL.Conversion;

    [
        Serializable(),
    ]
    public partial class CFviBinarizeLaplacian : CFviConversion
    {
        /// <summary>
        /// Hides the base constant, so _Constructor creates exactly one source image slot and one
        /// destination image slot.
        /// </summary>
        public new const int SrcImageCount = 1;
        public new const int DstImageCount = 1;

        /// <summary>
        /// Holds the managed mirror of the native thresholds; it is refilled but never reassigned
        /// after _Constructor.
        /// </summary>
        protected List<int> m_Thresholds;

        /// <summary>
        /// The threshold list is null until this method runs.
        /// </summary>
        internal void _Constructor()
        {
            ResizeSrcImages(SrcImageCount);
            ResizeDstImages(DstImageCount);
            m_Thresholds = new List<int>();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviBinarizeLaplacian(IntPtr body) : base(body) {
            // The finally block disposes the object when _Constructor throws, because the flag is
            // set only after a successful return.
            bool flag = false;
            try
            {
                _Constructor();
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }
 


        [
            SecurityPermission(SecurityAction.Demand, SerializationFormatter=true),
        ]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            // The value is read from the native object and boxed, so AddValue stores it under
            // "EdgeFactor" with the runtime type Int32.
            object edgeFactor = this.EdgeFactor;
            info.AddValue("EdgeFactor", edgeFactor, edgeFactor.GetType());
}


        public override object Clone()
        {
            // Builds a new instance and copies into it through CopyFrom, which gives the clone its
            // own threshold list.
            var ret = new CFviBinarizeLaplacian();
            ret.CopyFrom(this);
            return ret;
        }

        public override object CopyFrom(object Object)
        {
            // Copying onto itself returns immediately.
            if (ReferenceEquals(Object, this))
            {
                return this;
            }

            base.CopyFrom(Object);
            var obj = (CFviBinarizeLaplacian)Object;
            // Setting through the property lets the native side reject the value with
            // INVALID_PARAMETER, in which case the thresholds are not copied.
            this.EdgeFactor = obj.EdgeFactor;

            Thresholds = obj.Thresholds;


            return this;
        }

        [
            return: MarshalAs(UnmanagedType.U1)
        ]
        public override bool Equals(object Object)
        {
            // Null and objects of other runtime types return false before the cast.
            if (this.GetType().IsInstanceOfType(Object) == false)
            {
                return false;
            }

            try
            {
                var obj = (CFviBinarizeLaplacian) Object;


                // The cheaper native parameter comparison runs before the list comparison.
                if (this.EdgeFactor != obj.EdgeFactor){
                    return false;
                }

                // SequenceEqual compares count and order, so {3, 7} and {7, 3} are unequal.
                if (!Thresholds.SequenceEqual(obj.Thresholds))
                {
                    return false;
                }

                return base.Equals(Object);
            }
            catch (Exception e)
            {

            }

            // Reached only if comparing throws; the exception is treated as inequality.
            return false;
        }

        public override int GetHashCode()
        {
            // Returning one constant for all instances keeps the hash consistent with the
            // state-based Equals.
            return 0;
        }


        [
            return: MarshalAs(UnmanagedType.U1)
        ]
        public static bool operator ==(CFviBinarizeLaplacian ope1, CFviBinarizeLaplacian ope2)
        {
            // Null equals only null; otherwise the result comes from Equals.
            if (ReferenceEquals(ope1, null)) {
                return ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        [
            return: MarshalAs(UnmanagedType.U1)
        ]
        public static bool operator !=(CFviBinarizeLaplacian ope1, CFviBinarizeLaplacian ope2)
        {
            return !(ope1 == ope2) ? true : false;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            base.SaveToBody();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            base.LoadFromBody();

            unsafe {
                var body = ((CFvBinarizeLaplacian*)Body);
                // Resizes the list to the native count, padding with zeros, and the loop then
                // overwrites slots 0 to count minus 1 with the native values.
                m_Thresholds.Resize((int)body->thresholds.GetCount(), 0);

                for (uint i=0; i<((CFvBinarizeLaplacian*)Body)->thresholds.GetCount(); i++)
                {
                    body = ((CFvBinarizeLaplacian*)Body);
                    m_Thresholds[(int)i] = body->thresholds[i];
                }
            }
        }




        public override void Execute()
        {
            try
            {
                base.Execute();
            }
            catch (CFviException ex)
            {
                // The native error code is kept and the location is replaced with this method's
                // path.
                throw new CFviException(ex.ErrorCode, "FVIL::Conversion::CFviBinarizeLaplacian::Execute");
            }
        }

        [
            return: MarshalAs(UnmanagedType.U1)
        ]
        public override bool IsValid()
        {
            return base.IsValid();
        }

        public override void Validate(
            int option
        )
        {
            try
            {
                base.Validate(
                    option
                );
            }
            catch (CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Conversion::CFviBinarizeLaplacian::Validate");
            }
        }

        public override void Validate()
        {
            try
            {
                base.Validate();
            }
            catch (CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Conversion::CFviBinarizeLaplacian::Validate");
            }
        }



    

        public static int CheckValidity(FVIL.Data.CFviImage src)
        {
            unsafe
            {
                // Sends the image's native pointer to the native check and passes its integer
                // result straight back.
                return (CFvBinarizeLaplacian.CheckValidity(src._fvcl()));
            }
        }

        [
            Category("Parameter"),
            CFviDescription("P:FVIL.Conversion.CFviBinarizeLaplacian.EdgeFactor"),
        ]
        public virtual int EdgeFactor
        {
            get
            {
    unsafe {
        // Read fresh from the native object on every call.
        return ((CFvBinarizeLaplacian*)(Body))->GetEdgeFactor();
                }
            }
            set
            {
unsafe {
                // The native side decides which values are accepted and returns false for the
                // rest, and that false is turned into an INVALID_PARAMETER exception.
                if (!((CFvBinarizeLaplacian*)(Body))->SetEdgeFactor(value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Conversion::CFviBinarizeLaplacian::EdgeFactor::set");
                }
                }
            }
        }

        [
            ReadOnly(true),
            Category("OUT"),
            CFviDescription("P:FVIL.Conversion.CFviBinarizeLaplacian.Thresholds"),
        ]
        public virtual List<int> Thresholds
        {
            get
            {
                // The internal list is returned directly, so caller edits affect Equals and
                // CopyFrom.
                return m_Thresholds;
            }
            set
            {
            // Assigning the list to itself would otherwise clear it and leave it empty.
            if (object.ReferenceEquals(value, m_Thresholds)) return;
            m_Thresholds.Clear();
            foreach(int item in value)
            {
            m_Thresholds.Add(item);
            }
            }
        }


        internal unsafe CFvBinarizeLaplacian* _fvcl()
        {
            // The pointer holds only as long as Body refers to the native object.
            return (CFvBinarizeLaplacian*)Body;
        }


        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(
            [MarshalAs(UnmanagedType.U1)] bool A_0
        )
        {
            if (A_0)
            {
try {
} finally {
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
