/*
 * A material of a layer: its id, name, weight, parent type and an optional bitmap. Changes to the
 * first four are announced through the notify base. The bitmap is read-only and can be given only
 * at construction.
 */
using System.Drawing;

namespace HDialogsDataModels
{
    public class HN_MaterialModel : HN_NotifyModel, IHN_MaterialModel
    {
        private string _materialId = "";
        private string _name = "";
        private double _weight;
        private int _parentType;
        private readonly Bitmap _bitmap;

        /// <summary>
        /// Empty id and name, weight 0, parent type 0 and no bitmap, so GetBitmap returns null.
        /// </summary>
        public HN_MaterialModel()
        {
        }

        public HN_MaterialModel(string materialId, string name, double weight, int parentType, Bitmap bitmap = null)
        {
            _materialId = materialId;
            _name = name;
            _weight = weight;
            _parentType = parentType;
            _bitmap = bitmap;
        }

        public string MaterialId
        {
            get { return _materialId; }
            set { Set(ref _materialId, value, nameof(MaterialId)); }
        }

        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value, nameof(Name)); }
        }

        public double Weight
        {
            get { return _weight; }
            set { Set(ref _weight, value, nameof(Weight)); }
        }

        public int ParentType
        {
            get { return _parentType; }
            set { Set(ref _parentType, value, nameof(ParentType)); }
        }

        public Bitmap GetBitmap()
        {
            return _bitmap;
        }

        public HN_MaterialModel Copy()
        {
            // The copy has its own values but holds the same Bitmap object.
            return new HN_MaterialModel(_materialId, _name, _weight, _parentType, _bitmap);
        }
    }
}
