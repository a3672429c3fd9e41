/*
 * Immutable notification that describes one change to a repository: a removal, creation or update,
 * together with the entity type of the source repository. It can only be built through the static
 * factories. Id-based factories fill OriginalId and CurrentId and derive IdChanged. Index-based
 * factories fill OriginalIndex and CurrentIndex and derive IndexChanged. Properties that a factory
 * does not set keep their defaults: null ids, -1 indexes and false flags.
 */
using System;

namespace Welnevan.ProductModeling.Data
{
    public class RepositoryChangedMessage
    {
        public RepositoryChangeInfo ChangeType { get; private set; }
        public Type SourceRepositoryEntityType { get; private set; }

        public EntityId OriginalId { get; private set; }
        public EntityId CurrentId { get; private set; }
        public bool IdChanged { get; private set; }

        /// <summary>
        /// -1 means the message carries no index. IndexChanged treats any negative original index
        /// as absent.
        /// </summary>
        public int OriginalIndex { get; private set; } = -1;
        public int CurrentIndex { get; private set; } = -1;
        public bool IndexChanged { get; private set; }


        /// <summary>
        /// The constructor is private, so every message comes from a factory and the changed flags
        /// always match the ids or indexes they were derived from.
        /// </summary>
        private RepositoryChangedMessage()
        {}

        /// <summary>
        /// Non-generic form of Removed&lt;T&gt;(EntityId) for a type that is only known at runtime.
        /// CurrentId stays null and IdChanged stays false.
        /// </summary>
        public static RepositoryChangedMessage Removed(Type sourceRepositoryType, EntityId key)
        {
            return new RepositoryChangedMessage
                   {
                       OriginalId = key,
                       SourceRepositoryEntityType = sourceRepositoryType,
                       ChangeType = RepositoryChangeInfo.Removed,
                   };
        }

        public static RepositoryChangedMessage Removed<T>(EntityId key) where T : class, ICanBeEntity
        {
            return new RepositoryChangedMessage
                   {
                       OriginalId = key,
                       SourceRepositoryEntityType = typeof(T),
                       ChangeType = RepositoryChangeInfo.Removed,
                   };
        }

        /// <summary>
        /// Removal that is identified by position. The id is optional, so OriginalId may be null.
        /// </summary>
        public static RepositoryChangedMessage Removed<T>(int index, EntityId originalId = null) where T : class, ICanBeEntity
        {
            return new RepositoryChangedMessage
                   {
                       OriginalId = originalId,
                       OriginalIndex = index,
                       SourceRepositoryEntityType = typeof(T),
                       ChangeType = RepositoryChangeInfo.Removed,
                   };
        }

        public static RepositoryChangedMessage Created<T>(EntityId currentId) where T : class, ICanBeEntity
        {
            // Passes null as the original id, so a created message never reports IdChanged.
            return UpdatedOrCreated<T>(currentId, null, RepositoryChangeInfo.Created);
        }

        public static RepositoryChangedMessage Created(EntityId currentId, Type sourceRepositoryEntityType)
        {
            return UpdatedOrCreated(currentId, null, RepositoryChangeInfo.Created, sourceRepositoryEntityType);
        }

        public static RepositoryChangedMessage Created(int currentIndex, Type sourceRepositoryEntityType)
        {
            // Passes -1 as the original index, so IndexChanged stays false for index-based
            // creations.
            return UpdatedOrCreated(currentIndex, -1, RepositoryChangeInfo.Created, sourceRepositoryEntityType);
        }

        public static RepositoryChangedMessage Updated<T>(EntityId currentId, EntityId originalId) where T : class, ICanBeEntity
        {
            return UpdatedOrCreated<T>(currentId, originalId, RepositoryChangeInfo.Updated);
        }

        public static RepositoryChangedMessage Updated(EntityId currentId, EntityId originalId,
                                                       Type sourceRepositoryEntityType)
        {
            return UpdatedOrCreated(currentId, originalId, RepositoryChangeInfo.Updated, sourceRepositoryEntityType);
        }

        public static RepositoryChangedMessage Updated(int currentIndex, int originalIndex,
                                                       Type sourceRepositoryEntityType)
        {
            return UpdatedOrCreated(currentIndex, originalIndex, RepositoryChangeInfo.Updated, sourceRepositoryEntityType);
        }

        /// <summary>
        /// IdChanged is true only when an original id exists and the != operator reports that it
        /// differs from the current id. Updated(b, a) with different ids gives true. Created(b)
        /// gives false because the original id is null.
        /// </summary>
        private static RepositoryChangedMessage UpdatedOrCreated(EntityId currentId, EntityId originalId,
                                                                 RepositoryChangeInfo changeType, Type sourceRepositoryEntityType)
        {
            return new RepositoryChangedMessage
                   {
                       ChangeType = changeType,
                       CurrentId = currentId,
                       OriginalId = originalId,
                       SourceRepositoryEntityType = sourceRepositoryEntityType,
                       IdChanged = (originalId != null && currentId != originalId),
                   };
        }

        private static RepositoryChangedMessage UpdatedOrCreated<T>(EntityId currentId, EntityId originalId,
                                                                    RepositoryChangeInfo changeType) where T : class, ICanBeEntity
        {
            return UpdatedOrCreated(currentId, originalId, changeType, typeof(T));
        }

        /// <summary>
        /// IndexChanged needs a non-negative original index that differs from the current one.
        /// Updated(3, 5, t) gives true. Updated(3, 3, t) and Created(3, t) give false. Id
        /// properties stay null in these messages.
        /// </summary>
        private static RepositoryChangedMessage UpdatedOrCreated(int currentIndex, int originalIndex,
                                                                 RepositoryChangeInfo changeType, Type sourceRepositoryEntityType)
        {
            return new RepositoryChangedMessage
                   {
                       ChangeType = changeType,
                       CurrentIndex = currentIndex,
                       OriginalIndex = originalIndex,
                       SourceRepositoryEntityType = sourceRepositoryEntityType,
                       IndexChanged = (originalIndex >= 0 && currentIndex != originalIndex),
                   };
        }

        public override string ToString()
        {
            // Falls back to OriginalId because removals set only the original id. Index-only
            // messages have no id at all, so that slot prints as empty.
            return $"{ChangeType.ToString().ToUpper()} {CurrentId ?? OriginalId}, IdChanged={IdChanged}, IdxChanged={IndexChanged}";
        }
    }
}
