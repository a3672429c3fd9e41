namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps a native machining action (macro) of a node: its type, side plane, insertion point
    /// and row type, its comment, and its variables, read one after the other from Reset.
    /// </summary>
    public unsafe class H_ActionExpressionPtr
    {
        protected H_ActionExpression* pointer;

        /// <summary>
        /// A new, empty native action.
        /// </summary>
        public H_ActionExpressionPtr()
        {
            pointer = Module1.ActionExpression_New();
        }

        public H_ActionExpressionPtr(H_ActionExpression* t)
        {
            pointer = t;
        }

        public virtual H_ActionExpression* ToPointer()
        {
            return pointer;
        }

        public int Type
        {
            get { return Module1.ActionExpression_GetInt(pointer, 0); }
        }

        public int SidePlaneType
        {
            get { return Module1.ActionExpression_GetInt(pointer, 1); }
            set { Module1.ActionExpression_SetInt(pointer, 1, value); }
        }

        public int InsertionPointType
        {
            get { return Module1.ActionExpression_GetInt(pointer, 2); }
            set { Module1.ActionExpression_SetInt(pointer, 2, value); }
        }

        public int RowType
        {
            get { return Module1.ActionExpression_GetInt(pointer, 3); }
            set { Module1.ActionExpression_SetInt(pointer, 3, value); }
        }

        public string Comment
        {
            get
            {
                char* text = Module1.ActionExpression_GetComment(pointer);
                return text == null ? string.Empty : new string(text);
            }
            set
            {
                fixed (char* text = value ?? string.Empty)
                {
                    Module1.ActionExpression_SetComment(pointer, text);
                }
            }
        }

        /// <summary>
        /// Rewinds the variable list, so NextItem starts again at the first variable.
        /// </summary>
        public void Reset()
        {
            Module1.ActionExpression_Reset(pointer);
        }

        /// <summary>
        /// The next variable, or null after the last one.
        /// </summary>
        public H_VariableActionPtr NextItem()
        {
            H_VariableAction* variable = Module1.ActionExpression_NextItem(pointer);
            return variable == null ? null : new H_VariableActionPtr(variable);
        }

        /// <summary>
        /// Appends a new variable (a distance expression) and returns it.
        /// </summary>
        public H_VariableActionPtr AddVariable()
        {
            return new H_VariableActionPtr(Module1.ActionExpression_AddVariable(pointer));
        }

        public void SuppressVariable(H_VariableActionPtr variable)
        {
            Module1.ActionExpression_SuppressVariable(pointer, variable.ToPointer());
        }

        /// <summary>
        /// Opens the kernel's editor of the side plane.
        /// </summary>
        public void EditSideP()
        {
            Module1.ActionExpression_Edit(pointer, 1);
        }

        /// <summary>
        /// Opens the kernel's editor of the row.
        /// </summary>
        public void EditRowType()
        {
            Module1.ActionExpression_Edit(pointer, 3);
        }

        /// <summary>
        /// Opens the kernel's editor of the insertion point.
        /// </summary>
        public void EditInsP()
        {
            Module1.ActionExpression_Edit(pointer, 2);
        }
    }
}
