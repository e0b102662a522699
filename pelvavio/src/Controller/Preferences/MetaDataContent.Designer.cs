using System;
using System.Collections.Generic;

using pelvavio.Interface;

namespace pelvavio.Controller.Preferences {
    public partial class MetaDataContent : System.Windows.Forms.UserControl {
        #region Meta Helpers

        private void InitMetaHelpers() {
            _metaValueControl = new List<System.Windows.Forms.Control>(35);
            _metaCheckboxes = new List<pelvavio.Windows.Forms.CheckBox>(35);
            _metaLabels = new List<pelvavio.Windows.Forms.Label>(35);

            // Tags
            _metaValueControl.Add(_comboTagsLabel);
            _metaValueControl.Add(_rsTagsRating);
            _metaValueControl.Add(_lbTagsKeyword);

            // Description
            _metaValueControl.Add(_tbDescriptionDescription);
            _metaValueControl.Add(_tbDescriptionTitle);
            _metaValueControl.Add(_tbDescriptionCopyright);

            // Contact
            _metaValueControl.Add(_tbContactCreator);
            _metaValueControl.Add(_tbContactJobTitle);
            _metaValueControl.Add(_tbContactAdress);
            _metaValueControl.Add(_tbContactCity);
            _metaValueControl.Add(_tbContactState);
            _metaValueControl.Add(_tbContactCountry);
            _metaValueControl.Add(_tbContactPostalCode);
            _metaValueControl.Add(_tbContactEmail);
            _metaValueControl.Add(_tbContactPhone);
            _metaValueControl.Add(_tbContactWebsite);

            // Content
            _metaValueControl.Add(_tbContentHeadline);
            _metaValueControl.Add(_tbContentSubject);
            _metaValueControl.Add(_tbContentGenre);
            _metaValueControl.Add(_tbContentScene);
            _metaValueControl.Add(_tbContentLocation);
            _metaValueControl.Add(_tbContentCountry);
            _metaValueControl.Add(_tbContentWriter);

            // Origin
            _metaValueControl.Add(_tbOriginDate);
            _metaValueControl.Add(_tbOriginCity);
            _metaValueControl.Add(_tbOriginState);
            _metaValueControl.Add(_tbOriginCountry);
            _metaValueControl.Add(_tbOriginJob);
            _metaValueControl.Add(_tbOriginInstructions);
            _metaValueControl.Add(_tbOriginProvider);
            _metaValueControl.Add(_tbOriginSource);
            _metaValueControl.Add(_tbOriginRights);

            _comboCategorriesCategorries.MaxLength = 3;
            _comboCategorriesCategorries.AllowedCharacterRangeMin = 0;
            _comboCategorriesCategorries.AllowedCharacterRangeMax = 127;
            _metaValueControl.Add(_comboCategorriesCategorries);
            _metaValueControl.Add(_lbCategorriesSub);

            #region CheckBoxes and Labels

            _metaCheckboxes.Add(_cbTagsLabel);
            _metaCheckboxes.Add(_cbTagsRating);
            _metaCheckboxes.Add(_cbTagsKeyword);

            _metaCheckboxes.Add(_cbDescriptionDescription);
            _metaCheckboxes.Add(_cbDescriptionTitle);
            _metaCheckboxes.Add(_cbDescriptionCopyright);

            _metaCheckboxes.Add(_cbContactCreator);
            _metaCheckboxes.Add(_cbContactJobTitle);
            _metaCheckboxes.Add(_cbContactAdress);
            _metaCheckboxes.Add(_cbContactCity);
            _metaCheckboxes.Add(_cbContactState);
            _metaCheckboxes.Add(_cbContactCountry);
            _metaCheckboxes.Add(_cbContactPostalCode);
            _metaCheckboxes.Add(_cbContactEmail);
            _metaCheckboxes.Add(_cbContactPhone);
            _metaCheckboxes.Add(_cbContactWebsite);

            _metaCheckboxes.Add(_cbContentHeadline);
            _metaCheckboxes.Add(_cbContentSubject);
            _metaCheckboxes.Add(_cbContentGenre);
            _metaCheckboxes.Add(_cbContentScene);
            _metaCheckboxes.Add(_cbContentLocation);
            _metaCheckboxes.Add(_cbContentCountry);
            _metaCheckboxes.Add(_cbContentWriter);

            _metaCheckboxes.Add(_cbOriginDate);
            _metaCheckboxes.Add(_cbOriginCity);
            _metaCheckboxes.Add(_cbOriginState);
            _metaCheckboxes.Add(_cbOriginCountry);
            _metaCheckboxes.Add(_cbOriginJob);
            _metaCheckboxes.Add(_cbOriginInstructions);
            _metaCheckboxes.Add(_cbOriginProvider);
            _metaCheckboxes.Add(_cbOriginSource);
            _metaCheckboxes.Add(_cbOriginRights);

            _metaCheckboxes.Add(_cbCategorriesCategorries);
            _metaCheckboxes.Add(_cbCategorriesSub);

            // Tags
            _metaLabels.Add(_lblTagsLabel);
            _metaLabels.Add(_lblTagsRating);
            _metaLabels.Add(_lblTagsKeyword);

            // Description
            _metaLabels.Add(null);
            _metaLabels.Add(_lblDescriptionTitle);
            _metaLabels.Add(_lblDescriptionCopyright);

            // Contact
            _metaLabels.Add(_lblContactCreator);
            _metaLabels.Add(_lblContactJobTitle);
            _metaLabels.Add(_lblContactAdress);
            _metaLabels.Add(_lblContactCity);
            _metaLabels.Add(_lblContactState);
            _metaLabels.Add(_lblContactCountry);
            _metaLabels.Add(_lblContactPostalCode);
            _metaLabels.Add(_lblContactEmail);
            _metaLabels.Add(_lblContactPhone);
            _metaLabels.Add(_lblContactWebsite);

            // Content
            _metaLabels.Add(_lblContentHeadline);
            _metaLabels.Add(_lblContentSubject);
            _metaLabels.Add(_lblContentGenre);
            _metaLabels.Add(_lblContentScene);
            _metaLabels.Add(_lblContentLocation);
            _metaLabels.Add(_lblContentCountry);
            _metaLabels.Add(_lblContentWriter);

            // Origin
            _metaLabels.Add(_lblOriginDate);
            _metaLabels.Add(_lblOriginCity);
            _metaLabels.Add(_lblOriginState);
            _metaLabels.Add(_lblOriginCountry);
            _metaLabels.Add(_lblOriginJob);
            _metaLabels.Add(_lblOriginInstructions);
            _metaLabels.Add(_lblOriginProvider);
            _metaLabels.Add(_lblOriginSource);
            _metaLabels.Add(_lblOriginRights);

            _metaLabels.Add(_lblCategorriesCategorries);
            _metaLabels.Add(_lblCategorriesSub);

            #endregion CheckBoxes and Labels
        }

