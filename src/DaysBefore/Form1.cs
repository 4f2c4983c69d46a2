using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DaysBefore
{
	public class Form1 : Form
	{
		private IContainer components;
		private CheckBox newyearcheckbox;
		private GroupBox groupBox1;
		private Button off;
		private CheckBox birthdaycheckbox;
		private Button save;
		private DateTimePicker dateTimePicker1;
		private Label label1;
		private Label label2;
		public Form1()
		{
			this.InitializeComponent();
		}

		private void notif_Click(object sender, EventArgs e)
		{
			base.Hide();
		}

		private void Form1_Load(object sender, EventArgs e)
		{
			bool birthday = Properties.Settings.Default.birthday;
			bool newyear = Properties.Settings.Default.newyear;
			this.dateTimePicker1.Value = Properties.Settings.Default.dateTime;
			this.birthdaycheckbox.Checked = birthday;
			this.newyearcheckbox.Checked = newyear;
		}

		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
		}

		private void save_Click(object sender, EventArgs e)
		{
			this.saveSettings();
		}

		private void newyearcheckbox_CheckedChanged(object sender, EventArgs e)
		{
			this.saveSettings();
		}

		private void birthdaycheckbox_CheckedChanged(object sender, EventArgs e)
		{
			this.saveSettings();
		}

		private void saveSettings()
		{
			Properties.Settings.Default.newyear = this.newyearcheckbox.Checked;
			Properties.Settings.Default.birthday = this.birthdaycheckbox.Checked;
			Properties.Settings.Default.dateTime = this.dateTimePicker1.Value;
			Properties.Settings.Default.Save();
		}

		private bool SetAutoRunValue(bool autorun, string name)
		{
			string executablePath = Application.ExecutablePath;
			RegistryKey registryKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run\\");
			try
			{
				if (autorun)
				{
					registryKey.SetValue(name, executablePath);
				}
				else
				{
					registryKey.DeleteValue(name);
				}
				registryKey.Close();
			}
			catch
			{
				return false;
			}
			return true;
		}

		private void off_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("Отключить программу? Она перестанет автоматически запускаться с системой.", "Закрыть?", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
			{
				RegistryKey registryKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run\\");
				try
				{
					registryKey.DeleteValue("DaysBefore");
					registryKey.Close();
				}
				catch
				{
					MessageBox.Show("Не удалось изменить значение для автозапуска в реестре.\n\nПрограмма будет закрыта, от греха подальше.", "Ошибка!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					base.Close();
					Environment.Exit(0);
				}
				base.Close();
				Environment.Exit(0);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		[GeneratedCode("System.Windows.Forms.Design", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Never)]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.newyearcheckbox = new CheckBox();
			this.groupBox1 = new GroupBox();
			this.save = new Button();
			this.off = new Button();
			this.birthdaycheckbox = new CheckBox();
			this.dateTimePicker1 = new DateTimePicker();
			this.label1 = new Label();
			this.label2 = new Label();
			this.groupBox1.SuspendLayout();
			base.SuspendLayout();
			this.newyearcheckbox.AutoSize = true;
			this.newyearcheckbox.Checked = true;
			this.newyearcheckbox.CheckState = CheckState.Checked;
			this.newyearcheckbox.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
			this.newyearcheckbox.Location = new Point(12, 12);
			this.newyearcheckbox.Name = "newyearcheckbox";
			this.newyearcheckbox.Size = new Size(90, 20);
			this.newyearcheckbox.TabIndex = 0;
			this.newyearcheckbox.Text = "Новый год";
			this.newyearcheckbox.UseVisualStyleBackColor = true;
			this.newyearcheckbox.CheckedChanged += this.newyearcheckbox_CheckedChanged;
			this.groupBox1.Controls.Add(this.save);
			this.groupBox1.Controls.Add(this.off);
			this.groupBox1.Dock = DockStyle.Bottom;
			this.groupBox1.Location = new Point(0, 85);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(194, 45);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.save.Anchor = AnchorStyles.Left;
			this.save.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
			this.save.Location = new Point(100, 12);
			this.save.Name = "save";
			this.save.Size = new Size(88, 27);
			this.save.TabIndex = 2;
			this.save.Text = "Сохранить";
			this.save.UseVisualStyleBackColor = true;
			this.save.Click += this.save_Click;
			this.off.Anchor = AnchorStyles.Left;
			this.off.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
			this.off.Location = new Point(6, 12);
			this.off.Name = "off";
			this.off.Size = new Size(88, 27);
			this.off.TabIndex = 2;
			this.off.Text = "Отключить";
			this.off.UseVisualStyleBackColor = true;
			this.off.Click += this.off_Click;
			this.birthdaycheckbox.AutoSize = true;
			this.birthdaycheckbox.Checked = true;
			this.birthdaycheckbox.CheckState = CheckState.Checked;
			this.birthdaycheckbox.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
			this.birthdaycheckbox.Location = new Point(12, 38);
			this.birthdaycheckbox.Name = "birthdaycheckbox";
			this.birthdaycheckbox.Size = new Size(120, 20);
			this.birthdaycheckbox.TabIndex = 0;
			this.birthdaycheckbox.Text = "День рождения";
			this.birthdaycheckbox.UseVisualStyleBackColor = true;
			this.birthdaycheckbox.CheckedChanged += this.birthdaycheckbox_CheckedChanged;
			this.dateTimePicker1.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 204);
			this.dateTimePicker1.Location = new Point(12, 64);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new Size(171, 21);
			this.dateTimePicker1.TabIndex = 2;
			this.dateTimePicker1.Value = new DateTime(2002, 5, 24, 6, 15, 0, 0);
			this.label1.AutoSize = true;
			this.label1.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Bold, GraphicsUnit.Point, 204);
			this.label1.Location = new Point(170, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(24, 18);
			this.label1.TabIndex = 3;
			this.label1.Text = "↑";
			this.label2.AutoSize = true;
			this.label2.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 204);
			this.label2.Location = new Point(145, 18);
			this.label2.Name = "label2";
			this.label2.Size = new Size(47, 15);
			this.label2.TabIndex = 3;
			this.label2.Text = "скрыть";
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(236, 240, 241);
			base.ClientSize = new Size(194, 130);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.dateTimePicker1);
			base.Controls.Add(this.groupBox1);
			base.Controls.Add(this.birthdaycheckbox);
			base.Controls.Add(this.newyearcheckbox);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "Form1";
			this.Text = "DaysBefore";
			base.TopMost = true;
			base.FormClosing += this.Form1_FormClosing;
			base.Load += this.Form1_Load;
			this.groupBox1.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
