using System;
using System.Drawing;
using System.Windows.Forms;

namespace DicView
{
    partial class VentanaPrincipal
    {
        /// <summary>
        /// Conjunto de Modificaciones de Resolución de Pantalla
        /// </summary>
        void AjusteDePantalla()
        {

            // Lays out the whole window from the primary screen alone, in one of three fixed
            // layouts: about 16:9 (base 1920x1080), about 5:4 (base 1280x1024), or every other
            // ratio (base 1024x768). Base sizes are multiplied by screen/base factors, so at a
            // base resolution every factor is 1.
            System.Windows.Forms.Screen monitor = Screen.PrimaryScreen;

            // Held as double so the ratio and scale factors divide in floating point; with ints,
            // 1920/1080 would give 1. Bounds is the whole screen, taskbar area included.
            double resolucion_horizontal = monitor.Bounds.Width, resolucion_vertical = monitor.Bounds.Height;
            // Relación de aspecto de pantalla
            double resolucion_ratio = resolucion_horizontal / resolucion_vertical;


            // The layout is chosen by rounding both ratios to one decimal. 1920/1080 = 1.7778
            // becomes 1.8, so any ratio from about 1.75 to 1.85 takes the 16:9 layout, 1600x900
            // and 1366x768 included. 16:10 (1.6) and 2048x1080 (1.8963, rounds to 1.9) take the
            // last layout. The window itself covers the full primary screen from its top-left
            // corner.
            this.SetBounds(0, 0, Convert.ToInt32(resolucion_horizontal), Convert.ToInt32(resolucion_vertical));

            /*
               1600x900 : relación de aspecto 1.7778 aprox --> 16/9
               1680x1050 :  relación de aspecto 1.6 --> 16/10
               1680x1050 : relación de aspecto 1.6 --> 16/10
               1680x1080 : relación de aspecto 1.5556 --> Relación de aspecto 14/9
               1920x1080 : relación de aspecto 1.7778 --> 16/9
               1920x1200 : relación de aspecto 1.6 --> 16/10
               2048x1080 : relación de aspecto 1.8963 --> 17.1/9
               1280x1024 : relación de aspecto 1.25 --> 5/4
               1024x768 : relación de aspecto 1.3333 --> 4/3
               1280x800 : relación de aspecto 1.6 --> 16/10
               1280x768 : relación de aspecto 1.6667
               1440x900 : relación de aspecto 1.6 --> 16/10
               2560x1600 : relación de aspecto 1.6 --> 16/10
             */

            ///////////////////////////////////////////////////////////////////////////////////////////////////////////////
            ////////////////////////// Resolución en relación de aspecto 16/9 (panorámica) ////////////////////////////////
            ///////////////////////////////////////////////////////////////////////////////////////////////////////////////              
            if (Math.Round(resolucion_ratio, 1) == Math.Round((double)1920 / 1080, 1)) // Para las pantallas de relación 16/9
            {

                // Factor de escala constante de la resolución de pantalla de referencia (1920x1080) que 
                // depende de la resolución horizontal de la pantalla.
                double Factor_escala_horizontal_de_los_objetos = resolucion_horizontal / 1920;

                // Factor de escala constante de la resolución de pantalla de referencia (1920x1080) que 
                // depende de la resolución vertical de la pantalla.
                double Factor_escala_vertical_de_los_objetos = resolucion_vertical / 1080;

                // Factor de zoom en imágenes, 100%.
                factor_zoom = 1;

                //////////////////////// Dimensiones iniciales de la resolución de referencia ////////////////////////////////

                // Ancho del panel de los iconos.
                double AnchoPanelIconos = 100;

                // Alto del panel de los iconos a resolución máxima.
                double AltoPanelIconosMaximaResolucionIconos = 1080;

                // Ancho del panel de las imágenes.
                double AnchoPanelImagenPrincipal = 1500;

                // Alto del panel de los mensajes de información.
                double AltoPanelMensajesMaximaResolucion = 56;

                // Ancho del panel de los mensajes de información.
                double AnchoPanelMensajesMaximaResolucion = AnchoPanelImagenPrincipal;

                // Ancho del panel de las imágenes de previsualización.
                double AnchoPanelPrevisualizadorImagenes = 320;

                // Alto del panel de las imágenes de previsualización.
                double AltoPanelPrevisualizadorImagenes = AltoPanelIconosMaximaResolucionIconos;

                // Ancho de la imagen de previsualización.
                double AnchoPrevisualizadorImagenes = 320;

                // Alto de la imagen de previsualización.
                double AltoPrevisualizadorImagenes = 256;

                // Imagen al lado izquierdo del botón resetear.
                double AnchoResetear = 10 * Factor_escala_horizontal_de_los_objetos;
                // Truncated at use: the factor is under 1 below 1080 rows, so 1 * 0.8333 on
                // 1600x900 puts the first left button at y 0.
                double AltoResetear = 1 * Factor_escala_vertical_de_los_objetos;

                // Imagen al lado izquierdo del botón Saltar.
                double AnchoSaltar = 680 * Factor_escala_horizontal_de_los_objetos;
                // Not scaled: the playback row stays at y 22 at every 16:9 size, while its start x
                // (680 * factor) does scale.
                double AltoSaltar = 22;

                // Imagen al lado izquierdo del indicador de progreso.
                double AnchoProgreso = 1000 * Factor_escala_horizontal_de_los_objetos;

                // Factor de escala en el TrackBar de la velocidad en imágenes, 100%.
                double FactorTrackBarVelocidad_Y_TrackBarVideo = 1;

                // Altura de los mensajes inferiores.
                int AltoMensajesInferiores = (int)(50 * Factor_escala_vertical_de_los_objetos);

                //////////////////////////////////////////////////////////////////////////////////////////////////


                panelIconos.SetBounds(0, 0,
                                (int)(AnchoPanelIconos * Factor_escala_horizontal_de_los_objetos), (int)(AltoPanelIconosMaximaResolucionIconos * Factor_escala_vertical_de_los_objetos));

                // The message strip is a fixed 56 px tall at the bottom, and panelPrincipal takes
                // the rest (H - 56), so both use the same constant. On 1920x1080 the strip sits at
                // y 1024 and panelPrincipal is 1024 tall.
                panelMensaje.SetBounds(panelIconos.Width, Convert.ToInt32(resolucion_vertical) - Convert.ToInt32(AltoPanelMensajesMaximaResolucion), (int)(AnchoPanelMensajesMaximaResolucion * Factor_escala_horizontal_de_los_objetos), Convert.ToInt32(AltoPanelMensajesMaximaResolucion));

                // Base widths 100 + 1500 + 320 add up to 1920, so the three columns fill the
                // screen. Int truncation can leave a pixel: on 1600x900 it is 83 + 1250 + 266 =
                // 1599.
                panelPrincipal.SetBounds(panelIconos.Width, 0, (int)(AnchoPanelImagenPrincipal * Factor_escala_horizontal_de_los_objetos), Convert.ToInt32(resolucion_vertical - AltoPanelMensajesMaximaResolucion));

                // Its x is the summed widths of panelIconos and panelPrincipal, so both must be
                // sized before this.
                panelPrevias.SetBounds(panelIconos.Width + panelPrincipal.Width, 0, (int)(AnchoPanelPrevisualizadorImagenes * Factor_escala_horizontal_de_los_objetos), (int)(AltoPanelPrevisualizadorImagenes * Factor_escala_vertical_de_los_objetos));

                // Previews start 50 px (scaled) down and stack with no gap. 50 + 4 * 256 = 1074
                // fits the 1080 base height, so only four fit in this layout.
                pictureBoxPrevia1.SetBounds(0, AltoMensajesInferiores,
                                (int)(AnchoPrevisualizadorImagenes * Factor_escala_horizontal_de_los_objetos), (int)(AltoPrevisualizadorImagenes * Factor_escala_vertical_de_los_objetos));

                // Boxes 2 to 8 are placed from pictureBoxPrevia1's final location and size, so
                // pictureBoxPrevia1 must be set first.
                pictureBoxPrevia2.SetBounds(0, pictureBoxPrevia1.Location.Y + pictureBoxPrevia1.Height, pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);

                pictureBoxPrevia3.SetBounds(0, pictureBoxPrevia1.Location.Y + 2 * pictureBoxPrevia1.Height, pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);

                pictureBoxPrevia4.SetBounds(0, pictureBoxPrevia1.Location.Y + 3 * pictureBoxPrevia1.Height, pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);

                // Only four previews in 16:9; these hidden boxes and num_picturebox_previas must
                // agree.
                pictureBoxPrevia5.Visible = false;

                pictureBoxPrevia6.Visible = false;

                pictureBoxPrevia7.Visible = false;

                pictureBoxPrevia8.Visible = false;

                // Centered over the first preview and top-aligned. The next-page button is
                // centered over the last visible preview and bottom-aligned.
                buttonPaginaAnterior.SetBounds(pictureBoxPrevia1.Location.X + (pictureBoxPrevia1.Width - buttonPaginaAnterior.Width) / 2, pictureBoxPrevia1.Location.Y, buttonPaginaAnterior.Width, buttonPaginaAnterior.Height);

                buttonPaginaAnterior.Visible = false;

                // pictureBoxPrevia4 is the last visible box here; the other layouts use
                // pictureBoxPrevia8.
                buttonPaginaSiguiente.SetBounds(pictureBoxPrevia4.Location.X + (pictureBoxPrevia4.Width - buttonPaginaSiguiente.Width) / 2, pictureBoxPrevia4.Location.Y + pictureBoxPrevia4.Height - buttonPaginaSiguiente.Height, buttonPaginaSiguiente.Width, buttonPaginaSiguiente.Height);

                buttonPaginaSiguiente.Visible = false;

                // Must match the number of visible preview boxes: 4 here, 8 in the other two
                // layouts.
                num_picturebox_previas = 4;

                // Bottom-left corner of panelPrincipal, so it reads panelPrincipal after that
                // panel is sized. Its own size is not scaled.
                ventana_gamma.SetBounds(panelPrincipal.Location.X, panelPrincipal.Location.Y + (panelPrincipal.Height - ventana_gamma.Height), ventana_gamma.Width, ventana_gamma.Height);

                // In the left column each control goes 5 px (unscaled) below the previous one, so
                // the order of these calls is the stacking order. Widths scale, heights stay as
                // designed. Widths are taken from the current Width, so a second call would scale
                // them again.
                buttonAbrir.SetBounds((int)AnchoResetear, (int)AltoResetear,
                                (int)(buttonAbrir.Width * Factor_escala_horizontal_de_los_objetos), buttonAbrir.Height);

                buttonInfoDicom.SetBounds((int)AnchoResetear, (int)AltoResetear + buttonAbrir.Height + 5,
                                (int)(buttonInfoDicom.Width * Factor_escala_horizontal_de_los_objetos), buttonInfoDicom.Height);


                buttonInfoTexto.SetBounds((int)AnchoResetear, buttonInfoDicom.Location.Y + buttonInfoDicom.Height + 5,
                               (int)(buttonInfoTexto.Width * Factor_escala_horizontal_de_los_objetos), buttonInfoTexto.Height);

                checkBoxRealceContraste.SetBounds((int)AnchoResetear, buttonInfoTexto.Location.Y + buttonInfoTexto.Height + 5,
                               (int)(checkBoxRealceContraste.Width * Factor_escala_horizontal_de_los_objetos), checkBoxRealceContraste.Height);

                checkBoxFiltro.SetBounds((int)AnchoResetear, checkBoxRealceContraste.Location.Y + checkBoxRealceContraste.Height + 5,
                               (int)(checkBoxFiltro.Width * Factor_escala_horizontal_de_los_objetos), checkBoxFiltro.Height);

                // The int cast truncates the size: 9 pt at factor 0.8333 gives 7 pt. A size of 0
                // would make the Font constructor throw ArgumentException. This reads the current
                // size, so repeated calls compound.
                Font font2 = new Font("Sans Serif", (int)(checkBoxFiltro.Font.Size * Factor_escala_horizontal_de_los_objetos), FontStyle.Bold);//tamaño letra

                checkBoxFiltro.Font = font2;

                buttonRestaurar.SetBounds((int)AnchoResetear, checkBoxFiltro.Location.Y + checkBoxFiltro.Height + 5,
                                (int)(buttonRestaurar.Width * Factor_escala_horizontal_de_los_objetos), buttonRestaurar.Height);

                checkBoxSUB.SetBounds((int)AnchoResetear, buttonRestaurar.Location.Y + buttonRestaurar.Height + 5,
                                (int)(checkBoxSUB.Width * Factor_escala_horizontal_de_los_objetos), checkBoxSUB.Height);

                Font font3 = new Font("Sans Serif", (int)(checkBoxSUB.Font.Size * Factor_escala_horizontal_de_los_objetos), FontStyle.Bold);//tamaño letra

                checkBoxSUB.Font = font3;

                buttonMascara.SetBounds((int)AnchoResetear, checkBoxSUB.Location.Y + checkBoxSUB.Height + 5,
                                (int)(buttonMascara.Width * Factor_escala_horizontal_de_los_objetos), buttonMascara.Height);

                Font font4 = new Font("Sans Serif", (int)(buttonMascara.Font.Size * Factor_escala_horizontal_de_los_objetos), FontStyle.Bold);//tamaño letra

                buttonMascara.Font = font4;

                buttonMediciones.SetBounds((int)AnchoResetear, buttonMascara.Location.Y + buttonMascara.Height + 5,
                                (int)(buttonMediciones.Width * Factor_escala_horizontal_de_los_objetos), buttonMediciones.Height);

                buttonGuardar.SetBounds((int)AnchoResetear, buttonMediciones.Location.Y + buttonMediciones.Height + 5,
                                (int)(buttonGuardar.Width * Factor_escala_horizontal_de_los_objetos), buttonGuardar.Height);

                buttonImprimir.SetBounds((int)AnchoResetear, buttonGuardar.Location.Y + buttonGuardar.Height + 5,
                                (int)(buttonImprimir.Width * Factor_escala_horizontal_de_los_objetos), buttonImprimir.Height);

                buttonAcercaDe.SetBounds((int)AnchoResetear, buttonImprimir.Location.Y + buttonImprimir.Height + 5,
                               (int)(buttonAcercaDe.Width * Factor_escala_horizontal_de_los_objetos), buttonAcercaDe.Height);

                buttonSalir.SetBounds((int)AnchoResetear, buttonAcercaDe.Location.Y + buttonAcercaDe.Height + 5,
                                (int)(buttonSalir.Width * Factor_escala_horizontal_de_los_objetos), buttonSalir.Height);

                // In the playback row each control goes 5 px right of the previous one, so
                // reordering these calls reorders the row.
                buttonRetroceso.SetBounds((int)AnchoSaltar, (int)AltoSaltar,
                                buttonRetroceso.Width, buttonRetroceso.Height);

                buttonRetrocesoPasoAPaso.SetBounds(buttonRetroceso.Location.X + buttonRetroceso.Width + 5, (int)AltoSaltar,
                                buttonRetrocesoPasoAPaso.Width, buttonRetrocesoPasoAPaso.Height);

                buttonParar.SetBounds(buttonRetrocesoPasoAPaso.Location.X + buttonRetrocesoPasoAPaso.Width + 5, (int)AltoSaltar,
                               buttonParar.Width, buttonParar.Height);

                buttonAvancePasoAPaso.SetBounds(buttonParar.Location.X + buttonParar.Width + 5, (int)AltoSaltar,
                               buttonAvancePasoAPaso.Width, buttonAvancePasoAPaso.Height);

                buttonAvance.SetBounds(buttonAvancePasoAPaso.Location.X + buttonAvancePasoAPaso.Width + 5, (int)AltoSaltar,
                               buttonAvance.Width, buttonAvance.Height);

                // FactorTrackBarVelocidad_Y_TrackBarVideo is 1, so the width is the current width
                // times the horizontal factor.
                trackBarVelocidad.SetBounds(buttonAvance.Location.X + buttonAvance.Width + 5, (int)AltoSaltar,
                               (int)(FactorTrackBarVelocidad_Y_TrackBarVideo * trackBarVelocidad.Width * Factor_escala_horizontal_de_los_objetos), trackBarVelocidad.Height);

                // Centered vertically at the left and right edges of panelPrincipal, using the
                // size it was given above.
                buttonElementoAnterior.SetBounds(0, (panelPrincipal.Height - buttonElementoAnterior.Height) / 2, buttonElementoAnterior.Width, buttonElementoAnterior.Height);

                buttonElementoSiguiente.SetBounds(panelPrincipal.Width - buttonElementoSiguiente.Width, (panelPrincipal.Height - buttonElementoSiguiente.Height) / 2,
                                buttonElementoSiguiente.Width, buttonElementoSiguiente.Height);

                // label2 and comboBoxModoTrabajo scale with the vertical factor, the other fonts
                // with the horizontal one. On a 16:9 screen the two are nearly equal: 1366x768
                // gives 0.7115 and 0.7111.
                Font font = new Font("Sans Serif", (int)(label2.Font.Size * Factor_escala_vertical_de_los_objetos));//tamaño letra

                // Copies family and size from font and changes only the style.
                label2.Font = new Font(font, FontStyle.Bold);//algunas letras en negrita.

                label2.SetBounds(0, 0, label2.Width, label2.Height);

                Font font1 = new Font("Sans Serif", (int)(comboBoxModoTrabajo.Font.Size * Factor_escala_vertical_de_los_objetos));//tamaño letra

                comboBoxModoTrabajo.Font = new Font(font1, FontStyle.Bold);//algunas letras en negrita.

                // Placed under label2 by label2.Height plus a scaled 2 px gap; the other layouts
                // use 5 px.
                comboBoxModoTrabajo.SetBounds(0, label2.Height + (int)(2 * Factor_escala_vertical_de_los_objetos), comboBoxModoTrabajo.Width,
                                (int)(comboBoxModoTrabajo.Height * Factor_escala_vertical_de_los_objetos));

                // Sized from labelMensaje's font before labelMensaje.Font is replaced below, so
                // both message labels get the same size. Swapping the two blocks would scale
                // labelMensaje2 from an already scaled size.
                Font font5 = new Font("Sans Serif", (int)(labelMensaje.Font.Size * Factor_escala_horizontal_de_los_objetos));//tamaño letra
                labelMensaje2.Font = new Font(font5, FontStyle.Italic);//algunas letras en cursiva.

                // Width comes from labelMensaje before its own SetBounds below, so both labels end
                // up equally wide. x is 1000 * factor, e.g. 833 on a 1600-wide screen.
                labelMensaje2.SetBounds((int)AnchoProgreso, 24,
                                (int)(labelMensaje.Width * Factor_escala_horizontal_de_los_objetos), labelMensaje.Height);

                // Un espacio y no "": vacíos, los rótulos con AutoSize quedan sin ancho y Mono no los apila
                // en el orden del panel.
                labelMensaje2.Text = " ";

                Font font6 = new Font("Sans Serif", (int)(labelMensaje.Font.Size * Factor_escala_horizontal_de_los_objetos));//tamaño letra
                labelMensaje.Font = new Font(font6, FontStyle.Italic);//algunas letras en cursiva.

                labelMensaje.SetBounds(5, 24,
                                (int)(labelMensaje.Width * Factor_escala_horizontal_de_los_objetos), labelMensaje.Height);

                labelMensaje.Text = " ";


                // Scales the current width, unlike the fixed bases of 990 and 792 in the other
                // layouts.
                trackBarVideo.SetBounds(0, 0, (int)(trackBarVideo.Width * Factor_escala_horizontal_de_los_objetos), trackBarVideo.Height);


                // Only 16:9 screens taller than 1026 rows (0.95 * 1080) get DicView_Alta; 1600x900
                // (0.833) gets DicView_Baja.
                if (Factor_escala_vertical_de_los_objetos > 0.95) /* 1920X1200 --> 0.95 ; 1920x1080 --> 1.0 */
                {
                    panelIconos.BackgroundImage = Properties.Resources.DicView_Alta;
                }
                else
                {
                    panelIconos.BackgroundImage = Properties.Resources.DicView_Baja;
                }

            }
            else if
            /////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            ///////////////////////////////////////////////// 5/4 ///////////////////////////////////////////////////////////////
            /////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            (Math.Round(resolucion_ratio, 1) == Math.Round((double)1280 / 1024, 1)) //1.25
            {

                // Factor de escala constante de la resolución de pantalla de referencia (1280x1024) que 
                // depende de la resolución horizontal de la pantalla.
                double Factor_escala_horizontal_de_los_objetos = resolucion_horizontal / 1280.0;

                // Factor de escala constante de la resolución de pantalla de referencia (1280x1024) que 
                // depende de la resolución vertical de la pantalla.
                double Factor_escala_vertical_de_los_objetos = resolucion_vertical / 1024.0;

                // Factor de zoom en imágenes, 100%.
                factor_zoom = 1;

                // Reached when the ratio rounds, to one decimal, the same as 1280/1024, e.g.
                // 1280x1024. 4:3 (1.333, rounds to 1.3) goes to the last branch. Here positions
                // are kept as unscaled bases and multiplied at each use.
                double AnchoPanelIconosResBase = 100;
                double AltoPanelIconosResBase = 1024;

                /////////////////////////////////////////////////////////////////////////
                ///////////////// Organización de los paneles ///////////////////////////
                /////////////////////////////////////////////////////////////////////////

                double AltoPanelConBotones = 56;// ultimos cálculos

                // Shared by panelMensaje and panelPrincipal so both have the same width. 100 +
                // 1040 + 140 = 1280 fills the base screen.
                double AnchoPanelConBotonesResBase = 1040;

                double AnchoPanelPrevisualizadorImagenes = 140;

                /////////////////////////////////////////////////////////////////////////
                double AltoResetear = 1;
                double AnchoResetear = 10;
                /////////////////////////////////////////////////////////////////////////

                /////////////////////////////////////////////////////////////////////////
                double AnchoSaltar = 400;
                // Not scaled, as in 16:9: the playback row stays at y 22.
                double AltoSaltar = 22;
                /////////////////////////////////////////////////////////////////////////

                /////////////////////////////////////////////////////////////////////////
                double AnchoProgreso = 650 * Factor_escala_horizontal_de_los_objetos;
                /////////////////////////////////////////////////////////////////////////

                double AnchoPrevisualizadorImagenes = 140;

                // Eight previews: 50 + 8 * 112 = 946 px fits the 1024 base height.
                double AltoPrevisualizadorImagenes = 112;

                // Altura de los mensajes inferiores.
                int AltoMensajesInferiores = (int)(50 * Factor_escala_vertical_de_los_objetos);

                panelIconos.SetBounds(0, 0, (int)(AnchoPanelIconosResBase * Factor_escala_horizontal_de_los_objetos), (int)(AltoPanelIconosResBase * Factor_escala_vertical_de_los_objetos));

                panelMensaje.SetBounds(panelIconos.Width, Convert.ToInt32(resolucion_vertical) - Convert.ToInt32(AltoPanelConBotones),
                                (int)(AnchoPanelConBotonesResBase * Factor_escala_horizontal_de_los_objetos),
                                Convert.ToInt32(AltoPanelConBotones));

                panelPrincipal.SetBounds(panelIconos.Width, 0, (int)(AnchoPanelConBotonesResBase * Factor_escala_horizontal_de_los_objetos),
                                Convert.ToInt32(resolucion_vertical - AltoPanelConBotones));

                panelPrevias.SetBounds(panelIconos.Width + panelPrincipal.Width, 0, (int)(AnchoPanelPrevisualizadorImagenes * Factor_escala_horizontal_de_los_objetos),
                                (int)(AltoPanelIconosResBase * Factor_escala_vertical_de_los_objetos));

                pictureBoxPrevia1.SetBounds(0, AltoMensajesInferiores, (int)(AnchoPrevisualizadorImagenes * Factor_escala_horizontal_de_los_objetos),
                                (int)(AltoPrevisualizadorImagenes * Factor_escala_vertical_de_los_objetos));

                pictureBoxPrevia2.SetBounds(0, pictureBoxPrevia1.Location.Y + pictureBoxPrevia1.Height, pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);

                pictureBoxPrevia3.SetBounds(0, pictureBoxPrevia1.Location.Y + 2 * pictureBoxPrevia1.Height, pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);

                pictureBoxPrevia4.SetBounds(0, pictureBoxPrevia1.Location.Y + 3 * pictureBoxPrevia1.Height, pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);

                pictureBoxPrevia5.SetBounds(0, pictureBoxPrevia1.Location.Y + 4 * pictureBoxPrevia1.Height, pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);

                pictureBoxPrevia6.SetBounds(0, pictureBoxPrevia1.Location.Y + 5 * pictureBoxPrevia1.Height, pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);

                pictureBoxPrevia7.SetBounds(0, pictureBoxPrevia1.Location.Y + 6 * pictureBoxPrevia1.Height, pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);

                pictureBoxPrevia8.SetBounds(0, pictureBoxPrevia1.Location.Y + 7 * pictureBoxPrevia1.Height, pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);

                // Shown explicitly because the 16:9 layout hides boxes 5 to 8.
                pictureBoxPrevia5.Visible = true;

                pictureBoxPrevia6.Visible = true;

                pictureBoxPrevia7.Visible = true;

                pictureBoxPrevia8.Visible = true;

                buttonPaginaAnterior.SetBounds(pictureBoxPrevia1.Location.X + (pictureBoxPrevia1.Width - buttonPaginaAnterior.Width) / 2, pictureBoxPrevia1.Location.Y, buttonPaginaAnterior.Width, buttonPaginaAnterior.Height);

                buttonPaginaAnterior.Visible = false;

                buttonPaginaSiguiente.SetBounds(pictureBoxPrevia8.Location.X + (pictureBoxPrevia8.Width - buttonPaginaSiguiente.Width) / 2, pictureBoxPrevia8.Location.Y + pictureBoxPrevia8.Height - buttonPaginaSiguiente.Height, buttonPaginaSiguiente.Width, buttonPaginaSiguiente.Height);

                buttonPaginaSiguiente.Visible = false;

                // 8 here, because all eight preview boxes are placed and shown.
                num_picturebox_previas = 8;

                ventana_gamma.SetBounds(panelPrincipal.Location.X, panelPrincipal.Location.Y + (panelPrincipal.Height - ventana_gamma.Height), ventana_gamma.Width, ventana_gamma.Height);

                // AnchoResetear and AltoResetear are unscaled bases here and are multiplied at
                // each use; the 16:9 branch stores them already scaled.
                buttonAbrir.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos), (int)(AltoResetear * Factor_escala_vertical_de_los_objetos),
                                (int)(buttonAbrir.Width * Factor_escala_horizontal_de_los_objetos), buttonAbrir.Height);

