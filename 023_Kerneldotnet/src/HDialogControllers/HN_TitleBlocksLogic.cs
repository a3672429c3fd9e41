using System;
using System.Collections.Generic;

namespace HDialogControllers
{
    /// <summary>
    /// The title block and frame of the user's drawings: the drawings of the permanent data they
    /// are chosen from, the chosen ones and the corner the title block goes in.
    /// </summary>
    public interface IHN_TitleBlocksLogic
    {
        /// <summary>0 upper left, 1 upper right, 2 bottom left, 3 bottom right.</summary>
        int GetTitleBlockCorner();
        void SetTitleBlockUpperLeftCorner();
        void SetTitleBlockUpperRightCorner();
        void SetTitleBlockBottomLeftCorner();
        void SetTitleBlockBottomRightCorner();
        /// <summary>Fills the lists with the (id, name) of the title blocks and of the frames.</summary>
        void InitializeTitleBlocksAndTitleBlocksFramesComboLists(ref List<Tuple<string, string>> titleBlocks, ref List<Tuple<string, string>> frames);
        string GetTitleBlockIdStr();
        void SetTitleBlockId(string id);
        string GetTitleBlockFrameIdStr();
        void SetTitleBlockFrameId(string id);
        bool IsSupervisor();
        /// <summary>Stores the DXF or DWG file as the drawing with the id; false when it cannot be read.</summary>
        bool UpdateDrawingsList(string file, string id, bool isTitleBlock);
        /// <summary>Deletes the drawing with the id; false when it is not there.</summary>
        bool RemoveFromDrawingsList(string id, bool isTitleBlock);
        /// <summary>Marks the drawing as a title block or a frame.</summary>
        void SaveDrawingTypeInformation(string id, bool isTitleBlock);
        void SaveToUserConfiguration();
        /// <summary>Opens the drawing in the kernel's drawing editor.</summary>
        void EditDxfInsideTitleBlock(string id);
    }

    public class HN_TitleBlocksLogic : HN_UserSettingsLogic, IHN_TitleBlocksLogic
    {
        private int _corner;
        private string _titleBlockId;
        private string _frameId;

        public HN_TitleBlocksLogic() : base("TitleBlocks")
        {
            _corner = Get("Corner", 3);
            _titleBlockId = Get("TitleBlockId", string.Empty);
            _frameId = Get("FrameId", string.Empty);
        }

        public int GetTitleBlockCorner() { return _corner; }
        public void SetTitleBlockUpperLeftCorner() { _corner = 0; }
        public void SetTitleBlockUpperRightCorner() { _corner = 1; }
        public void SetTitleBlockBottomLeftCorner() { _corner = 2; }
        public void SetTitleBlockBottomRightCorner() { _corner = 3; }
        public string GetTitleBlockIdStr() { return _titleBlockId; }
        public void SetTitleBlockId(string id) { _titleBlockId = id; }
        public string GetTitleBlockFrameIdStr() { return _frameId; }
        public void SetTitleBlockFrameId(string id) { _frameId = id; }

        public unsafe void InitializeTitleBlocksAndTitleBlocksFramesComboLists(ref List<Tuple<string, string>> titleBlocks, ref List<Tuple<string, string>> frames)
        {
            foreach (KeyValuePair<string, string> drawing in Module1.TitleBlock_Drawings(true))
                titleBlocks.Add(Tuple.Create(drawing.Key, drawing.Value));
            foreach (KeyValuePair<string, string> drawing in Module1.TitleBlock_Drawings(false))
                frames.Add(Tuple.Create(drawing.Key, drawing.Value));
        }

        public unsafe bool UpdateDrawingsList(string file, string id, bool isTitleBlock)
        {
            return Module1.TitleBlock_Import(file, id, isTitleBlock);
        }

        public unsafe bool RemoveFromDrawingsList(string id, bool isTitleBlock)
        {
            return Module1.TitleBlock_Remove(id, isTitleBlock);
        }

        public unsafe void SaveDrawingTypeInformation(string id, bool isTitleBlock)
        {
            if (id != null)
                Module1.TitleBlock_SetType(id, isTitleBlock);
        }

        public void SaveToUserConfiguration()
        {
            Set("Corner", _corner);
            Set("TitleBlockId", _titleBlockId);
            Set("FrameId", _frameId);
        }

        public unsafe void EditDxfInsideTitleBlock(string id)
        {
            Module1.TitleBlock_Edit(id);
        }
    }
}
