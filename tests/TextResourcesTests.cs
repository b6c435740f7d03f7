/*
 * Checks that a typed resource property returns its stored text with the %d placeholder unchanged.
 */
using SettingAppTextResopurces.TextResources;
using Xunit;

namespace Tests
{
    public class TextResourcesTests
    {
        [Fact]
        public void TypedPropertyReadsItsString()
        {
            Assert.Equal("Active applications: %d", Resources.IDS_TASKMGR_BODY_ACTIVE_APPLICATIONS_C_PD);
        }
    }
}
