using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;
using System.Drawing.Imaging;
using System.Timers;
using System.Security;
using System.Globalization;
using ProcesamientoImagenes;
using System.Collections.Generic;

// Esta clase implementa el visor de imágenes.
// Presenta los archivos DCM de un solo frame como imágenes y los de dos o más frames como videos, muestra las imágenes
// en formato RAW_PF05 (640x574) y envía los datos del estudio DICOM al overlay de información.
namespace DicView
{
    public partial class VentanaPrincipal : Form
    {
        //----------------------------------------------------------------------------------
        // 					 Procedimientos Generales del Visor de Imagenes
        //----------------------------------------------------------------------------------

        // Procedimiento para obtener los datos del estudio de las imágenes DCM: MODELO, ÉXAMEN, INSTITUTO,
        // DESCRIPCIÓN DEL ESTUDIO, NÚMERO DE SERIE, FECHA DEL ESTUDIO, RESOLUCIÓN DEL DICOM, NOMBRE PACIENTE,
        // HORA IMAGEN, NÚMERO DE FRAMES Y, EN RESONANCIA MAGNÉTICA, ECHO TRAIN, TR, TE, BOBINA Y GROSOR DE CORTE.
        private void ObtenerInfoEstudioDicom()
        {
            try
            {
                string info;

                // Obtención del Tipo de Modelo
                try
                {
                    // Each tag is read in its own try so that one missing or non-string attribute
                    // leaves a placeholder instead of aborting the rest of the study data.
                    info = (string)Viewer.CurrentImage.Attributes[8, 4240].Value;
                    // comprobar datos
                    if (!info.Equals("") && info.Length > 0)
                    {
                        modelo_equipo = info;
                    }
                    else
                    {
                        // A single space rather than an empty string is stored for missing text
                        // fields, so the native side always receives a non-empty string.
                        modelo_equipo = " ";
                    }
                }
                catch (Exception)
                {
                    modelo_equipo = " ";
                }

                // Obtención del Id de Estudio
                try
                {
                    info = (string)Viewer.CurrentImage.Attributes[32, 16].Value;
                    // comprobar datos
                    if (!info.Equals("") && info.Length > 0)
                    {
                        id_estudio = "Ex: " + info;
                    }
                    else
                    {
                        id_estudio = "Ex: N/D";
                    }
                }
                catch (Exception)
                {
                    id_estudio = "Ex: N/D";
                }

                // Obtención del Nombre de Estudio
                try
                {
                    info = (string)Viewer.CurrentImage.Attributes[8, 4158].Value;
                    // comprobar datos
                    if (!info.Equals("") && info.Length > 0)
                    {
                        descripcion_estudio = info;
                    }
                    else
                    {
                        descripcion_estudio = " ";
                    }
                }
                catch (Exception)
                {
                    descripcion_estudio = " ";
                }

                // Obtención del Id Serie
                try
                {
                    info = (string)Viewer.CurrentImage.Attributes[32, 17].Value;
                    // comprobar datos
                    if (!info.Equals("") && info.Length > 0)
                    {
                        num_serie = "Se: " + info;
                    }
                    else
                    {
                        num_serie = "Se: N/D";
                    }
                }
                catch (Exception)
                {
                    num_serie = "Se: N/D";
                }

                // Obtención del Tamaño del DCM
                resolucion_dcm = Viewer.CurrentImage.SizeX + "x" + Viewer.CurrentImage.SizeY;

                // Obtención del Instituto
                try
                {
                    info = (string)Viewer.CurrentImage.Attributes[8, 128].Value;
                    // comprobar datos
                    if (!info.Equals("") && info.Length > 0)
                    {
                        nombre_del_instituto = info;
                    }
                    else
                    {
                        nombre_del_instituto = " ";
                    }
                }
                catch (Exception)
                {
                    nombre_del_instituto = " ";
                }

                // Obtención del Nombre del Paciente
                try
                {
                    info = Viewer.CurrentImage.Name;
                    // comprobar datos
                    if (!info.Equals("") && info.Length > 0)
                    {
                        nombre_paciente = info;
                    }
                    else
                    {
                        nombre_paciente = " ";
                    }
                }
                catch (Exception)
                {
                    nombre_paciente = " ";
                }

                // Obtención de la Fecha del Examen
                try
                {
                    // The cast assumes the control hands back dates as DateTime; any other type
                    // throws and the field falls back to a blank.
                    DateTime fecha = (DateTime)Viewer.CurrentImage.Attributes[8, 32].Value;
                    info = fecha.ToString("dd/MM/yyyy");
                    // comprobar datos
                    if (!info.Equals("") && info.Length > 0)
                    {
                        fecha_estudio = info;
                    }
                    else
                    {
                        fecha_estudio = " ";
                    }
                }
                catch (Exception)
                {
                    fecha_estudio = " ";
                }

                // Obtención de la Hora de Adquisición de la Imagen
                try
                {
                    DateTime hora = (DateTime)Viewer.CurrentImage.Attributes[8, 51].Value;
                    // Only the time part of the value is kept, printed as hh:mm:ss.
                    info = hora.TimeOfDay.ToString();
                    // comprobar datos
                    if (!info.Equals("") && info.Length > 0)
                    {
                        hora_imagen = info;
                    }
                    else
                    {
                        hora_imagen = " ";
                    }
                }
                catch (Exception)
                {
                    hora_imagen = " ";
                }

                // Modalidad del Equipo que generó el DCM
                try
                {
                    info = (string)Viewer.CurrentImage.Attributes[8, 96].Value;
                    if (info.Equals("MR"))
                    {
                        num_modalidad = 1;

                        // Obtención del EchoTrain
                        try
                        {
                            info = (string)Viewer.CurrentImage.Attributes[24, 145].Value;
                            // comprobar datos
                            if (!info.Equals("") && info.Length > 0)
                            {
                                echo_train = "ET: " + info;
                            }
                            else
                            {
                                echo_train = "ET: N/D";
                            }
                        }
                        catch (Exception)
                        {
                            echo_train = "ET: N/D";
                        }

                        // Obtención del Repetition Time
                        try
                        {
                            info = (string)Viewer.CurrentImage.Attributes[24, 128].Value;
                            // comprobar datos
                            if (!info.Equals("") && info.Length > 0)
                            {
                                // Parsed with the invariant culture because these values use a dot
                                // as decimal separator; a comma-decimal system culture would
                                // otherwise misread or reject them.
                                float tr = float.Parse(info, System.Globalization.CultureInfo.InvariantCulture);
                                // Padded to four integer digits, so 500 shows as "TR: 0500.0".
                                repetition_time = "TR: " + tr.ToString("0000.0");
                            }
                            else
                            {
                                repetition_time = "TR: N/D";
                            }
                        }
                        catch (Exception)
                        {
                            repetition_time = "TR: N/D";
                        }

                        // Obtención del Echo Time
                        try
                        {
                            info = (string)Viewer.CurrentImage.Attributes[24, 129].Value;
                            // comprobar datos
                            if (!info.Equals("") && info.Length > 0)
                            {
                                float te = float.Parse(info, System.Globalization.CultureInfo.InvariantCulture);
                                // Padded to three integer digits, so 12.5 shows as "TE: 012.5".
                                echo_time = "TE: " + te.ToString("000.0");
                            }
                            else
                            {
                                echo_time = "TE: N/D";
                            }
                        }
                        catch (Exception)
                        {
                            echo_time = "TE: N/D";
                        }

                        // Obtención de la Receive Coil Name
                        try
                        {
                            info = (string)Viewer.CurrentImage.Attributes[24, 4688].Value;
                            // comprobar datos
                            if (!info.Equals("") && info.Length > 0)
                            {
                                receive_coil_name = info;
                            }
                            else
                            {
                                receive_coil_name = "N/D";
                            }
                        }
                        catch (Exception)
                        {
                            receive_coil_name = "N/D";
                        }

                        // Obtención del Slice Thickness
                        try
                        {
                            info = (string)Viewer.CurrentImage.Attributes[24, 80].Value;
                            // comprobar datos
                            if (!info.Equals("") && info.Length > 0)
                            {
                                float thk = float.Parse(info, System.Globalization.CultureInfo.InvariantCulture);
                                
                                // Parámetro para mostrar la distancia entre centros de los cortes
                                try
                                {
                                    info = (string)Viewer.CurrentImage.Attributes[24, 136].Value;
                                    // comprobar datos
                                    if (!info.Equals("") && info.Length > 0)
                                    {
                                        float sp = float.Parse(info, System.Globalization.CultureInfo.InvariantCulture);
                                        string thk_str = thk.ToString("0.00");
                                        // The second figure is the gap between slices, spacing
                                        // minus thickness; with thickness 5 and spacing 6 this
                                        // gives "5.00 thk/1.0 sp".
                                        string sp_str = (sp - thk).ToString("0.0");
                                        slice_thickness = thk_str + " thk/" + sp_str + " sp     ";
                                    }
                                    else
                                    {
                                        slice_thickness = "N/D";
                                    }
                                }
                                catch (Exception)
                                {
                                    slice_thickness = "N/D";
                                }
                            }
                            else
                            {
                                slice_thickness = "N/D";
                            }
                        }
                        catch (Exception)
                        {
                            slice_thickness = "N/D";
                        }
                    }
                    else
                    {
                        // Any modality other than "MR" is sent as 2 and the MR-only fields are
                        // cleared so the overlay shows no leftovers from a previous MR study.
                        num_modalidad = 2;
                        echo_train = "N/D";
                        repetition_time = "N/D";
                        echo_time = "N/D";
                        receive_coil_name = "N/D";
                        slice_thickness = "N/D";
                    }
                }
                catch (Exception)
                {
                    // Reached when the modality tag is absent or not a string; as for any modality
                    // other than "MR", num_modalidad is 2 and the MR text fields are reset.
                    num_modalidad = 2;
                    echo_train = "N/D";
                    repetition_time = "N/D";
                    echo_time = "N/D";
                    receive_coil_name = "N/D";
                    slice_thickness = "N/D";
                }

                // Obtención del # Frames
                frames_total = Viewer.CurrentImage.FrameCount.ToString("0000");

                // enviar datos al C++
                SetDatosDicomBasicos();

                //------------------------------------
                ModificarValorZoomOverlay();
                // The zoom, filter, contrast and frame strings are refreshed on every load because
                // the overlay is drawn natively and keeps the previous image's text until told
                // otherwise.
                ModificarValorFactorFiltroOverlay();
                ModificarValorRealceContrasteOverlay();
                ModificarValorFrameOverlay();
                // The overlay is only switched on here, never off; hiding it is left to the toggle
                // button.
                if (flag_overlay)
                {
                    procesar_imagen_cpp.SetFlagOverlay(1);
                }
                //------------------------------
            }
            catch (Exception)
            {
                // No hacer nada.
            }
        }

