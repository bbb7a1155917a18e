/*
 * Each CustomLog subclass names the subfolder for its log; Log1C returns "Log1C".
 */
#pragma warning disable 1591
namespace BaseLib.CustomLog {
    public abstract class CustomLog {
        public abstract string GetSubFolderName();
    }

    public class Log1C : CustomLog {
        public override string GetSubFolderName() {
            return "Log1C";
        }
    }
}
#pragma warning restore 1591
