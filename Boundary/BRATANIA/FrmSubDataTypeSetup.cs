/*
 * Edits the per-field quick-format settings of one file type in a grid and saves them through
 * objFileFormatControl. cmbFormatType picks the type, and its index looks up a code in
 * cmbFileTypeParams. The rows come back as dtData, and their stored index columns are turned into
 * the title strings of the hidden comrade and price lists. Clicks on the grid change dtData
 * directly, toggling Y/N flags or stepping titles through those lists. Saving turns each changed
 * row's flags and list positions back into a compact format code; the Load handler refills the
 * list combo columns and then loads the first type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.Text;
using System.Data.SqlClient;
using System.Drawing;
using System.Xml.Serialization;
using Control.STK;

namespace Boundary.BRATANIA
{
    /// <summary>
    /// FrmSubDataTypeSetup 的摘要说明
    /// </summary>
    public class FrmSubDataTypeSetup : Form
    {
        /// <summary>
        /// Created by getFormProcess or by the Load handler, whichever runs first, with this form
        /// and true.
        /// </summary>
        private ClsFormProcess2 pClsFormProcess = null;
        /// <summary>
        /// Rows of the selected file type, bound to dgFields through DefaultView. It is null until
        /// a load returns a table, and it is replaced on each reload; the grid handlers and the
        /// save read and write it directly.
        /// </summary>
        private DataTable dtData = null;
        private IContainer components;
        private Panel panel1;
        private Button button1;
        private Button button4;
        private Button button3;
        private FolderBrowserDialog folderBrowserDialog1;
        private ImageList imageList1;
        private TabPage tabPage4;
        private GroupBox groupBox2;
        private GroupBox groupBox5;
        private CheckBox ckbisConfirminDelete;
        private GroupBox gpbExportType;
        private RadioButton rdnCount;
        private RadioButton rdnAll;
        private CheckBox ckbisDeleteExport;
        private Label label6;
        private ComboBox cmbFileTypeParams;
        private Label label2;
        private ComboBox cmbFormatType;
        private TabControl tabControl1;
        private Panel panel2;
        private DataGridView dgFields;
        private TextBox txtbOPName;
        private ComboBox cmbComradeList;
        private ComboBox cmbPriceList;
        private DataGridViewTextBoxColumn ctitle;
        private DataGridViewTextBoxColumn nimportIndex;
        private DataGridViewComboBoxColumn cshowStock;
        private DataGridViewComboBoxColumn ccomrade;
        private DataGridViewComboBoxColumn cuseprices;
        private DataGridViewComboBoxColumn cFirstPrice;
        private DataGridViewComboBoxColumn cSecondPrice;
        private DataGridViewComboBoxColumn ccheckBill;
        private DataGridViewTextBoxColumn cFormatStr;
        private DataGridViewTextBoxColumn nimportLen;
        private DataGridViewTextBoxColumn cdisplayName;
        private DataGridViewTextBoxColumn nexportIndex;
        private DataGridViewTextBoxColumn cfieldName;
        private DataGridViewComboBoxColumn bexportFlag;
        private DataGridViewComboBoxColumn bimportFlag;
        private DataGridViewTextBoxColumn nexportLen;
        private DataGridViewTextBoxColumn cCustField;
        private DataGridViewTextBoxColumn nseqno;
        private DataGridViewTextBoxColumn ctype;
        private DataGridViewTextBoxColumn bdisplayFlag;
        private DataGridViewTextBoxColumn bDataFlag;
        private DataGridViewTextBoxColumn bisNumber;
        /// <summary>
        /// Reads rows with getFileFormatShowTitle and writes each changed row with
        /// updateFileFormatShowTitle; one instance lives as long as the form.
        /// </summary>
        private Control.STK.ClsFileFormatControl objFileFormatControl = new Control.STK.ClsFileFormatControl();

        /// <summary>
        /// Only builds the controls; no data is read until the form's Load event.
        /// </summary>
        public FrmSubDataTypeSetup()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// Creates the shared form process on first use; the Load handler does the same check, so
        /// one instance serves both.
        /// </summary>
        public ClsFormProcess2 getFormProcess()
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }

            return pClsFormProcess;
        }

        /// <summary>
        /// Hooked to the form's Load event in InitializeComponent. The combo columns are refilled
        /// from the hidden lists before the final load, so every title written into dtData is one
        /// of their items.
        /// </summary>
        private void FrmParameterFile_Load(object sender, EventArgs e)
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            // Moving the selection from -1 to 0 raises SelectedIndexChanged, so
            // cmbFileType_SelectedIndexChanged already runs here, before the column items below
            // are refilled; the call at the end loads the rows a second time.
            cmbFormatType.SelectedIndex = 0;
            // The tab control holds only tabPage4, so index 0 selects it and the tab checks in the
            // button handlers pass.
            tabControl1.SelectedIndex = 0;
            // The grid combo columns get exactly the strings of the hidden lists, because the
            // handlers store and compare those strings; a cell value missing from a combo column's
            // Items makes the grid raise DataError.
            cFirstPrice.Items.Clear();
            for (int i = 0; i < cmbPriceList.Items.Count; i++)
            {
                // Items are copied as strings, the same type as the titles the load and click
                // handlers write into dtData.
                cFirstPrice.Items.Add(cmbPriceList.Items[i].ToString());
            }
            cSecondPrice.Items.Clear();
            for (int i = 0; i < cmbPriceList.Items.Count; i++)
            {
                cSecondPrice.Items.Add(cmbPriceList.Items[i].ToString());
            }
            ccomrade.Items.Clear();
            for (int i = 0; i < cmbComradeList.Items.Count; i++)
            {
                ccomrade.Items.Add(cmbComradeList.Items[i].ToString());
            }
            // Loads the fields for the first format type once the columns are filled.
            button1_Click(null, null);
        }

        /// <summary>
        /// Save handler for button4. It does nothing unless a format type is selected and a table
        /// is loaded. It then writes each changed row's display name and format code through
        /// objFileFormatControl.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabPage4)
            {
                //快速格式
                if (cmbFormatType.SelectedIndex < 0)
                {
                    return;
                }
                if (dtData == null)
                {
                    return;
                }
                txtbOPName.Text = txtbOPName.Text.Trim();
                // The name is trimmed first, so an all-blank name counts as empty and blocks the
                // save.
                if (txtbOPName.Text.Length == 0)
                {
                    ClsFormInfo.ShowWarning(this, BRATENO.Properties.CommResource.rsEmptyData);
                    txtbOPName.Focus();
                    return;
                }
                string str;
                string formatCode;
                int index = 0;
                // GetChanges returns a copy holding only added, modified or deleted rows, so
                // values written in the loop go to that copy and to updateFileFormatShowTitle, not
                // back into dtData. When nothing has changed, no rows are sent but the success
                // message still shows.
                DataTable changes = dtData.GetChanges();
                // dtData itself is never accepted here, so its rows stay changed and pressing save
                // again sends them once more.
                if (changes != null)
                {
                    try
                    {
                        // The wait cursor is reset in finally, so an exception during the loop
                        // cannot leave it set.
                        Cursor.Current = Cursors.WaitCursor;

                        // Each changed row becomes a format code: showStock flag, partner index,
                        // useprices flag, first price index, second price index, checkBill flag,
                        // then "00". For example Y, partner index 2, N, first price 1, second
                        // price 0, Y gives "Y2N10Y00". Each index takes one digit only while its
                        // list has at most ten items.
                        foreach (DataRow r in changes.Rows)
                        {
                            // Every saved row gets the one display name from the text box, so all
                            // rows of a file type share it.
                            r["cdisplayName"] = txtbOPName.Text;
                            // formatCode starts empty for each row, and every part below is
                            // appended in a fixed order. The result is eight characters when each
                            // index is one digit.
                            formatCode = string.Empty;
                            str = r["showStock"].ToString();
                            // A DBNull value prints as an empty string, so an unset flag is saved
                            // as N.
                            if (str.Length == 0)
                            {
                                str = "N";
                            }
                            formatCode = formatCode + str;

                            str = r["comradetitle"].ToString();
                            // IndexOf compares the row's title with the list items by value, so
                            // only an exact match of the text counts.
                            index = cmbComradeList.Items.IndexOf(str);
                            // A title missing from the list is saved as index 0, the first item.
                            if (index < 0)
                            {
                                index = 0;
                            }
                            str = index.ToString();
                            formatCode = formatCode + str;

                            str = r["useprices"].ToString();
                            if (str.Length == 0)
                            {
                                str = "N";
                            }
                            formatCode = formatCode + str;

                            str = r["FirstPricetitle"].ToString();
                            index = cmbPriceList.Items.IndexOf(str);
                            if (index < 0)
                            {
                                index = 0;
                            }
                            str = index.ToString();
                            formatCode = formatCode + str;

                            str = r["SecondPricetitle"].ToString();
                            index = cmbPriceList.Items.IndexOf(str);
                            if (index < 0)
                            {
                                index = 0;
                            }
                            str = index.ToString();
                            formatCode = formatCode + str;

                            str = r["checkBill"].ToString();
                            if (str.Length == 0)
                            {
                                str = "N";
                            }
                            formatCode = formatCode + str;
                            //此处补0，是为了兼容以前版本的prc_exportFile
                            formatCode = formatCode + "00";
                            // The code is written into the copied row before that row is handed to
                            // updateFileFormatShowTitle, so the grid's own cFormatStr cell keeps
                            // its old value.
                            r["cFormatStr"] = formatCode;//保存快速格式
                            objFileFormatControl.updateFileFormatShowTitle(r);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The first failing row stops the loop and skips the success message; rows
                        // before it have already been passed to updateFileFormatShowTitle.
                        ClsFormInfo.ShowSaveFail(this, ex);
                        return;
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                    }
                }

                // Reached when the loop finished without an exception, or when GetChanges found
                // nothing.
                ClsFormInfo.ShowEditSuccess(this);
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Reload button, also called by the Load handler with null arguments. It acts only while
        /// tabPage4 is selected and discards unsaved grid edits.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabPage4)
            {
                //快速格式
                cmbFileType_SelectedIndexChanged(null, null);
            }
        }

        private void ckbisDeleteExport_CheckedChanged(object sender, EventArgs e)
        {
            // Confirming a delete only makes sense when exported files are deleted, so the confirm
            // box follows that box and is disabled with it.
            ckbisConfirminDelete.Checked = ckbisDeleteExport.Checked;
            ckbisConfirminDelete.Enabled = ckbisDeleteExport.Checked;
        }
        /// <summary>
        /// Hooked to cmbFormatType.SelectedIndexChanged and also called by button1_Click. It
        /// rebinds the grid to a freshly read table and rebuilds the title columns from the stored
        /// indexes.
        /// </summary>
        private void cmbFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloading replaces dtData, so any unsaved edits are dropped.
            dgFields.DataSource = null;
            txtbOPName.Text = string.Empty;
            // With no selection the grid stays unbound and the name box empty, while dtData keeps
            // the previous table; the save checks the selection first.
            if (cmbFormatType.SelectedIndex < 0)
            {
                return;
            }
            // cmbFileTypeParams runs parallel to cmbFormatType, so the same index picks the file
            // type code; both hold six items.
            string strcFileType = cmbFileTypeParams.Items[cmbFormatType.SelectedIndex].ToString();
            // A null result leaves the grid unbound and dtData null, which makes the save return
            // without doing anything.
            dtData = objFileFormatControl.getFileFormatShowTitle("SHOWTITLE", strcFileType);
            if (dtData != null)
            {
                // Without this the grid would add a column for every table column; with it only
                // the designer columns show, matched by DataPropertyName.
                dgFields.AutoGenerateColumns = false;
                dgFields.DataSource = dtData.DefaultView;
                if (dtData.Rows.Count > 0)
                {
                    int iValue = 0;
                    string strValue=string.Empty;
                    foreach (DataRow r in dtData.Rows)
                    {
                        // showcomrade holds a list position as text. For example "2" with the
                        // three comrade items gives the third title, and "7" gives the first.
                        strValue = r["showcomrade"].ToString();
                        try
                        {
                            // A stored value that will not parse falls back to index 0.
                            iValue = int.Parse(strValue);
                        }
                        catch
                        {
                            iValue = 0;
                        }
                        // An index past the end of the list falls back to the first item.
                        if (iValue < cmbComradeList.Items.Count)
                        {
                            strValue = cmbComradeList.Items[iValue].ToString();
                        }
                        else
                        {
                            strValue = cmbComradeList.Items[0].ToString();
                        }
                        r["comradetitle"] = strValue;

                        // FirstPrice and SecondPrice are decoded the same way against the six
                        // price items: "3" gives the fourth title, while "9" or a non-number gives
                        // the first.
                        strValue = r["FirstPrice"].ToString();
                        try
                        {
                            iValue = int.Parse(strValue);
                        }
                        catch
                        {
                            iValue = 0;
                        }
                        if (iValue < cmbPriceList.Items.Count)
                        {
                            strValue = cmbPriceList.Items[iValue].ToString();
                        }
                        else
                        {
                            strValue = cmbPriceList.Items[0].ToString();
                        }
                        r["FirstPricetitle"] = strValue;

                        strValue = r["SecondPrice"].ToString();
                        try
                        {
                            iValue = int.Parse(strValue);
                        }
                        catch
                        {
                            iValue = 0;
                        }
                        if (iValue < cmbPriceList.Items.Count)
                        {
                            strValue = cmbPriceList.Items[iValue].ToString();
                        }
                        else
                        {
                            strValue = cmbPriceList.Items[0].ToString();
                        }
                        r["SecondPricetitle"] = strValue;
                    }
                    // The display name is read from the first row only, matching the save, which
                    // gives every changed row the same name.
                    txtbOPName.Text = dtData.Rows[0]["cdisplayName"].ToString();
                }
            }
        }

        /// <summary>
        /// CellClick is hooked to this handler as well as CellDoubleClick, so a single click
        /// already changes the value. It edits dtData, not the cell, and then rebinds the grid so
        /// the new value shows. Clicks on headers (row -1) and on columns outside the cases change
        /// nothing.
        /// </summary>
        private void dgFields_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            string str = string.Empty;
            string columnName = string.Empty;
            int index = 0;
            // These case numbers are positions in the Columns.AddRange list in
            // InitializeComponent; reordering the columns needs matching changes here.
            switch (e.ColumnIndex)
            {
                case 2:         //cshowStock
                case 4:         //cuseprices
                case 7:         //ccheckBill
                    if (e.ColumnIndex == 2)
                    {
                        columnName = "showStock";
                    }
                    else if (e.ColumnIndex == 4)
                    {
                        columnName = "useprices";
                    }
                    else
                    {
                        columnName = "checkBill";
                    }
                    // The grid row index is used directly as the dtData row index, which holds
                    // while the view is neither sorted nor filtered.
                    str = dtData.Rows[e.RowIndex][columnName].ToString();
                    // Anything other than "Y", including an empty value, becomes "Y".
                    if (str.Equals("Y"))
                    {
                        str = "N";
                    }
                    else
                    {
                        str = "Y";
                    }
                    dtData.Rows[e.RowIndex][columnName] = str;
                    // Re-assigning DataSource makes the grid pick up the value just written to the
                    // row.
                    dgFields.DataSource = dtData.DefaultView;
                    break;
                case 3:         //ccomrade
                    columnName = "comradetitle";
                    str = dtData.Rows[e.RowIndex][columnName].ToString();
                    index = cmbComradeList.Items.IndexOf(str);
                    // A title not in the list gives IndexOf -1, so the step lands on item 0; after
                    // the last item it wraps to 0.
                    index++;
                    // With three comrade items, a row on the last title (index 2) steps to 3,
                    // which is past the end, so it goes back to item 0.
                    if (index > cmbComradeList.Items.Count - 1)
                    {
                        index = 0;
                    }
                    str = cmbComradeList.Items[index].ToString();
                    dtData.Rows[e.RowIndex][columnName] = str;
                    dgFields.DataSource = dtData.DefaultView;
                    break;
                case 5:         //cFirstPrice   //cFirstPricetitle
                case 6:         //cSecondPrice   //cSecondPricetitle
                    if (e.ColumnIndex == 5)
                    {
                        columnName = "FirstPricetitle";
                    }
                    else
                    {
                        columnName = "SecondPricetitle";
                    }
                    str = dtData.Rows[e.RowIndex][columnName].ToString();
                    index = cmbPriceList.Items.IndexOf(str);
                    // With six price items, a title at index 5 steps to 6 and wraps to 0; a title
                    // not in the list steps from -1 to 0.
                    index++;
                    if (index > cmbPriceList.Items.Count - 1)
                    {
                        index = 0;
                    }
                    str = cmbPriceList.Items[index].ToString();
                    dtData.Rows[e.RowIndex][columnName] = str;
                    dgFields.DataSource = dtData.DefaultView;
                    break;
            }
        }

        private void dgFields_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {

        }

        /// <summary>
        /// components holds imageList1, the one part created with the container; child controls are
        /// disposed by the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires every control, taking text, sizes and positions from the form's
        /// resources. The order of Columns.AddRange fixes the column indexes that
        /// dgFields_CellDoubleClick switches on. The items given here to ccomrade, cFirstPrice and
        /// cSecondPrice are replaced in the Load handler by those of cmbComradeList and
        /// cmbPriceList.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmSubDataTypeSetup));
            panel1 = new Panel();
            button1 = new Button();
            button4 = new Button();
            button3 = new Button();
            imageList1 = new ImageList(components);
            folderBrowserDialog1 = new FolderBrowserDialog();
            tabPage4 = new TabPage();
            panel2 = new Panel();
            dgFields = new DataGridView();
            groupBox2 = new GroupBox();
            cmbComradeList = new ComboBox();
            cmbPriceList = new ComboBox();
            groupBox5 = new GroupBox();
            txtbOPName = new TextBox();
            ckbisConfirminDelete = new CheckBox();
            gpbExportType = new GroupBox();
            rdnCount = new RadioButton();
            rdnAll = new RadioButton();
            ckbisDeleteExport = new CheckBox();
            label6 = new Label();
            cmbFileTypeParams = new ComboBox();
            label2 = new Label();
            cmbFormatType = new ComboBox();
            tabControl1 = new TabControl();
            ctitle = new DataGridViewTextBoxColumn();
            nimportIndex = new DataGridViewTextBoxColumn();
            cshowStock = new DataGridViewComboBoxColumn();
            ccomrade = new DataGridViewComboBoxColumn();
            cuseprices = new DataGridViewComboBoxColumn();
            cFirstPrice = new DataGridViewComboBoxColumn();
            cSecondPrice = new DataGridViewComboBoxColumn();
            ccheckBill = new DataGridViewComboBoxColumn();
            cFormatStr = new DataGridViewTextBoxColumn();
            nimportLen = new DataGridViewTextBoxColumn();
            cdisplayName = new DataGridViewTextBoxColumn();
            nexportIndex = new DataGridViewTextBoxColumn();
            cfieldName = new DataGridViewTextBoxColumn();
            bexportFlag = new DataGridViewComboBoxColumn();
            bimportFlag = new DataGridViewComboBoxColumn();
            nexportLen = new DataGridViewTextBoxColumn();
            cCustField = new DataGridViewTextBoxColumn();
            nseqno = new DataGridViewTextBoxColumn();
            ctype = new DataGridViewTextBoxColumn();
            bdisplayFlag = new DataGridViewTextBoxColumn();
            bDataFlag = new DataGridViewTextBoxColumn();
            bisNumber = new DataGridViewTextBoxColumn();
            panel1.SuspendLayout();
            tabPage4.SuspendLayout();
            panel2.SuspendLayout();
            ((ISupportInitialize)dgFields).BeginInit();
            groupBox2.SuspendLayout();
            groupBox5.SuspendLayout();
            gpbExportType.SuspendLayout();
            tabControl1.SuspendLayout();
            this.SuspendLayout();
            //
            // panel1
            //
            panel1.Controls.Add(button1);
            panel1.Controls.Add(button4);
            panel1.Controls.Add(button3);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            //
            // button1
            //
            resources.ApplyResources(button1, "button1");
            button1.Name = "button1";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            //
            // button4
            //
            resources.ApplyResources(button4, "button4");
            button4.Name = "button4";
            button4.UseVisualStyleBackColor = true;
            button4.Click += new EventHandler(button4_Click);
            //
            // button3
            //
            button3.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(button3, "button3");
            button3.Name = "button3";
            button3.UseVisualStyleBackColor = true;
            button3.Click += new EventHandler(button3_Click);
            //
            // imageList1
            //
            imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "eeeeee3.bmp");
            imageList1.Images.SetKeyName(1, "eeeeee6.bmp");
            imageList1.Images.SetKeyName(2, "eeeeee5.bmp");
            imageList1.Images.SetKeyName(3, "eeeeee.bmp");
            imageList1.Images.SetKeyName(4, "eeeeee4.bmp");
            //
            // tabPage4
            //
            tabPage4.Controls.Add(panel2);
            tabPage4.Controls.Add(groupBox2);
            resources.ApplyResources(tabPage4, "tabPage4");
            tabPage4.Name = "tabPage4";
            tabPage4.UseVisualStyleBackColor = true;
            //
            // panel2
            //
            panel2.Controls.Add(dgFields);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            //
            // dgFields
            //
            dgFields.AllowUserToAddRows = false;
            dgFields.AllowUserToDeleteRows = false;
            dgFields.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgFields.Columns.AddRange(new DataGridViewColumn[] {
                ctitle,
                nimportIndex,
                cshowStock,
                ccomrade,
                cuseprices,
                cFirstPrice,
                cSecondPrice,
                ccheckBill,
                cFormatStr,
                nimportLen,
                cdisplayName,
                nexportIndex,
                cfieldName,
                bexportFlag,
                bimportFlag,
                nexportLen,
                cCustField,
                nseqno,
                ctype,
                bdisplayFlag,
                bDataFlag,
                bisNumber});
            resources.ApplyResources(dgFields, "dgFields");
            dgFields.Name = "dgFields";
            dgFields.RowTemplate.Height = 23;
            dgFields.CellDoubleClick += new DataGridViewCellEventHandler(dgFields_CellDoubleClick);
            dgFields.CellFormatting += new DataGridViewCellFormattingEventHandler(dgFields_CellFormatting);
            dgFields.CellClick += new DataGridViewCellEventHandler(dgFields_CellDoubleClick);
            //
            // groupBox2
            //
            groupBox2.Controls.Add(cmbComradeList);
            groupBox2.Controls.Add(cmbPriceList);
            groupBox2.Controls.Add(groupBox5);
            groupBox2.Controls.Add(cmbFileTypeParams);
            groupBox2.Controls.Add(label2);
            groupBox2.Controls.Add(cmbFormatType);
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            //
            // cmbComradeList
            //
            cmbComradeList.AutoCompleteCustomSource.AddRange(new string[] {
                resources.GetString("cmbComradeList.AutoCompleteCustomSource"),
                resources.GetString("cmbComradeList.AutoCompleteCustomSource1")});
            cmbComradeList.FormattingEnabled = true;
            cmbComradeList.Items.AddRange(new object[] {
                resources.GetString("cmbComradeList.Items"),
                resources.GetString("cmbComradeList.Items1"),
                resources.GetString("cmbComradeList.Items2")});
            resources.ApplyResources(cmbComradeList, "cmbComradeList");
            cmbComradeList.Name = "cmbComradeList";
            //
            // cmbPriceList
            //
            cmbPriceList.AutoCompleteCustomSource.AddRange(new string[] {
                resources.GetString("cmbPriceList.AutoCompleteCustomSource"),
                resources.GetString("cmbPriceList.AutoCompleteCustomSource1")});
            cmbPriceList.FormattingEnabled = true;
            cmbPriceList.Items.AddRange(new object[] {
                resources.GetString("cmbPriceList.Items"),
                resources.GetString("cmbPriceList.Items1"),
                resources.GetString("cmbPriceList.Items2"),
                resources.GetString("cmbPriceList.Items3"),
                resources.GetString("cmbPriceList.Items4"),
                resources.GetString("cmbPriceList.Items5")});
            resources.ApplyResources(cmbPriceList, "cmbPriceList");
            cmbPriceList.Name = "cmbPriceList";
            //
            // groupBox5
            //
            groupBox5.Controls.Add(txtbOPName);
            groupBox5.Controls.Add(ckbisConfirminDelete);
            groupBox5.Controls.Add(gpbExportType);
            groupBox5.Controls.Add(ckbisDeleteExport);
            groupBox5.Controls.Add(label6);
            resources.ApplyResources(groupBox5, "groupBox5");
            groupBox5.Name = "groupBox5";
            groupBox5.TabStop = false;
            //
            // txtbOPName
            //
            resources.ApplyResources(txtbOPName, "txtbOPName");
            txtbOPName.Name = "txtbOPName";
            //
            // ckbisConfirminDelete
            //
            resources.ApplyResources(ckbisConfirminDelete, "ckbisConfirminDelete");
            ckbisConfirminDelete.Name = "ckbisConfirminDelete";
            ckbisConfirminDelete.TabStop = false;
            ckbisConfirminDelete.UseVisualStyleBackColor = true;
            //
            // gpbExportType
            //
            gpbExportType.Controls.Add(rdnCount);
            gpbExportType.Controls.Add(rdnAll);
            resources.ApplyResources(gpbExportType, "gpbExportType");
            gpbExportType.Name = "gpbExportType";
            gpbExportType.TabStop = false;
            //
            // rdnCount
            //
            resources.ApplyResources(rdnCount, "rdnCount");
            rdnCount.Name = "rdnCount";
            rdnCount.UseVisualStyleBackColor = true;
            //
            // rdnAll
            //
            resources.ApplyResources(rdnAll, "rdnAll");
            rdnAll.Checked = true;
            rdnAll.Name = "rdnAll";
            rdnAll.TabStop = true;
            rdnAll.UseVisualStyleBackColor = true;
            //
            // ckbisDeleteExport
            //
            resources.ApplyResources(ckbisDeleteExport, "ckbisDeleteExport");
            ckbisDeleteExport.Name = "ckbisDeleteExport";
            ckbisDeleteExport.TabStop = false;
            ckbisDeleteExport.UseVisualStyleBackColor = true;
            ckbisDeleteExport.CheckedChanged += new EventHandler(ckbisDeleteExport_CheckedChanged);
            //
            // label6
            //
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            //
            // cmbFileTypeParams
            //
            cmbFileTypeParams.AutoCompleteCustomSource.AddRange(new string[] {
                resources.GetString("cmbFileTypeParams.AutoCompleteCustomSource"),
                resources.GetString("cmbFileTypeParams.AutoCompleteCustomSource1")});
            cmbFileTypeParams.FormattingEnabled = true;
            cmbFileTypeParams.Items.AddRange(new object[] {
                resources.GetString("cmbFileTypeParams.Items"),
                resources.GetString("cmbFileTypeParams.Items1"),
                resources.GetString("cmbFileTypeParams.Items2"),
                resources.GetString("cmbFileTypeParams.Items3"),
                resources.GetString("cmbFileTypeParams.Items4"),
                resources.GetString("cmbFileTypeParams.Items5")});
            resources.ApplyResources(cmbFileTypeParams, "cmbFileTypeParams");
            cmbFileTypeParams.Name = "cmbFileTypeParams";
            //
            // label2
            //
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            //
            // cmbFormatType
            //
            cmbFormatType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbFormatType.FormattingEnabled = true;
            cmbFormatType.Items.AddRange(new object[] {
                resources.GetString("cmbFormatType.Items"),
                resources.GetString("cmbFormatType.Items1"),
                resources.GetString("cmbFormatType.Items2"),
                resources.GetString("cmbFormatType.Items3"),
                resources.GetString("cmbFormatType.Items4"),
                resources.GetString("cmbFormatType.Items5")});
            resources.ApplyResources(cmbFormatType, "cmbFormatType");
            cmbFormatType.Name = "cmbFormatType";
            cmbFormatType.SelectedIndexChanged += new EventHandler(cmbFileType_SelectedIndexChanged);
            //
            // tabControl1
            //
            tabControl1.Controls.Add(tabPage4);
            resources.ApplyResources(tabControl1, "tabControl1");
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            //
            // ctitle
            //
            ctitle.DataPropertyName = "ctitle";
            resources.ApplyResources(ctitle, "ctitle");
            ctitle.MaxInputLength = 16;
            ctitle.Name = "ctitle";
            ctitle.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // nimportIndex
            //
            nimportIndex.DataPropertyName = "nimportIndex";
            resources.ApplyResources(nimportIndex, "nimportIndex");
            nimportIndex.MaxInputLength = 2;
            nimportIndex.Name = "nimportIndex";
            nimportIndex.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // cshowStock
            //
            cshowStock.DataPropertyName = "showStock";
            resources.ApplyResources(cshowStock, "cshowStock");
            cshowStock.Items.AddRange(new object[] {
                "Y",
                "N"});
            cshowStock.Name = "cshowStock";
            //
            // ccomrade
            //
            ccomrade.DataPropertyName = "comradetitle";
            resources.ApplyResources(ccomrade, "ccomrade");
            ccomrade.Items.AddRange(new object[] {
                "无",
                "供应商",
                "客户"});
            ccomrade.Name = "ccomrade";
            //
            // cuseprices
            //
            cuseprices.DataPropertyName = "useprices";
            resources.ApplyResources(cuseprices, "cuseprices");
            cuseprices.Items.AddRange(new object[] {
                "Y",
                "N"});
            cuseprices.Name = "cuseprices";
            //
            // cFirstPrice
            //
            cFirstPrice.DataPropertyName = "FirstPricetitle";
            cFirstPrice.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(cFirstPrice, "cFirstPrice");
            cFirstPrice.Items.AddRange(new object[] {
                "无",
                "进价",
                "售价",
                "优惠价",
                "配送价",
                "批发价"});
            cFirstPrice.Name = "cFirstPrice";
            //
            // cSecondPrice
            //
            cSecondPrice.DataPropertyName = "SecondPricetitle";
            cSecondPrice.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(cSecondPrice, "cSecondPrice");
            cSecondPrice.Items.AddRange(new object[] {
                "无",
                "进价",
                "售价",
                "优惠价",
                "配送价",
                "批发价"});
            cSecondPrice.Name = "cSecondPrice";
            //
            // ccheckBill
            //
            ccheckBill.DataPropertyName = "checkBill";
            resources.ApplyResources(ccheckBill, "ccheckBill");
            ccheckBill.Items.AddRange(new object[] {
                "Y",
                "N"});
            ccheckBill.Name = "ccheckBill";
            //
            // cFormatStr
            //
            cFormatStr.DataPropertyName = "cFormatStr";
            resources.ApplyResources(cFormatStr, "cFormatStr");
            cFormatStr.Name = "cFormatStr";
            cFormatStr.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // nimportLen
            //
            nimportLen.DataPropertyName = "nimportLen";
            resources.ApplyResources(nimportLen, "nimportLen");
            nimportLen.Name = "nimportLen";
            nimportLen.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // cdisplayName
            //
            cdisplayName.DataPropertyName = "cdisplayName";
            resources.ApplyResources(cdisplayName, "cdisplayName");
            cdisplayName.Name = "cdisplayName";
            cdisplayName.ReadOnly = true;
            cdisplayName.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // nexportIndex
            //
            nexportIndex.DataPropertyName = "nexportIndex";
            resources.ApplyResources(nexportIndex, "nexportIndex");
            nexportIndex.Name = "nexportIndex";
            nexportIndex.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // cfieldName
            //
            cfieldName.DataPropertyName = "cfieldName";
            resources.ApplyResources(cfieldName, "cfieldName");
            cfieldName.Name = "cfieldName";
            cfieldName.ReadOnly = true;
            cfieldName.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // bexportFlag
            //
            bexportFlag.DataPropertyName = "bexportFlag";
            resources.ApplyResources(bexportFlag, "bexportFlag");
            bexportFlag.Items.AddRange(new object[] {
                "Y",
                "N"});
            bexportFlag.Name = "bexportFlag";
            //
            // bimportFlag
            //
            bimportFlag.DataPropertyName = "bimportFlag";
            resources.ApplyResources(bimportFlag, "bimportFlag");
            bimportFlag.Items.AddRange(new object[] {
                "Y",
                "N"});
            bimportFlag.Name = "bimportFlag";
            //
            // nexportLen
            //
            nexportLen.DataPropertyName = "nexportLen";
            resources.ApplyResources(nexportLen, "nexportLen");
            nexportLen.MaxInputLength = 2;
            nexportLen.Name = "nexportLen";
            nexportLen.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // cCustField
            //
            cCustField.DataPropertyName = "cCustField";
            resources.ApplyResources(cCustField, "cCustField");
            cCustField.MaxInputLength = 60;
            cCustField.Name = "cCustField";
            cCustField.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // nseqno
            //
            nseqno.DataPropertyName = "nseqno";
            resources.ApplyResources(nseqno, "nseqno");
            nseqno.Name = "nseqno";
            nseqno.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // ctype
            //
            ctype.DataPropertyName = "ctype";
            resources.ApplyResources(ctype, "ctype");
            ctype.Name = "ctype";
            ctype.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // bdisplayFlag
            //
            bdisplayFlag.DataPropertyName = "bdisplayFlag";
            resources.ApplyResources(bdisplayFlag, "bdisplayFlag");
            bdisplayFlag.Name = "bdisplayFlag";
            bdisplayFlag.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // bDataFlag
            //
            bDataFlag.DataPropertyName = "bDataFlag";
            resources.ApplyResources(bDataFlag, "bDataFlag");
            bDataFlag.Name = "bDataFlag";
            bDataFlag.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // bisNumber
            //
            bisNumber.DataPropertyName = "bisNumber";
            resources.ApplyResources(bisNumber, "bisNumber");
            bisNumber.Name = "bisNumber";
            bisNumber.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // FrmSubDataTypeSetup
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(tabControl1);
            this.Controls.Add(panel1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FrmSubDataTypeSetup";
            this.Load += new EventHandler(FrmParameterFile_Load);
            panel1.ResumeLayout(false);
            tabPage4.ResumeLayout(false);
            panel2.ResumeLayout(false);
            ((ISupportInitialize)dgFields).EndInit();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            gpbExportType.ResumeLayout(false);
            gpbExportType.PerformLayout();
            tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
