/*
 * Wraps a native matrix reached through the Body pointer and exposes its size, arithmetic
 * operators and element functions by passing that pointer to F routines. Each operation that
 * yields a new matrix or vector first creates an empty destination object and hands its native
 * pointer as the output. A nonzero status from F becomes a CFviException carrying that status and
 * the operation's name. Binary serialization stores Rows, Columns and a flat row-major Data array.
 * XML serialization writes AllocateOption, a Resize element with Rows and Columns, then an Item
 * element with one row element per matrix row holding col elements. Both read paths call Resize
 * before filling cells through the indexer, so the size must be restored before any cell.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;
using System.Drawing;
using System.Xml;

namespace FVIL.Data
{
    /// <summary>
    /// Matrix Object
    /// </summary>
    [Serializable()]
    public partial class CFviMatrix : CFviDataObject, IFviFileAccess, ISerializable, IXmlSerializable
    {
        /// <summary>
        /// Type identifier returned by GetDataID.
        /// </summary>
        public const int DataID = 200;

        /// <summary>
        /// Wraps an existing native body pointer by handing it to the base constructor, instead of
        /// creating an empty matrix.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviMatrix(IntPtr body) : base(body)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override void _Deserialize(SerializationInfo info, StreamingContext context)
        {
            base._Deserialize(info, context);

            try
            {
                int r;
                int c;
                int row;
                int col;

                row = info.GetInt32("Rows");
                col = info.GetInt32("Columns");
                // Resize must run before the loop, because the indexer writes into the native
                // matrix at its current size.
                Resize(row, col);

                double data;
                // The array is expected to hold row*col values in the row-major order written by
                // GetObjectData.
                double[] array = F.GetDoubleArray(info, "Data");
                int index = 0;
                for (r = 0; r < row; r++)
                {
                    for (c = 0; c < col; c++)
                    {
                        // index walks the flat array row by row. For a 2x3 matrix, index 4 is read
                        // at r=1, c=1, since 1*3+1 = 4.
                        data = array[index++];
                        this[r, c] = data;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception while reading, resizing or filling is caught here, so the matrix
                // keeps whatever size and cells were set before it.
                ;
            }
        }

        /// <summary>
        /// Reads the child elements in the order WriteXml writes them: AllocateOption, then Resize,
        /// then Item. The return value is true on every path that does not throw. ReadXml calls it
        /// between the wrapper's start and end tags.
        /// </summary>
        protected virtual bool _ReadElement(XmlReader reader)
        {
            // AllocateOption must be the first child element, as WriteXml places it.
            AllocateOption = (int)F.ReadXmlElement(reader, "AllocateOption", typeof(int));

            // Size
            //	Resize
            reader.ReadStartElement("Resize");
            // When the node after the Resize start tag is an element, it is taken as Rows and then
            // Columns, and the closing Resize tag is consumed only in this branch.
            if (reader.NodeType is XmlNodeType.Element)
            {
                int rows = (int)F.ReadXmlElement(reader, "Rows", typeof(int));
                int cols = (int)F.ReadXmlElement(reader, "Columns", typeof(int));
                // Resizing here, before Item is read, makes the loops below use the restored
                // dimensions.
                Resize(rows, cols);

                reader.ReadEndElement();    // </Resize>
            }

            // ArrayOf
            //	Item
            if (reader.Name == "Item")
            {
                // A non-empty Item is read cell by cell. If the current node has another name, the
                // cells are left as they are.
                if (reader.IsEmptyElement == false)
                {
                    reader.ReadStartElement("Item");

                    int row;
                    int col;
                    // Rows and Columns are re-read after Resize, so the element counts must match
                    // them. A 2x3 matrix expects 2 row elements with 3 col elements each.
                    int rows = Rows;
                    int cols = Columns;

                    double data;

                    for (row = 0; row < rows; row++)
                    {
                        reader.ReadStartElement("row");
                        for (col = 0; col < cols; col++)
                        {
                            data = (double)F.ReadXmlElement(reader, "col", typeof(double));
                            this[row, col] = data;
                        }
                        reader.ReadEndElement();    // </row>
                    }

                    reader.ReadEndElement();    // </Item>
                }
                else
                {
                    // An empty Item element is consumed without changing any cell.
                    reader.ReadStartElement(reader.Name);
                }
            }

            return true;
        }

        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("Rows", this.Rows);
            info.AddValue("Columns", this.Columns);

            int r;
            int c;
            int row = Rows;
            int col = Columns;
            // The length is Rows*Columns, so a matrix with zero rows or columns stores an empty
            // array.
            double[] array = new double[col * row];

            int index = 0;
            for (r = 0; r < row; r++)
            {
                for (c = 0; c < col; c++)
                {
                    // Fills the array in the same row-major order that _Deserialize walks when
                    // reading it back.
                    array[index++] = this[r, c];
                }
            }
            info.AddValue("Data", array);
        }

        #region IXmlSerializable 
        /// <summary>
        /// XmlSerializer leaves the wrapper element for ReadXml to consume, so the start tag is
        /// read here, the body goes through the virtual _ReadElement, and the end tag is read last.
        /// </summary>
        public virtual void ReadXml(XmlReader reader)
        {
            reader.ReadStartElement();

            _ReadElement(reader);

            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes only the child elements. The serializer supplies the wrapper element that ReadXml
        /// consumes. The element order here must match _ReadElement.
        /// </summary>
        public virtual void WriteXml(XmlWriter writer)
        {
            F.WriteXmlElement(writer, "AllocateOption", AllocateOption);

            // Size
            //	Resize
            writer.WriteStartElement("Resize");
            F.WriteXmlElement(writer, "Rows", Rows);
            F.WriteXmlElement(writer, "Columns", Columns);
            writer.WriteEndElement();   // </Resize>

            // ArrayOf
            //	Item
            writer.WriteStartElement(string.Format("Item"));
            int r;
            int c;
            // Rows and Columns are queried from the native matrix on every loop test, because the
            // properties read it on each access.
            for (r = 0; r < Rows; r++)
            {
                writer.WriteStartElement("row");
                for (c = 0; c < Columns; c++)
                {
                    F.WriteXmlElement(writer, "col", this[r, c]);
                }
                writer.WriteEndElement();    // </row>
            }
            writer.WriteEndElement();   // </Item>
        }

        /// <summary>
        /// Returns null, which IXmlSerializable allows for GetSchema.
        /// </summary>
        public virtual XmlSchema GetSchema()
        {
            return null;
        }
        #endregion

        #region 以下実装
        /// <summary>
        /// データ種別取得
        /// </summary>
        /// <returns>データ種別</returns>
        public override int GetDataID()
        {
            return DataID;
        }

        /// <summary>
        /// インスタンスの複製
        /// </summary>
        /// <returns>インスタンス</returns>
        public override object Clone()
        {
            // Builds a new empty matrix and copies this one into it through CopyFrom, so the clone
            // has its own native body.
            CFviMatrix clone = new CFviMatrix();
            clone.CopyFrom(this);
            return clone;
        }

        /// <summary>
        /// 等価演算子
        /// </summary>
        public static bool operator ==(CFviMatrix ope1, CFviMatrix ope2)
        {
            // If both operands are null, the result is true. If only the left one is null, the
            // result is false. Otherwise, the comparison is delegated to Equals.
            if (object.ReferenceEquals(ope1, null))
            {
                return object.ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        /// <summary>
        /// 非等価演算子
        /// </summary>
        public static bool operator !=(CFviMatrix ope1, CFviMatrix ope2)
        {
            // Defined as the negation of == so the two operators always agree.
            return !(ope1 == ope2);
        }

        public override int GetHashCode()
        {
            // Every instance returns the same value, so matrices that Equals treats as equal
            // always share a hash. Hash-based collections then separate matrices only through
            // Equals.
            return 0;
        }
        #endregion

        #region IFviFileAccess
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
        }
        #endregion

        #region プロパティ・インデクサ
        /// <summary>
        /// Size
        /// </summary>
        [XmlIgnore]
        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviMatrix.Size")]
        public unsafe virtual Size Size
        {
            // Width comes from the column count and Height from the row count. A matrix with 3
            // rows and 4 columns gives Size(4, 3).
            get
            {
                FVCL.Data.CFvMatrix* src;
                Size val = new Size();
                // The pointer is taken from Body before each native call. Nothing is cached
                // between the two reads.
                src = (FVCL.Data.CFvMatrix*)Body.ToPointer();
                val.Width = F.FVGetMatrixCols(src);
                src = (FVCL.Data.CFvMatrix*)Body.ToPointer();
                val.Height = F.FVGetMatrixRows(src);
                return val;
            }
        }

        /// <summary>
        /// Rows
        /// </summary>
        [XmlIgnore]
        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviMatrix.Rows")]
        public unsafe virtual int Rows
        {
            get
            {
                // Queried from the native matrix on every read; nothing is cached in this wrapper.
                return F.FVGetMatrixRows((FVCL.Data.CFvMatrix*)Body.ToPointer());
            }
        }

        /// <summary>
        /// Columns
        /// </summary>
        [XmlIgnore]
        [Category("Parameter")]
        [CFviDescription("P:FVIL.Data.CFviMatrix.Columns")]
        public unsafe virtual int Columns
        {
            get
            {
                // Like Rows, this is read from the native matrix on each access.
                return F.FVGetMatrixCols((FVCL.Data.CFvMatrix*)Body.ToPointer());
            }
        }
        #endregion

        #region 演算オペレータ
        // 演算子
        public static unsafe CFviMatrix operator +(CFviMatrix matrix, double scalar)
        {
            // Matrix-plus-scalar form. The result goes into a new matrix passed as the
            // destination, and the matrix operand's own pointer is passed only as the source.
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVAddMatrix((FVCL.Data.CFvMatrix*)matrix.Body.ToPointer(), scalar, (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            // A nonzero status from F is turned into a CFviException carrying that status and the
            // operator's name. The same check follows every native call in this class.
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::operator +");
            }
            return dst;
        }

        /// <summary>
        /// Matrix-plus-matrix form, using the FVAddMatrix overload that takes two source pointers.
        /// </summary>
        public static unsafe CFviMatrix operator +(CFviMatrix ope1, CFviMatrix ope2)
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVAddMatrix((FVCL.Data.CFvMatrix*)ope1.Body.ToPointer(), (FVCL.Data.CFvMatrix*)ope2.Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::operator +");
            }
            return dst;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe CFviMatrix op_AdditionAssignment(CFviMatrix matrix, double scalar)
        {
            int result;
            result = F.FVAddMatrix((FVCL.Data.CFvMatrix*)matrix.Body.ToPointer(), scalar, (FVCL.Data.CFvMatrix*)matrix.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::operator +=");
            }
            return matrix;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe CFviMatrix op_AdditionAssignment(CFviMatrix ope1, CFviMatrix ope2)
        {
            int result;
            // ope1 serves as both the first input and the output, so ope1 is modified and
            // returned.
            result = F.FVAddMatrix((FVCL.Data.CFvMatrix*)ope1.Body.ToPointer(), (FVCL.Data.CFvMatrix*)ope2.Body.ToPointer(), (FVCL.Data.CFvMatrix*)ope1.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::operator +=");
            }
            return ope1;
        }

        /// <summary>
        /// Same pattern as operator +, using FVSubMatrix with a new destination.
        /// </summary>
        public static unsafe CFviMatrix operator -(CFviMatrix matrix, double scalar)
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVSubMatrix((FVCL.Data.CFvMatrix*)matrix.Body.ToPointer(), scalar, (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::operator -");
            }
            return dst;
        }

        public static unsafe CFviMatrix operator -(CFviMatrix ope1, CFviMatrix ope2)
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVSubMatrix((FVCL.Data.CFvMatrix*)ope1.Body.ToPointer(), (FVCL.Data.CFvMatrix*)ope2.Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::operator -");
            }
            return dst;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe CFviMatrix op_SubtractionAssignment(CFviMatrix matrix, double scalar)
        {
            int result;
            result = F.FVSubMatrix((FVCL.Data.CFvMatrix*)matrix.Body.ToPointer(), scalar, (FVCL.Data.CFvMatrix*)matrix.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::operator -=");
            }
            return matrix;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe CFviMatrix op_SubtractionAssignment(CFviMatrix ope1, CFviMatrix ope2)
        {
            int result;
            result = F.FVSubMatrix((FVCL.Data.CFvMatrix*)ope1.Body.ToPointer(), (FVCL.Data.CFvMatrix*)ope2.Body.ToPointer(), (FVCL.Data.CFvMatrix*)ope1.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::operator -=");
            }
            return ope1;
        }

        /// <summary>
        /// Produces a new CFviVector. The vector's native pointer comes from its _fvcl method, just
        /// as a matrix's does.
        /// </summary>
        public static unsafe CFviVector operator *(CFviMatrix matrix, CFviVector vector)
        {
            int result;
            CFviVector dst = new CFviVector();
            result = F.FVMulMatVec((FVCL.Data.CFvMatrix*)matrix.Body.ToPointer(), vector._fvcl(), dst._fvcl());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::operator *");
            }
            return dst;
        }

        /// <summary>
        /// Delegates to matrix * scalar, so both operand orders use the same F routine and raise
        /// the same error name.
        /// </summary>
        public static CFviMatrix operator *(double scalar, CFviMatrix matrix)
        {
            return matrix * scalar;
        }

        /// <summary>
        /// Scalar product written into a new matrix through FVMulMatrixScalar.
        /// </summary>
        public static unsafe CFviMatrix operator *(CFviMatrix matrix, double scalar)
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVMulMatrixScalar((FVCL.Data.CFvMatrix*)matrix.Body.ToPointer(), scalar, (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::operator *");
            }
            return dst;
        }

        /// <summary>
        /// Matrix-by-matrix product through FVMulMatrixMatrix, which is a different routine from
        /// the scalar form.
        /// </summary>
        public static unsafe CFviMatrix operator *(CFviMatrix ope1, CFviMatrix ope2)
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVMulMatrixMatrix((FVCL.Data.CFvMatrix*)ope1.Body.ToPointer(), (FVCL.Data.CFvMatrix*)ope2.Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::operator *");
            }
            return dst;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe CFviMatrix op_MultiplicationAssignment(CFviMatrix matrix, double scalar)
        {
            int result;
            result = F.FVMulMatrixScalar((FVCL.Data.CFvMatrix*)matrix.Body.ToPointer(), scalar, (FVCL.Data.CFvMatrix*)matrix.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::operator *=");
            }
            return matrix;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe CFviMatrix op_MultiplicationAssignment(CFviMatrix ope1, CFviMatrix ope2)
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVMulMatrixMatrix((FVCL.Data.CFvMatrix*)ope1.Body.ToPointer(), (FVCL.Data.CFvMatrix*)ope2.Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::operator *=");
            }
            ope1.CopyFrom(dst);
            return ope1;
        }

        /// <summary>
        /// Operand order picks the routine. scalar / matrix calls FVDivScalarByMatrix, while matrix
        /// / scalar calls FVDivMatrixByScalar.
        /// </summary>
        public static unsafe CFviMatrix operator /(double scalar, CFviMatrix matrix)
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVDivScalarByMatrix(scalar, (FVCL.Data.CFvMatrix*)matrix.Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::operator /");
            }
            return dst;
        }

        /// <summary>
        /// Matrix-divided-by-scalar form, with the result in a new matrix.
        /// </summary>
        public static unsafe CFviMatrix operator /(CFviMatrix matrix, double scalar)
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVDivMatrixByScalar((FVCL.Data.CFvMatrix*)matrix.Body.ToPointer(), scalar, (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::operator /");
            }
            return dst;
        }
        #endregion

        #region メソッド
        /// <summary>
        /// eye, ones and zeros pass only this matrix's pointer and return nothing, so they change
        /// this instance in place at its current size.
        /// </summary>
        public unsafe virtual void eye()
        {
            int result;
            result = F.FVSetEye((FVCL.Data.CFvMatrix*)Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::eye");
            }
        }

        public unsafe virtual void ones()
        {
            int result;
            result = F.FVSetOnes((FVCL.Data.CFvMatrix*)Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::ones");
            }
        }

        public unsafe virtual void zeros()
        {
            int result;
            result = F.FVSetZeros((FVCL.Data.CFvMatrix*)Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::zeros");
            }
        }

        /// <summary>
        /// k is passed unchanged to FVGetTriU, and the result is placed in a new matrix.
        /// </summary>
        public unsafe virtual CFviMatrix triu(int k)
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVGetTriU((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer(), k);
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::triu");
            }
            return dst;
        }

        /// <summary>
        /// Mirror of triu through FVGetTriL, with k again passed through as given.
        /// </summary>
        public unsafe virtual CFviMatrix tril(int k)
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVGetTriL((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer(), k);
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::tril");
            }
            return dst;
        }

        /// <summary>
        /// sx and sy are handed to FVGetCircShift in that order. The shifted result is a new
        /// matrix.
        /// </summary>
        public unsafe virtual CFviMatrix circshift(int sx, int sy)
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVGetCircShift((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer(), sx, sy);
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::circshift");
            }
            return dst;
        }

        /// <summary>
        /// This matrix is the first operand and right the second, and the result is a new matrix.
        /// FVCatVert in cat_vert follows the same order with bottom.
        /// </summary>
        public unsafe virtual CFviMatrix cat_horz(CFviMatrix right)
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVCatHorz((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)right.Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::cat_horz");
            }
            return dst;
        }

        public unsafe virtual CFviMatrix cat_vert(CFviMatrix bottom)
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVCatVert((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)bottom.Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::cat_vert");
            }
            return dst;
        }

        /// <summary>
        /// Both flip methods use one routine, FVFlipDim. Only the FCdimOrient value differs,
        /// FC_HORZ here and FC_VERT in flipdim_vert.
        /// </summary>
        public unsafe virtual CFviMatrix flipdim_horz()
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVFlipDim((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer(), (int)FVIL.FCdimOrient.FC_HORZ);
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::flipdim_horz");
            }
            return dst;
        }

        public unsafe virtual CFviMatrix flipdim_vert()
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVFlipDim((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer(), (int)FVIL.FCdimOrient.FC_VERT);
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::flipdim_vert");
            }
            return dst;
        }

        /// <summary>
        /// Shorthand for Inverse with FCinverseMethod.General.
        /// </summary>
        public virtual CFviMatrix Inverse()
        {
            return Inverse((int)FCinverseMethod.General);
        }

        /// <summary>
        /// Passes this matrix and the vector to FVSolve and returns the result in a new CFviVector.
        /// </summary>
        public unsafe virtual CFviVector solve(CFviVector vector)
        {
            int result;
            CFviVector dst = new CFviVector();
            result = F.FVSolve((FVCL.Data.CFvMatrix*)Body.ToPointer(), vector._fvcl(), dst._fvcl());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::solve");
            }
            return dst;
        }

        /// <summary>
        /// The transposed result is a new matrix from FVTrans.
        /// </summary>
        public unsafe virtual CFviMatrix transpose()
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVTrans((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::transpose");
            }
            return dst;
        }

        /// <summary>
        /// asin through floor share one shape: one source pointer, a new destination matrix, and
        /// the method's own name in any exception.
        /// </summary>
        public unsafe virtual CFviMatrix asin()
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVAsin((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::asin");
            }
            return dst;
        }

        public unsafe virtual CFviMatrix acos()
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVAcos((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::acos");
            }
            return dst;
        }

        public unsafe virtual CFviMatrix atan()
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVAtan((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::atan");
            }
            return dst;
        }

        /// <summary>
        /// This matrix is passed as the first operand of FVAtan2 and ax as the second. Swapping
        /// them changes which matrix fills which argument.
        /// </summary>
        public unsafe virtual CFviMatrix atan2(CFviMatrix ax)
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVAtan2((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)ax.Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::atan2");
            }
            return dst;
        }

        public unsafe virtual CFviMatrix cos()
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVCos((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::cos");
            }
            return dst;
        }

        public unsafe virtual CFviMatrix sin()
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVSin((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::sin");
            }
            return dst;
        }

        public unsafe virtual CFviMatrix tan()
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVTan((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::tan");
            }
            return dst;
        }

        public unsafe virtual CFviMatrix exp()
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVExp((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::exp");
            }
            return dst;
        }

        public unsafe virtual CFviMatrix log()
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVLog((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::log");
            }
            return dst;
        }

        public unsafe virtual CFviMatrix sqrt()
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVSqrt((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::sqrt");
            }
            return dst;
        }

        public unsafe virtual CFviMatrix abs()
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVAbs((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::abs");
            }
            return dst;
        }

        public unsafe virtual CFviMatrix ceil()
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVCeil((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::ceil");
            }
            return dst;
        }

        public unsafe virtual CFviMatrix floor()
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVFloor((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::floor");
            }
            return dst;
        }

        /// <summary>
        /// Passes this matrix and src to FVMul. This is a separate routine from FVMulMatrixMatrix,
        /// which operator * uses.
        /// </summary>
        public unsafe virtual CFviMatrix mul_elem(CFviMatrix src)
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVMul((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)src.Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::mul_elem");
            }
            return dst;
        }

        /// <summary>
        /// Division counterpart of mul_elem through FVDiv, with this matrix as the first operand.
        /// </summary>
        public unsafe virtual CFviMatrix div_elem(CFviMatrix src)
        {
            int result;
            CFviMatrix dst = new CFviMatrix();
            result = F.FVDiv((FVCL.Data.CFvMatrix*)Body.ToPointer(), (FVCL.Data.CFvMatrix*)src.Body.ToPointer(), (FVCL.Data.CFvMatrix*)dst.Body.ToPointer());
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::div_elem");
            }
            return dst;
        }

        /// <summary>
        /// Either destination may be null. It is then passed to FVModf as a null pointer, so a
        /// caller can request only one of the two outputs. Both outputs, when given, are existing
        /// matrices that FVModf writes into.
        /// </summary>
        public unsafe virtual void modf(CFviMatrix dsti, CFviMatrix dstf)
        {
            int result;
            FVCL.Data.CFvMatrix* dsti2 = (dsti == null) ? null : (FVCL.Data.CFvMatrix*)dsti.Body.ToPointer();
            FVCL.Data.CFvMatrix* dstf2 = (dstf == null) ? null : (FVCL.Data.CFvMatrix*)dstf.Body.ToPointer();
            result = F.FVModf((FVCL.Data.CFvMatrix*)Body.ToPointer(), dsti2, dstf2);
            if (result != 0)
            {
                throw new CFviException(result, "FVIL::Data::CFviMatrix::modf");
            }
        }
        #endregion

        #region 内部使用関数
        /// <summary>
        /// Gives other wrappers the raw native pointer, in the same way the operators above use
        /// CFviVector._fvcl for vectors.
        /// </summary>
        internal unsafe FVCL.Data.CFvMatrix* _fvcl()
        {
            return (FVCL.Data.CFvMatrix*)Body.ToPointer();
        }
        #endregion

        #region ファイナライザ
        /// <summary>
        /// On explicit disposal, managed resources are released first. base.Dispose(true) sits in
        /// finally, so the base cleanup still runs if ReleaseManaged throws. The finalizer path
        /// skips ReleaseManaged and calls only base.Dispose(false).
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseManaged();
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
