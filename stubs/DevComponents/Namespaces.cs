// Replacement for DevComponents DotNetBar, written from its callers: namespace placeholders.
namespace DevComponents.DotNetBar.Controls { internal class _Ns { } }
namespace DevComponents.DotNetBar.Rendering { internal class _Ns { } }
namespace DevComponents.DotNetBar.Metro { internal class _Ns { } }
namespace DevComponents.DotNetBar.Metro.ColorTables { internal class _Ns { } }
namespace DevComponents.DotNetBar.Layout { internal class _Ns { } }
namespace DevComponents.DotNetBar.SuperGrid { internal class _Ns { } }
namespace DevComponents.DotNetBar.SuperGrid.Style { internal class _Ns { } }
namespace DevComponents.DotNetBar.SuperGrid.Style.Accessories { internal class _Ns { } }
namespace DevComponents.DotNetBar2.Controls { internal class _Ns { } }
namespace DevComponents.AdvTree { internal class _Ns { } }
namespace DevComponents.Editors { internal class _Ns { } }
namespace DevComponents.Editors.ComboItems { internal class _Ns { } }
namespace DevComponents.DotNetBar { internal class _Ns { } }
