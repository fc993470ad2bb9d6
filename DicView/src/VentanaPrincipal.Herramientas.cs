using ProcesamientoImagenes;
using System;
using System.Drawing;
using System.Windows.Forms;
namespace DicView
{
    /// <summary>
    /// Esta clase representa la ventana principal de DicView.
    /// </summary>
    public partial class VentanaPrincipal : Form
    {
        /// <summary>
        /// Este método se dispara cuando se hace "clic" en el botón MASCARA, que se encuentra en el grupo "Reproduccion".
        /// </summary>
        /// <param name="sender">Objeto que invoca el método.</param>
        /// <param name="e">Parámetros para argumentos de eventos.</param>
        unsafe private void buttonMascara_Click(object sender, EventArgs e)
        {
            // Only the two video modes take a subtraction mask; in any other mode the click does
            // nothing.
            if (modo_trabajo == ModosDelVisor.AVI || modo_trabajo == ModosDelVisor.VIDEO_DCM)
            {
                // Playback is stopped before the mask and LUT change, and set back to playing at
                // the end whether or not it was playing before the click.
                lock (this)
                {
                estado_reproduccion_video = EstadoReproduccionVideo.STOP;
                }

                flag_sustraccion = true;
                checkBoxSUB.Checked = true;
                //DESACTIVAR DE C#
                procesar_imagen_cpp.SetFlagSustraccion(0);
                // The frame on screen at the moment of the click becomes the subtraction mask.
                num_frame_sustraccion = num_frame_actual;

                // A negative return means the mask could not be set, and subtraction is turned
                // back off, as the SUB check box does.
                if (SetImagenPantallaSustraccion() < 0)
                {
                    procesar_imagen_cpp.SetFlagSustraccion(0);
                    flag_sustraccion = false;
                    checkBoxSUB.Checked = false;
                    MessageBox.Show("Error al implementar la sustracción.", "Error.", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }

                // A slope of 1.8 with offset 0 is the enhancement used whenever subtraction is on;
                // 1.0 is used when it is off.
                pendiente_realce = flag_sustraccion ? 1.8 : 1.0;
                desplazamiento_realce = 0.0;
                ventana_gamma.GenerarLUT(pendiente_realce, desplazamiento_realce);
                LUT = ventana_gamma.GetLUT();
                // The LUT is copied to a native byte pointer before the image processor receives
                // it.
                LUT_CPP = HerramientasCSharpACpp.CopiarByteArrayBytePtr(LUT);
                procesar_imagen_cpp.SetLUT(LUT_CPP);

                ModificarValorRealceContrasteOverlay();
                Bitmap imagen = GetBitmapDeImagenPantalla();
                if (imagen != null)
                {
                    ventana_gamma.GenerarGamma(imagen);
                    MostrarImagenConRelacionOriginal(false, num_frame_actual);
                }

                //ACTIVAR DE C#
                if (flag_sustraccion) procesar_imagen_cpp.SetFlagSustraccion(1);
                lock (this)
                {
                    if (modo_trabajo == ModosDelVisor.AVI)
                    {
                        estado_reproduccion_video = EstadoReproduccionVideo.PLAY_AVI;
                    }
                    else
                    {
                        estado_reproduccion_video = EstadoReproduccionVideo.PLAY_DCM;
                    }
                }
            }
        }

        /// <summary>
        /// Este método se dispara cuando se hace "clic" en el botón SUSTRACCIÓN, que se encuentra en el grupo "Reproduccion".
        /// </summary>
        /// <param name="sender">Objeto que invoca el método.</param>
        /// <param name="e">Parámetros para argumentos de eventos.</param>
        unsafe private void checkBoxSUB_Click(object sender, EventArgs e)
        {
            // Same stop, change and resume order as the mask button, but here each click flips
            // subtraction on or off.
            if(modo_trabajo == ModosDelVisor.VIDEO_DCM || modo_trabajo == ModosDelVisor.AVI)
            {
                lock (this)
                {
                    estado_reproduccion_video = EstadoReproduccionVideo.STOP;
                }

                if (flag_sustraccion)
                {
                    flag_sustraccion = false;
                    checkBoxSUB.Checked = false;
                    //DESACTIVAR DE C#
                    procesar_imagen_cpp.SetFlagSustraccion(0);
                    // Turning subtraction off redraws the current frame right away with the flag
                    // at 0.
                    MostrarImagenConRelacionOriginal(false, num_frame_actual);
                }
                else
                {
                    flag_sustraccion = true;
                    checkBoxSUB.Checked = true;
                    //DESACTIVAR DE C#
                    procesar_imagen_cpp.SetFlagSustraccion(0);
                    Bitmap imagen = GetBitmapDeImagenPantalla();
                    if (imagen != null)
                    {
                        ventana_gamma.GenerarGamma(imagen);
                    }         
                }

                // This runs in both branches; on failure every subtraction setting reverts to off,
                // so the LUT chosen below follows the corrected flag.
                if (SetImagenPantallaSustraccion() < 0)
                {
                    //DESACTIVAR DE C#
                    procesar_imagen_cpp.SetFlagSustraccion(0);
                    flag_sustraccion = false;
                    checkBoxSUB.Checked = false;
                    MessageBox.Show("Error al implementar la sustracción.", "Error.", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }

                //LUT PARA PASAR DE 8 BITS A 8 BITS
                if (flag_sustraccion == true)
                {
                    // Subtraction on: slope 1.8, offset 0.
                    pendiente_realce = 1.8;
                    desplazamiento_realce = 0.0;
                    ventana_gamma.GenerarLUT(pendiente_realce, desplazamiento_realce);
                    LUT = ventana_gamma.GetLUT();
                    LUT_CPP = HerramientasCSharpACpp.CopiarByteArrayBytePtr(LUT);
                    procesar_imagen_cpp.SetLUT(LUT_CPP);
                }
                else
                {
                    // Subtraction off: identity slope 1.0, offset 0.
                    pendiente_realce = 1.0;
                    desplazamiento_realce = 0.0;
                    ventana_gamma.GenerarLUT(pendiente_realce, desplazamiento_realce);
                    LUT = ventana_gamma.GetLUT();
                    LUT_CPP = HerramientasCSharpACpp.CopiarByteArrayBytePtr(LUT);
                    procesar_imagen_cpp.SetLUT(LUT_CPP);
                }

                ModificarValorRealceContrasteOverlay();

                // The native flag is set back to 1 only if subtraction survived the call above.
                if (flag_sustraccion == true)
                {
                    //ACTIVAR DESDE C#
                    procesar_imagen_cpp.SetFlagSustraccion(1);
                }

                lock (this)
                {
                    if (modo_trabajo == ModosDelVisor.AVI)
                    {
                        estado_reproduccion_video = EstadoReproduccionVideo.PLAY_AVI;
                    }
                    else
                    {
                        estado_reproduccion_video = EstadoReproduccionVideo.PLAY_DCM;
                    }
                }
            }
            else
            {
                // Outside the video modes subtraction cannot be enabled, so the check box is
                // forced back off.
                flag_sustraccion = false;
                checkBoxSUB.Checked = false;
            }
        }

         /// <summary>
        /// Este evento se disparar cuando se hace clic en el botón Mediciones, que se encuentra en el grupo "Reproduccion".
        /// </summary>
        /// <param name="sender">Objeto que invoca el método.</param>
        /// <param name="e">Parámetros para argumentos de eventos.</param>
        unsafe private void buttonMediciones_Click(object sender, EventArgs e)
        {
            using Mediciones ventana_mediciones = new Mediciones();
            ventana_mediciones.SetBounds(buttonMediciones.Location.X + buttonMediciones.Width + 2, buttonMediciones.Location.Y,
                                 ventana_mediciones.Width, ventana_mediciones.Height);
            ProcesamientoImagenes procesamiento_imagenes = new ProcesamientoImagenes();
            ventana_mediciones.SetFactorCalibracionAnterior(factor_calibracion);

            ventana_mediciones.SetHabilitarDeshacer(flag_deshacer_medicion);

            ventana_mediciones.ShowDialog();

            // 0 starts calibration, 1 starts a distance measurement and 2 undoes the last
            // measurement; any other value leaves the state as it was.
            switch (ventana_mediciones.tipo_medicion)
            {
                case 0:
                    lock (this)
                    {
                    estado_reproduccion_video = EstadoReproduccionVideo.STOP;
                    }
                    estado_panel_principal = EstadoPanelPrincipal.CALIBRACION_0;
                    // Calibration starts with both measurement overlay buffers cleared.
                    procesamiento_imagenes.BorrarBuffer(BufferOverlayMediciones, BufferOverlayMediciones.Length);
                    procesamiento_imagenes.BorrarBuffer(BufferOverlayMedicionesAuxiliar, BufferOverlayMediciones.Length);
                    this.Cursor = Cursors.Hand;
                    break;
                case 1:
                    lock (this)
                    {
                        estado_reproduccion_video = EstadoReproduccionVideo.STOP;
                    }
                    estado_panel_principal = EstadoPanelPrincipal.DISTANCIA_0;
                    this.Cursor = Cursors.Hand;
                    break;
                case 2:
                    procesamiento_imagenes.CopiarBuffer(BufferOverlayMediciones, BufferOverlayMedicionesAuxiliar);
                    // The overlay is copied to a native pointer and sent again with the current
                    // image size, then drawn on the frame where playback stopped.
                    procesar_imagen_cpp.SetBufferOverlayMediciones(HerramientasCSharpACpp.CopiarByteArrayBytePtr(BufferOverlayMediciones), width_actual, height_actual);
                    MostrarImagenConRelacionOriginal(false, num_frame_stop);
                    // Undo is allowed once; the dialog gets it disabled until this flag is set
                    // again.
                    flag_deshacer_medicion = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Este evento se disparar cuando se hace clic en el botón ELEMENTO SIGUIENTE, que se encuentra en el grupo "Vistas Previas".
        /// </summary>
        /// <param name="sender">Objeto que invoca el método.</param>
        /// <param name="e">Parámetros para argumentos de eventos.</param>
        unsafe private void buttonElementoSiguiente_Click(object sender, EventArgs e)
        {
            // Global index = local slot + page × previews per page. With 8 previews, page 2 and
            // slot 7, the global index is 23 and the next one is 24.
            int num_elemento_a_seleccionar = num_elemento_seleccionado + (num_pagina * num_picturebox_previas) + 1;
            // At the last element the click does nothing.
            if (num_elemento_a_seleccionar >= dir_a_mostrar.Length)
            {
                return;
            }
            // Crossing a page edge reloads the previews. Global 24 with 8 per page gives page 3,
            // slot 0. The divisor num_picturebox_previas must not be zero.
            int num_pagina_auxiliar = num_elemento_a_seleccionar / num_picturebox_previas;
            if (num_pagina != num_pagina_auxiliar)
            {
                num_pagina = num_pagina_auxiliar;
                CargarVistasPrevias();
            }

            int num_elemento_a_mostrar = num_elemento_a_seleccionar - (num_pagina * num_picturebox_previas);
            CargarElemento(num_elemento_a_mostrar);
        }

        /// <summary>
        /// Este evento se disparar cuando se hace clic en el botón ELEMENTO ANTERIOR, que se encuentra en el grupo "Vistas Previas".
        /// </summary>
        /// <param name="sender">Objeto que invoca el método.</param>
        /// <param name="e">Parámetros para argumentos de eventos.</param>
        unsafe private void buttonElementoAnterior_Click(object sender, EventArgs e)
        {
            // Same arithmetic as the next-element button, going back by one. Page 3, slot 0 gives
            // global 23, which is page 2, slot 7.
            int num_elemento_a_seleccionar = num_elemento_seleccionado + (num_pagina * num_picturebox_previas) - 1;
            // At the first element the click does nothing.
            if (num_elemento_a_seleccionar < 0)
            {
                return;
            }
            int num_pagina_auxiliar = num_elemento_a_seleccionar / num_picturebox_previas;
            if (num_pagina != num_pagina_auxiliar)
            {
                num_pagina = num_pagina_auxiliar;
                CargarVistasPrevias();
            }

            int num_elemento_a_mostrar = num_elemento_a_seleccionar - (num_pagina * num_picturebox_previas);
            CargarElemento(num_elemento_a_mostrar);
        }

        /// <summary>
        /// Este método se dispara cuando se hace "clic" en el botón RESTAURAR, que se encuentra en el grupo Consola.
        /// </summary>
        /// <param name="sender">El objeto que invoca este método.</param>
        /// <param name="e">Eventos asociados a este método.</param>
        unsafe private void buttonRestaurar_Click(object sender, EventArgs e)
        {
            // Restoring keeps the subtraction slope (1.8) if subtraction is on; otherwise it goes
            // back to the identity slope 1.0.
            if (!flag_sustraccion)
            {
                pendiente_realce = 1.0;
                desplazamiento_realce = 0.0;
            }
            else
            {
                pendiente_realce = 1.8;
                desplazamiento_realce = 0.0;
            }
            ventana_gamma.GenerarLUT(pendiente_realce, desplazamiento_realce);
            LUT = ventana_gamma.GetLUT();
            LUT_CPP = HerramientasCSharpACpp.CopiarByteArrayBytePtr(LUT);
            procesar_imagen_cpp.SetLUT(LUT_CPP);

            // The bitmap is disposed once the gamma curve has been built from it.
            using (Bitmap imagen = GetBitmapDeImagenPantalla())
            {
                if (imagen != null)
                {
                    ventana_gamma.GenerarGamma(imagen);
                    MostrarImagenConRelacionOriginal(false, num_frame_actual);
                }

            }
            // The filter factor is reset to 0 both here and in the native processor, so the
            // overlay and the image agree.
            factor_filtro = 0;
            procesar_imagen_cpp.SetFactorFiltro(0);
            ModificarValorFactorFiltroOverlay();
            ModificarValorRealceContrasteOverlay();
            procesar_imagen_cpp.MostrarImagenITXNegra(panelPrincipal.Width, panelPrincipal.Height, width_actual, height_actual);
            MostrarImagenConRelacionOriginal(true, num_frame_actual);
        }

        /// <summary>
        /// Este evento se disparar cuando se hace clic en el botón Realce de Contraste, que se encuentra en el grupo "Consola".
        /// </summary>
        /// <param name="sender">Objeto que invoca el método.</param>
        /// <param name="e">Parámetros para argumentos de eventos.</param>
        private void checkBoxRealceContraste_Click(object sender, EventArgs e)
        {
            // A selected element and a displayed bitmap are both needed; without them the click is
            // ignored.
            if(num_elemento_seleccionado < 0)
            {
                return;
            }

            Bitmap imagen = GetBitmapDeImagenPantalla();
            if (imagen == null)
            {
                return;
            }

            // Contrast mode and filter mode exclude each other, so entering one unchecks the
            // other. A second click on the same button leaves the mode.
            if (estado_panel_principal != EstadoPanelPrincipal.REALCE_CONTRASTE_0)
            {
                checkBoxFiltro.Checked = false;
                checkBoxRealceContraste.Checked = true;
                estado_panel_principal = EstadoPanelPrincipal.REALCE_CONTRASTE_0;
                this.Cursor = new Cursor(Properties.Resources.brillo.Handle);
                MensajeIndicativo();
                ventana_gamma.GenerarLUT(pendiente_realce, desplazamiento_realce);
                // The gamma window gets its own copy of the bitmap.
                ventana_gamma.GenerarGamma(new Bitmap(imagen));
                LUT = ventana_gamma.GetLUT();
                ventana_gamma.Show();
            }
            else
            {
                checkBoxRealceContraste.Checked = false;
                SalirModoRealceContraste();
            }
        }

        /// <summary>
        /// Este evento se dispara cuando se hace clic en el botón Filtro, que se encuentra en el grupo "Consola".
        /// </summary>
        /// <param name="sender">Objeto que invoca el método.</param>
        /// <param name="e">Parámetros para argumentos de eventos.</param>
        private void checkBoxFiltro_Click(object sender, EventArgs e)
        {
            if (num_elemento_seleccionado < 0)
            {
                return;
            }

            Bitmap imagen = GetBitmapDeImagenPantalla();
            if (imagen == null)
            {
                return;
            }

            // Same pattern as the contrast button, with the check boxes reversed.
            if (estado_panel_principal != EstadoPanelPrincipal.FILTRO_0)
            {
                checkBoxRealceContraste.Checked = false;
                checkBoxFiltro.Checked = true;
                estado_panel_principal = EstadoPanelPrincipal.FILTRO_0;
                this.Cursor = new Cursor(Properties.Resources.Filtro.Handle);
                MensajeIndicativo();
            }
            else
            {
                checkBoxFiltro.Checked = false;
                SalirModoFiltro();
            }
        }

        /// <summary>
        /// Este evento se disparar cuando se hace clic en el botón Acerca De, que se encuentra en el grupo "Opciones".
        /// </summary>
        /// <param name="sender">Objeto que invoca el método.</param>
        /// <param name="e">Parámetros para argumentos de eventos.</param>
        private void buttonAcercaDe_Click(object sender, EventArgs e)
        {
            AcercaDe acerca_de = new AcercaDe("10.51");
            acerca_de.ShowDialog();
        }
    }
}
