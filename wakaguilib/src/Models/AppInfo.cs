namespace waka.gui.lib.Models
{
    public class AppInfo
    {
        public enum MainAppEnum
        {
            WakaRengaHaikai,
            WakaRenga
        }

        /// <summary>
        /// Fixed at WakaRenga, so WakaRengaHaikai is never returned here.
        /// </summary>
        public static MainAppEnum MainAppType => MainAppEnum.WakaRenga;
    }
}
