using Xunit;

namespace Velranex.Tests.VelranexPart
{
    /// <summary>The lists of permanent data.</summary>
    public class PermanentDataListTests
    {
        [Fact]
        public void TheActionListGivesTheActionAtAnIndex()
        {
            HN_Action action = new HN_Action { Code = "K/Drill" };
            HN_ActionList actions = new HN_ActionList(null);
            actions.AddItem(action);

            Assert.Same(action, actions.op_Subscript(0));
        }
    }
}
