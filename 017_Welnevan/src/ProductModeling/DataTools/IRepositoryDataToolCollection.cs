/*
 * Groups the tools available for one repository and exposes that repository as IRepositoryBase.
 */
using System.Collections.Generic;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.Data;

namespace Welnevan.ProductModeling.DataTools
{
    public interface IRepositoryDataToolCollection
    {
        IEnumerable<IRepositoryTool> Tools { get; }

        IRepositoryBase Repository { get; }
    }
}
