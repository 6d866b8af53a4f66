/*
 * Holds the file-I/O plugin directory as a process-wide static string, read and written by name
 * through the two Param overloads. Any key other than "PluginDir" makes either overload throw
 * CFviException.
 */
namespace FVIL.IO
{
    /// <summary>
    /// ファイル入出力共通
    /// </summary>
    public class SharedData
    {
        /// <summary>
        /// プラグインパス
        /// </summary>
        internal static string PluginDir = @"";

        /// <summary>
        /// パラメータがStringで取得できる
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static object Param(string key)
        {
            switch (key)
            {
                case "PluginDir": return PluginDir;
            }
            // Keys are matched case-sensitively, so "plugindir" also ends up here.
            throw new CFviException(FVIL.ErrorCode.INVALID_INDEX, System.Reflection.MethodBase.GetCurrentMethod().Name, key);
        }

        /// <summary>
        /// パラメータを設定する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void Param(string key, object value)
        {
            switch (key)
            {
                case "PluginDir": PluginDir = (string)value; return;
            }
            throw new CFviException(FVIL.ErrorCode.INVALID_INDEX, System.Reflection.MethodBase.GetCurrentMethod().Name, key);
        }
    }
}
