/*
 * Looks up an object by type and id. The parameters and creation context are optional and default
 * to null.
 */
using System;

namespace Welnevan.ProductModeling
{
    public interface IObjectContext
    {
        object GetObject                    (
            Type type, 
            string id, 
            object parameters           = null, 
            ICreationContext creationContext = null
        );    
    }
}