        /// <summary>
        /// Every field must already hold a string before this runs, which ObtenerInfoEstudioDicom
        /// guarantees by assigning a value on each path.
        /// </summary>
        private unsafe void SetDatosDicomBasicos()
        {
            sbyte* modelo_equipo_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr(modelo_equipo);
            sbyte* id_estudio_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr(id_estudio);
            sbyte* num_serie_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr(num_serie);
            sbyte* nombre_del_instituto_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr(nombre_del_instituto);
            sbyte* nombre_paciente_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr(nombre_paciente);
            sbyte* fecha_estudio_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr(fecha_estudio);
            sbyte* dimensiones_imagen_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr(resolucion_dcm);
            sbyte* descripcion_estudio_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr(descripcion_estudio);
            sbyte* hora_imagen_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr(hora_imagen);
            sbyte* echo_train_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr(echo_train);
            sbyte* repetition_time_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr(repetition_time);
            sbyte* echo_time_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr(echo_time);
            sbyte* receive_coil_name_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr(receive_coil_name);
            sbyte* slice_thickness_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr(slice_thickness);
            procesar_imagen_cpp.SetDatosBasicosDicom(modelo_equipo_cpp, id_estudio_cpp, num_serie_cpp, nombre_del_instituto_cpp,
                nombre_paciente_cpp, fecha_estudio_cpp, dimensiones_imagen_cpp, descripcion_estudio_cpp, hora_imagen_cpp);

            procesar_imagen_cpp.SetDatosResonadorDicom(echo_train_cpp, repetition_time_cpp, echo_time_cpp, receive_coil_name_cpp, slice_thickness_cpp);

            procesar_imagen_cpp.SetModalidadDicom(num_modalidad);
        }

