/*
 * Serializable wrapper around a byte array in Content, null until it is assigned.
 */
namespace BaseLib.Project_features.Lexcises {
    
    [System.Serializable]
    public class Signature {
        private byte[] _Content;
        public byte[] Content {
            get { return this._Content; }
            set { this._Content = value; }
        }
    }
}
