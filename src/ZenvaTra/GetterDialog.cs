/*
 * A modal dialog for choosing a version and the single- and double-play classes to fetch. The Get
 * button encodes each checked class as a three-character code, creates a getter through
 * ClassGetterFactory, and fetches the codes in order. It fills the collection the caller supplied
 * and shows progress in the status label. The caller must set ClassElementCollection before the
 * user presses Get, because that collection is cleared without a null check. After closing, the
 * caller reads Canceled to tell whether results were produced.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenvaTra
{
	public class GetterDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox _comboBoxVersion;
		private System.Windows.Forms.CheckedListBox _listBoxSp;
		private System.Windows.Forms.CheckedListBox _listBoxDp;
		private System.Windows.Forms.Button _buttonGet;
		private System.Windows.Forms.Button _buttonClose;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label _labelStatus;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		private ClassElementCollection	_classes	=	null;
		/// <summary>
		/// Starts true, so closing the window by any route other than Get reads as canceled.
		/// </summary>
		private bool					_canceled	=	true;

		public GetterDialog()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// Selects the only version entry, so SelectedItem is not null when Get runs.
			_comboBoxVersion.SelectedIndex = 0;
			CheckAllClasses(_listBoxSp, false);
			CheckAllClasses(_listBoxDp, false);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this._comboBoxVersion = new System.Windows.Forms.ComboBox();
			this._listBoxSp = new System.Windows.Forms.CheckedListBox();
			this._listBoxDp = new System.Windows.Forms.CheckedListBox();
			this._buttonGet = new System.Windows.Forms.Button();
			this._buttonClose = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this._labelStatus = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = "バージョン:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(16, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(75, 15);
			this.label2.TabIndex = 0;
			this.label2.Text = "シングルプレー:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(120, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 15);
			this.label3.TabIndex = 0;
			this.label3.Text = "ダブルプレー:";
			// 
			// _comboBoxVersion
			// 
			this._comboBoxVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboBoxVersion.Items.AddRange(new object[] {
																  "SIRIUS"});
			this._comboBoxVersion.Location = new System.Drawing.Point(72, 16);
			this._comboBoxVersion.Name = "_comboBoxVersion";
			this._comboBoxVersion.Size = new System.Drawing.Size(136, 20);
			this._comboBoxVersion.TabIndex = 1;
			// 
			// _listBoxSp
			// 
			this._listBoxSp.CheckOnClick = true;
			this._listBoxSp.Items.AddRange(new object[] {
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
			this._listBoxSp.Location = new System.Drawing.Point(16, 72);
			this._listBoxSp.Name = "_listBoxSp";
			this._listBoxSp.Size = new System.Drawing.Size(88, 144);
			this._listBoxSp.TabIndex = 2;
			// 
			// _listBoxDp
			// 
			this._listBoxDp.CheckOnClick = true;
			this._listBoxDp.Items.AddRange(new object[] {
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
			this._listBoxDp.Location = new System.Drawing.Point(120, 72);
			this._listBoxDp.Name = "_listBoxDp";
			this._listBoxDp.Size = new System.Drawing.Size(88, 144);
			this._listBoxDp.TabIndex = 5;
			// 
			// _buttonGet
			// 
			this._buttonGet.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._buttonGet.Location = new System.Drawing.Point(224, 16);
			this._buttonGet.Name = "_buttonGet";
			this._buttonGet.Size = new System.Drawing.Size(72, 24);
			this._buttonGet.TabIndex = 8;
			this._buttonGet.Text = "取得";
			this._buttonGet.Click += new System.EventHandler(this._buttonGet_Click);
			// 
			// _buttonClose
			// 
			this._buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._buttonClose.Location = new System.Drawing.Point(224, 48);
			this._buttonClose.Name = "_buttonClose";
			this._buttonClose.Size = new System.Drawing.Size(72, 24);
			this._buttonClose.TabIndex = 9;
			this._buttonClose.Text = "閉じる";
			this._buttonClose.Click += new System.EventHandler(this._buttonClose_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(10, 290);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(54, 15);
			this.label4.TabIndex = 10;
			this.label4.Text = "ステータス:";
			// 
			// _labelStatus
			// 
			this._labelStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._labelStatus.Location = new System.Drawing.Point(72, 288);
			this._labelStatus.Name = "_labelStatus";
			this._labelStatus.Size = new System.Drawing.Size(224, 18);
			this._labelStatus.TabIndex = 0;
			// 
			// label5
			// 
			this.label5.ForeColor = System.Drawing.Color.Red;
			this.label5.Location = new System.Drawing.Point(16, 224);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(48, 16);
			this.label5.TabIndex = 10;
			this.label5.Text = "ご注意:";
			// 
			// label6
			// 
			this.label6.ForeColor = System.Drawing.Color.Red;
			this.label6.Location = new System.Drawing.Point(16, 240);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(272, 32);
			this.label6.TabIndex = 10;
			this.label6.Text = "段位データの取得はサーバーに大きな負荷がかかりますので頻繁にアクセスしないようお願いします。";
			// 
			// GetterDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this._buttonClose;
			this.ClientSize = new System.Drawing.Size(306, 312);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this._listBoxSp);
			this.Controls.Add(this._comboBoxVersion);
			this.Controls.Add(this._listBoxDp);
			this.Controls.Add(this._buttonGet);
			this.Controls.Add(this._buttonClose);
			this.Controls.Add(this._labelStatus);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label6);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GetterDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "段位データの取得";
			this.ResumeLayout(false);

		}
		#endregion

		public ClassElementCollection ClassElementCollection
		{
			get
			{
				return _classes;
			}
			set
			{
				_classes = value;
			}
		}

		public bool Canceled
		{
			get
			{
				return _canceled;
			}
		}

		private void _buttonGet_Click(object sender, System.EventArgs e)
		{
			string[]	paramList	=	MakeGetterParamList();
			// With nothing checked, a warning is shown and the dialog stays open.
			if(paramList.Length == 0)
			{
				MessageBox.Show("なんか一つは項目選んでや...", Application.ProductName, 
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			string				version	=	_comboBoxVersion.SelectedItem.ToString();
			ClassGetterFactory	factory	=	new ClassGetterFactory();
			ClassGetter			getter	=	factory.Create(version);
			getter.GetterProgress		=	new GetterProgress(GetterProgress);

			// Earlier contents are replaced rather than appended to.
			_classes.Clear();

			Cursor	=	Cursors.WaitCursor;
			foreach(string param in paramList)
			{
				ClassElement[]	classes;
				try
				{
					// A code's first character is the play style digit, and the next two are the
					// list index. For example, "105" gives PlayStyle(1) and IIDXClass(5).
					classes	=	getter.Get(
							new PlayStyle(int.Parse(param.Substring(0, 1))),
							new IIDXClass(int.Parse(param.Substring(1, 2))));
				}
				catch(Exception)
				{
					MessageBox.Show("取得中にエラーが発生したから中断しま～すorzとりあえず取得した分だけ表示するわー。", Application.ProductName, 
									MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Stops at the first failure but keeps entries already added. The dialog still
					// closes with Canceled false.
					break;
				}
				foreach(ClassElement eachClass in classes)
				{
					_classes.Add(eachClass);
				}
			}
			Cursor	=	Cursors.Default;

			_canceled	=	false;

			Close();
		}

		private void _buttonClose_Click(object sender, System.EventArgs e)
		{
			_canceled	=	true;
			Close();
		}

		/// <summary>
		/// Sets every item of the list to the same checked state.
		/// </summary>
		private void CheckAllClasses(CheckedListBox listBox, bool check)
		{
			int		itemNum		=	listBox.Items.Count;
			for(int i = 0 ; i < itemNum ; i++)
			{
				listBox.SetItemChecked(i, check);
			}
		}

		/// <summary>
		/// Builds codes with "0" for the single-play list and "1" for the double-play list.
		/// Insert(0) reverses the order: with SP 0 and 2 and DP 1 checked, the result is "002",
		/// "000", "101".
		/// </summary>
		private string[] MakeGetterParamList()
		{
			ArrayList	list	=	new ArrayList();
			string	param;

			int		itemNum		=	_listBoxDp.Items.Count;
			for(int i = 0 ; i < itemNum ; i++)
			{
				if(_listBoxDp.GetItemChecked(i))
				{
					param	=	"1" + i.ToString("00");
					list.Insert(0, param);
				}
			}

			itemNum		=	_listBoxSp.Items.Count;
			for(int i = 0 ; i < itemNum ; i++)
			{
				if(_listBoxSp.GetItemChecked(i))
				{
					param	=	"0" + i.ToString("00");
					list.Insert(0, param);
				}
			}

			string[]	paramList	=	new string[list.Count];
			list.CopyTo(paramList);
			return paramList;
		}

		/// <summary>
		/// The fetch loop runs on the UI thread without processing messages, so Refresh forces the
		/// label to repaint. It always returns true.
		/// </summary>
		private bool GetterProgress(PlayStyle playStyle, IIDXClass iidxClass, int gotCount)
		{
			_labelStatus.Text	=	playStyle.ToString() + iidxClass.ToString(playStyle) + "を取得中..." + gotCount + "件";
			_labelStatus.Refresh();
			return true;
		}
	}
}
