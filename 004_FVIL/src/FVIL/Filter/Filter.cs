/*
 * Wraps native FVCL filter objects in managed classes that keep a pointer to the native object in
 * Body and read or write almost every property straight through it. CFviFilterKernel is a
 * rectangular matrix of double coefficients with a denominator and an anchor point. It persists
 * through binary serialization (GetObjectData and _Deserialize) and through XML (WriteXml and
 * ReadXml), each pair using one field order. The three filter classes each size one source and one
 * destination image slot on construction and delegate Execute and Validate to the base, rethrowing
 * failures under their own names. CFviArbitraryKernelFilter exposes the kernel held by its native
 * filter through a CFviFilterKernel wrapper built over that same native kernel pointer.
 */
using System;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using FVCL;

namespace FVIL.Filter {
    [Serializable()]
    public partial class CFviFilterKernel : FVIL.Data.CFviDataObject, FVIL.IFviFileAccess, System.Xml.Serialization.IXmlSerializable {
        /// <summary>
        /// Identifier returned by GetDataID for kernel objects.
        /// </summary>
        public const int DataID = 1010;
        
        /// <summary>
        /// Typed view of Body; the members below repeat this same cast inline before each native
        /// call.
        /// </summary>
        internal unsafe FVCL.Filter.CFvFilterKernel* _fvcl() {
            {
                return ((FVCL.Filter.CFvFilterKernel*)Body.ToPointer());
            }
        }

        /// <summary>
        /// No setup is done here beyond what the base(body) constructor performs.
        /// </summary>
        internal void _Constructor() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviFilterKernel(IntPtr body
        ) : 
                base(body) {
        }

        /// <summary>
        /// Restores in a fixed order: base state, then the size, then Denom and Anchor, then the
        /// coefficients. The size goes first so that every indexer write below falls inside the
        /// resized matrix. Any exception inside the try is caught and dropped, so a short Data
        /// array stops the restore partway and keeps the values already applied.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override void _Deserialize(SerializationInfo info, StreamingContext context) {
            base._Deserialize(info, context);
            try {
                // The current Rows and Columns are passed along with the keys; the values read
                // back drive both Resize and the loop bounds below.
                int rows = SerializationHelper.GetValue(info, "Rows", Rows);
                int columns = SerializationHelper.GetValue(info, "Columns", Columns);
                // Resize rejects a rows or columns value below 1 with a CFviException, which the
                // catch below absorbs before any coefficient is written.
                Resize(rows, columns);
                Denom = SerializationHelper.GetValue(info, "Denom", Denom);
                {
                    System.Drawing.Point tmp_Anchor = Anchor;
                    Anchor = SerializationHelper.GetValue(info, "Anchor", tmp_Anchor);
                }
                // Data holds the coefficients row by row, as GetObjectData wrote them: with 3 rows
                // and 2 columns, element [2,1] is at index 2*2+1 = 5, the last of 6.
                double[] Data = SerializationHelper.GetDoubleArray(info, "Data");
                int index = 0;
                for (int y = 0; (y < rows); y++) {
                    for (int x = 0; (x < columns); x++) {
                        {
                            double tmp_Item_x_y = Data[index++];
                            this[y, x] = tmp_Item_x_y;
                        }
                    }
                }
            }
            catch (System.Exception) {
            }
        }

        /// <summary>
        /// Reads the elements in the order WriteXml writes them: AllocateOption, a Resize group
        /// with Rows and Columns, Denom, Anchor, then an Item block of row elements each holding
        /// col values. Resize is applied before the Item block so that the coefficient loop walks
        /// the new size.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected virtual bool _ReadElement(System.Xml.XmlReader reader) {
            