                buttonInfoDicom.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos),
                                (int)(AltoResetear * Factor_escala_vertical_de_los_objetos) + buttonAbrir.Height + 5,
                                (int)(buttonInfoDicom.Width * Factor_escala_horizontal_de_los_objetos), buttonInfoDicom.Height);


                buttonInfoTexto.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos),
                                buttonInfoDicom.Location.Y + buttonInfoDicom.Height + 5,
                                (int)(buttonInfoTexto.Width * Factor_escala_horizontal_de_los_objetos), buttonInfoTexto.Height);

                checkBoxRealceContraste.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos),
                                buttonInfoTexto.Location.Y + buttonInfoTexto.Height + 5,
                                (int)(checkBoxRealceContraste.Width * Factor_escala_horizontal_de_los_objetos), checkBoxRealceContraste.Height);

                checkBoxFiltro.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos),
                                checkBoxRealceContraste.Location.Y + checkBoxRealceContraste.Height + 5,
                                (int)(checkBoxFiltro.Width * Factor_escala_horizontal_de_los_objetos), checkBoxFiltro.Height);

                Font font2 = new Font("Sans Serif", (int)(checkBoxFiltro.Font.Size * Factor_escala_horizontal_de_los_objetos), FontStyle.Bold);//tamaño letra

                checkBoxFiltro.Font = font2;

                buttonRestaurar.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos),
                                checkBoxFiltro.Location.Y + checkBoxFiltro.Height + 5,
                                (int)(buttonRestaurar.Width * Factor_escala_horizontal_de_los_objetos), buttonRestaurar.Height);

                checkBoxSUB.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos),
                                buttonRestaurar.Location.Y + buttonRestaurar.Height + 5,
                                (int)(checkBoxSUB.Width * Factor_escala_horizontal_de_los_objetos), checkBoxSUB.Height);

                Font font3 = new Font("Sans Serif", (int)(checkBoxSUB.Font.Size * Factor_escala_horizontal_de_los_objetos), FontStyle.Bold);//tamaño letra

                checkBoxSUB.Font = font3;

                buttonMascara.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos),
                                checkBoxSUB.Location.Y + checkBoxSUB.Height + 5,
                                (int)(buttonMascara.Width * Factor_escala_horizontal_de_los_objetos), buttonMascara.Height);

                Font font4 = new Font("Sans Serif", (int)(buttonMascara.Font.Size * Factor_escala_horizontal_de_los_objetos), FontStyle.Bold);//tamaño letra

                buttonMascara.Font = font4;

                buttonMediciones.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos), buttonMascara.Location.Y + buttonMascara.Height + 5,
                                (int)(buttonMediciones.Width * Factor_escala_horizontal_de_los_objetos), buttonMediciones.Height);

                buttonGuardar.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos), buttonMediciones.Location.Y + buttonMediciones.Height + 5,
                                (int)(buttonGuardar.Width * Factor_escala_horizontal_de_los_objetos), buttonGuardar.Height);

                buttonImprimir.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos), buttonGuardar.Location.Y + buttonGuardar.Height + 5,
                                (int)(buttonImprimir.Width * Factor_escala_horizontal_de_los_objetos), buttonImprimir.Height);

                buttonAcercaDe.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos),
                                buttonImprimir.Location.Y + buttonImprimir.Height + 5,
                                (int)(buttonAcercaDe.Width * Factor_escala_horizontal_de_los_objetos), buttonAcercaDe.Height);

                buttonSalir.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos),
                                buttonAcercaDe.Location.Y + buttonAcercaDe.Height + 5,
                                (int)(buttonSalir.Width * Factor_escala_horizontal_de_los_objetos), buttonSalir.Height);

                // Start x is 400 * factor, e.g. 400 on 1280x1024.
                buttonRetroceso.SetBounds((int)(AnchoSaltar * Factor_escala_horizontal_de_los_objetos), (int)(AltoSaltar),
                                buttonRetroceso.Width, buttonRetroceso.Height);

                buttonRetrocesoPasoAPaso.SetBounds(buttonRetroceso.Location.X + buttonRetroceso.Width + 5, (int)(AltoSaltar),
                                buttonRetrocesoPasoAPaso.Width, buttonRetrocesoPasoAPaso.Height);

                buttonParar.SetBounds(buttonRetrocesoPasoAPaso.Location.X + buttonRetrocesoPasoAPaso.Width + 5, (int)(AltoSaltar),
                               buttonParar.Width, buttonParar.Height);

                buttonAvancePasoAPaso.SetBounds(buttonParar.Location.X + buttonParar.Width + 5, (int)(AltoSaltar),
                               buttonAvancePasoAPaso.Width, buttonAvancePasoAPaso.Height);

                buttonAvance.SetBounds(buttonAvancePasoAPaso.Location.X + buttonAvancePasoAPaso.Width + 5, (int)(AltoSaltar),
                               buttonAvance.Width, buttonAvance.Height);

                trackBarVelocidad.SetBounds(buttonAvance.Location.X + buttonAvance.Width + 5, (int)(AltoSaltar),
                               (int)(trackBarVelocidad.Width * Factor_escala_horizontal_de_los_objetos), trackBarVelocidad.Height);

                buttonElementoAnterior.SetBounds(0, (panelPrincipal.Height - buttonElementoAnterior.Height) / 2, buttonElementoAnterior.Width, buttonElementoAnterior.Height);

                buttonElementoSiguiente.SetBounds(panelPrincipal.Width - buttonElementoSiguiente.Width, (panelPrincipal.Height - buttonElementoSiguiente.Height) / 2,
                                buttonElementoSiguiente.Width, buttonElementoSiguiente.Height);

                // Built from fixed base sizes (8 and 12 pt), so repeated calls do not compound.
                // comboBoxModoTrabajo still scales its current size.
                Font font = new Font("Sans Serif", (int)(8 * Factor_escala_vertical_de_los_objetos));//tamaño letra
                label2.Font = new Font(font, FontStyle.Bold);//algunas letras en negrita.

                label2.SetBounds(0, 0, label2.Width, label2.Height);

                Font font1 = new Font("Sans Serif", (int)(comboBoxModoTrabajo.Font.Size * Factor_escala_vertical_de_los_objetos));//tamaño letra
                comboBoxModoTrabajo.Font = new Font(font1, FontStyle.Bold);//algunas letras en negrita.

                comboBoxModoTrabajo.SetBounds(0, label2.Height + (int)(5 * Factor_escala_vertical_de_los_objetos), comboBoxModoTrabajo.Width,
                                (int)(comboBoxModoTrabajo.Height * Factor_escala_vertical_de_los_objetos));

                Font font5 = new Font("Sans Serif", (int)(12 * Factor_escala_horizontal_de_los_objetos));//tamaño letra
                labelMensaje2.Font = new Font(font5, FontStyle.Italic);//algunas letras en cursiva.

                labelMensaje2.SetBounds((int)AnchoProgreso, 24,
                                (int)(labelMensaje.Width * Factor_escala_horizontal_de_los_objetos), labelMensaje.Height);

                // Un espacio y no "": vacíos, los rótulos con AutoSize quedan sin ancho y Mono no los apila
                // en el orden del panel.
                labelMensaje2.Text = " ";

                Font font6 = new Font("Sans Serif", (int)(12 * Factor_escala_horizontal_de_los_objetos));//tamaño letra
                labelMensaje.Font = new Font(font6, FontStyle.Italic);//algunas letras en cursiva.

                labelMensaje.SetBounds(5, 24,
                                (int)(labelMensaje.Width * Factor_escala_horizontal_de_los_objetos), labelMensaje.Height);

                labelMensaje.Text = " ";

                // Fixed base width: 990 * factor, e.g. 990 on 1280x1024.
                trackBarVideo.SetBounds(0, 0, (int)(990 * Factor_escala_horizontal_de_los_objetos), trackBarVideo.Height);

                // 5:4 screens taller than 716 rows (0.7 * 1024 = 716.8) get DicView_Alta;
                // 1280x1024 (1.0) does.
                if (Factor_escala_vertical_de_los_objetos > 0.7) /* 1024X768 --> 0.75 */
                {
                    panelIconos.BackgroundImage = Properties.Resources.DicView_Alta;
                }
                else
                {
                    panelIconos.BackgroundImage = Properties.Resources.DicView_Baja;
                }

            }
            else
            {


                // Set for every ratio the two branches above reject, not only 4:3: 16:10 and
                // 2048x1080 land here too. This method only ever sets it to true.
                flag_modo_4_3 = true;

                /////////////////////// Cálculos ///////////////////////
                // Factor de escala constante de la resolución de pantalla de referencia (1024x768) que 
                // depende de la resolución horizontal de la pantalla.
                double Factor_escala_horizontal_de_los_objetos = resolucion_horizontal / 1024.0;

                // Factor de escala constante de la resolución de pantalla de referencia (1024x768) que 
                // depende de la resolución vertical de la pantalla.
                double Factor_escala_vertical_de_los_objetos = resolucion_vertical / 768.0;

                // Factor de zoom en imágenes, 100%.
                factor_zoom = 1;

                double AnchoPanelIconosResBase = 100;
                double AltoPanelIconosResBase = 768;

                /////////////////////////////////////////////////////////////////////////
                ///////////////// Organización de los paneles ///////////////////////////
                /////////////////////////////////////////////////////////////////////////

                double AltoPanelConBotones = 56;// ultimos cálculos

                // Shared width of panelMensaje and panelPrincipal; with 100 and 112 the columns
                // add up to the 1024 base width.
                double AnchoPanelConBotonesResBase = 812;

                double AnchoPanelPrevisualizadorImagenes = 112;

                /////////////////////////////////////////////////////////////////////////
                double AltoResetear = 1;
                double AnchoResetear = 10;
                /////////////////////////////////////////////////////////////////////////

                /////////////////////////////////////////////////////////////////////////
                double AnchoSaltar = 250;
                double AltoSaltar = 22;
                /////////////////////////////////////////////////////////////////////////

                /////////////////////////////////////////////////////////////////////////
                double AnchoProgreso = 550 * Factor_escala_horizontal_de_los_objetos;
                /////////////////////////////////////////////////////////////////////////

                double AnchoPrevisualizadorImagenes = 112;

                double AltoPrevisualizadorImagenes = 90;

                // Altura de los mensajes inferiores.
                int AltoMensajesInferiores = (int)(50 * Factor_escala_vertical_de_los_objetos);

                // The factors use 1024x768 even on wider screens. On 1920x1200 the horizontal
                // factor is 1.875 and the vertical 1.5625, so widths grow more than heights.
                panelIconos.SetBounds(0, 0, (int)(AnchoPanelIconosResBase * Factor_escala_horizontal_de_los_objetos), (int)(AltoPanelIconosResBase * Factor_escala_vertical_de_los_objetos));

                // Same fixed 56 px bottom strip as the other layouts; panelPrincipal gets H - 56.
                panelMensaje.SetBounds(panelIconos.Width, (int)resolucion_vertical - (int)AltoPanelConBotones,
                                (int)(AnchoPanelConBotonesResBase * Factor_escala_horizontal_de_los_objetos),
                                (int)(AltoPanelConBotones));

                panelPrincipal.SetBounds(panelIconos.Width, 0, (int)(AnchoPanelConBotonesResBase * Factor_escala_horizontal_de_los_objetos),
                                Convert.ToInt32(resolucion_vertical - AltoPanelConBotones));

                panelPrevias.SetBounds(panelIconos.Width + panelPrincipal.Width, 0, (int)(AnchoPanelPrevisualizadorImagenes * Factor_escala_horizontal_de_los_objetos),
                                (int)(AltoPanelIconosResBase * Factor_escala_vertical_de_los_objetos));

                pictureBoxPrevia1.SetBounds(0, AltoMensajesInferiores, (int)(AnchoPrevisualizadorImagenes * Factor_escala_horizontal_de_los_objetos),
                                (int)(AltoPrevisualizadorImagenes * Factor_escala_vertical_de_los_objetos));

                pictureBoxPrevia2.SetBounds(0, pictureBoxPrevia1.Location.Y + pictureBoxPrevia1.Height, pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);

                pictureBoxPrevia3.SetBounds(0, pictureBoxPrevia1.Location.Y + 2 * pictureBoxPrevia1.Height, pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);

                pictureBoxPrevia4.SetBounds(0, pictureBoxPrevia1.Location.Y + 3 * pictureBoxPrevia1.Height, pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);

                pictureBoxPrevia5.SetBounds(0, pictureBoxPrevia1.Location.Y + 4 * pictureBoxPrevia1.Height, pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);

                pictureBoxPrevia6.SetBounds(0, pictureBoxPrevia1.Location.Y + 5 * pictureBoxPrevia1.Height, pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);

                pictureBoxPrevia7.SetBounds(0, pictureBoxPrevia1.Location.Y + 6 * pictureBoxPrevia1.Height, pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);

                pictureBoxPrevia8.SetBounds(0, pictureBoxPrevia1.Location.Y + 7 * pictureBoxPrevia1.Height, pictureBoxPrevia1.Width, pictureBoxPrevia1.Height);

                pictureBoxPrevia5.Visible = true;

                pictureBoxPrevia6.Visible = true;

                pictureBoxPrevia7.Visible = true;

                pictureBoxPrevia8.Visible = true;

                buttonPaginaAnterior.SetBounds(pictureBoxPrevia1.Location.X + (pictureBoxPrevia1.Width - buttonPaginaAnterior.Width) / 2, pictureBoxPrevia1.Location.Y, buttonPaginaAnterior.Width, buttonPaginaAnterior.Height);

                buttonPaginaAnterior.Visible = false;

                buttonPaginaSiguiente.SetBounds(pictureBoxPrevia8.Location.X + (pictureBoxPrevia8.Width - buttonPaginaSiguiente.Width) / 2, pictureBoxPrevia8.Location.Y + pictureBoxPrevia8.Height - buttonPaginaSiguiente.Height, buttonPaginaSiguiente.Width, buttonPaginaSiguiente.Height);

                buttonPaginaSiguiente.Visible = false;

                // 8 here, because all eight preview boxes are placed and shown.
                num_picturebox_previas = 8;

                ventana_gamma.SetBounds(panelPrincipal.Location.X, panelPrincipal.Location.Y + (panelPrincipal.Height - ventana_gamma.Height), ventana_gamma.Width, ventana_gamma.Height);

                buttonAbrir.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos), (int)(AltoResetear * Factor_escala_vertical_de_los_objetos),
                                (int)(buttonAbrir.Width * Factor_escala_horizontal_de_los_objetos), buttonAbrir.Height);

                buttonInfoDicom.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos),
                                (int)(AltoResetear * Factor_escala_vertical_de_los_objetos) + buttonAbrir.Height + 5,
                                (int)(buttonInfoDicom.Width * Factor_escala_horizontal_de_los_objetos), buttonInfoDicom.Height);


                buttonInfoTexto.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos),
                                buttonInfoDicom.Location.Y + buttonInfoDicom.Height + 5,
                                (int)(buttonInfoTexto.Width * Factor_escala_horizontal_de_los_objetos), buttonInfoTexto.Height);

                checkBoxRealceContraste.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos),
                                buttonInfoTexto.Location.Y + buttonInfoTexto.Height + 5,
                                (int)(checkBoxRealceContraste.Width * Factor_escala_horizontal_de_los_objetos), checkBoxRealceContraste.Height);

                checkBoxFiltro.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos),
                                checkBoxRealceContraste.Location.Y + checkBoxRealceContraste.Height + 5,
                                (int)(checkBoxFiltro.Width * Factor_escala_horizontal_de_los_objetos), checkBoxFiltro.Height);

                Font font2 = new Font("Sans Serif", (int)(checkBoxFiltro.Font.Size * Factor_escala_horizontal_de_los_objetos), FontStyle.Bold);//tamaño letra
                checkBoxFiltro.Font = font2;

                buttonRestaurar.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos),
                                checkBoxFiltro.Location.Y + checkBoxFiltro.Height + 5,
                                (int)(buttonRestaurar.Width * Factor_escala_horizontal_de_los_objetos), buttonRestaurar.Height);

                checkBoxSUB.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos),
                                buttonRestaurar.Location.Y + buttonRestaurar.Height + 5,
                                (int)(checkBoxSUB.Width * Factor_escala_horizontal_de_los_objetos), checkBoxSUB.Height);

                Font font3 = new Font("Sans Serif", (int)(checkBoxSUB.Font.Size * Factor_escala_horizontal_de_los_objetos), FontStyle.Bold);//tamaño letra
                checkBoxSUB.Font = font3;

                buttonMascara.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos),
                                checkBoxSUB.Location.Y + checkBoxSUB.Height + 5,
                                (int)(buttonMascara.Width * Factor_escala_horizontal_de_los_objetos), buttonMascara.Height);

                Font font4 = new Font("Sans Serif", (int)(buttonMascara.Font.Size * Factor_escala_horizontal_de_los_objetos), FontStyle.Bold);//tamaño letra

                buttonMascara.Font = font4;

                buttonMediciones.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos), buttonMascara.Location.Y + buttonMascara.Height + 5,
                                (int)(buttonMediciones.Width * Factor_escala_horizontal_de_los_objetos), buttonMediciones.Height);


                buttonGuardar.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos), buttonMediciones.Location.Y + buttonMediciones.Height + 5,
                                (int)(buttonGuardar.Width * Factor_escala_horizontal_de_los_objetos), buttonGuardar.Height);

                buttonImprimir.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos), buttonGuardar.Location.Y + buttonGuardar.Height + 5,
                                (int)(buttonImprimir.Width * Factor_escala_horizontal_de_los_objetos), buttonImprimir.Height);

                buttonAcercaDe.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos),
                                buttonImprimir.Location.Y + buttonImprimir.Height + 5,
                                (int)(buttonAcercaDe.Width * Factor_escala_horizontal_de_los_objetos), buttonAcercaDe.Height);

                buttonSalir.SetBounds((int)(AnchoResetear * Factor_escala_horizontal_de_los_objetos),
                                buttonAcercaDe.Location.Y + buttonAcercaDe.Height + 5,
                                (int)(buttonSalir.Width * Factor_escala_horizontal_de_los_objetos), buttonSalir.Height);

                // Start x is 250 * factor: 250 on 1024x768, 468 on 1920x1200.
                buttonRetroceso.SetBounds((int)(AnchoSaltar * Factor_escala_horizontal_de_los_objetos), (int)(AltoSaltar),
                                buttonRetroceso.Width, buttonRetroceso.Height);

                buttonRetrocesoPasoAPaso.SetBounds(buttonRetroceso.Location.X + buttonRetroceso.Width + 5, (int)(AltoSaltar),
                                buttonRetrocesoPasoAPaso.Width, buttonRetrocesoPasoAPaso.Height);

                buttonParar.SetBounds(buttonRetrocesoPasoAPaso.Location.X + buttonRetrocesoPasoAPaso.Width + 5, (int)(AltoSaltar),
                               buttonParar.Width, buttonParar.Height);

                buttonAvancePasoAPaso.SetBounds(buttonParar.Location.X + buttonParar.Width + 5, (int)(AltoSaltar),
                               buttonAvancePasoAPaso.Width, buttonAvancePasoAPaso.Height);

                buttonAvance.SetBounds(buttonAvancePasoAPaso.Location.X + buttonAvancePasoAPaso.Width + 5, (int)(AltoSaltar),
                               buttonAvance.Width, buttonAvance.Height);

                trackBarVelocidad.SetBounds(buttonAvance.Location.X + buttonAvance.Width + 5, (int)(AltoSaltar),
                               (int)(trackBarVelocidad.Width * Factor_escala_horizontal_de_los_objetos), trackBarVelocidad.Height);

                buttonElementoAnterior.SetBounds(0, (panelPrincipal.Height - buttonElementoAnterior.Height) / 2, buttonElementoAnterior.Width, buttonElementoAnterior.Height);

                buttonElementoSiguiente.SetBounds(panelPrincipal.Width - buttonElementoSiguiente.Width, (panelPrincipal.Height - buttonElementoSiguiente.Height) / 2,
                                buttonElementoSiguiente.Width, buttonElementoSiguiente.Height);

                // Plain style from a fixed 7 pt base; the other layouts make label2 bold.
                Font font = new Font("Sans Serif", (int)(7 * Factor_escala_vertical_de_los_objetos));//tamaño letra
                label2.Font = font;

                label2.SetBounds(0, 0, label2.Width, label2.Height);

                Font font1 = new Font("Sans Serif", (int)(8 * Factor_escala_vertical_de_los_objetos));//tamaño letra
                comboBoxModoTrabajo.Font = font1;

                // Width fixed at 110 * factor rather than scaled from the current width.
                comboBoxModoTrabajo.SetBounds(0, label2.Height + (int)(5 * Factor_escala_vertical_de_los_objetos),
                                (int)(110 * Factor_escala_horizontal_de_los_objetos), (int)(comboBoxModoTrabajo.Height * Factor_escala_vertical_de_los_objetos));

                Font font5 = new Font("Sans Serif", (int)(8 * Factor_escala_horizontal_de_los_objetos));//tamaño letra
                labelMensaje2.Font = new Font(font5, FontStyle.Italic);//algunas letras en cursiva.

                labelMensaje2.SetBounds((int)AnchoProgreso, 24,
                                (int)(labelMensaje.Width * Factor_escala_horizontal_de_los_objetos), labelMensaje.Height);

                // Un espacio y no "": vacíos, los rótulos con AutoSize quedan sin ancho y Mono no los apila
                // en el orden del panel.
                labelMensaje2.Text = " ";

                Font font6 = new Font("Sans Serif", (int)(8 * Factor_escala_horizontal_de_los_objetos));//tamaño letra
                labelMensaje.Font = new Font(font6, FontStyle.Italic);//algunas letras en cursiva.

                labelMensaje.SetBounds(5, 24,
                                (int)(labelMensaje.Width * Factor_escala_horizontal_de_los_objetos), labelMensaje.Height);

                labelMensaje.Text = " ";

                // Fixed base 792 * factor: 792 on 1024x768, 1485 on 1920x1200.
                trackBarVideo.SetBounds(0, 0, (int)(792 * Factor_escala_horizontal_de_los_objetos), trackBarVideo.Height);

                // No size test here: this layout always uses DicView_Baja.
                panelIconos.BackgroundImage = Properties.Resources.DicView_Baja;

            }

            // Runs after every branch, so factor_zoom always leaves this method equal to
            // factor_zoom_inicial, whichever layout ran.
            factor_zoom = factor_zoom_inicial;

        }
    }
}
