/*
 * Holds a named, typed value that is either stored directly or taken from an output of a linked
 * ParserNodeUnit, plus the converters and process-wide settings around it. Once
 * DependencyParserNode is set, the Data and DataRef getters follow that link on every read. They
 * read the entry of the node's DataOut list chosen by DependencyDataOutIndex. Custom serialization
 * keeps only the name, type, option flag, dependency indexes and DenyDisposing, so the value, node
 * link and code reference must be restored after loading. CanConnect decides whether another
 * property's value or type fits this one's Type, and SharedData exposes static settings by string
 * key.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Reflection;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.CodeDom;
using System.Xml.Serialization;

namespace FVIL.Parser
{
    internal class ParserNodeUnitConverter : SortingConverter
    {
        /// <summary>
        /// Every override in this converter passes its arguments unchanged to SortingConverter, so
        /// its behavior is entirely that of the base.
        /// </summary>
        public ParserNodeUnitConverter() : base()
        { }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return (base.CanConvertTo(context, destinationType));
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            return (base.ConvertTo(context, culture, value, destinationType));
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return (base.CanConvertFrom(context, sourceType));
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return (base.ConvertFrom(context, culture, value));
        }
    }

    //======================================================================================
    [Serializable()]
    [TypeConverter(typeof(ParserPropertyConverter))]
    public class ParserProperty : ISerializable, ICloneable, IFviCopyable, IParserPropertyDenyDisposing
    {
        private string m_Name = "";
        /// <summary>
        /// Neither serialized as a field nor written by GetObjectData, so after deserialization the
        /// value is null until it is set or resolved through a linked node.
        /// </summary>
        [NonSerialized()]
        private object m_Data = null;
        private System.Type m_Type = null;
        private bool m_IsOption = false;
        /// <summary>
        /// -1 is the default when no dependency index is recorded; the Data and DataRef getters
        /// never read this index, only DependencyParserNode and DependencyDataOutIndex.
        /// </summary>
        private int m_DependencyParserIndex = -1;
        /// <summary>
        /// The live node link is not serialized; only the two dependency indexes survive, so the
        /// node must be linked again after loading before Data follows it.
        /// </summary>
        [NonSerialized()]
        private ParserNodeUnit m_DependencyParserNode = null;
        /// <summary>
        /// Position in the linked node's DataOut; the getters use it only when it lies between 0
        /// and DataOut.Count - 1.
        /// </summary>
        private int m_DependencyDataOutIndex = 0;
        [NonSerialized()]
        private System.CodeDom.CodeVariableReferenceExpression m_DataRef = null;
        /// <summary>
        /// Private field reachable from outside only through the explicit
        /// IParserPropertyDenyDisposing implementation; it is serialized and restored under its own
        /// entry name.
        /// </summary>
        private bool DenyDisposing = false;

        public ParserProperty()
        {
        }
        /// <summary>
        /// Type comes from the runtime type of data, so passing null leaves Type null, and
        /// CanConnect then refuses every candidate.
        /// </summary>
        public ParserProperty(string name, object data)
        {
            this.Name = name;
            this.Data = data;
            this.Type = (data == null) ? null : data.GetType();
        }
        public ParserProperty(string name, object data, System.Type type)
        {
            this.Name = name;
            this.Data = data;
            this.Type = type;
        }
        public ParserProperty(string name, object data, System.Type type, bool is_option)
        {
            this.Name = name;
            this.Data = data;
            this.Type = type;
            this.IsOption = is_option;
        }
        /// <summary>
        /// Restores each entry by name: DenyDisposing goes straight to its field, and any other
        /// name is matched to a public property and set through its setter. Names with no matching
        /// property are ignored. An exception on one entry is swallowed so the rest still load, and
        /// that member keeps its default.
        /// </summary>
        protected ParserProperty(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while(enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;

                try
                {
                    switch (entry.Name)
                    {
                        case "DenyDisposing":
                            {
                                this.DenyDisposing = (bool)info.GetValue(entry.Name, typeof(bool));
                                break;
                            }
                        default:
                            {
                                // GetProperty finds public properties only, which is why
                                // DenyDisposing, exposed just through the explicit interface,
                                // needs its own case above.
                                PropertyInfo propinfo = this.GetType().GetProperty(entry.Name);
                                if (propinfo != null)
                                {
                                    System.Type type = (propinfo.PropertyType);
                                    // The entry is read as the property's declared type and then
                                    // passed to the virtual setter, so overrides in derived types
                                    // run on the restored values.
                                    object objinfo = info.GetValue(entry.Name, type);
                                    propinfo.SetValue(this, objinfo, null);
                                }
                                break;
                            }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Writes six entries; Data, DependencyParserNode and DataRef are left out, so they come
        /// back null after a round trip.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Name", this.Name);
            info.AddValue("Type", this.Type);
            info.AddValue("IsOption", this.IsOption);
            info.AddValue("DependencyParserIndex", this.DependencyParserIndex);
            info.AddValue("DependencyDataOutIndex", this.DependencyDataOutIndex);
            info.AddValue("DenyDisposing", this.DenyDisposing);
        }

        [CategoryAttribute("Data"),
        BrowsableAttribute(true),
        CFviDescriptionAttribute("P:FVIL.Parser.ParserProperty.Name")]
        public virtual string Name
        {
            get { return this.m_Name; }
            set { this.m_Name = value; }
        }

        [CategoryAttribute("Data"),
        XmlIgnore,
        BrowsableAttribute(true),
        CFviDescriptionAttribute("P:FVIL.Parser.ParserProperty.Data")]
        public virtual object Data
        {
            get 
            {
                // When a node is linked and the index is in range, the node's current output is
                // copied into m_Data and returned; otherwise the last stored value is returned.
                // Example: with DataOut.Count 2, index 1 reads DataOut[1], while index 2 falls
                // back to m_Data. A value set while linked is replaced by the node's output at the
                // next read.
                ParserNodeUnit pnode = this.DependencyParserNode;
                int nout = this.DependencyDataOutIndex;
                if (pnode != null && (0 <= nout && nout < pnode.DataOut.Count))
                {
                    this.m_Data = pnode.DataOut[nout].Data;
                }
                return (this.m_Data);
            }
            set { this.m_Data = value; }
        }

        [CategoryAttribute("Data"),
        XmlIgnore,
        BrowsableAttribute(true),
        CFviDescriptionAttribute("P:FVIL.Parser.ParserProperty.Type")]
        public virtual System.Type Type
        {
            get { return (this.m_Type); }
            set { this.m_Type = value; }
        }

        [CategoryAttribute("Data"),
        XmlIgnore,
        BrowsableAttribute(true),
        CFviDescriptionAttribute("P:FVIL.Parser.ParserProperty.IsOption")]
        public virtual bool IsOption
        {
            get { return (this.m_IsOption); }
            set { this.m_IsOption = value; }
        }

        [CategoryAttribute("Dependency"),
        XmlIgnore,
        BrowsableAttribute(true),
        CFviDescriptionAttribute("P:FVIL.Parser.ParserProperty.DependencyParserNode")]
        public virtual ParserNodeUnit DependencyParserNode
        {
            get { return (this.m_DependencyParserNode); }
            set { this.m_DependencyParserNode = value; }
        }

        [CategoryAttribute("Dependency"),
        BrowsableAttribute(true),
        CFviDescriptionAttribute("P:FVIL.Parser.ParserProperty.DependencyParserIndex")]
        public virtual int DependencyParserIndex
        {
            get { return (this.m_DependencyParserIndex); }
            set { this.m_DependencyParserIndex = value; }
        }

        [CategoryAttribute("Dependency"),
        BrowsableAttribute(true),
        CFviDescriptionAttribute("P:FVIL.Parser.ParserProperty.DependencyDataOutIndex")]
        public virtual int DependencyDataOutIndex
        {
            get { return (this.m_DependencyDataOutIndex); }
            set { this.m_DependencyDataOutIndex = value; }
        }

        [XmlIgnore,
        BrowsableAttribute(false)]
        public virtual System.CodeDom.CodeVariableReferenceExpression DataRef
        {
            get
            {
                // Same range test as Data, but the node's reference is returned without being
                // stored, so m_DataRef keeps whatever was last assigned.
                ParserNodeUnit pnode = this.DependencyParserNode;
                int nout = this.DependencyDataOutIndex;
                if (pnode != null && (0 <= nout && nout < pnode.DataOut.Count))
                {
                    return pnode.DataOut[nout].DataRef;
                }
                else
                {
                    return (this.m_DataRef);
                }
            }
            set { this.m_DataRef = value; }
        }
        //IClonable Members
        public virtual object Clone()
        {
            // The copy is always a plain ParserProperty filled by CopyFrom, so it shares the Data
            // object, DataRef and linked node with the source.
            ParserProperty copied = new ParserProperty();

            copied.CopyFrom(this);

            return (copied);
        }

        //IFviCopyable Members
        public virtual object CopyFrom(object src)
        {
            // Copies the backing fields m_Data and m_DataRef rather than the properties, so a
            // linked source's current output is not pulled in here. The link itself is copied, so
            // the copy's next Data read follows it anyway. A src that is not a ParserProperty
            // leaves this unchanged, and this is returned in both cases.
            if (src is ParserProperty)
            {
                ParserProperty copysrc = (ParserProperty)src;

                this.m_Data = copysrc.m_Data;
                this.m_DataRef = copysrc.m_DataRef;
                this.Name = copysrc.Name;
                this.Type = copysrc.Type;
                this.IsOption = copysrc.IsOption;
                this.DependencyParserNode = copysrc.DependencyParserNode;
                this.DependencyParserIndex = copysrc.DependencyParserIndex;
                this.DependencyDataOutIndex = copysrc.DependencyDataOutIndex;
                this.DenyDisposing = copysrc.DenyDisposing;
            }
            return (this);
        }

        //ParserPropertyExt
        public virtual bool CanConnect(ParserProperty node)
        {
            // Checks in order whether node may feed this property. A null node or a null own Type
            // refuses. A non-null node.Data, which may itself come from node's link, must be an
            // instance of Type. Otherwise node.Type must equal Type by full name or derive from
            // it, and a node with neither data nor type is accepted. Example: Type object with
            // node.Type string passes via IsSubclassOf. An interface Type matches only the same
            // interface, since IsSubclassOf does not follow interface implementation.
            if (node == null)
            {
                return (false);
            }
            else if (this.Type == null)
            {
                return (false);
            }
            else if (node.Data != null)
            {
                return (this.Type.IsInstanceOfType(node.Data));
            }
            else if (node.Type != null)
            {
                return (node.Type.FullName == this.Type.FullName || node.Type.IsSubclassOf(this.Type));
            }
            else
            {
                return (true);
            }
        }

        /// <summary>
        /// Explicit implementation, so DenyDisposing can be read or set only through an
        /// IParserPropertyDenyDisposing reference.
        /// </summary>
        bool IParserPropertyDenyDisposing.DenyDisposing
        {
            get { return (this.DenyDisposing); }
            set { this.DenyDisposing = value; }
        }
    }

    //======================================================================================
    internal class ParserPropertyConverter : SortingConverter
    {
        /// <summary>
        /// Named by the TypeConverter attribute on ParserProperty; this constructor and every
        /// override below only call the SortingConverter base.
        /// </summary>
        public ParserPropertyConverter()
            : base()
        { }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return (base.CanConvertTo(context, destinationType));
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            return (base.ConvertTo(context, culture, value, destinationType));
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return (base.CanConvertFrom(context, sourceType));
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return (base.ConvertFrom(context, culture, value));
        }
    }

    //===============================================================================================
    public class SharedData
    {
        /// <summary>
        /// Static fields, so one value serves the whole process; Param reads and writes them by
        /// key.
        /// </summary>
        internal static string ConfigDir = "";
        internal static string ConfigFile = "ParserInfo.xml";
        internal static int StatisticsMaxCount = 1000;
        /// <summary>
        /// Returns the value for a known key boxed as object, with StatisticsMaxCount as an int.
        /// Any other key throws CFviException with InvalidParam, the method name and the key; this
        /// includes null and keys that differ only in case, since the switch is case-sensitive.
        /// </summary>
        public static object Param(string key)
        {
            switch (key)
            {
                case "ConfigDir":
                    return FVIL.Parser.SharedData.ConfigDir;
                case "ConfigFile":
                    return FVIL.Parser.SharedData.ConfigFile;
                case "StatisticsMaxCount":
                    return FVIL.Parser.SharedData.StatisticsMaxCount;
                default:
                    throw new CFviException(ErrorType.InvalidParam, System.Reflection.MethodBase.GetCurrentMethod().Name, key);
            }
        }
        /// <summary>
        /// ConfigDir and ConfigFile are cast to string, so a non-string value throws
        /// InvalidCastException and null is stored as null. StatisticsMaxCount goes through
        /// Convert.ToInt32, so "500" or 500L both store 500 and null stores 0. Unknown keys throw
        /// as in the getter.
        /// </summary>
        public static void Param(string key, object value)
        {
            switch (key)
            {
                case "ConfigDir":
                    {
                        FVIL.Parser.SharedData.ConfigDir = (string)value;
                        return;
                    }
                case "ConfigFile":
                    {
                        FVIL.Parser.SharedData.ConfigFile = (string)value;
                        return;
                    }
                case "StatisticsMaxCount":
                    {
                        FVIL.Parser.SharedData.StatisticsMaxCount = Convert.ToInt32(value);
                        return;
                    }
                default:
                    throw new CFviException(ErrorType.InvalidParam, System.Reflection.MethodBase.GetCurrentMethod().Name, key);
            }
        }
    }
}
