// Sustituye a los demás tipos de la biblioteca COM DicomObjects que nombran AxDicomObjects y los
// eventos del visor: la conexión y los contextos de red (solo como tipos) y la interfaz del
// control de registro.
namespace DicomObjects
{
    public class DicomConnection
    {
    }

    public class DicomContexts
    {
    }

    // Lo que AxDicomLog llama del control de registro.
    public interface IDicomLog
    {
        short BorderStyle { get; set; }

        uint BackColor { get; set; }

        int LogLevel { get; set; }

        int LogLength { get; set; }

        int MessageCount { get; }

        int UpdateInterval { get; set; }

        void Clear();

        void FileOpen(string fileName);

        void FileClose();

        string get_Messages(int items);
    }

    public interface IDicomLogEvents
    {
    }
}
