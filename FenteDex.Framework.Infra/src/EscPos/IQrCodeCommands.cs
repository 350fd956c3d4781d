/*
 * QR code steps: set the model, size, error level and data, then PrintBuffer prints what was
 * stored.
 */
namespace FenteDex.Framework.Infra.EscPos
{
    /// <summary>
    /// QrCode Commands
    /// </summary>
    public interface IQrCodeCommands
    {
        byte[] SetModel(int m);

        byte[] SetSize(int s);

        byte[] SetErroLevel(int l);

        byte[] SetData(string data);

        byte[] PrintBuffer();
    }
}
