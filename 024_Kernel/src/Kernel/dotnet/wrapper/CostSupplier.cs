using System.Collections.Generic;

namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// The costs of a job or job item from one supplier.
    /// </summary>
    public class CostSupplier
    {
        private readonly List<Cost> _costs = new List<Cost>();

        public List<Cost> Costs
        {
            get { return _costs; }
        }

        public void ReleaseComponents()
        {
            _costs.Clear();
        }
    }
}
