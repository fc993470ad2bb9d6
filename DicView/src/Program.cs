using System;
using System.Windows.Forms;

namespace DicView
{
    static class Program
    {
        /// <summary>
        /// Punto de entrada de DicView: abre la ventana principal sobre la carpeta de trabajo.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new VentanaPrincipal());
        }
    }
}
