namespace BaseLib
{
    /// <summary>
    /// Developer's contacts, filled once by AppBase's static constructor.
    /// </summary>
    public class DeveloperContactInfo
    {
        public string Tel { get; set; }
        public string Site { get; set; }
        public string Email { get; set; }
        public string Skype { get; set; }
    }
}
