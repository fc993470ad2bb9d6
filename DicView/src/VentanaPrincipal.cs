/*
 * Main viewer form. It keeps the viewing state (mode, zoom, pan offsets, frame counters, DICOM
 * header strings, overlay buffers) and hands all drawing to a native ProcesarImagenes object that
 * paints directly onto panelPrincipal's window handle. The constructor loads that object with the
 * display LUT, panel handle and size, zoom and offsets, then starts the playback thread. That
 * thread reaches the UI only through the small helpers that re-enter themselves on the UI thread
 * with Invoke. MostrarImagenConRelacionOriginal fits or pans the image, pushes offsets and zoom to
 * the native side, and then draws from either a DICOM pixel export or a file path, depending on
 * modo_trabajo.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;

using DicomObjects;

namespace DicView
{
    public partial class VentanaPrincipal : Form
    {
        EstadoPanelPrincipal estado_panel_principal;
        /// <summary>
        /// Declared volatile because the playback thread started in the constructor and the UI
        /// thread share these flags. A write on one thread is then seen by the other without
        /// locking, for example the STOP check made while drawing.
        /// </summary>
        volatile EstadoReproduccionVideo estado_reproduccion_video;
        Thread thread_reproduccion;
        volatile bool flag_thread_reproduccion_abierto;
        volatile bool flag_cerrando_ventana;
        string dir_video_dicom;
        string dir_video_avi;
        string dir_imagen_bmp;
        string dir_imagen_jpeg;
        string dir_imagen_rawpf05;
        string dir_imag_dcm;
        int num_frames_video;
        int tiempo_por_frame;
        int num_frame_actual;
        int num_frame_stop;
        ModosDelVisor modo_trabajo;
        int num_pagina;
        int mouse_x0;
        int mouse_x1;
        int mouse_y0;
        int mouse_y1;
        /// <summary>
        /// Resting top-left position of the image inside the panel, in panel pixels. A drag adds
        /// its mouse delta on top of this position without changing it.
        /// </summary>
        int pos_imagen_x0;
        int pos_imagen_y0;
        bool flag_mover_imagen;
        /// <summary>
        /// Screen pixels per image pixel, set by the fit in MostrarImagenConRelacionOriginal. It
        /// has no initializer, so it is 0 until the first fitting call.
        /// </summary>
        double factor_zoom;
        bool flag_barra_video_presionada;
        string[] dir_bmp;
        string[] dir_imagen_dcm;
        string[] dir_video_dcm;
        string[] dir_avi;
        string[] dir_rawpf05;
        string[] dir_jpeg;
        string[] dir_a_mostrar;
        int num_picturebox_previas;
        byte num_modalidad;
        string nombre_paciente;
        string nombre_del_instituto;
        string modelo_equipo;
        string id_estudio;
        string num_serie;
        string resolucion_dcm;
        string fecha_estudio;
        string frames_total;
        string descripcion_estudio;
        string hora_imagen;
        string echo_train;
        string repetition_time;
        string echo_time;
        string receive_coil_name;
        string slice_thickness;
        Gamma ventana_gamma;
        TiposDeRealce modo_realce;
        int factor_filtro;
        int factor_filtro_inicial;
        int width_actual;
        int height_actual;
        int canales_actual;
        int bits_por_canal_dicom_actual;
        bool flag_sustraccion;
        int pt_x0;
        int pt_y0;
        byte flag_overlay_mediciones;
        byte flag_overlay_mediciones_anteriores;

        private System.Windows.Forms.Button buttonAbrir;
        private System.Windows.Forms.PictureBox pictureBoxPrevia2;
        private System.Windows.Forms.PictureBox pictureBoxPrevia1;
        private System.Windows.Forms.Button buttonSalir;
        private System.Windows.Forms.PictureBox pictureBoxPrevia4;
        private System.Windows.Forms.PictureBox pictureBoxPrevia3;
        private System.Windows.Forms.Panel panelMensaje;
        private System.Windows.Forms.Panel panelIconos;
        private System.Windows.Forms.Panel panelPrincipal;
        private System.Windows.Forms.Panel panelPrevias;
        private System.Windows.Forms.PictureBox pictureBoxPrevia8;
        private System.Windows.Forms.PictureBox pictureBoxPrevia7;
        private System.Windows.Forms.PictureBox pictureBoxPrevia6;
        private System.Windows.Forms.PictureBox pictureBoxPrevia5;
        private System.Windows.Forms.Button buttonAvance;
        private System.Windows.Forms.Button buttonAvancePasoAPaso;
        private System.Windows.Forms.Button buttonRetroceso;
        private System.Windows.Forms.TrackBar trackBarVideo;
        private System.Windows.Forms.ComboBox comboBoxModoTrabajo;
        private System.Windows.Forms.Button buttonPaginaSiguiente;
        private System.Windows.Forms.Button buttonPaginaAnterior;
        private System.Windows.Forms.Button buttonInfoTexto;
        private System.Windows.Forms.Button buttonInfoDicom;
        private AxDicomObjects.AxDicomViewer Viewer;
        private System.Windows.Forms.Button buttonGuardar;
        private System.Windows.Forms.ToolTip toolTipDicView;
        private System.Windows.Forms.Button buttonParar;
        private System.Windows.Forms.Button buttonRetrocesoPasoAPaso;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelMensaje;
        private System.Windows.Forms.Label labelMensaje2;
        private System.Windows.Forms.Button buttonImprimir;
        private System.Windows.Forms.TrackBar trackBarVelocidad;
        private System.Windows.Forms.Button buttonMascara;
        private System.Windows.Forms.CheckBox checkBoxSUB;
        private System.Windows.Forms.Button buttonMediciones;
        private System.Windows.Forms.Button buttonElementoAnterior;
        private System.Windows.Forms.Button buttonElementoSiguiente;
        private System.Windows.Forms.Button buttonAcercaDe;
        private System.Windows.Forms.Button buttonRestaurar;
        private System.Windows.Forms.CheckBox checkBoxRealceContraste;
        private System.Windows.Forms.CheckBox checkBoxFiltro;

        double velocidad_reproduccion = 1;
        int num_elemento_seleccionado = -1;
        double factor_zoom_inicial = 1;
        bool flag_overlay = true;
        double pendiente_realce = 1;
        double desplazamiento_realce = 1;
        /// <summary>
        /// One output byte for each 8-bit input value. The constructor replaces this array with the
        /// one produced by Gamma.
        /// </summary>
        byte[] LUT = new byte[256];
        int num_frame_sustraccion = -1;
       
        int num_elemento_seleccionado_ant = -1;
        int num_frame_ant = -1;
        
        double factor_calibracion = -1;
        

        /// <summary>
        /// The buffer is 1140×1026 at 24 bpp: 640×1.78 = 1139.2 and 576×1.78 = 1025.28, rounded up.
        /// </summary>
        Bitmap bitmap = new Bitmap((int)Math.Ceiling(640*Math.Round(1.7777,2)), (int)Math.Ceiling(576 * Math.Round(1.7777, 2)), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
        ProcesamientoImagenes manipular_bitmap = new ProcesamientoImagenes();

        /// <summary>
        /// Native drawing engine. Every display path below only configures it and calls it, and its
        /// setters take raw pointers, hence unsafe.
        /// </summary>
        unsafe global::ProcesamientoImagenes.ProcesarImagenes procesar_imagen_cpp = new global::ProcesamientoImagenes.ProcesarImagenes();
        
        public unsafe VentanaPrincipal()
        {
            InitializeComponent();
            // The Gamma window gets this form and builds its LUT from the field initializers,
            // slope 1 and offset 1, before GetLUT is read.
            ventana_gamma = new Gamma(this);
            ventana_gamma.GenerarLUT(pendiente_realce, desplazamiento_realce);
            LUT = ventana_gamma.GetLUT();
            AjusteDePantalla();
            this.panelPrincipal.MouseWheel += new MouseEventHandler(panelPrincipal_MouseWheel);
            this.Viewer.Visible = false;

            //Preparar valores necesarios para la operativa de programa en tiempo de ejecución 

            //LUT de visualización
            LUT_CPP = HerramientasCSharpACpp.CopiarByteArrayBytePtr(LUT);
            // The native engine gets the pointer copy, not the managed array.
            procesar_imagen_cpp.SetLUT(LUT_CPP);
            //La copia de los bytes se hace al crearlo como puntero

            //Inicializar el factor de zoom inicial (sin aplicar)
            procesar_imagen_cpp.SetFactorZoom((float)factor_zoom);

            //Configuración de ventana
            procesar_imagen_cpp.SetHandleVentana((int*)panelPrincipal.Handle);
            // These are the panel's size at construction, after AjusteDePantalla has laid out the
            // controls.
            procesar_imagen_cpp.SetHeightVentana(panelPrincipal.Height);
            procesar_imagen_cpp.SetWidthVentana(panelPrincipal.Width);

            //Filtro
            procesar_imagen_cpp.SetFactorFiltro(0);

            // Together with the zoom sent above, which is still 0 because factor_zoom has no
            // initializer, these offsets hold until the first call to
            // MostrarImagenConRelacionOriginal with flag_inicial replaces them.
            procesar_imagen_cpp.SetCorrimientoImagenX(0);
            procesar_imagen_cpp.SetCorrimientoImagenY(0);
          
            // The playback loop runs on its own thread from here. It starts before the video
            // controls are disabled and the speed bar is set below.
            thread_reproduccion = new Thread(ReproducirVideoThread);
            thread_reproduccion.Start();

            HabilitarControlesVideo(false);
            trackBarVelocidad.Value = 5;
            

        }
        /// <summary>
        /// Pointer to the unmanaged LUT created in the constructor and handed to the native engine
        /// through SetLUT.
        /// </summary>
        unsafe byte* LUT_CPP;
        
        int num_frame_mascara;

        private byte[] BufferOverlayMediciones;
        private byte[] BufferOverlayMedicionesAuxiliar;
        private bool flag_deshacer_medicion = false;

        private bool flag_modo_4_3 = false; //si la pantalla usa la disposición 4:3

        private void MostrarImagenConRelacionOriginalDesdeReproduccion(bool flag_inicial, int num_frame)
        {
            // When called from the playback thread, this wraps itself in a delegate and uses
            // Invoke, which blocks until the UI thread has drawn the frame. The thread therefore
            // cannot run ahead of what is on screen.
            if (panelPrincipal.InvokeRequired)
            {
                MostrarImagenConRelacionOriginalCallBack d = new MostrarImagenConRelacionOriginalCallBack(MostrarImagenConRelacionOriginalDesdeReproduccion);
                this.Invoke(d, new object[] { flag_inicial, num_frame });
            }
            else
                MostrarImagenConRelacionOriginal(flag_inicial, num_frame);
        }
        /// <summary>
        /// Same marshalling pattern: the Maximum is set on the UI thread, and the playback thread
        /// waits until it is done.
        /// </summary>
        private void SetTrackBarVideoMaximo(int valor)
        {
            if (trackBarVideo.InvokeRequired)
            {
                SetTrackBarVideoMaximoCallBack d = new SetTrackBarVideoMaximoCallBack(SetTrackBarVideoMaximo);
                this.Invoke(d, new object[] { valor });
            }
            else
                trackBarVideo.Maximum = valor;
        }
        private void SetTrackBarVideoValor(int valor)
        {
            if (trackBarVideo.InvokeRequired)
            {
                try
                {
                    // On the worker thread, values above Maximum are dropped before marshalling,
                    // and any exception from Invoke (such as when the form's handle no longer
                    // exists) is swallowed. On the UI thread the value is assigned with no check.
                    if (valor <= trackBarVideo.Maximum)
                    {
                        SetTrackBarVideoValorCallBack d = new SetTrackBarVideoValorCallBack(SetTrackBarVideoValor);
                        this.Invoke(d, new object[] { valor });
                    }
                }
                catch(Exception)
                {

                }
            }
            else
                trackBarVideo.Value = valor;
        }
        /// <summary>
        /// Same Invoke pattern, so the playback thread can enable or disable the video controls.
        /// </summary>
        private void HabilitarControlesVideoDesdeReproductor(bool flag)
        {
            if (trackBarVideo.InvokeRequired)
            {
                HabilitarControlesVideoCallBack d = new HabilitarControlesVideoCallBack(HabilitarControlesVideoDesdeReproductor);
                this.Invoke(d, new object[] { flag });
            }
            else
                HabilitarControlesVideo(flag);
        }



        #region Imagen DICOM



        /// <summary>
        /// Muestra la imagen con zoom considerando la relacion de aspecto de la imagen original
        /// </summary>
        private unsafe void MostrarImagenConRelacionOriginal(bool flag_inicial, int num_frame)
        {

            int corrimientoImgX, corrimientoImgY;

            #region CalcularZoom

            // A refit is done only when flag_inicial is set. Otherwise the stored zoom and
            // position are reused, so a pan or a frame change keeps the current view.
            if (flag_inicial)
            {

                double aspecto = ((double)width_actual / (double)height_actual);
                double aspectoWin = ((double)panelPrincipal.Width / (double)panelPrincipal.Height);
                double factor_zoom_anterior = factor_zoom;


                //Verificar si lo que cambio en el panel es que se modifico la proporcion del panel (cambio de forma pero no de tamaño, 
                factor_zoom = (double)panelPrincipal.Height / (double)height_actual;
                // The fit is by height only. A 480-row image in a 600-pixel-tall panel gets
                // 600/480 = 1.25, and the width is then handled by the centering below.
                // factor_zoom_inicial keeps this value as the reference for later zoom changes.
                factor_zoom_inicial = factor_zoom;
                

                // This is an exact double comparison. Equal aspect ratios mean the scaled image
                // fills the panel, so no offset is needed.
                if (aspecto == aspectoWin)
                {
                    pos_imagen_x0 = 0;
                    pos_imagen_y0 = 0;
                }
                else
                {
                    // Centers the scaled image. For a 1000×600 panel and a 640×480 image at zoom
                    // 1.25, x0 = (1000 − 800) >> 1 = 100 and y0 = (600 − 600) >> 1 = 0. The cast
                    // truncates before the shift, and an image wider than the panel gives a
                    // negative x0.
                    pos_imagen_x0 = (int)(panelPrincipal.Width - width_actual * factor_zoom) >> 1;
                    pos_imagen_y0 = (int)(panelPrincipal.Height - height_actual * factor_zoom) >> 1;
                }

                //Si cambio el tamaño del panel de la imagen. Mostrar una imagen totalmente nueva sin zoom, relación de aspecto correcta
                if (factor_zoom_anterior != factor_zoom)
                    procesar_imagen_cpp.MostrarImagenITXNegra(panelPrincipal.Width, panelPrincipal.Height, width_actual, height_actual);
            }
            // During a drag the offset is the resting position plus the mouse travel. With
            // pos_imagen_x0 = 100 and a drag from x 300 to x 340, the offset becomes 140.
            if (this.flag_mover_imagen)
            {
                corrimientoImgX = mouse_x1 - mouse_x0 + pos_imagen_x0;
                corrimientoImgY = mouse_y1 - mouse_y0 + pos_imagen_y0;
            }
            else
            {
                corrimientoImgX = pos_imagen_x0;
                corrimientoImgY = pos_imagen_y0;
            }
            #endregion


            #region InstruccionesMostrar

            // Offsets and zoom are pushed before any branch draws, so every mode below uses them.
            // A mode not handled by the switch gets only these setters and draws nothing.
            procesar_imagen_cpp.SetCorrimientoImagenX(corrimientoImgX);
            procesar_imagen_cpp.SetCorrimientoImagenY(corrimientoImgY);
            procesar_imagen_cpp.SetFactorZoom((float)factor_zoom);
            if (flag_inicial)
            {
                // Overlay measurements are rescaled only when the zoom was just recomputed.
                ModificarValorZoomOverlay();
            }


            // DICOM modes draw from the pixel array of the hidden Viewer's current image. A video
            // selects frame num_frame, and a single image is always frame 1.
            if (modo_trabajo == ModosDelVisor.VIDEO_DCM || modo_trabajo == ModosDelVisor.IMAGEN_DCM)
            {
                //Verificar si se cambio el frame y hay que cambiar la imagen que muestra y el numero

                if (modo_trabajo == ModosDelVisor.VIDEO_DCM)
                    ((IDicomImage)this.Viewer.CurrentImage).Frame = (short)num_frame;
                else if (modo_trabajo == ModosDelVisor.IMAGEN_DCM)
                    ((IDicomImage)this.Viewer.CurrentImage).Frame = 1;

                
                // The exported array is pinned so its address stays fixed while the native code
                // reads it through the raw pointer. It is released only after drawing.
                object objeto_pixeles = ((IDicomImage)Viewer.CurrentImage).ArrayExport("bmp", 0);
                GCHandle handle_pixeles = GCHandle.Alloc(objeto_pixeles, GCHandleType.Pinned);
                byte* pixeles = (byte*)handle_pixeles.AddrOfPinnedObject();

                #region Calcular desplazamiento
                Array array = (Array)objeto_pixeles;
                int bytes_totales_en_img = width_actual * height_actual * canales_actual;
                // Bytes in the export beyond the raw pixels. A 512×512 single-channel image whose
                // export has 263,144 bytes gives 263,144 − 262,144 = 1,000.
                int desplazamiento_img = array.Length - bytes_totales_en_img;
                int corrimiento = 0;
                

                // The shift grows with the channel count. At 8 bits, 1 channel gives 0 and 3
                // channels give 16. At 16 bits, 1 channel gives 2. Any other bit depth leaves it
                // at 0.
                if (bits_por_canal_dicom_actual == 8)
                    corrimiento = (canales_actual - 1) * 8;//Por cada canal hay que correr 8 a la derecha el siguiente valor
                else if (bits_por_canal_dicom_actual == 16)
                    corrimiento = (canales_actual - 1) * 8 + 2; //Por cada canal hay que correr 8 a la derecha el siguiente valor + 2 extra
                #endregion


                // The last argument is 1 when playback is stopped and 0 while it runs, the same
                // convention as the AVI branch.
                if (estado_reproduccion_video == EstadoReproduccionVideo.STOP)
                    procesar_imagen_cpp.MostrarITXImagenDicom(pixeles, this.Viewer.CurrentImage.SizeX, this.Viewer.CurrentImage.SizeY, corrimiento, desplazamiento_img, 1);
                else
                    procesar_imagen_cpp.MostrarITXImagenDicom(pixeles, this.Viewer.CurrentImage.SizeX, this.Viewer.CurrentImage.SizeY, corrimiento, desplazamiento_img, 0);

                handle_pixeles.Free();

                // Returning here keeps the file-based switch below from also drawing.
                return;
            } 

            switch (modo_trabajo)
            {
                // File modes pass only the path, converted to an sbyte* string, so the native side
                // re-reads the file on every call.
                case (ModosDelVisor.BMP): //En cualquier caso se muestra desde el primer frame
                    {
                        sbyte* dir_bmp_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr(dir_imagen_bmp);
                        procesar_imagen_cpp.MostrarImagenITX(dir_bmp_cpp);
                        return;
                    }
                case (ModosDelVisor.JPEG):
                    {
                        sbyte* dir_jpeg_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr(dir_imagen_jpeg);
                        procesar_imagen_cpp.MostrarImagenITX(dir_jpeg_cpp);
                        return;
                    }
                case (ModosDelVisor.RAWPF05):
                    {
                        sbyte* dir_rawpf05_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr(dir_imagen_rawpf05);
                        // RAWPF05 files go through their own native reader rather than
                        // MostrarImagenITX.
                        procesar_imagen_cpp.MostrarImagenRawPF05ITX(dir_rawpf05_cpp);
                        return;
                    }
                case (ModosDelVisor.AVI):
                    {
                        sbyte* dir_avi_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr(dir_video_avi);
                        // AVI frames are selected by num_frame from the file path, using the same
                        // stopped/playing flag as the DICOM path.
                        if (estado_reproduccion_video == EstadoReproduccionVideo.STOP)
                            procesar_imagen_cpp.MostrarITXFrameAvi(dir_avi_cpp, num_frame, 1);
                        else
                            procesar_imagen_cpp.MostrarITXFrameAvi(dir_avi_cpp, num_frame, 0); //no flag de inicial

                        return;
                    }
            }//fin switch

            #endregion
        }

        #endregion


    }
}