            {
                int AllocateOption_tmp_local4_ret = ((int)(Module1.ReadXmlElement(reader, "AllocateOption", typeof(int))));
                int AllocateOption_tmp_local4 = AllocateOption_tmp_local4_ret
                ;                AllocateOption = AllocateOption_tmp_local4;
            }
            // Rows and Columns are read only when an element follows the Resize start tag;
            // otherwise the current size is kept.
            reader.ReadStartElement("Resize");
            if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                {
                    int Rows_tmp_local5_ret = ((int)(Module1.ReadXmlElement(reader, "Rows", typeof(int))));
                    int Rows_tmp_local5 = Rows_tmp_local5_ret
                    ;                    {
                        int Columns_tmp_local6_ret = ((int)(Module1.ReadXmlElement(reader, "Columns", typeof(int))));
                        int Columns_tmp_local6 = Columns_tmp_local6_ret;
                        // Both values are read before the call, so the kernel is resized once,
                        // straight to its final shape.
                        Resize(Rows_tmp_local5, Columns_tmp_local6);
                    }
                }
                reader.ReadEndElement();
            }
            {
                double Denom_tmp_local7_ret = ((double)(Module1.ReadXmlElement(reader, "Denom", typeof(double))));
                double Denom_tmp_local7 = Denom_tmp_local7_ret
                ;                Denom = Denom_tmp_local7;
            }
            {
                System.Drawing.Point Anchor_tmp_local8 = (System.Drawing.Point)Module1.ReadXmlElement(reader, "Anchor", typeof(System.Drawing.Point));
                Anchor = Anchor_tmp_local8;
            }
            // An Item element is optional; when it is absent or empty, the coefficients stay as
            // they were after the resize.
            if ((reader.Name == "Item")) {
                if (reader.IsEmptyElement) {
                    reader.ReadStartElement(reader.Name);
                }
                else {
                    reader.ReadStartElement(reader.Name);
                    // Captured after Resize, so the loop expects exactly Rows row elements of
                    // Columns col elements each; a mismatch makes ReadStartElement or
                    // ReadEndElement throw XmlException.
                    int rows = Rows;
                    int columns = Columns;
                    for (int y = 0; (y < rows); y++) {
                        reader.ReadStartElement("row");
                        for (int x = 0; (x < columns); x++) {
                            {
                                double item_tmp_local9 = ((double)(Module1.ReadXmlElement(reader, "col", typeof(double))));
                                this[y, x] = item_tmp_local9;
                            }
                        }
                        reader.ReadEndElement();
                    }
                    reader.ReadEndElement();
                }
            }
            // Returns true whenever it finishes; a malformed document surfaces as an exception
            // from the reader, not as false.
            return true;
        }

        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
            int rows = Rows;
            int columns = Columns;
            info.AddValue("Rows", Rows);
            info.AddValue("Columns", Columns);
            info.AddValue("Denom", Denom);
            {
                System.Drawing.Point tmps = Anchor;
                info.AddValue("Anchor", tmps)
                ;            }
            // The array length is rows*columns, and the nested loops fill it row by row: a 3x3
            // kernel gives 9 entries, with [1,0] at index 3.
            double[] Data = new double[(columns * rows)];
            int index = 0;
            for (int y = 0; (y < rows); y++) {
                for (int x = 0; (x < columns); x++) {
                    Data[index++] = this[y, x];
                }
            }
            info.AddValue("Data", Data);
        }

        /// <summary>
        /// Consumes the wrapping start tag, reads the content through _ReadElement, then consumes
        /// the matching end tag; WriteXml writes only the content, because XmlSerializer writes the
        /// wrapper element itself.
        /// </summary>
        public virtual void ReadXml(System.Xml.XmlReader reader) {
            reader.ReadStartElement();
            this._ReadElement(reader);
            reader.ReadEndElement();
        }

        /// <summary>
        /// Element order here must stay in step with _ReadElement, which reads the elements in
        /// sequence and not by name lookup.
        /// </summary>
        public virtual void WriteXml(System.Xml.XmlWriter writer) {
            Module1.WriteXmlElement(writer, "AllocateOption", this.AllocateOption);
            writer.WriteStartElement("Resize");
            {
                Module1.WriteXmlElement(writer, "Rows", this.Rows);
            }
            {
                Module1.WriteXmlElement(writer, "Columns", this.Columns);
            }
            writer.WriteEndElement();
            Module1.WriteXmlElement(writer, "Denom", this.Denom);
            {
                System.Drawing.Point tmp_Anchor = Anchor;
                Module1.WriteXmlElement(writer, "Anchor", tmp_Anchor);
            }
            // One row element per kernel row, each holding Columns col elements, so a 2x3 kernel
            // writes 2 rows of 3 values.
            writer.WriteStartElement(String.Format("Item"));
            {
                for (int row = 0; (row < this.Rows); row = (row + 1)) {
                    writer.WriteStartElement("row");
                    for (int col = 0; (col < this.Columns); col = (col + 1)) {
                        {
                            double tmp_col = this[row, col];
                            Module1.WriteXmlElement(writer, "col", tmp_col)
                            ;                        }
                    }
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Returning null follows the IXmlSerializable convention that no inline schema is
        /// provided.
        /// </summary>
        public virtual System.Xml.Schema.XmlSchema GetSchema() {
            return null;
        }

        /// <summary>
        /// Shrinks the native kernel to 1x1 during managed disposal. It does nothing when Body is
        /// already zero, and it swallows errors so that Dispose still reaches base.Dispose.
        /// </summary>
        private void _Disposing() {
            if ((Body == IntPtr.Zero)) {
                return;
            }
            try {
                IntPtr address = this.GetAddress();
                // Resizing is skipped only when the address is zero and the size is already 1x1.
                if (((address != IntPtr.Zero) 
                            || ((this.Rows > 1) 
                            || (this.Columns > 1)))) {
                    this.Resize(1, 1);
                }
            }
            catch (System.Exception) {
            }
        }

        public override int GetDataID() {
            return DataID;
        }

        public override object Clone() {
            // The copy is made through CopyFrom, so any member handled by CopyFrom reaches the
            // clone.
            CFviFilterKernel clone = new CFviFilterKernel();
            clone.CopyFrom(this);
            return clone;
        }

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool operator ==(FVIL.Filter.CFviFilterKernel ope1, FVIL.Filter.CFviFilterKernel ope2) {
            if ((((System.Object)(ope1)) == null)) {
                return (((System.Object)(ope2)) == null);
            }
            return ope1.Equals(ope2);
        }

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool operator !=(FVIL.Filter.CFviFilterKernel ope1, FVIL.Filter.CFviFilterKernel ope2) {
            return !(ope1 == ope2);
        }

        /// <summary>
        /// Constant, so any instances that Equals treats as equal share a hash code; hashed
        /// collections fall back to Equals for every lookup.
        /// </summary>
        public override int GetHashCode() {
            return 0;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody() {
        }

        /// <summary>
        /// Both sizes must be at least 1; a zero or negative value throws FVIL_E_BADPARAM before
        /// any native call, and a native failure throws with the error code the native object
        /// reports.
        /// </summary>
        public virtual unsafe void Resize(int rows, int columns) {
            if (((rows >= 1) 
                        && (columns >= 1))) {
                // The native call takes columns before rows, the reverse of this method's
                // parameter order.
                if (!(FVCL.Filter.CFvFilterKernel.Resize(((FVCL.Filter.CFvFilterKernel*)Body.ToPointer()), ((uint)(columns)), ((uint)(rows))))) {
                    throw new FVIL.CFviException(NativeMethods.GetErrorCode(((FVCL.CFvObject*)Body.ToPointer())), "FVIL::Filter::CFviFilterKernel::Resize");
                }
            }
            else {
                throw new FVIL.CFviException(FVIL.ErrorCode.FVIL_E_BADPARAM, "FVIL::Filter::CFviFilterKernel::Resize");
            }
        }

        /// <summary>
        /// Native pointer for the kernel obtained from the native object, wrapped in an IntPtr;
        /// _Disposing uses it to decide whether to shrink the kernel.
        /// </summary>
        public virtual unsafe IntPtr GetAddress() {
            return new System.IntPtr(FVCL.Filter.CFvFilterKernel.GetAddress(((FVCL.Filter.CFvFilterKernel*)Body.ToPointer())));
        }

        [System.Xml.Serialization.XmlIgnore()]
        [ReadOnly(true)]
        [Browsable(false)]
        public virtual unsafe IntPtr Handle {
            get {
                return new System.IntPtr(FVCL.Filter.CFvFilterKernel.GetHandle(((FVCL.Filter.CFvFilterKernel*)Body.ToPointer())));
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        [Category("Parameter")]
        [CFviDescription("P:FVIL.Filter.CFviFilterKernel.Size")]
        public virtual unsafe System.Drawing.Size Size {
            get {
                int Width_tmp = FVCL.Filter.CFvFilterKernel.GetColumns(((FVCL.Filter.CFvFilterKernel*)Body.ToPointer()));
                int Height_tmp = FVCL.Filter.CFvFilterKernel.GetRows(((FVCL.Filter.CFvFilterKernel*)Body.ToPointer()));
                return new System.Drawing.Size(Width_tmp, Height_tmp)
                ;            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        [Category("Parameter")]
        [CFviDescription("P:FVIL.Filter.CFviFilterKernel.Rows")]
        public virtual unsafe int Rows {
            get {
                return (FVCL.Filter.CFvFilterKernel.GetRows(((FVCL.Filter.CFvFilterKernel*)Body.ToPointer())));
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        [Category("Parameter")]
        [CFviDescription("P:FVIL.Filter.CFviFilterKernel.Columns")]
        public virtual unsafe int Columns {
            get {
                return (FVCL.Filter.CFvFilterKernel.GetColumns(((FVCL.Filter.CFvFilterKernel*)Body.ToPointer())));
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        [Category("Parameter")]
        [CFviDescription("P:FVIL.Filter.CFviFilterKernel.Denom")]
        public virtual unsafe double Denom {
            get {
                return FVCL.Filter.CFvFilterKernel.GetDenom(((FVCL.Filter.CFvFilterKernel*)Body.ToPointer()));
            }
            set {
                // A value the native object refuses makes the setter throw FVIL_E_BADPARAM instead
                // of storing it.
                if (!(FVCL.Filter.CFvFilterKernel.SetDenom(((FVCL.Filter.CFvFilterKernel*)Body.ToPointer()), value))) {
                    throw new FVIL.CFviException(FVIL.ErrorCode.FVIL_E_BADPARAM, "FVIL::Filter::CFviFilterKernel::Denom::set");
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        [Category("Parameter")]
        [CFviDescription("P:FVIL.Filter.CFviFilterKernel.Anchor")]
        public virtual unsafe System.Drawing.Point Anchor {
            get {
                // The getter reads the anchor coordinates straight from the native structure,
                // while the setter goes through SetAnchor so that the native code can refuse an
                // out-of-range point.
                FVCL.Filter.CFvFilterKernel* k = (FVCL.Filter.CFvFilterKernel*)Body.ToPointer();
                return new System.Drawing.Point(k->AnchorX, k->AnchorY);
            }
            set {
                // Refused coordinates throw FVIL_E_BADPARAM, and the native kernel keeps its
                // previous anchor.
                if (!(FVCL.Filter.CFvFilterKernel.SetAnchor(((FVCL.Filter.CFvFilterKernel*)Body.ToPointer()), value.X, value.Y))) {
                    throw new FVIL.CFviException(FVIL.ErrorCode.FVIL_E_BADPARAM, "FVIL::Filter::CFviFilterKernel::Anchor::set");
                }
            }
        }
        
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0) {
            // On managed disposal the kernel is shrunk first, and base.Dispose(true) runs in
            // finally so that base cleanup happens even if _Disposing throws.
            if (A_0) {
                try {
                    {
                        this._Disposing();
                    }
                }
                finally {
                    base.Dispose(true);
                }
            }
            else {
                base.Dispose(false);
            }
        }
    }

    [Serializable()]
    public partial class CFviArbitraryKernelFilter : FVIL.Filter.CFviFilter {
        public const int SrcImageCount = 1;
        public const int DstImageCount = 1;
        
        /// <summary>
        /// Wrapper over the native kernel that belongs to this filter's native object, created in
        /// _Constructor rather than holding a separate native kernel.
        /// </summary>
        protected FVIL.Filter.CFviFilterKernel m_Kernel;
        
        /// <summary>
        /// Sets one source and one destination image slot, then wraps the native filter's kernel
        /// pointer so that changes made through Kernel reach the native filter.
        /// </summary>
        internal unsafe void _Constructor() {
            this.ResizeSrcImages(FVIL.Filter.CFviArbitraryKernelFilter.SrcImageCount);
            this.ResizeDstImages(FVIL.Filter.CFviArbitraryKernelFilter.DstImageCount);
            {
                FVIL.Filter.CFviFilterKernel tmp_local10_ret;
                System.IntPtr FVCL__Filter__CFviArbitraryKernelFilter__Kernel = new System.IntPtr(FVCL.Filter.CFvArbitraryKernelFilter.GetKernel(((FVCL.Filter.CFvArbitraryKernelFilter*)Body.ToPointer())));
                tmp_local10_ret = new FVIL.Filter.CFviFilterKernel(FVCL__Filter__CFviArbitraryKernelFilter__Kernel)
                ;                this.m_Kernel = tmp_local10_ret;
                // Set on the shared wrapper, whose native kernel comes from this filter's native
                // object rather than from the wrapper.
                this.m_Kernel.DenyDisposeBody = true;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviArbitraryKernelFilter(System.IntPtr body
        ) : 
                base(body) {
            // _ok stays false when _Constructor throws, so the finally block disposes the
            // half-built object before the exception propagates.
            bool _ok = false;
            try {
                this._Constructor();
                _ok = true;
            }
            finally {
                if (!_ok) {
                    base.Dispose(true);
                }
            }
        }

        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
            // Stores the kernel wrapper itself, whose own GetObjectData writes its size, Denom,
            // Anchor and coefficients.
            info.AddValue("Kernel", this.Kernel);
        }
        
        private void _Disposing() {
        }

        public override object Clone() {
            CFviArbitraryKernelFilter clone = new CFviArbitraryKernelFilter();
            clone.CopyFrom(this);
            return clone;
        }

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool operator ==(FVIL.Filter.CFviArbitraryKernelFilter ope1, FVIL.Filter.CFviArbitraryKernelFilter ope2) {
            if ((((System.Object)(ope1)) == null)) {
                return (((System.Object)(ope2)) == null);
            }
            return ope1.Equals(ope2);
        }

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool operator !=(FVIL.Filter.CFviArbitraryKernelFilter ope1, FVIL.Filter.CFviArbitraryKernelFilter ope2) {
            return !(ope1 == ope2);
        }

        public override int GetHashCode() {
            return 0;
        }

        public override object CopyFrom(object @object) {
            // Copying from itself returns at once, so Kernel is not copied onto itself.
            if (Object.ReferenceEquals(@object, this)) {
                return this;
            }
            base.CopyFrom(@object);
            CFviArbitraryKernelFilter obj = ((CFviArbitraryKernelFilter)(@object));
            // Goes through the Kernel setter, so the other filter's coefficients are copied into
            // this filter's own native kernel and the two filters do not share one kernel object.
            this.Kernel = obj.Kernel;
            return this;
        }

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool Equals(object @object) {
            if (!(this.GetType().IsInstanceOfType(@object))) {
                return false;
            }
            try {
                CFviArbitraryKernelFilter obj = ((CFviArbitraryKernelFilter)(@object));
                // Compared with the kernel's == operator, so two null kernels match and otherwise
                // the kernel's Equals decides.
                if ((this.Kernel != obj.Kernel)) {
                    return false;
                }
                return base.Equals(@object);
            }
            catch (System.Exception) {
            }
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody() {
            base.SaveToBody();
            this.Kernel.SaveToBody();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody() {
            base.LoadFromBody();
            this.Kernel.LoadFromBody();
        }

        /// <summary>
        /// A CFviException from the base is rethrown with the same error code but this class's name
        /// as the location; other exception types pass through unchanged.
        /// </summary>
        public override void Execute() {
            try {
                base.Execute();
            }
            catch (CFviException e) {
                throw new FVIL.CFviException(e.ErrorCode, "FVIL::Filter::CFviArbitraryKernelFilter::Execute");
            }
        }

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool IsValid() {
            return base.IsValid();
        }

        public override void Validate(int option) {
            try {
                base.Validate(option);
            }
            catch (CFviException e) {
                throw new FVIL.CFviException(e.ErrorCode, "FVIL::Filter::CFviArbitraryKernelFilter::Validate");
            }
        }

        public override void Validate() {
            try {
                base.Validate();
            }
            catch (CFviException e) {
                throw new FVIL.CFviException(e.ErrorCode, "FVIL::Filter::CFviArbitraryKernelFilter::Validate");
            }
        }

        /// <summary>
        /// Passes the image's native pointer to the native check and returns its integer result
        /// without interpreting it.
        /// </summary>
        public static unsafe int CheckValidity(FVIL.Data.CFviImage src) {
            return FVCL.Filter.CFvArbitraryKernelFilter.CheckValidity(src._fvcl());
        }

        [System.Xml.Serialization.XmlIgnore()]
        [ReadOnly(true)]
        [Category("Parameter")]
        [CFviDescription("P:FVIL.Filter.CFviArbitraryKernelFilter.Kernel")]
        public virtual FVIL.Filter.CFviFilterKernel Kernel {
            // Always returns the same wrapper created at construction; callers see later changes
            // to its coefficients.
            get {
                return this.m_Kernel;
            }
            set {
                // Copies into the existing wrapper instead of replacing it, which keeps Kernel
                // bound to this filter's native kernel.
                this.m_Kernel.CopyFrom(value);
            }
        }
        
        internal unsafe FVCL.Filter.CFvArbitraryKernelFilter* _fvcl() {
            {
                return ((FVCL.Filter.CFvArbitraryKernelFilter*)Body.ToPointer());
            }
        }
        
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0) {
            // Nothing is released here before the base; the base handles both the managed and the
            // finalizer path.
            if (A_0) {
                try {
                }
                finally {
                    base.Dispose(true);
                }
            }
            else {
                base.Dispose(false);
            }
        }
    }

    [Serializable()]
    public partial class CFviAverageFilter : FVIL.Filter.CFviFilter {
        public const int SrcImageCount = 1;
        public const int DstImageCount = 1;
        
        /// <summary>
        /// Sets one source and one destination image slot; the constructor below makes the same two
        /// calls directly.
        /// </summary>
        internal void _Constructor() {
            this.ResizeSrcImages(FVIL.Filter.CFviAverageFilter.SrcImageCount);
            this.ResizeDstImages(FVIL.Filter.CFviAverageFilter.DstImageCount);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviAverageFilter(System.IntPtr body
        ) : 
                base(body) {
            // If either resize throws, the finally block disposes the object before the exception
            // leaves the constructor.
            bool _ok = false;
            try {
                this.ResizeSrcImages(FVIL.Filter.CFviAverageFilter.SrcImageCount);
                this.ResizeDstImages(FVIL.Filter.CFviAverageFilter.DstImageCount);
                _ok = true;
            }
            finally {
                if (!_ok) {
                    base.Dispose(true);
                }
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override void _Deserialize(SerializationInfo info, StreamingContext context) {
            base._Deserialize(info, context);
        }

        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
        }
        
        private void _Disposing() {
        }

        public override object Clone() {
            CFviAverageFilter clone = new CFviAverageFilter();
            clone.CopyFrom(this);
            return clone;
        }

        /// <summary>
        /// This filter has no fields of its own, so copying is left entirely to the base after the
        /// self-copy check.
        /// </summary>
        public override object CopyFrom(object @object) {
            if (Object.ReferenceEquals(@object, this)) {
                return this;
            }
            base.CopyFrom(@object);
            CFviAverageFilter obj = ((CFviAverageFilter)(@object));
            return this;
        }

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool Equals(object @object) {
            if (!(this.GetType().IsInstanceOfType(@object))) {
                return false;
            }
            try {
                CFviAverageFilter obj = ((CFviAverageFilter)(@object));
                return base.Equals(@object);
            }
            catch (System.Exception) {
            }
            return false;
        }

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool operator ==(FVIL.Filter.CFviAverageFilter ope1, FVIL.Filter.CFviAverageFilter ope2) {
            if ((((System.Object)(ope1)) == null)) {
                return (((System.Object)(ope2)) == null);
            }
            return ope1.Equals(ope2);
        }

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool operator !=(FVIL.Filter.CFviAverageFilter ope1, FVIL.Filter.CFviAverageFilter ope2) {
            return !(ope1 == ope2);
        }

        public override int GetHashCode() {
            return 0;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody() {
            base.SaveToBody();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody() {
            base.LoadFromBody();
        }

        /// <summary>
        /// A CFviException is rethrown with its code kept and this class's name as the location.
        /// </summary>
        public override void Execute() {
            try {
                base.Execute();
            }
            catch (CFviException e) {
                throw new FVIL.CFviException(e.ErrorCode, "FVIL::Filter::CFviAverageFilter::Execute");
            }
        }

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool IsValid() {
            return base.IsValid();
        }

        /// <summary>
        /// The base error code is kept and only the location text changes.
        /// </summary>
        public override void Validate(int option) {
            try {
                base.Validate(option);
            }
            catch (CFviException e) {
                throw new FVIL.CFviException(e.ErrorCode, "FVIL::Filter::CFviAverageFilter::Validate");
            }
        }

        public override void Validate() {
            try {
                base.Validate();
            }
            catch (CFviException e) {
                throw new FVIL.CFviException(e.ErrorCode, "FVIL::Filter::CFviAverageFilter::Validate");
            }
        }

        /// <summary>
        /// Returns the native check's integer result for the given source image without
        /// interpreting it.
        /// </summary>
        public static unsafe int CheckValidity(FVIL.Data.CFviImage src) {
            return FVCL.Filter.CFvAverageFilter.CheckValidity(src._fvcl());
        }
        
        internal unsafe FVCL.Filter.CFvAverageFilter* _fvcl() {
            {
                return ((FVCL.Filter.CFvAverageFilter*)Body.ToPointer());
            }
        }
        
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0) {
            if (A_0) {
                try {
                }
                finally {
                    base.Dispose(true);
                }
            }
            else {
                base.Dispose(false);
            }
        }
    }

    [Serializable()]
    public partial class CFviAverageMxN : FVIL.Filter.CFviFilter {
        public const int SrcImageCount = 1;
        public const int DstImageCount = 1;
        
        /// <summary>
        /// Sets one source and one destination image slot for the filter.
        /// </summary>
        internal void _Constructor() {
            this.ResizeSrcImages(FVIL.Filter.CFviAverageMxN.SrcImageCount);
            this.ResizeDstImages(FVIL.Filter.CFviAverageMxN.DstImageCount);
        }
        
        internal unsafe FVCL.Filter.CFvAverageMxN* _fvcl() {
            {
                return ((FVCL.Filter.CFvAverageMxN*)Body.ToPointer());
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviAverageMxN(System.IntPtr body
        ) : 
                base(body) {
            // A failure in _Constructor first calls _free_body and rethrows; _ok then stays false,
            // so the finally block also calls base.Dispose(true).
            bool _ok = false;
            try {
                try {
                    this._Constructor();
                }
                catch (System.Exception e) {
                    this._free_body();
                    throw e;
                }
                _ok = true;
            }
            finally {
                if (!_ok) {
                    base.Dispose(true);
                }
            }
        }

        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
            // Horz and Vert are written after the base state and are this filter's only additions
            // to it.
            info.AddValue("Horz", this.Horz);
            info.AddValue("Vert", this.Vert);
        }
        
        private void _Disposing() {
        }

        public override object Clone() {
            CFviAverageMxN clone = new CFviAverageMxN();
            clone.CopyFrom(this);
            return clone;
        }

        /// <summary>
        /// The cast runs before base.CopyFrom, so an argument of another type throws
        /// InvalidCastException before anything is copied.
        /// </summary>
        public override object CopyFrom(object @object) {
            if (Object.ReferenceEquals(@object, this)) {
                return this;
            }
            CFviAverageMxN obj = ((CFviAverageMxN)(@object));
            base.CopyFrom(obj);
            // Horz and Vert are copied after the base state, through their property setters.
            this.Horz = obj.Horz;
            this.Vert = obj.Vert;
            return this;
        }

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool operator ==(FVIL.Filter.CFviAverageMxN ope1, FVIL.Filter.CFviAverageMxN ope2) {
            if ((((System.Object)(ope1)) == null)) {
                return (((System.Object)(ope2)) == null);
            }
            return ope1.Equals(ope2);
        }

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool operator !=(FVIL.Filter.CFviAverageMxN ope1, FVIL.Filter.CFviAverageMxN ope2) {
            return !(ope1 == ope2);
        }

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool Equals(object @object) {
            if (!(this.GetType().IsInstanceOfType(@object))) {
                return false;
            }
            try {
                CFviAverageMxN obj = ((CFviAverageMxN)(@object));
                if ((this.Horz != obj.Horz)) {
                    return false;
                }
                if ((this.Vert != obj.Vert)) {
                    return false;
                }
                return base.Equals(@object);
            }
            catch (System.Exception) {
            }
            return false;
        }

        public override int GetHashCode() {
            return 0;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody() {
            base.SaveToBody();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody() {
            base.LoadFromBody();
        }

        public override void Execute() {
            try {
                base.Execute();
            }
            catch (CFviException e) {
                throw new FVIL.CFviException(e.ErrorCode, "FVIL::Filter::CFviAverageMxN::Execute");
            }
        }

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool IsValid() {
            return base.IsValid();
        }

        /// <summary>
        /// Any CFviException from the base is rethrown as FVIL_E_NOT_IMPLEMENTED, so callers see
        /// that code and not the original one.
        /// </summary>
        public override void Validate(int option) {
            try {
                base.Validate(option);
            }
            catch (CFviException ) {
                throw new FVIL.CFviException(FVIL.ErrorCode.FVIL_E_NOT_IMPLEMENTED, "FVIL::Filter::CFviAverageMxN::Validate");
            }
        }

        public override void Validate() {
            try {
                base.Validate();
            }
            catch (CFviException ) {
                throw new FVIL.CFviException(FVIL.ErrorCode.FVIL_E_NOT_IMPLEMENTED, "FVIL::Filter::CFviAverageMxN::Validate");
            }
        }

        public static unsafe int CheckValidity(FVIL.Data.CFviImage src) {
            {
                // Casts the image's Body to a native image pointer here instead of calling
                // src._fvcl(), then returns the native result unchanged.
                return FVCL.Filter.CFvAverageMxN.CheckValidity(((FVCL.Data.CFvImage*)src.Body.ToPointer()));
            }
        }
        
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0) {
            // Nothing of this class is released before the base call on either the managed or the
            // finalizer path.
            if (A_0) {
                try {
                }
                finally {
                    base.Dispose(true);
                }
            }
            else {
                base.Dispose(false);
            }
        }
    }
}
