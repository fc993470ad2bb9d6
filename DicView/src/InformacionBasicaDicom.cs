/*
 * Shows basic DICOM patient and study fields in a fixed-size dialog of read-only, centered text
 * boxes. The caller fills the boxes through the Set methods before showing the form. Most of those
 * methods replace an empty string with "N/D"; the two date setters do not. After the dialog
 * closes, the caller reads GetInfoAvanzada to learn whether the user clicked "Más información"
 * rather than "Salir".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DicView
{
    public class InformacionBasicaDicom : Form
    {
        /// <summary>
        /// Set to true only in the "Más información" handler and read back through GetInfoAvanzada.
        /// </summary>
        private bool flag_ver_info_avanzada = false;
        /// <summary>
        /// Dispose checks this container for null before disposing it.
        /// </summary>
        private IContainer components;
        private Label label9;
        private Button buttonCancelar;
        private Button buttonAceptar;
        private Label label8;
        private Label label7;
        private TextBox textBoxDescripcionEstudio;
        private TextBox textBoxNombreDelDoctor;
        private Label label6;
        private Label label5;
        private TextBox textBoxNombreDelInstituto;
        private Label label4;
        private TextBox textBoxNumeroSerie;
        private Label label3;
        private TextBox textBoxNumeroEstudio;
        private TextBox textBoxNombrePaciente;
        private Label label2;
        private Label label1;
        private TextBox textBoxSexo;
        private TextBox textBoxEquipamiento;
        private Label label10;
        private TextBox textBoxFabricante;
        private Label label11;
        private TextBox textBoxFechaNacimiento;
        private TextBox textBoxFechaEstudio;
        private TextBox textBoxIDPaciente;
        private Label label12;

        public InformacionBasicaDicom()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Despite its name, this handles the "Más información" button. It sets the flag and closes
        /// the form. The flag is never cleared, so GetInfoAvanzada keeps returning true for this
        /// instance afterwards.
        /// </summary>
        private void buttonCancelar_Click(object sender, EventArgs e)
        {
            this.flag_ver_info_avanzada = true;
            this.Close();
        }

        /// <summary>
        /// Closing a form shown with ShowDialog does not dispose it, so the caller can still read
        /// GetInfoAvanzada. Hide would end the dialog too, but under Mono it leaves the main window
        /// disabled.
        /// </summary>
        private void buttonAceptar_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Call after the dialog has closed. It returns true only if "Más información" was clicked
        /// on this instance.
        /// </summary>
        public bool GetInfoAvanzada()
        {
            return this.flag_ver_info_avanzada;
        }

        /// <summary>
        /// dato must not be null, because Equals is called on it. Only the exact empty string is
        /// replaced: "" shows "N/D", but " " is shown as a blank-looking space.
        /// </summary>
        public void SetNombrePaciente(string dato)
        {
            if (dato.Equals(""))
            {
                dato = "N/D";
            }
            this.textBoxNombrePaciente.Text = dato;
        }

        /// <summary>
        /// Writes to textBoxNumeroEstudio, the box whose label reads "Número de acceso:", despite
        /// the box's name.
        /// </summary>
        public void SetNumeroAcceso(string dato)
        {
            if (dato.Equals(""))
            {
                dato = "N/D";
            }
            this.textBoxNumeroEstudio.Text = dato;
        }

        public void SetIDPaciente(string dato)
        {
            if (dato.Equals(""))
            {
                dato = "N/D";
            }
            this.textBoxIDPaciente.Text = dato;
        }

        public void SetNumeroSerie(string dato)
        {
            if (dato.Equals(""))
            {
                dato = "N/D";
            }
            this.textBoxNumeroSerie.Text = dato;
        }

        public void SetSexoPaciente(string dato)
        {
            if (dato.Equals(""))
            {
                dato = "N/D";
            }
            this.textBoxSexo.Text = dato;
        }

        public void SetNombreInstituto(string dato)
        {
            if (dato.Equals(""))
            {
                dato = "N/D";
            }
            this.textBoxNombreDelInstituto.Text = dato;
        }

        public void SetNombreDoctor(string dato)
        {
            if (dato.Equals(""))
            {
                dato = "N/D";
            }
            this.textBoxNombreDelDoctor.Text = dato;
        }

        public void SetDescripcionEstudio(string dato)
        {
            if (dato.Equals(""))
            {
                dato = "N/D";
            }
            this.textBoxDescripcionEstudio.Text = dato;
        }

        public void SetEquipamiento(string dato)
        {
            if (dato.Equals(""))
            {
                dato = "N/D";
            }
            this.textBoxEquipamiento.Text = dato;
        }

        public void SetFabricante(string dato)
        {
            if (dato.Equals(""))
            {
                dato = "N/D";
            }
            this.textBoxFabricante.Text = dato;
        }

        /// <summary>
        /// Unlike the other setters, an empty string is shown as is, so a missing date leaves the
        /// box blank instead of showing "N/D".
        /// </summary>
        public void SetFechaNacimiento(string dato)
        {
            this.textBoxFechaNacimiento.Text = dato;
        }

        public void SetFechaEstudio(string dato)
        {
            this.textBoxFechaEstudio.Text = dato;
        }

        /// <summary>
        /// Moves focus off the first tab stop onto "Salir", so pressing Enter right away closes the
        /// dialog without setting the advanced-info flag.
        /// </summary>
        private void InformacionBasicaDicom_Shown(object sender, EventArgs e)
        {
            this.buttonAceptar.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is absolute: labels on the left, value boxes from x=138. The two date boxes start
        /// at x=189 and are 198 wide because their labels are longer. The form icon is loaded from
        /// the form's resources under "$this.Icon".
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(InformacionBasicaDicom));
            this.label9 = new Label();
            this.buttonCancelar = new Button();
            this.buttonAceptar = new Button();
            this.label8 = new Label();
            this.label7 = new Label();
            this.textBoxDescripcionEstudio = new TextBox();
            this.textBoxNombreDelDoctor = new TextBox();
            this.label6 = new Label();
            this.label5 = new Label();
            this.textBoxNombreDelInstituto = new TextBox();
            this.label4 = new Label();
            this.textBoxNumeroSerie = new TextBox();
            this.label3 = new Label();
            this.textBoxNumeroEstudio = new TextBox();
            this.textBoxNombrePaciente = new TextBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.textBoxSexo = new TextBox();
            this.textBoxEquipamiento = new TextBox();
            this.label10 = new Label();
            this.textBoxFabricante = new TextBox();
            this.label11 = new Label();
            this.textBoxFechaNacimiento = new TextBox();
            this.textBoxFechaEstudio = new TextBox();
            this.textBoxIDPaciente = new TextBox();
            this.label12 = new Label();
            this.SuspendLayout();
            this.label9.AutoSize = true;
            this.label9.Location = new Point(37, 119);
            this.label9.Name = "label9";
            this.label9.Size = new Size(95, 13);
            this.label9.TabIndex = 41;
            this.label9.Text = "Sexo del paciente:";
            this.buttonCancelar.Location = new Point(16, 334);
            this.buttonCancelar.Name = "buttonCancelar";
            this.buttonCancelar.Size = new Size(94, 25);
            this.buttonCancelar.TabIndex = 39;
            this.buttonCancelar.Text = "&Más información";
            this.buttonCancelar.UseVisualStyleBackColor = true;
            this.buttonCancelar.Click += new EventHandler(this.buttonCancelar_Click);
            this.buttonAceptar.Location = new Point(314, 334);
            this.buttonAceptar.Name = "buttonAceptar";
            this.buttonAceptar.Size = new Size(75, 25);
            this.buttonAceptar.TabIndex = 38;
            this.buttonAceptar.Text = "&Salir";
            this.buttonAceptar.UseVisualStyleBackColor = true;
            this.buttonAceptar.Click += new EventHandler(this.buttonAceptar_Click);
            this.label8.AutoSize = true;
            this.label8.Location = new Point(89, 305);
            this.label8.Name = "label8";
            this.label8.Size = new Size(94, 13);
            this.label8.TabIndex = 35;
            this.label8.Text = "Fecha del estudio:";
            this.label7.AutoSize = true;
            this.label7.Location = new Point(13, 279);
            this.label7.Name = "label7";
            this.label7.Size = new Size(170, 13);
            this.label7.TabIndex = 34;
            this.label7.Text = "Fecha de nacimiento del paciente:";
            this.textBoxDescripcionEstudio.Location = new Point(138, 195);
            this.textBoxDescripcionEstudio.Name = "textBoxDescripcionEstudio";
            this.textBoxDescripcionEstudio.ReadOnly = true;
            this.textBoxDescripcionEstudio.Size = new Size(249, 20);
            this.textBoxDescripcionEstudio.TabIndex = 33;
            this.textBoxDescripcionEstudio.TextAlign = HorizontalAlignment.Center;
            this.textBoxNombreDelDoctor.Location = new Point(138, 169);
            this.textBoxNombreDelDoctor.Name = "textBoxNombreDelDoctor";
            this.textBoxNombreDelDoctor.ReadOnly = true;
            this.textBoxNombreDelDoctor.Size = new Size(249, 20);
            this.textBoxNombreDelDoctor.TabIndex = 32;
            this.textBoxNombreDelDoctor.TextAlign = HorizontalAlignment.Center;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(51, 172);
            this.label6.Name = "label6";
            this.label6.Size = new Size(81, 13);
            this.label6.TabIndex = 31;
            this.label6.Text = "Nombre del Dr.:";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 198);
            this.label5.Name = "label5";
            this.label5.Size = new Size(120, 13);
            this.label5.TabIndex = 30;
            this.label5.Text = "Descripción del estudio:";
            this.textBoxNombreDelInstituto.Location = new Point(138, 143);
            this.textBoxNombreDelInstituto.Name = "textBoxNombreDelInstituto";
            this.textBoxNombreDelInstituto.ReadOnly = true;
            this.textBoxNombreDelInstituto.Size = new Size(249, 20);
            this.textBoxNombreDelInstituto.TabIndex = 29;
            this.textBoxNombreDelInstituto.TextAlign = HorizontalAlignment.Center;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(29, 146);
            this.label4.Name = "label4";
            this.label4.Size = new Size(103, 13);
            this.label4.TabIndex = 28;
            this.label4.Text = "Nombre del instituto:";
            this.textBoxNumeroSerie.Location = new Point(138, 90);
            this.textBoxNumeroSerie.Name = "textBoxNumeroSerie";
            this.textBoxNumeroSerie.ReadOnly = true;
            this.textBoxNumeroSerie.Size = new Size(249, 20);
            this.textBoxNumeroSerie.TabIndex = 27;
            this.textBoxNumeroSerie.TextAlign = HorizontalAlignment.Center;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(34, 93);
            this.label3.Name = "label3";
            this.label3.Size = new Size(98, 13);
            this.label3.TabIndex = 26;
            this.label3.Text = "Número de la serie:";
            this.textBoxNumeroEstudio.Location = new Point(138, 64);
            this.textBoxNumeroEstudio.Name = "textBoxNumeroEstudio";
            this.textBoxNumeroEstudio.ReadOnly = true;
            this.textBoxNumeroEstudio.Size = new Size(249, 20);
            this.textBoxNumeroEstudio.TabIndex = 25;
            this.textBoxNumeroEstudio.TextAlign = HorizontalAlignment.Center;
            this.textBoxNombrePaciente.AccessibleRole = AccessibleRole.TitleBar;
            this.textBoxNombrePaciente.Cursor = Cursors.IBeam;
            this.textBoxNombrePaciente.Location = new Point(138, 12);
            this.textBoxNombrePaciente.Name = "textBoxNombrePaciente";
            this.textBoxNombrePaciente.ReadOnly = true;
            this.textBoxNombrePaciente.Size = new Size(249, 20);
            this.textBoxNombrePaciente.TabIndex = 24;
            this.textBoxNombrePaciente.TextAlign = HorizontalAlignment.Center;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(32, 67);
            this.label2.Name = "label2";
            this.label2.Size = new Size(100, 13);
            this.label2.TabIndex = 23;
            this.label2.Text = "Número de acceso:";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(24, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(108, 13);
            this.label1.TabIndex = 22;
            this.label1.Text = "Nombre del paciente:";
            this.textBoxSexo.Location = new Point(138, 116);
            this.textBoxSexo.Name = "textBoxSexo";
            this.textBoxSexo.ReadOnly = true;
            this.textBoxSexo.Size = new Size(249, 20);
            this.textBoxSexo.TabIndex = 42;
            this.textBoxSexo.TextAlign = HorizontalAlignment.Center;
            this.textBoxEquipamiento.Location = new Point(138, 221);
            this.textBoxEquipamiento.Name = "textBoxEquipamiento";
            this.textBoxEquipamiento.ReadOnly = true;
            this.textBoxEquipamiento.Size = new Size(249, 20);
            this.textBoxEquipamiento.TabIndex = 44;
            this.textBoxEquipamiento.TextAlign = HorizontalAlignment.Center;
            this.label10.AutoSize = true;
            this.label10.Location = new Point(58, 224);
            this.label10.Name = "label10";
            this.label10.Size = new Size(74, 13);
            this.label10.TabIndex = 43;
            this.label10.Text = "Equipamiento:";
            this.textBoxFabricante.Location = new Point(138, 247);
            this.textBoxFabricante.Name = "textBoxFabricante";
            this.textBoxFabricante.ReadOnly = true;
            this.textBoxFabricante.Size = new Size(249, 20);
            this.textBoxFabricante.TabIndex = 46;
            this.textBoxFabricante.TextAlign = HorizontalAlignment.Center;
            this.label11.AutoSize = true;
            this.label11.Location = new Point(72, 250);
            this.label11.Name = "label11";
            this.label11.Size = new Size(60, 13);
            this.label11.TabIndex = 45;
            this.label11.Text = "Fabricante:";
            this.textBoxFechaNacimiento.Location = new Point(189, 276);
            this.textBoxFechaNacimiento.Name = "textBoxFechaNacimiento";
            this.textBoxFechaNacimiento.ReadOnly = true;
            this.textBoxFechaNacimiento.Size = new Size(198, 20);
            this.textBoxFechaNacimiento.TabIndex = 47;
            this.textBoxFechaNacimiento.TextAlign = HorizontalAlignment.Center;
            this.textBoxFechaEstudio.Location = new Point(189, 302);
            this.textBoxFechaEstudio.Name = "textBoxFechaEstudio";
            this.textBoxFechaEstudio.ReadOnly = true;
            this.textBoxFechaEstudio.Size = new Size(198, 20);
            this.textBoxFechaEstudio.TabIndex = 48;
            this.textBoxFechaEstudio.TextAlign = HorizontalAlignment.Center;
            this.textBoxIDPaciente.Location = new Point(138, 38);
            this.textBoxIDPaciente.Name = "textBoxIDPaciente";
            this.textBoxIDPaciente.ReadOnly = true;
            this.textBoxIDPaciente.Size = new Size(249, 20);
            this.textBoxIDPaciente.TabIndex = 49;
            this.textBoxIDPaciente.TextAlign = HorizontalAlignment.Center;
            this.label12.AutoSize = true;
            this.label12.Location = new Point(50, 41);
            this.label12.Name = "label12";
            this.label12.Size = new Size(82, 13);
            this.label12.TabIndex = 50;
            this.label12.Text = "ID del paciente:";
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(401, 374);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.textBoxIDPaciente);
            this.Controls.Add(this.textBoxFechaEstudio);
            this.Controls.Add(this.textBoxFechaNacimiento);
            this.Controls.Add(this.textBoxFabricante);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.textBoxEquipamiento);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.textBoxSexo);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.buttonCancelar);
            this.Controls.Add(this.buttonAceptar);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textBoxDescripcionEstudio);
            this.Controls.Add(this.textBoxNombreDelDoctor);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBoxNombreDelInstituto);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxNumeroSerie);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxNumeroEstudio);
            this.Controls.Add(this.textBoxNombrePaciente);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InformacionBasicaDicom";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Información Básica Dicom";
            this.Shown += new EventHandler(this.InformacionBasicaDicom_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
