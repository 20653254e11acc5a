/*
 * Hosts the main form: a condition panel, a details list view and a status bar, all backed by the
 * shared _classes collection, which holds both the loaded records and the current search
 * conditions. Search checks each input, copies the values into _classes, then calls
 * UpdateClassList (which asks _classes.SearchElements for matches) and UpdatePanel. Loading a
 * tab-separated Shift-JIS file, fetching through GetterDialog and clearing all reset the
 * conditions with InitCondition, then refresh the controls in the order UpdateCondition,
 * UpdateClassList, UpdatePanel. Saving writes the records that match the stored conditions back
 * out in the same layout the loader reads.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;
using System.Text;

namespace ZenvaTra
{
	public class MainWindow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem _menuItemFile;
		private System.Windows.Forms.MenuItem _menuItemFileExit;
		private System.Windows.Forms.MenuItem _menuItemFileSave;
		private System.Windows.Forms.MenuItem _menuItemEdit;
		private System.Windows.Forms.MenuItem _menuItemEditClear;
		private System.Windows.Forms.MenuItem _menuItemEditGet;
		private System.Windows.Forms.GroupBox _groupBoxCondition;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ListView _listViewList;
		private System.Windows.Forms.MenuItem _menuItemFileSep1;
		private System.Windows.Forms.ComboBox _comboBoxRateCondition;
		private System.Windows.Forms.CheckBox _checkBoxSp;
		private System.Windows.Forms.TextBox _textBoxPlace;
		private System.Windows.Forms.CheckBox _checkBoxDp;
		private System.Windows.Forms.TextBox _textBoxDjName;
		private System.Windows.Forms.CheckBox _checkBoxRegexDjName;
		private System.Windows.Forms.TextBox _textBoxRate;
		private System.Windows.Forms.TextBox _textBoxDateFrom;
		private System.Windows.Forms.ComboBox _comboBoxClass;
		private System.Windows.Forms.ComboBox _comboBoxClassCondition;
		private System.Windows.Forms.ComboBox _comboBoxArea;
		private System.Windows.Forms.TextBox _textBoxComment;
		private System.Windows.Forms.CheckBox _checkBoxRegexPlace;
		private System.Windows.Forms.CheckBox _checkBoxRegexComment;
		private System.Windows.Forms.Button _buttonSearch;
		private System.Windows.Forms.TextBox _textBoxDateTo;
		private System.Windows.Forms.StatusBar _statusBar;
		private System.Windows.Forms.StatusBarPanel _panelCount;
		private System.Windows.Forms.StatusBarPanel _panelCondition;
		private System.Windows.Forms.Button _buttonInitCondition;
		private System.Windows.Forms.MenuItem _menuItemStatistics;
		private System.Windows.Forms.MenuItem _menuItemComingSoon;
		private System.Windows.Forms.MenuItem _menuItemFileOpen;
		private System.Windows.Forms.OpenFileDialog _openDlg;
		private System.Windows.Forms.SaveFileDialog _saveDlg;
		private System.Windows.Forms.ColumnHeader _columnDjName;
		private System.Windows.Forms.ColumnHeader _columnPlayStyle;
		private System.Windows.Forms.ColumnHeader _columnClassName;
		private System.Windows.Forms.ColumnHeader _columnRate;
		private System.Windows.Forms.ColumnHeader _columnDate;
		private System.Windows.Forms.ColumnHeader _columnArea;
		private System.Windows.Forms.ColumnHeader _columnPlace;
		private System.Windows.Forms.ColumnHeader _columnComment;
		private System.Windows.Forms.ColumnHeader _columnPlaceArea;
		private System.Windows.Forms.ComboBox _comboBoxPlaceArea;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.ComboBox _comboBoxAreaCondition;
		private System.Windows.Forms.ComboBox _comboBoxPlaceAreaCondition;
		private System.ComponentModel.Container components = null;


		/// <summary>
		/// Single holder of both the record set and the active search conditions. The open handler
		/// replaces it with a new instance; every other handler changes it in place, and
		/// GetterDialog is handed this same reference.
		/// </summary>
		private ClassElementCollection _classes = new ClassElementCollection();

		/// <summary>
		/// The designer controls must exist before InitializeComponentOresama fills the condition
		/// combo boxes, and those items must exist before the reset runs, because UpdateCondition
		/// selects them by their text. Calling the reset handler with null arguments reuses its
		/// logic to put the default conditions into the controls and the status bar.
		/// </summary>
		public MainWindow()
		{
			InitializeComponent();
			InitializeComponentOresama();

			_buttonInitCondition_Click(null,null);
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null) components.Dispose();
			base.Dispose(disposing );
		}
		/// <summary>
		/// The column order set here is the order in which UpdateClassList adds sub-items. The
		/// class combo's item order is the numeric scale that the search handler and
		/// UpdateCondition pass to and read from IIDXClass.
		/// </summary>
		private void InitializeComponent()
		{
			this._listViewList = new System.Windows.Forms.ListView();
			this._columnDjName = new System.Windows.Forms.ColumnHeader();
			this._columnPlayStyle = new System.Windows.Forms.ColumnHeader();
			this._columnClassName = new System.Windows.Forms.ColumnHeader();
			this._columnRate = new System.Windows.Forms.ColumnHeader();
			this._columnDate = new System.Windows.Forms.ColumnHeader();
			this._columnArea = new System.Windows.Forms.ColumnHeader();
			this._columnPlaceArea = new System.Windows.Forms.ColumnHeader();
			this._columnPlace = new System.Windows.Forms.ColumnHeader();
			this._columnComment = new System.Windows.Forms.ColumnHeader();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this._menuItemFile = new System.Windows.Forms.MenuItem();
			this._menuItemFileOpen = new System.Windows.Forms.MenuItem();
			this._menuItemFileSave = new System.Windows.Forms.MenuItem();
			this._menuItemFileSep1 = new System.Windows.Forms.MenuItem();
			this._menuItemFileExit = new System.Windows.Forms.MenuItem();
			this._menuItemEdit = new System.Windows.Forms.MenuItem();
			this._menuItemEditGet = new System.Windows.Forms.MenuItem();
			this._menuItemEditClear = new System.Windows.Forms.MenuItem();
			this._menuItemStatistics = new System.Windows.Forms.MenuItem();
			this._menuItemComingSoon = new System.Windows.Forms.MenuItem();
			this._groupBoxCondition = new System.Windows.Forms.GroupBox();
			this._buttonSearch = new System.Windows.Forms.Button();
			this._comboBoxRateCondition = new System.Windows.Forms.ComboBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this._checkBoxSp = new System.Windows.Forms.CheckBox();
			this._textBoxPlace = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this._checkBoxDp = new System.Windows.Forms.CheckBox();
			this._textBoxDjName = new System.Windows.Forms.TextBox();
			this._checkBoxRegexDjName = new System.Windows.Forms.CheckBox();
			this.label8 = new System.Windows.Forms.Label();
			this._textBoxRate = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this._textBoxDateFrom = new System.Windows.Forms.TextBox();
			this._textBoxDateTo = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this._comboBoxClass = new System.Windows.Forms.ComboBox();
			this._comboBoxClassCondition = new System.Windows.Forms.ComboBox();
			this._comboBoxArea = new System.Windows.Forms.ComboBox();
			this._textBoxComment = new System.Windows.Forms.TextBox();
			this._checkBoxRegexPlace = new System.Windows.Forms.CheckBox();
			this._checkBoxRegexComment = new System.Windows.Forms.CheckBox();
			this._buttonInitCondition = new System.Windows.Forms.Button();
			this._statusBar = new System.Windows.Forms.StatusBar();
			this._panelCount = new System.Windows.Forms.StatusBarPanel();
			this._panelCondition = new System.Windows.Forms.StatusBarPanel();
			this._openDlg = new System.Windows.Forms.OpenFileDialog();
			this._saveDlg = new System.Windows.Forms.SaveFileDialog();
			this._comboBoxPlaceArea = new System.Windows.Forms.ComboBox();
			this.label11 = new System.Windows.Forms.Label();
			this._comboBoxAreaCondition = new System.Windows.Forms.ComboBox();
			this._comboBoxPlaceAreaCondition = new System.Windows.Forms.ComboBox();
			this._groupBoxCondition.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._panelCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._panelCondition)).BeginInit();
			this.SuspendLayout();
			// 
			// _listViewList
			// 
			this._listViewList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this._columnDjName,
																							 this._columnPlayStyle,
																							 this._columnClassName,
																							 this._columnRate,
																							 this._columnDate,
																							 this._columnArea,
																							 this._columnPlaceArea,
																							 this._columnPlace,
																							 this._columnComment});
			this._listViewList.FullRowSelect = true;
			this._listViewList.GridLines = true;
			this._listViewList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._listViewList.Location = new System.Drawing.Point(4, 120);
			this._listViewList.MultiSelect = false;
			this._listViewList.Name = "_listViewList";
			this._listViewList.Size = new System.Drawing.Size(888, 304);
			this._listViewList.TabIndex = 21;
			this._listViewList.TabStop = false;
			this._listViewList.View = System.Windows.Forms.View.Details;
			// 
			// _columnDjName
			// 
			this._columnDjName.Text = "DJ Name";
			this._columnDjName.Width = 73;
			// 
			// _columnPlayStyle
			// 
			this._columnPlayStyle.Text = "スタイル";
			this._columnPlayStyle.Width = 51;
			// 
			// _columnClassName
			// 
			this._columnClassName.Text = "段位";
			this._columnClassName.Width = 44;
			// 
			// _columnRate
			// 
			this._columnRate.Text = "達成率";
			this._columnRate.Width = 53;
			// 
			// _columnDate
			// 
			this._columnDate.Text = "取得日";
			this._columnDate.Width = 81;
			// 
			// _columnArea
			// 
			this._columnArea.Text = "所属エリア";
			this._columnArea.Width = 66;
			// 
			// _columnPlaceArea
			// 
			this._columnPlaceArea.Text = "店舗エリア";
			this._columnPlaceArea.Width = 71;
			// 
			// _columnPlace
			// 
			this._columnPlace.Text = "店舗";
			this._columnPlace.Width = 186;
			// 
			// _columnComment
			// 
			this._columnComment.Text = "コメント";
			this._columnComment.Width = 239;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this._menuItemFile,
																					  this._menuItemEdit,
																					  this._menuItemStatistics});
			// 
			// _menuItemFile
			// 
			this._menuItemFile.Index = 0;
			this._menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this._menuItemFileOpen,
																						  this._menuItemFileSave,
																						  this._menuItemFileSep1,
																						  this._menuItemFileExit});
			this._menuItemFile.Text = "ファイル(&F)";
			// 
			// _menuItemFileOpen
			// 
			this._menuItemFileOpen.Index = 0;
			this._menuItemFileOpen.Text = "開く(&O)";
			this._menuItemFileOpen.Click += new System.EventHandler(this._menuItemFileOpen_Click);
			// 
			// _menuItemFileSave
			// 
			this._menuItemFileSave.Index = 1;
			this._menuItemFileSave.Text = "名前を付けて保存(&A)";
			this._menuItemFileSave.Click += new System.EventHandler(this._menuItemFileSave_Click);
			// 
			// _menuItemFileSep1
			// 
			this._menuItemFileSep1.Index = 2;
			this._menuItemFileSep1.Text = "-";
			// 
			// _menuItemFileExit
			// 
			this._menuItemFileExit.Index = 3;
			this._menuItemFileExit.Text = "終了(&X)";
			this._menuItemFileExit.Click += new System.EventHandler(this._menuItemFileExit_Click);
			// 
			// _menuItemEdit
			// 
			this._menuItemEdit.Index = 1;
			this._menuItemEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this._menuItemEditGet,
																						  this._menuItemEditClear});
			this._menuItemEdit.Text = "編集(&E)";
			// 
			// _menuItemEditGet
			// 
			this._menuItemEditGet.Index = 0;
			this._menuItemEditGet.Text = "段位データの取得(&G)";
			this._menuItemEditGet.Click += new System.EventHandler(this._menuItemEditGet_Click);
			// 
			// _menuItemEditClear
			// 
			this._menuItemEditClear.Index = 1;
			this._menuItemEditClear.Text = "段位データのクリア(&C)";
			this._menuItemEditClear.Click += new System.EventHandler(this._menuItemEditClear_Click);
			// 
			// _menuItemStatistics
			// 
			this._menuItemStatistics.Index = 2;
			this._menuItemStatistics.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								 this._menuItemComingSoon});
			this._menuItemStatistics.Text = "統計(&S)";
			// 
			// _menuItemComingSoon
			// 
			this._menuItemComingSoon.Enabled = false;
			this._menuItemComingSoon.Index = 0;
			this._menuItemComingSoon.Text = "残念！ここはまだ開発中だ！";
			// 
			// _groupBoxCondition
			// 
			this._groupBoxCondition.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this._buttonSearch,
																							 this._comboBoxRateCondition,
																							 this.splitter1,
																							 this._checkBoxSp,
																							 this._textBoxPlace,
																							 this.label1,
																							 this.label2,
																							 this.label3,
																							 this.label4,
																							 this.label5,
																							 this.label6,
																							 this.label7,
																							 this._checkBoxDp,
																							 this._textBoxDjName,
																							 this._checkBoxRegexDjName,
																							 this.label8,
																							 this._textBoxRate,
																							 this.label9,
																							 this._textBoxDateFrom,
																							 this._textBoxDateTo,
																							 this.label10,
																							 this._comboBoxClass,
																							 this._comboBoxClassCondition,
																							 this._comboBoxArea,
																							 this._textBoxComment,
																							 this._checkBoxRegexPlace,
																							 this._checkBoxRegexComment,
																							 this._buttonInitCondition,
																							 this._comboBoxPlaceArea,
																							 this.label11,
																							 this._comboBoxAreaCondition,
																							 this._comboBoxPlaceAreaCondition});
			this._groupBoxCondition.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._groupBoxCondition.Location = new System.Drawing.Point(4, 8);
			this._groupBoxCondition.Name = "_groupBoxCondition";
			this._groupBoxCondition.Size = new System.Drawing.Size(888, 104);
			this._groupBoxCondition.TabIndex = 1;
			this._groupBoxCondition.TabStop = false;
			this._groupBoxCondition.Text = "検索条件";
			// 
			// _buttonSearch
			// 
			this._buttonSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._buttonSearch.Location = new System.Drawing.Point(788, 24);
			this._buttonSearch.Name = "_buttonSearch";
			this._buttonSearch.Size = new System.Drawing.Size(80, 24);
			this._buttonSearch.TabIndex = 19;
			this._buttonSearch.Text = "検索";
			this._buttonSearch.Click += new System.EventHandler(this._buttonSearch_Click);
			// 
			// _comboBoxRateCondition
			// 
			this._comboBoxRateCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboBoxRateCondition.Location = new System.Drawing.Point(428, 72);
			this._comboBoxRateCondition.Name = "_comboBoxRateCondition";
			this._comboBoxRateCondition.Size = new System.Drawing.Size(72, 20);
			this._comboBoxRateCondition.TabIndex = 12;
			this._comboBoxRateCondition.SelectedValueChanged += new System.EventHandler(this._comboBoxRateCondition_SelectedValueChanged);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(3, 15);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 86);
			this.splitter1.TabIndex = 3;
			this.splitter1.TabStop = false;
			// 
			// _checkBoxSp
			// 
			this._checkBoxSp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._checkBoxSp.Location = new System.Drawing.Point(364, 24);
			this._checkBoxSp.Name = "_checkBoxSp";
			this._checkBoxSp.Size = new System.Drawing.Size(44, 24);
			this._checkBoxSp.TabIndex = 7;
			this._checkBoxSp.Text = "SP";
			// 
			// _textBoxPlace
			// 
			this._textBoxPlace.Location = new System.Drawing.Point(76, 48);
			this._textBoxPlace.MaxLength = 64;
			this._textBoxPlace.Name = "_textBoxPlace";
			this._textBoxPlace.Size = new System.Drawing.Size(132, 19);
			this._textBoxPlace.TabIndex = 3;
			this._textBoxPlace.Text = "";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(55, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = "DJ Name:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(316, 52);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 15);
			this.label2.TabIndex = 0;
			this.label2.Text = "段位:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(316, 76);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(44, 15);
			this.label3.TabIndex = 0;
			this.label3.Text = "達成率:";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(524, 76);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(44, 15);
			this.label4.TabIndex = 0;
			this.label4.Text = "取得日:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(524, 28);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(58, 15);
			this.label5.TabIndex = 0;
			this.label5.Text = "所属エリア:";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(20, 52);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(32, 15);
			this.label6.TabIndex = 0;
			this.label6.Text = "店舗:";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(20, 76);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(42, 15);
			this.label7.TabIndex = 0;
			this.label7.Text = "コメント:";
			// 
			// _checkBoxDp
			// 
			this._checkBoxDp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._checkBoxDp.Location = new System.Drawing.Point(416, 28);
			this._checkBoxDp.Name = "_checkBoxDp";
			this._checkBoxDp.Size = new System.Drawing.Size(44, 16);
			this._checkBoxDp.TabIndex = 8;
			this._checkBoxDp.Text = "DP";
			// 
			// _textBoxDjName
			// 
			this._textBoxDjName.ImeMode = System.Windows.Forms.ImeMode.Off;
			this._textBoxDjName.Location = new System.Drawing.Point(76, 24);
			this._textBoxDjName.MaxLength = 32;
			this._textBoxDjName.Name = "_textBoxDjName";
			this._textBoxDjName.Size = new System.Drawing.Size(64, 19);
			this._textBoxDjName.TabIndex = 1;
			this._textBoxDjName.Text = "";
			// 
			// _checkBoxRegexDjName
			// 
			this._checkBoxRegexDjName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._checkBoxRegexDjName.Location = new System.Drawing.Point(216, 26);
			this._checkBoxRegexDjName.Name = "_checkBoxRegexDjName";
			this._checkBoxRegexDjName.Size = new System.Drawing.Size(80, 16);
			this._checkBoxRegexDjName.TabIndex = 2;
			this._checkBoxRegexDjName.Text = "正規表現";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(316, 29);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(44, 15);
			this.label8.TabIndex = 0;
			this.label8.Text = "スタイル:";
			// 
			// _textBoxRate
			// 
			this._textBoxRate.ImeMode = System.Windows.Forms.ImeMode.Off;
			this._textBoxRate.Location = new System.Drawing.Point(364, 72);
			this._textBoxRate.MaxLength = 3;
			this._textBoxRate.Name = "_textBoxRate";
			this._textBoxRate.Size = new System.Drawing.Size(40, 19);
			this._textBoxRate.TabIndex = 11;
			this._textBoxRate.Text = "0";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(408, 76);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(11, 15);
			this.label9.TabIndex = 0;
			this.label9.Text = "%";
			// 
			// _textBoxDateFrom
			// 
			this._textBoxDateFrom.ImeMode = System.Windows.Forms.ImeMode.Off;
			this._textBoxDateFrom.Location = new System.Drawing.Point(588, 72);
			this._textBoxDateFrom.MaxLength = 5;
			this._textBoxDateFrom.Name = "_textBoxDateFrom";
			this._textBoxDateFrom.Size = new System.Drawing.Size(40, 19);
			this._textBoxDateFrom.TabIndex = 17;
			this._textBoxDateFrom.Text = "";
			// 
			// _textBoxDateTo
			// 
			this._textBoxDateTo.ImeMode = System.Windows.Forms.ImeMode.Off;
			this._textBoxDateTo.Location = new System.Drawing.Point(652, 72);
			this._textBoxDateTo.MaxLength = 5;
			this._textBoxDateTo.Name = "_textBoxDateTo";
			this._textBoxDateTo.Size = new System.Drawing.Size(40, 19);
			this._textBoxDateTo.TabIndex = 18;
			this._textBoxDateTo.Text = "";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(632, 75);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(17, 15);
			this.label10.TabIndex = 0;
			this.label10.Text = "～";
			// 
			// _comboBoxClass
			// 
			this._comboBoxClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboBoxClass.Items.AddRange(new object[] {
																"七級",
																"六級",
																"五級",
																"四級",
																"三級",
																"二級",
																"一級",
																"初段",
																"二段",
																"三段",
																"四段",
																"五段",
																"六段",
																"七段",
																"八段",
																"九段",
																"十段",
																"皆伝"});
			this._comboBoxClass.Location = new System.Drawing.Point(364, 48);
			this._comboBoxClass.MaxDropDownItems = 20;
			this._comboBoxClass.Name = "_comboBoxClass";
			this._comboBoxClass.Size = new System.Drawing.Size(56, 20);
			this._comboBoxClass.TabIndex = 9;
			// 
			// _comboBoxClassCondition
			// 
			this._comboBoxClassCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboBoxClassCondition.Location = new System.Drawing.Point(428, 48);
			this._comboBoxClassCondition.Name = "_comboBoxClassCondition";
			this._comboBoxClassCondition.Size = new System.Drawing.Size(72, 20);
			this._comboBoxClassCondition.TabIndex = 10;
			this._comboBoxClassCondition.SelectedIndexChanged += new System.EventHandler(this._comboBoxClassCondition_SelectedIndexChanged);
			// 
			// _comboBoxArea
			// 
			this._comboBoxArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboBoxArea.Items.AddRange(new object[] {
															   "北海道",
															   "青森県",
															   "岩手県",
															   "宮城県",
															   "秋田県",
															   "山形県",
															   "福島県",
															   "茨城県",
															   "栃木県",
															   "群馬県",
															   "埼玉県",
															   "千葉県",
															   "東京都",
															   "神奈川県",
															   "新潟県",
															   "富山県",
															   "石川県",
															   "福井県",
															   "山梨県",
															   "長野県",
															   "岐阜県",
															   "静岡県",
															   "愛知県",
															   "三重県",
															   "滋賀県",
															   "京都府",
															   "大阪府",
															   "兵庫県",
															   "奈良県",
															   "和歌山県",
															   "鳥取県",
															   "島根県",
															   "岡山県",
															   "広島県",
															   "山口県",
															   "徳島県",
															   "香川県",
															   "愛媛県",
															   "高知県",
															   "福岡県",
															   "佐賀県",
															   "長崎県",
															   "熊本県",
															   "大分県",
															   "宮崎県",
															   "鹿児島県",
															   "沖縄県",
															   "香港",
															   "韓国",
															   "台湾",
															   "米国",
															   "欧州",
															   "海外"});
			this._comboBoxArea.Location = new System.Drawing.Point(588, 24);
			this._comboBoxArea.MaxDropDownItems = 20;
			this._comboBoxArea.Name = "_comboBoxArea";
			this._comboBoxArea.Size = new System.Drawing.Size(80, 20);
			this._comboBoxArea.TabIndex = 13;
			// 
			// _textBoxComment
			// 
			this._textBoxComment.Location = new System.Drawing.Point(76, 72);
			this._textBoxComment.MaxLength = 64;
			this._textBoxComment.Name = "_textBoxComment";
			this._textBoxComment.Size = new System.Drawing.Size(132, 19);
			this._textBoxComment.TabIndex = 5;
			this._textBoxComment.Text = "";
			// 
			// _checkBoxRegexPlace
			// 
			this._checkBoxRegexPlace.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._checkBoxRegexPlace.Location = new System.Drawing.Point(216, 49);
			this._checkBoxRegexPlace.Name = "_checkBoxRegexPlace";
			this._checkBoxRegexPlace.Size = new System.Drawing.Size(80, 16);
			this._checkBoxRegexPlace.TabIndex = 4;
			this._checkBoxRegexPlace.Text = "正規表現";
			// 
			// _checkBoxRegexComment
			// 
			this._checkBoxRegexComment.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._checkBoxRegexComment.Location = new System.Drawing.Point(216, 73);
			this._checkBoxRegexComment.Name = "_checkBoxRegexComment";
			this._checkBoxRegexComment.Size = new System.Drawing.Size(80, 16);
			this._checkBoxRegexComment.TabIndex = 6;
			this._checkBoxRegexComment.Text = "正規表現";
			// 
			// _buttonInitCondition
			// 
			this._buttonInitCondition.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._buttonInitCondition.Location = new System.Drawing.Point(788, 56);
			this._buttonInitCondition.Name = "_buttonInitCondition";
			this._buttonInitCondition.Size = new System.Drawing.Size(80, 24);
			this._buttonInitCondition.TabIndex = 20;
			this._buttonInitCondition.Text = "条件初期化";
			this._buttonInitCondition.Click += new System.EventHandler(this._buttonInitCondition_Click);
			// 
			// _statusBar
			// 
			this._statusBar.Location = new System.Drawing.Point(0, 425);
			this._statusBar.Name = "_statusBar";
			this._statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this._panelCount,
																						  this._panelCondition});
			this._statusBar.ShowPanels = true;
			this._statusBar.Size = new System.Drawing.Size(896, 24);
			this._statusBar.TabIndex = 17;
			// 
			// _panelCount
			// 
			this._panelCount.Width = 150;
			// 
			// _panelCondition
			// 
			this._panelCondition.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this._panelCondition.MinWidth = 0;
			this._panelCondition.Width = 730;
			// 
			// _openDlg
			// 
			this._openDlg.DefaultExt = "txt";
			this._openDlg.Filter = "段位データファイル|*.txt|すべてのファイル|*.*";
			this._openDlg.Title = "開く";
			// 
			// _saveDlg
			// 
			this._saveDlg.DefaultExt = "txt";
			this._saveDlg.Filter = "段位データファイル|*.txt|すべてのファイル|*.*";
			this._saveDlg.Title = "名前を付けて保存";
			// 
			// _comboBoxPlaceArea
			// 
			this._comboBoxPlaceArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboBoxPlaceArea.Items.AddRange(new object[] {
																	"北海道",
																	"青森県",
																	"岩手県",
																	"宮城県",
																	"秋田県",
																	"山形県",
																	"福島県",
																	"茨城県",
																	"栃木県",
																	"群馬県",
																	"埼玉県",
																	"千葉県",
																	"東京都",
																	"神奈川県",
																	"新潟県",
																	"富山県",
																	"石川県",
																	"福井県",
																	"山梨県",
																	"長野県",
																	"岐阜県",
																	"静岡県",
																	"愛知県",
																	"三重県",
																	"滋賀県",
																	"京都府",
																	"大阪府",
																	"兵庫県",
																	"奈良県",
																	"和歌山県",
																	"鳥取県",
																	"島根県",
																	"岡山県",
																	"広島県",
																	"山口県",
																	"徳島県",
																	"香川県",
																	"愛媛県",
																	"高知県",
																	"福岡県",
																	"佐賀県",
																	"長崎県",
																	"熊本県",
																	"大分県",
																	"宮崎県",
																	"鹿児島県",
																	"沖縄県",
																	"香港",
																	"韓国",
																	"台湾",
																	"米国",
																	"欧州",
																	"海外"});
			this._comboBoxPlaceArea.Location = new System.Drawing.Point(588, 48);
			this._comboBoxPlaceArea.MaxDropDownItems = 20;
			this._comboBoxPlaceArea.Name = "_comboBoxPlaceArea";
			this._comboBoxPlaceArea.Size = new System.Drawing.Size(80, 20);
			this._comboBoxPlaceArea.TabIndex = 15;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(524, 52);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(58, 15);
			this.label11.TabIndex = 0;
			this.label11.Text = "店舗エリア:";
			// 
			// _comboBoxAreaCondition
			// 
			this._comboBoxAreaCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboBoxAreaCondition.Location = new System.Drawing.Point(676, 24);
			this._comboBoxAreaCondition.Name = "_comboBoxAreaCondition";
			this._comboBoxAreaCondition.Size = new System.Drawing.Size(72, 20);
			this._comboBoxAreaCondition.TabIndex = 14;
			this._comboBoxAreaCondition.SelectedIndexChanged += new System.EventHandler(this._comboBoxAreaCondition_SelectedIndexChanged);
			// 
			// _comboBoxPlaceAreaCondition
			// 
			this._comboBoxPlaceAreaCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboBoxPlaceAreaCondition.Location = new System.Drawing.Point(676, 48);
			this._comboBoxPlaceAreaCondition.Name = "_comboBoxPlaceAreaCondition";
			this._comboBoxPlaceAreaCondition.Size = new System.Drawing.Size(72, 20);
			this._comboBoxPlaceAreaCondition.TabIndex = 16;
			this._comboBoxPlaceAreaCondition.SelectedIndexChanged += new System.EventHandler(this._comboBoxPlaceAreaCondition_SelectedIndexChanged);
			// 
			// MainWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(896, 449);
			this.Controls.Add(this._statusBar);
			this.Controls.Add(this._groupBoxCondition);
			this.Controls.Add(this._listViewList);
			this.Menu = this.mainMenu1;
			this.MinimumSize = new System.Drawing.Size(904, 300);
			this.Name = "MainWindow";
			this.Text = "ZenvaTra - beatmaniaIIDX 段位認定者検索";
			this.SizeChanged += new System.EventHandler(this.MainWindow_SizeChanged);
			this._groupBoxCondition.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._panelCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._panelCondition)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Fills the four condition combo boxes with Condition objects rather than strings, so the
		/// search handler can cast SelectedItem straight back to Condition and UpdateCondition can
		/// find entries through Condition.ToString. NotSpecified goes first in each list because
		/// the enable handlers and the rate check treat index 0 as no condition. Class and rate
		/// also offer Above and Below; the two area combos offer only Equal and NotEqual.
		/// </summary>
		private void InitializeComponentOresama()
		{
			this._comboBoxClassCondition.Items.AddRange(new Object[] { new Condition(Condition.Type.NotSpecified),
																		 new Condition(Condition.Type.Equal),
																		 new Condition(Condition.Type.Above),
																		 new Condition(Condition.Type.Below) });
			this._comboBoxRateCondition.Items.AddRange(new Object[] { new Condition(Condition.Type.NotSpecified),
																	   new Condition(Condition.Type.Equal),
																	   new Condition(Condition.Type.Above),
																	   new Condition(Condition.Type.Below) });
			this._comboBoxAreaCondition.Items.AddRange(new Object[] { new Condition(Condition.Type.NotSpecified),
																	   new Condition(Condition.Type.Equal),
																	   new Condition(Condition.Type.NotEqual) });
			this._comboBoxPlaceAreaCondition.Items.AddRange(new Object[] { new Condition(Condition.Type.NotSpecified),
																		   new Condition(Condition.Type.Equal),
																		   new Condition(Condition.Type.NotEqual) });
		}

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread for COM-based features
		/// such as the common file dialogs.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Visual styles are enabled before any form is created, so controls with
			// FlatStyle.System get the themed look.
			Application.EnableVisualStyles();
			Application.DoEvents();
			Application.Run(new MainWindow());
		}

		/// <summary>
		/// Keeps the condition group and the list 16 pixels narrower than the form, and stretches
		/// the list down to 2 pixels above the status bar, so the list takes whatever height the
		/// form gains.
		/// </summary>
		private void MainWindow_SizeChanged(object sender, System.EventArgs e)
		{
			_groupBoxCondition.Width = Width - 16;
			_listViewList.Width      = Width - 16;
			_listViewList.Height     = _statusBar.Location.Y - 2 - _listViewList.Location.Y;
		}

		/// <summary>
		/// Disables the rate box when index 0 (NotSpecified) is selected. The search handler also
		/// skips parsing the rate at index 0, so the text of a disabled box is never read.
		/// </summary>
		private void _comboBoxRateCondition_SelectedValueChanged(object sender, System.EventArgs e)
		{
			int index = _comboBoxRateCondition.SelectedIndex;
			_textBoxRate.Enabled = (index == 0) ? false : true;
		}

		/// <summary>
		/// Same pattern as the rate handler: index 0 disables the class choice.
		/// </summary>
		private void _comboBoxClassCondition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int index = _comboBoxClassCondition.SelectedIndex;
			_comboBoxClass.Enabled = (index == 0) ? false : true;
		}

		/// <summary>
		/// Same pattern for the member area choice.
		/// </summary>
		private void _comboBoxAreaCondition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int index = _comboBoxAreaCondition.SelectedIndex;
			_comboBoxArea.Enabled = (index == 0) ? false : true;
		}

		/// <summary>
		/// Same pattern for the place area choice.
		/// </summary>
		private void _comboBoxPlaceAreaCondition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int index = _comboBoxPlaceAreaCondition.SelectedIndex;
			_comboBoxPlaceArea.Enabled = (index == 0) ? false : true;
		}


		/// <summary>
		/// Checks the inputs in a fixed order and stops at the first problem. It shows a warning,
		/// focuses the field (and selects the text in text boxes), and leaves _classes untouched.
		/// Only after every check passes are all conditions written into _classes at once, so a
		/// failed search never leaves a half-updated condition set.
		/// </summary>
		private void _buttonSearch_Click(object sender, System.EventArgs e)
		{
			// Each Regex stays null when its field is empty or its box is unchecked.
			// UpdateCondition later restores the checkboxes from whether these are null.
			Regex djNameRegex = null;
			Regex placeRegex = null;
			Regex commentRegex = null;
			uint rate = 0;
			// A DateTime with zero ticks marks an unset date; the order check and UpdateCondition
			// both test Ticks against 0.
			DateTime dateFrom = new DateTime(0);
			DateTime dateTo = new DateTime(0);

			// DJ NameがRegexか？
			string djName = _textBoxDjName.Text.Trim();
			// A pattern is compiled only when the trimmed text is non-empty and its box is
			// checked. An invalid pattern makes the Regex constructor throw, which ends the search
			// here.
			if(djName != "" && _checkBoxRegexDjName.Checked)
			{
				try
				{
					djNameRegex = new Regex(djName);
				}
				catch(Exception)
				{
					MessageBox.Show("DJ Nameの正規表現の構文がおかしいで。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					_textBoxDjName.Focus();
					_textBoxDjName.SelectAll();
					return;
				}
			}
			// 店舗がRegexか？
			string place = _textBoxPlace.Text.Trim();
			if(place != "" && _checkBoxRegexPlace.Checked)
			{
				try
				{
					placeRegex = new Regex(place);
				}
				catch(Exception)
				{
					MessageBox.Show("店舗の正規表現の構文がおかしいで。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					_textBoxPlace.Focus();
					_textBoxPlace.SelectAll();
					return;
				}
			}
			// コメントがRegexか？
			string comment = _textBoxComment.Text.Trim();
			if(comment != "" && _checkBoxRegexComment.Checked)
			{
				try
				{
					commentRegex = new Regex(comment);
				}
				catch(Exception)
				{
					MessageBox.Show("コメントの正規表現の構文がおかしいで。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					_textBoxComment.Focus();
					_textBoxComment.SelectAll();
					return;
				}
			}
			// スタイルがSP/DP両方ともFalseか？
			if(!_checkBoxSp.Checked && !_checkBoxDp.Checked)
			{
				// At least one of SP and DP must be checked, or the search stops here.
				MessageBox.Show("SPかDPはどっちか一つは選んどかなあかん。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				_checkBoxSp.Focus();
				return;
			}
			// Rateの値は大丈夫か
			if(_comboBoxRateCondition.SelectedIndex != 0)
			{
				try
				{
					// uint.Parse throws on empty text, a minus sign, non-digits or overflow, and
					// the catch below reports it. The box's MaxLength of 3 limits typed input to
					// three characters.
					rate = uint.Parse(_textBoxRate.Text);
				}
				catch(Exception)
				{
					MessageBox.Show("達成率にちゃんとした数値を入れなあかん。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					_textBoxRate.Focus();
					_textBoxRate.SelectAll();
					return;
				}
				// The accepted range is 0 to 100 inclusive; for example, 100 passes and 101 is
				// rejected.
				if(rate < 0 || rate > 100)
				{
					MessageBox.Show("達成率は0～100％の範囲で入れなあかん。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					_textBoxRate.Focus();
					_textBoxRate.SelectAll();
					return;
				}
			}
			// DateFromは大丈夫か
			if(_textBoxDateFrom.Text != "")
			{
				// Dates are typed as MM/dd: exactly five characters with a slash at index 2, such
				// as 03/15. A form like 3/15 is rejected before parsing.
				if(_textBoxDateFrom.Text.Length != 5 || _textBoxDateFrom.Text[2] != '/')
				{
					MessageBox.Show("取得日FROMの書式が間違うとる。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					_textBoxDateFrom.Focus();
					_textBoxDateFrom.SelectAll();
					return;
				}
				try
				{
					// Month and day are parsed from positions 0–1 and 3–4 and combined with the
					// fixed year 2010, the same year the file loader gives every record. An
					// impossible date such as 02/30 makes the DateTime constructor throw.
					dateFrom = new DateTime(2010, int.Parse(_textBoxDateFrom.Text.Substring(0,2)), int.Parse(_textBoxDateFrom.Text.Substring(3,2)));
				}
				catch(Exception)
				{
					MessageBox.Show("取得日FROMにちゃんとした日付入れてくれや。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					_textBoxDateFrom.Focus();
					_textBoxDateFrom.SelectAll();
					return;
				}
			}
			// DateToは大丈夫か
			if(_textBoxDateTo.Text != "")
			{
				if(_textBoxDateTo.Text.Length != 5 || _textBoxDateTo.Text[2] != '/')
				{
					MessageBox.Show("取得日TOの書式が間違うとる。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					_textBoxDateTo.Focus();
					_textBoxDateTo.SelectAll();
					return;
				}
				try
				{
					// Same parsing for the upper bound; dateTo is midnight at the start of the
					// given day.
					dateTo = new DateTime(2010, int.Parse(_textBoxDateTo.Text.Substring(0,2)), int.Parse(_textBoxDateTo.Text.Substring(3,2)));
				}
				catch(Exception)
				{
					MessageBox.Show("取得日TOにちゃんとした日付入れてくれや。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					_textBoxDateTo.Focus();
					_textBoxDateTo.SelectAll();
					return;
				}
			}
			//DateFromとDateToの前後は大丈夫か
			if(dateTo.Ticks != 0 && dateFrom > dateTo)
			{
				// This check runs only when a To date was given. An empty From keeps zero ticks,
				// which is earlier than any To date, so it always passes.
				MessageBox.Show("取得日TOよりFROMが大きいってどういうあれだ？", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				_textBoxDateFrom.Focus();
				_textBoxDateFrom.SelectAll();
				return;
			}
			//全部大丈夫だったということを検索条件に反映
			_classes.DjName         = djName;
			_classes.DjNameRegex    = djNameRegex;
			_classes.Place          = place;
			_classes.PlaceRegex     = placeRegex;
			_classes.Comment        = comment;
			_classes.CommentRegex   = commentRegex;
			_classes.PlayStyleSp    = _checkBoxSp.Checked;
			_classes.PlayStyleDp    = _checkBoxDp.Checked;
			// The class combo's selected index becomes the IIDXClass value.
			_classes.Class          = new IIDXClass(_comboBoxClass.SelectedIndex);
			_classes.ClassCondition = (Condition)_comboBoxClassCondition.SelectedItem;
			_classes.Rate           = rate;
			_classes.RateCondition  = (Condition)_comboBoxRateCondition.SelectedItem;
			// Areas are stored as the item text, which UpdateCondition later looks up again with
			// FindString.
			_classes.Area           = _comboBoxArea.SelectedItem.ToString();
			_classes.AreaCondition  = (Condition)_comboBoxAreaCondition.SelectedItem;
			_classes.PlaceArea           = _comboBoxPlaceArea.SelectedItem.ToString();
			_classes.PlaceAreaCondition  = (Condition)_comboBoxPlaceAreaCondition.SelectedItem;
			_classes.DateFrom       = dateFrom;
			_classes.DateTo         = dateTo;
			//リスト更新
			UpdateClassList();
			// UpdatePanel must follow UpdateClassList because the count it shows is read from the
			// list view's item count.
			UpdatePanel();
		}

		/// <summary>
		/// Resets the conditions in _classes and copies them back into every control. The list view
		/// is not rebuilt here, so it keeps the last result until the next search.
		/// </summary>
		private void _buttonInitCondition_Click(object sender, System.EventArgs e)
		{
			_classes.InitCondition();
			UpdateCondition();
			UpdatePanel();
		}

		private void _menuItemFileOpen_Click(object sender, System.EventArgs e)
		{

			DialogResult result = _openDlg.ShowDialog();

			if (result != DialogResult.OK) return;

			FileStream     filestream;
			StreamReader   streamreader;
			string         line;
			string[]       words;
			ClassElement   element;
			ClassElementCollection elements;

			try
			{
				// FileShare.Read lets other readers open the file at the same time. If the open
				// fails, an error is shown and the current data stays as it is.
				filestream = File.Open(_openDlg.FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
			}
			catch(Exception)
			{
				MessageBox.Show(_openDlg.FileName + "\nファイルがオープンでけへんかった...", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Decoded as Shift-JIS, the same encoding the save handler writes.
			streamreader = new StreamReader(filestream, Encoding.GetEncoding("shift-jis"));
			// Records go into a new collection that replaces _classes only after the whole file
			// has been read, so a file that fails partway leaves the existing data in place.
			elements = new ClassElementCollection();

			try
			{
				//１行ずつ、
				while ((line=streamreader.ReadLine())!=null)
				{
					//TAB01(\t)をセパレータとしてストリングを分解
					words = Regex.Split(line, @"\t");
					// Lines with fewer than nine tab-separated fields are skipped without a
					// message; fields after the ninth are ignored.
					if(words.Length >= 9)
					{
						try
						{
							element = new ClassElement();
							element.DjName = words[0];
							element.PlayStyle = new PlayStyle(int.Parse(words[1]));
							element.Class = new IIDXClass(int.Parse(words[2]));
							element.Rate = uint.Parse(words[3]);
							// The date field is read as MMddHHmm: for example, 03151830 becomes 15
							// March 2010 18:30, with seconds set to zero. A field shorter than
							// eight characters makes Substring throw, which is reported as a
							// corrupt file.
							element.Date = new DateTime(2010, int.Parse(words[4].Substring(0,2)), int.Parse(words[4].Substring(2,2)), int.Parse(words[4].Substring(4,2)), int.Parse(words[4].Substring(6,2)), 0);
							element.Area = words[5];
							element.PlaceArea = words[6];
							element.Place = words[7];
							element.Comment = words[8];
						}
						catch(Exception)
						{
							MessageBox.Show("ファイルが壊れちょる...", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							// Returning here still runs the finally block below, which closes the
							// reader and stream, and the records read so far are dropped.
							return;
						}
						//段位データに加える
						elements.Add(element);
					}
				}
			}
			catch(Exception)
			{
				MessageBox.Show("IOエラーみたいなのが発生したわ。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			finally
			{
				streamreader.Close();
				filestream.Close();
			};

			// The old collection is emptied before the loaded one takes its place. The reset that
			// follows keeps earlier conditions from filtering the new data.
			_classes.Clear();
			_classes = null;
			_classes = elements;
			_classes.InitCondition();
			UpdateCondition();
			UpdateClassList();
			UpdatePanel();
		}

		private void _menuItemFileSave_Click(object sender, System.EventArgs e)
		{
			FileStream     filestream;
			StreamWriter   streamwriter;
			string         line;

			// Only records matching the conditions stored in _classes are saved: those from the
			// last search or reset, not whatever the controls show now.
			ClassElement[] list = _classes.SearchElements();

			if(list.Length == 0)
			{
				MessageBox.Show("該当するデータが1件もないやん...", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			DialogResult result = _saveDlg.ShowDialog();

			if (result != DialogResult.OK) return;

			try
			{
				// FileMode.Create overwrites an existing file of the same name.
				filestream = System.IO.File.Open(_saveDlg.FileName, FileMode.Create, FileAccess.Write, FileShare.Read);
			}
			catch(Exception)
			{
				MessageBox.Show(_saveDlg.FileName + "\nファイルがオープンでけへんかった...", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			streamwriter = new StreamWriter(filestream, Encoding.GetEncoding("shift-jis"));

			try
			{
				foreach(ClassElement element in list)
				{
					// Fields are written in the order the loader reads them, and the date as
					// MMddHHmm matches its parsing; the year is not written.
					line = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}",
						element.DjName,
						element.PlayStyle.Value,
						element.Class.Value,
						element.Rate,
						element.Date.ToString("MMddHHmm"),
						element.Area,
						element.PlaceArea,
						element.Place,
						element.Comment);
					streamwriter.WriteLine(line);
				}
			}
			catch(Exception)
			{
				MessageBox.Show("IOエラーみたいなのが発生したわ。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				// The finally block still closes the writer and stream, so any lines written
				// before the failure stay in the file.
				return;
			}finally{
				streamwriter.Close();
				filestream.Close();
			}

			return;
		}

		private void _menuItemFileExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void _menuItemEditGet_Click(object sender, System.EventArgs e)
		{
			// The dialog works on the same _classes instance. If it reports Canceled, nothing is
			// refreshed; otherwise the conditions are reset and the view is rebuilt.
			GetterDialog dialog = new GetterDialog();
			dialog.ClassElementCollection = _classes;
			dialog.ShowDialog(this);
			if(dialog.Canceled) return;

			_classes.InitCondition();
			UpdateCondition();
			UpdateClassList();
			UpdatePanel();
		}

		private void _menuItemEditClear_Click(object sender, System.EventArgs e)
		{
			DialogResult result = MessageBox.Show("取得した段位データをクリアするよ。\nほんとにいいの？",
				Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			// A YesNo box returns only Yes or No, so anything but No goes on to clear.
			if (result == DialogResult.No) return;

			_classes.Clear();
			_classes.InitCondition();
			UpdateCondition();
			UpdateClassList();
			UpdatePanel();
		}

		private void UpdatePanel()
		{
			// Shows the rows listed against all records held; for example, 12 matches out of 340
			// records reads as 12/340.
			_panelCount.Text = "件数　" + _listViewList.Items.Count.ToString() + "/" + _classes.Count.ToString() + "件";
			_panelCondition.Text = "検索条件　" + _classes.GetConditionString();
		}

		private void UpdateCondition()
		{
			_textBoxDjName.Text    = _classes.DjName;
			// A box is checked only when the stored Regex is non-null, so a pattern that was
			// searched with its box unchecked comes back unchecked.
			_checkBoxRegexDjName.Checked = _classes.DjNameRegex == null ? false : true;
			_textBoxPlace.Text     = _classes.Place;
			_checkBoxRegexPlace.Checked = _classes.PlaceRegex == null ? false : true;
			_textBoxComment.Text   = _classes.Comment;
			_checkBoxRegexComment.Checked = _classes.CommentRegex == null ? false : true;
			_checkBoxSp.Checked    = _classes.PlayStyleSp;
			_checkBoxDp.Checked    = _classes.PlayStyleDp;
			// Class.Value is used directly as the combo index, mirroring how the search handler
			// builds IIDXClass from SelectedIndex.
			_comboBoxClass.SelectedIndex = _classes.Class.Value;
			// Condition entries are found by their ToString text. FindString matches by prefix and
			// returns the first hit, or -1 when nothing matches.
			_comboBoxClassCondition.SelectedIndex = _comboBoxClassCondition.FindString(_classes.ClassCondition.ToString());
			_textBoxRate.Text      = _classes.Rate.ToString();
			_comboBoxRateCondition.SelectedIndex = _comboBoxRateCondition.FindString(_classes.RateCondition.ToString());
			_comboBoxArea.SelectedIndex = _comboBoxArea.FindString(_classes.Area);
			_comboBoxAreaCondition.SelectedIndex = _comboBoxAreaCondition.FindString(_classes.AreaCondition.ToString());
			_comboBoxPlaceArea.SelectedIndex = _comboBoxPlaceArea.FindString(_classes.PlaceArea);
			_comboBoxPlaceAreaCondition.SelectedIndex = _comboBoxPlaceAreaCondition.FindString(_classes.PlaceAreaCondition.ToString());
			// Zero ticks shows an empty box; any other date is written as MM/dd, the form the
			// search handler parses.
			_textBoxDateFrom.Text  = _classes.DateFrom.Ticks == 0 ? "" : _classes.DateFrom.ToString("MM/dd");
			_textBoxDateTo.Text    = _classes.DateTo.Ticks == 0 ? "" : _classes.DateTo.ToString("MM/dd");
		}

		private void UpdateClassList()
		{
			ListViewItem item;

			// The filtering is done in SearchElements; this method only rebuilds the rows.
			// BeginUpdate and EndUpdate hold back repainting while the list is cleared and
			// refilled, and the wait cursor shows in the meantime.
			ClassElement[] list = _classes.SearchElements();
			this.Cursor = Cursors.WaitCursor;
			_listViewList.BeginUpdate();
			_listViewList.Items.Clear();
			foreach(ClassElement element in list)
			{
				item = new ListViewItem(element.DjName);
				item.SubItems.Add(element.PlayStyle.ToString());
				// The class label depends on the play style, so the element's PlayStyle is passed
				// in.
				item.SubItems.Add(element.Class.ToString(element.PlayStyle));
				item.SubItems.Add(element.Rate.ToString() + "％");
				item.SubItems.Add(element.Date.ToString("MM/dd HH:mm"));
				item.SubItems.Add(element.Area);
				item.SubItems.Add(element.PlaceArea);
				item.SubItems.Add(element.Place);
				item.SubItems.Add(element.Comment);
				_listViewList.Items.Add(item);
			}
			_listViewList.EndUpdate();
			this.Cursor = Cursors.Default;
		}
	}
}
