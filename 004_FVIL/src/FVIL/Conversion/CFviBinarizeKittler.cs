/*
 * Wraps a native Kittler binarization object as a conversion with one source image and one
 * destination image, and keeps a managed mirror of the thresholds it reports. After
 * base.LoadFromBody has run, LoadFromBody copies the native threshold list into m_Thresholds.
 * Clone, CopyFrom and Equals work on that mirrored list together with whatever the base class
 * holds. Execute and both Validate overloads call the base class and rethrow its errors with this
 * class's location.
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
    public partial class CFviBinarizeKittler : CFviConversion
    {
        /// <summary>
        /// Hides the inherited constant; the constructor uses it to size the source image list to
        /// one.
        /// </summary>
        public new const int SrcImageCount = 1;
        public new const int DstImageCount = 1;

        /// <summary>
        /// Created once by _Constructor; later updates refill it in place.
        /// </summary>
        protected List<int> m_Thresholds;

        /// <summary>
        /// Must complete before Thresholds or LoadFromBody is used, since the list is null until
        /// here.
        /// </summary>
        internal void _Constructor()
        {
            ResizeSrcImages(SrcImageCount);
            ResizeDstImages(DstImageCount);
            m_Thresholds = new List<int>();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviBinarizeKittler(IntPtr body) : base(body) {
            // If _Constructor fails, the flag is still false, so the finally block disposes the
            // object before the exception leaves.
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
 

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override void _Deserialize(SerializationInfo info, StreamingContext context)
        {
            base._Deserialize(info, context);
        }

        [
            SecurityPermission(SecurityAction.Demand, SerializationFormatter=true),
        ]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }



        public override object Clone()
        {
            // Cloning reuses CopyFrom, and the Thresholds setter copies elements, so the two
            // instances do not share a list.
            var ret = new CFviBinarizeKittler();
            ret.CopyFrom(this);
            return ret;
        }

        public override object CopyFrom(object Object)
        {
            // Self-copy is a no-op that returns this.
            if (ReferenceEquals(Object, this))
            {
                return this;
            }

            base.CopyFrom(Object);
            // An argument of another type throws InvalidCastException here, after base.CopyFrom
            // has already run.
            var obj = (CFviBinarizeKittler)Object;


            Thresholds = obj.Thresholds;


            return this;
        }

        [
            return: MarshalAs(UnmanagedType.U1)
        ]
        public override bool Equals(object Object)
        {
            // Rejects null and objects whose type is not this runtime type or derived from it.
            if (this.GetType().IsInstanceOfType(Object) == false)
            {
                return false;
            }

            try
            {
                var obj = (CFviBinarizeKittler)Object;


                // Lists must match in length and element order.
                if (!Thresholds.SequenceEqual(obj.Thresholds))
                {
                    return false;
                }

                return base.Equals(Object);
            }
            catch (Exception e)
            {

            }

            // Any exception raised during the comparison ends here as false.
            return false;
        }

        public override int GetHashCode()
        {
            // A fixed hash code keeps equal objects hashing equal while the compared state
            // changes.
            return 0;
        }


        [
            return: MarshalAs(UnmanagedType.U1)
        ]
        public static bool operator ==(CFviBinarizeKittler ope1, CFviBinarizeKittler ope2)
        {
            // Null equals only null; a non-null left side defers to Equals.
            if (ReferenceEquals(ope1, null)) {
                return ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        [
            return: MarshalAs(UnmanagedType.U1)
        ]
        public static bool operator !=(CFviBinarizeKittler ope1, CFviBinarizeKittler ope2)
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
                var body = ((CFvBinarizeKittler*)Body);
                // The list is first resized to the native count with zeros, then each slot is
                // overwritten; a native count of 4 gives four zeros, which the loop replaces one
                // by one.
                m_Thresholds.Resize((int)body->thresholds.GetCount(), 0);

                for (uint i=0; i<((CFvBinarizeKittler*)Body)->thresholds.GetCount(); i++)
                {
                    body = ((CFvBinarizeKittler*)Body);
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
                // The error code is kept and the location becomes this method's path.
                throw new CFviException(ex.ErrorCode, "FVIL::Conversion::CFviBinarizeKittler::Execute");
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
                throw new CFviException(ex.ErrorCode, "FVIL::Conversion::CFviBinarizeKittler::Validate");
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
                throw new CFviException(ex.ErrorCode, "FVIL::Conversion::CFviBinarizeKittler::Validate");
            }
        }



    

        public static int CheckValidity(FVIL.Data.CFviImage src)
        {
            unsafe
            {
                // Hands the image's native pointer to the native check and returns its integer
                // code.
                return (CFvBinarizeKittler.CheckValidity(src._fvcl()));
            }
        }



        [
            ReadOnly(true),
            Category("OUT"),
            CFviDescription("P:FVIL.Conversion.CFviBinarizeKittler.Thresholds"),
        ]
        public virtual List<int> Thresholds
        {
            get
            {
                // Callers get the internal list, so their edits change this object's state.
                return m_Thresholds;
            }
            set
            {
            // Guards against clearing the list and then reading from it when a caller assigns the
            // list to itself.
            if (object.ReferenceEquals(value, m_Thresholds)) return;
            m_Thresholds.Clear();
            // Passing null throws here, after the list has already been emptied.
            foreach(int item in value)
            {
            m_Thresholds.Add(item);
            }
            }
        }


        internal unsafe CFvBinarizeKittler* _fvcl()
        {
            // Usable only while Body refers to the native object.
            return (CFvBinarizeKittler*)Body;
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
