/*
 * Keeps three process-wide imaging directory settings (config, plugin and simulator) as static
 * strings that start empty and are read or written by name through the two Param overloads. An
 * unknown key makes either overload throw CFviException carrying INVALID_INDEX, the method name
 * and the key.
 */
namespace FVIL.Imaging
{
    /// <summary>
    /// 共有データクラス
    /// </summary>
    public class SharedData
    {
        /// <summary>
        /// 設定ディレクトリ名
        /// </summary>
        internal static string ConfigDir = "";
        /// <summary>
        /// プラグインパス
        /// </summary>
        internal static string PluginDir = @"";
        /// <summary>
        /// シミュレータパス
        /// </summary>
        internal static string SimulatorDir = @"";

        /// <summary>
        /// パラメータがStringで取得できる
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static object Param(string key)
        {
            switch (key)
            {
                case "ConfigDir": return ConfigDir;
                case "PluginDir": return PluginDir;
                case "SimulatorDir": return SimulatorDir;
            }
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
                // The cast accepts null, so a setting can be cleared to null. A value of any
                // non-string type throws InvalidCastException and leaves the field unchanged.
                case "ConfigDir": ConfigDir = (string)value; return;
                case "PluginDir": PluginDir = (string)value; return;
                case "SimulatorDir": SimulatorDir = (string)value; return;
            }
            throw new CFviException(FVIL.ErrorCode.INVALID_INDEX, System.Reflection.MethodBase.GetCurrentMethod().Name, key);
        }
    }
}
