/*
 * Declares the interfaces that connect parser nodes and the host. User-facing registries hold
 * communication and device endpoints, and system interfaces let nodes expose features, modes,
 * indexes, dialogs and statistics controls. A generic data holder completes the set. Only
 * contracts are declared here, so any rule on order or bounds rests with implementations.
 */
namespace FVIL.Parser
{
    using FVIL.Imaging;
    using FVIL.IO;
    using FVIL.Net;
    using FVIL.Ports;
    using System.Collections.Generic;
    using System.IO.Ports;

    #region Interface

    #region [UserInterface]

    public interface IAuxCamera
    {
        CameraParam[] Params { get; set; }
    }

    /// <summary>
    /// The Dio, Grabber, TcpClient, TcpServer and UdpClient registries share one shape: an Infos
    /// array, a Threads array and an EventArgs array. Add takes an info and its thread in one call,
    /// and removal goes by thread or by index.
    /// </summary>
    public interface IAuxDio
    {
        DioInfo[] Infos { get; }
        DioThread[] Threads { get; }
        DioEventArgs[] EventArgs { get; }
        void Add(DioInfo info, DioThread thread);
        void Remove(DioThread thread);
        void RemoveAt(int index);
    }

    public interface IAuxGrabber
    {
        GrabberInfo[] Infos { get; }
        GrabberThread[] Threads { get; }
        GrabberEventArgs[] EventArgs { get; }
        void Add(GrabberInfo info, GrabberThread thread);
        void Remove(GrabberThread thread);
        void RemoveAt(int index);
    }

    /// <summary>
    /// Unlike the other registries, it holds System.IO.Ports.SerialPort objects directly and
    /// exposes no EventArgs array.
    /// </summary>
    public interface IAuxSerialPort
    {
        SerialPortInfo[] Infos { get; }
        SerialPort[] Ports { get; }
        void Add(SerialPortInfo info, SerialPort port);
        void Remove(SerialPort port);
        void RemoveAt(int index);
    }

    public interface IAuxTcpClient
    {
        IPInfo[] Infos { get; }
        TcpClientThread[] Threads { get; }
        TcpClientEventArgs[] EventArgs { get; }
        void Add(IPInfo info, TcpClientThread thread);
        void Remove(TcpClientThread thread);
        void RemoveAt(int index);
    }

    public interface IAuxTcpServer
    {
        IPInfo[] Infos { get; }
        TcpServerThread[] Threads { get; }
        TcpServerEventArgs[] EventArgs { get; }
        void Add(IPInfo info, TcpServerThread thread);
        void Remove(TcpServerThread thread);
        void RemoveAt(int index);
    }

    public interface IAuxUdpClient
    {
        IPInfo[] Infos { get; }
        UdpClientThread[] Threads { get; }
        UdpClientEventArgs[] EventArgs { get; }
        void Add(IPInfo info, UdpClientThread thread);
        void Remove(UdpClientThread thread);
        void RemoveAt(int index);
    }

    #endregion

    #region [SystemInterface]

    /// <summary>
    /// Internal, so only this assembly can implement or call it; DefaultAction takes event-handler
    /// style arguments and returns an object.
    /// </summary>
    internal interface IDefaultAction
    {
        object DefaultAction(object sender, System.EventArgs e);
    }

    public interface IParserEntryPoint
    {
        void Setup();
        void TearDown();
        /// <summary>
        /// CreateUnits returns nothing, so the units it makes reach the caller through the passed
        /// list.
        /// </summary>
        void CreateUnits(List<ParserNodeUnit> units);
    }

    public interface IParserNodeFeatures
    {
        Dictionary<string, string> GetFeatures();
    }

    public interface IParserNodeIndexer
    {
        int Index { get; set; }
        int Count { get; }
    }

    public interface IParserNodeInstance
    {
        object Instance { get; set; }
    }

    public interface IParserNodeMode
    {
        string[] EnumMode();
        int Index { get; set; }
        int Count { get; }
        int UpdateLevel { get; }
    }

    public interface IParserNodePropertyDialog
    {
        /// <summary>
        /// Returns a Form built for the given image view; options is a params array, so callers may
        /// pass no options.
        /// </summary>
        System.Windows.Forms.Form Create(FVIL.Forms.CFviImageView view, params object[] options);
    }

    public interface IParserNodeRemarks
    {
        string GetRemark();
        Dictionary<string, string> GetRemarks();
    }

    public interface IParserNodeScope
    {
        List<ParserNodeUnit> ParserNodes { get; set; }
    }

    public interface IParserNodeStatisticsCtrl
    {
        /// <summary>
        /// Works like IParserNodePropertyDialog but returns a UserControl to embed, not a Form.
        /// </summary>
        System.Windows.Forms.UserControl Create(FVIL.Forms.CFviImageView view, params object[] options);
    }

    /// <summary>
    /// EditorBrowsableState.Never hides this public interface from editor completion lists in other
    /// assemblies.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public interface IParserNodeVisibleLevel
    {
        bool EnableBackground { get; set; }
        VisibleLevel VisibleLevel { get; set; }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public interface IParserPropertyDenyDisposing
    {
        bool DenyDisposing { get; set; }
    }

    public interface IStatisticsCtrl
    {
        void Save(string filename);
        void Clear();
    }

    #endregion

    #region [UserDefinition]

    public interface IDataObject<TYPE>
    {
        List<DataObject<TYPE>> Infos { get; set; }
    }

    #endregion

    #endregion
}
