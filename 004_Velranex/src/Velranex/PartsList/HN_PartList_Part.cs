namespace Velranex
{
    /// <summary>The base of the rows of the parts list output grid: the included part a row comes from.</summary>
    public class HN_PartList_Part
    {
        private readonly HN_PL_IncludedPart _owner;

        public HN_PartList_Part(HN_PL_IncludedPart owner)
        {
            _owner = owner;
        }

        public HN_PL_IncludedPart GetOwner()
        {
            return _owner;
        }
    }
}
