/*
 * Produces the image currently on screen as a Bitmap, runs the main panel's mouse and keyboard
 * state machine, keeps the two hint labels current, prints the displayed image with a caption,
 * picks the reference frame for subtraction and maps the speed slider to a playback value. Most
 * paths branch on two shared fields: modo_trabajo (the kind of file loaded) and
 * estado_panel_principal (the current interaction step). A mouse press moves the panel into a
 * state, a double click or later event acts on or leaves it, and MensajeIndicativo must be called
 * after each state change for the labels to match. Bitmaps come either from the native
 * procesar_imagen_cpp reader, which fills a locked 24bpp buffer, or from the DICOM and AVI frame
 * getters. The list position of the selected element is always derived from
 * num_elemento_seleccionado, num_pagina and num_picturebox_previas.
 */
using AxDicomObjects;
using DicomObjects;
using ProcesamientoImagenes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace DicView
{
    public partial class VentanaPrincipal : Form
    {
        /// <summary>
        /// Asks the native reader for the file's width and height, and only if both are positive
        /// allocates a matching 24bpp bitmap and lets the native code fill it. The result is null
        /// for a non-positive size or a negative native result; otherwise the caller owns the
        /// bitmap and must dispose it.
        /// </summary>
        private unsafe Bitmap GetBitmapImagen(String path_img)
        {
            // The same native path pointer is reused for the size queries and the pixel copy.
            sbyte* arch = HerramientasCSharpACpp.ConvertirStringASbytePtr(path_img);

            Int32 ancho_imagen = procesar_imagen_cpp.GetWidthImagen(arch);
            Int32 alto_imagen = procesar_imagen_cpp.GetHeightImagen(arch);

            // A zero or negative dimension returns null without allocating any bitmap.
            if (ancho_imagen > 0 && alto_imagen > 0)
            {
                // Pixels are written straight into the locked 24bpp buffer by the native reader.
                // On failure the bitmap is released and the method returns null.
                Bitmap img = new Bitmap(ancho_imagen, alto_imagen, PixelFormat.Format24bppRgb);
                BitmapData img_data;
                Rectangle rect = new Rectangle(0, 0, img.Width, img.Height);
                img_data = img.LockBits(
                            rect,
                            ImageLockMode.ReadWrite,
                            img.PixelFormat
                           );
                byte* ptr = (byte*)img_data.Scan0;

                if (procesar_imagen_cpp.GetBmpToBitmap(arch, ptr) < 0)
                {
                    img.UnlockBits(img_data);
                    img.Dispose();
                    return null;
                }

                // The bits must be unlocked before the bitmap is returned, because GDI+ cannot
                // draw or save a bitmap that is still locked.
                img.UnlockBits(
                    img_data
                    );
                return img;
            }

            return null;
        }

        /// <summary>
        /// Same lock, fill and unlock pattern as GetBitmapImagen, but the size is not queried: the
        /// native raw reader always writes into a 640x574 buffer. The result is null only when the
        /// native call reports failure.
        /// </summary>
        private unsafe Bitmap GetBitmapRawPF05(String path_img)
        {
            sbyte* arch = HerramientasCSharpACpp.ConvertirStringASbytePtr(path_img);
            // These dimensions have to match what GetRawPF05ToBitmap writes, since it receives
            // only the buffer pointer and no size.
            Bitmap img = new Bitmap(640, 574, PixelFormat.Format24bppRgb);
            BitmapData img_data;
            Rectangle rect = new Rectangle(0, 0, img.Width, img.Height);
            img_data = img.LockBits(
                        rect,
                        ImageLockMode.ReadWrite,
                        img.PixelFormat
                       );
            byte* ptr = (byte*)img_data.Scan0;

            if (procesar_imagen_cpp.GetRawPF05ToBitmap(arch, ptr) < 0)
            {
                img.UnlockBits(img_data);
                img.Dispose();
                return null;
            }

            img.UnlockBits(
                img_data
                );
            return img;
        }

        /// <summary>
        /// Picks the source of the on-screen image from modo_trabajo. DICOM video uses the current
        /// frame and a single DICOM image uses frame 0. Any mode not listed gives null, and callers
        /// must both check for null and dispose the result.
        /// </summary>
        private Bitmap GetBitmapDeImagenPantalla()
        {
            switch (modo_trabajo)
            {
                case ModosDelVisor.VIDEO_DCM:
                    return GetBitmapFrameDCM(num_frame_actual);
                case ModosDelVisor.IMAGEN_DCM:
                    return GetBitmapFrameDCM(0);
                case ModosDelVisor.AVI:
                    return GetBitmapFrameAvi(dir_video_avi);
                case ModosDelVisor.BMP:
                    return GetBitmapImagen(dir_imagen_bmp);
                case ModosDelVisor.JPEG:
                    return GetBitmapImagen(dir_imagen_jpeg);
                case ModosDelVisor.RAWPF05:
                    return GetBitmapRawPF05(dir_imagen_rawpf05);
            }
            
            return null;
        }
		
		/// <summary>
		/// The right button starts panning, and only when the panel is idle and zoomed beyond the
		/// initial factor. The left button acts on the current state: from IDLE it starts frame
		/// scrubbing for stopped videos or image switching otherwise. In the two first-step states
		/// it records the press point and moves to the second step.
		/// </summary>
		private void panelPrincipal_MouseDown(object sender, MouseEventArgs e)
		{
		    switch (e.Button)
		    {
		        case MouseButtons.Right:
		            // At the initial zoom there is nothing outside the view to pan to, so the
		            // press is ignored.
		            if (estado_panel_principal == EstadoPanelPrincipal.IDLE && factor_zoom > factor_zoom_inicial)
		            {
		                mouse_x0 = e.X;
		                mouse_y0 = e.Y;
		                Cursor = Cursors.Hand;
		                estado_panel_principal = EstadoPanelPrincipal.MOVIMIENTO;
		                MensajeIndicativo();
		            }
		            break;
		        case MouseButtons.Left:
		    switch (estado_panel_principal)
		    {
		        case EstadoPanelPrincipal.IDLE:
		            switch (modo_trabajo)
		            {
		                case ModosDelVisor.VIDEO_DCM:
		                    // The second press of a double click is skipped here so that
		                    // MouseDoubleClick can start playback instead of scrubbing.
		                    if (e.Clicks > 1) break;
		                    if (estado_reproduccion_video != EstadoReproduccionVideo.STOP)
		                    {
		                        break;
		                    }
		                    else
		                    {
		                        mouse_y0 = e.Y;
		                        // The frame shown when the drag starts is saved along with the
		                        // press height.
		                        num_frame_ant = num_frame_actual;

		                        estado_panel_principal = EstadoPanelPrincipal.CAMBIAR_FRAME;
		                        Cursor = new Cursor(DicView.Properties.Resources.video.Handle);
		                        MensajeIndicativo();
		                        break;
		                    }
		                case ModosDelVisor.AVI:
		                    if (e.Clicks > 1) break;
		                    if (estado_reproduccion_video != EstadoReproduccionVideo.STOP)
		                    {
		                        break;
		                    }
		                    else
		                    {
		                        mouse_y0 = e.Y;
		                        num_frame_ant = num_frame_actual;

		                        estado_panel_principal = EstadoPanelPrincipal.CAMBIAR_FRAME;
		                        Cursor = new Cursor(DicView.Properties.Resources.video.Handle);
		                        MensajeIndicativo();
		                        break;
		                    }
		                default:
		                    mouse_y0 = e.Y;
		                    // Absolute list index. For example, slot 2 on page 3 with 8 previews
		                    // per page gives 2 + 3*8 = 26.
		                    num_elemento_seleccionado_ant = num_elemento_seleccionado + num_pagina * num_picturebox_previas;

		                    estado_panel_principal = EstadoPanelPrincipal.CAMBIAR_IMAGEN;
		                    Cursor = new Cursor(DicView.Properties.Resources.Imagenes.Handle);
		                    MensajeIndicativo();
		                    break;
		            }
		            break;
		        // Contrast and filter adjustment take two steps. The first press only records the
		        // anchor point, and MouseDoubleClick checks for the resulting REALCE_CONTRASTE_1
		        // or FILTRO_1 state.
		        case EstadoPanelPrincipal.REALCE_CONTRASTE_0:
		            mouse_x0 = e.X;
		            mouse_y0 = e.Y;
		            estado_panel_principal = EstadoPanelPrincipal.REALCE_CONTRASTE_1;
		            break;
		        case EstadoPanelPrincipal.FILTRO_0:
		            mouse_x0 = e.X;
		            mouse_y0 = e.Y;
		            // Keeps the filter factor as it was at the moment of the press, alongside the
		            // anchor point.
		            factor_filtro_inicial = factor_filtro;
		            estado_panel_principal = EstadoPanelPrincipal.FILTRO_1;
		            break;
		    }
		    break;
		    }
		}

		/// <summary>
		/// Up and Down move the selection through the preview slots and turn the page at either
		/// edge. Left, Right, Space and Enter are forwarded to the named buttons with PerformClick,
		/// so they run exactly the buttons' own handlers.
		/// </summary>
		private void panelPrincipal_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
		    switch (e.KeyData)
		    {
		        case Keys.Down:
		            if ((num_elemento_seleccionado + 1) < num_picturebox_previas)
		            {
		                CargarElemento(num_elemento_seleccionado + 1);
		            }
		            else
		            {
		                // A next page is opened only if its first element exists. For example,
		                // with 8 previews per page on page 0 and 8 files, 8 + 0 >= 8, so nothing
		                // happens.
		                if (num_picturebox_previas + num_pagina * num_picturebox_previas >= dir_a_mostrar.Length) break;
		                try
		                {
		                    if (num_picturebox_previas + num_pagina * num_picturebox_previas < dir_a_mostrar.Length)
		                    {
		                        num_pagina++;
		                        CargarVistasPrevias();
		                        // After turning forward, the selection goes to the first slot. An
		                        // exception while reloading is caught and ignored, and num_pagina
		                        // keeps its new value.
		                        CargarElemento(0);
		                    }
		                }
		                catch (Exception) { }
		            }
		            break;
		        case Keys.Up:
		            if ((num_elemento_seleccionado - 1) >= 0)
		            {
		                CargarElemento(num_elemento_seleccionado - 1);
		            }
		            else
		            {
		                if (num_pagina <= 0) break;
		                try
		                {
		                    if (num_pagina > 0)
		                    {
		                        num_pagina--;
		                        CargarVistasPrevias();
		                        // After turning back, the selection lands on the last slot of the
		                        // previous page.
		                        CargarElemento(num_picturebox_previas - 1);
		                    }
		                }
		                catch (Exception) { }
		            }
		            break;
		        case Keys.Right:
		            buttonAvancePasoAPaso.PerformClick();
		            break;
		        case Keys.Left:
		            buttonRetrocesoPasoAPaso.PerformClick();
		            break;
		        case Keys.Space:
		            buttonParar.PerformClick();
		            break;
		        case Keys.Enter:
		            buttonAvance.PerformClick();
		            break;
		    }
		}

		private void VentanaPrincipal_Shown(object sender, EventArgs e)
		{
		    // The form is painted first, so it is visible while the initial directory loads under
		    // the wait cursor.
		    Refresh();
		    Cursor = Cursors.WaitCursor;
		    CargarDirectorioInicial();
		    MensajeIndicativo();
		    Cursor = Cursors.Default;
		}

		/// <summary>
		/// Writes the hint text for the current state into both labels. States without a case, such
		/// as REALCE_CONTRASTE_1 and FILTRO_1, leave the previous text in place.
		/// </summary>
		private void MensajeIndicativo()
		{
		    switch (estado_panel_principal)
		    {
		        case EstadoPanelPrincipal.IDLE:
		            if ((modo_trabajo == ModosDelVisor.AVI) || (modo_trabajo == ModosDelVisor.VIDEO_DCM))
		            {
		                labelMensaje.Text = "Stop: click izq./Play: doble click izq.";
		                labelMensaje2.Text = "Centrar: presionar botón del medio del mouse.";
		            }
		            else
		            {
		                labelMensaje.Text = "Zoom: mover rueda del mouse.";
		                labelMensaje2.Text = "Centrar: presionar botón del medio del mouse.";
		            }
		            break;
		        case EstadoPanelPrincipal.FILTRO_0:
		            labelMensaje.Text = "Filtro: mantener botón izq. y mover mouse arriba/abajo.";
		            labelMensaje2.Text = "Cancelar: presionar botón derecho del mouse.";
		            break;
		        case EstadoPanelPrincipal.REALCE_CONTRASTE_0:
		            // When flag_modo_4_3 is set, the same hint is split over two lines.
		            if (!flag_modo_4_3)
		                labelMensaje.Text = "Mueva y mantenga el botón izq./Modo: Doble click izq.";
		            else
		                labelMensaje.Text = "Mueva y mantenga el botón izq." + System.Environment.NewLine + "Modo: Doble click izq.";
		            labelMensaje2.Text = "Cancelar: presionar botón derecho del mouse.";
		            break;
		        case EstadoPanelPrincipal.MOVIMIENTO:
		            labelMensaje.Text = "Mover: mantener botón izq. y mover mouse.";
		            labelMensaje2.Text = "Centrar: presionar botón del medio del mouse.";
		            break;
		        case EstadoPanelPrincipal.CAMBIAR_IMAGEN:
		            labelMensaje.Text = "Cambiar imagen";
		            labelMensaje2.Text = "Mantener botón izq. y mover mouse arriba/abajo.";
		            break;
		        case EstadoPanelPrincipal.CAMBIAR_FRAME:
		            labelMensaje.Text = "Cambiar cuadro";
		            labelMensaje2.Text = "Mantener botón izq. y mover mouse arriba/abajo.";
		            break;
		    }
		    // Refresh repaints the labels at once instead of waiting for the message loop, so the
		    // hint appears even when a long operation follows.
		    labelMensaje.Refresh();
		    labelMensaje2.Refresh();
		}

		private void buttonImprimir_Click(Object sender, EventArgs e)
		{
		    // With no element selected there is nothing to print.
		    if (num_elemento_seleccionado < 0) return;

		    lock (this)
		    {
		        // Playback is stopped under the same lock on this that MouseDoubleClick takes to
		        // start it, and the 100 ms pause follows before the preview is built.
		        estado_reproduccion_video = EstadoReproduccionVideo.STOP;
		    }
		    Thread.Sleep(100);
		    
		    PrintPreviewDialog vista_previa = new PrintPreviewDialog();
		    PrintDocument documento = new PrintDocument();

		    // The preview renders through PrintPage, and ImprimirDesdeVistaPrevia attaches the
		    // same handler, so the preview and the printed page come from one drawing routine.
		    documento.PrintPage += new PrintPageEventHandler(PrintPage);

		    vista_previa.Document = documento;

		    // Where the preview has a ToolStrip, its own print button is replaced at index 0 by
		    // one with the same icon, so that clicking it opens ImprimirDesdeVistaPrevia's printer
		    // dialog instead of printing at once. Mono's preview has a ToolBar instead, whose
		    // first (print) button is given the same dialog.
		    ToolStrip barra = null;
		    foreach (Control control in vista_previa.Controls)
		    {
		        if (control is ToolStrip) barra = (ToolStrip)control;
		        else if (control is ToolBar)
		        {
		            ((ToolBar)control).ButtonClick += (s, ev) =>
		            {
		                if (ev.Button == ((ToolBar)s).Buttons[0]) ImprimirDesdeVistaPrevia(s, ev);
		            };
		        }
		    }
		    if (barra != null)
		    {
		        ToolStripButton boton_imprimir = new ToolStripButton();
		        // The new button reuses the old button's ImageIndex so it keeps the same icon in
		        // the strip's image list.
		        boton_imprimir.ImageIndex = ((ToolStripButton)barra.Items[0]).ImageIndex;
		        barra.Items.Remove((ToolStripButton)barra.Items[0]);
		        boton_imprimir.Visible = true;
		        barra.Items.Insert(0, boton_imprimir);
		        ((ToolStripButton)barra.Items[0]).Click += new System.EventHandler(ImprimirDesdeVistaPrevia);
		    }

		    Screen pantalla = Screen.PrimaryScreen;
		    // The preview window covers the whole primary screen.
		    vista_previa.SetBounds(0, 0, pantalla.Bounds.Width, pantalla.Bounds.Height);

		    vista_previa.ShowDialog();
		}

		/// <summary>
		/// Draws the on-screen image scaled to fit the page margins with its aspect ratio kept,
		/// anchored at the top-left margin corner, then writes a caption below it. If no image is
		/// available, nothing is drawn.
		/// </summary>
		private void PrintPage(Object o, PrintPageEventArgs e)
		{
		    using Bitmap img = GetBitmapDeImagenPantalla();
		    if (img == null) return;

		    Rectangle m = e.MarginBounds;

		    // The side that limits the fit is chosen by comparing aspect ratios. For example, a
		    // 640x480 image (1.33) in 600x800 margins (0.75) is wider, so the height becomes
		    // 480/640*600 = 450, giving 600x450.
		    if ((double)img.Width / (double)img.Height > (double)m.Width / (double)m.Height)
		    {
		        m.Height = (int)((double)img.Height / (double)img.Width * m.Width);
		    }
		    else
		    {
		        m.Width = (int)((double)img.Width / (double)img.Height * m.Height);
		    }

		    e.Graphics.DrawImage(img, m);

		    String datos = "";
		    // Same absolute index as in MouseDown, used to find the file in dir_a_mostrar.
		    int num_elemento = num_elemento_seleccionado + num_picturebox_previas * num_pagina;

		    if (modo_trabajo == ModosDelVisor.VIDEO_DCM || modo_trabajo == ModosDelVisor.IMAGEN_DCM)
		    {
		        if (dir_a_mostrar.Length > num_elemento)
		        {
		            // The file is read again into Viewer so its DICOM attributes can be read; this
		            // replaces whatever images Viewer held. The tags are patient name (0010,0010),
		            // referring physician (0008,0090) and study description (0008,1030), and an
		            // empty value prints as "N/D".
		            Viewer.Images.Clear();
		            Viewer.Images.ReadFile(dir_a_mostrar[num_elemento]);

		            dynamic paciente = Viewer.CurrentImage.Attributes[0x0010, 0x0010].Value.ToString();
		            if (paciente.Equals("")) paciente = "N/D";
		            datos = "Paciente: " + paciente + System.Environment.NewLine;
		            dynamic medico = Viewer.CurrentImage.Attributes[0x0008, 0x0090].Value.ToString();
		            if (medico.Equals("")) medico = "N/D";
		            datos = datos + "Médico: " + medico + System.Environment.NewLine;
		            dynamic desc_estudio = Viewer.CurrentImage.Attributes[0x0008, 0x1030].Value.ToString();
		            if (desc_estudio.Equals("")) desc_estudio = "N/D";
		            datos = datos + "Descripción del estudio: " + desc_estudio + System.Environment.NewLine;

		            // Study date (0008,0020) is read inside try because a missing or non-date
		            // value throws; in that case the date line is simply left out.
		            try
		            {
		                dynamic fecha = Viewer.CurrentImage.Attributes[0x0008, 0x0020].Value.ToShortDateString();
		                datos = datos + "Fecha del estudio: " + fecha + System.Environment.NewLine;
		            }
		            catch (Exception) { }
		        }
		    }
		    else
		    {
		        if (dir_a_mostrar.Length > num_elemento)
		        {
		            // Non-DICOM files carry no patient data, so the caption is only the file name.
		            ManejoStrings manejo_strings = new ManejoStrings();
		            datos = "Archivo: " + manejo_strings.ObtenerNombreArchivoDeUnFullPath(dir_a_mostrar[num_elemento]);
		        }
		    }

		    using Font fuente = new Font("Times New Roman", 15);
		    // The caption box starts 20 units below the drawn image, is as wide as the image and
		    // is as tall as the full margin area.
		    e.Graphics.DrawString(
		        datos,
		        fuente,
		        Brushes.Black,
		        new RectangleF(
		        m.Location.X,
		        m.Location.Y + m.Height + 20,
		        m.Width,
		        e.MarginBounds.Height)
		        );
		}

		/// <summary>
		/// Shows a printer dialog and prints through PrintPage with a new PrintDocument. If the
		/// dialog does not return OK, nothing is printed.
		/// </summary>
		private void ImprimirDesdeVistaPrevia(Object o, EventArgs e)
		{
		    PrintDialog dialogo_impresora = new PrintDialog();
		    PrintDocument documento = new PrintDocument();

		    documento.PrintPage += new PrintPageEventHandler(PrintPage);

		    dialogo_impresora.Document = documento;

		    if (dialogo_impresora.ShowDialog() != DialogResult.OK) return;

		    documento.Print();
		}

        /// <summary>
        /// Sets the reference frame used for subtraction, and only in the two video modes; every
        /// other mode returns -1. For AVI, num_frame_sustraccion -1 means not chosen, so it is set
        /// to frame 0 and stays 0 on later calls.
        /// </summary>
        private unsafe Int32 SetImagenPantallaSustraccion()
        {
            switch (modo_trabajo)
            {
                case ModosDelVisor.VIDEO_DCM:
                    return SetFrameDCMSustraccion();
                case ModosDelVisor.AVI:
                    if (num_frame_sustraccion != -1)
                    {
                        return SetFrameAviSustraccion(dir_video_avi);
                    }
                    else
                    {
                        num_frame_sustraccion = 0;
                        return SetFrameAviSustraccion(dir_video_avi);
                    }
                    
            }
            return -1;
        }

        /// <summary>
        /// Maps the native result to 1 or -1; any negative native value counts as failure.
        /// </summary>
        private unsafe Int32 SetFrameAviSustraccion(String path_avi)
        {
            sbyte* path = HerramientasCSharpACpp.ConvertirStringASbytePtr(path_avi);

            if (procesar_imagen_cpp.SetFrameSustraccionAvi(path, num_frame_sustraccion) < 0)
            {
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Chooses the reference frame, exports it as a BMP byte array and passes it to native code
        /// with its size, channel count and header length. Any exception gives -1.
        /// </summary>
        private unsafe Int32 SetFrameDCMSustraccion()
        {
            try
            {
                // With no chosen frame (-1), the image's MaskFrame is used if it is non-zero, and
                // frame 1 otherwise.
                if (num_frame_sustraccion == -1)
                {
                    if (Viewer.CurrentImage.MaskFrame != 0)
                    {
                        Viewer.CurrentImage.Frame = (short)Viewer.CurrentImage.MaskFrame;
                    }
                    else
                    {
                        Viewer.CurrentImage.Frame = 1;
                    }
                }
                else
                {
                    Viewer.CurrentImage.Frame = (short)num_frame_sustraccion;
                }

                var image_object = Viewer.CurrentImage.ArrayExport("bmp", 0);

                // The exported array is pinned so the garbage collector cannot move it while
                // native code reads through the raw pointer; the handle is freed on both return
                // paths.
                var handler_image_object = GCHandle.Alloc(image_object, GCHandleType.Pinned);
                byte* ptr_image_object = (byte*)handler_image_object.AddrOfPinnedObject();

                // Pixel byte count is canales_actual channels times SizeX times SizeY.
                int tamanio_pixeles = canales_actual * Viewer.CurrentImage.SizeX * Viewer.CurrentImage.SizeY;
                // ArrayExport returns the BMP header followed by pixel data, so its length minus
                // channels*SizeX*SizeY is passed on as the header size. For example, a 512x512
                // grey frame with a 1078-byte export header gives 263222 - 262144 = 1078.
                int tamanio_cabecera = ((Array)image_object).Length - tamanio_pixeles;

                if (procesar_imagen_cpp.SetFrameSustraccionVideoDCM(ptr_image_object, Viewer.CurrentImage.SizeX, Viewer.CurrentImage.SizeY, canales_actual, tamanio_cabecera) < 0)
                {
                    handler_image_object.Free();
                    return -1;
                }

                handler_image_object.Free();
                return 1;
            }
            catch (System.Exception)
            {
                return -1;
            }
        }

		/// <summary>
		/// On a left double click, REALCE_CONTRASTE_1 switches between LINEAL and SIGMA enhancement
		/// and redraws, FILTRO_1 returns the panel to IDLE, and IDLE in a video mode starts
		/// playback from the stop frame. FILTRO_0 and right double clicks do nothing.
		/// </summary>
		private unsafe void panelPrincipal_MouseDoubleClick(object sender, MouseEventArgs e)
		{
		    switch (e.Button)
		    {
		        case MouseButtons.Left:
		            switch (estado_panel_principal)
		            {
		                case EstadoPanelPrincipal.FILTRO_0:
		                    break;
		                case EstadoPanelPrincipal.REALCE_CONTRASTE_1:
		                    if (modo_realce == TiposDeRealce.LINEAL)
		                    {
		                        modo_realce = TiposDeRealce.SIGMA;
		                        ventana_gamma.SetTipoRealce((int)TiposDeRealce.SIGMA);
		                    }
		                    else
		                    {
		                        modo_realce = TiposDeRealce.LINEAL;
		                        ventana_gamma.SetTipoRealce((int)TiposDeRealce.LINEAL);
		                    }
		                    // Slope and offset go back to 1 and 0, so the new curve type starts
		                    // from its base parameters rather than the old drag result.
		                    pendiente_realce = 1;
		                    desplazamiento_realce = 0;
		                    ventana_gamma.GenerarLUT(pendiente_realce, desplazamiento_realce);
		                    LUT = ventana_gamma.GetLUT();
		                    // The regenerated table is copied to a native buffer and handed to the
		                    // native side before the redraw below, which draws through the native
		                    // processing code.
		                    LUT_CPP = HerramientasCSharpACpp.CopiarByteArrayBytePtr(LUT);
		                    procesar_imagen_cpp.SetLUT(LUT_CPP);
		                    Bitmap img = GetBitmapDeImagenPantalla();
		                    if (img == null)
		                    {
		                        break;
		                    }
		                    ventana_gamma.GenerarGamma(img);
		                    // The bitmap is only needed while ventana_gamma builds from it, so it
		                    // is disposed immediately.
		                    img.Dispose();
		                    MostrarImagenConRelacionOriginal(false, num_frame_actual);
		                    break;
		                case EstadoPanelPrincipal.FILTRO_1:
		                    estado_panel_principal = EstadoPanelPrincipal.IDLE;
		                    Cursor = Cursors.Default;
		                    break;
		                case EstadoPanelPrincipal.IDLE:
		                    switch (modo_trabajo)
		                    {
		                        case ModosDelVisor.VIDEO_DCM:
		                            lock (this)
		                            {
		                                if (num_elemento_seleccionado >= 0)
		                                {
		                                    // Playback resumes from num_frame_stop, and the state
		                                    // change is made under lock so it is not mixed with
		                                    // buttonImprimir_Click setting STOP.
		                                    num_frame_actual = num_frame_stop;
		                                    estado_reproduccion_video = EstadoReproduccionVideo.PLAY_DCM;
		                                    MostrarImagenConRelacionOriginal(false, num_frame_stop);
		                                }
		                            }
		                            break;
		                        case ModosDelVisor.AVI:
		                            lock (this)
		                            {
		                                if (num_elemento_seleccionado >= 0)
		                                {
		                                    num_frame_actual = num_frame_stop;
		                                    estado_reproduccion_video = EstadoReproduccionVideo.PLAY_AVI;
		                                    MostrarImagenConRelacionOriginal(false, num_frame_stop);
		                                }
		                            }
		                            break;
		                        default:
		                            break;
		                    }
		                    break;
		            }
		            break;
		        case MouseButtons.Right:
		            break;
		    }
		}

		/// <summary>
		/// Maps slider positions 0 to 10 onto velocidad_reproduccion, from 10 down to 0.1, with
		/// position 5 giving 1.0. Higher positions give smaller values, and any other position
		/// leaves the value unchanged.
		/// </summary>
		private void trackBarVelocidad_ValueChanged(object sender, EventArgs e)
		{
		    switch (trackBarVelocidad.Value)
		    {
		        case 0:
		            velocidad_reproduccion = 10;
		            break;
		        case 1:
		            velocidad_reproduccion = 5;
		            break;
		        case 2:
		            velocidad_reproduccion = 2.5;
		            break;
		        case 3:
		            velocidad_reproduccion = 1.75;
		            break;
		        case 4:
		            velocidad_reproduccion = 1.25;
		            break;
		        case 5:
		            velocidad_reproduccion = 1.0;
		            break;
		        case 6:
		            velocidad_reproduccion = 0.8;
		            break;
		        case 7:
		            velocidad_reproduccion = 0.6;
		            break;
		        case 8:
		            velocidad_reproduccion = 0.4;
		            break;
		        case 9:
		            velocidad_reproduccion = 0.2;
		            break;
		        case 10:
		            velocidad_reproduccion = 0.1;
		            break;
		        default:
		            break;
		    }
		}
    }
}
