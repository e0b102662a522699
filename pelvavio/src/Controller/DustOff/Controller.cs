/*
 * Controller hands out a MainControl carrying its Name, and that name is the filter parameter the
 * control reads and writes. Choosing a file stores its full path as a one-element string-array
 * parameter, while the label shows only the file name. UpdateContent reads the parameter back into
 * the label. The caller assigns Filter; until then a choice changes only the label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using pelvavio.Interface;
using pelvavio.Interface.Types;
using pelvavio.Windows.Forms;

namespace pelvavio.Controller.DustOff
{
    /// <summary>Builds the dust-off control of a filter panel.</summary>
    public class Controller
    {
        public string Name = "";

        public MainControl GetControl()
        {
            MainControl control = new MainControl();
            control.Name = Name;
            return control;
        }
    }

    /// <summary>
    /// Chooses the dust reference photo; its path is written as the filter's parameter of the
    /// control's name.
    /// </summary>
    public class MainControl : Panel, IFilterControl
    {
        public Filter Filter;
        private System.Windows.Forms.Label _path = new System.Windows.Forms.Label();

        public MainControl()
        {
            _path.Location = new Point(0, 26);
            _path.Size = new Size(220, 16);
            _path.Name = "Path";
            Size = new Size(220, 44);
            System.Windows.Forms.Button choose = new System.Windows.Forms.Button();
            choose.Text = Languages.Language.Instance.getStringForId("@Application.DustOff.Choose");
            choose.Size = new Size(160, 22);
            choose.Name = "Choose";
            choose.Click += new EventHandler(choose_Click);
            Controls.Add(choose);
            Controls.Add(_path);
        }

        private void choose_Click(object sender, EventArgs e)
        {
            // The dialog is disposed after use, and cancelling it leaves the reference unchanged.
            using (OpenFileDialog dialog = new OpenFileDialog())
                if (dialog.ShowDialog() == DialogResult.OK)
                    SetReference(dialog.FileName);
        }

        public void SetReference(string path)
        {
            _path.Text = System.IO.Path.GetFileName(path);
            IPMParameter parameter = new IPMParameter();
            parameter.Name = Name;
            parameter.Type = IPMParameterType.pARRAYSTRING;
            parameter.Value.aArray = new[] { path };
            // Without a filter the label changes but no parameter is stored.
            if (Filter != null)
                Filter.setParameter(parameter);
        }

        public void UpdateContent()
        {
            // With no filter or an empty array the label is cleared; only the first path in the
            // array is shown.
            string[] reference = Filter == null ? null : Filter.getParameter(Name).Value.aArray;
            _path.Text = reference == null || reference.Length == 0 ? "" : System.IO.Path.GetFileName(reference[0]);
        }
    }
}
