/*
 * Groups child ParserNodeUnit instances into an ordered folder so that a whole set of nodes can be
 * serialized, copied, run and drawn as one node. Almost every lifecycle, drawing and overlay call
 * runs the folder's own base behaviour first and then forwards the same call to each non-null
 * child in list order, which recurses naturally through nested folders. Execute and Update differ:
 * they run each child inside its own try/catch, time plain nodes, add child times into the
 * folder's ProcEventArg and check a BackgroundWorker for cancellation between children. ParserInfo
 * and Notify handlers are pushed down to the children present at the moment they are set.
 */
using System;
using System.ComponentModel;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Design;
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
    /// ParserNodeFolder
    /// </summary>
    [Serializable]
    public class ParserNodeFolder : ParserNodeUnit, IParserNodeScope
    {
        /// <summary>
        /// An instance of ParserNodeFolder is initialized
        /// </summary>
        /// <remarks>The instance does not include the interface and the reference relationship. Should be used after the call SetupInterface.</remarks>
        public ParserNodeFolder()
        {
            // The parameterless constructor is what Clone uses, so any setup a fresh folder needs
            // must happen here; with an empty list this only runs the base Setup.
            Setup();
        }

        /// <summary>
        /// An instance of ParserNodeFolder is initialized
        /// </summary>
        /// <param name="name">Node name</param>
        /// <param name="image_key">Node imagelist keyword</param>
        public ParserNodeFolder(string name, string image_key)
            : base(name, image_key)
        {
            Setup();
        }

        /// <summary>
        /// An instance of ParserNodeFolder is initialized
        /// </summary>
        /// <param name="info">class SerializationInfo object that uses serialize or deserialize an object</param>
        /// <param name="context">Command for StreamingContent serialization or deserialization</param>
        protected ParserNodeFolder(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor has already read every other entry and already called the
            // virtual Setup while ParserNodes was still empty, so this loop only rebuilds the
            // child list.
            foreach (SerializationEntry en in info)
            {
                // A failure while reading a child is swallowed: the children read before it stay
                // in the list and the rest of that entry is skipped.
                try
                {
                    switch (en.Name)
                    {
                        case "ParserNodes.Count":
                            int parserNodes_count = (int)info.GetValue(en.Name, typeof(int));
                            for (int ii = 0; ii < parserNodes_count; ii++)
                            {
                                // Keys run from "ParserNodes0" up to "ParserNodes" plus count
                                // minus one, matching the layout GetObjectData writes; each child
                                // is rebuilt by its own deserialization constructor.
                                this.ParserNodes.Add((ParserNodeUnit)(info.GetValue("ParserNodes" + ii.ToString(), typeof(ParserNodeUnit))));
                            }
                            break;
 
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Set the information required to serialize the instance of ParserNodeFolder
        /// </summary>
        /// <param name="info">class SerializationInfo object that uses serialize or deserialize an object</param>
        /// <param name="context">Command for StreamingContent serialization or deserialization</param>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base entries (name, data lists, visibility and so on) must be written first,
            // because the base deserialization constructor reads them from the same
            // SerializationInfo.
            base.GetObjectData(info, context);
            // The count is stored separately so the reader knows how many indexed keys to fetch;
            // three children give "ParserNodes.Count" = 3 and keys "ParserNodes0" to
            // "ParserNodes2".
            info.AddValue("ParserNodes.Count", ParserNodes.Count);
            for (int ii = 0; ii < ParserNodes.Count; ii++)
            {
                info.AddValue("ParserNodes" + ii.ToString(), ParserNodes[ii]);
            }
        }

        /// <summary>
        /// Network interface / reference of the initialization
        /// </summary>
        public override void Setup()
        {
            base.Setup();
            // Nested folders forward Setup to their own children, so one call prepares the whole
            // subtree.
            foreach (ParserNodeUnit node in this.ParserNodes)
            {
                if (node != null)
                {
                    node.Setup();
                }
            }
        }

        /// <summary>
        /// Resource release
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            // Children are disposed after the folder itself, in list order.
            foreach (ParserNodeUnit node in this.ParserNodes)
            {
                if (node != null)
                {
                    node.Dispose();
                }
            }
        }


        /// <summary>
        /// Clone generation of the instance
        /// </summary>
        public override object Clone()
        {
            // The copy is always created as a plain ParserNodeFolder rather than through the
            // reflection-based base Clone, so a subtype that does not override Clone comes back as
            // this type.
            ParserNodeFolder new_instance = new ParserNodeFolder();
            new_instance.CopyFrom(this);
            return new_instance;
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
            // The base copy also assigns ParserInfo, which through this class's setter is pushed
            // into the current children before they are replaced below.
            base.CopyFrom(src);
            if (src is ParserNodeFolder)
            {
                ParserNodeFolder obj = (ParserNodeFolder)src;
                // Children are deep-copied through Clone, so the copy never shares child nodes
                // with the source; Notify handlers are not carried over.
                this.ParserNodes.Clear();
                foreach (ParserNodeUnit node in obj.ParserNodes)
                {
                    this.ParserNodes.Add((ParserNodeUnit)node.Clone());
                }
            }
            return this;
        }

        /// <summary>
        /// Reset process
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event parameter</param>
        public override void Reset(System.Object sender, System.EventArgs e)
        {
            // Reset reaches every descendant because nested folders forward it in turn.
            base.Reset(sender, e);
            foreach (ParserNodeUnit node in this.ParserNodes)
            {
                if (node != null)
                {
                    node.Reset(sender, e);
                }
            }
        }

        /// <summary>
        /// Run-time initialization
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event parameter</param>
        public override void Prepare(System.Object sender, System.EventArgs e)
        {
            base.Prepare(sender, e);
            foreach (ParserNodeUnit node in this.ParserNodes)
            {
                if (node != null)
                {
                    // Each child's execution history is disposed and emptied before the child
                    // prepares, so results from an earlier run do not carry into the new one.
                    foreach (ParserEventArgs pea in node.ProcEventArgs)
                    {
                        pea.Dispose();
                    }
                    node.ProcEventArgs.Clear();

                    node.Prepare(sender, e);
                }
            }
        }

        /// <summary>
        /// Restore at interrupt
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event parameter</param>
        public override void Restore(System.Object sender, System.EventArgs e)
        {
            base.Restore(sender, e);
            foreach (ParserNodeUnit node in this.ParserNodes)
            {
                if (node != null)
                {
                    node.Restore(sender, e);
                }
            }
        }

        /// <summary>
        /// process executed
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event parameter</param>
        public override void Execute(System.Object sender, System.EventArgs e)
        {
            // Cancellation is only checked when the sender is a BackgroundWorker; with any other
            // sender the loop always runs to the end.
            BackgroundWorker worker = sender as BackgroundWorker;
            ParserInfo parser_info = this.ParserInfo;
            CFviTimeCounter time_counter = new CFviTimeCounter();
            // A fresh result object is created on every run so ProcessTime starts at its default
            // and only sums this run's children.
            ProcEventArg = new ParserEventArgs("Completed", EventReason.ProgressChanged);
            foreach (ParserNodeUnit node in this.ParserNodes)
            {
                // Cancellation is checked before each child starts, so a child already running
                // finishes before the INTERRUPTED exception leaves this method.
                if (worker != null && worker.CancellationPending == true)
                {
                    throw new CFviException(FVIL.ErrorCode.INTERRUPTED, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }

                if (node != null)
                {
                    // A nested scope such as another folder creates and fills its own ProcEventArg
                    // inside Execute, so it is neither replaced nor timed here; its summed child
                    // time is used instead.
                    if (node is IParserNodeScope)
                    {
                        try
                        {
                            node.Execute(sender, e);
                        }
                        catch (System.Exception ex)
                        {
                            // Any exception from a nested scope is kept on its result instead of
                            // stopping the loop, including an INTERRUPTED thrown inside it; the
                            // cancellation check on the next child then stops this folder.
                            node.ProcEventArg.Exception = ex;
                        }
                    }
                    else
                    {
                        // Plain nodes get a new result named after the node for every run, so the
                        // history of earlier runs is not overwritten.
                        node.ProcEventArg = new ParserEventArgs(node.Name, EventReason.ProgressChanged);
                        try
                        {
                            // One counter is restarted for each plain node; if Execute throws,
                            // ProcessTime is not set and the exception is stored on the result
                            // instead.
                            time_counter.Start();
                            node.Execute(sender, e);
                            node.ProcEventArg.ProcessTime = time_counter.Stop();
                        }
                        catch (System.Exception ex)
                        {
                            node.ProcEventArg.Exception = ex;
                        }
                    }
                    // Listeners hear about each child as soon as it finishes, with the child as
                    // sender and its own result.
                    node.OnNotify(node, node.ProcEventArg);
                    // Child times add up into the folder; children that take 5 and 7 leave the
                    // folder's ProcessTime at 12.
                    ProcEventArg.ProcessTime += node.ProcEventArg.ProcessTime;
                }
            }
            // When run from a BackgroundWorker's DoWork, the folder's summed result becomes the
            // worker's result.
            if (e is System.ComponentModel.DoWorkEventArgs)
            {
                ((System.ComponentModel.DoWorkEventArgs)e).Result = this.ProcEventArg;
            }
        }

        /// <summary>
        /// Renewal process
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event parameter</param>
        public override void Update(System.Object sender, System.EventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            ParserInfo parser_info = this.ParserInfo;
            CFviTimeCounter time_counter = new CFviTimeCounter();
            ProcEventArg = new ParserEventArgs("Completed", EventReason.ProgressChanged);
            // Same flow as Execute, except that no Notify event is raised for each child.
            foreach (ParserNodeUnit node in this.ParserNodes)
            {
                if (worker != null && worker.CancellationPending == true)
                {
                    throw new CFviException(FVIL.ErrorCode.INTERRUPTED, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }

                if (node != null)
                {
                    // Nested scopes create their own summary result in Update, as they do in
                    // Execute, so only plain nodes are given a new one and timed here.
                    if (node is IParserNodeScope)
                    {
                        try
                        {
                            node.Update(sender, e);
                        }
                        catch (System.Exception ex)
                        {
                            node.ProcEventArg.Exception = ex;
                        }
                    }
                    else
                    {
                        node.ProcEventArg = new ParserEventArgs(node.Name, EventReason.ProgressChanged);
                        try
                        {
                            time_counter.Start();
                            node.Update(sender, e);
                            node.ProcEventArg.ProcessTime = time_counter.Stop();
                        }
                        catch (System.Exception ex)
                        {
                            node.ProcEventArg.Exception = ex;
                        }
                    }
                    // Update times accumulate the same way, so the folder result holds the total
                    // for this pass.
                    ProcEventArg.ProcessTime += node.ProcEventArg.ProcessTime;
                }
            }
            if (e is System.ComponentModel.DoWorkEventArgs)
            {
                ((System.ComponentModel.DoWorkEventArgs)e).Result = this.ProcEventArg;
            }
        }

        /// <summary>
        /// Image draw
        /// </summary>
        /// <param name="view">View to draw</param>
        public override void Draw(CFviImageView view)
        {
            // Drawing follows list order, so later children draw after earlier ones.
            base.Draw(view);
            foreach (ParserNodeUnit node in this.ParserNodes)
            {
                if (node != null)
                {
                    node.Draw(view);
                }
            }
        }

        /// <summary>
        /// Image clear / erase
        /// </summary>
        /// <param name="view">View to clear / erase</param>
        public override void Clear(CFviImageView view)
        {
            base.Clear(view);
            foreach (ParserNodeUnit node in this.ParserNodes)
            {
                if (node != null)
                {
                    node.Clear(view);
                }
            }
        }

        /// <summary>
        /// Change overlay visibility level
        /// </summary>
        /// <param name="level">Visibility level</param>
        public override void ChangeVisibleLevel(VisibleLevel level)
        {
            // The same level is applied to the folder's own overlays and then to every descendant,
            // so a subtree cannot keep a different level through this call.
            base.ChangeVisibleLevel(level);
            foreach (ParserNodeUnit node in this.ParserNodes)
            {
                if (node != null)
                {
                    node.ChangeVisibleLevel(level);
                }
            }
        }

        /// <summary>
        /// Overlay set
        /// </summary>
        /// <param name="view">View to draw</param>
        public override void SetupOverlay(CFviImageView view)
        {
            // Overlays are added for the folder and for each child; the base method skips overlays
            // already on the display, so repeated calls do not add duplicates.
            base.SetupOverlay(view);
            foreach (ParserNodeUnit node in this.ParserNodes)
            {
                if (node != null)
                {
                    node.SetupOverlay(view);
                }
            }
        }

        /// <summary>
        /// Remove the overlays
        /// </summary>
        /// <param name="view">View to draw</param>
        public override void DisposeOverlay(CFviImageView view)
        {
            // Removal mirrors SetupOverlay and only removes overlays the display currently holds.
            base.DisposeOverlay(view);
            foreach (ParserNodeUnit node in this.ParserNodes)
            {
                if (node != null)
                {
                    node.DisposeOverlay(view);
                }
            }
        }
        /// <summary>
        /// ParserInfo
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public override ParserInfo ParserInfo
        {
            get
            {
                return base.ParserInfo;
            }
            set
            {
                // The value is copied into the children present now; a child added later keeps its
                // own ParserInfo until this setter runs again.
                base.ParserInfo = value;
                foreach (ParserNodeUnit node in this.ParserNodes)
                {
                    if (node != null)
                    {
                        node.ParserInfo = value;
                    }
                }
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
            // An empty nickname is returned for a folder, while the base version returns the full
            // type name.
            return "";
        }

        /// <summary>
        /// Notification process
        /// </summary>
        public override event ParserEventHandler Notify
        {
            // A handler is attached to the folder and to each current child, recursively through
            // nested folders; children added afterwards do not receive it.
            add { m_Notify += value; foreach (ParserNodeUnit node in this.ParserNodes) { if (node != null) { node.Notify += value; } } }
            // Removal walks the same children, so a handler should be removed before the child
            // list is changed.
            remove { m_Notify -= value; foreach (ParserNodeUnit node in this.ParserNodes) { if (node != null) { node.Notify -= value; } } }
        }

        /// <summary>
        /// Notification handlers
        /// </summary>
        private event ParserEventHandler m_Notify;

        /// <summary>
        /// Notification process
        /// </summary>
        public override void OnNotify(object sender, ParserEventArgs e)
        {
            // Only the handlers held by this folder's own event field are raised here; each child
            // raises its own handlers from Execute.
            if (m_Notify != null)
            {
                m_Notify(sender, e);
            }
        }

        /// <summary>
        /// For compile error
        /// </summary>
        /// <param name="targets">Collected nodes</param>
        public override void GetReferences(List<ParserNodeUnit> targets)
        {
            // Nodes are collected depth-first with the parent first: a folder F holding A and a
            // folder G that holds B yields F, A, G, B.
            base.GetReferences(targets);
            foreach (ParserNodeUnit node in this.ParserNodes)
            {
                node.GetReferences(targets);
            }
        }

        /// <summary>
        /// Code generation element
        /// </summary>
        /// <param name="statements">Statement collection</param>
        public override void GenerateCode(CodeStatementCollection statements)
        {
            // A folder with an empty name adds no heading comment, only its children's code.
            if (Name != "")
            {
                statements.Add(new CodeCommentStatement(Name));
            }
            foreach (ParserNodeUnit node in this.ParserNodes)
            {
                // An empty snippet is added before each child so that each child's generated block
                // is separated by a blank line.
                statements.Add(new CodeSnippetStatement(""));
                try
                {
                    node.GenerateCode(statements);
                }
                catch (System.Exception e)
                {
                    // A child that throws adds an error comment with its name and the message, and
                    // generation continues with the next child.
                    statements.Add(new CodeCommentStatement("ERR: " + node.Name));
                    statements.Add(new CodeCommentStatement(e.Message));
                }
            }
        }
        /// <summary>
        /// The interface property forwards to the virtual ParserNodes, so overrides of that
        /// property also apply through IParserNodeScope.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        List<ParserNodeUnit> IParserNodeScope.ParserNodes { get { return this.ParserNodes; }
            set { this.ParserNodes = value; } }

        /// <summary>
        /// DiagramNode
        /// </summary>
        private List<ParserNodeUnit> m_ParserNodes = new List<ParserNodeUnit>();
        /// <summary>
        /// Using for compile error
        /// </summary>
        private int m_ParserNodeIndex = 0;

        /// <summary>
        /// DiagramNode
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public virtual List<ParserNodeUnit> ParserNodes
        {
            get { return m_ParserNodes; }
            // Replacing the list does not re-run Setup or push ParserInfo and Notify handlers into
            // the new children.
            set { m_ParserNodes = value; }
        }
        /// <summary>
        /// Using for compile error
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public virtual int ParserNodeIndex
        {
            get { return m_ParserNodeIndex; }
            set { m_ParserNodeIndex = value; }
        }
    }
}
