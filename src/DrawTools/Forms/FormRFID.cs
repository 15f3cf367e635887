/*
 * Edits the RFID content of a whole label on a DrawArea, not a single drawing object. LoadValues
 * maps the area's RFID type and data into the content source panel. It runs at construction and
 * again each time the form becomes visible. Apply stores the chosen source on the area, marks the
 * label as RFID and edited, refreshes the RFID data for the current record, and repaints.
 */
using System;

namespace DrawTools
{
    /// <summary>
    /// 标签的 RFID 内容：固定文本（RfidString）、数据列（RfidDataList）或流水号（Sequence → RfidNumberList）；
    /// 画布缓存此窗体反复 ShowDialog，所以每次显示都重新载入画布上的当前值
    /// </summary>
    public class FormRFID : PropertyDialog
    {
        private readonly DrawArea area;
        internal readonly ContentSourcePanel source = new ContentSourcePanel(false, true);

        public FormRFID(DrawArea a) : base("RFID内容")
        {
            area = a;
            Top(source);
            LoadValues();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                LoadValues();
            }
            base.OnVisibleChanged(e);
        }

        private void LoadValues()
        {
            DrawObject.TextType type = DrawObject.TextType.common;
            // The area's RFID type is used only when the area is already an RFID label; otherwise
            // the panel opens on fixed text.
            if (area.isRFIDLabel && area.GetRFIDTextType == DrawArea.RFIDTextType.database) type = DrawObject.TextType.database;
            if (area.isRFIDLabel && area.GetRFIDTextType == DrawArea.RFIDTextType.number) type = DrawObject.TextType.number;
            // The count passed to the panel is the sequence's record count if a sequence exists,
            // else the number of rows in the number list, else 1.
            int count = area.Sequence != null ? area.Sequence.SequenceRecord : area.RfidNumberList != null ? area.RfidNumberList.Rows.Count : 1;
            source.LoadFrom(type, area.RfidString, area.RfidDataList, area.Sequence, count);
        }

        protected override string Check()
        {
            return source.Check();
        }

        protected override void Apply()
        {
            switch (source.SourceType)
            {
                case DrawObject.TextType.database:
                    area.GetRFIDTextType = DrawArea.RFIDTextType.database;
                    area.RfidDataList = source.Columns;
                    break;
                case DrawObject.TextType.number:
                    area.GetRFIDTextType = DrawArea.RFIDTextType.number;
                    // The number list is regenerated from the newly built sequence, so the two
                    // stay in step.
                    area.Sequence = source.BuildSequence(1);
                    area.RfidNumberList = area.Sequence.getSequenceList();
                    break;
                default:
                    area.GetRFIDTextType = DrawArea.RFIDTextType.common;
                    area.RfidString = source.Content;
                    break;
            }
            area.isRFIDLabel = true;
            area.isEdit = true;
            // Record 0 is used when the area has no owner.
            area.DoRefreshRFID(area.Owner != null ? area.Owner.CurrentRecord : 0);
            area.Refresh();
        }
    }
}
