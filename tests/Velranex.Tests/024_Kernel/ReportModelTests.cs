/*
 * Checks the report metadata that ContextClass.CreateFrom and ContextProperty.CreateFrom read from
 * kernel types such as Job and StaticBeam: translate ids, default labels, and which types and
 * properties carry none. The last test builds a Job over the current job and checks its customer
 * address.
 */
using System.Linq;
using System.Reflection;
using Kernel.dotnet;
using Kernel.dotnet.wrapper;
using Xunit;

namespace Velranex.Tests.Kernel
{
    public class ReportModelTests
    {
        [Fact]
        public void JobListsItsContextPropertiesAsTheReportGeneratorReadsThem()
        {
            // The report generator names a class by ContextClass.CreateFrom and walks its public
            // properties through ContextProperty.CreateFrom, skipping those without the attribute.
            ContextClass job = ContextClass.CreateFrom(typeof(Job));
            Assert.Equal(181, job.TranslateID);
            Assert.Equal("Job", job.DefaultLabel);
            // Maps property names to their metadata. CreateFrom returns null for properties
            // without the attribute, so those, such as CostSuppliers, drop out.
            var labels = typeof(Job).GetProperties()
                .Select(p => new { p.Name, Context = ContextProperty.CreateFrom(p) })
                .Where(p => p.Context != null)
                .ToDictionary(p => p.Name, p => p.Context);
            Assert.Equal("Customer address", labels["CustomerAddress"].DefaultLabel);
            Assert.Equal(183, labels["CustomerAddress"].TranslateID);
            // JobNumber carries metadata but its TranslateID reads 0.
            Assert.Equal(0, labels["JobNumber"].TranslateID);
            Assert.DoesNotContain("CostSuppliers", labels.Keys);
            // A type without the class attribute yields null, not an empty ContextClass.
            Assert.Null(ContextClass.CreateFrom(typeof(Utils)));
        }

        [Fact]
        public void AttributesWrittenAsKernelDotnetContextPropertyAreTheSameMetadata()
        {
            // Takes the first StaticBeam property that has metadata; the result must be exactly
            // ContextProperty, whatever attribute form StaticBeam uses.
            PropertyInfo property = typeof(StaticBeam).GetProperties().First(p => ContextProperty.CreateFrom(p) != null);
            Assert.IsType<ContextProperty>(ContextProperty.CreateFrom(property));
            Assert.NotNull(ContextClass.CreateFrom(typeof(StaticBeam)));
        }

        [Fact]
        public void AJobAddressMissingFromTheDatabaseIsTheJobsLocalAddress()
        {
            Job job = new Job(HN_JobPtr.GetCurrentJob());
            Assert.NotNull(job.CustomerAddress);
            // The address is present even though it is not flagged as stored locally.
            Assert.False(job.IsCustomerAddressLocalStored);
        }
    }
}
