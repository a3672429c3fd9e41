/*
 * A container that stores objects by type, id and optional parameters and can have a parent
 * container. ObjectIdChanged tells it an object's id changed and passes the previous id.
 */
using System;

namespace Welnevan.ProductModeling
{
    public interface IObjectContainer : IObjectContext, IKnowsLibrary
    {
        IObjectContainer ParentContainer { get; }

        void            StoreObject                         (Type type, object obj, string id, object parameters = null);
        void            ObjectIdChanged                     (Welnevan.ProductModeling.LegacyCMF.IObjectManager manager, object obj, string prevId);
    }
}
