// Native-kernel stand-in (not the project's code): the expression library of the kernel, as far as
// 004 asks it. An expression's kind is kept with its native object (0, no kind, when none was set).
internal static unsafe class M_Libhwu
{
    internal static int Expr_GetType(H_Expression* expression)
    {
        return NativeHeap.Get<int>(expression, "type");
    }
}
