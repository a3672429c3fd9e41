/*
 * Checks that setting ReadOnly on an HN_Layer raises PropertyChanged exactly once, naming
 * "ReadOnly".
 */
using System.Collections.Generic;
using Layer;
using Xunit;

namespace Velranex.Tests.Kerneldotnet
{
    public class LayerTests
    {
        [Fact]
        public void MakingALayerReadOnlyAnnouncesTheReadOnlyProperty()
        {
            HN_Layer layer = new HN_Layer();
            List<string> changed = new List<string>();
            layer.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            layer.ReadOnly = true;

            // Comparing the whole list also proves that no other property change is raised
            // alongside it.
            Assert.Equal(new[] { "ReadOnly" }, changed);
        }
    }
}
