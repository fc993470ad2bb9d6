namespace DicView
{
    partial class VentanaPrincipal
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VentanaPrincipal));
            this.buttonAbrir = new System.Windows.Forms.Button();
            this.pictureBoxPrevia4 = new System.Windows.Forms.PictureBox();
            this.pictureBoxPrevia3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxPrevia2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxPrevia1 = new System.Windows.Forms.PictureBox();
            this.buttonSalir = new System.Windows.Forms.Button();
            this.panelMensaje = new System.Windows.Forms.Panel();
            this.trackBarVelocidad = new System.Windows.Forms.TrackBar();
            this.labelMensaje2 = new System.Windows.Forms.Label();
            this.buttonRetrocesoPasoAPaso = new System.Windows.Forms.Button();
            this.labelMensaje = new System.Windows.Forms.Label();
            this.buttonRetroceso = new System.Windows.Forms.Button();
            this.buttonAvancePasoAPaso = new System.Windows.Forms.Button();
            this.buttonParar = new System.Windows.Forms.Button();
            this.buttonAvance = new System.Windows.Forms.Button();
            this.trackBarVideo = new System.Windows.Forms.TrackBar();
            this.panelIconos = new System.Windows.Forms.Panel();
            this.checkBoxFiltro = new System.Windows.Forms.CheckBox();
            this.checkBoxRealceContraste = new System.Windows.Forms.CheckBox();
            this.buttonRestaurar = new System.Windows.Forms.Button();
            this.buttonAcercaDe = new System.Windows.Forms.Button();
            this.buttonMediciones = new System.Windows.Forms.Button();
            this.checkBoxSUB = new System.Windows.Forms.CheckBox();
            this.buttonMascara = new System.Windows.Forms.Button();
            this.buttonImprimir = new System.Windows.Forms.Button();
            this.buttonGuardar = new System.Windows.Forms.Button();
            this.buttonInfoDicom = new System.Windows.Forms.Button();
            this.buttonInfoTexto = new System.Windows.Forms.Button();
            this.comboBoxModoTrabajo = new System.Windows.Forms.ComboBox();
            this.panelPrincipal = new System.Windows.Forms.Panel();
            this.buttonElementoAnterior = new System.Windows.Forms.Button();
            this.buttonElementoSiguiente = new System.Windows.Forms.Button();
            this.Viewer = new AxDicomObjects.AxDicomViewer();
            this.panelPrevias = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonPaginaSiguiente = new System.Windows.Forms.Button();
            this.buttonPaginaAnterior = new System.Windows.Forms.Button();
            this.pictureBoxPrevia8 = new System.Windows.Forms.PictureBox();
            this.pictureBoxPrevia7 = new System.Windows.Forms.PictureBox();
            this.pictureBoxPrevia6 = new System.Windows.Forms.PictureBox();
            this.pictureBoxPrevia5 = new System.Windows.Forms.PictureBox();
            this.toolTipDicView = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrevia4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrevia3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrevia2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrevia1)).BeginInit();
            this.panelMensaje.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVelocidad)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVideo)).BeginInit();
            this.panelIconos.SuspendLayout();
            this.panelPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Viewer)).BeginInit();
            this.panelPrevias.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrevia8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrevia7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrevia6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrevia5)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonAbrir
            // 
            this.buttonAbrir.Image = ((System.Drawing.Image)(resources.GetObject("buttonAbrir.Image")));
            this.buttonAbrir.Location = new System.Drawing.Point(11, 3);
            this.buttonAbrir.Name = "buttonAbrir";
            this.buttonAbrir.Size = new System.Drawing.Size(65, 41);
            this.buttonAbrir.TabIndex = 1;
            this.buttonAbrir.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolTipDicView.SetToolTip(this.buttonAbrir, "Abir otros estudios.");
            this.buttonAbrir.UseVisualStyleBackColor = true;
            this.buttonAbrir.Click += new System.EventHandler(this.buttonAbrir_Click);
            // 
            // pictureBoxPrevia4
            // 
            this.pictureBoxPrevia4.BackColor = System.Drawing.Color.Black;
            this.pictureBoxPrevia4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxPrevia4.InitialImage = null;
            this.pictureBoxPrevia4.Location = new System.Drawing.Point(0, 768);
            this.pictureBoxPrevia4.Name = "pictureBoxPrevia4";
            this.pictureBoxPrevia4.Size = new System.Drawing.Size(320, 256);
            this.pictureBoxPrevia4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxPrevia4.TabIndex = 29;
            this.pictureBoxPrevia4.TabStop = false;
            this.pictureBoxPrevia4.Click += new System.EventHandler(this.pictureBoxPrevia4_Click);
            this.pictureBoxPrevia4.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxPrevia4_Paint);
            // 
            // pictureBoxPrevia3
            // 
            this.pictureBoxPrevia3.BackColor = System.Drawing.Color.Black;
            this.pictureBoxPrevia3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxPrevia3.Location = new System.Drawing.Point(0, 512);
            this.pictureBoxPrevia3.Name = "pictureBoxPrevia3";
            this.pictureBoxPrevia3.Size = new System.Drawing.Size(320, 256);
            this.pictureBoxPrevia3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxPrevia3.TabIndex = 2;
            this.pictureBoxPrevia3.TabStop = false;
            this.pictureBoxPrevia3.Click += new System.EventHandler(this.pictureBoxPrevia3_Click);
            this.pictureBoxPrevia3.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxPrevia3_Paint);
            // 
            // pictureBoxPrevia2
            // 
            this.pictureBoxPrevia2.BackColor = System.Drawing.Color.Black;
            this.pictureBoxPrevia2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxPrevia2.ErrorImage = null;
            this.pictureBoxPrevia2.Location = new System.Drawing.Point(0, 256);
            this.pictureBoxPrevia2.Name = "pictureBoxPrevia2";
            this.pictureBoxPrevia2.Size = new System.Drawing.Size(320, 256);
            this.pictureBoxPrevia2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxPrevia2.TabIndex = 1;
            this.pictureBoxPrevia2.TabStop = false;
            this.pictureBoxPrevia2.Click += new System.EventHandler(this.pictureBoxPrevia2_Click);
            this.pictureBoxPrevia2.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxPrevia2_Paint);
            // 
            // pictureBoxPrevia1
            // 
            this.pictureBoxPrevia1.BackColor = System.Drawing.Color.Black;
            this.pictureBoxPrevia1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxPrevia1.Location = new System.Drawing.Point(3, 78);
            this.pictureBoxPrevia1.Name = "pictureBoxPrevia1";
            this.pictureBoxPrevia1.Size = new System.Drawing.Size(320, 256);
            this.pictureBoxPrevia1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxPrevia1.TabIndex = 0;
            this.pictureBoxPrevia1.TabStop = false;
            this.pictureBoxPrevia1.Click += new System.EventHandler(this.pictureBoxPrevia1_Click);
            this.pictureBoxPrevia1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxPrevia1_Paint);
            // 
            // buttonSalir
            // 
            this.buttonSalir.Image = ((System.Drawing.Image)(resources.GetObject("buttonSalir.Image")));
            this.buttonSalir.Location = new System.Drawing.Point(12, 561);
            this.buttonSalir.Name = "buttonSalir";
            this.buttonSalir.Size = new System.Drawing.Size(64, 41);
            this.buttonSalir.TabIndex = 13;
            this.buttonSalir.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolTipDicView.SetToolTip(this.buttonSalir, "Salir del programa.");
            this.buttonSalir.UseVisualStyleBackColor = true;
            this.buttonSalir.Click += new System.EventHandler(this.buttonSalir_Click);
            // 
            // panelMensaje
            // 
            this.panelMensaje.BackColor = System.Drawing.Color.Black;
            this.panelMensaje.Controls.Add(this.trackBarVelocidad);
            this.panelMensaje.Controls.Add(this.labelMensaje2);
            this.panelMensaje.Controls.Add(this.buttonRetrocesoPasoAPaso);
            this.panelMensaje.Controls.Add(this.labelMensaje);
            this.panelMensaje.Controls.Add(this.buttonRetroceso);
            this.panelMensaje.Controls.Add(this.buttonAvancePasoAPaso);
            this.panelMensaje.Controls.Add(this.buttonParar);
            this.panelMensaje.Controls.Add(this.buttonAvance);
            this.panelMensaje.Controls.Add(this.trackBarVideo);
            this.panelMensaje.ForeColor = System.Drawing.Color.Black;
            this.panelMensaje.Location = new System.Drawing.Point(100, 1024);
            this.panelMensaje.Name = "panelMensaje";
            this.panelMensaje.Size = new System.Drawing.Size(1500, 56);
            this.panelMensaje.TabIndex = 30;
            // 
            // trackBarVelocidad
            // 
            this.trackBarVelocidad.Location = new System.Drawing.Point(805, 23);
            this.trackBarVelocidad.Name = "trackBarVelocidad";
            this.trackBarVelocidad.Size = new System.Drawing.Size(79, 45);
            this.trackBarVelocidad.TabIndex = 24;
            this.trackBarVelocidad.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarVelocidad.ValueChanged += new System.EventHandler(this.trackBarVelocidad_ValueChanged);
            // 
            // labelMensaje2
            // 
            this.labelMensaje2.AutoSize = true;
            this.labelMensaje2.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMensaje2.ForeColor = System.Drawing.Color.Yellow;
            this.labelMensaje2.Location = new System.Drawing.Point(991, 23);
            this.labelMensaje2.Name = "labelMensaje2";
            this.labelMensaje2.Size = new System.Drawing.Size(421, 25);
            this.labelMensaje2.TabIndex = 47;
            this.labelMensaje2.Text = "Botón derecho para cancelar modificación.";
            // 
            // buttonRetrocesoPasoAPaso
            // 
            this.buttonRetrocesoPasoAPaso.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonRetrocesoPasoAPaso.Image = ((System.Drawing.Image)(resources.GetObject("buttonRetrocesoPasoAPaso.Image")));
            this.buttonRetrocesoPasoAPaso.Location = new System.Drawing.Point(673, 22);
            this.buttonRetrocesoPasoAPaso.Name = "buttonRetrocesoPasoAPaso";
            this.buttonRetrocesoPasoAPaso.Size = new System.Drawing.Size(27, 28);
            this.buttonRetrocesoPasoAPaso.TabIndex = 20;
            this.toolTipDicView.SetToolTip(this.buttonRetrocesoPasoAPaso, "Retroceder un frame.");
            this.buttonRetrocesoPasoAPaso.UseVisualStyleBackColor = true;
            this.buttonRetrocesoPasoAPaso.Click += new System.EventHandler(this.buttonRetrocesoPasoAPaso_Click);
            // 
            // labelMensaje
            // 
            this.labelMensaje.AutoSize = true;
            this.labelMensaje.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMensaje.ForeColor = System.Drawing.Color.White;
            this.labelMensaje.Location = new System.Drawing.Point(6, 25);
            this.labelMensaje.Name = "labelMensaje";
            this.labelMensaje.Size = new System.Drawing.Size(503, 25);
            this.labelMensaje.TabIndex = 0;
            this.labelMensaje.Text = "Desplace el mouse presionando el botón izquierdo.";
            // 
            // buttonRetroceso
            // 
            this.buttonRetroceso.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonRetroceso.Image = ((System.Drawing.Image)(resources.GetObject("buttonRetroceso.Image")));
            this.buttonRetroceso.Location = new System.Drawing.Point(640, 22);
            this.buttonRetroceso.Name = "buttonRetroceso";
            this.buttonRetroceso.Size = new System.Drawing.Size(27, 28);
            this.buttonRetroceso.TabIndex = 19;
            this.toolTipDicView.SetToolTip(this.buttonRetroceso, "Reproducir en retroceso.");
            this.buttonRetroceso.UseVisualStyleBackColor = true;
            this.buttonRetroceso.Click += new System.EventHandler(this.buttonRetroceso_Click);
            // 
            // buttonAvancePasoAPaso
            // 
            this.buttonAvancePasoAPaso.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonAvancePasoAPaso.Image = ((System.Drawing.Image)(resources.GetObject("buttonAvancePasoAPaso.Image")));
            this.buttonAvancePasoAPaso.Location = new System.Drawing.Point(739, 22);
            this.buttonAvancePasoAPaso.Name = "buttonAvancePasoAPaso";
            this.buttonAvancePasoAPaso.Size = new System.Drawing.Size(27, 28);
            this.buttonAvancePasoAPaso.TabIndex = 22;
            this.toolTipDicView.SetToolTip(this.buttonAvancePasoAPaso, "Avanzar un frame.");
            this.buttonAvancePasoAPaso.UseVisualStyleBackColor = true;
            this.buttonAvancePasoAPaso.Click += new System.EventHandler(this.buttonAvancePasoAPaso_Click);
            // 
            // buttonParar
            // 
            this.buttonParar.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonParar.Image = ((System.Drawing.Image)(resources.GetObject("buttonParar.Image")));
            this.buttonParar.Location = new System.Drawing.Point(706, 22);
            this.buttonParar.Name = "buttonParar";
            this.buttonParar.Size = new System.Drawing.Size(27, 28);
            this.buttonParar.TabIndex = 21;
            this.toolTipDicView.SetToolTip(this.buttonParar, "Parar la reproducción.");
            this.buttonParar.UseVisualStyleBackColor = true;
            this.buttonParar.Click += new System.EventHandler(this.buttonParar_Click);
            // 
            // buttonAvance
            // 
            this.buttonAvance.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonAvance.Image = ((System.Drawing.Image)(resources.GetObject("buttonAvance.Image")));
            this.buttonAvance.Location = new System.Drawing.Point(772, 22);
            this.buttonAvance.Name = "buttonAvance";
            this.buttonAvance.Size = new System.Drawing.Size(27, 28);
            this.buttonAvance.TabIndex = 23;
            this.toolTipDicView.SetToolTip(this.buttonAvance, "Reproducir.");
            this.buttonAvance.UseVisualStyleBackColor = true;
            this.buttonAvance.Click += new System.EventHandler(this.buttonAvance_Click);
            // 
            // trackBarVideo
            // 
            this.trackBarVideo.BackColor = System.Drawing.Color.Black;
            this.trackBarVideo.Location = new System.Drawing.Point(6, 3);
            this.trackBarVideo.Name = "trackBarVideo";
            this.trackBarVideo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.trackBarVideo.Size = new System.Drawing.Size(1488, 45);
            this.trackBarVideo.TabIndex = 37;
            this.trackBarVideo.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarVideo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trackBarVideo_MouseDown);
            this.trackBarVideo.MouseMove += new System.Windows.Forms.MouseEventHandler(this.trackBarVideo_MouseMove);
            this.trackBarVideo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBarVideo_MouseUp);
            // 
            // panelIconos
            // 
            this.panelIconos.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.panelIconos.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelIconos.BackgroundImage")));
            this.panelIconos.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelIconos.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelIconos.Controls.Add(this.checkBoxFiltro);
            this.panelIconos.Controls.Add(this.checkBoxRealceContraste);
            this.panelIconos.Controls.Add(this.buttonRestaurar);
            this.panelIconos.Controls.Add(this.buttonAcercaDe);
            this.panelIconos.Controls.Add(this.buttonMediciones);
            this.panelIconos.Controls.Add(this.buttonSalir);
            this.panelIconos.Controls.Add(this.buttonAbrir);
            this.panelIconos.Controls.Add(this.checkBoxSUB);
            this.panelIconos.Controls.Add(this.buttonMascara);
            this.panelIconos.Controls.Add(this.buttonImprimir);
            this.panelIconos.Controls.Add(this.buttonGuardar);
            this.panelIconos.Controls.Add(this.buttonInfoDicom);
            this.panelIconos.Controls.Add(this.buttonInfoTexto);
            this.panelIconos.ForeColor = System.Drawing.Color.Black;
            this.panelIconos.Location = new System.Drawing.Point(0, 0);
            this.panelIconos.Name = "panelIconos";
            this.panelIconos.Size = new System.Drawing.Size(100, 1080);
            this.panelIconos.TabIndex = 31;
            // 
            // checkBoxFiltro
            // 
            this.checkBoxFiltro.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxFiltro.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxFiltro.Location = new System.Drawing.Point(11, 189);
            this.checkBoxFiltro.Name = "checkBoxFiltro";
            this.checkBoxFiltro.Size = new System.Drawing.Size(65, 43);
            this.checkBoxFiltro.TabIndex = 5;
            this.checkBoxFiltro.Text = "Filtro";
            this.checkBoxFiltro.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTipDicView.SetToolTip(this.checkBoxFiltro, "Permite aplicar distintos niveles de realce de bordes.");
            this.checkBoxFiltro.UseVisualStyleBackColor = true;
            this.checkBoxFiltro.Click += new System.EventHandler(this.checkBoxFiltro_Click);
            // 
            // checkBoxRealceContraste
            // 
            this.checkBoxRealceContraste.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxRealceContraste.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxRealceContraste.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxRealceContraste.Image")));
            this.checkBoxRealceContraste.Location = new System.Drawing.Point(11, 142);
            this.checkBoxRealceContraste.Name = "checkBoxRealceContraste";
            this.checkBoxRealceContraste.Size = new System.Drawing.Size(65, 43);
            this.checkBoxRealceContraste.TabIndex = 4;
            this.checkBoxRealceContraste.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTipDicView.SetToolTip(this.checkBoxRealceContraste, "Permite realzar el brillo/contraste.");
            this.checkBoxRealceContraste.UseVisualStyleBackColor = true;
            this.checkBoxRealceContraste.Click += new System.EventHandler(this.checkBoxRealceContraste_Click);
            // 
            // buttonRestaurar
            // 
            this.buttonRestaurar.Image = ((System.Drawing.Image)(resources.GetObject("buttonRestaurar.Image")));
            this.buttonRestaurar.Location = new System.Drawing.Point(12, 238);
            this.buttonRestaurar.Name = "buttonRestaurar";
            this.buttonRestaurar.Size = new System.Drawing.Size(64, 35);
            this.buttonRestaurar.TabIndex = 6;
            this.toolTipDicView.SetToolTip(this.buttonRestaurar, "Devuelve la imagen a su estado original.");
            this.buttonRestaurar.UseVisualStyleBackColor = true;
            this.buttonRestaurar.Click += new System.EventHandler(this.buttonRestaurar_Click);
            // 
            // buttonAcercaDe
            // 
            this.buttonAcercaDe.Image = ((System.Drawing.Image)(resources.GetObject("buttonAcercaDe.Image")));
            this.buttonAcercaDe.Location = new System.Drawing.Point(12, 514);
            this.buttonAcercaDe.Name = "buttonAcercaDe";
            this.buttonAcercaDe.Size = new System.Drawing.Size(64, 41);
            this.buttonAcercaDe.TabIndex = 12;
            this.toolTipDicView.SetToolTip(this.buttonAcercaDe, "Acerca de...");
            this.buttonAcercaDe.UseVisualStyleBackColor = true;
            this.buttonAcercaDe.Click += new System.EventHandler(this.buttonAcercaDe_Click);
            // 
            // buttonMediciones
            // 
            this.buttonMediciones.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonMediciones.BackgroundImage")));
            this.buttonMediciones.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonMediciones.Location = new System.Drawing.Point(12, 373);
            this.buttonMediciones.Name = "buttonMediciones";
            this.buttonMediciones.Size = new System.Drawing.Size(64, 41);
            this.buttonMediciones.TabIndex = 9;
            this.toolTipDicView.SetToolTip(this.buttonMediciones, "Realizar mediciones.");
            this.buttonMediciones.UseVisualStyleBackColor = true;
            this.buttonMediciones.Click += new System.EventHandler(this.buttonMediciones_Click);
            // 
            // checkBoxSUB
            // 
            this.checkBoxSUB.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxSUB.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxSUB.Location = new System.Drawing.Point(12, 279);
            this.checkBoxSUB.Name = "checkBoxSUB";
            this.checkBoxSUB.Size = new System.Drawing.Size(64, 43);
            this.checkBoxSUB.TabIndex = 7;
            this.checkBoxSUB.Text = "SUB";
            this.checkBoxSUB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTipDicView.SetToolTip(this.checkBoxSUB, "Sustracción (máscara original DICOM/o seleccionada)");
            this.checkBoxSUB.UseVisualStyleBackColor = true;
            this.checkBoxSUB.Click += new System.EventHandler(this.checkBoxSUB_Click);
            // 
            // buttonMascara
            // 
            this.buttonMascara.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonMascara.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonMascara.Location = new System.Drawing.Point(12, 326);
            this.buttonMascara.Name = "buttonMascara";
            this.buttonMascara.Size = new System.Drawing.Size(64, 41);
            this.buttonMascara.TabIndex = 8;
            this.buttonMascara.Text = "MASC";
            this.toolTipDicView.SetToolTip(this.buttonMascara, "Asignar un frame como máscara para la sustracción.");
            this.buttonMascara.UseVisualStyleBackColor = true;
            this.buttonMascara.Click += new System.EventHandler(this.buttonMascara_Click);
            // 
            // buttonImprimir
            // 
            this.buttonImprimir.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonImprimir.Image = ((System.Drawing.Image)(resources.GetObject("buttonImprimir.Image")));
            this.buttonImprimir.Location = new System.Drawing.Point(12, 467);
            this.buttonImprimir.Name = "buttonImprimir";
            this.buttonImprimir.Size = new System.Drawing.Size(64, 41);
            this.buttonImprimir.TabIndex = 11;
            this.toolTipDicView.SetToolTip(this.buttonImprimir, "Imprimir la imagen actual del visor.");
            this.buttonImprimir.UseVisualStyleBackColor = true;
            this.buttonImprimir.Click += new System.EventHandler(this.buttonImprimir_Click);
            // 
            // buttonGuardar
            // 
            this.buttonGuardar.Image = ((System.Drawing.Image)(resources.GetObject("buttonGuardar.Image")));
            this.buttonGuardar.Location = new System.Drawing.Point(12, 420);
            this.buttonGuardar.Name = "buttonGuardar";
            this.buttonGuardar.Size = new System.Drawing.Size(64, 41);
            this.buttonGuardar.TabIndex = 10;
            this.toolTipDicView.SetToolTip(this.buttonGuardar, "Guardar la imagen actual del visor.");
            this.buttonGuardar.UseVisualStyleBackColor = true;
            this.buttonGuardar.Click += new System.EventHandler(this.buttonGuardar_Click);
            // 
            // buttonInfoDicom
            // 
            this.buttonInfoDicom.Image = ((System.Drawing.Image)(resources.GetObject("buttonInfoDicom.Image")));
            this.buttonInfoDicom.Location = new System.Drawing.Point(12, 50);
            this.buttonInfoDicom.Name = "buttonInfoDicom";
            this.buttonInfoDicom.Size = new System.Drawing.Size(65, 41);
            this.buttonInfoDicom.TabIndex = 2;
            this.toolTipDicView.SetToolTip(this.buttonInfoDicom, "Obtener la información de la imagen DICOM.");
            this.buttonInfoDicom.UseVisualStyleBackColor = true;
            this.buttonInfoDicom.Click += new System.EventHandler(this.buttonInfoDicom_Click);
            // 
            // buttonInfoTexto
            // 
            this.buttonInfoTexto.Image = ((System.Drawing.Image)(resources.GetObject("buttonInfoTexto.Image")));
            this.buttonInfoTexto.Location = new System.Drawing.Point(12, 97);
            this.buttonInfoTexto.Name = "buttonInfoTexto";
            this.buttonInfoTexto.Size = new System.Drawing.Size(65, 41);
            this.buttonInfoTexto.TabIndex = 3;
            this.toolTipDicView.SetToolTip(this.buttonInfoTexto, "Mostrar/quitar los textos con la información básica del estudio.");
            this.buttonInfoTexto.UseVisualStyleBackColor = true;
            this.buttonInfoTexto.Click += new System.EventHandler(this.buttonInfoTexto_Click);
            // 
            // comboBoxModoTrabajo
            // 
            this.comboBoxModoTrabajo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxModoTrabajo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxModoTrabajo.ForeColor = System.Drawing.Color.Black;
            this.comboBoxModoTrabajo.FormattingEnabled = true;
            this.comboBoxModoTrabajo.Items.AddRange(new object[] {
            "Imágenes DICOM",
            "Videos DICOM",
            "BMP",
            "JPEG",
            "RAW-PF05",
            "AVI"});
            this.comboBoxModoTrabajo.Location = new System.Drawing.Point(104, 882);
            this.comboBoxModoTrabajo.Name = "comboBoxModoTrabajo";
            this.comboBoxModoTrabajo.Size = new System.Drawing.Size(139, 24);
            this.comboBoxModoTrabajo.TabIndex = 16;
            this.toolTipDicView.SetToolTip(this.comboBoxModoTrabajo, "Permite seleccionar los distintos formatos de imágenes/videos encontrados en el e" +
        "studio.");
            this.comboBoxModoTrabajo.SelectedIndexChanged += new System.EventHandler(this.comboBoxModoTrabajo_SelectedIndexChanged);
            // 
            // panelPrincipal
            // 
            this.panelPrincipal.BackColor = System.Drawing.Color.Black;
            this.panelPrincipal.Controls.Add(this.buttonElementoAnterior);
            this.panelPrincipal.Controls.Add(this.buttonElementoSiguiente);
            this.panelPrincipal.Controls.Add(this.Viewer);
            this.panelPrincipal.Location = new System.Drawing.Point(100, 0);
            this.panelPrincipal.Name = "panelPrincipal";
            this.panelPrincipal.Size = new System.Drawing.Size(1500, 1024);
            this.panelPrincipal.TabIndex = 25;
            this.panelPrincipal.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelPrincipal_MouseClick);
            this.panelPrincipal.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panelPrincipal_MouseDoubleClick);
            this.panelPrincipal.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelPrincipal_MouseDown);
            this.panelPrincipal.MouseEnter += new System.EventHandler(this.panelPrincipal_MouseEnter);
            this.panelPrincipal.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelPrincipal_MouseMove);
            this.panelPrincipal.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelPrincipal_MouseUp);
            this.panelPrincipal.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.panelPrincipal_PreviewKeyDown);
            // 
            // buttonElementoAnterior
            // 
            this.buttonElementoAnterior.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonElementoAnterior.Image = ((System.Drawing.Image)(resources.GetObject("buttonElementoAnterior.Image")));
            this.buttonElementoAnterior.Location = new System.Drawing.Point(0, 509);
            this.buttonElementoAnterior.Name = "buttonElementoAnterior";
            this.buttonElementoAnterior.Size = new System.Drawing.Size(33, 34);
            this.buttonElementoAnterior.TabIndex = 14;
            this.toolTipDicView.SetToolTip(this.buttonElementoAnterior, "Imagen/Video anterior.");
            this.buttonElementoAnterior.UseVisualStyleBackColor = true;
            this.buttonElementoAnterior.Click += new System.EventHandler(this.buttonElementoAnterior_Click);
            // 
            // buttonElementoSiguiente
            // 
            this.buttonElementoSiguiente.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonElementoSiguiente.Image = ((System.Drawing.Image)(resources.GetObject("buttonElementoSiguiente.Image")));
            this.buttonElementoSiguiente.Location = new System.Drawing.Point(1467, 495);
            this.buttonElementoSiguiente.Name = "buttonElementoSiguiente";
            this.buttonElementoSiguiente.Size = new System.Drawing.Size(33, 34);
            this.buttonElementoSiguiente.TabIndex = 15;
            this.toolTipDicView.SetToolTip(this.buttonElementoSiguiente, "Imagen/Video siguiente .");
            this.buttonElementoSiguiente.UseVisualStyleBackColor = true;
            this.buttonElementoSiguiente.Click += new System.EventHandler(this.buttonElementoSiguiente_Click);
            // 
            // Viewer
            // 
            this.Viewer.Enabled = true;
            this.Viewer.Location = new System.Drawing.Point(434, 153);
            this.Viewer.Name = "Viewer";
            this.Viewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("Viewer.OcxState")));
            this.Viewer.Size = new System.Drawing.Size(488, 496);
            this.Viewer.TabIndex = 23;
            // 
            // panelPrevias
            // 
            this.panelPrevias.BackColor = System.Drawing.Color.Black;
            this.panelPrevias.Controls.Add(this.comboBoxModoTrabajo);
            this.panelPrevias.Controls.Add(this.label2);
            this.panelPrevias.Controls.Add(this.buttonPaginaSiguiente);
            this.panelPrevias.Controls.Add(this.buttonPaginaAnterior);
            this.panelPrevias.Controls.Add(this.pictureBoxPrevia8);
            this.panelPrevias.Controls.Add(this.pictureBoxPrevia7);
            this.panelPrevias.Controls.Add(this.pictureBoxPrevia6);
            this.panelPrevias.Controls.Add(this.pictureBoxPrevia5);
            this.panelPrevias.Controls.Add(this.pictureBoxPrevia1);
            this.panelPrevias.Controls.Add(this.pictureBoxPrevia4);
            this.panelPrevias.Controls.Add(this.pictureBoxPrevia2);
            this.panelPrevias.Controls.Add(this.pictureBoxPrevia3);
            this.panelPrevias.Location = new System.Drawing.Point(1600, 56);
            this.panelPrevias.Name = "panelPrevias";
            this.panelPrevias.Size = new System.Drawing.Size(320, 1024);
            this.panelPrevias.TabIndex = 33;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Black;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Yellow;
            this.label2.Location = new System.Drawing.Point(101, 854);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(176, 18);
            this.label2.TabIndex = 36;
            this.label2.Text = "Formatos disponibles:";
            // 
            // buttonPaginaSiguiente
            // 
            this.buttonPaginaSiguiente.Image = ((System.Drawing.Image)(resources.GetObject("buttonPaginaSiguiente.Image")));
            this.buttonPaginaSiguiente.Location = new System.Drawing.Point(158, 984);
            this.buttonPaginaSiguiente.Name = "buttonPaginaSiguiente";
            this.buttonPaginaSiguiente.Size = new System.Drawing.Size(40, 40);
            this.buttonPaginaSiguiente.TabIndex = 18;
            this.toolTipDicView.SetToolTip(this.buttonPaginaSiguiente, "Muestras la página siguiente de imágenes/videos.");
            this.buttonPaginaSiguiente.UseVisualStyleBackColor = true;
            this.buttonPaginaSiguiente.Click += new System.EventHandler(this.buttonPaginaSiguiente_Click);
            // 
            // buttonPaginaAnterior
            // 
            this.buttonPaginaAnterior.Image = ((System.Drawing.Image)(resources.GetObject("buttonPaginaAnterior.Image")));
            this.buttonPaginaAnterior.Location = new System.Drawing.Point(158, 0);
            this.buttonPaginaAnterior.Name = "buttonPaginaAnterior";
            this.buttonPaginaAnterior.Size = new System.Drawing.Size(40, 40);
            this.buttonPaginaAnterior.TabIndex = 17;
            this.toolTipDicView.SetToolTip(this.buttonPaginaAnterior, "Muestras la página anterior de imágenes/videos.");
            this.buttonPaginaAnterior.UseVisualStyleBackColor = true;
            this.buttonPaginaAnterior.Click += new System.EventHandler(this.buttonPaginaAnterior_Click);
            // 
            // pictureBoxPrevia8
            // 
            this.pictureBoxPrevia8.BackColor = System.Drawing.Color.Black;
            this.pictureBoxPrevia8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxPrevia8.Location = new System.Drawing.Point(128, 912);
            this.pictureBoxPrevia8.Name = "pictureBoxPrevia8";
            this.pictureBoxPrevia8.Size = new System.Drawing.Size(100, 100);
            this.pictureBoxPrevia8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxPrevia8.TabIndex = 33;
            this.pictureBoxPrevia8.TabStop = false;
            this.pictureBoxPrevia8.Click += new System.EventHandler(this.pictureBoxPrevia8_Click);
            this.pictureBoxPrevia8.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxPrevia8_Paint);
            // 
            // pictureBoxPrevia7
            // 
            this.pictureBoxPrevia7.BackColor = System.Drawing.Color.Black;
            this.pictureBoxPrevia7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxPrevia7.Location = new System.Drawing.Point(6, 912);
            this.pictureBoxPrevia7.Name = "pictureBoxPrevia7";
            this.pictureBoxPrevia7.Size = new System.Drawing.Size(100, 100);
            this.pictureBoxPrevia7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxPrevia7.TabIndex = 32;
            this.pictureBoxPrevia7.TabStop = false;
            this.pictureBoxPrevia7.Click += new System.EventHandler(this.pictureBoxPrevia7_Click);
            this.pictureBoxPrevia7.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxPrevia7_Paint);
            // 
            // pictureBoxPrevia6
            // 
            this.pictureBoxPrevia6.BackColor = System.Drawing.Color.Black;
            this.pictureBoxPrevia6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxPrevia6.Location = new System.Drawing.Point(128, 788);
            this.pictureBoxPrevia6.Name = "pictureBoxPrevia6";
            this.pictureBoxPrevia6.Size = new System.Drawing.Size(100, 100);
            this.pictureBoxPrevia6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxPrevia6.TabIndex = 31;
            this.pictureBoxPrevia6.TabStop = false;
            this.pictureBoxPrevia6.Click += new System.EventHandler(this.pictureBoxPrevia6_Click);
            this.pictureBoxPrevia6.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxPrevia6_Paint);
            // 
            // pictureBoxPrevia5
            // 
            this.pictureBoxPrevia5.BackColor = System.Drawing.Color.Black;
            this.pictureBoxPrevia5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxPrevia5.Location = new System.Drawing.Point(6, 788);
            this.pictureBoxPrevia5.Name = "pictureBoxPrevia5";
            this.pictureBoxPrevia5.Size = new System.Drawing.Size(100, 100);
            this.pictureBoxPrevia5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxPrevia5.TabIndex = 30;
            this.pictureBoxPrevia5.TabStop = false;
            this.pictureBoxPrevia5.Click += new System.EventHandler(this.pictureBoxPrevia5_Click);
            this.pictureBoxPrevia5.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxPrevia5_Paint);
            // 
            // VentanaPrincipal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.panelPrevias);
            this.Controls.Add(this.panelPrincipal);
            this.Controls.Add(this.panelIconos);
            this.Controls.Add(this.panelMensaje);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "VentanaPrincipal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Viewer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VentanaPrincipal_FormClosing);
            this.Shown += new System.EventHandler(this.VentanaPrincipal_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrevia4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrevia3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrevia2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrevia1)).EndInit();
            this.panelMensaje.ResumeLayout(false);
            this.panelMensaje.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVelocidad)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVideo)).EndInit();
            this.panelIconos.ResumeLayout(false);
            this.panelPrincipal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Viewer)).EndInit();
            this.panelPrevias.ResumeLayout(false);
            this.panelPrevias.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrevia8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrevia7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrevia6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrevia5)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
