/*
 * Exposes the native vision library's setup calls as static methods and builds a lookup from
 * member names to description text read from XML documentation files. LoadDescriptions() takes its
 * dictionary by reflection from another type's private static field, then parses each matching XML
 * file beside the DLL with the per-file overload. GetDescription only reads that dictionary, so
 * descriptions exist only after LoadDescriptions() has run. AppPath is a separate static setting
 * that never returns null.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Xml;
using System.Text;
using System.IO;
using System.Threading;
using FVCL;

namespace FVIL
{
    #region  アルゴリズムライブラリセットアップ クラス
    public abstract partial class _SetUp
    {
        #region  静的メンバ変数宣言
        static internal Dictionary<string, string> Descriptions = null;
        static internal string m_AppPath = null;
        #endregion

        #region 静的メンバメソッド宣言
        /// <summary>
        /// The workspace is torn down before the library exits; the value returned is the native
        /// exit call's result.
        /// </summary>
        public static int ExitVisionLibrary()
        {
            //---- workspace解放   
            NativeModule.TeardownWorkspace();

            return NativeModule.ExitLibrary();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsSetuped()
        {
            return NativeModule.IsLibrarySetUp();
        }

        public static ushort CheckVisionLibrary(uint index, int option)
        {
           return NativeModule.CheckLibrary(index, option);
        }

        public static ushort CheckTrialPeriod()
        {
             return  NativeModule.CheckTrial();
        }

        public static int GetProcessorNum()
        {
             return  NativeModule.GetProcessorCount();
        }

        public static void SetParallelNum(int num)
        {
            if (!NativeModule.SetParallelCount(num))
            {
                // Thrown with INVALID_PARAMETER whenever the native setter reports failure; the
                // message includes the rejected num.
                throw (new FVIL.CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::_SetUp::SetParallelNum", string.Format("num({0}) is not valid. (1 or 2~)", num)));
            }
        }

        public static int GetParallelNum()
        {
            return NativeModule.GetParallelCount();
        }

        public static string GetDescription(string key)
        {
            string rtn = "";
            // With no dictionary, rtn stays "". On a missing key, TryGetValue sets rtn to null, so
            // it is reset to "" and callers never get null.
            if (Descriptions != null && !Descriptions.TryGetValue(key, out rtn))
            {
                rtn = "";
            }
            return rtn;
        }
        #endregion

        #region  プロパティ
        public static string AppPath
        {
            get
            {
                // Null, whether from startup or from code that writes the field directly, is read
                // as "".
                if (m_AppPath == null)
                    m_AppPath = "";
                return m_AppPath;
            }
            set
            {
                if (value == null)
                    m_AppPath = "";
                else
                    m_AppPath = value;
            }
        }
        #endregion

        #region  メンバ内部呼出し関数宣言
        internal static void LoadDescriptions(string filename)
        {
            // A null or empty name loads nothing.
            if (string.IsNullOrEmpty(filename))
                return;

            XmlTextReader tr = null;
            System.Text.StringBuilder sb = null;
            System.Exception ex = null;

            try
            {
                // ドキュメントの XMLファイルセグメントの名前。
                string member = null;
                // 現カルチャ
                System.Globalization.CultureInfo culture
                    = System.Threading.Thread.CurrentThread.CurrentCulture;
                string dir = Path.GetDirectoryName(filename);
                string name = Path.GetFileName(filename);
                // For "dir/FVIL.xml" under culture "ja-JP", "dir/ja-JP/FVIL.xml" is read if it
                // exists; otherwise the given file is read.
                string culturepath = Path.Combine(Path.Combine(dir, culture.Name), name);
                if (System.IO.File.Exists(culturepath))
                {
                    filename = culturepath;
                }

                // 指定ファイルを開く。
                tr = new XmlTextReader(filename);
                // DTDs are ignored and no resolver is set, so no external resources are fetched
                // while reading.
                tr.DtdProcessing = DtdProcessing.Ignore;
                tr.XmlResolver = null;

                while (tr.Read())
                {
                    switch (tr.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (tr.Name == "member")
                            {
                                member = tr.GetAttribute("name");
                                string value = "";
                                // A name already in the dictionary is dropped, so the first text
                                // loaded for a member wins and later files never overwrite it.
                                if (Descriptions.TryGetValue(member, out value))
                                    member = null;
                                continue;
                            }

                            // A summary counts only while a member is active.
                            if (tr.Name == "summary" && member != null)
                            {
                                // サマリーセグメントのテキストを取得します。
                                sb = new StringBuilder();
                                do
                                {
                                    // Text nodes are appended until the closing summary tag, so
                                    // text inside nested elements is included but attribute values
                                    // are not.
                                    if (tr.NodeType == XmlNodeType.Text)
                                    {
                                        sb.Append(tr.Value);
                                        continue;
                                    }
                                    else if (tr.NodeType == XmlNodeType.EndElement)
                                    {
                                        if (tr.Name == "summary")
                                            break;
                                    }
                                } while (tr.Read());

                                // Only "\r\n" pairs and tabs become spaces, and Trim strips only
                                // the ends: "\r\n\tGets x\r\n" yields "Gets x", while inner runs
                                // of spaces stay.
                                sb = sb.Replace("\r\n", " ");
                                sb = sb.Replace("\t", " ");

                                Descriptions[member] = sb.ToString().Trim();
                                sb.Length = 0; sb.Capacity = 0;
                            }
                            continue;
                        case XmlNodeType.EndElement:
                            // Any closing tag clears the member. A summary that follows another
                            // closed child element, such as a param, is therefore skipped.
                            member = null;
                            continue;
                    }
                }
            }
            catch (Exception e)
            {
                ex = e;
                // Errors end parsing of this file only. Entries already added stay, and the
                // message goes to debug output.
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
            finally
            {
                if (tr != null)
                    tr.Close();
            }
        }

        internal static void LoadDescriptions()
        {
            // Runs once: after the dictionary is set, later calls do nothing and do not reload the
            // files.
            if (Descriptions == null)
            {
                // The dictionary is the same instance as the private static field in braderio.ext,
                // so both see the same entries. If the field is missing or of another type,
                // Descriptions stays null and GetDescription returns "".
                System.Reflection.FieldInfo fi = typeof(braderio.ext).GetField("Descriptions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
                if (fi != null)
                {
                    var v = fi.GetValue(null);
                    // A null or non-dictionary field value fails this test, leaving Descriptions
                    // null.
                    if (v is Dictionary<string, string>)
                    {
                        Descriptions = (Dictionary<string, string>)v;
                        if (Descriptions != null)
                        {
                            // 添付解説書を解析して取得する
                            string[] files = Directory.GetFiles(GetDllPath(), "FVIL*.xml");
                            for (int i = 0; i < files.Length; ++i)
                            {
                                LoadDescriptions(files[i]);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
    #endregion
}
