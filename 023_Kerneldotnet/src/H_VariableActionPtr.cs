namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps a native variable of a machining action: a real value defined by an expression over
    /// nodes, a distance (type 0) or an angle (type 1).
    /// </summary>
    public unsafe class H_VariableActionPtr
    {
        protected H_VariableAction* pointer;

        /// <summary>
        /// A new native variable of type 0.
        /// </summary>
        public H_VariableActionPtr()
        {
            pointer = Module1.VariableAction_New();
        }

        public H_VariableActionPtr(H_VariableAction* t)
        {
            pointer = t;
        }

        public virtual H_VariableAction* ToPointer()
        {
            return pointer;
        }

        public int Type
        {
            get { return Module1.VariableAction_GetType(pointer); }
            set { Module1.VariableAction_SetType(pointer, value); }
        }

        /// <summary>
        /// The shown name of the type.
        /// </summary>
        public string TypeString
        {
            get
            {
                char* text = Module1.VariableAction_GetTypeString(pointer);
                return text == null ? string.Empty : new string(text);
            }
            set
            {
                fixed (char* text = value ?? string.Empty)
                {
                    Module1.VariableAction_SetTypeString(pointer, text);
                }
            }
        }

        /// <summary>
        /// The expression of the variable, as the wrapper of its type.
        /// </summary>
        public H_DoubleVariableExpressionPtr DoubleExpression
        {
            get
            {
                H_DoubleVariableExpression* expression = Module1.VariableAction_DoubleExpression(pointer);
                if (Type == 1)
                {
                    return new H_DoubleVariableAngleExpressionPtr(expression);
                }
                return new H_DoubleVariableDistanceExpressionPtr(expression);
            }
        }
    }
}
