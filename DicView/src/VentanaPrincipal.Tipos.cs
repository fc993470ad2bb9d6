using System;
using System.Windows.Forms;
using ProcesamientoImagenes;
using Microsoft.VisualBasic;




namespace DicView
{
    public partial class VentanaPrincipal : System.Windows.Forms.Form
    {
        #region Variables privadas
        #region Enum
        // Enumeracion del estado de reproduccion de video
        private enum EstadoReproduccionVideo
        {
            /// <summary>
            /// STOP is set to 0, so a field of this type that was never assigned reads as STOP.
            /// Reordering or inserting members changes the numbers of every later value.
            /// </summary>
            STOP = 0,
            REWIND_DCM,
            PLAY_STEP_R_DCM,
            PLAY_STEP_F_DCM,
            PLAY_DCM,
            PLAY_FRAME_DCM,
            REWIND_AVI,
            PLAY_STEP_R_AVI,
            PLAY_AVI,
            PLAY_STEP_F_AVI,
            PLAY_FRAME_AVI,
            EXIT
        }
        // Enumeracion del estado del panel principal
        private enum EstadoPanelPrincipal
        {
            /// <summary>
            /// IDLE is 0, so the panel starts in IDLE until a state is assigned. Later members are
            /// numbered in order, so inserting one shifts the values after it.
            /// </summary>
            IDLE = 0,
            MOVIMIENTO,
            REALCE_CONTRASTE_0,
            REALCE_CONTRASTE_1,
            FILTRO_0,
            FILTRO_1,
            CALIBRACION_0,
            CALIBRACION_1,
            DISTANCIA_0,
            DISTANCIA_1,
            CAMBIAR_IMAGEN,
            CAMBIAR_FRAME,
            ZOOM
        }
        /// <summary>
        /// Contrast enhancement types. LINEAL gets 0 from implicit numbering, so it is the default.
        /// </summary>
        private enum TiposDeRealce
        {
            LINEAL,
            SIGMA
        }
        // Modos del visor 
        private enum ModosDelVisor
        {
            /// <summary>
            /// IMAGEN_DCM is first and therefore 0, which makes it the mode a field reads before
            /// any assignment.
            /// </summary>
            IMAGEN_DCM,
            VIDEO_DCM,
            BMP,
            JPEG,
            RAWPF05,
            AVI
        }
        #endregion
        #region Delegados
        //Delegado para cerrar o abrir la ventana desde otros hilos (thread-safe)
        private delegate void CerrarVentanaCallBack();
        //Delegado para habilitar o deshabilitar los controles desde otros hilos (thread-safe)
        private delegate void HabilitarControlesVideoCallBack(bool flag);
        //Delegado para mostrar la imagen con relacion de aspecto original, desde otros hilos (thread-safe)
        private delegate void MostrarImagenConRelacionOriginalCallBack(bool flag_inicial, int num_frame);
        //Delegado para actualizar el valor maximo del trackbar del video, desde otros hilos (thread-safe)
        private delegate void SetTrackBarVideoMaximoCallBack(int valor);
        //Delegado para actualizar el valor del trackbar del video, desde otros hilos (thread-safe)
        private delegate void SetTrackBarVideoValorCallBack(int valor);
        #endregion
        #region Otros
        // Delegado que permite actualizar la barra de estado desde
        // el hilo del video
        private delegate void StartTimer();
        #endregion
        #endregion
    }
}
