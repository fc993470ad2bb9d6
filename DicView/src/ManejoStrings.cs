using System;


namespace DicView
{
    class ManejoStrings
    {
        /// <summary>
        /// Backslashes and slashes both split the path: "C:\img\a.dcm" and "/img/a.dcm" give
        /// "a.dcm", a path ending in a separator gives "", and null comes back as null.
        /// </summary>
        public String ObtenerNombreArchivoDeUnFullPath(String dir_path)
        {
            String tmp_dir_path = dir_path;

            try
            {
                while (true)
                {
                    int index = tmp_dir_path.IndexOfAny(new char[] { '\\', '/' });
                    if (index >= 0)
                    {
                        tmp_dir_path = tmp_dir_path.Substring(index + 1);
                        continue;
                    }
                    break;
                }
            }
            catch (Exception)
            {
            }
            return tmp_dir_path;
        }

        /// <summary>
        /// Cuts at the first dot, so "a.tar.gz" gives "a".
        /// </summary>
        public String ObtenerNombreArchivoSinExtension(String dir_path)
        {
            String tmp_dir_path = ObtenerNombreArchivoDeUnFullPath(dir_path);

            try
            {
                int index = tmp_dir_path.IndexOf(@".");
                if (index >= 0)
                {
                    tmp_dir_path = tmp_dir_path.Substring(0, index);
                }
            }
            catch (Exception)
            {
            }
            return tmp_dir_path;
        }

        /// <summary>
        /// Takes everything after the first dot, so "a.tar.gz" gives "tar.gz". A name with no dot,
        /// or null input, gives "".
        /// </summary>
        public String ObtenerExtension(String dir_path)
        {
            String tmp_dir_path = ObtenerNombreArchivoDeUnFullPath(dir_path);

            try {
                int index = tmp_dir_path.IndexOf(@".");
                if (index >= 0)
                {
                    tmp_dir_path = tmp_dir_path.Substring(index + 1);
                }
                else
                {
                    return "";
                }
                return tmp_dir_path;
            }
            catch (Exception)
            {
                return "";
            }
            
        }

        /// <summary>
        /// Replaces every occurrence, left to right.
        /// </summary>
        public String RemoverCadena(String cadena_original, String cadena_a_remover, String cadena_de_reemplazo)
        {
            try
            {
                // Each search starts after the last replacement, so text just inserted is not
                // matched again. Once no occurrence is left, IndexOf returns -1 and
                // Substring(0, -1) throws. The catch below ends the loop, and the accumulated
                // string is returned. An empty string to remove leaves the original as it is.
                int inicio = 0;
                while (cadena_a_remover.Length > 0)
                {
                    //Ubicar la posicion
                    int index = cadena_original.IndexOf(cadena_a_remover, inicio);
                    //Retirar cadena en la posición indicada
                    cadena_original = cadena_original.Substring(0, index) +
                                cadena_de_reemplazo +
                                cadena_original.Substring(index + cadena_a_remover.Length);
                    inicio = index + cadena_de_reemplazo.Length;
                }
            }
            catch (Exception)
            {
            }
            return cadena_original;
        }
    }
}