        #endregion Meta Helpers

        #region CheckBox Click

        private void CheckMainCheckBox() {
            pelvavio.Windows.Forms.CheckBox[] parentCheckBoxes = new pelvavio.Windows.Forms.CheckBox[]
            { _cbTagsHeader, _cbDescriptionHeader, _cbContactHeader, _cbContentHeader, _cbOriginHeader, _cbCategorriesHeader };

            int cbChecked = 0;
            int cbIndeterminate = 0;

            foreach (pelvavio.Windows.Forms.CheckBox cb in parentCheckBoxes) {
                if (cb.CheckState == System.Windows.Forms.CheckState.Checked) {
                    cbChecked++;
                }
                else if (cb.CheckState == System.Windows.Forms.CheckState.Indeterminate) {
                    cbIndeterminate++;
                }
            }

            if (cbChecked == 0 && cbIndeterminate == 0) {
                _cbSelectAll.CheckState = System.Windows.Forms.CheckState.Unchecked;
            }
            else if (cbChecked < parentCheckBoxes.Length || cbIndeterminate > 0) {
                _cbSelectAll.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            }
            else {
                _cbSelectAll.CheckState = System.Windows.Forms.CheckState.Checked;
            }
        }

        private void CheckParentCheckBox(pelvavio.Windows.Forms.CheckBox parent, List<MetaDataSetIds> ids) {
            int cbChecked = 0;
            int cbCount = 0;

            int i;
            foreach (MetaDataSetIds id in ids) {
                i = (int)id;
                cbCount++;
                if (_metaCheckboxes[i].Checked) {
                    cbChecked++;
                }
            }

            if (cbChecked == 0) {
                parent.CheckState = System.Windows.Forms.CheckState.Unchecked;
            }
            else if (cbChecked < cbCount) {
                parent.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            }
            else {
                parent.CheckState = System.Windows.Forms.CheckState.Checked;
            }
        }

