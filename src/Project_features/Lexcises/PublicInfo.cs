/*
 * Serializable plain data holder: company, vessel and user details plus an integer installation
 * id, with no behavior.
 */
using System;

namespace BaseLib.Project_features.Lexcises
{
    [Serializable]
    public class PublicInfo
    {
        public String CompanyName { get; set; }
        public String VesselName { get; set; }
        public String VesselNumber { get; set; }
        public String VesselFlag { get; set; }
        public String UserName { get; set; }
        public Int32 InstallationId { get; set; } 
    }
}
