/*
 * Serves as the cache key for building a functionality group: it bundles the definition group, a
 * functionality mask and the parameter instances, and defines equality and a hash over them. The
 * hash is computed lazily, on first use by GetHashCode or Equals, and a duplicate copies both the
 * hash and its calculated flag. Equals tests the cheap fields first, then the cached hashes, and
 * compares the parameter collections only when all of those match.
 */
using System;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.ProductModeling.Utils;
using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.ProductConfigurator
{
   
    public class FGCacheParameters : IDuplicatable, IDefinitionOwner
    { 
        /// <summary>
        /// Compared with != in Equals and returned by IDefinitionOwner.Definition.
        /// </summary>
        private FunctionalityDefinitionGroup _definitionGroup;

        /// <summary>
        /// Set only after _hashCode has been written; CalcHashOnNeed tests it once before locking
        /// and again inside the lock.
        /// </summary>
        private bool _hashCalculated;

        private int _hashCode;

        /// <summary>
        /// Lock object handed to ConditionalLock in Duplicate, together with the calculated flag;
        /// the hash calculation locks on the instance itself.
        /// </summary>
        private object _monitor = new object();

        public FunctionalityFlags FunctionalityMask { get; private set; }

        public ParameterInstanceCollection Parameters { get; private set; }

        public string ProductDefinitionName
        {
            get 
            {
                return _definitionGroup.ProductDefinition.Name;
            }
        }

        public FGCacheParameters(FunctionalityDefinitionGroup definitionGroup, FunctionalityFlags functionalityMask, 
                                 ParameterInstanceCollection parameters)
        {
            DuplicationContext ctx = new DuplicationContext(null, null, null);
             
            _definitionGroup = definitionGroup;
            FunctionalityMask = functionalityMask;
            Parameters = parameters;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        private FGCacheParameters(FGCacheParameters other, DuplicationContext duplicationContext)
        {
            _definitionGroup = other._definitionGroup;
            FunctionalityMask = other.FunctionalityMask;
            // Only the parameters are duplicated through the context, while group and mask are
            // shared. The cached hash and flag are copied as they are, so the duplicate reports
            // the original's hash without recomputing it from its own Parameters.
            Parameters = duplicationContext.Duplicate(other.Parameters);
            _hashCalculated = other._hashCalculated;
            _hashCode = other._hashCode;
        }

        public override int GetHashCode()
        {
            CalcHashOnNeed();

            return _hashCode;
        }

        private void CalcHashOnNeed()
        {
            // The unlocked test avoids locking once the hash exists. The second test inside the
            // lock keeps two threads from both computing and writing it.
            if (!_hashCalculated)
            {
                lock (this)
                {
                    if (!_hashCalculated)
                    {
                        // Uses the factor 31 at each step, and int arithmetic wraps on overflow
                        // unless checked arithmetic is enabled. Example: group hash 1, definitions
                        // hash 2, mask hash 3 and one parameter hashing to 4 give 1*31+2=33, then
                        // 33*31+3=1026, then 1026*31+4=31810.
                        int hash = _definitionGroup.GetHashCode() * 31 + Parameters.ParameterDefinitions.GetHashCode();
                        hash = hash * 31 + FunctionalityMask.GetHashCode();
                        foreach (ParameterInstance pi in Parameters)
                        {
                            hash = hash * 31 + pi.GetHashCode();
                        }
                        _hashCode = hash;
                        _hashCalculated = true;
                    }
                }
            }
        }

        public override bool Equals(object obj)
        {
            FGCacheParameters other = obj as FGCacheParameters;
            // Returns false for a null or non-FGCacheParameters argument, or for a different group
            // or mask, before any hash is computed.
            if (other == null || _definitionGroup != other._definitionGroup || FunctionalityMask != other.FunctionalityMask)
            {
                return false;
            }

            // Differing hashes prove inequality. Equal hashes still need the full parameter
            // comparison below.
            CalcHashOnNeed();
            other.CalcHashOnNeed();
            if (_hashCode != other._hashCode)
            {
                return false;
            }

            return Parameters.Equals(other.Parameters);
        }

        #region IDuplicatable Members

        public object Duplicate(DuplicationContext context)
        {
            using (new ConditionalLock(_monitor, _hashCalculated))
            {
                return new FGCacheParameters(this, context);
            }
        }

        #endregion

        public override string ToString()
        {
            return string.Format("(FGCacheParameters, ProductName:{0}, M:{1}, pars:{2})", ProductDefinitionName, FunctionalityMask, Parameters);
        }

        object IDefinitionOwner.Definition
        {
            get
            {
                return _definitionGroup;
            }
        }
    }
}
