/*
 * Describes a property holding a generic enumerable of managed objects. The element type's manager
 * becomes the target manager, and gets and sets pass straight to the target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Welnevan.ProductModeling.LegacyCMF.Implementation
{
    internal class EnumerablePropertyData : ManagedTargetPropertyData
    {
        public EnumerablePropertyData()
        {
        }

        public override IEnumerable<object> EnumeratePropertyChildren(object obj)
        {
            var enumerable = (IEnumerable<object>)GetValue(obj);
            if (enumerable is IManagedReferenceCollection)
            {
                // A managed reference collection yields the owner object itself as its single
                // child, not its members.
                return Enumerable.Repeat(obj, 1);
            }
            return enumerable;
        }

        internal override void Init(TypeStalker declaringStalker, PropertyInfo propertyInfo, Type enumerableType)
        {
            base.Init(declaringStalker, propertyInfo, enumerableType);
            // Takes the first generic argument, so enumerableType must be a constructed generic
            // type.
            var elementType = enumerableType.GetGenericArguments()[0];
            PropertyTargetManager = declaringStalker.Library.GetManager(elementType).AsCMFInternal();

            GetInvocationProcessor = PassToTargetInvocationProcessor.Instance;
            SetInvocationProcessor = PassToTargetInvocationProcessor.Instance;
        }
    }
}
