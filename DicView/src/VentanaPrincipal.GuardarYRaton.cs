/*
 * Saves the image now on screen and handles mouse input on the main panel. The save handler stops
 * playback, reads the screen bitmap and writes it as BMP, JPEG or DICOM. For DICOM it builds a new
 * instance UID from the date, the time digits of GetDicomCalculoTiempoCompleto and ten random
 * digits from NuevoIdRandom. The mouse handlers form a state machine on estado_panel_principal:
 * MouseMove previews a drag from mouse_x0/mouse_y0 and starting values such as num_frame_ant,
 * pendiente_realce and factor_filtro_inicial, which it only reads; MouseUp commits or ends the
 * drag; MouseClick runs the two-click calibration and distance measurements, the resets and the
 * playback stop. Changed LUTs, filter factors and overlay buffers go to procesar_imagen_cpp before
 * MostrarImagenConRelacionOriginal redraws, and the last two methods copy one DICOM or AVI frame
 * into a new 24-bit bitmap through that native object.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using System.Security.Cryptography;
using DicomObjects;
using ProcesamientoImagenes;

namespace DicView
{ 
    public partial class VentanaPrincipal : System.Windows.Forms.Form
    {
        private void buttonGuardar_Click(object sender, EventArgs e)
        {
            // Nothing is saved while no element is selected (index below zero).
            if (num_elemento_seleccionado < 0) return;
            // Playback is told to stop under the form's lock, and the 100 ms pause comes before
            // the screen bitmap is read, so the bitmap is taken after the stop request rather than
            // at the same moment.
            lock (this)
                estado_reproduccion_video = EstadoReproduccionVideo.STOP;
            Thread.Sleep(100);
            using Bitmap im_guardar = GetBitmapDeImagenPantalla();
            if (im_guardar != null)
            {
                // Any exception from the dialogs, the DICOM library or the file writes ends in the
                // single error message in the catch.
                try
                {
                    using SaveFileDialog save_as = new SaveFileDialog();
                    save_as.Filter = "Archivos DCM (*.dcm)|*.dcm|Archivos BMP (*.bmp)|*.bmp|Archivos JPEG Lossy (*.jpg)|*.jpg";
                    // FilterIndex is 1-based, so 1, 2 and 3 match the DCM, BMP and JPEG entries of
                    // the filter string, and DCM is preselected.
                    save_as.FilterIndex = 1;
                    // Closing or cancelling the dialog returns without saving and without any
                    // message.
                    if (save_as.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

                    // The format comes from the filter left selected, not from the typed
                    // extension, so a name ending in .bmp saved with the DCM filter still gets
                    // DICOM content.
                    switch (save_as.FilterIndex)
                    {
                        case 1:
                            // Yes adds study and patient attributes taken from a form, No writes a
                            // minimal DICOM file, Cancel stops.
                            DialogResult res_dcm_agregar_datos = MessageBox.Show("¿Desea agregar información en el archivo DICOM a generar? (recomendado)", "Información DICOM", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                            // Cancel writes nothing, so no success message is shown either.
                            if (res_dcm_agregar_datos == DialogResult.Cancel) return;
                            // FileImport reads from a file, so the screen bitmap goes through a
                            // temporary BMP in the user's temporary folder.
                            string bmp_temporal = Path.Combine(Path.GetTempPath(), "IMG_A_DCM.bmp");
                            if (res_dcm_agregar_datos == DialogResult.Yes)
                            {
                                using AgregarDatosDicoms agregar = new AgregarDatosDicoms();
                                agregar.ShowDialog();
                                // Cancelling the metadata form returns before the temporary BMP is
                                // written.
                                if (agregar.GetOperacionCancelada()) return;

                                // The temporary file is deleted only after WriteFile has
                                // produced the DICOM output.
                                im_guardar.Save(bmp_temporal, ImageFormat.Bmp);
                                DicomImage d = new DicomImage();
                                // The pixel data comes from the temporary BMP; the attributes
                                // below are then added by group and element.
                                d.FileImport(bmp_temporal, "", 0);

                                // Groups and elements are given in decimal: (2,2) is tag
                                // (0002,0002), and the same UID string is written again at (8,22),
                                // tag (0008,0016).
                                d.Attributes.Add((short)2, (short)2, "1.2.840.10008.5.1.4.1.1.12.1");

                                // Eight digits, year then month then day, each zero-padded; this
                                // becomes one component of the instance UID.
                                string fecha_doc = DateTime.Now.Year.ToString("0000") + DateTime.Now.Month.ToString("00") + DateTime.Now.Day.ToString("00");
                                // After the fixed prefix come the date, the time digits and ten
                                // random digits; a save at 9:05:07.045 contributes 905070045 as
                                // the time component.
                                string sop_instance_uid = "1.2.826.0.1.3680043.2.1418.11." + fecha_doc + "." + GetDicomCalculoTiempoCompleto() + "." + NuevoIdRandom();
                                if (sop_instance_uid.Length % 2 == 0) sop_instance_uid += "0";
                                // The generated UID is stored twice, here at (0002,0003) and below
                                // at (8,24), tag (0008,0018), so both entries hold the same value.
                                d.Attributes.Add((short)2, (short)3, sop_instance_uid);

                                d.Attributes.Add((short)8, (short)22, "1.2.840.10008.5.1.4.1.1.12.1");
                                d.Attributes.Add((short)8, (short)24, sop_instance_uid);
                                // The decimal element numbers in group 8 are the hex tags
                                // (0008,0020), (0008,0030), (0008,0050), (0008,0060), (0008,0070),
                                // (0008,0080), (0008,0090), (0008,1030) and (0008,1090); for
                                // example 4144 is 0x1030.
                                d.Attributes.Add((short)8, (short)32, agregar.GetFechaDelEstudio());
                                // The time attribute is the current system time as six digits, not
                                // a value from the metadata form.
                                d.Attributes.Add((short)8, (short)48, LeerHoraDelSistema());
                                // The accession value from the form is written here and again at
                                // (32,17), tag (0020,0011).
                                d.Attributes.Add((short)8, (short)80, agregar.GetNumeroAcceso());
                                d.Attributes.Add((short)8, (short)96, agregar.GetModalidad());
                                d.Attributes.Add((short)8, (short)112, "Lansalin Electronica S.R.L.");
                                d.Attributes.Add((short)8, (short)128, agregar.GetNombreDelInstituto());
                                d.Attributes.Add((short)8, (short)144, agregar.GetNombreDelDoctor());
                                d.Attributes.Add((short)8, (short)4144, agregar.GetDescripcionEstudio());
                                d.Attributes.Add((short)8, (short)4240, "DicView 10.0");

                                // Group 16 is 0x10, so these are tags (0010,0010), (0010,0030) and
                                // (0010,0040).
                                d.Attributes.Add((short)16, (short)16, agregar.GetNombrePaciente());
                                d.Attributes.Add((short)16, (short)48, agregar.GetFechaDeNacimientoDelPaciente());
                                d.Attributes.Add((short)16, (short)64, agregar.GetSexoPaciente());
                                d.Attributes.Add((short)32, (short)17, agregar.GetNumeroAcceso());
                                // (32,19) is tag (0020,0013) and (40,8) is tag (0028,0008); both
                                // get the fixed string "01".
                                d.Attributes.Add((short)32, (short)19, "01");
                                d.Attributes.Add((short)40, (short)8, "01");
                                // The patient ID is set through the DicomImage property rather
                                // than through Attributes.Add.
                                d.PatientID = agregar.GetIDPaciente();
                                d.WriteFile(save_as.FileName, true);
                                // The temporary BMP is deleted only after a successful write; each
                                // save reuses the same fixed file name and Save overwrites it.
                                File.Delete(bmp_temporal);
                            }
                            else if (res_dcm_agregar_datos == DialogResult.No)
                            {
                                // Without metadata only three attributes are added: (32,16), tag
                                // (0020,0010), set to "001", plus the same two group 8 strings as
                                // the Yes path.
                                im_guardar.Save(bmp_temporal, ImageFormat.Bmp);
                                DicomImage d = new DicomImage();
                                d.FileImport(bmp_temporal, "", 0);
                                d.Attributes.Add((short)32, (short)16, "001");
                                d.Attributes.Add((short)8, (short)112, "Lansalin Electronica S.R.L.");
                                d.Attributes.Add((short)8, (short)4240, "DicView 10.0");
                                d.WriteFile(save_as.FileName, true);
                                File.Delete(bmp_temporal);
                            }
                            // Reached after either the Yes or the No branch; the BMP and JPEG
                            // cases below save without any confirmation.
                            MessageBox.Show("La imagen se guardó con éxito.", "Imagen almacenada.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            break;
                        case 2:
                            // BMP and JPEG are written straight from the screen bitmap by GDI+,
                            // with no temporary file and, for JPEG, the encoder's default quality.
                            im_guardar.Save(save_as.FileName, ImageFormat.Bmp);
                            break;
                        case 3:
                            im_guardar.Save(save_as.FileName, ImageFormat.Jpeg);
                            break;
                    }
                }
                catch (Exception)
                {
                   // Every failure inside the try shows this same message; nothing from the
                   // exception is kept.
                   MessageBox.Show("Error al intentar guardar la imagen.", "Error.", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// Returns the current time as six zero-padded digits, e.g. 14:03:09 gives "140309"; each
        /// part reads DateTime.Now separately.
        /// </summary>
        private string LeerHoraDelSistema()
        {
            return DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00") + DateTime.Now.Second.ToString("00");
        }

        /// <summary>
        /// Produces ten decimal digits: each of ten cryptographically random bytes (0–255) is
        /// divided by 26 with integer division, giving 0–9, so byte 200 gives 7 and byte 255 gives
        /// 9.
        /// </summary>
        private string NuevoIdRandom()
        {
            using (RandomNumberGenerator rng = new RNGCryptoServiceProvider())
            {
                byte[] random = new byte[10];
                rng.GetBytes(random);

                String result = "";
                for (int i = 0; i < random.Length; i++)
                {
                    result += (random[i] / 26).ToString("0");
                }

                return result;
            }
        }

        /// <summary>
        /// Builds the time component of the UID from the unpadded hour, two-digit minutes and
        /// seconds and four-digit milliseconds: 14:03:09.045 gives "14030090045".
        /// </summary>
        private string GetDicomCalculoTiempoCompleto()
        {
            string sop_instance_milisegundos = DateTime.Now.Millisecond.ToString("0000");
            string sop_instance_segundos = DateTime.Now.Second.ToString("00");
            string sop_instance_minutos = DateTime.Now.Minute.ToString("00");
            int horas = DateTime.Now.Hour;
            // At hour 0 the hour becomes 100, so the result never begins with 0: 00:03:09.045
            // gives "100030090045". Hours 1–23 are unpadded and start with a non-zero digit.
            if (horas < 1) horas = 100;
            string sop_instance_horas = horas.ToString();

            return sop_instance_horas + sop_instance_minutos + sop_instance_segundos + sop_instance_milisegundos;
        }

        /// <summary>
        /// Turns a day/month/year string into year, month and day joined: "5/3/2021" gives day "5",
        /// rest "3/2021", month "3", year "2021", and returns "20210305". A null string or one with
        /// fewer than two slashes makes IndexOf or Substring throw, and "000000" is returned
        /// instead; text after a third slash stays in the year.
        /// </summary>
        private string ConvertirFechaFormatoDicom(string cadena)
        {
            string dia, mes, anio;
            try
            {
                int pos_barra = cadena.IndexOf("/");
                dia = cadena.Substring(0, pos_barra);
                String resto = cadena.Substring(pos_barra + 1);
                mes = resto.Substring(0, resto.IndexOf("/"));
                pos_barra = resto.IndexOf("/");
                anio = resto.Substring(pos_barra + 1);
                if (mes.Length < 2) { mes = "0" + mes; }
                if (dia.Length < 2) { dia = "0" + dia; }
                // The year is only padded to two characters, so a two-digit year stays two digits
                // and the result is then six characters long.
                if (anio.Length < 2) { anio = "0" + anio; }
                return anio + mes + dia;
            }
            catch (Exception)
            {
                return "000000";
            }
        }

        /// <summary>
        /// Leaves contrast mode only from REALCE_CONTRASTE_0; while a contrast drag is in
        /// REALCE_CONTRASTE_1 the call does nothing. The current LUT is not touched.
        /// </summary>
        private void SalirModoRealceContraste()
        {
            if (estado_panel_principal == EstadoPanelPrincipal.REALCE_CONTRASTE_0)
            {
                estado_panel_principal = EstadoPanelPrincipal.IDLE;
                this.Cursor = Cursors.Default;
                ventana_gamma.Hide();
                MensajeIndicativo();
            }
        }

        /// <summary>
        /// Only FILTRO_0 returns to IDLE; the filter factor already sent to the native side is not
        /// changed here.
        /// </summary>
        private void SalirModoFiltro()
        {
            if (estado_panel_principal == EstadoPanelPrincipal.FILTRO_0)
            {
                estado_panel_principal = EstadoPanelPrincipal.IDLE;
                this.Cursor = Cursors.Default;
                MensajeIndicativo();
            }
        }

        private void panelPrincipal_MouseEnter(object sender, EventArgs e)
        {
            // Taking focus on mouse entry lets the panel receive keyboard input without a click
            // first.
            panelPrincipal.Focus();
        }

        /// <summary>
        /// Only the drag states are handled; in IDLE and in the calibration and distance states a
        /// move does nothing, and those states act on clicks.
        /// </summary>
        private unsafe void panelPrincipal_MouseMove(object sender, MouseEventArgs e)
        {
            if (estado_panel_principal == EstadoPanelPrincipal.CAMBIAR_FRAME)
            {
                mouse_y1 = e.Y;
                int num_frames = num_frames_video;
                // Dragging upward moves forward, and the full panel height spans 500 frames: with
                // a 400-pixel panel, moving up 80 pixels from num_frame_ant 10 gives 80*500/400+10
                // = 110, which is then clamped to 0..num_frames-1.
                num_frame_actual = (mouse_y0 - mouse_y1) * 500 / panelPrincipal.Height + num_frame_ant;
                if (num_frame_actual >= num_frames) num_frame_actual = num_frames - 1;
                else if (num_frame_actual < 0) num_frame_actual = 0;
                // num_frame_stop follows the drag, so the click handlers, which redraw
                // num_frame_stop, show the frame chosen here.
                num_frame_stop = num_frame_actual;
                if (this.flag_overlay == true) ModificarValorFrameOverlay();
                SetTrackBarVideoValor(num_frame_actual);
                MostrarImagenConRelacionOriginal(false, num_frame_actual);
            }
            else if (estado_panel_principal == EstadoPanelPrincipal.CAMBIAR_IMAGEN)
            {
                mouse_y1 = e.Y;
                bool flag_cambiar_pag = false;
                int num_elemento_seleccionado_previo = num_elemento_seleccionado;
                int num_imagenes_aux = dir_a_mostrar.Length;
                // Dragging downward moves to later images, and the full panel height spans 25
                // images: with a 500-pixel panel, moving down 100 pixels from image 7 gives
                // 100*25/500+7 = 12, clamped to the list length.
                int num_elemento_seleccionado_total = (mouse_y1 - mouse_y0) * 25 / panelPrincipal.Height + num_elemento_seleccionado_ant;
                if (num_elemento_seleccionado_total >= num_imagenes_aux) num_elemento_seleccionado_total = num_imagenes_aux - 1;
                else if (num_elemento_seleccionado_total < 0) num_elemento_seleccionado_total = 0;
                // Thumbnails are paged: with num_picturebox_previas = 10, overall index 23 is on
                // page 2 at position 3, and CargarElemento takes that position within the page.
                int num_pagina_aux = num_elemento_seleccionado_total / num_picturebox_previas;
                if (num_pagina != num_pagina_aux)
                {
                    num_pagina = num_pagina_aux;
                    CargarVistasPrevias();
                    flag_cambiar_pag = true;
                }
                int num_elemento_seleccionado_relativo = num_elemento_seleccionado_total - num_pagina * num_picturebox_previas;
                // After a page change the element is always loaded, even when its position equals
                // the old one, because the page's thumbnails were just reloaded; on the same page
                // it is loaded only if the position changed.
                if (flag_cambiar_pag == true) CargarElemento(num_elemento_seleccionado_relativo);
                else
                {
                    if (num_elemento_seleccionado_previo == num_elemento_seleccionado_relativo) return;
                    CargarElemento(num_elemento_seleccionado_relativo);
                }
            }
            else if (estado_panel_principal == EstadoPanelPrincipal.MOVIMIENTO)
            {
                mouse_x1 = e.X;
                mouse_y1 = e.Y;
                // pos_imagen_x0/y0 are not changed during the drag; only the mouse position and
                // flag_mover_imagen are updated, and the offset is committed when the right button
                // is released. The native black fill runs before every redraw.
                flag_mover_imagen = true;
                procesar_imagen_cpp.MostrarImagenITXNegra(panelPrincipal.Width, panelPrincipal.Height, width_actual, height_actual);
                MostrarImagenConRelacionOriginal(false, num_frame_actual);
            }
            else if (estado_panel_principal == EstadoPanelPrincipal.REALCE_CONTRASTE_1)
            {
                mouse_x1 = e.X;
                mouse_y1 = e.Y;
                // The preview adds the drag to the committed values and scales by the image size,
                // not the panel: dragging up one full image height adds 10 to the slope, so with
                // height_actual 512 a 128-pixel drag adds 2.5, and dragging one image width right
                // adds 512 to the offset. The committed fields change only on release.
                double pendiente_delta = (double)((mouse_y0 - mouse_y1) * 10) / height_actual + pendiente_realce;
                double desplazamiento_delta = (double)((mouse_x1 - mouse_x0) * 512) / width_actual + desplazamiento_realce;
                ventana_gamma.GenerarLUT(pendiente_delta, desplazamiento_delta);
                LUT = ventana_gamma.GetLUT();
                // The LUT is copied into native memory and handed over on every move, so the
                // redraw already uses the preview curve.
                LUT_CPP = HerramientasCSharpACpp.CopiarByteArrayBytePtr(LUT);
                procesar_imagen_cpp.SetLUT(LUT_CPP);
                ModificarValorRealceContrasteOverlay();
                // The preview bitmap is disposed here, as is the one used on release.
                using (Bitmap preview = GetBitmapDeImagenPantalla())
                {
                    if (preview != null)
                    {
                        ventana_gamma.GenerarGamma(preview);
                        MostrarImagenConRelacionOriginal(false, num_frame_actual);
                    }
                }
            }
            else if (estado_panel_principal == EstadoPanelPrincipal.FILTRO_1)
            {
                mouse_x1 = e.X;
                mouse_y1 = e.Y;
                int factor_filtro_anterior = factor_filtro;
                // One image height of upward drag spans 20 steps from factor_filtro_inicial,
                // clamped to 0..9: with height 400, moving up 60 pixels from 2 gives 60*20/400+2 =
                // 5.
                factor_filtro = (mouse_y0 - mouse_y1) * 20 / height_actual + factor_filtro_inicial;
                if (factor_filtro > 9) factor_filtro = 9;
                else if (factor_filtro < 0) factor_filtro = 0;
                // The native factor is sent only when the step changes, but the image is redrawn
                // on every move.
                if (factor_filtro_anterior != factor_filtro)
                {
                    if (factor_filtro != 0)
                    {
                        // Steps 1 to 9 map to native values 10 down to 2, so step 3 sends 8; step
                        // 0 sends 0.
                        procesar_imagen_cpp.SetFactorFiltro(11 - factor_filtro);
                        ModificarValorFactorFiltroOverlay();
                    }
                    else
                    {
                        procesar_imagen_cpp.SetFactorFiltro(0);
                        ModificarValorFactorFiltroOverlay();
                    }
                }
                MostrarImagenConRelacionOriginal(false, num_frame_actual);
            }
        }

        /// <summary>
        /// Right release ends panning; left release ends the contrast, filter, image and frame
        /// drags. Any other button and state combination does nothing.
        /// </summary>
        private unsafe void panelPrincipal_MouseUp(object sender, MouseEventArgs e)
        {
            
            switch (e.Button){
                case MouseButtons.Right:
                    switch (estado_panel_principal){
                        case EstadoPanelPrincipal.MOVIMIENTO:
                            mouse_x1 = e.X;
                            mouse_y1 = e.Y;
                            // The drag delta is added to the stored offset: offset 50, press at x
                            // 100 and release at x 140 gives 90.
                            pos_imagen_x0 = mouse_x1 - mouse_x0 + pos_imagen_x0;
                            pos_imagen_y0 = mouse_y1 - mouse_y0 + pos_imagen_y0;
                            estado_panel_principal = EstadoPanelPrincipal.IDLE;
                            MensajeIndicativo();
                            this.Cursor = Cursors.Default;
                            flag_mover_imagen = false;
                            procesar_imagen_cpp.MostrarImagenITXNegra(panelPrincipal.Width, panelPrincipal.Height, width_actual, height_actual);
                            MostrarImagenConRelacionOriginal(false, num_frame_actual);
                            break;
                    }
                    break;
                case MouseButtons.Left:
                    switch (estado_panel_principal)
                    {
                        // Release folds the drag into pendiente_realce and desplazamiento_realce
                        // with the same formulas as MouseMove, so the next drag starts from this
                        // curve. The state returns to REALCE_CONTRASTE_0, which stays in contrast
                        // mode instead of going to IDLE.
                        case EstadoPanelPrincipal.REALCE_CONTRASTE_1:
                            estado_panel_principal = EstadoPanelPrincipal.REALCE_CONTRASTE_0;
                            mouse_x1 = e.X;
                            mouse_y1 = e.Y;
                            pendiente_realce = (double)((mouse_y0 - mouse_y1) * 10) / height_actual + pendiente_realce;
                            desplazamiento_realce = (double)((mouse_x1 - mouse_x0) * 512) / width_actual + desplazamiento_realce;
                            ventana_gamma.GenerarLUT(pendiente_realce, desplazamiento_realce);
                            LUT = ventana_gamma.GetLUT();
                            LUT_CPP = HerramientasCSharpACpp.CopiarByteArrayBytePtr(LUT);
                            procesar_imagen_cpp.SetLUT(LUT_CPP);
                            ModificarValorRealceContrasteOverlay();
                            // The screen bitmap only feeds GenerarGamma and is disposed right
                            // after that call.
                            Bitmap ima = GetBitmapDeImagenPantalla();
                            if (ima != null)
                            {
                                ventana_gamma.GenerarGamma(ima);
                                ima.Dispose();
                                MostrarImagenConRelacionOriginal(false, num_frame_actual);
                            }
                            break;
                        case EstadoPanelPrincipal.FILTRO_1:
                            // The filter drag ends in FILTRO_0 and keeps the current
                            // factor_filtro.
                            estado_panel_principal = EstadoPanelPrincipal.FILTRO_0;
                            MostrarImagenConRelacionOriginal(false, num_frame_actual);
                            break;
                        case EstadoPanelPrincipal.CAMBIAR_IMAGEN:
                            estado_panel_principal = EstadoPanelPrincipal.IDLE;
                            this.Cursor = Cursors.Default;
                            MensajeIndicativo();
                            break;
                        case EstadoPanelPrincipal.CAMBIAR_FRAME:
                            estado_panel_principal = EstadoPanelPrincipal.IDLE;
                            this.Cursor = Cursors.Default;
                            MensajeIndicativo();
                            break;
                    }
                    break;
            } 
        }

        /// <summary>
        /// Clicks do nothing while no element is selected. The middle button clears the whole panel
        /// and redraws with the first argument true; the right button resets contrast or filter;
        /// the left button drives calibration and distance measurement or, in IDLE, stops video
        /// playback.
        /// </summary>
        private unsafe void panelPrincipal_MouseClick(object sender, MouseEventArgs e)
        {

            if (num_elemento_seleccionado < 0) return;
            switch (e.Button)
            {
                case MouseButtons.Middle:
                    procesar_imagen_cpp.MostrarImagenITXNegraTotal(panelPrincipal.Width, panelPrincipal.Height);
                    MostrarImagenConRelacionOriginal(true, num_frame_actual);
                    break;
                case MouseButtons.Right:
                    switch (estado_panel_principal)
                    {
                        // A right click during a contrast drag is ignored.
                        case EstadoPanelPrincipal.REALCE_CONTRASTE_1:
                            break;
                        case EstadoPanelPrincipal.REALCE_CONTRASTE_0:
                            // Resets to slope 1 and offset 0 and rebuilds the LUT; the mode stays
                            // REALCE_CONTRASTE_0.
                            pendiente_realce = 1;
                            desplazamiento_realce = 0;
                            ventana_gamma.GenerarLUT(pendiente_realce, desplazamiento_realce);
                            LUT = ventana_gamma.GetLUT();
                            LUT_CPP = HerramientasCSharpACpp.CopiarByteArrayBytePtr(LUT);
                            procesar_imagen_cpp.SetLUT(LUT_CPP);
                            ModificarValorRealceContrasteOverlay();
                            Bitmap ima = GetBitmapDeImagenPantalla();
                            if (ima != null){
                                ventana_gamma.GenerarGamma(ima);
                                MostrarImagenConRelacionOriginal(false, num_frame_actual);
                            }
                            break;
                        case EstadoPanelPrincipal.FILTRO_0:
                            // Turning the filter off also leaves filter mode, because
                            // SalirModoFiltro sees FILTRO_0 and returns to IDLE.
                            factor_filtro = 0;
                            procesar_imagen_cpp.SetFactorFiltro(0);
                            ModificarValorFactorFiltroOverlay();
                            MostrarImagenConRelacionOriginal(false, num_frame_actual);
                            SalirModoFiltro();
                            break;
                    }
                    break;
                case MouseButtons.Left:
                    switch (estado_panel_principal)
                    {
                        case EstadoPanelPrincipal.CALIBRACION_0:
                            ProcesamientoImagenes pr_cal0 = new ProcesamientoImagenes();
                            pt_x0 = e.X;
                            pt_y0 = e.Y;
                            // Screen clicks become image pixels by removing the pan offset and
                            // dividing by the zoom: a click at x 300 with pos_imagen_x0 100 and
                            // zoom 2 lands on column 100. Calibration marks go into the auxiliary
                            // buffer.
                            pr_cal0.AgregarPuntoOverlay(BufferOverlayMedicionesAuxiliar, width_actual, height_actual, (int)((e.X - pos_imagen_x0) / factor_zoom), (int)((e.Y - pos_imagen_y0) / factor_zoom), System.Drawing.Color.Blue);
                            // The current overlay flag is saved so it can be restored when
                            // calibration ends, then forced on so the marks show.
                            flag_overlay_mediciones_anteriores = flag_overlay_mediciones;
                            flag_overlay_mediciones = 1;
                            procesar_imagen_cpp.SetFlagOverlayMediciones(flag_overlay_mediciones);
                            procesar_imagen_cpp.SetBufferOverlayMediciones(HerramientasCSharpACpp.CopiarByteArrayBytePtr(BufferOverlayMedicionesAuxiliar), width_actual, height_actual);
                            MostrarImagenConRelacionOriginal(false, num_frame_stop);
                            estado_panel_principal = EstadoPanelPrincipal.CALIBRACION_1;
                            break;
                        case EstadoPanelPrincipal.CALIBRACION_1:
                            ProcesamientoImagenes pr_cal1 = new ProcesamientoImagenes();
                            pr_cal1.AgregarRectaOverlay(BufferOverlayMedicionesAuxiliar, width_actual, height_actual, (int)((pt_x0 - pos_imagen_x0) / factor_zoom), (int)((pt_y0 - pos_imagen_y0) / factor_zoom), (int)((e.X - pos_imagen_x0) / factor_zoom), (int)((e.Y - pos_imagen_y0) / factor_zoom), System.Drawing.Color.Red);
                            pr_cal1.AgregarPuntoOverlay(BufferOverlayMedicionesAuxiliar, width_actual, height_actual, (int)((pt_x0 - pos_imagen_x0) / factor_zoom), (int)((pt_y0 - pos_imagen_y0) / factor_zoom), System.Drawing.Color.Blue);
                            pr_cal1.AgregarPuntoOverlay(BufferOverlayMedicionesAuxiliar, width_actual, height_actual, (int)((e.X - pos_imagen_x0) / factor_zoom), (int)((e.Y - pos_imagen_y0) / factor_zoom), System.Drawing.Color.Blue);
                            procesar_imagen_cpp.SetBufferOverlayMediciones(HerramientasCSharpACpp.CopiarByteArrayBytePtr(BufferOverlayMedicionesAuxiliar), width_actual, height_actual);
                            // The distance is in image pixels, not screen pixels: screen offsets
                            // of 60 and 80 at zoom 2 give 30 and 40, so distancia is 50.
                            double x_mov_distancia = ((e.X - pt_x0) / factor_zoom);
                            double y_mov_distancia = ((e.Y - pt_y0) / factor_zoom);
                            double distancia = Math.Sqrt(Math.Pow(x_mov_distancia,2)+Math.Pow(y_mov_distancia,2));
                            MostrarImagenConRelacionOriginal(false, num_frame_stop);
                            // The modal dialog receives the pixel distance, and the constant it
                            // returns becomes factor_calibracion, which multiplies the pixel
                            // length in DISTANCIA_1.
                            Calibracion calibracion = new Calibracion(distancia);
                            calibracion.ShowDialog();
                            factor_calibracion = calibracion.GetConstanteCalibracion();
                            calibracion.Dispose();
                            this.Cursor = Cursors.Default;
                            estado_panel_principal = EstadoPanelPrincipal.IDLE;
                            // The overlay flag goes back to its value from before the first
                            // calibration click.
                            flag_overlay_mediciones = flag_overlay_mediciones_anteriores;
                            procesar_imagen_cpp.SetFlagOverlayMediciones(flag_overlay_mediciones);
                            MostrarImagenConRelacionOriginal(false, num_frame_stop);
                            break;
                        case EstadoPanelPrincipal.DISTANCIA_0:
                            ProcesamientoImagenes pr_0 = new ProcesamientoImagenes();
                            // Before any mark is drawn, CopiarBuffer is called with the auxiliary
                            // and main buffers and flag_deshacer_medicion is set; the marks then
                            // go into the main buffer.
                            pr_0.CopiarBuffer(BufferOverlayMedicionesAuxiliar, BufferOverlayMediciones);
                            flag_deshacer_medicion = true;
                            pt_x0 = e.X;
                            pt_y0 = e.Y;
                            pr_0.AgregarPuntoOverlay(BufferOverlayMediciones, width_actual, height_actual, (int)((e.X - pos_imagen_x0) / factor_zoom), (int)((e.Y - pos_imagen_y0) / factor_zoom), System.Drawing.Color.Blue);
                            // Unlike calibration, the overlay is switched on here and stays on
                            // after the measurement ends.
                            flag_overlay_mediciones = 1;
                            procesar_imagen_cpp.SetBufferOverlayMediciones(HerramientasCSharpACpp.CopiarByteArrayBytePtr(BufferOverlayMediciones), width_actual, height_actual);
                            procesar_imagen_cpp.SetFlagOverlayMediciones(flag_overlay_mediciones);
                            MostrarImagenConRelacionOriginal(false, num_frame_stop);
                            estado_panel_principal = EstadoPanelPrincipal.DISTANCIA_1;
                            break;
                        case EstadoPanelPrincipal.DISTANCIA_1:
                            ProcesamientoImagenes pr_1 = new ProcesamientoImagenes();
                            pr_1.AgregarRectaOverlay(BufferOverlayMediciones, width_actual, height_actual, (int)((pt_x0 - pos_imagen_x0) / factor_zoom), (int)((pt_y0 - pos_imagen_y0) / factor_zoom), (int)((e.X - pos_imagen_x0) / factor_zoom), (int)((e.Y - pos_imagen_y0) / factor_zoom), System.Drawing.Color.Red);
                            pr_1.AgregarPuntoOverlay(BufferOverlayMediciones, width_actual, height_actual, (int)((e.X - pos_imagen_x0) / factor_zoom), (int)((e.Y - pos_imagen_y0) / factor_zoom), System.Drawing.Color.Blue);
                            pr_1.AgregarPuntoOverlay(BufferOverlayMediciones, width_actual, height_actual, (int)((pt_x0 - pos_imagen_x0) / factor_zoom), (int)((pt_y0 - pos_imagen_y0) / factor_zoom), System.Drawing.Color.Blue);
                            double x_mov = ((e.X - pt_x0) / factor_zoom);
                            double y_mov = ((e.Y - pt_y0) / factor_zoom);
                            // Pixel length times factor_calibracion: 50 image pixels with a factor
                            // of 0.2 gives 10, labelled "10.00 mm". The current culture's decimal
                            // separator is used.
                            double distancia_calibrada = (Math.Sqrt(Math.Pow(x_mov, 2) + Math.Pow(y_mov, 2))) * factor_calibracion;
                            // The label goes at the screen midpoint of the line, mapped to image
                            // pixels like the two points.
                            using (Font fuente_rotulo = new Font("Tahoma", 10))
                                pr_1.GenerarTextoOverlayConFondo(distancia_calibrada.ToString("0.00 mm"), BufferOverlayMediciones, width_actual, height_actual, (int)(((e.X + pt_x0) / 2.0 - pos_imagen_x0) / factor_zoom), (int)(((e.Y + pt_y0) / 2.0 - pos_imagen_y0) / factor_zoom), fuente_rotulo, System.Drawing.Color.Red);
                            procesar_imagen_cpp.SetBufferOverlayMediciones(HerramientasCSharpACpp.CopiarByteArrayBytePtr(BufferOverlayMediciones), width_actual, height_actual);
                            MostrarImagenConRelacionOriginal(false, num_frame_stop);
                            this.Cursor = Cursors.Default;
                            // The measurement ends in IDLE, so another measurement needs the state
                            // set to DISTANCIA_0 again.
                            estado_panel_principal = EstadoPanelPrincipal.IDLE;
                            break;
                        case EstadoPanelPrincipal.IDLE:
                            switch (modo_trabajo)
                            {
                                case ModosDelVisor.VIDEO_DCM:
                                    // Playback is stopped under the form's lock. num_frame_actual
                                    // is saved in num_frame_stop and restored after the 200 ms
                                    // pause, so any frame advance during the pause is dropped and
                                    // the frame showing at the click is redrawn. The AVI case
                                    // repeats these steps.
                                    lock (this)
                                    {
                                        if (num_elemento_seleccionado >= 0)
                                        {
                                            estado_reproduccion_video = EstadoReproduccionVideo.STOP;
                                            num_frame_stop = num_frame_actual;
                                            Thread.Sleep(200);
                                            num_frame_actual = num_frame_stop;
                                            MostrarImagenConRelacionOriginal(false, num_frame_stop);
                                        }
                                    }
                                    break;
                                case ModosDelVisor.AVI:
                                    lock (this)
                                    {
                                        if (num_elemento_seleccionado >= 0)
                                        {
                                            estado_reproduccion_video = EstadoReproduccionVideo.STOP;
                                            num_frame_stop = num_frame_actual;
                                            Thread.Sleep(200);
                                            num_frame_actual = num_frame_stop;
                                            MostrarImagenConRelacionOriginal(false, num_frame_stop);
                                        }
                                    }
                                    break;
                            }
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Copies one DICOM frame into a new 24bpp bitmap and returns null if anything throws. The
        /// viewer's current image is switched to the requested frame, and it stays on that frame
        /// after the call.
        /// </summary>
        private unsafe Bitmap GetBitmapFrameDCM(int num_frame)
        {
            Bitmap imagen_retorno = null;
            try
            {
                Viewer.CurrentImage.Frame = (short)num_frame;
                // The "bmp" export is a managed array, pinned so the native routine can read it
                // through a raw pointer; the handle is freed after the copy.
                Array valor = (Array)Viewer.CurrentImage.ArrayExport("bmp", 0);
                GCHandle mem_managed = GCHandle.Alloc(valor, GCHandleType.Pinned);
                byte* ptr_src = (byte*)mem_managed.AddrOfPinnedObject().ToPointer();
                // For example, a 512×512 three-channel frame needs 786432 pixel bytes, so an
                // exported array of 786486 bytes gives a 54-byte header.
                int tamanio_total = Viewer.CurrentImage.SizeX * Viewer.CurrentImage.SizeY * canales_actual;
                // Bytes before the pixel data are treated as a header whose length is the array
                // length minus SizeX×SizeY×channels.
                int num_bytes_cabecera = valor.Length - tamanio_total;

                imagen_retorno = new Bitmap(Viewer.CurrentImage.SizeX, Viewer.CurrentImage.SizeY, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                System.Drawing.Imaging.BitmapData imageData = imagen_retorno.LockBits(new System.Drawing.Rectangle(0, 0, imagen_retorno.Width, imagen_retorno.Height), ImageLockMode.ReadWrite, imagen_retorno.PixelFormat);
                byte* ptr_inicial_dest = (byte*)imageData.Scan0.ToPointer();
                int desplazamiento_canales = 0;
                // The offset depends on bit depth and channels: 8-bit gives 0 for one channel and
                // 16 for three, 16-bit gives 2 and 18, and any other depth leaves 0.
                if (bits_por_canal_dicom_actual == 8) desplazamiento_canales = (canales_actual - 1) * 8;
                else if (bits_por_canal_dicom_actual == 16) desplazamiento_canales = (canales_actual -1) * 8 + 2;
                // The native routine receives the header length and channel offset and writes
                // straight into the locked bitmap memory, so the bitmap stays locked until it
                // returns.
                procesar_imagen_cpp.GetDCMToBitmap(ptr_src, Viewer.CurrentImage.SizeX, Viewer.CurrentImage.SizeY, desplazamiento_canales, num_bytes_cabecera, ptr_inicial_dest);
                imagen_retorno.UnlockBits(imageData);
                mem_managed.Free();

                return imagen_retorno;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads frame num_frame_actual, a field and not a parameter, from the AVI file into a new
        /// 24bpp bitmap. Width, height and frame count are queried first; a non-positive size or a
        /// frame index not below the count returns null without creating a bitmap.
        /// </summary>
        private unsafe Bitmap GetBitmapFrameAvi(string path_avi)
        {
            // The path is converted once to a native sbyte string and passed to all four native
            // calls.
            sbyte* ruta_archivo = HerramientasCSharpACpp.ConvertirStringASbytePtr(path_avi);
            int width_local = procesar_imagen_cpp.GetWidthAvi(ruta_archivo);
            int height_local = procesar_imagen_cpp.GetHeightAvi(ruta_archivo);
            int numFrames = procesar_imagen_cpp.GetNumeroFramesAvi(ruta_archivo);
            if ((width_local > 0) && (height_local > 0) && (numFrames > num_frame_actual))
            {
                Bitmap imagen_retorno = new Bitmap(width_local, height_local, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                System.Drawing.Imaging.BitmapData imageData = imagen_retorno.LockBits(new System.Drawing.Rectangle(0, 0, imagen_retorno.Width, imagen_retorno.Height), ImageLockMode.ReadWrite, imagen_retorno.PixelFormat);
                byte* ptr_inicial_dest = (byte*)imageData.Scan0.ToPointer();
                // A negative result means the frame could not be read: the bitmap is released and
                // null is returned.
                int resp = procesar_imagen_cpp.GetFrameAviToBitmap(ruta_archivo, ptr_inicial_dest, num_frame_actual);
                if (resp < 0)
                {
                    imagen_retorno.UnlockBits(imageData);
                    imagen_retorno.Dispose();
                    return null;
                }
                // On success the unlocked bitmap goes to the caller, who owns it and must dispose
                // it.
                imagen_retorno.UnlockBits(imageData);
                return imagen_retorno;
            }
            return null;
        }
    }
}
