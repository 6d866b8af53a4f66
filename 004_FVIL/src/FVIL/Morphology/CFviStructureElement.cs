/*
 * Wraps a native morphology structuring element made of a width, a height, an anchor point and one
 * mask byte per cell. The size is set before the anchor and the mask, and Create is called only
 * after every cell is filled; the binary restore, the XML reader and CopyFrom all follow this
 * order. The mask travels row by row, y outer and x inner, both as the flat Mask byte array in
 * binary serialization and as nested y and x elements in XML. Equality compares size, anchor,
 * every mask cell and the created state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using FVIL.Data;
using braderio;

namespace FVIL.Morphology
{
    [Serializable]
    public partial class CFviStructureElement : CFviDataObject, IFviFileAccess, IXmlSerializable
    {
        /// <summary>
        /// Identifier returned by GetDataID for this data type.
        /// </summary>
        public const int DataID = 1040;

        internal void _Constructor()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviStructureElement(IntPtr body) : base(body)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override void _Deserialize(SerializationInfo info, StreamingContext context)
        {
            // Base state is restored first. SetSize then runs before Anchor and the mask cells are
            // applied, the same order CopyFrom and the XML reader use.
            base._Deserialize(info, context);
            // An exception at any step, including a Mask array shorter than width times height,
            // ends the restore without propagating and leaves whatever was set before it.
            try
            {
                var num = info._I32("HorzSize", HorzSize);
                var num2 = info._I32("VertSize", VertSize);
                SetSize(num, num2);
                var value = Anchor;
                var point = info._PNT32("Anchor", value);
                Anchor = point;
                var array = info._ArrayI8("Mask");
                // num3 walks the flat Mask array in row-major order. For HorzSize 3 and VertSize
                // 2, cell x=1, y=1 is read from index 1*3+1 = 4, which matches the layout
                // GetObjectData writes.
                var num3 = 0;
                var i = 0;
                while (i < num2)
                {
                    var j = 0;
                    while (j < num)
                    {
                        var b = array[num3];
                        num3++;
                        SetMask(j, i, b);
                        j++;
                    }

                    i++;
                }

                // Create runs only after every cell has been set.
                Create();
            }
            catch (Exception)
            {
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual bool _ReadElement(XmlReader reader)
        {
            // Expects a Resize element holding HorzSize, VertSize, Anchor and an optional Item
            // block, the layout WriteXml produces. If the node after the Resize start is not an
            // element, nothing more is read and true is still returned.
            reader.ReadStartElement("Resize");
            if (reader.NodeType == XmlNodeType.Element)
            {
                var arg = "HorzSize";
                var num = (int) reader._ReadFvilValue(arg, typeof(int));
                var arg2 = "VertSize";
                var num2 = (int) reader._ReadFvilValue(arg2, typeof(int));
                SetSize(num, num2);
                var point = reader._PNT32("Anchor");
                // The anchor is applied only when the native handle is nonzero; otherwise the
                // value just read is dropped.
                if (Handle != IntPtr.Zero)
                {
                    Anchor = point;
                }

                // An empty Item element is consumed without touching the mask or calling Create. A
                // non-empty one must hold VertSize y rows of HorzSize x bytes each.
                if (reader.Name == "Item")
                {
                    if (reader.IsEmptyElement)
                    {
                        reader.ReadStartElement(reader.Name);
                    }
                    else
                    {
                        reader.ReadStartElement(reader.Name);
                        // Loop bounds come from the sizes SetSize just applied, so the XML must
                        // hold exactly that many rows and values; a size of zero reads no rows.
                        var num3 = HorzSize;
                        var num4 = VertSize;
                        var i = 0;
                        if (0 < num4)
                        {
                            do
                            {
                                reader.ReadStartElement("y");
                                var j = 0;
                                if (0 < num3)
                                {
                                    do
                                    {
                                        var arg3 = "x";
                                        var b = (byte) reader._ReadFvilValue(arg3, typeof(byte));
                                        SetMask(j, i, b);
                                        j++;
                                    } while (j < num3);
                                }

                                reader.ReadEndElement();
                                i++;
                            } while (i < num4);
                        }

                        reader.ReadEndElement();
                        // Create runs after the whole mask is read, and only on the non-empty Item
                        // path.
                        Create();
                    }
                }

                reader.ReadEndElement();
            }

            // Always reports success; problems surface as exceptions thrown by the reader.
            return true;
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            var value = HorzSize;
            info.AddValue("HorzSize", value);
            var value2 = VertSize;
            info.AddValue("VertSize", value2);
            var value3 = Anchor;
            info.AddValue("Anchor", value3);
            var horzSize = HorzSize;
            var vertSize = VertSize;
            // The mask is flattened row-major into width times height bytes. For a 3 by 2 element,
            // cell x=2, y=1 lands at index 1*3+2 = 5.
            var array = new byte[vertSize * horzSize];
            var num = 0;
            var i = 0;
            if (0 < vertSize)
            {
                do
                {
                    var j = 0;
                    if (0 < horzSize)
                    {
                        do
                        {
                            array[num] = GetMask(j, i);
                            num++;
                            j++;
                        } while (j < horzSize);
                    }

                    i++;
                } while (i < vertSize);
            }

            info.AddValue("Mask", array);
        }

        public virtual void ReadXml(XmlReader reader)
        {
            // The wrapper element is consumed here although WriteXml writes none, because under
            // IXmlSerializable the serializer writes that wrapper itself.
            reader.ReadStartElement();
            _ReadElement(reader);
            reader.ReadEndElement();
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Resize");
            writer._WriteFvilValue("HorzSize", HorzSize);
            writer._WriteFvilValue("VertSize", VertSize);
            var value = Anchor;
            writer._WriteFvilValue("Anchor", value);
            // Item holds one y element per row, each with one x value per column, in the same
            // order _ReadElement reads them back.
            writer.WriteStartElement(string.Format("Item"));
            var horzSize = HorzSize;
            var vertSize = VertSize;
            var i = 0;
            if (0 < vertSize)
            {
                do
                {
                    writer.WriteStartElement("y");
                    var j = 0;
                    if (0 < horzSize)
                    {
                        do
                        {
                            writer._WriteFvilValue("x", GetMask(j, i));
                            j++;
                        } while (j < horzSize);
                    }

                    writer.WriteEndElement();
                    i++;
                } while (i < vertSize);
            }

            // The two end calls close Item and then Resize.
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        public virtual XmlSchema GetSchema()
        {
            // Returning null is the IXmlSerializable convention when no schema is supplied.
            return null;
        }

        private void ReleaseBody()
        {
            // Destroy is called only when a native body exists.
            if (!(Body == IntPtr.Zero))
            {
                Destroy();
            }
        }

        public override int GetDataID()
        {
            return DataID;
        }

        public override object Clone()
        {
            // A fresh default element is filled through CopyFrom, which copies size, anchor, mask
            // and the created state.
            var clone = new CFviStructureElement();
            clone.CopyFrom(this);
            return clone;
        }

        public override object CopyFrom(object @object)
        {
            if (ReferenceEquals(@object, this))
            {
                return this;
            }

            base.CopyFrom(@object);
            var cFviStructureElement = (CFviStructureElement) @object;
            var horzSize = cFviStructureElement.HorzSize;
            var vertSize = cFviStructureElement.VertSize;
            // SetSize runs before Anchor and the cell copy, as in the restore paths. Create
            // follows only if the source was created, so an uncreated source yields an uncreated
            // copy.
            SetSize(horzSize, vertSize);
            var anchor = cFviStructureElement.Anchor;
            Anchor = anchor;
            var i = 0;
            if (0 < vertSize)
            {
                do
                {
                    var j = 0;
                    if (0 < horzSize)
                    {
                        do
                        {
                            SetMask(j, i, cFviStructureElement.GetMask(j, i));
                            j++;
                        } while (j < horzSize);
                    }

                    i++;
                } while (i < vertSize);
            }

            if (cFviStructureElement.IsCreate())
            {
                Create();
            }

            return this;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviStructureElement ope1, CFviStructureElement ope2)
        {
            // Two nulls are equal and a null left operand with a non-null right is not; otherwise
            // Equals decides.
            return ReferenceEquals(ope1, null) ? ReferenceEquals(ope2, null) : ope1.Equals(ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviStructureElement ope1, CFviStructureElement ope2)
        {
            return !(ope1 == ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object @object)
        {
            // Null and unrelated types fail the type test, and an exception during any comparison
            // also returns false.
            if (!GetType().IsInstanceOfType(@object))
            {
                return false;
            }

            try
            {
                var cFviStructureElement = (CFviStructureElement) @object;
                if (HorzSize != cFviStructureElement.HorzSize)
                {
                    return false;
                }

                if (VertSize != cFviStructureElement.VertSize)
                {
                    return false;
                }

                var anchor = Anchor;
                var point = cFviStructureElement.Anchor;
                // Anchor X and Y are compared separately, and each read of Anchor builds a new
                // Point from the native fields.
                if (anchor.X != point.X)
                {
                    return false;
                }

                var point2 = Anchor;
                var point3 = cFviStructureElement.Anchor;
                if (point2.Y != point3.Y)
                {
                    return false;
                }

                var horzSize = HorzSize;
                var vertSize = VertSize;
                var i = 0;
                if (0 < vertSize)
                {
                    do
                    {
                        var j = 0;
                        if (0 < horzSize)
                        {
                            do
                            {
                                // Returns at the first differing cell, scanning row by row.
                                if (GetMask(j, i) != cFviStructureElement.GetMask(j, i))
                                {
                                    return false;
                                }

                                j++;
                            } while (j < horzSize);
                        }

                        i++;
                    } while (i < vertSize);
                }

                // Two elements with the same size, anchor and mask still differ if only one of
                // them has been created.
                if (IsCreate() != cFviStructureElement.IsCreate())
                {
                    return false;
                }

                // The base comparison runs only after all element-specific checks pass.
                return base.Equals(@object);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // A constant keeps equal elements hashing alike while size, anchor and mask can
            // change; all instances share one bucket.
            return 0;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
        }

        [Browsable(false)]
        [XmlIgnore]
        [ReadOnly(true)]
        public virtual unsafe FHANDLE Handle
        {
            get
            {
                var body = Body;
                var cFvStructureElement = (FVCL.Morphology.CFvStructureElement*) (void*) body;
                // Each read wraps the native handle value in a new FHANDLE.
                return new FHANDLE(FVCL.Morphology.CFvStructureElement.GetHandle(cFvStructureElement));
            }
        }

        [CFviDescription("P:FVIL.Morphology.CFviStructureElement.Step")]
        [Category("Parameter")]
        [XmlIgnore]
        [ReadOnly(true)]
        public virtual unsafe int Step
        {
            get
            {
                var body = Body;
                return FVCL.Morphology.CFvStructureElement.GetStep((FVCL.Morphology.CFvStructureElement*) (void*) body);
            }
        }

        [CFviDescription("P:FVIL.Morphology.CFviStructureElement.Anchor")]
        [Category("Parameter")]
        [XmlIgnore]
        [ReadOnly(true)]
        public virtual unsafe Point Anchor
        {
            get
            {
                var element = (FVCL.Morphology.CFvStructureElement*) (void*) Body;
                // Reads the anchor fields straight from the native struct; the setter goes through
                // SetAnchor instead, so the native side can reject a value.
                return new Point(element->AnchorX, element->AnchorY);
            }
            set
            {
                var body = Body;
                if (!FVCL.Morphology.CFvStructureElement.SetAnchor((FVCL.Morphology.CFvStructureElement*) (void*) body,
                    value.X, value.Y))
                {
                    // On rejection the error code comes from the native object rather than a fixed
                    // constant, so the exception carries the native error.
                    var body2 = Body;
                    throw new CFviException(
                        NativeMethods.GetErrorCode((FVCL.CFvObject*) (void*) body2),
                        "FVIL::Morphology::CFviStructureElement::Anchor::set");
                }
            }
        }

        internal unsafe FVCL.Morphology.CFvStructureElement* _fvcl()
        {
            var body = Body;
            return (FVCL.Morphology.CFvStructureElement*) (void*) body;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // A true argument destroys the native element through ReleaseBody, with
            // base.Dispose(true) in the finally so it runs even if Destroy throws; a false
            // argument skips ReleaseBody.
            if (A_0)
            {
                try
                {
                    ReleaseBody();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }

            base.Dispose(false);
        }
    }
}
