/*
 * Groups the command families behind one object. Initialize returns its own bytes, and each
 * property exposes a separate family of byte builders.
 */
namespace FenteDex.Framework.Infra.EscPos
{
    /// <summary>
    /// Padrão interno de comandos completos
    /// </summary>
    public interface ICommands
    {
        byte[] Initialize();

        ICharacterCommands CharacterCommands { get; }

        IImageCommands ImageCommands { get; }

        ILineSpacingCommands LineSpacing { get; }

        IPositionCommands PostionCommands { get; }

        IPrintCommands PrintCommands { get; }

        IQrCodeCommands QrCodeCommands { get; }
    }
}
