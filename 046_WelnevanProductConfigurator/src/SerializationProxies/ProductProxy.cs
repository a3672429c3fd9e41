/*
 * Serializable snapshot of a product instance: library file name, instance and definition names,
 * attributes, parameters and functionality groups. Building a proxy for one product proxies its
 * whole subtree, since each group proxy builds proxies for that group's children.
 */
using System.Linq;
using System.Collections.Generic;
using System.IO;
using Welnevan.Serialization.Attributes;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.SerializationProxies;

namespace Welnevan.ProductConfigurator.SerializationProxies
{
    /// <summary>
    /// This class prepares the product for serialization
    /// </summary>
    public class ProductProxy
    {
        [Child("FunctionalityGroups")]
        List<FunctionalityGroupProxy> _funcGroups;

        public string Library { get; private set; }
        public string InstanceName { get; private set; }
        public string Name { get; private set; }
        public ProductAttributes Attributes { get; private set; }

        /// <summary>
        /// AcceptNames lists ParameterInstanceCollection as a further element name beside
        /// ParameterCollection.
        /// </summary>
        [Child("ParameterCollection", AcceptNames = "ParameterInstanceCollection")]
        public ParameterInstanceCollectionProxy ParameterInstanceCollection { get; private set; }
       
        public IEnumerable<FunctionalityGroupProxy> FunctionalityGroups
        {
            get { return _funcGroups; }
        }

        protected ProductProxy()
        {
        }

        public ProductProxy(ProductInstance product)
        {            
            // Only the file name is kept, so a library named "libs/doors.lib" is stored as
            // "doors.lib".
            Library = Path.GetFileName(product.Library.Name);            
            InstanceName = product.InstanceName;
            Name = product.Definition.Name;
            ParameterInstanceCollection = new ParameterInstanceCollectionProxy(product.Parameters);
            Attributes = product.Attributes;

            _funcGroups = product.FunctionalityGroups.Select(e => new FunctionalityGroupProxy(e)).ToList();
        }
    }
}
