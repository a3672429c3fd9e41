/*
 * GetRelativePath compares whole folder names, so "c:\app2" is not treated as inside "c:\app" and
 * its path climbs out with "..".
 */
using Welnevan.Utils.Obsolete;
using Xunit;

namespace Velranex.Tests.Welnevan
{
    public class AppDataTests
    {
        [Fact]
        public void APathBesideTheBaseWhoseNameStartsLikeItClimbsOutOfTheBase()
        {
            Assert.Equal(".\\data", AppData.GetRelativePath("c:\\app\\data", "c:\\app"));
            Assert.Equal("..\\app2\\data", AppData.GetRelativePath("c:\\app2\\data", "c:\\app"));
        }
    }
}
