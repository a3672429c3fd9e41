/*
 * SalesRegion is a DisplayInfo with a Default flag; cloning copies the flag after the base copy,
 * so a duplicated region keeps it.
 */
using System;
using Welnevan;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.Utils;
using RenviRen.Common.Content;

namespace RenviRen.Common.Content
{
    [Managed]
    public class SalesRegion : DisplayInfo
    {
        public Boolean Default
        {
            get;
            set;
        }

        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
        {
            base.CopyDataIntoClone(clone, ctx);
            ((SalesRegion)clone).Default = this.Default;
        }
    }
}
