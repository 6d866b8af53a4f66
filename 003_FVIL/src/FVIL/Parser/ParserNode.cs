using System;
using System.ComponentModel;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Design;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using FVIL;
using FVIL.File;
using FVIL.GDI;
using FVIL.Forms;

namespace FVIL.Parser
{
    /// <summary>
    /// ParserNode
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(FVIL.Parser.ParserNodeConverter))]
    public class ParserNode : IDisposable, ISerializable, ICloneable, IFviCopyable
    {
        /// <summary>
        /// An instance of ParserNode is initialized
        /// </summary>
        /// <remarks>The instance does not include the interface and the reference relationship. Should be used after the call SetupInterface.</remarks>
        public ParserNode()
        {
        }

        /// <summary>
        /// An instance of ParserNode is initialized
        /// </summary>
        /// <param name="info">class SerializationInfo object that uses serialize or deserialize an object</param>
        /// <param name="context">Command for StreamingContent serialization or deserialization</param>
        protected ParserNode(SerializationInfo info, StreamingContext context)
        {
        }

        /// <summary>
        /// Set the information required to serialize the instance of ParserNode
        /// </summary>
        /// <param name="info">class SerializationInfo object that uses serialize or deserialize an object</param>
        /// <param name="context">Command for StreamingContent serialization or deserialization</param>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }

        /// <summary>
        /// Network interface / reference of the initialization
        /// </summary>
        public virtual void Setup()
        {
        }

        /// <summary>
        /// Resource release
        /// </summary>
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Clone generation of the instance
        /// </summary>
        public virtual object Clone()
        {
            // Reflection is used so the copy has the runtime type of this node, not ParserNode.
            // The type must have a public parameterless constructor, or CreateInstance returns
            // null and the CopyFrom call below throws.
            Type t = this.GetType();
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetAssembly(t);
            ParserNode new_instance = (ParserNode)asm.CreateInstance(t.FullName);
            new_instance.CopyFrom(this);
            return new_instance;
        }

        /// <summary>
        /// Property to copy
        /// </summary>
        /// <param name="src">Original instance</param>
        public virtual object CopyFrom(object src)
        {
            // Copying onto itself is a no-op; without this check the derived overrides would clear
            // and rebuild their own lists while reading from them.
            if (ReferenceEquals(this, src))
            {
                return this;
            }
            if (src is ParserNode)
            {
                ParserNode obj = (ParserNode)src;
                // Only the reference is shared; the ParserInfo instance is not duplicated, so
                // source and copy see the same object.
                this.ParserInfo = obj.ParserInfo;
            }
            return this;
        }

        /// <summary>
        /// Run-time initialization
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event parameter</param>
        public virtual void Prepare(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Restore at interrupt
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event parameter</param>
        public virtual void Restore(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// process executed
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event parameter</param>
        public virtual void Execute(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Renewal process
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event parameter</param>
        public virtual void Update(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Reset process
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event parameter</param>
        public virtual void Reset(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Image draw
        /// </summary>
        /// <param name="view">View to draw</param>
        public virtual void Draw(CFviImageView view)
        {
        }

        /// <summary>
        /// Image clear / erase
        /// </summary>
        /// <param name="view">View to clear / erase</param>
        public virtual void Clear(CFviImageView view)
        {
        }

        /// <summary>
        /// Change overlay visibility level
        /// </summary>
        /// <param name="level">Visibility level</param>
        public virtual void ChangeVisibleLevel(VisibleLevel level)
        {
        }

        /// <summary>
        /// Overlay set
        /// </summary>
        /// <param name="view">View to draw</param>
        public virtual void SetupOverlay(CFviImageView view)
        {
        }

        /// <summary>
        /// Remove the overlays
        /// </summary>
        /// <param name="view">View to draw</param>
        public virtual void DisposeOverlay(CFviImageView view)
        {
        }

        /// <summary>
        /// Xml storage of the properties
        /// </summary>
        /// <param name="filename">Destination filename</param>
        public virtual void SaveProperty(string filename)
        {
            // A node whose GetProperty returns null has nothing to store, so error 21 is raised
            // instead of writing an empty file.
            if (GetProperty() == null)
            {
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            Object obj = GetProperty();
            FVIL.File.Function.SaveXml(filename, obj);
        }

        /// <summary>
        /// Load of Xml properties
        /// </summary>
        /// <param name="filename">Source filename</param>
        public virtual void LoadProperty(string filename)
        {
            // Loading writes into the existing property object through IFviCopyable.CopyFrom, so
            // the property must implement that interface; a null property also fails this test.
            if (!(GetProperty() is IFviCopyable))
            {
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            // The XML is read back as the runtime type of the current property, so a file saved
            // from a different node type will not match.
            Type type = GetProperty().GetType();
            Object obj = FVIL.File.Function.LoadXml(filename, type);
            ((IFviCopyable)(GetProperty())).CopyFrom(obj);
        }

        /// <summary>
        /// Get the property
        /// </summary>
        public virtual object GetProperty()
        {
            // By default the node itself is the object saved and loaded as XML; overrides may
            // return a separate settings object.
            return this;
        }

        /// <summary>
        /// Retrieves the node nickname
        /// </summary>
        public virtual string GetNickName()
        {
            Object obj = GetProperty();
            if (obj == null)
            {
                return "";
            }
            // The nickname is the full type name of the property object, or an empty string when
            // there is none.
            return obj.GetType().FullName;
        }

        /// <summary>
        /// ParserInfo
        /// </summary>
        [NonSerialized]
        private ParserInfo m_ParserInfo = null;

        /// <summary>
        /// ParserInfo
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        [Category("ParserInfo")]
        [CFviDescriptionAttribute("P:DRAVELIN.Parser.ParserNode.ParserInfo")]
        public virtual ParserInfo ParserInfo
        {
            get { return m_ParserInfo; }
            set { m_ParserInfo = value; }
        }
    }
    
    /// <summary>
    /// ParserNodeUnit
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(FVIL.Parser.ParserNodeUnitConverter))]
    public class ParserNodeUnit : ParserNode, IParserNodeVisibleLevel
    {
        /// <summary>
        /// An instance of ParserNodeUnit is initialized
        /// </summary>
        /// <remarks>The instance does not include the interface and the reference relationship. Should be used after the call SetupInterface.</remarks>
        public ParserNodeUnit()
        {
        }

        /// <summary>
        /// An instance of ParserNodeUnit is initialized
        /// </summary>
        /// <param name="name">Node name</param>
        /// <param name="image_key">Node imagelist keyword</param>
        public ParserNodeUnit(string name, string image_key)
        {
            Name = name;
            ImageKey = image_key;
        }

        /// <summary>
        /// An instance of ParserNodeUnit is initialized
        /// </summary>
        /// <param name="info">class SerializationInfo object that uses serialize or deserialize an object</param>
        /// <param name="context">Command for StreamingContent serialization or deserialization</param>
        protected ParserNodeUnit(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The saved ports are held aside because Setup, called below, builds this node's
            // DataIn and DataOut lists; only the dependency indexes are then copied onto them.
            List<ParserProperty> tmp_data_in = new List<ParserProperty>();
            List<ParserProperty> tmp_data_out = new List<ParserProperty>();

            foreach (SerializationEntry en in info)
            {
                // Each entry is read on its own so that one unreadable or mismatched value is
                // skipped silently and the rest still load.
                try
                {
                    switch (en.Name)
                    {
                        case "DataIn.Count":
                            int dataIn_count = (int)info.GetValue(en.Name, typeof(int));
                            // Item keys follow the pattern "DataIn0", "DataIn1", and so on,
                            // matching what GetObjectData writes; a count of 3 reads DataIn0 to
                            // DataIn2.
                            for (int ii = 0; ii < dataIn_count; ii++)
                            {
                                tmp_data_in.Add((ParserProperty)(info.GetValue("DataIn" + ii.ToString(), typeof(ParserProperty))));
                            }
                            break;

                        case "DataOut.Count":
                            int dataOut_count = (int)info.GetValue(en.Name, typeof(int));
                            for (int ii = 0; ii < dataOut_count; ii++)
                            {
                                tmp_data_out.Add((ParserProperty)(info.GetValue("DataOut" + ii.ToString(), typeof(ParserProperty))));
                            }
                            break;

                        case "EnableBackground":
                            this.EnableBackground = (bool)info.GetValue(en.Name, typeof(bool));
                            break;

                        case "VisibleLevel":
                            this.VisibleLevel = (VisibleLevel)info.GetValue(en.Name, typeof(VisibleLevel));
                            break;

                        default:
                            {
                                // Entries with no dedicated case, such as Name, ImageKey and
                                // VariableName, are matched by name to a writable property first
                                // and then to a field, including non-public ones. Names that match
                                // neither are ignored.
                                System.Reflection.PropertyInfo prop = this.GetType().GetProperty(en.Name,
                                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                                if (prop != null)
                                {
                                    // Only writable members are set; a member marked NonSerialized
                                    // is never restored here even if the stream holds a value for
                                    // it.
                                    if (prop.CanWrite && prop.GetCustomAttributes(typeof(System.NonSerializedAttribute), true).Length == 0)
                                    {
                                        object obj = info.GetValue(en.Name, prop.PropertyType);
                                        prop.SetValue(this, obj, null);
                                    }
                                }
                                else
                                {
                                    System.Reflection.FieldInfo field = this.GetType().GetField(en.Name,
                                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                                    if (field != null && field.GetCustomAttributes(typeof(System.NonSerializedAttribute), true).Length == 0)
                                    {
                                        Object obj = info.GetValue(en.Name, field.FieldType);
                                        field.SetValue(this, obj);
                                    }
                                }
                            }
                            break;
                    }
                }
                catch (Exception )
                {
                }
            }
            // Setup runs after all scalar values are restored so it can build the ports from them.
            Setup();

            try
            {
                // Only the overlapping range is restored: if Setup made 2 inputs and the stream
                // held 3, the third link is dropped, and extra ports get no link.
                for (int ii = 0; ii < System.Math.Min(this.DataIn.Count, tmp_data_in.Count); ii++)
                {
                    this.DataIn[ii].DependencyParserIndex = tmp_data_in[ii].DependencyParserIndex;
                    this.DataIn[ii].DependencyDataOutIndex = tmp_data_in[ii].DependencyDataOutIndex;
                }
                for (int ii = 0; ii < System.Math.Min(this.DataOut.Count, tmp_data_out.Count); ii++)
                {
                    this.DataOut[ii].DependencyParserIndex = tmp_data_out[ii].DependencyParserIndex;
                    this.DataOut[ii].DependencyDataOutIndex = tmp_data_out[ii].DependencyDataOutIndex;
                }
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Set the information required to serialize the instance of ParserNodeUnit
        /// </summary>
        /// <param name="info">class SerializationInfo object that uses serialize or deserialize an object</param>
        /// <param name="context">Command for StreamingContent serialization or deserialization</param>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The key names written here must stay in step with the cases in the deserializing
            // constructor.
            base.GetObjectData(info, context);
            info.AddValue("Name", Name);
            info.AddValue("ImageKey", ImageKey);
            info.AddValue("VariableName", VariableName);
            info.AddValue("DataIn.Count", DataIn.Count);
            for (int ii = 0; ii < DataIn.Count; ii++)
            {
                info.AddValue("DataIn" + ii.ToString(), DataIn[ii]);
            }
            info.AddValue("DataOut.Count", DataOut.Count);
            for (int ii = 0; ii < DataOut.Count; ii++)
            {
                info.AddValue("DataOut" + ii.ToString(), DataOut[ii]);
            }
            // ProcEventArg is written, but the constructor has no case for it, so it is restored
            // only if the reflection fallback finds a writable member with that name.
            info.AddValue("ProcEventArg", ProcEventArg);
            info.AddValue("EnableBackground", EnableBackground);
            info.AddValue("VisibleLevel", this.VisibleLevel);
        }

        /// <summary>
        /// Network interface / reference of the initialization
        /// </summary>
        public override void Setup()
        {
        }

        /// <summary>
        /// Resource release
        /// </summary>
        public override void Dispose()
        {
        }

        /// <summary>
        /// Clone generation of the instance
        /// </summary>
        public override object Clone()
        {
            return base.Clone();
        }

        /// <summary>
        /// Property to copy
        /// </summary>
        /// <param name="src">Original instance</param>
        public override object CopyFrom(object src)
        {
            if (ReferenceEquals(this, src))
            {
                return this;
            }
            base.CopyFrom(src);
            if (src is ParserNodeUnit)
            {
                ParserNodeUnit obj = (ParserNodeUnit)src;
                this.Name = obj.Name;
                this.ImageKey = obj.ImageKey;
                this.VariableName = obj.VariableName;
                // When the port counts match, existing ParserProperty objects are updated in place
                // so references held to them elsewhere stay valid. Otherwise the list is replaced
                // with clones, and old references no longer point into this node.
                if (DataIn.Count != obj.DataIn.Count)
                {
                    DataIn = new List<ParserProperty>();
                    for (int ii = 0; ii < obj.DataIn.Count; ii++)
                    {
                        DataIn.Add(obj.DataIn[ii].Clone() as ParserProperty);
                    }
                }
                else
                {
                    for (int ii = 0; ii < obj.DataIn.Count; ii++)
                    {
                        DataIn[ii].CopyFrom(obj.DataIn[ii]);
                    }
                }
                if (DataOut.Count != obj.DataOut.Count)
                {
                    DataOut = new List<ParserProperty>();
                    for (int ii = 0; ii < obj.DataOut.Count; ii++)
                    {
                        DataOut.Add(obj.DataOut[ii].Clone() as ParserProperty);
                    }
                }
                else
                {
                    for (int ii = 0; ii < obj.DataOut.Count; ii++)
                    {
                        DataOut[ii].CopyFrom(obj.DataOut[ii]);
                    }
                }
                // The result object is shared with the source rather than copied.
                this.ProcEventArg = obj.ProcEventArg;
                this.EnableBackground = obj.EnableBackground;
                this.VisibleLevel = obj.VisibleLevel;
            }
            return this;
        }

        /// <summary>
        /// Run-time initialization
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event parameter</param>
        public override void Prepare(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Restore at interrupt
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event parameter</param>
        public override void Restore(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// process executed
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event parameter</param>
        public override void Execute(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Renewal process
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event parameter</param>
        public override void Update(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Reset process
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event parameter</param>
        public override void Reset(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Image draw
        /// </summary>
        /// <param name="view">View to draw</param>
        public override void Draw(CFviImageView view)
        {
        }

        /// <summary>
        /// Image clear / erase
        /// </summary>
        /// <param name="view">View to clear / erase</param>
        public override void Clear(CFviImageView view)
        {
        }

        /// <summary>
        /// Change overlay visibility level
        /// </summary>
        /// <param name="level">Visibility level</param>
        public override void ChangeVisibleLevel(VisibleLevel level)
        {
            // Each level turns on progressively more: Disable hides both overlays, Enable shows
            // only the output, Enable2 adds the input, and Active also makes the input overlay
            // active. The output overlay is never made active, and unknown values leave the
            // overlays unchanged.
            VisibleLevel level2 = level;
            switch (level2)
            {
                case VisibleLevel.Disable:
                    OverlayIn.Enable = false;
                    OverlayIn.Active = false;
                    OverlayOut.Enable = false;
                    OverlayOut.Active = false;
                    break;
                case VisibleLevel.Enable:
                    OverlayIn.Enable = false;
                    OverlayIn.Active = false;
                    OverlayOut.Enable = true;
                    OverlayOut.Active = false;
                    break;
                case VisibleLevel.Enable2:
                    OverlayIn.Enable = true;
                    OverlayIn.Active = false;
                    OverlayOut.Enable = true;
                    OverlayOut.Active = false;
                    break;
                case VisibleLevel.Active:
                    OverlayIn.Enable = true;
                    OverlayIn.Active = true;
                    OverlayOut.Enable = true;
                    OverlayOut.Active = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Overlay set
        /// </summary>
        /// <param name="view">View to draw</param>
        public override void SetupOverlay(CFviImageView view)
        {
            // The FindOverlay check keeps repeated calls from adding the overlay twice and
            // registering its mouse handler a second time.
            if (view.Display.FindOverlay(OverlayIn) == false)
            {
                view.Display.Overlays.Add(OverlayIn);
                OverlayIn.AddMouseEventHandler(view);
            }
            if (view.Display.FindOverlay(OverlayOut) == false)
            {
                view.Display.Overlays.Add(OverlayOut);
                OverlayOut.AddMouseEventHandler(view);
            }
        }

        /// <summary>
        /// Remove the overlays
        /// </summary>
        /// <param name="view">View to draw</param>
        public override void DisposeOverlay(CFviImageView view)
        {
            // An overlay is removed and its mouse handler detached only if it is present, so this
            // call is safe to repeat.
            if (view.Display.FindOverlay(OverlayIn) == true)
            {
                view.Display.RemoveOverlay(OverlayIn);
                OverlayIn.DelMouseEventHandler(view);
            }
            if (view.Display.FindOverlay(OverlayOut) == true)
            {
                view.Display.RemoveOverlay(OverlayOut);
                OverlayOut.DelMouseEventHandler(view);
            }
        }

        /// <summary>
        /// Get the property
        /// </summary>
        public override object GetProperty()
        {
            return this;
        }

        /// <summary>
        /// Retrieves the node nickname
        /// </summary>
        public override string GetNickName()
        {
            Object obj = GetProperty();
            if (obj == null)
            {
                return "";
            }
            return obj.GetType().FullName;
        }

        /// <summary>
        /// Code generation element
        /// </summary>
        /// <param name="statements">Statement collection</param>
        public virtual void GenerateCode(CodeStatementCollection statements)
        {
            try
            {
                // Any failure while building the outline is written as a comment under the node
                // name rather than thrown to the caller.
                CodeVariableReferenceExpression var = new CodeVariableReferenceExpression(VariableName);
                statements.Add(new CodeCommentStatement(this.Name));
                statements.Add(new CodeCommentStatement("Warning: Not supported."));
                statements.Add(new CodeCommentStatement(string.Format("Name={0}", this.Name)));
                statements.Add(new CodeCommentStatement(string.Format("Type={0}", GetNickName())));
                statements.Add(new CodeCommentStatement(string.Format("Variable={0}", var.VariableName)));
            }
            catch (Exception ex)
            {
                statements.Add(new CodeCommentStatement(this.Name + ": " + ex.Message));
            }
        }

        /// <summary>
        /// For compile error
        /// </summary>
        /// <param name="targets">Collected nodes</param>
        public virtual void GetReferences(List<ParserNodeUnit> targets)
        {
            // The node adds itself; container nodes add their children after themselves, giving a
            // pre-order list.
            targets.Add(this);
        }

        /// <summary>
        /// Find index from DataIn array
        /// </summary>
        /// <param name="instance">search reference number</param>
        public virtual int FindDataIn(object instance)
        {
            // Matching is by reference identity of the port Data, not by equality; the first
            // matching port index is returned, and null or no match gives -1.
            if (instance == null)
            {
                return -1;
            }
            for (int ii = 0; ii < DataIn.Count; ii++)
            {
                if (ReferenceEquals(DataIn[ii].Data, instance) == true)
                {
                    return ii;
                }
            }
            return -1;
        }

        /// <summary>
        /// Find index from DataOut array
        /// </summary>
        /// <param name="instance">search reference number</param>
        public virtual int FindDataOut(object instance)
        {
            if (instance == null)
            {
                return -1;
            }
            for (int ii = 0; ii < DataOut.Count; ii++)
            {
                if (ReferenceEquals(DataOut[ii].Data, instance) == true)
                {
                    return ii;
                }
            }
            return -1;
        }

        /// <summary>
        /// Notification process
        /// </summary>
        public virtual event ParserEventHandler Notify
        {
            // Custom accessors let containers override the event and forward subscriptions to
            // their children.
            add { m_Notify += value; }
            remove { m_Notify -= value; }
        }

        /// <summary>
        /// Notification handlers
        /// </summary>
        private event ParserEventHandler m_Notify;

        public virtual void OnNotify(object sender, ParserEventArgs e)
        {
            if (m_Notify != null)
            {
                m_Notify(sender, e);
            }
        }

        /// <summary>
        /// Node name
        /// </summary>
        private string m_Name = "";
        /// <summary>
        /// Node imagelist keyword
        /// </summary>
        private string m_ImageKey = "";
        /// <summary>
        /// Node variable name
        /// </summary>
        private string m_VariableName = "";
        /// <summary>
        /// Input data
        /// </summary>
        private List<ParserProperty> m_DataIn = new List<ParserProperty>();
        /// <summary>
        /// Output data
        /// </summary>
        private List<ParserProperty> m_DataOut = new List<ParserProperty>();
        /// <summary>
        /// Comment outlines 1
        /// </summary>
        [NonSerialized]
        private CFviOverlay m_OverlayIn = new CFviDrawFigure(false, false, true, ScalingMode.PlanarScaling, true, true, false);
        /// <summary>
        /// Comment outlines 2
        /// </summary>
        [NonSerialized]
        private CFviOverlay m_OverlayOut = new CFviDrawFigure(false, false, true, ScalingMode.PlanarScaling, false, false, false);
        /// <summary>
        /// Execution Results
        /// </summary>
        private ParserEventArgs m_ProcEventArg = new ParserEventArgs();
        /// <summary>
        /// Execution Results
        /// </summary>
        private List<ParserEventArgs> m_ProcEventArgs = new List<ParserEventArgs>();
        /// <summary>
        /// Enable background image
        /// </summary>
        private bool EnableBackground = true;
        /// <summary>
        /// Visibility level
        /// </summary>
        private VisibleLevel VisibleLevel = VisibleLevel.Enable;

		/// <summary>
		/// Node name
		/// </summary>
        [Browsable(false)]
		public virtual string Name
        {
			get{ return m_Name; }
            set{ m_Name = value; }
		}
		/// <summary>
		/// Node imagelist keyword
		/// </summary>
        [Browsable(false)]
		public virtual string ImageKey
		{
			get{ return m_ImageKey; }
			set{ m_ImageKey = value; }
		}
		/// <summary>
		/// Node variable name
		/// </summary>
        [Browsable(false)]
		public virtual string VariableName
		{
			get{ return m_VariableName; }
			set{ m_VariableName = value; }
		}
        /// <summary>
        /// Input data
        /// </summary>
		[XmlArrayItem(Type = typeof(ParserProperty))]
		[Browsable(false)]
		public virtual List<ParserProperty> DataIn
		{
			get{ return m_DataIn; }
			set{ m_DataIn = value; }
		}
        /// <summary>
        /// Output data
        /// </summary>
		[XmlArrayItem(Type = typeof(ParserProperty))]
		[Browsable(false)]
		public virtual List<ParserProperty> DataOut
		{
			get{return m_DataOut;}
			set{m_DataOut = value;}
		}
        /// <summary>
        /// DataIn, DataOut parameter resize
        /// </summary>
        /// <param name="src">Target parameter array</param>
        /// <param name="size">number of parameters</param>
        public static void Resize(List<ParserProperty> src, int size)
        {
            // A negative size is treated as zero and clears the list.
            if (size < 0)
            {
                size = 0;
            }
            if (size < src.Count)
            {
                while (size != src.Count)
                {
                    src.RemoveAt(src.Count - 1);
                }
            }
            else if (size > src.Count)
            {
                while (size != src.Count)
                {
                    // Growing pads the list with null entries, so callers must fill them in or
                    // check for null before use.
                    src.Add(null);
                }
            }
        }

        /// <summary>
        /// Comment outlines 1
        /// </summary>
        [CFviDescriptionAttribute("P:DRAVELIN.Parser.ParserNodeUnit.OverlayIn")]
        [Browsable(false)]
        [Category("Visualization")]
        [XmlIgnore]
        public virtual CFviOverlay OverlayIn
        {
            get { return m_OverlayIn; }
            set { m_OverlayIn = value; }
        }
        /// <summary>
        /// Comment outlines 2
        /// </summary>
        [CFviDescriptionAttribute("P:DRAVELIN.Parser.ParserNodeUnit.OverlayOut")]
        [Browsable(false)]
        [Category("Visualization")]
        [XmlIgnore]
        public virtual CFviOverlay OverlayOut
        {
            get { return m_OverlayOut; }
            set { m_OverlayOut = value; }
        }
        /// <summary>
        /// Execution Results
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public virtual ParserEventArgs ProcEventArg
        {
            get { return m_ProcEventArg; }
            set { m_ProcEventArg = value; }
        }
        /// <summary>
        /// Execution Results
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public virtual List<ParserEventArgs> ProcEventArgs
        {
            get { return m_ProcEventArgs; }
            set
            {
                // The setter empties and disposes the current history and then copies the items
                // into the existing list. The list object is never replaced, so locks taken on it
                // stay valid. Assigning the same list instance would empty it before it is copied.
                this.ProcEventPurge(0);
                foreach (ParserEventArgs e in value)
                {
                    m_ProcEventArgs.Add(e);
                }
            }
        }

        /// <summary>
        /// Execution history deletion
        /// </summary>
        /// <param name="upper">History number</param>
        public virtual void ProcEventPurge(int upper)
        {
            if (upper < 0)
            {
                upper = 0;
            }
            try
            {
                // Items are taken from the front, so the newest "upper" entries are kept; with 5
                // entries and upper 2, the 3 oldest are disposed.
                Monitor.Enter(ProcEventArgs);
                while (ProcEventArgs.Count > upper)
                {
                    ProcEventArgs[0].Dispose();
                    ProcEventArgs.RemoveAt(0);
                }
            }
            finally
            {
                Monitor.Exit(ProcEventArgs);
            }
        }

        /// <summary>
        /// These explicit implementations are the only access to the private visibility fields from
        /// outside the class.
        /// </summary>
        bool IParserNodeVisibleLevel.EnableBackground { get { return EnableBackground; } set { EnableBackground = value; } }
        VisibleLevel IParserNodeVisibleLevel.VisibleLevel { get { return this.VisibleLevel; } set { this.VisibleLevel = value; } }
    }
}