        private void _tbOriginDate_Enter(object sender, EventArgs e) {
            if (_tbOriginDate.Text == "") {
                string today = DateTime.Today.ToString("yyyy/MM/dd");
                _tbOriginDate.Text = today;
            }
        }

        private void _metaCheckbox_Click(object sender, EventArgs e) {
            pelvavio.Windows.Forms.CheckBox chbx = sender as pelvavio.Windows.Forms.CheckBox;
            if (chbx == null) {
                return;
            }

            int index = _metaCheckboxes.IndexOf(chbx);

            // To enable/disable the add and delete buttons of the lists
            if (_metaValueControl[index] != null) {
                if (index == 2) {
                    _btnKeywordAdd.Enabled = _comboKeyword.Text.Length > 0 && _lbTagsKeyword.Items.Count < 100;
                    _btnKeywordDelete.Enabled = _lbTagsKeyword.SelectedIndex != -1;
                }
                else if (index == 33) {
                    _btnCategorriesSubAdd.Enabled = _comboCategorriesSub.Text.Length > 0 && _lbCategorriesSub.Items.Count < 100;
                    _btnCategorriesSubDelete.Enabled = _lbCategorriesSub.SelectedIndex != -1;
                }
            }

            // Check the parent checkbox if necessary
            if (index == 2 || index == 1 || index == 0) {
                CheckParentCheckBox(_cbTagsHeader, s_TagsIds);
            }
            else if (index <= 5) {
                CheckParentCheckBox(_cbDescriptionHeader, s_DescriptionIds);
            }
            else if (index <= 15) {
                CheckParentCheckBox(_cbContactHeader, s_ContactIds);
            }
            else if (index <= 22) {
                CheckParentCheckBox(_cbContentHeader, s_ContentIds);
            }
            else if (index <= 31) {
                CheckParentCheckBox(_cbOriginHeader, s_OriginIds);
            }
            else if (index <= 33) {
                CheckParentCheckBox(_cbCategorriesHeader, s_CategoriesIds);
            }

            CheckMainCheckBox();
        }

        private void _cbSelectAll_Click(object sender, EventArgs e) {
            for (int i = 0; i < 34; i++) {
                _metaCheckboxes[i].Checked = _cbSelectAll.Checked;
            }
            _cbTagsHeader.Checked = _cbSelectAll.Checked;
            _cbDescriptionHeader.Checked = _cbSelectAll.Checked;
            _cbContactHeader.Checked = _cbSelectAll.Checked;
            _cbContentHeader.Checked = _cbSelectAll.Checked;
            _cbOriginHeader.Checked = _cbSelectAll.Checked;
            _cbCategorriesHeader.Checked = _cbSelectAll.Checked;

            EnableKeywordsControls();
            EnableCategorriesControls();
        }

        private void EnableKeywordsControls() {
            _btnKeywordAdd.Enabled = _comboKeyword.Text.Length > 0 && _lbTagsKeyword.Items.Count < 100;
            _btnKeywordDelete.Enabled = _lbTagsKeyword.SelectedIndex != -1;
        }

