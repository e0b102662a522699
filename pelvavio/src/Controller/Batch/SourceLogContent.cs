/*
 * Represents one batch log entry for a source picture; the constructor stores the time, names,
 * action and checkbox in the base class fields, and the text form shows only the source.
 */
using System;

using pelvavio.Base;
using pelvavio.Windows.Forms;
using Languages;

namespace pelvavio.Controller.Batch
{
    /// <summary>
    /// Summary description for SourceLogContent.
    /// </summary>
    public class SourceLogContent : LogContent
    {
        public SourceLogContent(DateTime time, string sourceName, string destName, string action, CheckBox showLongFilename) {
            _time = time;
            _sourceName = sourceName;
            _destName = destName;
            _action = action;
            _showLongFilename = showLongFilename;
        }
        public override string ToString()
        {
            // A null or unchecked checkbox shows only what IOHelper.FileName returns. The checkbox
            // is read on every call, so toggling it later changes the text.
            return(string.Format("{0} {1}",Language.Instance.getStringForId("@Application.Batch.Source"),((_showLongFilename!=null) && (_showLongFilename.Checked)) ? _sourceName:IO.IOHelper.FileName(_sourceName)));
        }
    }
}