        // Modificar el valor del realce de contraste del overlay
        private unsafe void ModificarValorRealceContrasteOverlay()
        {
            // Level and width are derived from the 8-bit LUT parameters: with slope 2 and offset
            // 1, L = (127 + 1) / 2 = 64 and W = 256 / 2 = 128; slope 1 and offset 0 give L 127, W
            // 256.
            int L = (int)((127 + desplazamiento_realce) / pendiente_realce);
            int W = (int)(256 / pendiente_realce);
            sbyte* L_str_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr("L: " + L.ToString());
            sbyte* W_str_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr("W: " + W.ToString());
            procesar_imagen_cpp.SetDatoVentanaRealceOverlay(L_str_cpp, W_str_cpp);
        }

        // Metodo agregado para modificar el valor del Frame de overlap en la pantalla
        private unsafe void ModificarValorFrameOverlay()
        {
            // The frame index is zero-based internally and shown one-based, so frame 0 of 12 reads
            // "Im: 0001/0012".
            sbyte* texto_frame_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr("Im: " + (num_frame_actual + 1).ToString("0000") + "/" + frames_total);
            procesar_imagen_cpp.SetDatoFrameOverlay(texto_frame_cpp);
        }

        // Metodo agregado para modificar el valor del factor zoom en el overlay
        private unsafe void ModificarValorZoomOverlay()
        {
            sbyte* factor_zoom_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr("Z: "+factor_zoom.ToString("0.##"));
            procesar_imagen_cpp.SetDatoZoomOverlay(factor_zoom_cpp);
        }