        private void EnableCategorriesControls() {
            _btnCategorriesSubAdd.Enabled = _comboCategorriesSub.Text.Length > 0 && _lbCategorriesSub.Items.Count < 100;
            _btnCategorriesSubDelete.Enabled = _lbCategorriesSub.SelectedIndex != -1;
        }

        private void _cbTagsHeader_Click(object sender, EventArgs e) {
            bool isChecked = _cbTagsHeader.Checked;
            for (int i = 0; i < 3; i++) {
                _metaCheckboxes[i].Checked = isChecked;
            }

            _metaCheckboxes[0].Checked = isChecked;

            EnableKeywordsControls();
            CheckMainCheckBox();
        }

        private void _cbDescriptionHeader_Click(object sender, EventArgs e) {
            for (int i = 3; i < 6; i++) {
                _metaCheckboxes[i].Checked = _cbDescriptionHeader.Checked;
            }
            CheckMainCheckBox();
        }

        private void _cbContactHeader_Click(object sender, EventArgs e) {
            for (int i = 6; i < 16; i++) {
                _metaCheckboxes[i].Checked = _cbContactHeader.Checked;
            }
            CheckMainCheckBox();
        }

        private void _cbContentHeader_Click(object sender, EventArgs e) {
            for (int i = 16; i < 23; i++) {
                _metaCheckboxes[i].Checked = _cbContentHeader.Checked;
            }
            CheckMainCheckBox();
        }

        private void _cbOriginHeader_Click(object sender, EventArgs e) {
            for (int i = 23; i < 32; i++) {
                _metaCheckboxes[i].Checked = _cbOriginHeader.Checked;
            }
            CheckMainCheckBox();
        }

        private void _cbCategorriesHeader_Click(object sender, EventArgs e) {
            for (int i = 32; i < 34; i++) {
                _metaCheckboxes[i].Checked = _cbCategorriesHeader.Checked;
            }
            EnableCategorriesControls();
            CheckMainCheckBox();
        }

        #endregion CheckBox Click

        #region Button clicks

        private void _comboKeyword_TextChanged(object sender, EventArgs e) {
            _btnKeywordAdd.Enabled = _comboKeyword.Text.Length > 0 && _lbTagsKeyword.Items.Count < 100;
        }

        private void _lbTagsKeyword_selectedItemChangeEvent(object sender, Int32 selectedItem) {
            _btnKeywordDelete.Enabled = selectedItem > -1;
        }

        private void _comboCategorriesSub_TextChanged(object sender, EventArgs e) {
            _btnCategorriesSubAdd.Enabled = _comboCategorriesSub.Text.Length > 0 && _lbCategorriesSub.Items.Count < 100;
        }

        private void _lbCategorriesSub_selectedItemChangeEvent(object sender, Int32 selectedItem) {
            _btnCategorriesSubDelete.Enabled = selectedItem > -1;
        }

        private void _btnKeywordAdd_Click(object sender, EventArgs e) {
            string str = _comboKeyword.SelectedItem;

            // Add this keyword word to the list
            if (str != "") {
                bool alreadyInList = false;

                foreach (string sm in _lbTagsKeyword.Items) {
                    if (sm == str) {
                        alreadyInList = true;
                        break;
                    }
                }
                if (!alreadyInList) {
                    _lbTagsKeyword.Items.Add(str);
                }
            }

            // Add this keyword word to the combo suggestions (if not already in)
            if (!_comboKeyword.Items.Contains(str)) {
                _comboKeyword.BeginUpdate();
                _comboKeyword.Items.Add(str);
                _comboKeyword.EndUpdate();
            }

            _btnKeywordAdd.Enabled = _lbTagsKeyword.Items.Count < 100;
        }

