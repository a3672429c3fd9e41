// Replacement for DevComponents DotNetBar, written from its callers: namespaces the callers import
// but take no type from; an internal placeholder makes each one exist.
namespace DevComponents.DotNetBar.Metro { internal class _Ns { } }
namespace DevComponents.DotNetBar.Layout { internal class _Ns { } }
namespace DevComponents.DotNetBar.SuperGrid { internal class _Ns { } }
namespace DevComponents.DotNetBar.SuperGrid.Style { internal class _Ns { } }
namespace DevComponents.DotNetBar.SuperGrid.Style.Accessories { internal class _Ns { } }
namespace DevComponents.DotNetBar2.Controls { internal class _Ns { } }
namespace DevComponents.Editors.ComboItems { internal class _Ns { } }
