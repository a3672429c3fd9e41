using System;

namespace Kernel.dotnet
{
    /// <summary>
    /// Identifies an object of a model by the path of indices the kernel gives it (a report
    /// field's id, a line of generated code as 1 and the line number, ...). An empty path is
    /// Null, no object. Ids compare element by element, a shorter path first.
    /// </summary>
    public class ObjectId : IComparable<ObjectId>, IComparable
    {
        public int[] Id { get; set; }

        public int Size
        {
            get { return Id.Length; }
        }

        public static ObjectId Null
        {
            get { return new ObjectId(); }
        }

        public ObjectId()
        {
            Id = new int[0];
        }

        public ObjectId(params int[] id)
        {
            Id = id;
        }

        /// <summary>
        /// The id of an object within a parent: its own index, then the parent's path.
        /// </summary>
        public ObjectId(int id, ObjectId parent)
        {
            Id = new int[parent.Id.Length + 1];
            Id[0] = id;
            parent.Id.CopyTo(Id, 1);
        }

        public int CompareTo(ObjectId other)
        {
            if (other is null)
            {
                return 1;
            }
            for (int i = 0; i < Id.Length && i < other.Id.Length; i++)
            {
                if (Id[i] != other.Id[i])
                {
                    return Id[i].CompareTo(other.Id[i]);
                }
            }
            return Id.Length.CompareTo(other.Id.Length);
        }

        public int CompareTo(object obj)
        {
            return CompareTo(obj as ObjectId);
        }

        public override bool Equals(object obj)
        {
            return obj is ObjectId other && CompareTo(other) == 0;
        }

        public override int GetHashCode()
        {
            int hash = Id.Length;
            foreach (int i in Id)
            {
                hash = hash * 31 + i;
            }
            return hash;
        }

        public static bool operator ==(ObjectId a, ObjectId b)
        {
            return a is null ? b is null : a.Equals(b);
        }

        public static bool operator !=(ObjectId a, ObjectId b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return string.Join(".", Id);
        }
    }
}
