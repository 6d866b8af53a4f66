/*
 * Carries the data of a parser event: a message, an EventReason, a timestamp, a processing time
 * and an optional exception. Clone makes a fresh instance and fills it through CopyFrom, and the
 * exception is left out of both binary and XML serialization.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

using braderio;

namespace FVIL.Parser
{
  /// <summary>
  /// ParserEventArgsクラスは、イベントパラメータに使用する
  /// クラスの基底クラスです。
  /// </summary>
  [Serializable]
  [TypeConverter(typeof(SortingConverter))]
  public class ParserEventArgs:EventArgs,IDisposable,ICloneable,IFviCopyable
  {
    private EventReason m_Reason;
    private double m_ProcessTime=0;
    [NonSerialized]
    private Exception m_Exception=null;
    private string m_Message="";
    /// <summary>
    /// Defaults to the local time at construction unless a constructor, the setter or CopyFrom
    /// replaces it.
    /// </summary>
    private DateTime m_TimeStamp=DateTime.Now;

    /// <summary>ParserEventArgs クラスのインスタンスを初期化します。</summary>
    public ParserEventArgs(){}
    /// <summary>ParserEventArgs クラスのインスタンスを初期化します。</summary>
    public ParserEventArgs(Exception exception)
    {
      // Message stays empty and Reason keeps its default value.
      this.Exception=exception;
    }
    /// <summary>ParserEventArgs クラスのインスタンスを初期化します。</summary>
    public ParserEventArgs(string message,EventReason reason)
    {
      this.Message=message;
      this.Reason=reason;
    }
    /// <summary>ParserEventArgs クラスのインスタンスを初期化します。</summary>
    public ParserEventArgs(string message,EventReason reason,DateTime time_stamp,double process_time)
    {
      this.Message=message;
      this.Reason=reason;
      this.TimeStamp=time_stamp;
      this.ProcessTime=process_time;
    }
    /// <summary>
    /// アプリケーションによって使用されているリソースを解放し、オブジェクトのリソースを、破棄、解放、または初期化解除する際に関連付けられている、アンマネージドリソースの解放とリセットに関連付けられたアプリケーション定義のタスクを実行します。
    /// </summary>
    public virtual void Dispose()
    {
    }
    /// <summary>
    /// 現在のインスタンスの複製を作成します。
    /// </summary>
    public virtual object Clone()
    {
      // The copy is built as a ParserEventArgs and filled by CopyFrom, so the Exception object is
      // shared by reference rather than duplicated.
      ParserEventArgs result=new ParserEventArgs();
      result.CopyFrom(this);
      return result;
    }
    /// <summary>
    /// <see paramref="src">引数src</see>オブジェクトのすべてのプロパティをコピーします。
    /// </summary>
    public virtual object CopyFrom(object src)
    {
      // Copying onto itself returns at once. A src that is null or not a ParserEventArgs leaves
      // every property unchanged, and the method still returns this.
      if(object.ReferenceEquals(src,this)) return this;
      if(src is ParserEventArgs)
      {
        ParserEventArgs obj=(ParserEventArgs)src;
        this.Message=obj.Message;
        this.Reason=obj.Reason;
        this.TimeStamp=obj.TimeStamp;
        this.ProcessTime=obj.ProcessTime;
        this.Exception=obj.Exception;
      }
      return this;
    }

    /// <summary>
    /// イベント・ログに使用するメッセージを取得または設定します。
    /// </summary>
    public virtual string Message
    {
      get {return  this.m_Message;}
      set {this.m_Message=value;}
    }
    /// <summary>
    /// イベントの種類を示す値を取得または設定します。
    /// </summary>
    public virtual EventReason Reason
    {
      get{return this.m_Reason;}
      set{this.m_Reason=value;}
    }
    /// <summary>
    /// イベント・ログに使用するメッセージを発行した日時を取得または設定します。
    /// </summary>
    public virtual DateTime TimeStamp
    {
      get{return this.m_TimeStamp;}
      set{this.m_TimeStamp=value;}
    }
    /// <summary>
    /// 処理時間を取得または設定します。
    /// </summary>
    public virtual double ProcessTime
    {
      get{return this.m_ProcessTime;}
      set{this.m_ProcessTime=value;}
    }
    /// <summary>
    /// 例外を取得または設定します。
    /// </summary>
    [XmlIgnoreAttribute]
    public virtual Exception Exception
    {
      get{return this.m_Exception;}
      set{this.m_Exception=value;}
    }
  }
}
