/*
 * Typed, read-only access to the viewer's bitmaps and icons stored in the assembly's resources.
 * One ResourceManager is created on first use and shared by every property. Each property looks
 * its entry up by name on every read and casts it to Bitmap or Icon. A name with no entry returns
 * null, and an entry of another type makes the cast throw.
 */
namespace DicView.Properties
{
    /// <summary>
    /// Acceso tipado a los recursos de Properties/Resources.resx (iconos y cursores del visor).
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Stays null until ResourceManager is first read, then holds the single manager reused for
        /// all lookups.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Lazy creation, so the base name and assembly are resolved only when a resource
                // is first asked for.
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("DicView.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Each read goes back to ResourceManager; cache the result if it is used repeatedly.
        /// </summary>
        internal static global::System.Drawing.Bitmap sin_texto
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("sin_texto"); }
        }

        internal static global::System.Drawing.Bitmap con_texto
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("con_texto"); }
        }

        internal static global::System.Drawing.Bitmap DicView_Alta
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("DicView_Alta"); }
        }

        internal static global::System.Drawing.Bitmap DicView_Baja
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("DicView_Baja"); }
        }

        /// <summary>
        /// Icons are cast to Icon rather than Bitmap, so the stored entry must really be an icon.
        /// </summary>
        internal static global::System.Drawing.Icon video
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("video"); }
        }

        internal static global::System.Drawing.Icon Imagenes
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("Imagenes"); }
        }

        internal static global::System.Drawing.Icon brillo
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("brillo"); }
        }

        internal static global::System.Drawing.Icon Filtro
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("Filtro"); }
        }
    }
}
