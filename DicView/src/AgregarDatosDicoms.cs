/*
 * Modal form that gathers patient and study fields for a DICOM file about to be written. The
 * caller shows it, checks GetOperacionCancelada once it has closed, and only then reads the
 * getters. Text fields are returned exactly as typed, combo boxes return their selected text, and
 * both date pickers are reduced to yyyyMMdd strings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DicView
{
    /// <summary>
    /// Pide los datos del paciente y del estudio que se escriben en el archivo DICOM a guardar.
    /// Las fechas se devuelven como texto DICOM yyyymmdd.
    /// </summary>
    public class AgregarDatosDicoms : Form
    {
        /// <summary>
        /// Starts true, and only buttonAceptar_Click sets it false. Closing with Esc, Cancelar or
        /// the title-bar button therefore all leave it true.
        /// </summary>
        private bool flag_operacion_cancelada = true;
        private IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private TextBox textBoxNombrePaciente;
        private TextBox textBoxIDPaciente;
        private DateTimePicker dateTimePickerFechaNacimiento;
        private ComboBox comboBoxSexo;
        private TextBox textBoxNombreDelInstituto;
        private TextBox textBoxNombreDelDoctor;
        private TextBox textBoxDescripcionEstudio;
        private TextBox textBoxNumeroAcceso;
        private ComboBox comboBoxModalidad;
        private DateTimePicker dateTimePickerFechaEstudio;
        private Button buttonAceptar;
        private Button buttonCancelar;

        public AgregarDatosDicoms()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Cerrar la ventana sin Aceptar cuenta como cancelar.
        /// </summary>
        private void buttonAceptar_Click(object sender, EventArgs e)
        {
            // Set before Close so the result is final by the time the caller's ShowDialog returns.
            this.flag_operacion_cancelada = false;
            this.Close();
        }

        private void buttonCancelar_Click(object sender, EventArgs e)
        {
            this.flag_operacion_cancelada = true;
            this.Close();
        }

        /// <summary>
        /// Check this first. The getters still return whatever the controls hold even after a
        /// cancel.
        /// </summary>
        public bool GetOperacionCancelada()
        {
            return this.flag_operacion_cancelada;
        }

        public string GetNombrePaciente()
        {
            return this.textBoxNombrePaciente.Text;
        }

        public string GetIDPaciente()
        {
            return this.textBoxIDPaciente.Text;
        }

        public string GetFechaDeNacimientoDelPaciente()
        {
            // Only the date part of Value is kept; 5 March 1980 becomes "19800305", and any time
            // of day is dropped.
            return this.dateTimePickerFechaNacimiento.Value.ToString("yyyyMMdd");
        }

        public string GetSexoPaciente()
        {
            // The list is DropDownList, so the text is always one of "M", "F" or "O", and it is
            // "O" unless the user changes it.
            return this.comboBoxSexo.Text;
        }

        public string GetNombreDelInstituto()
        {
            return this.textBoxNombreDelInstituto.Text;
        }

        public string GetNombreDelDoctor()
        {
            return this.textBoxNombreDelDoctor.Text;
        }

        public string GetDescripcionEstudio()
        {
            return this.textBoxDescripcionEstudio.Text;
        }

        public string GetNumeroAcceso()
        {
            // Free text with no length or character check; any limit must be applied by the
            // caller.
            return this.textBoxNumeroAcceso.Text;
        }

        public string GetModalidad()
        {
            // Limited to the eight codes in the list, with "OT" selected by default.
            return this.comboBoxModalidad.Text;
        }

        public string GetFechaDelEstudio()
        {
            // Same yyyyMMdd reduction as the birth date.
            return this.dateTimePickerFechaEstudio.Value.ToString("yyyyMMdd");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Inputs take tab order 0 to 9 and the buttons 10 and 11. Esc maps to Cancelar, and no
        /// AcceptButton is set, so Enter does not confirm.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.textBoxNombrePaciente = new TextBox();
            this.textBoxIDPaciente = new TextBox();
            this.dateTimePickerFechaNacimiento = new DateTimePicker();
            this.comboBoxSexo = new ComboBox();
            this.textBoxNombreDelInstituto = new TextBox();
            this.textBoxNombreDelDoctor = new TextBox();
            this.textBoxDescripcionEstudio = new TextBox();
            this.textBoxNumeroAcceso = new TextBox();
            this.comboBoxModalidad = new ComboBox();
            this.dateTimePickerFechaEstudio = new DateTimePicker();
            this.buttonAceptar = new Button();
            this.buttonCancelar = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(108, 13);
            this.label1.TabIndex = 20;
            this.label1.Text = "Nombre del paciente:";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Size = new Size(82, 13);
            this.label2.TabIndex = 21;
            this.label2.Text = "ID del paciente:";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 67);
            this.label3.Name = "label3";
            this.label3.Size = new Size(107, 13);
            this.label3.TabIndex = 22;
            this.label3.Text = "Fecha de nacimiento:";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 93);
            this.label4.Name = "label4";
            this.label4.Size = new Size(95, 13);
            this.label4.TabIndex = 23;
            this.label4.Text = "Sexo del paciente:";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 119);
            this.label5.Name = "label5";
            this.label5.Size = new Size(103, 13);
            this.label5.TabIndex = 24;
            this.label5.Text = "Nombre del instituto:";
            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 145);
            this.label6.Name = "label6";
            this.label6.Size = new Size(81, 13);
            this.label6.TabIndex = 25;
            this.label6.Text = "Nombre del Dr.:";
            this.label7.AutoSize = true;
            this.label7.Location = new Point(12, 171);
            this.label7.Name = "label7";
            this.label7.Size = new Size(120, 13);
            this.label7.TabIndex = 26;
            this.label7.Text = "Descripción del estudio:";
            this.label8.AutoSize = true;
            this.label8.Location = new Point(12, 197);
            this.label8.Name = "label8";
            this.label8.Size = new Size(100, 13);
            this.label8.TabIndex = 27;
            this.label8.Text = "Número de acceso:";
            this.label9.AutoSize = true;
            this.label9.Location = new Point(12, 223);
            this.label9.Name = "label9";
            this.label9.Size = new Size(59, 13);
            this.label9.TabIndex = 28;
            this.label9.Text = "Modalidad:";
            this.label10.AutoSize = true;
            this.label10.Location = new Point(12, 249);
            this.label10.Name = "label10";
            this.label10.Size = new Size(94, 13);
            this.label10.TabIndex = 29;
            this.label10.Text = "Fecha del estudio:";
            this.textBoxNombrePaciente.Location = new Point(150, 12);
            this.textBoxNombrePaciente.Name = "textBoxNombrePaciente";
            this.textBoxNombrePaciente.Size = new Size(240, 20);
            this.textBoxNombrePaciente.TabIndex = 0;
            this.textBoxIDPaciente.Location = new Point(150, 38);
            this.textBoxIDPaciente.Name = "textBoxIDPaciente";
            this.textBoxIDPaciente.Size = new Size(240, 20);
            this.textBoxIDPaciente.TabIndex = 1;
            this.dateTimePickerFechaNacimiento.CustomFormat = "dd/MM/yyyy";
            this.dateTimePickerFechaNacimiento.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerFechaNacimiento.Location = new Point(150, 64);
            this.dateTimePickerFechaNacimiento.Name = "dateTimePickerFechaNacimiento";
            this.dateTimePickerFechaNacimiento.Size = new Size(240, 20);
            this.dateTimePickerFechaNacimiento.TabIndex = 2;
            this.comboBoxSexo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSexo.Items.AddRange(new object[] { "M", "F", "O" });
            this.comboBoxSexo.Location = new Point(150, 90);
            this.comboBoxSexo.Name = "comboBoxSexo";
            this.comboBoxSexo.Size = new Size(240, 21);
            this.comboBoxSexo.TabIndex = 3;
            this.comboBoxSexo.SelectedIndex = 2;
            this.textBoxNombreDelInstituto.Location = new Point(150, 116);
            this.textBoxNombreDelInstituto.Name = "textBoxNombreDelInstituto";
            this.textBoxNombreDelInstituto.Size = new Size(240, 20);
            this.textBoxNombreDelInstituto.TabIndex = 4;
            this.textBoxNombreDelDoctor.Location = new Point(150, 142);
            this.textBoxNombreDelDoctor.Name = "textBoxNombreDelDoctor";
            this.textBoxNombreDelDoctor.Size = new Size(240, 20);
            this.textBoxNombreDelDoctor.TabIndex = 5;
            this.textBoxDescripcionEstudio.Location = new Point(150, 168);
            this.textBoxDescripcionEstudio.Name = "textBoxDescripcionEstudio";
            this.textBoxDescripcionEstudio.Size = new Size(240, 20);
            this.textBoxDescripcionEstudio.TabIndex = 6;
            this.textBoxNumeroAcceso.Location = new Point(150, 194);
            this.textBoxNumeroAcceso.Name = "textBoxNumeroAcceso";
            this.textBoxNumeroAcceso.Size = new Size(240, 20);
            this.textBoxNumeroAcceso.TabIndex = 7;
            this.comboBoxModalidad.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxModalidad.Items.AddRange(new object[] { "OT", "XA", "RF", "CR", "DX", "US", "CT", "MR" });
            this.comboBoxModalidad.Location = new Point(150, 220);
            this.comboBoxModalidad.Name = "comboBoxModalidad";
            this.comboBoxModalidad.Size = new Size(240, 21);
            this.comboBoxModalidad.TabIndex = 8;
            this.comboBoxModalidad.SelectedIndex = 0;
            this.dateTimePickerFechaEstudio.CustomFormat = "dd/MM/yyyy";
            this.dateTimePickerFechaEstudio.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerFechaEstudio.Location = new Point(150, 246);
            this.dateTimePickerFechaEstudio.Name = "dateTimePickerFechaEstudio";
            this.dateTimePickerFechaEstudio.Size = new Size(240, 20);
            this.dateTimePickerFechaEstudio.TabIndex = 9;
            this.buttonAceptar.Location = new Point(234, 282);
            this.buttonAceptar.Name = "buttonAceptar";
            this.buttonAceptar.Size = new Size(75, 25);
            this.buttonAceptar.TabIndex = 10;
            this.buttonAceptar.Text = "&Aceptar";
            this.buttonAceptar.UseVisualStyleBackColor = true;
            this.buttonAceptar.Click += new EventHandler(this.buttonAceptar_Click);
            this.buttonCancelar.Location = new Point(315, 282);
            this.buttonCancelar.Name = "buttonCancelar";
            this.buttonCancelar.Size = new Size(75, 25);
            this.buttonCancelar.TabIndex = 11;
            this.buttonCancelar.Text = "&Cancelar";
            this.buttonCancelar.UseVisualStyleBackColor = true;
            this.buttonCancelar.Click += new EventHandler(this.buttonCancelar_Click);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancelar;
            this.ClientSize = new Size(404, 320);
            this.Controls.Add(this.buttonCancelar);
            this.Controls.Add(this.buttonAceptar);
            this.Controls.Add(this.dateTimePickerFechaEstudio);
            this.Controls.Add(this.comboBoxModalidad);
            this.Controls.Add(this.textBoxNumeroAcceso);
            this.Controls.Add(this.textBoxDescripcionEstudio);
            this.Controls.Add(this.textBoxNombreDelDoctor);
            this.Controls.Add(this.textBoxNombreDelInstituto);
            this.Controls.Add(this.comboBoxSexo);
            this.Controls.Add(this.dateTimePickerFechaNacimiento);
            this.Controls.Add(this.textBoxIDPaciente);
            this.Controls.Add(this.textBoxNombrePaciente);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AgregarDatosDicoms";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Datos del archivo DICOM";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
