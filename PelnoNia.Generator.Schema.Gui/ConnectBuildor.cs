using System.Windows.Forms;
using PelnoNia.Generator.Schema.Forms;

namespace PelnoNia.Generator.Schema.Gui
{
	/// <summary>
	/// ConnectBuildor 建立一个数据库连接（MySQL 或 SQL Server）
	/// </summary>
	public class ConnectBuildor : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox cmbType;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtServer;
		private System.Windows.Forms.NumericUpDown numPort;
		private System.Windows.Forms.TextBox txtDatabase;
		private System.Windows.Forms.CheckBox chkTrust;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		private DbServer mServer;
		/// <summary>
		/// 建立的数据库连接
		/// </summary>
		public DbServer Server
		{
			get { return mServer; }
		}

		public ConnectBuildor()
		{
			InitializeComponent();
			// Selecting MySQL here also fires the change handler, so the fields start enabled for
			// MySQL.
			cmbType.SelectedIndex = 0;
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.cmbType = new System.Windows.Forms.ComboBox();
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtServer = new System.Windows.Forms.TextBox();
			this.numPort = new System.Windows.Forms.NumericUpDown();
			this.txtDatabase = new System.Windows.Forms.TextBox();
			this.chkTrust = new System.Windows.Forms.CheckBox();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "数据库类型";
			// 
			// cmbType
			// 
			this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbType.Items.AddRange(new object[] {
			"MySQL",
			"SQL Server"});
			this.cmbType.Location = new System.Drawing.Point(104, 16);
			this.cmbType.Name = "cmbType";
			this.cmbType.Size = new System.Drawing.Size(200, 20);
			this.cmbType.TabIndex = 1;
			this.cmbType.SelectedIndexChanged += new System.EventHandler(this.cmbType_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 51);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "连接名称";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(104, 48);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(200, 21);
			this.txtName.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 83);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "服务器";
			// 
			// txtServer
			// 
			this.txtServer.Location = new System.Drawing.Point(104, 80);
			this.txtServer.Name = "txtServer";
			this.txtServer.Size = new System.Drawing.Size(200, 21);
			this.txtServer.TabIndex = 5;
			this.txtServer.Text = "localhost";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 115);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "端口";
			// 
			// numPort
			// 
			this.numPort.Location = new System.Drawing.Point(104, 112);
			this.numPort.Maximum = new decimal(new int[] {
			65535,
			0,
			0,
			0});
			this.numPort.Name = "numPort";
			this.numPort.Size = new System.Drawing.Size(80, 21);
			this.numPort.TabIndex = 7;
			this.numPort.Value = new decimal(new int[] {
			3306,
			0,
			0,
			0});
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 147);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "数据库";
			// 
			// txtDatabase
			// 
			this.txtDatabase.Location = new System.Drawing.Point(104, 144);
			this.txtDatabase.Name = "txtDatabase";
			this.txtDatabase.Size = new System.Drawing.Size(200, 21);
			this.txtDatabase.TabIndex = 9;
			// 
			// chkTrust
			// 
			this.chkTrust.Location = new System.Drawing.Point(104, 174);
			this.chkTrust.Name = "chkTrust";
			this.chkTrust.Size = new System.Drawing.Size(200, 20);
			this.chkTrust.TabIndex = 10;
			this.chkTrust.Text = "使用 Windows 集成验证";
			this.chkTrust.CheckedChanged += new System.EventHandler(this.cmbType_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 207);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 16);
			this.label6.TabIndex = 11;
			this.label6.Text = "用户名";
			// 
			// txtUser
			// 
			this.txtUser.Location = new System.Drawing.Point(104, 204);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(200, 21);
			this.txtUser.TabIndex = 12;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 239);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 16);
			this.label7.TabIndex = 13;
			this.label7.Text = "密码";
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(104, 236);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(200, 21);
			this.txtPassword.TabIndex = 14;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(148, 276);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 15;
			this.btnOK.Text = "确定";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(229, 276);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 16;
			this.btnCancel.Text = "取消";
			// 
			// ConnectBuildor
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(320, 316);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.txtUser);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.chkTrust);
			this.Controls.Add(this.txtDatabase);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.numPort);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtServer);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cmbType);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConnectBuildor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "新建数据库连接";
			((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Also hooked to chkTrust, so toggling trusted login re-runs it. Port applies to MySQL
		/// only and trusted login to SQL Server only. User and password are disabled only for SQL
		/// Server with trusted login.
		/// </summary>
		private void cmbType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			bool bMySql = cmbType.SelectedIndex == 0;
			numPort.Enabled = bMySql;
			chkTrust.Enabled = !bMySql;
			txtUser.Enabled = bMySql || !chkTrust.Checked;
			txtPassword.Enabled = txtUser.Enabled;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// When a field is missing, the dialog stays open and Server stays null.
			if (txtName.Text == "" || txtServer.Text == "" || txtDatabase.Text == "")
			{
				MessageBox.Show("请填写连接名称、服务器和数据库");
				return;
			}
			if (cmbType.SelectedIndex == 0)
				mServer = new MySqlServer(txtServer.Text, (int)numPort.Value, txtDatabase.Text, txtUser.Text, txtPassword.Text);
			else
				mServer = new Sql2kServer(chkTrust.Checked, txtServer.Text, txtDatabase.Text, txtUser.Text, txtPassword.Text);
			mServer.Name = txtName.Text;
			// Setting DialogResult closes the dialog. Callers read Server only after OK.
			this.DialogResult = DialogResult.OK;
		}
	}
}
