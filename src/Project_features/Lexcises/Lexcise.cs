/*
 * Serializable pair of PublicInfo and Restriction objects. The constructor creates both, so a new
 * instance has no null parts unless a caller later assigns null.
 */
namespace BaseLib.Project_features.Lexcises {
    [System.Serializable]
    public class Lexcise {
        private PublicInfo _PublicData;
        private Restriction _RestrictionData;
        public PublicInfo PublicData {
            get { return this._PublicData; }
            set { this._PublicData = value; }
        }
        public Restriction RestrictionData {
            get { return this._RestrictionData; }
            set { this._RestrictionData = value; }
        }
        public Lexcise() {
            PublicData = new PublicInfo();
            RestrictionData = new Restriction();
        }
    }
}
