using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace DicView
{
    public partial class VentanaPrincipal : Form
    {
        #region Carga de directorios

        // Carga la carpeta desde la que se inició el programa.
        private void CargarDirectorioInicial()
        {
            CargarDirectorio(Directory.GetCurrentDirectory());
        }

        private void buttonAbrir_Click(object sender, EventArgs e)
        {
            lock (this)
            {
                estado_reproduccion_video = EstadoReproduccionVideo.STOP;
            }
            using (FolderBrowserDialog carpeta = new FolderBrowserDialog())
            {
                carpeta.Description = "Seleccione la carpeta de imágenes.";
                carpeta.SelectedPath = Directory.GetCurrentDirectory();
                if (carpeta.ShowDialog(this) == DialogResult.OK)
                {
                    Cursor = Cursors.WaitCursor;
                    CargarDirectorio(carpeta.SelectedPath);
                    MensajeIndicativo();
                    Cursor = Cursors.Default;
                }
            }
        }

        // Clasifica los archivos de la carpeta por tipo y llena la lista de modos del visor.
        private void CargarDirectorio(string dir)
        {
            ObtenerArchivosDCM(dir);
            dir_bmp = ArchivosOrdenados(dir, "*.bmp");
            string[] jpg = ArchivosOrdenados(dir, "*.jpg");
            string[] jpeg = ArchivosOrdenados(dir, "*.jpeg");
            dir_jpeg = new string[jpg.Length + jpeg.Length];
            jpg.CopyTo(dir_jpeg, 0);
            jpeg.CopyTo(dir_jpeg, jpg.Length);
            dir_rawpf05 = ArchivosOrdenados(dir, "*.raw");
            dir_avi = ArchivosOrdenados(dir, "*.avi");
            num_pagina = 0;
            num_elemento_seleccionado = -1;
            BorrarVistasPrevias();
            // Items.Clear deja la lista sin selección sin avisar; quitar de a uno el elemento
            // elegido avisa el cambio con la lista ya sin ese texto.
            comboBoxModoTrabajo.Items.Clear();
            ActualizarComboBoxModoDelVisor();
        }

        // Como Directory.GetFiles en Windows: la extensión del patrón ("*.bmp", o "*" para todos)
        // en mayúsculas o minúsculas, y los archivos por nombre sin distinguirlas.
        private string[] ArchivosOrdenados(string dir, string patron)
        {
            string[] archivos = Array.FindAll(Directory.GetFiles(dir), archivo => archivo.EndsWith(patron.Substring(1), StringComparison.OrdinalIgnoreCase));
            Array.Sort(archivos, StringComparer.OrdinalIgnoreCase);
            return archivos;
        }

        // Vacía las ocho vistas previas.
        private void BorrarVistasPrevias()
        {
            pictureBoxPrevia1.Image = null;
            pictureBoxPrevia2.Image = null;
            pictureBoxPrevia3.Image = null;
            pictureBoxPrevia4.Image = null;
            pictureBoxPrevia5.Image = null;
            pictureBoxPrevia6.Image = null;
            pictureBoxPrevia7.Image = null;
            pictureBoxPrevia8.Image = null;
        }

        #endregion

        #region Conversión de píxeles

        // Cada byte de gris de origen, a partir de desplazamiento, pasa a ser tres bytes iguales.
        private void PasarDe8BitsA24Bits(byte[] destino, byte[] origen, int desplazamiento)
        {
            for (int i = 0; i < destino.Length / 3 && i + desplazamiento < origen.Length; i++)
            {
                byte gris = origen[i + desplazamiento];
                destino[i * 3] = gris;
                destino[i * 3 + 1] = gris;
                destino[i * 3 + 2] = gris;
            }
        }

        // Copia filas de 24 bits sin relleno al bitmap, respetando el stride de este.
        private void WritePixels(Bitmap imagen, byte[] pixeles)
        {
            BitmapData datos = imagen.LockBits(new Rectangle(0, 0, imagen.Width, imagen.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            int bytes_fila = imagen.Width * 3;
            for (int y = 0; y < imagen.Height; y++)
            {
                Marshal.Copy(pixeles, y * bytes_fila, datos.Scan0 + y * datos.Stride, bytes_fila);
            }
            imagen.UnlockBits(datos);
        }

        #endregion

        #region Reproducción de video

        // Hilo de reproducción: vive desde el constructor hasta el cierre de la ventana y avanza,
        // retrocede o detiene el video según estado_reproduccion_video.
        private void ReproducirVideoThread()
        {
            flag_thread_reproduccion_abierto = true;
            while (!flag_cerrando_ventana)
            {
                EstadoReproduccionVideo estado;
                int frame;
                lock (this)
                {
                    estado = estado_reproduccion_video;
                    frame = num_frame_actual;
                    switch (estado)
                    {
                        case EstadoReproduccionVideo.PLAY_DCM:
                        case EstadoReproduccionVideo.PLAY_AVI:
                        case EstadoReproduccionVideo.PLAY_STEP_F_DCM:
                        case EstadoReproduccionVideo.PLAY_STEP_F_AVI:
                            frame = (frame + 1 < num_frames_video) ? frame + 1 : 0;
                            break;
                        case EstadoReproduccionVideo.REWIND_DCM:
                        case EstadoReproduccionVideo.REWIND_AVI:
                        case EstadoReproduccionVideo.PLAY_STEP_R_DCM:
                        case EstadoReproduccionVideo.PLAY_STEP_R_AVI:
                            frame = (frame > 0) ? frame - 1 : Math.Max(num_frames_video - 1, 0);
                            break;
                    }
                    if (estado != EstadoReproduccionVideo.STOP && estado != EstadoReproduccionVideo.EXIT)
                    {
                        num_frame_actual = frame;
                        // Los pasos y el frame puntual se muestran una sola vez y dejan el video detenido.
                        if (!EsReproduccionContinua(estado))
                        {
                            estado_reproduccion_video = EstadoReproduccionVideo.STOP;
                            num_frame_stop = frame;
                        }
                    }
                }
                if (estado == EstadoReproduccionVideo.EXIT)
                {
                    break;
                }
                // Un elemento sin frames (un AVI que no se puede leer) no se reproduce, como en STOP.
                if (estado == EstadoReproduccionVideo.STOP || num_frames_video == 0)
                {
                    Thread.Sleep(20);
                    continue;
                }
                try
                {
                    ModificarValorFrameOverlay();
                    SetTrackBarVideoValor(frame);
                    MostrarImagenConRelacionOriginalDesdeReproduccion(false, frame);
                }
                catch (Exception)
                {
                    // La ventana se está cerrando o el elemento cambió: se sigue con el próximo ciclo.
                }
                if (EsReproduccionContinua(estado))
                {
                    Thread.Sleep((int)(tiempo_por_frame * velocidad_reproduccion));
                }
            }
            flag_thread_reproduccion_abierto = false;
        }

        private bool EsReproduccionContinua(EstadoReproduccionVideo estado)
        {
            return estado == EstadoReproduccionVideo.PLAY_DCM || estado == EstadoReproduccionVideo.PLAY_AVI
                || estado == EstadoReproduccionVideo.REWIND_DCM || estado == EstadoReproduccionVideo.REWIND_AVI;
        }

        // Cambia el estado de reproducción al de DICOM o al de AVI según el modo de trabajo.
        private void CambiarEstadoReproduccion(EstadoReproduccionVideo estado_dcm, EstadoReproduccionVideo estado_avi)
        {
            lock (this)
            {
                if (modo_trabajo == ModosDelVisor.VIDEO_DCM)
                {
                    estado_reproduccion_video = estado_dcm;
                }
                else if (modo_trabajo == ModosDelVisor.AVI)
                {
                    estado_reproduccion_video = estado_avi;
                }
            }
        }

        private void buttonAvance_Click(object sender, EventArgs e)
        {
            CambiarEstadoReproduccion(EstadoReproduccionVideo.PLAY_DCM, EstadoReproduccionVideo.PLAY_AVI);
        }

        private void buttonRetroceso_Click(object sender, EventArgs e)
        {
            CambiarEstadoReproduccion(EstadoReproduccionVideo.REWIND_DCM, EstadoReproduccionVideo.REWIND_AVI);
        }

        private void buttonAvancePasoAPaso_Click(object sender, EventArgs e)
        {
            CambiarEstadoReproduccion(EstadoReproduccionVideo.PLAY_STEP_F_DCM, EstadoReproduccionVideo.PLAY_STEP_F_AVI);
        }

        private void buttonRetrocesoPasoAPaso_Click(object sender, EventArgs e)
        {
            CambiarEstadoReproduccion(EstadoReproduccionVideo.PLAY_STEP_R_DCM, EstadoReproduccionVideo.PLAY_STEP_R_AVI);
        }

        // Detiene el video en el frame que se está mostrando.
        private void buttonParar_Click(object sender, EventArgs e)
        {
            lock (this)
            {
                estado_reproduccion_video = EstadoReproduccionVideo.STOP;
                num_frame_stop = num_frame_actual;
            }
        }

        // Mientras la barra está presionada el video queda detenido y muestra el frame de la barra.
        private void trackBarVideo_MouseDown(object sender, MouseEventArgs e)
        {
            flag_barra_video_presionada = true;
            lock (this)
            {
                estado_reproduccion_video = EstadoReproduccionVideo.STOP;
            }
            MostrarFrameDeBarraVideo();
        }

        private void trackBarVideo_MouseMove(object sender, MouseEventArgs e)
        {
            if (flag_barra_video_presionada)
            {
                MostrarFrameDeBarraVideo();
            }
        }

        private void trackBarVideo_MouseUp(object sender, MouseEventArgs e)
        {
            if (flag_barra_video_presionada)
            {
                MostrarFrameDeBarraVideo();
                flag_barra_video_presionada = false;
            }
        }

        private void MostrarFrameDeBarraVideo()
        {
            int frame = Math.Max(Math.Min(trackBarVideo.Value, num_frames_video - 1), 0);
            num_frame_actual = frame;
            num_frame_stop = frame;
            ModificarValorFrameOverlay();
            MostrarImagenConRelacionOriginal(false, frame);
        }

        #endregion

        #region Zoom y cierre

        // Cada muesca de la rueda acerca o aleja la imagen un paso fijo, alrededor del centro del panel.
        private void panelPrincipal_MouseWheel(object sender, MouseEventArgs e)
        {
            if (num_elemento_seleccionado < 0)
            {
                return;
            }
            double factor_zoom_anterior = factor_zoom;
            factor_zoom = Math.Max(factor_zoom + 0.1 * e.Delta / 120, 0.1);
            int centro_x = panelPrincipal.Width / 2;
            int centro_y = panelPrincipal.Height / 2;
            pos_imagen_x0 = (int)(centro_x - (centro_x - pos_imagen_x0) * factor_zoom / factor_zoom_anterior);
            pos_imagen_y0 = (int)(centro_y - (centro_y - pos_imagen_y0) * factor_zoom / factor_zoom_anterior);
            ModificarValorZoomOverlay();
            procesar_imagen_cpp.MostrarImagenITXNegra(panelPrincipal.Width, panelPrincipal.Height, width_actual, height_actual);
            MostrarImagenConRelacionOriginal(false, num_frame_actual);
        }

        private void buttonSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        // Termina el hilo de reproducción y espera a que salga, atendiendo mientras tanto los
        // mensajes que el hilo aún pueda enviar a la ventana.
        private void VentanaPrincipal_FormClosing(object sender, FormClosingEventArgs e)
        {
            flag_cerrando_ventana = true;
            lock (this)
            {
                estado_reproduccion_video = EstadoReproduccionVideo.EXIT;
            }
            while (flag_thread_reproduccion_abierto)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        #endregion
    }
}
