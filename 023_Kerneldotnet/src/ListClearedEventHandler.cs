/*
 * Handler signature for list-cleared events; plain EventArgs, with no details.
 */
using System;

namespace Kernel.dotnet
{
    public delegate void ListClearedEventHandler(object sender, EventArgs e);
}