        // Metodo agregado para modificar el valor del factor de filtro en el overlay
        private unsafe void ModificarValorFactorFiltroOverlay()
        {
            sbyte* factor_filtro_cpp = HerramientasCSharpACpp.ConvertirStringASbytePtr("F: " + factor_filtro.ToString());
            procesar_imagen_cpp.SetDatoFactorFiltroOverlay(factor_filtro_cpp);
        }

        private void ObtenerInfoEstudioMascara(int num_frame_actual, double zoom)
        {
        }

        // Metodo para obtener y almacenar la informacion de los DCM.
        private void CargarImagenDCM(string dir_dcm)
        {
            try
            {
                // Aquí se deshabilitan los controles del video cuando está en modo de trabajo DCM (imagen).
                HabilitarControlesVideo(false);
                trackBarVideo.Value = 0;
                //---------------------------------
                Viewer.Images.Clear();
                Viewer.Images.ReadFile(dir_dcm);
                width_actual = Viewer.CurrentImage.SizeX;
                height_actual = Viewer.CurrentImage.SizeY;
                // Samples per pixel is taken from the file; an image lacking this tag throws and
                // is reported as unreadable.
                canales_actual = (int)Viewer.CurrentImage.Attributes[40, 2].Value;
                bits_por_canal_dicom_actual = 8;   // Variable en la que almacenaremos el numero de bits por cada canal de color (siempre seran 8)
            }
            catch (Exception)
            {
                MessageBox.Show("Error al abrir imagen.", "Error.", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return;
            }

            // Frame counters and the path are only updated after a successful read. The size read
            // above already follows the file that the viewer now holds, even when the load fails.
            num_frame_actual = 0;
            num_frame_mascara = 0;
            dir_imag_dcm = dir_dcm;
            ObtenerInfoEstudioDicom();
            MostrarImagenConRelacionOriginal(true, 0);
        }
        // ----------------------------------------------------------------------
        //                           Procesos Secundarios
        //-----------------------------------------------------------------------
        // Método auxiliar que lo que hace es "refrescar" todas las vistas previas.
        private void RefrescarVistasPrevias()
        {
            pictureBoxPrevia1.Refresh();
            pictureBoxPrevia2.Refresh();
            pictureBoxPrevia3.Refresh();
            pictureBoxPrevia4.Refresh();
            pictureBoxPrevia5.Refresh();
            pictureBoxPrevia6.Refresh();
            pictureBoxPrevia7.Refresh();
            pictureBoxPrevia8.Refresh();
        }

        // Aqui se selecciona el elemento dentro del repositorio de elementos en la página actual.
        private unsafe void CargarElemento(int elemento_seleccionado)
        {
            try
            {
                // The thumbnail index is relative to the current page; with 8 thumbnails per page,
                // the third thumbnail on page 2 is element 2 + 8 * 2 = 18.
                int pos_elemento_seleccionado = elemento_seleccionado + (num_picturebox_previas * num_pagina);

                // Clicking an empty thumbnail on the last page does nothing, but the measurement
                // buffers below are still reallocated.
                if (pos_elemento_seleccionado < dir_a_mostrar.Length)
                {

                    // Primero comprobamos si se estaba ejecutando el modo de realce de contraste en el Visor de Imágenes.
                    // Si se estaba ejecutando el modo de realce de contraste en el Visor de Imágenes, luego quitamos el overlay de información dentro de la imagen
                    // accediendo al método SalirModoRealceContraste().
                    SalirModoRealceContraste();

                    // Aquí comprobamos si estaba en el Modo Filtro Activado. Si lo estaba, se accede al método SalirModoFiltro que lo que hace es desactivar el modo de suavizado de
                    // contornos de la imagen y quitarlo del overlay.
                    SalirModoFiltro();

                    // Aquí borramos las trazas que haya en el fondo de la ventana de la imagen.
                    procesar_imagen_cpp.BorrarFondoVentana();

                    num_frame_sustraccion = -1;
                    flag_overlay_mediciones = 0;
                    procesar_imagen_cpp.SetFlagOverlayMediciones(flag_overlay_mediciones);
                    factor_calibracion = -1;
                    flag_deshacer_medicion = false;
                    flag_sustraccion = false;
                    checkBoxSUB.Checked = false;
                    procesar_imagen_cpp.SetFlagSustraccion(0);

                    // Volvemos a poner los valores de la LUT a los que tenían antes que empezíese el realce de contraste en el visor de imágenes.
                    pendiente_realce = 1;
                    desplazamiento_realce = 0;

                    // Se genera la tabla LUT de nuevo así como los vectores que acompañan a esa tabla, pues cambiamos de imagen al cargar el elemento.
                    ventana_gamma.GenerarLUT(pendiente_realce, desplazamiento_realce);
                    LUT = ventana_gamma.GetLUT();

                    // Aquí cargamos el contenido del array de la tabla LUT con los nuevos datos, con pendiente 1 y desplazamiento 0.
                    LUT_CPP = HerramientasCSharpACpp.CopiarByteArrayBytePtr(LUT);
                    // The LUT is copied into native memory and passed on, so the renderer uses
                    // slope 1 and offset 0 from the first frame of the new element.
                    procesar_imagen_cpp.SetLUT(LUT_CPP);

                    // Estas banderas son para controlar los estados de reproducción del video en el Visor de Imágenes.
                    lock (this)
                    {
                        estado_reproduccion_video = EstadoReproduccionVideo.STOP;
                    }

                    // Aquí guardamos en una variable auxiliar el valor del elemento que se acaba clicar. Luego se usará para borrar el recuadro del visor previo.
                    num_elemento_seleccionado = elemento_seleccionado;

                    // Y se refrescan las vistas previas:

                    RefrescarVistasPrevias();

                    switch (modo_trabajo)
                    {
                        case ModosDelVisor.BMP:
                            CargarImagenBMP(dir_a_mostrar[pos_elemento_seleccionado]);
                            buttonInfoDicom.Enabled = false;
                            break;
                        case ModosDelVisor.IMAGEN_DCM:
                            CargarImagenDCM(dir_a_mostrar[pos_elemento_seleccionado]);
                            buttonInfoDicom.Enabled = true;
                            break;
                        case ModosDelVisor.VIDEO_DCM:
                            CargarVideoDCM(dir_a_mostrar[pos_elemento_seleccionado]);
                            buttonInfoDicom.Enabled = true;
                            break;
                        case ModosDelVisor.AVI:
                            CargarAVI(dir_a_mostrar[pos_elemento_seleccionado]);
                            buttonInfoDicom.Enabled = false;
                            break;
                        case ModosDelVisor.RAWPF05:
                            CargarRAWPF05(dir_a_mostrar[pos_elemento_seleccionado]);
                            buttonInfoDicom.Enabled = false;
                            break;
                        case ModosDelVisor.JPEG:
                            CargarImagenJPEG(dir_a_mostrar[pos_elemento_seleccionado]);
                            buttonInfoDicom.Enabled = false;
                            break;
                        default:
                            break;
                    }
                }

            }
            catch (Exception)
            {
                // No hacer nada.
            }

            // Código para almacenar las mediciones del overlay de mediciones.

            BufferOverlayMediciones = new byte[width_actual * height_actual * 3];
            BufferOverlayMedicionesAuxiliar = new byte[width_actual * height_actual * 3];

            buttonInfoDicom.Refresh();
        }

        //--------------------------------- Clicks en el visor previo --------------------
        private void pictureBoxPrevia1_Click(object sender, EventArgs e)
        {
            // Picking a thumbnail is ignored while contrast or filter mode is checked, so those
            // modes must be left before changing element.
            if (!checkBoxRealceContraste.Checked && !checkBoxFiltro.Checked)
            {
                CargarElemento(0);
            }
        }

        private void pictureBoxPrevia2_Click(object sender, EventArgs e)
        {
            if (!checkBoxRealceContraste.Checked && !checkBoxFiltro.Checked)
            {
                CargarElemento(1);
            }
        }

        private void pictureBoxPrevia3_Click(object sender, EventArgs e)
        {
            if (!checkBoxRealceContraste.Checked && !checkBoxFiltro.Checked)
            {
                CargarElemento(2);
            }
        }

        private void pictureBoxPrevia4_Click(object sender, EventArgs e)
        {
            if (!checkBoxRealceContraste.Checked && !checkBoxFiltro.Checked)
            {
                CargarElemento(3);
            }
        }

        private void pictureBoxPrevia5_Click(object sender, EventArgs e)
        {
            if (!checkBoxRealceContraste.Checked && !checkBoxFiltro.Checked)
            {
                CargarElemento(4);
            }
        }

        private void pictureBoxPrevia6_Click(object sender, EventArgs e)
        {
            if (!checkBoxRealceContraste.Checked && !checkBoxFiltro.Checked)
            {
                CargarElemento(5);
            }
        }

        private void pictureBoxPrevia7_Click(object sender, EventArgs e)
        {
            if (!checkBoxRealceContraste.Checked && !checkBoxFiltro.Checked)
            {
                CargarElemento(6);
            }
        }

        private void pictureBoxPrevia8_Click(object sender, EventArgs e)
        {
            if (!checkBoxRealceContraste.Checked && !checkBoxFiltro.Checked)
            {
                CargarElemento(7);
            }
        }
        // Metodo auxiliar para obtener los archivos DCM tanto del modo Imagen_DCM como del modo Video_DCM y
        // así diferenciar estos archivos para presentarlos en el visor de imágenes. Busca dentro del directorio
        // actual los archivos .dcm y, si hay DICOMDIR, también los archivos sin extensión.
        private void ObtenerArchivosDCM(string dir)
        {
            // Every candidate is opened once just to count frames: more than one frame puts it in
            // the video list, otherwise in the image list; unreadable files are skipped silently.
            string[] archivos_dcm = ArchivosOrdenados(dir, "*.dcm");
            List<string> dir_video_aux = new List<string>();
            List<string> dir_imagen_aux = new List<string>();
            for (int i = 0; i < archivos_dcm.Length; i++)
            {
                try
                {
                    Viewer.Images.Clear();
                    Viewer.Images.ReadFile(archivos_dcm[i]);

                    if (Viewer.CurrentImage.FrameCount > 1)
                    {
                        dir_video_aux.Add(archivos_dcm[i]);
                    }
                    else
                    {
                        dir_imagen_aux.Add(archivos_dcm[i]);
                    }

                }
                catch (Exception)
                {
                    // no hacer nada
                }
            }


            // Lo mismo pero con DICOMDIR
            if (File.Exists(dir + Path.DirectorySeparatorChar + "DICOMDIR"))
            {
                // In a DICOMDIR folder files with any extension are blanked out and only
                // extensionless files are tried, skipping the DICOMDIR file itself.
                string[] archivos = ArchivosOrdenados(dir, "*");
                ManejoStrings manejo_strings = new ManejoStrings();
                for (int i = 0; i < archivos.Length; i++)
                {
                    if(!manejo_strings.ObtenerExtension(archivos[i]).Equals(""))
                    {
                        archivos[i] = "";
                    }
                }
                for (int x = 0; x < archivos.Length; x++)
                {
                    try
                    {
                        archivos[x] = manejo_strings.ObtenerNombreArchivoDeUnFullPath(archivos[x]);
                        if (!archivos[x].Equals("DICOMDIR"))
                        {
                            Viewer.Images.Clear();
                            // Each probe clears the viewer's image list, so after scanning the
                            // viewer holds the last readable file, not the one on screen.
                            Viewer.Images.ReadFile(dir + Path.DirectorySeparatorChar + archivos[x]);

                            if (Viewer.CurrentImage.FrameCount > 1)
                            {

                                dir_video_aux.Add(dir + Path.DirectorySeparatorChar + archivos[x]);
                            }
                            else
                            {
                                dir_imagen_aux.Add(dir + Path.DirectorySeparatorChar + archivos[x]);
                            }

                        }
                    }
                    catch (Exception)
                    {
                        // no hacer nada
                    }
                }
            }

            dir_video_dcm = dir_video_aux.ToArray();
            dir_imagen_dcm = dir_imagen_aux.ToArray();
        }

        // Metodo que habilita y deshabilita los botones de Avance, Retroceso, Avance Paso a Paso, Retroceso Paso a Paso,
        // PARAR, VARIAR FPS Y MOVER VIDEO
        private void HabilitarControlesVideo(bool flag)
        {
            buttonAvance.Enabled = flag;
            buttonAvancePasoAPaso.Enabled = flag;
            buttonRetroceso.Enabled = flag;
            buttonRetrocesoPasoAPaso.Enabled = flag;
            buttonParar.Enabled = flag;
            trackBarVideo.Enabled = flag;
            trackBarVelocidad.Enabled = flag;
        }

        // Método que borra los datos del estudio.
        private void BorrarDatosEstudio()
        {
            // Only the general study fields are cleared; the MR fields and num_modalidad keep
            // their last values.
            nombre_paciente = "";
            nombre_del_instituto = "";
            modelo_equipo = "";
            id_estudio = "";
            num_serie = "";
            resolucion_dcm = "";
            fecha_estudio = "";
        }


        // Muestra u oculta el overlay de información.
        private void buttonInfoTexto_Click(object sender, EventArgs e)
        {
            flag_overlay = !flag_overlay;
            if (flag_overlay)
            {
                buttonInfoTexto.Image = global::DicView.Properties.Resources.sin_texto;
                ModificarValorFactorFiltroOverlay();
                ModificarValorFrameOverlay();
                ModificarValorZoomOverlay();
                ModificarValorRealceContrasteOverlay();

                procesar_imagen_cpp.SetFlagOverlay(1);
            }
            else
            {
                buttonInfoTexto.Image = global::DicView.Properties.Resources.con_texto;

                procesar_imagen_cpp.SetFlagOverlay(0);
            }

            buttonInfoTexto.Refresh();

            // The display area is blanked first so toggling the overlay off leaves no text behind
            // before the frame is redrawn.
            procesar_imagen_cpp.MostrarImagenITXNegra(panelPrincipal.Width, panelPrincipal.Height, width_actual, height_actual);

            MostrarImagenConRelacionOriginal(false, num_frame_actual);
        }

        // Función que crea un bitmap a partir de un archivo RAW PF05.
        public Bitmap CargarImagenPreviaRAWPF05(string dir_rawpf05, int width, int height)
        {
            try
            {
                // Leemos el archivo RAW.
                using (FileStream raw_pf05 = new FileStream(dir_rawpf05, FileMode.Open, FileAccess.Read))
                {
                    byte[] buffer = new byte[raw_pf05.Length];
                    int bytes_restantes = (int)raw_pf05.Length;
                    int desplazamiento = 0;
                    int r;
                    // Read may return fewer bytes than asked, so it loops until the whole file is
                    // in the buffer or the stream ends early.
                    while (bytes_restantes > 0)
                    {
                        r = raw_pf05.Read(buffer, desplazamiento, bytes_restantes);
                        if (r == 0)
                        {
                            break;
                        }
                        desplazamiento += r;
                        bytes_restantes -= r;
                    }
                    ProcesamientoImagenes proc = new ProcesamientoImagenes();
                    // The source is always decoded as 640x574 regardless of the requested size,
                    // then rescaled to width by height for the thumbnail.
                    using (Bitmap auxiliar = proc.RAW_PF05ABitmap(buffer, 640, 574))
                        return new Bitmap(auxiliar, new Size(width, height));
                }
            }
            catch (FileNotFoundException)
            {
                return null;
            }
        }

        private void CargarRAWPF05(string dir_rawpf05)
        {
            try
            {
                HabilitarControlesVideo(false);
                // Siempre la resolución de este raw serán de 640x574.
                width_actual = 640;
                height_actual = 574;
                num_frame_actual = 0;
                num_frames_video = 1;
                canales_actual = 1;
                BorrarDatosEstudio();
                ObtenerInfoEstudioDicomBMPoAVI(width_actual, height_actual, 1);
                dir_imagen_rawpf05 = dir_rawpf05;
                MostrarImagenConRelacionOriginal(true, 0);
            }
            catch (Exception)
            {
                MessageBox.Show("Error al abrir imagen.", "Error.", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }

    }
}
