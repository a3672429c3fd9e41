/*
 * Base batch command bound to one grid polygon group. Every Execute and Unexecute is wrapped in
 * BeginOperation and EndOperation on the group when the semaphore flag is set. The views named by
 * Views2Invalidate are invalidated after every run, whatever the flag. Subclasses fill Commands in
 * their constructor or in Prepare, which runs once before the first Execute.
 */
using System.Collections.Generic;
using Welnevan.Commands;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math;
using Welnevan.Math.Geometry;

namespace Welnevan.GridManager.Commands
{
    public class GridPolygonGroupCommand : BatchCommand
    {
        #region Fields    
        protected GridPolygonGroup _gpGroup;
        private readonly bool _useOperationSemaphore;
        #endregion


        #region Properties
        protected virtual GMViewTypes Views2Invalidate
        {
            get
            {
                return GMViewTypes.None;
            }
        }

        /// <summary>
        /// Exposes the base command list publicly so constructors and callers can append
        /// subcommands.
        /// </summary>
        public IList<Command> Commands { get { return base.Commands; } }
        #endregion


        #region Constructors
        public GridPolygonGroupCommand(GridPolygonGroup destinationGpg, bool useOperationSemaphore = true)
            : base(false)
        {
            _gpGroup = destinationGpg;
            _useOperationSemaphore = useOperationSemaphore;
        }
        #endregion


        #region Methods
        protected void BeginOperation()
        {
            if (_useOperationSemaphore)
            {
                _gpGroup.BeginOperation();
            }
        }
        
        protected void EndOperation()
        {
            if (_useOperationSemaphore)
            {
                _gpGroup.EndOperation();
            }

            // Runs even when the semaphore is off. With the default of None, nothing specific is
            // invalidated.
            _gpGroup.InvalidateViews(Views2Invalidate);
        }
        #endregion


        #region Overrides
        private bool mFirstExecution = true;

        /// <summary>
        /// Sobald diese BatchCommand die Prepare-Methode zum ersten Mal aufruft (also bei der ersten Ausführung),
        /// wird das GridPolygonGroup-BeginOperation()-flag genutzt. Vorher nicht.
        /// </summary>
        public override Result Execute()
        {
            if (mFirstExecution)
            {
                // Prepare runs before BeginOperation and base.Execute, so subcommands it adds take
                // part in the first run. Later executes (redo) skip Prepare, so the list is not
                // filled twice.
                Prepare();
                
                mFirstExecution = false;
            }

            BeginOperation();

            var result = base.Execute();

            EndOperation();

            return result;
        }

        public override void Unexecute()
        {
            BeginOperation();

            base.Unexecute();

            EndOperation();
        }

        protected virtual void Prepare()
        {
        }
        #endregion
    }
}
