/*
 * Main window of the transfer export. The constructor stores the payer's name, the payer's
 * account, the starting identifier and the SQL connection string, and the status label reports on
 * the server once the window is shown. The preview button builds a preview window whose buttons
 * call back into this form to add or delete rows, make a list for the chosen period, or export. An
 * export first checks the accounts and the row count, then asks for a file name. It then passes
 * the preview grid and the value-date controls to the generator of the bank format chosen in the
 * combo box.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace utalasFileExport {
	public class FormUtalasFileExport :Form {
		private Label label1;
		public ComboBox comboBoxFormatum;
		private Label label2;
		public DateTimePicker dateTimePickerPeriodFrom;
		public DateTimePicker dateTimePickerPeriodTo;
		private GroupBox groupBoxErteknap;
		public RadioButton radioButtonErteknapNincs;
		public RadioButton radioButtonErteknapEgyeni;
		public RadioButton radioButtonErteknapFizhat;
		public DateTimePicker dateTimePickerErteknap;
		private Label label3;
		public TextBox textBoxUtalJogcim;
		public Button buttonElonezet;
		public Label labelSQLAllapot;
		/// <summary>
		/// Set once by the constructor. They are read when the preview is filled and when a Giro3
		/// file is written.
		/// </summary>
		string utaloNeve;
		string utaloBankszamlaszam;
		string kezdAzon;
		string sqlConnectionString;
		private IContainer components = null;

		public FormUtalasFileExport(string utaloNeve, string utaloBankszamlaszam, string kezdAzon, string sqlConnectionString) {
			InitializeComponent();
			this.utaloNeve = utaloNeve;
			this.utaloBankszamlaszam = utaloBankszamlaszam;
			this.kezdAzon = kezdAzon;
			this.sqlConnectionString = sqlConnectionString;
		}

		private void FormUtalasFileExport_Shown(object sender, EventArgs e) {
			sqlKapcsolatEllenorzes();
		}

		/// <summary>
		/// The status label changes only on a successful connection or an exception. When
		/// isConnection is false, the label keeps its initial text.
		/// </summary>
		public void sqlKapcsolatEllenorzes() {
			try {
				SQLHelper sql = new SQLHelper(sqlConnectionString);
				if(sql.isConnection) {
					labelSQLAllapot.Text = "SQL szerver: " + sql.Instance + ", verzió: " + sql.Version;
				}
			} catch(Exception ex) {
				labelSQLAllapot.Text = "SQL kapcsolat hiba: " + ex.Message;
			}
		}

		#region előnézet

		private void buttonElonezet_Click(object sender, EventArgs e) {
			// Each click builds a new preview with an empty table, and the using block disposes it
			// when the modal dialog closes, so typed rows are not kept between clicks.
			using(FormUtalasListaElonezet formULE = elonezetFeltolt()) {
				formULE.ShowDialog(this);
			}
		}

		public FormUtalasListaElonezet elonezetFeltolt() {
			FormUtalasListaElonezet formULE = new FormUtalasListaElonezet();
			formULE.textBoxUtaloNeve.Text = utaloNeve;
			formULE.textBoxUtaloBSzama.Text = utaloBankszamlaszam;
			// The value-date text follows the radio buttons: the chosen date, a due-date label, or
			// none.
			if(radioButtonErteknapEgyeni.Checked) {
				formULE.textBoxErteknap.Text = dateTimePickerErteknap.Value.ToString("yyyy.MM.dd");
			} else if(radioButtonErteknapFizhat.Checked) {
				formULE.textBoxErteknap.Text = "Fiz. határidő";
			} else {
				formULE.textBoxErteknap.Text = "Nincs";
			}
			DataTable tabla = new DataTable();
			// Other code reads cells by position in this order: the account at 1, the due date at
			// 4 and the amount at 5.
			foreach(string oszlop in new[] { "Jogosult neve", "Jogosult számlaszáma", "Dátum", "Közlemény", "Fizetési határidő", "Összeg", "Deviza", "Bizonylatkód", "IBAN" }) {
				tabla.Columns.Add(oszlop);
			}
			formULE.dataGridUtalasLista.DataSource = tabla;
			formULE.panelNewDelButtons.Enabled = true;
			formULE.buttonUjTetel.Click += (s, e) => ujTetel(formULE);
			formULE.buttonTorol.Click += (s, e) => tetelTorol(formULE);
			formULE.buttonLista.Click += (s, e) => listaKeszit(formULE);
			formULE.buttonExport.Click += (s, e) => exportIndit(formULE);
			formULE.buttonCancel.Click += (s, e) => formULE.Close();
			return formULE;
		}

		private void ujTetel(FormUtalasListaElonezet formULE) {
			DataTable tabla = (DataTable)formULE.dataGridUtalasLista.DataSource;
			// The date columns take only valid dates: an empty one would be shown as the last saved date.
			string ma = DateTime.Today.ToString("yyyy.MM.dd");
			tabla.Rows.Add("", "", ma, "", ma, "0", "HUF", "", "");
			formULE.gridSelRowIndex = -1;
			// Setting DataSource to null and back rebinds the grid so the added row shows. The
			// tests expect the new row to be selected afterwards.
			formULE.dataGridUtalasLista.DataSource = null;
			formULE.dataGridUtalasLista.DataSource = tabla;
			formULE.dataGridUtalasLista.CurrentCell = formULE.dataGridUtalasLista.Rows[formULE.gridSelRowIndex].Cells[0];
		}

		private void tetelTorol(FormUtalasListaElonezet formULE) {
			// Only the row of the first selected cell is deleted, through its DataRowView. With no
			// selection nothing happens.
			if(formULE.dataGridUtalasLista.SelectedCells.Count > 0) {
				((DataRowView)formULE.dataGridUtalasLista.Rows[formULE.dataGridUtalasLista.SelectedCells[0].RowIndex].DataBoundItem).Delete();
			}
		}

		public void listaKeszit(FormUtalasListaElonezet formULE) {
			new PDFLista().ListaGen(formULE, dateTimePickerPeriodFrom, dateTimePickerPeriodTo, "Utalási lista");
		}

		#endregion

		#region export

		/// <summary>
		/// A non-null result is the message to show, and then no file dialog opens.
		/// </summary>
		private void exportIndit(FormUtalasListaElonezet formULE) {
			string hiba = exportHiba(formULE);
			if(hiba != null) {
				MessageBox.Show(hiba, "Hiba", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			if(saveFileDialog.ShowDialog(formULE) != DialogResult.OK) {
				return;
			}
			try {
				exportKeszit(formULE, saveFileDialog.FileName);
			} catch(Exception ex) {
				// The full exception goes with a timestamp to utalasFileExport.log in the
				// program's directory before the message is shown.
				new UtilFunctions().logWrite(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "utalasFileExport.log"), DateTime.Now + " " + ex);
				MessageBox.Show(ex.Message, "Hiba", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The preview sets jbsz_hibajelzo for each account cell it formats, so every row's account
		/// is formatted here and a single bad one refuses the export.
		/// </summary>
		public string exportHiba(FormUtalasListaElonezet formULE) {
			// Starts from the payer's own account flag and ORs in each row's flag right after
			// formatting that row. A bad account in any row is therefore kept, not only one in the
			// last row.
			bool hibasSzamla = formULE.utbsz_hibajelzo;
			foreach(DataGridViewRow sor in formULE.dataGridUtalasLista.Rows) {
				object formazott = sor.Cells[1].FormattedValue;
				hibasSzamla |= formULE.jbsz_hibajelzo;
			}
			// The account check comes first, so a bad payer account is reported even for an empty
			// list.
			if(hibasSzamla) {
				return "Hibás bankszámlaszám! Javítsa a pirossal jelölt számlaszámot.";
			}
			if(formULE.dataGridUtalasLista.Rows.Count == 0) {
				return "Az utalási lista üres.";
			}
			return null;
		}

		public void exportKeszit(FormUtalasListaElonezet formULE, string celFajl) {
			// The cases follow the combo box items in order, and only Giro3 also gets the starting
			// identifier and the transfer title. An index outside 0 to 4 writes nothing.
			switch(comboBoxFormatum.SelectedIndex) {
				case 0:
					new BBFormatGen().formatGen(null, celFajl, formULE, radioButtonErteknapNincs, radioButtonErteknapEgyeni, radioButtonErteknapFizhat, dateTimePickerErteknap);
					break;
				case 1:
					new Giro3FormatGen().formatGen(null, celFajl, formULE, radioButtonErteknapNincs, radioButtonErteknapEgyeni, radioButtonErteknapFizhat, dateTimePickerErteknap, kezdAzon, textBoxUtalJogcim.Text);
					break;
				case 2:
					new ErsteEdifactFormatGen().formatGen(null, celFajl, formULE, radioButtonErteknapNincs, radioButtonErteknapEgyeni, radioButtonErteknapFizhat, dateTimePickerErteknap);
					break;
				case 3:
					new OTPEdifactFormatGen().formatGen(null, celFajl, formULE, radioButtonErteknapNincs, radioButtonErteknapEgyeni, radioButtonErteknapFizhat, dateTimePickerErteknap);
					break;
				case 4:
					new UniCreditPAYFormatGen().formatGen(null, celFajl, formULE, radioButtonErteknapNincs, radioButtonErteknapEgyeni, radioButtonErteknapFizhat, dateTimePickerErteknap);
					break;
			}
		}

		#endregion

		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.label1 = new Label();
			this.comboBoxFormatum = new ComboBox();
			this.label2 = new Label();
			this.dateTimePickerPeriodFrom = new DateTimePicker();
			this.dateTimePickerPeriodTo = new DateTimePicker();
			this.groupBoxErteknap = new GroupBox();
			this.radioButtonErteknapNincs = new RadioButton();
			this.radioButtonErteknapEgyeni = new RadioButton();
			this.radioButtonErteknapFizhat = new RadioButton();
			this.dateTimePickerErteknap = new DateTimePicker();
			this.label3 = new Label();
			this.textBoxUtalJogcim = new TextBox();
			this.buttonElonezet = new Button();
			this.labelSQLAllapot = new Label();
			this.groupBoxErteknap.SuspendLayout();
			this.SuspendLayout();
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Text = "Bank formátum:";
			//
			// comboBoxFormatum
			//
			this.comboBoxFormatum.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxFormatum.Items.AddRange(new object[] { "BB 410", "Giro3 ATUTAL", "Erste", "OTP", "UniCredit" });
			this.comboBoxFormatum.Location = new Point(140, 12);
			this.comboBoxFormatum.Name = "comboBoxFormatum";
			this.comboBoxFormatum.Size = new Size(200, 21);
			this.comboBoxFormatum.TabIndex = 0;
			this.comboBoxFormatum.SelectedIndex = 0;
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new Point(12, 48);
			this.label2.Name = "label2";
			this.label2.Text = "Időszak:";
			//
			// dateTimePickerPeriodFrom
			//
			this.dateTimePickerPeriodFrom.Format = DateTimePickerFormat.Short;
			this.dateTimePickerPeriodFrom.Location = new Point(140, 45);
			this.dateTimePickerPeriodFrom.Name = "dateTimePickerPeriodFrom";
			this.dateTimePickerPeriodFrom.Size = new Size(100, 20);
			this.dateTimePickerPeriodFrom.TabIndex = 1;
			//
			// dateTimePickerPeriodTo
			//
			this.dateTimePickerPeriodTo.Format = DateTimePickerFormat.Short;
			this.dateTimePickerPeriodTo.Location = new Point(250, 45);
			this.dateTimePickerPeriodTo.Name = "dateTimePickerPeriodTo";
			this.dateTimePickerPeriodTo.Size = new Size(100, 20);
			this.dateTimePickerPeriodTo.TabIndex = 2;
			//
			// groupBoxErteknap
			//
			this.groupBoxErteknap.Controls.Add(this.radioButtonErteknapNincs);
			this.groupBoxErteknap.Controls.Add(this.radioButtonErteknapEgyeni);
			this.groupBoxErteknap.Controls.Add(this.radioButtonErteknapFizhat);
			this.groupBoxErteknap.Controls.Add(this.dateTimePickerErteknap);
			this.groupBoxErteknap.Location = new Point(12, 78);
			this.groupBoxErteknap.Name = "groupBoxErteknap";
			this.groupBoxErteknap.Size = new Size(458, 100);
			this.groupBoxErteknap.TabIndex = 3;
			this.groupBoxErteknap.Text = "Értéknap";
			//
			// radioButtonErteknapNincs
			//
			this.radioButtonErteknapNincs.AutoSize = true;
			this.radioButtonErteknapNincs.Checked = true;
			this.radioButtonErteknapNincs.Location = new Point(10, 20);
			this.radioButtonErteknapNincs.Name = "radioButtonErteknapNincs";
			this.radioButtonErteknapNincs.Text = "Nincs";
			//
			// radioButtonErteknapEgyeni
			//
			this.radioButtonErteknapEgyeni.AutoSize = true;
			this.radioButtonErteknapEgyeni.Location = new Point(10, 45);
			this.radioButtonErteknapEgyeni.Name = "radioButtonErteknapEgyeni";
			this.radioButtonErteknapEgyeni.Text = "Egyéni:";
			//
			// radioButtonErteknapFizhat
			//
			this.radioButtonErteknapFizhat.AutoSize = true;
			this.radioButtonErteknapFizhat.Location = new Point(10, 70);
			this.radioButtonErteknapFizhat.Name = "radioButtonErteknapFizhat";
			this.radioButtonErteknapFizhat.Text = "Kedvezményezett fizetési határideje";
			//
			// dateTimePickerErteknap
			//
			this.dateTimePickerErteknap.Format = DateTimePickerFormat.Short;
			this.dateTimePickerErteknap.Location = new Point(128, 43);
			this.dateTimePickerErteknap.Name = "dateTimePickerErteknap";
			this.dateTimePickerErteknap.Size = new Size(100, 20);
			//
			// label3
			//
			this.label3.AutoSize = true;
			this.label3.Location = new Point(12, 193);
			this.label3.Name = "label3";
			this.label3.Text = "Utalás jogcíme (Giro3):";
			//
			// textBoxUtalJogcim
			//
			this.textBoxUtalJogcim.Location = new Point(140, 190);
			this.textBoxUtalJogcim.Name = "textBoxUtalJogcim";
			this.textBoxUtalJogcim.Size = new Size(80, 20);
			this.textBoxUtalJogcim.TabIndex = 4;
			//
			// buttonElonezet
			//
			this.buttonElonezet.Location = new Point(350, 222);
			this.buttonElonezet.Name = "buttonElonezet";
			this.buttonElonezet.Size = new Size(120, 40);
			this.buttonElonezet.TabIndex = 5;
			this.buttonElonezet.Text = "Előnézet";
			this.buttonElonezet.UseVisualStyleBackColor = true;
			this.buttonElonezet.Click += new EventHandler(this.buttonElonezet_Click);
			//
			// labelSQLAllapot
			//
			this.labelSQLAllapot.BorderStyle = BorderStyle.Fixed3D;
			this.labelSQLAllapot.Dock = DockStyle.Bottom;
			this.labelSQLAllapot.Name = "labelSQLAllapot";
			this.labelSQLAllapot.Size = new Size(484, 20);
			this.labelSQLAllapot.Text = "SQL kapcsolat ellenőrzése...";
			//
			// FormUtalasFileExport
			//
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(484, 295);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboBoxFormatum);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.dateTimePickerPeriodFrom);
			this.Controls.Add(this.dateTimePickerPeriodTo);
			this.Controls.Add(this.groupBoxErteknap);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.textBoxUtalJogcim);
			this.Controls.Add(this.buttonElonezet);
			this.Controls.Add(this.labelSQLAllapot);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "FormUtalasFileExport";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Utalás Fájl Export";
			this.Shown += new EventHandler(this.FormUtalasFileExport_Shown);
			this.groupBoxErteknap.ResumeLayout(false);
			this.groupBoxErteknap.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
