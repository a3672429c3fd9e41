using System;

namespace HMerge.Base
{

    /// <summary>
    /// Represents other information about
    /// possible changes to a composite 
    /// node and it's children.
    /// </summary>
    public class ChangeInfo : IChangeInfo
    {
        private string _who;
        private DateTime _when;
        private string _comments;

        /// <summary>
        /// Create a new change info not associated 
        /// with an actual undo history.
        /// </summary>
        public ChangeInfo(string who, DateTime when, string comments)
        {
            Who = who;
            When = when;
            Comments = comments;
        }

        /// <summary>
        /// The owner of the change
        /// </summary>
        public string Who 
        {
            get { return _who; }
            private set { _who = value; }
        }

        /// <summary>
        /// The time the change was made
        /// </summary>
        public DateTime When 
        {
            get { return _when; }
            private set { _when = value; }
        }

        /// <summary>
        /// Comments associated with the change.
        /// </summary>
        public string Comments 
        {
            get { return _comments; }
            private set { _comments = value; }
        }

    }
}
