/*
 * Builds the page of thumbnail boxes for the current viewer mode's file list, and loads a chosen
 * BMP, JPEG, AVI or DICOM video for full display. The mode combo box lists only the formats whose
 * file lists are non-empty. Choosing a mode resets contrast, filter, subtraction and playback,
 * sets modo_trabajo and page 0, then calls CargarVistasPrevias. That method picks dir_a_mostrar,
 * shows or hides the paging buttons and fills each box through a per-format loader that returns a
 * scaled Bitmap or null. The DICOM loaders share the Viewer control, so reading a thumbnail
 * replaces the file it holds.
 */
using AxDicomObjects;
using DicomObjects;
using Microsoft.Win32;
using ProcesamientoImagenes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace DicView
{
    public unsafe partial class VentanaPrincipal : Form
    {
        /// <summary>
        /// Fills one page of previews. The page start is num_pagina * num_picturebox_previas into
        /// dir_a_mostrar. Each slot gets a bitmap from the loader for modo_trabajo, and
        /// CargarElemento(0) runs at the end.
        /// </summary>
        private void CargarVistasPrevias()
        {
            int count_real;
            Bitmap bitmap_temp;
            int count;
            // Points dir_a_mostrar at the path list for the active mode. Later paging and the loop
            // below read only this field, not the per-format lists.
            switch (modo_trabajo)
            {
                case ModosDelVisor.BMP:
                    dir_a_mostrar = dir_bmp;
                    break;

                case ModosDelVisor.AVI:
                    dir_a_mostrar = dir_avi;
                    break;

                case ModosDelVisor.IMAGEN_DCM:
                    dir_a_mostrar = dir_imagen_dcm;
                    break;

                case ModosDelVisor.JPEG:
                    dir_a_mostrar = dir_jpeg;
                    break;

                case ModosDelVisor.RAWPF05:
                    dir_a_mostrar = dir_rawpf05;
                    break;

                case ModosDelVisor.VIDEO_DCM:
                    dir_a_mostrar = dir_video_dcm;
                    break;
            }

            // With no list for the mode, no thumbnails or paging buttons are touched, but
            // CargarElemento(0) below still runs.
            if (dir_a_mostrar != null)
            {
                ProcesamientoImagenes procesador_imagenes = new ProcesamientoImagenes();
                ManejoStrings manejo_strings = new ManejoStrings();
                bitmap_temp = null;

                // Next is shown only if files exist beyond this page. With 8 boxes and 20 files,
                // page 1 gives 8 + 8 = 16 < 20, so it is visible. Page 2 gives 24, so it is
                // hidden.
                if (num_picturebox_previas + num_pagina * num_picturebox_previas < dir_a_mostrar.Length)
                {
                    buttonPaginaSiguiente.Visible = true;
                }
                else
                {
                    buttonPaginaSiguiente.Visible = false;
                }
                if (num_pagina > 0)
                {
                    buttonPaginaAnterior.Visible = true;
                }
                else
                {
                    buttonPaginaAnterior.Visible = false;
                }

                // The boxes are cleared first, so slots past the end of the list stay empty on the
                // last page.
                BorrarVistasPrevias();
                for (count = 0; count < num_picturebox_previas; count++)
                {
                    // Maps the slot to a list index. With 8 boxes on page 2, slot 3 shows file 3 +
                    // 16 = 19.
                    count_real = count + num_pagina * num_picturebox_previas;
                    if (count_real < dir_a_mostrar.Length)
                    {
                        switch (modo_trabajo)
                        {
                            case ModosDelVisor.IMAGEN_DCM:
                                // Every slot is sized from pictureBoxPrevia1, so all preview boxes
                                // are assumed to share its size.
                                bitmap_temp = CargarImagenPreviaDicom(dir_a_mostrar[count_real], false, pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);
                                break;

                            case ModosDelVisor.VIDEO_DCM:
                                bitmap_temp = CargarImagenPreviaDicom(dir_a_mostrar[count_real], true, pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);
                                break;

                            case ModosDelVisor.BMP:
                                bitmap_temp = CargarImagenPreviaBMP(dir_a_mostrar[count_real], pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);
                                break;

                            case ModosDelVisor.AVI:
                                // The path goes to the native reader as an sbyte pointer, and the
                                // same pointer serves all four AVI calls.
                                var dir = HerramientasCSharpACpp.ConvertirStringASbytePtr(dir_a_mostrar[count_real]);
                                var ancho = procesar_imagen_cpp.GetWidthAvi(dir);
                                    var alto = procesar_imagen_cpp.GetHeightAvi(dir);
                                    var num_frames = procesar_imagen_cpp.GetNumeroFramesAvi(dir);

                                    if (ancho > 0 && alto > 0)
                                    {
                                        bitmap_temp = new Bitmap(ancho, alto, PixelFormat.Format24bppRgb);
                                        var bitmap_data = bitmap_temp.LockBits(new Rectangle(0, 0, bitmap_temp.Width, bitmap_temp.Height),
                                            ImageLockMode.ReadWrite, bitmap_temp.PixelFormat);
                                        // The native call writes the frame straight into the
                                        // locked 24-bit pixel memory through this pointer. The
                                        // bitmap must stay locked until that call returns.
                                        var scan0 = (byte*)bitmap_data.Scan0.ToPointer();

                                        // num_frames >> 1 picks the middle frame, for example
                                        // frame 60 of 120. A negative return marks the read as
                                        // failed.
                                        if (procesar_imagen_cpp.GetFrameAviToBitmap(dir, scan0, num_frames >> 1) < 0)
                                        {
                                            // On a negative result the bitmap is unlocked,
                                            // released and dropped.
                                            bitmap_temp.UnlockBits(bitmap_data);
                                            bitmap_temp.Dispose();
                                            bitmap_temp = null;
                                        }
                                        else
                                        {
                                            bitmap_temp.UnlockBits(bitmap_data);
                                        }
                                    }
                                    else
                                    {
                                        bitmap_temp = null;
                                    }
                                
                                // Ajusto tamaño
                                if (bitmap_temp != null)
                                {
                                    // AVI frames are resized here, while the other loaders return
                                    // bitmaps already scaled to the box size. The full-size frame
                                    // is released once scaled.
                                    using (Bitmap frame_completo = bitmap_temp)
                                        bitmap_temp = new Bitmap(frame_completo, new Size(pictureBoxPrevia1.Width, pictureBoxPrevia1.Height));
                                }
                                break;

                            case ModosDelVisor.RAWPF05:
                                bitmap_temp = CargarImagenPreviaRAWPF05(dir_a_mostrar[count_real], pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);
                                break;

                            case ModosDelVisor.JPEG:
                                bitmap_temp = CargarImagenPreviaJPEG(dir_a_mostrar[count_real], pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);
                                break;
                        }

                        // A null result leaves that box as BorrarVistasPrevias left it. The file
                        // name and Color.Red are passed to MostrarNombreImagen before the bitmap
                        // is placed.
                        if (bitmap_temp != null)
                        {
                            procesador_imagenes.MostrarNombreImagen(bitmap_temp, manejo_strings.ObtenerNombreArchivoDeUnFullPath(dir_a_mostrar[count_real]), Color.Red);

                            // Slot numbers 0 to 7 map to the eight named boxes. Any higher count
                            // has no box and is dropped.
                            switch (count)
                            {
                                case 0:
                                    pictureBoxPrevia1.Image = bitmap_temp;
                                    break;

                                case 1:
                                    pictureBoxPrevia2.Image = bitmap_temp;
                                    break;
                                case 2:
                                    pictureBoxPrevia3.Image = bitmap_temp;
                                    break;
                                case 3:
                                    pictureBoxPrevia4.Image = bitmap_temp;
                                    break;
                                case 4:
                                    pictureBoxPrevia5.Image = bitmap_temp;
                                    break;
                                case 5:
                                    pictureBoxPrevia6.Image = bitmap_temp;
                                    break;
                                case 6:
                                    pictureBoxPrevia7.Image = bitmap_temp;
                                    break;
                                case 7:
                                    pictureBoxPrevia8.Image = bitmap_temp;
                                    break;
                            }
                        }
                    }
                }
            }
            // CargarElemento(0) runs after the previews, including when dir_a_mostrar is null.
            CargarElemento(0);
        }

        /// <summary>
        /// Reads one DICOM file into the shared Viewer and exports it as bmp. It copies the pixel
        /// bytes into a 24-bit buffer, flips it and returns a width x height copy. A read or bitmap
        /// failure yields null.
        /// </summary>
        private Bitmap CargarImagenPreviaDicom(string dir_dcm, bool flag_video, int width, int height)
        {
            try
            {
                // The image list is emptied first, so the file just read is the only one the
                // viewer holds.
                Viewer.Images.Clear();
                Viewer.Images.ReadFile(dir_dcm);
            }
            catch (Exception)
            {
                return null;
            }

            if (flag_video)
            {
                // For video, the middle frame is selected before export. For example, FrameCount
                // 31 gives frame 15.
                Viewer.CurrentImage.Frame = (short)(Viewer.CurrentImage.FrameCount >> 1);
            }
            // canales stays 1 when the Samples per Pixel attribute is absent or unreadable, and
            // the exception is swallowed.
            int canales = 1;
            try
            {
                canales = (int)Viewer.CurrentImage.Attributes[0x0028, 0x0002].Value;
            }
            catch (Exception)
            {
            }
            Array source = (Array)Viewer.CurrentImage.ArrayExport("bmp", 0); // Exportar o llenar (crear) la imagen


            // The exported array holds a header followed by SizeX*SizeY*canales pixel bytes. The
            // offset skips that header, so the pixels are taken from the tail of the array. For
            // example, a 512x512 8-bit export of 263222 bytes gives bytes_pixeles 262144 and offset
            // 1078.
            int bytes_pixeles = Viewer.CurrentImage.SizeX * Viewer.CurrentImage.SizeY * canales;
            int offset = source.Length - bytes_pixeles;
            // The exported Array is copied into a byte[], so the pixel loops below can index plain
            // bytes from offset.
            byte[] buffer = new byte[source.Length];
            source.CopyTo(buffer, 0);
            // This buffer is always 24-bit, three bytes per pixel, whatever canales is. Dividing
            // by canales brings the length back to a pixel count before it is multiplied by 3.
            byte[] imagen8o24bits = new byte[bytes_pixeles / canales * 3];

            // Only 1 or 3 channels fill the buffer. Any other value leaves it all zeros, so the
            // thumbnail comes out black.
            if (canales == 1)
            {
                PasarDe8BitsA24Bits(imagen8o24bits, buffer, offset);
            }
            else if (canales == 3)
            {
                // Three-channel data is copied byte for byte from offset. For 512x512 that is
                // 786432 bytes, already in 24-bit layout.
                for (int i = 0; i < imagen8o24bits.Length; i++)
                    imagen8o24bits[i] = buffer[i + offset];
            }

            try
            {
                using (Bitmap bitmap_temp = new Bitmap(Viewer.CurrentImage.SizeX, Viewer.CurrentImage.SizeY,
                    PixelFormat.Format24bppRgb))
                {
                    WritePixels(bitmap_temp, imagen8o24bits);
                    // Rotate180FlipX comes to a vertical flip. This turns the bottom-up row order
                    // of BMP pixel data upright.
                    bitmap_temp.RotateFlip(RotateFlipType.Rotate180FlipX);
                    // The returned bitmap is a new scaled copy. The full-size bitmap is disposed
                    // by the using block as the method returns.
                    return new Bitmap(bitmap_temp, new Size(width, height));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads a BMP into memory and decodes it from there. It returns a copy scaled to width x
        /// height, or null on any exception.
        /// </summary>
        public Bitmap CargarImagenPreviaBMP(string dir_bmp, int width, int height)
        {
            try
            {
                // FileShare.ReadWrite lets the file be opened while another process has it open
                // for writing.
                using (FileStream fs = new FileStream(dir_bmp, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    Bitmap bitmap_temp;

                    // Create a byte array of file stream length
                    byte[] ImageData = new byte[fs.Length];

                    //Read block of bytes from stream into the byte array
                    fs.Read(ImageData, 0, System.Convert.ToInt32(fs.Length));

                    using (MemoryStream ms = new MemoryStream(ImageData))
                    {
                        // GDI+ needs the source stream alive for as long as an Image made from it.
                        // Copying into a new Bitmap inside the using lets both streams close
                        // safely.
                        using (Image leida = Image.FromStream(ms))
                            bitmap_temp = new Bitmap(leida);
                    }
                    // The unscaled copy is disposed as soon as the scaled one exists, so only one
                    // bitmap leaves the method.
                    Bitmap bitmap_escalado = new Bitmap(bitmap_temp, new Size(width, height));
                    bitmap_temp.Dispose();


                    return bitmap_escalado;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same steps as CargarImagenPreviaBMP. Image.FromStream detects the format from the bytes,
        /// so only the path list differs.
        /// </summary>
        public Bitmap CargarImagenPreviaJPEG(string dir_jpeg, int width, int height)
        {
            try
            {
                using (FileStream fs = new FileStream(dir_jpeg, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    Bitmap bitmap_temp;

                    // Create a byte array of file stream length
                    byte[] ImageData = new byte[fs.Length];

                    //Read block of bytes from stream into the byte array
                    fs.Read(ImageData, 0, System.Convert.ToInt32(fs.Length));

                    using (MemoryStream ms = new MemoryStream(ImageData))
                    {
                        using (Image leida = Image.FromStream(ms))
                            bitmap_temp = new Bitmap(leida);
                    }
                    Bitmap bitmap_escalado = new Bitmap(bitmap_temp, new Size(width, height));
                    bitmap_temp.Dispose();


                    return bitmap_escalado;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Runs when the user or ActualizarComboBoxModoDelVisor changes the mode. Contrast, filter,
        /// window background and subtraction are reset, and playback is stopped, before the new
        /// list is shown.
        /// </summary>
        private void comboBoxModoTrabajo_SelectedIndexChanged(object sender, EventArgs e)
        {
            var text_seleccionado = (string)comboBoxModoTrabajo.SelectedItem;

            // Salgo de los modos del visor
            SalirModoRealceContraste();
            SalirModoFiltro();
            procesar_imagen_cpp.BorrarFondoVentana();
            flag_sustraccion = false;
            procesar_imagen_cpp.SetFlagSustraccion(0);

            // Llevo el estado del video al inicio
            lock (this)
            {
                estado_reproduccion_video = EstadoReproduccionVideo.STOP;
                trackBarVideo.Value = 0;
                HabilitarControlesVideo(false);
            }

            // Si cambia la selección del comboBox, empiezo a leer las imágenes (como si fuera un botón de Cargar Imágenes).
            if (text_seleccionado.Equals("Imágenes DICOM"))
            {
                modo_trabajo = ModosDelVisor.IMAGEN_DCM;
            }
            else if (text_seleccionado.Equals("Videos DICOM"))
            {
                modo_trabajo = ModosDelVisor.VIDEO_DCM;
            }
            else if (text_seleccionado.Equals("BMP"))
            {
                modo_trabajo = ModosDelVisor.BMP;
            }
            else if (text_seleccionado.Equals("JPEG"))
            {
                modo_trabajo = ModosDelVisor.JPEG;
            }
            else if (text_seleccionado.Equals("RAW-PF05"))
            {
                modo_trabajo = ModosDelVisor.RAWPF05;
            }
            else if (text_seleccionado.Equals("AVI"))
            {
                modo_trabajo = ModosDelVisor.AVI;
            }

            // -1 matches none of the box indexes 0 to 7 passed to PaintCursor.
            num_elemento_seleccionado = -1; // Que la imagen no vuelva al inicio.
            num_pagina = 0;
            // Starting at page 0 with no selection, the preview page is rebuilt and then the
            // indicator message is refreshed.
            CargarVistasPrevias();
            MensajeIndicativo();
        }

        /// <summary>
        /// Rebuilds the mode list from the six path lists. An entry is added only when its list is
        /// non-null and has at least one path.
        /// </summary>
        private void ActualizarComboBoxModoDelVisor()
        {
            // Vacío los elementos del ComboBox (reiniciarlo).
            for (int i = comboBoxModoTrabajo.Items.Count - 1; i >= 0; i--)
            {
                comboBoxModoTrabajo.Items.RemoveAt(i);
            }

            // Cargo nuevamente los elementos en el ComboBox en caso que haya una colección.
            try
            {
                // A null list throws on Length. The empty catch just skips that entry, and the
                // same pattern repeats for each format.
                if (dir_imagen_dcm.Length > 0)
                {
                    comboBoxModoTrabajo.Items.Add("Imágenes DICOM");
                }
            }
            catch (Exception)
            {
                ;
            }

            try
            {
                if (dir_video_dcm.Length > 0)
                {
                    comboBoxModoTrabajo.Items.Add("Videos DICOM");
                }
            }
            catch (Exception)
            {
                ;
            }

            try
            {
                if (dir_bmp.Length > 0)
                {
                    comboBoxModoTrabajo.Items.Add("BMP");
                }
            }
            catch (Exception)
            {
                ;
            }

            try
            {
                if (dir_jpeg.Length > 0)
                {
                    comboBoxModoTrabajo.Items.Add("JPEG");
                }
            }
            catch (Exception)
            {
                ;
            }

            try
            {
                if (dir_rawpf05.Length > 0)
                {
                    comboBoxModoTrabajo.Items.Add("RAW-PF05");
                }
            }
            catch (Exception)
            {
                ;
            }

            try
            {
                if (dir_avi.Length > 0)
                {
                    comboBoxModoTrabajo.Items.Add("AVI");
                }
            }
            catch (Exception)
            {
                ;
            }

            // Selecting the first entry, after the list was emptied, raises SelectedIndexChanged.
            // That loads its mode's previews. If no list has files, nothing is selected or loaded.
            if (comboBoxModoTrabajo.Items.Count > 0)
            {
                // Titilea al cargar o al actualizar el contenido de las vistas previas (por un asunto de rellenar en el picturebox de los thumbnails).
                comboBoxModoTrabajo.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Goes back one page only when not on page 0, and clears the selection before reloading.
        /// </summary>
        private void buttonPaginaAnterior_Click(object sender, EventArgs e)
        {
            try
            {
                if (num_pagina > 0)
                {
                    num_pagina--;
                    num_elemento_seleccionado = -1;
                    CargarVistasPrevias();
                }
            }
            catch (Exception)
            {
                ;
            }
        }

        private void buttonPaginaSiguiente_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the same test that shows the Next button. A null dir_a_mostrar throws here,
                // and the empty catch ignores the click.
                if ((num_picturebox_previas + (num_pagina * num_picturebox_previas)) < dir_a_mostrar.Length)
                {
                    num_pagina++;
                    num_elemento_seleccionado = -1;
                    CargarVistasPrevias();
                }
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// Picks a cursor colour for the current mode. It then hands the box size, the selected
        /// index and this box's index to PaintCursor.
        /// </summary>
        private void MostrarCursorDeSeleccion(int width, int height, int indice_ref, PaintEventArgs e)
        {
            Color color = Color.Yellow;
            ProcesamientoImagenes procesar = new ProcesamientoImagenes();

            // Yellow, set above, stays the colour for any mode not listed here.
            switch (modo_trabajo)
            {
                case ModosDelVisor.IMAGEN_DCM:
                    color = Color.Aqua;
                    break;

                case ModosDelVisor.VIDEO_DCM:
                    color = Color.Yellow;
                    break;

                case ModosDelVisor.BMP:
                    color = Color.LightGreen;
                    break;

                case ModosDelVisor.AVI:
                    color = Color.Silver;
                    break;

                case ModosDelVisor.JPEG:
                    color = Color.White;
                    break;

                case ModosDelVisor.RAWPF05:
                    color = Color.Blue;
                    break;
            }

            procesar.PaintCursor(width, height, num_elemento_seleccionado, indice_ref, color, e);
        }

        /// <summary>
        /// Each Paint handler passes its fixed slot index, 0 to 7. This matches the count value
        /// used when CargarVistasPrevias filled that box.
        /// </summary>
        private void pictureBoxPrevia1_Paint(object sender, PaintEventArgs e)
        {
            MostrarCursorDeSeleccion(pictureBoxPrevia1.Width, pictureBoxPrevia1.Height, 0, e);
        }

        private void pictureBoxPrevia2_Paint(object sender, PaintEventArgs e)
        {
            MostrarCursorDeSeleccion(pictureBoxPrevia2.Width, pictureBoxPrevia2.Height, 1, e);
        }

        private void pictureBoxPrevia3_Paint(object sender, PaintEventArgs e)
        {
            MostrarCursorDeSeleccion(pictureBoxPrevia3.Width, pictureBoxPrevia3.Height, 2, e);
        }

        private void pictureBoxPrevia4_Paint(object sender, PaintEventArgs e)
        {
            MostrarCursorDeSeleccion(pictureBoxPrevia4.Width, pictureBoxPrevia4.Height, 3, e);
        }

        private void pictureBoxPrevia5_Paint(object sender, PaintEventArgs e)
        {
            MostrarCursorDeSeleccion(pictureBoxPrevia5.Width, pictureBoxPrevia5.Height, 4, e);
        }

        private void pictureBoxPrevia6_Paint(object sender, PaintEventArgs e)
        {
            MostrarCursorDeSeleccion(pictureBoxPrevia6.Width, pictureBoxPrevia6.Height, 5, e);
        }

        private void pictureBoxPrevia7_Paint(object sender, PaintEventArgs e)
        {
            MostrarCursorDeSeleccion(pictureBoxPrevia7.Width, pictureBoxPrevia7.Height, 6, e);
        }

        private void pictureBoxPrevia8_Paint(object sender, PaintEventArgs e)
        {
            MostrarCursorDeSeleccion(pictureBoxPrevia8.Width, pictureBoxPrevia8.Height, 7, e);
        }
        /// <summary>
        /// Loads a BMP for full display. Size and channels come from the native library, it is
        /// treated as a single frame, and study data is reset. Any exception is swallowed and may
        /// leave these fields partly updated.
        /// </summary>
        private void CargarImagenBMP(string dir_bmp)
        {
            try
            {
                HabilitarControlesVideo(false);
                trackBarVideo.Value = 0;

                var dir = HerramientasCSharpACpp.ConvertirStringASbytePtr(dir_bmp);
                width_actual = procesar_imagen_cpp.GetWidthImagen(dir);
                height_actual = procesar_imagen_cpp.GetHeightImagen(dir);
                canales_actual = procesar_imagen_cpp.GetCanalesImagen(dir);
                // A still image is modelled as a one-frame video, with frame and mask indexes at
                // 0.
                num_frame_actual = 0;
                num_frames_video = 1;
                num_frame_mascara = 0;

                BorrarDatosEstudio();
                ObtenerInfoEstudioDicomBMPoAVI(width_actual, height_actual, 1);

                // The path is stored before MostrarImagenConRelacionOriginal is called.
                dir_imagen_bmp = dir_bmp;
                MostrarImagenConRelacionOriginal(true, 0);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// Same sequence as CargarImagenBMP, but the path is kept in dir_imagen_jpeg.
        /// </summary>
        private void CargarImagenJPEG(string dir_jpeg)
        {
            try
            {
                HabilitarControlesVideo(false);
                trackBarVideo.Value = 0;

                var dir = HerramientasCSharpACpp.ConvertirStringASbytePtr(dir_jpeg);
                width_actual = procesar_imagen_cpp.GetWidthImagen(dir);
                height_actual = procesar_imagen_cpp.GetHeightImagen(dir);
                canales_actual = procesar_imagen_cpp.GetCanalesImagen(dir);
                num_frame_actual = 0;
                num_frames_video = 1;
                num_frame_mascara = 0;

                BorrarDatosEstudio();
                ObtenerInfoEstudioDicomBMPoAVI(width_actual, height_actual, 1);

                dir_imagen_jpeg = dir_jpeg;
                MostrarImagenConRelacionOriginal(true, 0);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// Stops playback, reads the AVI size, channels, frame count and rate through the native
        /// library, and shows the first frame. It then sets PLAY_AVI. Unlike the still loaders,
        /// exceptions here are not caught.
        /// </summary>
        private void CargarAVI(string dir_avi)
        {
            lock (this)
            {
                estado_reproduccion_video = EstadoReproduccionVideo.STOP;
                trackBarVideo.Value = 0;
            }
            // The 100 ms pause comes after STOP is set and before the playback fields are
            // replaced.
            Thread.Sleep(100); // para liberar recursos.
            num_frame_actual = 0;
            dir_video_avi = dir_avi;

            var dir = HerramientasCSharpACpp.ConvertirStringASbytePtr(dir_avi);
            width_actual = procesar_imagen_cpp.GetWidthAvi(dir);
            height_actual = procesar_imagen_cpp.GetHeightAvi(dir);
            canales_actual = procesar_imagen_cpp.GetCanalesAvi(dir);
            num_frames_video = procesar_imagen_cpp.GetNumeroFramesAvi(dir);
            // The count is zero-padded to four digits, so 120 frames gives "0120".
            frames_total = num_frames_video.ToString("0000");
            trackBarVideo.Maximum = num_frames_video;
            // Converts frames per second into whole milliseconds per frame. 25 fps gives 40, and
            // 29.97 gives 33.
            tiempo_por_frame = (int)(1000.0 / procesar_imagen_cpp.GetFramesRateAvi(dir));

            ObtenerInfoEstudioDicomBMPoAVI(width_actual, height_actual, num_frames_video);
            HabilitarControlesVideo(true);
            MostrarImagenConRelacionOriginal(true, 0);
            // PLAY_AVI is set last, outside the lock, after the first frame is shown.
            estado_reproduccion_video = EstadoReproduccionVideo.PLAY_AVI;
        }

        /// <summary>
        /// Stops playback and reads the DICOM video's frame count, frame time, size and channels
        /// from the shared Viewer. It then resets study data and the track bar, shows frame 0 and
        /// sets PLAY_DCM.
        /// </summary>
        private void CargarVideoDCM(string dir_dcm)
        {
            lock (this)
            {
                estado_reproduccion_video = EstadoReproduccionVideo.STOP;
            }
            Thread.Sleep(100); // para liberar recursos (si el elemento está en reproducción aviso que se cagó dado que el estado está en stop)

            try
            {
                Viewer.Images.Clear();
                Viewer.Images.ReadFile(dir_dcm);
                // This read replaces whatever the Viewer held, including the last thumbnail loaded
                // by CargarImagenPreviaDicom.
                num_frames_video = Viewer.CurrentImage.FrameCount;
                // DICOM (0018,1063) is Frame Time, in ms per frame, a decimal string such as
                // "33.3"; whole milliseconds are kept.
                tiempo_por_frame = (int)System.Convert.ToDouble(Viewer.CurrentImage.Attributes[0x0018, 0x1063].Value, System.Globalization.CultureInfo.InvariantCulture);
                width_actual = Viewer.CurrentImage.SizeX;
                height_actual = Viewer.CurrentImage.SizeY;
                // (0028,0002) is Samples per Pixel, as for a DICOM image; the export is always 8
                // bits a channel.
                canales_actual = (int)Viewer.CurrentImage.Attributes[0x0028, 0x0002].Value;
                bits_por_canal_dicom_actual = 8;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error de excepcion (Video Dicom):");
                Console.WriteLine(e.ToString());
                // If any attribute read fails, the path is kept and playback stays stopped; the
                // fields read before the failure already follow the file that the viewer holds.
                return;
            }

            // The path is stored only after every attribute read has succeeded.
            dir_video_dicom = dir_dcm;

            BorrarDatosEstudio();
            ObtenerInfoEstudioDicom();
            trackBarVideo.Value = 0;
            // The track bar is reset to 0 before its maximum is changed. The frame index is then
            // reset to match.
            SetTrackBarVideoMaximo(num_frames_video);
            num_frame_actual = 0;
            HabilitarControlesVideo(true);
            MostrarImagenConRelacionOriginal(true, 0);
            estado_reproduccion_video = EstadoReproduccionVideo.PLAY_DCM;
        }

        /// <summary>
        /// Fills the study fields for files that carry no DICOM data. Text fields get a single
        /// space, and only resolution and frame count are real. It then refreshes the basic data
        /// display and resets the overlay values.
        /// </summary>
        private void ObtenerInfoEstudioDicomBMPoAVI(int width, int height, int num_frames)
        {
            num_modalidad = 0;
            echo_train = " ";
            repetition_time = " ";
            echo_time = " ";
            receive_coil_name = " ";
            slice_thickness = " ";
            descripcion_estudio = " ";
            modelo_equipo = " ";
            id_estudio = " ";
            hora_imagen = " ";
            // Built from the pixel size, for example "640x480".
            resolucion_dcm = width.ToString() + "x" + height.ToString();
            nombre_del_instituto = " ";
            nombre_paciente = " ";
            fecha_estudio = " ";
            // Uses the same four-digit padding as CargarAVI, so a still image shows "0001".
            frames_total = num_frames.ToString("0000");
            SetDatosDicomBasicos();

            // Resetear los valores de los overlays.
            ModificarValorZoomOverlay();
            ModificarValorFactorFiltroOverlay();
            ModificarValorRealceContrasteOverlay();
            ModificarValorFrameOverlay();

            // Activar la flag del overlay
            if (flag_overlay)
            {
                procesar_imagen_cpp.SetFlagOverlay(1);
            }
        }
    }
}
