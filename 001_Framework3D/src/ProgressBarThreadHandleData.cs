/*
 * Carries a progress bar's title and integer percentage; nothing clamps the percentage to any
 * range.
 */
namespace Framework3D
{
    public class ProgressBarThreadHandleData
    {
        private string mTitle;
        public string Title
        {
            get { return mTitle; }
            set { mTitle = value; }
        }

        private int mPercentage;
        public int Percentage
        {
            get { return mPercentage; }
            set { mPercentage = value; }
        }
    }
}
