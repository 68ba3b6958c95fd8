/*
 * A WinForms dialog shows a transfer list in a grid, with the payer's name, account number and
 * value date in read-only boxes above it. Grid events normalise what the user types: amounts
 * become two-decimal numbers, dates become yyyy.MM.dd, and account numbers become three
 * dash-separated groups of eight digits checked with a weighted check digit. CellValueChanged
 * rewrites the stored cell value, while CellFormatting changes only the painted text and sets
 * jbsz_hibajelzo; the payer's account box sets utbsz_hibajelzo the same way. CellBeginEdit must
 * save a date cell's text before an edit so that a bad date can revert to it. The controls and
 * flags are public, so code outside the class can fill the form and read its state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace utalasFileExport {
	public class FormUtalasListaElonezet :Form {
		public DataGridView dataGridUtalasLista;
		private TableLayoutPanel tableLayoutPanel1;
		public Button buttonTorol;
		private Label label1;
		public TextBox textBoxUtaloNeve;
		private Label label2;
		public TextBox textBoxUtaloBSzama;
		public Button buttonExport;
		private Label label3;
		public TextBox textBoxErteknap;
		public Button buttonCancel;
		private TextBox textBoxHelp;
		public Button buttonLista;
		public Button buttonUjTetel;
		public Panel panelNewDelButtons;
		/// <summary>
		/// Set by textBoxUtaloBSzama_TextChanged: true while the payer account box holds text that
		/// fails validBankszamlaszam.
		/// </summary>
		public bool utbsz_hibajelzo = false; //utaloBankszHibajelzo
		/// <summary>
		/// Set by CellFormatting for each painted account cell in column 1, so it holds the result
		/// of the last such cell formatted, not of all rows together.
		/// </summary>
		public bool jbsz_hibajelzo = false; //jogosultBankszHibajelzo
		/// <summary>
		/// Text of the date cell in column 2 or 4 at the start of its latest edit; dateFormatString
		/// returns it when an edited date can't be parsed.
		/// </summary>
		string orig_date_string = "";
		/// <summary>
		/// Re-entrancy guard for CellValueChanged; the finally block resets it, so an exception
		/// can't leave it set.
		/// </summary>
		bool cellValueChanged_fut = false;
		ToolTip toolTipUtaloBSzama = new ToolTip();
		/// <summary>
		/// Row to select and scroll to when the data source changes; a negative value means the
		/// last row.
		/// </summary>
		public int gridSelRowIndex = 0;
		private IContainer components = null;

		public FormUtalasListaElonezet() {
			InitializeComponent();
		}
		#region textbox eventek

		/// <summary>
		/// The box is read-only, so only code that assigns Text reaches here. Writing the formatted
		/// text back raises TextChanged again, and that second pass gets text that formats to
		/// itself. If formatting throws, the text stays as it was and validation still runs. For
		/// example, "1234" stays "1234", fails validation and turns red.
		/// </summary>
		private void textBoxUtaloBSzama_TextChanged(object sender, EventArgs e) {
			try {
				textBoxUtaloBSzama.Text = bankszamlaFormatString(textBoxUtaloBSzama.Text);//utaloBankszamlaszam
			} catch {
			}
			if(!validBankszamlaszam(textBoxUtaloBSzama.Text)) {
				textBoxUtaloBSzama.ForeColor = Color.Red;
				toolTipUtaloBSzama.SetToolTip(textBoxUtaloBSzama, "Hibás bankszámlaszám!");
				utbsz_hibajelzo = true;
			} else {
				textBoxUtaloBSzama.ForeColor = Color.Black;
				toolTipUtaloBSzama.SetToolTip(textBoxUtaloBSzama, "");
				utbsz_hibajelzo = false;
			}
		}
		#endregion


		private void FormUtalasListaElonezet_FormClosing(object sender, FormClosingEventArgs e) {
		}

		#region button eventek

		private void buttonUjTetel_Click(object sender, EventArgs e) {
		}

		private void buttonTorol_Click(object sender, EventArgs e) {
		}



		#endregion

		#region DataGrid eventek

		/// <summary>
		/// Works on e's cell: the selection can hold more cells than the edited one (the whole new
		/// row after Új tétel). Assigning Value raises this event again (under Mono even for an
		/// equal value), so the nested call is skipped; every rule here maps its own output to
		/// itself. Any exception leaves the value as typed.
		/// </summary>
		private void dataGridUtalasLista_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
			if(cellValueChanged_fut) {
				return;
			}
			// Set before any Value assignment below, because each assignment raises this event
			// again.
			cellValueChanged_fut = true;
			try {
				//összeg formázása
				if(e.ColumnIndex== 5) {
					// Column 5 is the amount, parsed under the current culture and rewritten as N2
					// (two decimals, culture group separators). An empty, null or non-numeric
					// value throws, and the catch keeps it as typed.
					double negyv_osszeg = Double.Parse( dataGridUtalasLista[e.ColumnIndex, e.RowIndex].Value.ToString());
					dataGridUtalasLista[e.ColumnIndex, e.RowIndex].Value= negyv_osszeg.ToString("N2");
				}
				//dátumformázás
				if(e.ColumnIndex==2 || e.ColumnIndex==4) {
					// Columns 2 and 4 are dates, formatted with the message turned on, so a bad
					// edit shows the message and the cell gets orig_date_string.
					dataGridUtalasLista[e.ColumnIndex, e.RowIndex].Value= dateFormatString(dataGridUtalasLista[e.ColumnIndex, e.RowIndex].Value.ToString());
				}
				//bankszámlaszámformázása+validálás
				if(e.ColumnIndex==1) {
					// Column 1 is normalised first, and the stored, formatted text is then
					// validated; the colour and tooltip are set on the cell itself.
					dataGridUtalasLista[e.ColumnIndex, e.RowIndex].Value= bankszamlaFormatString(dataGridUtalasLista[e.ColumnIndex, e.RowIndex].Value.ToString());
					if(!validBankszamlaszam(dataGridUtalasLista[e.ColumnIndex, e.RowIndex].Value.ToString())) {
						dataGridUtalasLista[e.ColumnIndex, e.RowIndex].Style.ForeColor=Color.Red;
						dataGridUtalasLista[e.ColumnIndex, e.RowIndex].ToolTipText ="Hibás bankszámlaszám!";
					} else {
						dataGridUtalasLista[e.ColumnIndex, e.RowIndex].Style.ForeColor=Color.Black;
						dataGridUtalasLista[e.ColumnIndex, e.RowIndex].ToolTipText="";
					}
				}
				//név karakterszám korlátozása
				if(e.ColumnIndex == 0 && dataGridUtalasLista[e.ColumnIndex, e.RowIndex].Value.ToString().Length > 32) {
					// Column 0 is cut to its first 32 characters; column 3 below is cut to 96 the
					// same way.
					dataGridUtalasLista[e.ColumnIndex, e.RowIndex].Value = dataGridUtalasLista[e.ColumnIndex, e.RowIndex].Value.ToString().Substring(0, 32);
				}
				//rendelésiszám korlátozása
				if(e.ColumnIndex == 3 && dataGridUtalasLista[e.ColumnIndex, e.RowIndex].Value.ToString().Length > 96) {
					dataGridUtalasLista[e.ColumnIndex, e.RowIndex].Value = dataGridUtalasLista[e.ColumnIndex, e.RowIndex].Value.ToString().Substring(0, 96);
				}
			} catch {
			} finally {
				cellValueChanged_fut = false;
			}
		}
		private void dataGridUtalasLista_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
			// The grid uses EditOnEnter, so an edit begins as soon as a cell gets focus and the
			// date is saved whenever a date cell is entered. Edits in other columns leave
			// orig_date_string as it was.
			if(e.ColumnIndex== 2 || e.ColumnIndex== 4) {
				orig_date_string = dataGridUtalasLista[e.ColumnIndex, e.RowIndex].Value.ToString();
			}
		}
		private void dataGridUtalasLista_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
		}
		private void dataGridUtalasLista_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
			// Runs on every paint and changes only e.Value, the shown text. The stored value is
			// untouched; only ToolTipText is written to the cell.
			DataGridViewCell dcell = dataGridUtalasLista.Rows[e.RowIndex].Cells[e.ColumnIndex];

			//összeg formázása
			if(e.ColumnIndex == 5) {
				try {
					double fromDGV_toDouble_negyvOsszeg = Double.Parse(e.Value.ToString());
					e.Value = fromDGV_toDouble_negyvOsszeg.ToString("N2");
				} catch {
					// A value that doesn't parse is shown as the literal "0,00", whatever the
					// culture.
					e.Value = "0,00";
				}
			}
			//dátumformázás
			if(e.ColumnIndex == 2 || e.ColumnIndex == 4) {
				// No message and no revert here: an unparsable stored date is shown as it is.
				e.Value = dateFormatString(e.Value.ToString(), false);
			}
			//bankszámlaszámformázása+validálás
			if(e.ColumnIndex == 1) {
				e.Value = bankszamlaFormatString(e.Value.ToString());
				if(!validBankszamlaszam(e.Value.ToString())) {
					e.CellStyle.ForeColor = Color.Red;
					dcell.ToolTipText = "Hibás bankszámlaszám!";
					jbsz_hibajelzo = true;
				} else {
					e.CellStyle.ForeColor = Color.Black;
					dcell.ToolTipText = "";
					jbsz_hibajelzo = false;
				}
			}
		}

		/// <summary>
		/// uzenet: shows the message on a bad date and gives back the text saved in CellBeginEdit.
		/// CellFormatting passes false: it runs on every paint, also while the message is open,
		/// and shows a bad stored text as it is, since the saved text may be another cell's.
		/// </summary>
		private string dateFormatString(string date, bool uzenet = true) {
			string normalizedDate;
			// Only digits count, so any separators work: "yyyy-MM-dd", "yyyy.MM.dd." and
			// "yyyyMMdd" all give the same eight digits, and digits past the eighth, such as a
			// time, are ignored. Fewer than eight digits makes Substring throw, which leads to the
			// catch.
			string numbersOfDate = new String(date.Where(Char.IsDigit).ToArray());
			try {
				string yyyy = numbersOfDate.Substring(0, 4);
				string mm = numbersOfDate.Substring(4, 2);
				string dd = numbersOfDate.Substring(6, 2);
				// The parts are rejoined with dots and parsed by DateTime.Parse under the current
				// culture, so a month of 13 or a day past the month's end fails and falls to the
				// catch.
				normalizedDate = DateTime.Parse(yyyy + "." + mm + "." + dd + ".").ToString("yyyy.MM.dd");
			} catch {
				// A bad date edit falls back to the text saved in CellBeginEdit, so it reverts the
				// cell.
				normalizedDate = uzenet ? orig_date_string : date;
				if(uzenet) {
					MessageBox.Show("Hibás dátum formátum!", "Hiba", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			return normalizedDate;
		}

		/// <summary>
		/// Reduces input to three dash-separated groups of eight digits. With 16 to 23 digits,
		/// digits past the sixteenth are dropped and the third group becomes eight zeros, so
		/// "12345678123456789" gives "12345678-12345678-00000000". A letter in the first two
		/// characters also skips the first two digits, and the counts apply to the digits after
		/// them.
		/// </summary>
		private string bankszamlaFormatString(string bankszamla) {
			string normalizedBankszamla;
			string numInBankszamla = new String(bankszamla.Where(Char.IsDigit).ToArray());

			// The branch is chosen by digit count and by whether the first two characters contain
			// a letter. Substring(0, 2) is reached only after the digit-count test passes, so the
			// input then has at least 16 characters.
			if(numInBankszamla.Count() >= 16 && numInBankszamla.Count()< 24
				&& new String(bankszamla.Substring(0, 2).Where(Char.IsLetter).ToArray()).Count() == 0) {
				//16 digit, no leading letters -> fill with zeros
				string firstNormBank = numInBankszamla.Substring(0, 8);
				string secondNormBank = numInBankszamla.Substring(8, 8);
				string thirdNormBank = "00000000";

				normalizedBankszamla = firstNormBank + "-" + secondNormBank + "-" + thirdNormBank;
			} else if(numInBankszamla.Count() >= 18 && numInBankszamla.Count() < 26
				&& new String(bankszamla.Substring(0, 2).Where(Char.IsLetter).ToArray()).Count() != 0) {
				//16 digit, leading letter -> fill with zeros, remove letter
				string firstNormBank = numInBankszamla.Substring(2, 8);
				string secondNormBank = numInBankszamla.Substring(10, 8);
				string thirdNormBank = "00000000";

				normalizedBankszamla = firstNormBank + "-" + secondNormBank + "-" + thirdNormBank;
			} else if(numInBankszamla.Count() >= 24
				&& new String(bankszamla.Substring(0, 2).Where(Char.IsLetter).ToArray()).Count() == 0) {
				//24 digit, no leading letters -> remove right
				string firstNormBank = numInBankszamla.Substring(0, 8);
				string secondNormBank = numInBankszamla.Substring(8, 8);
				// A 24-digit input such as "11111111-22222222-33333333" comes back unchanged; with
				// 30 digits, only the first 24 are kept.
				string thirdNormBank = numInBankszamla.Substring(16, 8);

				normalizedBankszamla = firstNormBank + "-" + secondNormBank + "-" + thirdNormBank;
			} else if(numInBankszamla.Count() >= 26
				&& new String(bankszamla.Substring(0, 2).Where(Char.IsLetter).ToArray()).Count() != 0) {
				//24 digit, leading letter -> remove letter, remove right
				string firstNormBank = numInBankszamla.Substring(2, 8);
				string secondNormBank = numInBankszamla.Substring(10, 8);
				string thirdNormBank = numInBankszamla.Substring(18, 8);

				normalizedBankszamla = firstNormBank + "-" + secondNormBank + "-" + thirdNormBank;
			} else {//different formatting exception
				// Fewer than 16 digits, or 16 to 17 digits after a letter prefix: the result is
				// the digits alone with no dashes, so "1234-5678" gives "12345678".
				normalizedBankszamla = numInBankszamla;
			}
			return normalizedBankszamla;
		}

		/// <summary>
		/// Weights for the check digit. They repeat every four positions across the whole number,
		/// not per group.
		/// </summary>
		private static readonly int[] NCheck = new[] { 9, 7, 3, 1 };
		/// <summary>
		/// Dashes are removed, so only numbers of 16 or 24 characters pass the length tests (16 to
		/// 24 and a multiple of 8), and a first group of eight zeros is rejected. Every digit but
		/// the last is multiplied by NCheck[i % 4] and added up, and the last digit must equal (10
		/// - sum % 10) % 10. For example, in "1234567812345678" the first fifteen digits sum to
		/// 296, so the check digit must be 4, and the final 8 fails.
		/// </summary>
		private bool validBankszamlaszam(string bankAccountNumber) {
			bankAccountNumber = bankAccountNumber.Replace("-", "");
			if(!string.IsNullOrWhiteSpace(bankAccountNumber) && bankAccountNumber.Length <= 24
				&& bankAccountNumber.Length >= 16 && bankAccountNumber.Length % 8 == 0
				&& !bankAccountNumber.StartsWith("00000000")) {
				int sum = 0;
				for(int i = 0; i < bankAccountNumber.Length - 1; i++) {
					sum += (bankAccountNumber[i] - '0') * NCheck[i % 4];
				}
				return (bankAccountNumber[bankAccountNumber.Length - 1] - '0') == (10 - (sum % 10)) % 10;
			} else return false;
		}
		/// <summary>
		/// Cuts str into consecutive pieces of chunkSize characters and drops a shorter tail, so
		/// Split("1234567890", 4) yields "1234" and "5678". A chunkSize of 0 throws
		/// DivideByZeroException.
		/// </summary>
		private static IEnumerable<string> Split(string str, int chunkSize) {
			return Enumerable.Range(0, str.Length / chunkSize)
				.Select(i => str.Substring(i * chunkSize, chunkSize));
		}

		private void dataGridUtalasLista_DataError(object sender, DataGridViewDataErrorEventArgs e) {
		}

		private void dataGridUtalasLista_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
			if(e.Control is TextBox) {
				TextBox innerTextBox = e.Control as TextBox;
				// The grid can hand back the same editing TextBox for later cells. Removing the
				// handler before adding it keeps a single subscription, so KeyPress runs once per
				// key.
				innerTextBox.KeyPress -= innerTextBox_KeyPress;
				innerTextBox.KeyPress += innerTextBox_KeyPress;
			}
		}
		private void innerTextBox_KeyPress(object sender, KeyPressEventArgs e) {
		}

		private void dataGridUtalasLista_DataSourceChanged(object sender, EventArgs e) {
			try {
				if(gridSelRowIndex < 0) {
					// With an empty grid the index becomes -1, and Rows[-1] throws. The catch
					// swallows this, and any index past the last row, so nothing is selected.
					gridSelRowIndex=dataGridUtalasLista.RowCount - 1;
				}
				dataGridUtalasLista.Rows[gridSelRowIndex].Selected = true;
				dataGridUtalasLista.FirstDisplayedScrollingRowIndex= gridSelRowIndex;
			} catch {
			}
		}
		#endregion

		private void buttonExport_Click(object sender, EventArgs e) {
		}

		private void buttonCancel_Click(object sender, EventArgs e) {
		}






		private void label4_Click(object sender, EventArgs e) {

		}

		private void dataGridUtalasLista_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e) {

		}

		private void dataGridUtalasLista_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e) {

		}

		private void buttonLista_Click(object sender, EventArgs e) {

		}

		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and wires every handler above. AllowUserToAddRows is off, so the
		/// grid shows no blank new row. EditOnEnter starts an edit whenever a cell gets focus,
		/// which is what makes CellBeginEdit save dates during plain navigation. The three header
		/// boxes are read-only, the panel holding Új tétel and Tétel töröl starts disabled, and
		/// with ControlBox off the title bar has no close button.
		/// </summary>
		private void InitializeComponent() {
			this.dataGridUtalasLista = new DataGridView();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.buttonTorol = new Button();
			this.label1 = new Label();
			this.textBoxUtaloNeve = new TextBox();
			this.label2 = new Label();
			this.textBoxUtaloBSzama = new TextBox();
			this.buttonExport = new Button();
			this.label3 = new Label();
			this.textBoxErteknap = new TextBox();
			this.buttonCancel = new Button();
			this.textBoxHelp = new TextBox();
			this.buttonLista = new Button();
			this.buttonUjTetel = new Button();
			this.panelNewDelButtons = new Panel();
			((ISupportInitialize)(this.dataGridUtalasLista)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.panelNewDelButtons.SuspendLayout();
			this.SuspendLayout();
			//
			// dataGridUtalasLista
			//
			this.dataGridUtalasLista.AllowUserToAddRows = false;
			this.dataGridUtalasLista.BorderStyle = BorderStyle.None;
			this.dataGridUtalasLista.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridUtalasLista.Cursor = Cursors.Default;
			this.dataGridUtalasLista.Dock = DockStyle.Fill;
			this.dataGridUtalasLista.EditMode = DataGridViewEditMode.EditOnEnter;
			this.dataGridUtalasLista.Location = new Point(3, 3);
			this.dataGridUtalasLista.Name = "dataGridUtalasLista";
			this.dataGridUtalasLista.ShowEditingIcon = false;
			this.dataGridUtalasLista.Size = new Size(1050, 410);
			this.dataGridUtalasLista.TabIndex = 0;
			this.dataGridUtalasLista.DataSourceChanged += new EventHandler(this.dataGridUtalasLista_DataSourceChanged);
			this.dataGridUtalasLista.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dataGridUtalasLista_CellBeginEdit);
			this.dataGridUtalasLista.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridUtalasLista_CellEndEdit);
			this.dataGridUtalasLista.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridUtalasLista_CellFormatting);
			this.dataGridUtalasLista.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridUtalasLista_CellValueChanged);
			this.dataGridUtalasLista.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dataGridUtalasLista_DataBindingComplete);
			this.dataGridUtalasLista.DataError += new DataGridViewDataErrorEventHandler(this.dataGridUtalasLista_DataError);
			this.dataGridUtalasLista.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataGridUtalasLista_EditingControlShowing);
			this.dataGridUtalasLista.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.dataGridUtalasLista_RowsRemoved);
			//
			// tableLayoutPanel1
			//
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.dataGridUtalasLista, 0, 0);
			this.tableLayoutPanel1.Location = new Point(2, 45);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 416F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 416F));
			this.tableLayoutPanel1.Size = new Size(1056, 416);
			this.tableLayoutPanel1.TabIndex = 1;
			//
			// buttonTorol
			//
			this.buttonTorol.Location = new Point(89, 0);
			this.buttonTorol.Name = "buttonTorol";
			this.buttonTorol.Size = new Size(75, 50);
			this.buttonTorol.TabIndex = 3;
			this.buttonTorol.TabStop = false;
			this.buttonTorol.Text = "Tétel töröl";
			this.buttonTorol.UseVisualStyleBackColor = true;
			this.buttonTorol.Click += new EventHandler(this.buttonTorol_Click);
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new Point(7, 13);
			this.label1.Name = "label1";
			this.label1.Size = new Size(62, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "Utaló neve:";
			//
			// textBoxUtaloNeve
			//
			this.textBoxUtaloNeve.Location = new Point(72, 10);
			this.textBoxUtaloNeve.Name = "textBoxUtaloNeve";
			this.textBoxUtaloNeve.ReadOnly = true;
			this.textBoxUtaloNeve.Size = new Size(217, 20);
			this.textBoxUtaloNeve.TabIndex = 5;
			this.textBoxUtaloNeve.TabStop = false;
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new Point(298, 13);
			this.label2.Name = "label2";
			this.label2.Size = new Size(124, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "Utaló bankszámlaszáma:";
			//
			// textBoxUtaloBSzama
			//
			this.textBoxUtaloBSzama.Location = new Point(426, 10);
			this.textBoxUtaloBSzama.Name = "textBoxUtaloBSzama";
			this.textBoxUtaloBSzama.ReadOnly = true;
			this.textBoxUtaloBSzama.Size = new Size(163, 20);
			this.textBoxUtaloBSzama.TabIndex = 7;
			this.textBoxUtaloBSzama.TabStop = false;
			this.textBoxUtaloBSzama.TextAlign = HorizontalAlignment.Center;
			this.textBoxUtaloBSzama.TextChanged += new EventHandler(this.textBoxUtaloBSzama_TextChanged);
			//
			// buttonExport
			//
			this.buttonExport.Location = new Point(806, 465);
			this.buttonExport.Name = "buttonExport";
			this.buttonExport.Size = new Size(160, 50);
			this.buttonExport.TabIndex = 8;
			this.buttonExport.TabStop = false;
			this.buttonExport.Text = "Utalás Fájl Export";
			this.buttonExport.UseVisualStyleBackColor = true;
			this.buttonExport.Click += new EventHandler(this.buttonExport_Click);
			//
			// label3
			//
			this.label3.AutoSize = true;
			this.label3.Location = new Point(894, 13);
			this.label3.Name = "label3";
			this.label3.Size = new Size(53, 13);
			this.label3.TabIndex = 9;
			this.label3.Text = "Értéknap:";
			//
			// textBoxErteknap
			//
			this.textBoxErteknap.Location = new Point(955, 10);
			this.textBoxErteknap.Name = "textBoxErteknap";
			this.textBoxErteknap.ReadOnly = true;
			this.textBoxErteknap.Size = new Size(84, 20);
			this.textBoxErteknap.TabIndex = 10;
			this.textBoxErteknap.TabStop = false;
			this.textBoxErteknap.TextAlign = HorizontalAlignment.Center;
			//
			// buttonCancel
			//
			this.buttonCancel.Location = new Point(975, 465);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 50);
			this.buttonCancel.TabIndex = 11;
			this.buttonCancel.TabStop = false;
			this.buttonCancel.Text = "Mégsem";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			//
			// textBoxHelp
			//
			this.textBoxHelp.BorderStyle = BorderStyle.None;
			this.textBoxHelp.Location = new Point(185, 469);
			this.textBoxHelp.Multiline = true;
			this.textBoxHelp.Name = "textBoxHelp";
			this.textBoxHelp.ReadOnly = true;
			this.textBoxHelp.Size = new Size(300, 47);
			this.textBoxHelp.TabIndex = 12;
			this.textBoxHelp.TabStop = false;
			this.textBoxHelp.Text = "Módosításhoz kattintson a táblázatra.\r\nMozgás a sorok és oszlopok között: Fel-Le, Jobbra-Balra nyilak\r\nMódosítás tárolása: Enter vagy TAB";
			//
			// buttonLista
			//
			this.buttonLista.Location = new Point(722, 465);
			this.buttonLista.Name = "buttonLista";
			this.buttonLista.Size = new Size(75, 50);
			this.buttonLista.TabIndex = 13;
			this.buttonLista.Text = "Lista";
			this.buttonLista.UseVisualStyleBackColor = true;
			this.buttonLista.Click += new EventHandler(this.buttonLista_Click);
			//
			// buttonUjTetel
			//
			this.buttonUjTetel.Location = new Point(0, 0);
			this.buttonUjTetel.Name = "buttonUjTetel";
			this.buttonUjTetel.Size = new Size(75, 50);
			this.buttonUjTetel.TabIndex = 14;
			this.buttonUjTetel.Text = "Új tétel";
			this.buttonUjTetel.UseVisualStyleBackColor = true;
			this.buttonUjTetel.Click += new EventHandler(this.buttonUjTetel_Click);
			//
			// panelNewDelButtons
			//
			this.panelNewDelButtons.Controls.Add(this.buttonUjTetel);
			this.panelNewDelButtons.Controls.Add(this.buttonTorol);
			this.panelNewDelButtons.Enabled = false;
			this.panelNewDelButtons.Location = new Point(5, 465);
			this.panelNewDelButtons.Name = "panelNewDelButtons";
			this.panelNewDelButtons.Size = new Size(166, 50);
			this.panelNewDelButtons.TabIndex = 15;
			//
			// FormUtalasListaElonezet
			//
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(1060, 521);
			this.ControlBox = false;
			this.Controls.Add(this.panelNewDelButtons);
			this.Controls.Add(this.buttonLista);
			this.Controls.Add(this.textBoxHelp);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.textBoxErteknap);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.buttonExport);
			this.Controls.Add(this.textBoxUtaloBSzama);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBoxUtaloNeve);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "FormUtalasListaElonezet";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Utalási lista előnézet";
			this.FormClosing += new FormClosingEventHandler(this.FormUtalasListaElonezet_FormClosing);
			((ISupportInitialize)(this.dataGridUtalasLista)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.panelNewDelButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