        private void _btnKeywordDelete_Click(object sender, EventArgs e) {
            if (_lbTagsKeyword.SelectedIndex > -1) {
                _lbTagsKeyword.Items.RemoveAt(_lbTagsKeyword.SelectedIndex);
            }
            _btnKeywordDelete.Enabled = _lbTagsKeyword.SelectedIndex != -1;

            _btnKeywordAdd.Enabled = _comboKeyword.Text.Length > 0 && _lbTagsKeyword.Items.Count < 100;
        }

        private void _btnCategorriesSubAdd_Click(object sender, EventArgs e) {
            string str = _comboCategorriesSub.SelectedItem;

            // Add this Supplemental Category to the list
            if (str != "") {
                bool alreadyInList = false;

                foreach (string sm in _lbCategorriesSub.Items) {
                    if (sm == str) {
                        alreadyInList = true;
                        break;
                    }
                }
                if (!alreadyInList) {
                    _lbCategorriesSub.Items.Add(str);
                }
            }

            // Add this Supplemental Category to the combo suggestions (if not already in)
            if (!_comboCategorriesSub.Items.Contains(str)) {
                _comboCategorriesSub.BeginUpdate();
                _comboCategorriesSub.Items.Add(str);
                _comboCategorriesSub.EndUpdate();
            }

            _btnCategorriesSubAdd.Enabled = _lbCategorriesSub.Items.Count < 100;
        }

        private void _btnCategorriesSubDelete_Click(object sender, EventArgs e) {
            if (_lbCategorriesSub.SelectedIndex > -1) {
                _lbCategorriesSub.Items.RemoveAt(_lbCategorriesSub.SelectedIndex);
            }
            _btnCategorriesSubDelete.Enabled = _lbCategorriesSub.SelectedIndex != -1;

            _btnCategorriesSubAdd.Enabled = _comboCategorriesSub.Text.Length > 0 && _lbCategorriesSub.Items.Count < 100;
        }

        #endregion Button clicks

        #region String Validations
        private bool IsDateValid {
            get {
                if (_tbOriginDate.Text == "" || _tbOriginDate.Text == "-") {
                    return true;
                }

                string[] dateSplit;
                return IsDateString(_tbOriginDate.Text, out dateSplit);
            }
        }

        public static bool IsDateString(string date, out string[] dateSplit) {
            if (date == "") {
                dateSplit = new string[0];
                return true;
            }

            string ds = System.Globalization.DateTimeFormatInfo.CurrentInfo.DateSeparator;
            string[] dateFormats = { String.Format("{0}{1}{2}{3}{4}", "yyyy", ds, "MM", ds, "dd") };

            DateTime parsedDate;
            if (DateTime.TryParseExact(date, dateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out parsedDate)) {
                dateSplit = new string[] { parsedDate.Year.ToString("0000"), parsedDate.Month.ToString("00"), parsedDate.Day.ToString("00") };
                return true;
            }

            dateSplit = new string[0];
            return false;
        }

        private void Ascii_TextChanged(object sender, EventArgs e) {
            System.Windows.Forms.TextBox tb = sender as System.Windows.Forms.TextBox;

            if (tb == null) {
                return;
            }

            // Remove any unwanted chars
            int max = tb.MaxLength;
            string txt = tb.Text;
            if (txt == "") {
                return;
            }

            System.Text.Encoder utf8E = System.Text.Encoding.UTF8.GetEncoder();
            char[] chars = txt.ToCharArray();

            int new_length = 0;
            System.Text.StringBuilder checked_str = new System.Text.StringBuilder();
            for (int i = 0; i < chars.Length; i++) {
                byte[] bytes = new byte[utf8E.GetByteCount(new char[] { chars[i] }, 0, 1, false)];
                utf8E.GetBytes(chars, i, 1, bytes, 0, true);

                if (bytes.Length <= 1) {
                    new_length += bytes.Length;

                    if (new_length > max) {
                        break;
                    }

                    checked_str.Append(chars[i]);
                }
            }
            tb.Text = checked_str.ToString();
        }
        #endregion String Validations

        #region AutoGenetared Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
