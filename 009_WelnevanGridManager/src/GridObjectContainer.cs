/*
 * Keeps grid objects as children of a project element and groups changes to them into nested
 * operations. BeginOperation and EndOperation must be called in pairs, and only the outermost pair
 * does any work. At the start it turns off immediate updates, opens a drawing operation and takes
 * a resource snapshot. While an operation is open, objects waiting to become persistent sit in a
 * buffer, and the GMEntities flags they need synchronized are OR-ed together. The outermost
 * EndOperation turns the buffered objects into children, passes the collected flags to the
 * subclass's SynchronizeObjects and to PostSynchronizeObjects subscribers, restores resources and
 * closes the drawing operation.
 */
namespace Welnevan.GridManager
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Welnevan.AppFwExt.ProjectFramework;
    using Welnevan.ProductModeling;
    using VisualDrawing;
    using Welnevan.GridManager.Configuration;
    using Welnevan.GridManager.GridObjects;
    using Welnevan.GridManager.ResourcePreservation;
    using Welnevan.Math;
    using Welnevan.Math.Geometry;


    /// <summary>
    /// Objekt prejima operacie nad zoznamom otvorenych objektov, a prostriedkov, ktore tieto otvorene objekty vlastnia a sprava.
    /// </summary>
    public abstract class GridObjectContainer : ProjectElement
    {
        public delegate void GridObjectChangeDelegate(GridObject sender);
        public delegate void PostSynchronizeObjectsDelegate(GMEntities synchronizedObjects);
        /// <summary>
        /// GridObjectAdded and GridObjectRemoved are raised only through CallGridObjectAdded and
        /// CallGridObjectRemoved, which do nothing when there are no subscribers.
        /// </summary>
        public event GridObjectChangeDelegate GridObjectAdded;
        public event GridObjectChangeDelegate GridObjectRemoved;
        public event PostSynchronizeObjectsDelegate PostSynchronizeObjects;

        /// <summary>
        /// Pocitadlo vnorenych operacii
        /// </summary>
        private int _semaphore = 0;

        /// <summary>
        /// Mnozina objektov, ktore sa pri ukonceni operacie stanu perzistentnymi.
        /// </summary>
        private HashSet<GridObject> _permanentBuffer = new HashSet<GridObject>();

        /// <summary>
        /// Pomocná množina grafických objektov
        /// </summary>
        protected HashSet<GridObject> _graphicObjects = new HashSet<GridObject>();

        /// <summary>
        /// Set through the ResourceWatcher property, which also links the watcher back to this
        /// container.
        /// </summary>
        protected ResourceWatcher _resourceWatcher;

        /// <summary>
        /// BeginOperation seeds these flags with NetComponents. AddToPermanentBuffer and
        /// MakePersistent OR in each object's ObjectsToSynchronizeOnAdd. EndOperation hands the
        /// result to ExecSynchronizeObjects and resets it to None.
        /// </summary>
        protected GMEntities _objectsToSynchronizeOnEndOperation;

        /// <summary>
        /// Called from ExecSynchronizeObjects, which the outermost EndOperation invokes with the
        /// collected flags.
        /// </summary>
        protected abstract void SynchronizeObjects(GMEntities pObjectsToSynchronize);

        /// <summary>
        /// Vrati ohranicujuci objem celej mriezky.
        /// </summary>
        public abstract AABB2 BoundingBox { get; }

        public ResourceWatcher ResourceWatcher
        {
            get { return _resourceWatcher; }
            set
            {
                // Unlinks the previous watcher by clearing its GpGroup before linking the new one;
                // the cast below throws InvalidCastException if this container is not a
                // GridPolygonGroup.
                if (_resourceWatcher != null)
                    _resourceWatcher.GpGroup = null;

                _resourceWatcher = value;

                if (_resourceWatcher != null)
                    _resourceWatcher.GpGroup = (GridPolygonGroup)this;
            }
        }

        public ApproximateComparer Apx { get; private set; }

        /// <summary>
        /// False while an operation is open, and after the parameterless constructor until
        /// something sets it; Remove uses it to decide whether an object might still be only
        /// buffered.
        /// </summary>
        public bool ImmediateUpdateOn { get; private set; }
        public IEnumerable<GridObject> AllObjects
        {
            // Buffered objects do not appear here until they are made persistent, because only
            // AddPersistent adds them as children.
            get { return Children.Where(c => c is GridObject).Cast<GridObject>(); }
        }

        public VisualDrawingDatabase Drawing { get; }
        public GridObjectConfigurator GridObjectConfigurator { get; }

        public Guid GlobalLayerId { get; }

        public double GridTolerance { get; private set; }



        /// <summary>
        /// Leaves the tolerance, comparer, configurator and drawing unset and ImmediateUpdateOn
        /// false; CopyTo can assign the tolerance, Apx and ImmediateUpdateOn afterwards.
        /// </summary>
        protected GridObjectContainer()
        {

        }

        protected GridObjectContainer(VisualDrawingDatabase pDrawing, GridObjectConfigurator pObjectFactory)
        {

            // pObjectFactory must not be null, because its GridTolerance is read first; Apx is
            // built from that same tolerance.
            GridTolerance = pObjectFactory.GridTolerance;
            Apx = new ApproximateComparer(GridTolerance);
            GridObjectConfigurator = pObjectFactory;

            Drawing = pDrawing;
            // Without a drawing, no layer is created and GlobalLayerId keeps its default value.
            if (pDrawing != null)
                GlobalLayerId = Drawing.CreateEmptyLayer();

            ImmediateUpdateOn = true;
        }

        internal void CallGridObjectAdded(GridObject sender)
        {
            if (GridObjectAdded != null)
                GridObjectAdded(sender);
        }

        internal void CallGridObjectRemoved(GridObject sender)
        {
            if (GridObjectRemoved != null)
                GridObjectRemoved(sender);
        }

        internal void AddToPermanentBuffer(GridObject obj)
        {
            // The set ignores a second add of the same object, while the flags are OR-ed in either
            // way, which changes nothing on a repeat.
            _permanentBuffer.Add(obj);

            _objectsToSynchronizeOnEndOperation |= obj.ObjectsToSynchronizeOnAdd;
        }

        internal bool RemoveFromPermanentBuffer(GridObject obj)
        {
            return _permanentBuffer.Remove(obj);
        }



        public void ExecSynchronizeObjects(GMEntities pObjectsToSynchronize)
        {
            // The subclass synchronizes first, and only then do PostSynchronizeObjects subscribers
            // receive the same flags.
            SynchronizeObjects(pObjectsToSynchronize);

            if (PostSynchronizeObjects != null)
                PostSynchronizeObjects(pObjectsToSynchronize);
        }


        /// <summary>
        /// Zahaji operaciu, na ukoncenie je nutne zavolat metodu EndOperation
        /// </summary>
        public void BeginOperation()
        {
            // Only the change from 0 to 1 starts an operation; nested calls just deepen the count.
            _semaphore++;
            if (_semaphore == 1)
            {
                ImmediateUpdateOn = false;

                if (Drawing != null)
                    Drawing.BeginOperation();

                OnBeginOperationStarted();

                // Seeds the flags so that net components are synchronized at the end of every
                // outermost operation, even when no object adds flags of its own.
                _objectsToSynchronizeOnEndOperation = GMEntities.NetComponents;
            }
        }

        internal void MakePersistent(GridObject obj)
        {
            AddPersistent(obj);
            _objectsToSynchronizeOnEndOperation |= obj.ObjectsToSynchronizeOnAdd;
            // Removing the object from the buffer is what lets the draining loop in EndOperation
            // move on to the next object.
            _permanentBuffer.Remove(obj);
        }

        public void EndOperation()
        {
            // Only the call at depth 1 does the work, and inner calls only decrement; an
            // EndOperation without a matching BeginOperation pushes the count below zero.
            if (_semaphore == 1)
            {
                // Loops on Count instead of enumerating, because MakePersistent removes entries
                // from the set being drained; anything added to the buffer during draining is
                // processed as well.
                while (_permanentBuffer.Count > 0)
                {
                    var currentObj = _permanentBuffer.First();

                    MakePersistent(currentObj);

                }
                _permanentBuffer.Clear();

                // Immediate mode is switched back on before synchronization, so code reached from
                // SynchronizeObjects, and any later Remove call, sees it on.
                ImmediateUpdateOn = true;

                ExecSynchronizeObjects(_objectsToSynchronizeOnEndOperation);

                _objectsToSynchronizeOnEndOperation = GMEntities.None;

                // Resources are restored after synchronization and before the drawing operation
                // closes.
                OnEndOperationCompleted();

                if (Drawing != null)
                    Drawing.EndOperation();
            }
            _semaphore--;
        }



        /// <summary>
        /// The snapshot taken here is what OnEndOperationCompleted restores; an override that skips
        /// the base call loses it.
        /// </summary>
        protected virtual void OnBeginOperationStarted()
        {
            if (ResourceWatcher != null)
                ResourceWatcher.MakeSnapshot();
        }
        protected virtual void OnEndOperationCompleted()
        {
            if (ResourceWatcher != null)
                ResourceWatcher.RestoreResources();
        }

        internal void AddPersistent(GridObject obj)
        {
            base.AddChild(obj);
            // The object is already a child when OnAddedPersistent runs.
            obj.OnAddedPersistent();
        }
        internal void Remove(GridObject gridObject)
        {
            // In immediate mode nothing is buffered, so the object is removed as a child directly.
            // During an operation, an object that was only buffered is dropped from the buffer and
            // never becomes a child.
            if (ImmediateUpdateOn)
                base.RemoveChild(gridObject);
            else
            {
                var objWasInPermanentBuffer = RemoveFromPermanentBuffer(gridObject);
                if (objWasInPermanentBuffer == false)
                    base.RemoveChild(gridObject);
            }
        }

        public void UpdateDrawingElements(GMEntities pEntities)
        {
        }

        public virtual void Clear()
        {
            // The base clears only the buffer, not the children or the collected flags.
            _permanentBuffer.Clear();
        }



        protected static bool CHECK(GMEntities flags, GMEntities refFlags)
        {
            // True when every bit of refFlags is also set in flags: a refFlags of None always
            // gives true, and asking for two flags when only one is set gives false.
            return (flags & refFlags) == refFlags;
        }


        #region ProjectElement Members

        public override void CopyTo(ProjectElement other, DuplicationContext ctx)
        {
            base.CopyTo(other, ctx);

            var o = (GridObjectContainer)other;
            // The copy's buffer holds duplicates made through ctx.DuplicateAddChildAll with the
            // copy as target, not the original objects.
            o._permanentBuffer = new HashSet<GridObject>(ctx.DuplicateAddChildAll(_permanentBuffer, o));
            // The nesting depth and immediate-update state are copied too, so a copy taken during
            // an operation is still inside one; Apx is assigned as is rather than rebuilt from the
            // tolerance.
            o._semaphore = _semaphore;
            o.ImmediateUpdateOn = ImmediateUpdateOn;
            o.GridTolerance = GridTolerance;
            o.Apx = Apx;
        }

        #endregion
    }

}
