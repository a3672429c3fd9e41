/*
 * Lazily builds the job's list of costs from the kernel, supplier by supplier.
 */
using System.Collections.Generic;

namespace Kernel.dotnet.wrapper
{
    public partial class Job
    {
        /// <summary>
        /// The job's costs by supplier, read from the kernel on the first use and kept until
        /// ReleaseComponents.
        /// </summary>
        public unsafe List<CostSupplier> CostSuppliers
        {
            get
            {
                // The null check makes only the first read query the kernel; later reads return
                // the same list object.
                if (_costSuppliers == null)
                {
                    _costSuppliers = new List<CostSupplier>();
                    int suppliers = Module1.Job_CostSupplierCount(this.pointer);
                    for (int i = 0; i < suppliers; i++)
                    {
                        CostSupplier supplier = new CostSupplier();
                        int costs = Module1.Job_CostCount(this.pointer, i);
                        for (int j = 0; j < costs; j++)
                        {
                            // Each name is copied into a managed string; example: 2 suppliers with
                            // 3 and 1 costs give 2 CostSupplier entries holding 3 and 1 Cost, in
                            // kernel index order.
                            supplier.Costs.Add(new Cost(new string(Module1.Job_CostName(this.pointer, i, j)), Module1.Job_CostValue(this.pointer, i, j)));
                        }
                        _costSuppliers.Add(supplier);
                    }
                }
                return _costSuppliers;
            }
        }
    }
}
