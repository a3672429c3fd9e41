/*
 * Describes a property whose value is itself a managed object, recording the manager of that
 * object's type.
 */
using System;
using System.Reflection;

namespace Welnevan.ProductModeling.LegacyCMF.Implementation
{
    internal class ManagedTargetPropertyData : PropertyData
    {
        public ICMFObjectManagerInternal PropertyTargetManager { get; protected set; }

        public override bool IsPropertyTargetManaged
        {
            get { return true; }
        }

        public ManagedTargetPropertyData()
        {
        }

        internal override void Init(TypeStalker declaringStalker, PropertyInfo propertyInfo, Type enumerableType)
        {
            base.Init(declaringStalker, propertyInfo, enumerableType);
            PropertyTargetManager = declaringStalker.Library.GetManager(PropertyInfo.PropertyType).AsCMFInternal();
            // Only referenced types with an id switch to id-based get and set; otherwise the
            // pass-through processors chosen in the base Init stay in place.
            if (PropertyTargetManager.HasId)
            {
                GetInvocationProcessor = new GetManagedObjectByIdInvocationProcessor(this);
                SetInvocationProcessor = new SetManagedObjectByIdInvocationProcessor(this);
            }
        }
    }
}
