/*
 * Tests where setup parameters are stored (a folder named from the module and the version) and a
 * save followed by a load through that path.
 */
using System.IO;
using BaseLib.Project_features;
using Xunit;
using Module = BaseLib.CommonProgrammInfo.TypeModule;

namespace BaseLib.Tests
{
    public class SetupParametersTests
    {
        [Fact]
        public void FolderNameHoldsModuleAndVersion()
        {
            Assert.Equal("v1.0", Path.GetFileName(SetupParametersManager.GetSetupParametersFileFolderPath("/data/App", Module.None, "1.0")));
            // The module's text comes before "v" + version, with a space only when the module is
            // not None.
            Assert.Equal("Pro v1.0", Path.GetFileName(SetupParametersManager.GetSetupParametersFileFolderPath("/data/App", Module.Pro, "1.0")));
        }

        [Fact]
        public void SavedParametersLoadBack()
        {
            using (var tmp = new TempDir())
            {
                // CreatePublicFolder sets Windows ACLs on a new folder; an existing one is taken as it is.
                Directory.CreateDirectory(SetupParametersManager.GetSetupParametersFileFolderPath(tmp.Root, Module.Pro, "1.0"));

                Assert.True(SetupParametersManager.SaveSetupParameters(new SetupParameters { SetupLanguageID = 1049 }, tmp.Root, Module.Pro, "1.0"));

                Assert.Equal(1049, SetupParametersManager.LoadSetupParameters(tmp.Root, Module.Pro, "1.0").SetupLanguageID);
                // Another module maps to another folder, which holds no file, so the load gives
                // null.
                Assert.Null(SetupParametersManager.LoadSetupParameters(tmp.Root, Module.None, "1.0"));
            }
        }
    }
}
